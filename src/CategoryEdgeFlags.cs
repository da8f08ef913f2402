/*
 * Bit flags for the four edges, with named combinations; the ...2 members and Fill reuse existing
 * bits.
 */
using System;

namespace DravoTec.WinForms.CategBar
{
	[System.Flags]
	internal enum CategoryEdgeFlags
	{
		None		= 0x0000,
		Left		= 0x0001,
		Top			= 0x0002,
		Right		= 0x0004,
		Bottom		= 0x0008,
		LeftTop		= Left | Top,
		RightBottom	= Right | Bottom,
		LeftRight	= Left | Right,
		TopBottom	= Top | Bottom,
		Left2		= Left,
		Top2		= Top,
		Right2		= Right,
		Bottom2		= Bottom,
		/// <summary>
		/// Fill has the same value as LeftTop, 0x0003.
		/// </summary>
		Fill		= LeftTop
	}
}
