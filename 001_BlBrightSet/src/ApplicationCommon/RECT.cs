/*
 * Sequential-layout rectangle of four int edges for native interop marshaling.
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
