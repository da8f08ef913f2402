/*
 * Public enum with three style values: Standard, WinXP and Round.
 */
namespace DravoTec.WinForms.CategBar
{
	public enum CategoryBarStyle
	{
		Standard,
		WinXP,
		Round
	}
}
