/*
 * Bit flags passed to ICategory.Activate; None is zero, and Active, Added and Replaced can be
 * combined.
 */
using System;
using CW = DravoTec.WinForms;
using CWI = DravoTec.WinForms.Internal;
using CBI = DravoTec.WinForms.CategBar.Internal;

namespace DravoTec.WinForms.CategBar.Internal
{
	#region CategoryStates enum

	/// <summary>
	/// Summary of CategoryStates.
	/// </summary>
	[System.Flags]
	public enum CategoryStates
	{
		None		= 0x0000,
		Active		= 0x0001,
		Added		= 0x0002,
		Replaced	= 0x0004		// item was inserted/replaced
	}

	#endregion

}
