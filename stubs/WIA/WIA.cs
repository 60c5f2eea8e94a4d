// Stand-in for the WIA (Windows Image Acquisition) COM interop namespace. karARDOK.cs has
// "using WIA;" but uses none of its types, and WIA cannot be had outside Windows.
namespace WIA
{
}
