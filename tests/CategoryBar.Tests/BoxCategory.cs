using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.CategBar;
using DravoTec.WinForms.CategBar.Internal;
using DravoTec.WinForms.Internal;

namespace CategoryBar.Tests
{
	/// <summary>
	/// A caller's CategoryControl: a TextBox, 60 pixels high.
	/// </summary>
	public class BoxCategory : CategoryControl
	{
		readonly bool destroy;
		public TextBox Box;

		public BoxCategory(bool destroy)
		{
			this.destroy = destroy;
		}

		protected override Control CreateControl(Control parent)
		{
			Box = new TextBox { Multiline = true };
			parent.Controls.Add(Box);
			return Box;
		}

		protected override bool ShouldDestroyControl(CategoryStates state)
		{
			return destroy;
		}

		protected override Size GetMinSize(IGraphicsEx gx)
		{
			return new Size(100, 60);
		}
	}
}
