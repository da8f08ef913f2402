using System;

namespace DravoTec.WinForms.CategBar
{
	/// <summary>
	/// Bits may be combined to apply several effects at once.
	/// </summary>
	[System.Flags]
	internal enum CategoryVisualEffects
	{
		Plain		= 0x0001,
		Outlined	= 0x0002,
		Shadowed	= 0x0004,
		Underlined	= 0x0008,
		Rounded		= 0x0010,
		Gradient	= 0x0020,
		Bordered	= 0x0040,
		Glowing		= 0x0080,
		Animated	= 0x0100,
		/// <summary>
		/// The ...2 bits are set when the user chose that colour, so painters and ambient updates
		/// keep it; Inside2 is the bit the Round painter reads as Glowing.
		/// </summary>
		ActiveFace2	= 0x0200,
		Dark2		= 0x0400,
		Light2		= 0x0800,
		Text2		= 0x1000,
		ActiveText2	= 0x2000,
		Inside2		= Glowing
	}
}
