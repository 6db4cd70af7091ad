// Stand-in for System.Runtime.InteropServices.Marshal, with ReleaseComObject only. It is compiled into
// CALLAZA.Base when not on Windows: there is no COM here, the stand-in objects of stubs/ are plain
// managed objects, and Mono's own ReleaseComObject throws for anything that is not a COM wrapper.
// Releasing one of them therefore does nothing.
namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        public static int ReleaseComObject(object o)
        {
            return 0;
        }
    }
}
