/*
 * Sequential-layout struct of four int edges, matching the Win32 RECT layout for interop.
 */
using System.Runtime.InteropServices;

namespace ApplicationCommon
{
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
