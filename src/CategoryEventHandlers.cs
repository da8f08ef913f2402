using System.Windows.Forms;
using System.ComponentModel.Design;
using CW = DravoTec.WinForms;
using CWI = DravoTec.WinForms.Internal;
using CBI = DravoTec.WinForms.CategBar.Internal;

namespace DravoTec.WinForms.CategBar
{
	#region CategoryEventArgs

	/// <summary>
	/// A delegate for a category event
	/// </summary>
	public delegate void CategoryEventHandler (object sender, CategoryEventArgs e);

	#endregion

	#region CategoryPaintEventArgs

	/// <summary>
	/// Event handler for category paint event
	/// </summary>
	public delegate void CategoryPaintEventHandler (object sender, CategoryPaintEventArgs e);

	#endregion
}
