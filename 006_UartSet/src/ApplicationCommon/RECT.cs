/*
 * Declares a sequentially laid-out rectangle of four int edges, so that its memory layout matches
 * the native RECT structure.
 */
#region Using Directives
using System.Runtime.InteropServices;
#endregion

namespace ApplicationCommon {
	#region Structure - の定義
	/// <summary>RECT構造体の定義</summary>
	[StructLayoutAttribute(LayoutKind.Sequential)]
	public struct RECT {
		/// <summary>X座標</summary>
		public int Left;
		/// <summary>Y座標</summary>
		public int Top;
		public int Right;
		public int Bottom;
	}
	#endregion
}
