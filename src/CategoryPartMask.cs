using System;

namespace DravoTec.WinForms.CategBar
{
	[System.Flags]
	internal enum CategoryPartMask
	{
		Icon		= 0x0001,
		Label		= 0x0002,
		Badge		= 0x0004,
		Arrow		= 0x0008,
		/// <summary>
		/// AllParts covers Icon, Label, Badge and Arrow, but not Border, Padding or Tooltip.
		/// </summary>
		AllParts	= 0x000F,
		Border		= 0x0010,
		Padding		= 0x0020,
		Tooltip		= 0x0040,
		/// <summary>
		/// The edge lines (Top2 to Bottom2, any of them Pressed) and the fill (Selected2, in the
		/// active face with Active2) of a button face.
		/// </summary>
		Top2		= Icon,
		Left2		= Label,
		Right2		= Badge,
		Bottom2		= Arrow,
		Pressed		= AllParts,
		Selected2	= Padding,
		Active2		= 0x0080
	}
}
