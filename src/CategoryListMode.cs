/*
 * Chooses list or icon layout; CategoryPaint.ModeToFlags indexes an array by the numeric value, so
 * member order matters.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using CW = DravoTec.WinForms;
using CWI = DravoTec.WinForms.Internal;
using CBI = DravoTec.WinForms.CategBar.Internal;

namespace DravoTec.WinForms.CategBar
{
	#region CategoryList mode

	public enum CategoryListMode
	{
		ListView,
		IconView,
	}

	#endregion
}
