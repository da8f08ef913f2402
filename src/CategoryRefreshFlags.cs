/*
 * Bit flags for what to refresh; Everything sets all four bits.
 */
using System;

namespace DravoTec.WinForms.CategBar
{
	[System.Flags]
	internal enum CategoryRefreshFlags
	{
		Label		= 0x0001,
		Picture		= 0x0002,
		Nested		= 0x0004,
		Selection	= 0x0008,
		Everything	= 0x000F
	}
}
