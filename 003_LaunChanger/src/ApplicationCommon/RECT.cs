/*
 * Holds a rectangle as four integer edge coordinates, laid out sequentially for native interop.
 */
using System.Runtime.InteropServices;

namespace ApplicationCommon {
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT {
        public int Left; //最も左にある座標
        public int Top; //最も上にある座標
        public int Right; //最も右にある座標
        public int Bottom; //最も下にある座標
    }
}
