/*
 * A WebClient that gives each request a 5-second timeout, set on the request before it is
 * returned.
 */
using System;
using System.Net;

namespace Alnenia
{
    public class WebClientWithTimeout : WebClient
    {
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest wr = base.GetWebRequest(address);
            wr.Timeout = 5000; // timeout in milliseconds (ms)
            return wr;
        }
    }

}
