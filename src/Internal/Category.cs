/*
 * Declares the contracts that link a category bar, its categories, category items and the painter
 * that draws them, plus the flag enums and size struct they exchange. The bar supplies graphics,
 * invalidation, mouse capture and size updates. Categories paint into a rectangle with the bar's
 * ColorButton and report minimum sizes. The painter measures text, adjusts rectangles and draws
 * items and separators. CategoryPaint gets its painter from the bar and borrows graphics from it
 * to measure the font.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using CW = DravoTec.WinForms;
using CWI = DravoTec.WinForms.Internal;
using CBI = DravoTec.WinForms.CategBar.Internal;

namespace DravoTec.WinForms.CategBar.Internal
{
	#region ICategoryBar interface
	/// <summary>
	/// Summary of interface ICategoryBar.
	/// </summary>
	public interface ICategoryBar
	{
		// Properties

		CW.Internal.IUIPaint UIPaintBig {get;}
		CW.Internal.IUIPaint UIPaintSmall{get;}

		Font Font {
			get; set;
		}
		Category SelectedCategory { get; }

		void SendClick (Category category, ICategoryObject categoryDetail, CategoryEvent categEvent,  
			int x, int y);
		void SendPaint (CWI.IGraphicsEx gx, Rectangle r, ICategoryObject categoryDetail, CategoryPaint catPaint);
		
		object Cursor {
			get; set;
		}
		void CaptureChild (bool capture, Category category);		// true = capture

		/// <summary>
		/// CategoryPaint.Recalculate passes null here to get graphics for font measurement and
		/// disposes the result itself, so the caller owns what this returns.
		/// </summary>
		CWI.IGraphicsEx CreateGraphicsExt (Category category);
		Color BackColor { get; }
		Color InsideColor { get; }

		void InvalidateRect (Rectangle r);
		void Update ();

		object Control { get; }
		ColorButton Colors{ get; }

		/// <summary>
		/// CategoryPaint.BeginPaint copies this painter at the start of each paint pass, so a new
		/// painter is used from the next pass on.
		/// </summary>
		ICategoryBarPainter Painter { get; set; }

		CWI.IDockableBarMouse MouseListener { get; set; }

		void UpdateScroll (bool repaint);
		DravoTec.WinForms.Internal.ILinkHost LinkHost { get; }
		DravoTec.WinForms.Internal.IExtensionX OwnerExtension {get;set;}
		void UpdateSize ();

    }

	#endregion

	/// <summary>
	/// Summary of interface ICategory.
	/// </summary>
	public interface ICategory: System.Collections.IEnumerable
	{
		void Activate (ICategoryBar catBar, CategoryStates state, bool user);
		void Paint (CWI.IGraphicsEx gx, Rectangle r, ColorButton clrButton);

		Rectangle Bounds{ get; set;} 

		Size CalcMinSize (CWI.IGraphicsEx gx);
		void UpdateSize ();

		ICategoryBarPainter Painter { get; set; }
		Font Font { get; }
		CategoryFlags Flags { get; }

		Category Category { get; set; }
	}

	/// <summary>
	/// Notification of ambient color changes; lets a painter follow ambient display colors
	/// without losing the bar's own colors.
	/// </summary>
	public interface IAmbientNotification
	{
		void UpdateColors (CWI.IAmbientDisplay ambient);
	}

	#region ICategoryObject

	[System.Flags]
	public enum CategoryFlags
	{
		PaintIcon	= 0x0001
	}

	public interface ICategoryObject
	{
		string Text { get; set; }
		object Tag { get; set; }
		int Picture { get; set; }
		bool Checked { get; set; }
		ICategoryObject Parent { get; }
		bool CheckBox { get; set; }
		bool Selectable { get; set; }

		Size CalcMinSize (CWI.IGraphicsEx gx, Font font, string text);
	}


	#endregion

	#region ICategoryBarPainter

	public enum PainterRect
	{
		Child	= 0,
		Bottom,
		ChildToBorder,
		Scroll,				// scroll button area
		Content
	}

	[System.Flags]
	public enum PainterFlags
	{
		NoBackground	= 0x0001,
		SimpleSeparator	= 0x0002
	}

	/// <summary>
	/// The bits combine, so one item can be Active and HotTrack at once; Normal is zero and means
	/// no bit is set.
	/// </summary>
	[System.Flags]
	public enum PainterItemStates
	{
		Normal		= 0x0000,
		Active		= 0x0001,
		Current		= 0x0002,
		HotTrack	= 0x0004,
		PrevActive	= 0x0008
	}

	public interface ICategoryBarPainter : IDisposable
	{
		Rectangle PaintExternal (CWI.IGraphicsEx gx, Rectangle r, Size sizeBtn, ColorButton clrButton);
		void PaintItem (CWI.IGraphicsEx gx, Rectangle r, Rectangle rClient, Category categ, ColorButton clrButton, PainterItemStates state, Size sizeBtn);
		int PaintSeparator (CWI.IGraphicsEx gx, ColorButton clrButton, Rectangle r, int pos, bool horizontal);
		
		/// <summary>
		/// Takes the font height and writes the item height and extra space back into the caller's
		/// struct through the ref parameter.
		/// </summary>
		void Recalculate (int fontHeight, ref PainterSizes painterSizes);
		Rectangle AdjustRect (PainterRect painterRect, Rectangle r);

		Size CalcMinSize (CWI.IGraphicsEx gx, string s, Font font);

		PainterFlags Flags { get; }
		Size SeparatorSize { get; }
		Color SeparatorColor (ColorButton clrButton);

		void RestoreCategoryBar ();
	}

	/// <summary>
	/// This is a value type, which is why Recalculate takes it by ref: a plain parameter would
	/// change only a copy.
	/// </summary>
	public struct PainterSizes
	{
		public int ItemHeight;
		public int ExtraSpace;
	}

	#endregion
}
