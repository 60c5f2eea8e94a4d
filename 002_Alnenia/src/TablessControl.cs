/*
 * Outside design mode, one tab-control message is answered with 1 instead of default handling.
 */
using System;
using System.Windows.Forms;

namespace Alnenia
{
	public class TablessControl : TabControl
	{
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x1300 + 40 && !DesignMode)
				m.Result = (IntPtr)1;
			else
				base.WndProc(ref m);
		}
	}
}
