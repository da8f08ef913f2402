/*
 * Paints the classic look of a category bar. ColorButton holds a palette of face, shade, text and
 * inside colors plus a CategoryVisualEffects bit set, and draws bevelled item faces by drawing
 * one-pixel border rings that move inward before filling what is left. DefaultCategoryBarPainter
 * implements the painter interface for one CategoryBar. On construction it snapshots the bar's
 * colors and changes the bar's state and border. PaintItem passes each item to the ColorButton it
 * is given and then draws the item's text, and RestoreCategoryBar copies the snapshot back and
 * sets the border to None.
 */
using System;
using System.Drawing;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.CategBar
{
	using Internal;


	#region ColorButton
	/// <exclude/>
	public sealed class ColorButton : IPersistable
	{
		#region Construction/destruction
		/// <exclude/>
        public ColorButton()
        {
			// Defaults follow the system control colors. Inside starts as Color.Empty, and flags
			// is not assigned, so it starts with no bits set.
			faceColor = activeFaceColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
			darkColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDark);
			darkerColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDarkDark);
			lightColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlLight);
			lighterColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlLightLight);
			textColor = activeTextColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlText);
			insideColor = System.Drawing.Color.Empty;
        }
		#endregion
		#region IPersistable implementation
		/// <summary>
		/// Every color goes through a ref overload keyed by name, and Flags goes through a
		/// value-returning overload whose fallback is the empty flag set. The key strings are what
		/// stored data is matched against.
		/// </summary>
		void IPersistable.Serialize(bool bLoad, IPersistBase pb)
		{
			pb.Serialize("Face", ref faceColor);
			pb.Serialize("ActiveFace", ref activeFaceColor);
			pb.Serialize("Dark", ref darkColor);
			pb.Serialize("Darker", ref darkerColor);
			pb.Serialize("Light", ref lightColor);
			pb.Serialize("Lighter", ref lighterColor);
			pb.Serialize("Text", ref textColor);
			pb.Serialize("ActiveText", ref activeTextColor);
			pb.Serialize("Inside", ref insideColor);
			flags =(CategoryVisualEffects)pb.Serialize("Flags", flags, default(CategoryVisualEffects));
		}
		#endregion
		#region public properties
		/// <exclude/>
        public System.Drawing.Color Face
		{
			get
			{
				return faceColor;
			}
			// Each color setter also ORs in its own CategoryVisualEffects bit, so Flags records
			// which colors were assigned. The setters never clear a bit.
			set
			{
				faceColor = value;
				flags |= CategoryVisualEffects.Plain;
			}
		}
		/// <exclude/>
        public System.Drawing.Color ActiveFace
		{
			get
			{
				return activeFaceColor;
			}
			set
			{
				activeFaceColor = value;
				flags |= CategoryVisualEffects.ActiveFace2;
			}
		}
		/// <exclude/>
        public System.Drawing.Color Dark
		{
			get
			{
				return darkColor;
			}
			set
			{
				darkColor = value;
				flags |= CategoryVisualEffects.Dark2;
			}
		}
		/// <exclude/>
        public System.Drawing.Color Light
		{
			get
			{
				return lightColor;
			}
			set
			{
				lightColor = value;
				flags |= CategoryVisualEffects.Light2;
			}
		}
		/// <exclude/>
        public System.Drawing.Color Text
		{
			get
			{
				return textColor;
			}
			set
			{
				textColor = value;
				flags |= CategoryVisualEffects.Text2;
			}
		}
		/// <exclude/>
        public System.Drawing.Color ActiveText
		{
			get
			{
				return activeTextColor;
			}
			set
			{
				activeTextColor = value;
				flags |= CategoryVisualEffects.ActiveText2;
			}
		}
		/// <exclude/>
        public System.Drawing.Color Inside
		{
			get
			{
				return insideColor;
			}
			set
			{
				insideColor = value;
				flags |= CategoryVisualEffects.Inside2;
			}
		}
		#endregion
		#region public funcns
		/// <exclude/>
        public void SetColorVariations(System.Drawing.Color clr)
		{
			// Derives the shade set from one base color. Face takes clr and Plain is set, then
			// Dark2, Shadowed, Light2 and Rounded are cleared and both shade pairs are recomputed.
			// ActiveFace, the text colors and Inside keep their values.
			faceColor = clr;
			flags |= CategoryVisualEffects.Plain;
			flags = flags & ~(CategoryVisualEffects.Dark2 | CategoryVisualEffects.Shadowed | CategoryVisualEffects.Light2 | CategoryVisualEffects.Rounded);
			DarkenVariations(clr, out darkColor, out darkerColor);
			LightenVariations(clr, out lightColor, out lighterColor);
		}
		#endregion
		#region Internal functions
		internal static void DarkenVariations(System.Drawing.Color clrSrc, out System.Drawing.Color clrB, out System.Drawing.Color clrBB)
		{
            // Each channel is raised by one before scaling to 7/8 and 6/8, and alpha is kept. For
            // example, R=192 gives r=193, so dark is 1351/8=168 and darker is 1158/8=144. R=255
            // gives 224 and 192, and R=0 stays 0, so no channel leaves 0..255.
            int r = clrSrc.R + 1, g = clrSrc.G + 1, b = clrSrc.B + 1;
			clrB = System.Drawing.Color.FromArgb(clrSrc.A, (7 * r) / 8, (7 * g) / 8, (7 * b) / 8);
			clrBB =System.Drawing.Color.FromArgb(clrSrc.A, (6 * r) / 8, (6 * g) / 8, (6 * b) / 8);
		}
		internal static void LightenVariations(System.Drawing.Color clrSrc, out System.Drawing.Color clrB, out System.Drawing.Color clrBB)
		{
            // Channels are scaled to 9/8 and 10/8 and capped at 255, and alpha is kept. For
            // example, R=192 gives 216 and 240, while R=240 gives 270 and 300, which both cap to
            // 255. A channel of 0 stays 0, so black gets no lighter.
            int r = clrSrc.R, g = clrSrc.G, b = clrSrc.B;
			clrB = System.Drawing.Color.FromArgb(clrSrc.A, Math.Min(255, (9 * r) / 8), Math.Min(255, (9 * g) / 8), Math.Min(255, (9 * b) / 8));
			clrBB =System.Drawing.Color.FromArgb(clrSrc.A, Math.Min(255, (10 * r) / 8), Math.Min(255, (10 * g) / 8), Math.Min(255, (10 * b) / 8));
		}
		internal void PaintButtonFace(IGraphicsEx gr, ref System.Drawing.Rectangle rect, CategoryEdgeFlags edgeFlags, CategoryPartMask partFlags)
		{
			// Draws up to two nested rings chosen by edgeFlags, then fills the interior. The rings
			// are only stroked when partFlags includes Pressed, but rc shrinks by one pixel per
			// ring either way.
			System.Drawing.Color clrT= System.Drawing.Color.Empty, clrB= System.Drawing.Color.Empty;
            System.Drawing.Rectangle rc = rect;

			// After one pass, if edgeFlags is exactly the four-edge set, the pass runs again with
			// Top2 and Bottom2 cleared. That second pass uses the other color choices, giving an
			// inner ring.
			while (true)
			{
				if ((edgeFlags & CategoryEdgeFlags.Fill) != 0)
				{
					if ((edgeFlags & CategoryEdgeFlags.Top2) != 0)
					{
						clrT = lightColor;
						clrB = darkerColor;
					}
					else
					{
						clrT = darkColor;
						clrB = lightColor;
					}
					if ((partFlags & CategoryPartMask.Pressed) != 0)
						PaintButtonBorders(gr, ref rc, clrT, clrB, partFlags);
					// The shrink happens whether or not a ring was drawn, so the fill and the
					// returned rectangle always sit inside the ring positions.
					rc.Inflate(-1, -1);
				}
				if ((edgeFlags & CategoryEdgeFlags.RightBottom) != 0)
				{
					if ((edgeFlags & CategoryEdgeFlags.Bottom2) != 0)
					{
						clrT = (edgeFlags & CategoryEdgeFlags.Top2) != 0 ? faceColor : lightColor;
						clrB = darkColor;
					}
					else
					{
						// Black is used for the top-left pen only when Right2 is set and Bottom2
						// is not.
						clrT = (edgeFlags & CategoryEdgeFlags.Right2) != 0 ? System.Drawing.Color.Black : darkColor;
						clrB = faceColor;
					}
					if ((partFlags & CategoryPartMask.Pressed) != 0)
						PaintButtonBorders(gr, ref rc, clrT, clrB, partFlags);
					rc.Inflate(-1, -1);
				}
				if (edgeFlags != (CategoryEdgeFlags.Top2 | CategoryEdgeFlags.Right2 | CategoryEdgeFlags.Bottom2 | CategoryEdgeFlags.Left2))
					break;
				edgeFlags &= ~(CategoryEdgeFlags.Top2 | CategoryEdgeFlags.Bottom2);
			}
			// The fill uses activeFaceColor when Active2 is set and faceColor otherwise, and it
			// covers only what remains after the rings.
			if ((partFlags & CategoryPartMask.Selected2) != 0)
			{
				System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush((partFlags & CategoryPartMask.Active2) != 0 ? activeFaceColor : faceColor);
				gr.FillRectangle(brush, rc);
				brush.Dispose();
			}
			// rect is written back only when Border is requested, so callers can then draw content
			// inside the bevel.
			if ((partFlags & CategoryPartMask.Border) != 0)
				rect = rc;
		}

        internal void PaintButtonBorders(IGraphicsEx gr, ref System.Drawing.Rectangle rect, System.Drawing.Color clrT, System.Drawing.Color clrB, CategoryPartMask partFlags)
		{
			// Top and left edges use clrT and right and bottom edges use clrB. Right-1 and
			// Bottom-1 are used because Rectangle's Right and Bottom lie one pixel outside it.
			// rect itself is not changed.
			System.Drawing.Pen pen = new System.Drawing.Pen(clrT);
			if ((partFlags & CategoryPartMask.Top2) != 0)
				gr.DrawLine(pen, rect.Left, rect.Top, rect.Right - 1, rect.Top);
			if ((partFlags & CategoryPartMask.Left2) != 0)
				gr.DrawLine(pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
			pen.Dispose();
			pen = new System.Drawing.Pen(clrB);
			if ((partFlags & CategoryPartMask.Right2) != 0)
				gr.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
			if ((partFlags & CategoryPartMask.Bottom2) != 0)
				gr.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
			pen.Dispose();
		}
		#endregion
		#region internal properties
		internal CategoryVisualEffects Flags
		{
			get
			{
				return flags;
			}
			set
			{
				flags =value;
			}
		}
		#endregion
		#region Internal fields
		internal System.Drawing.Color faceColor, activeFaceColor, darkColor, darkerColor, lightColor, lighterColor, textColor, activeTextColor, insideColor;
		internal CategoryVisualEffects flags;
		#endregion

        #region internal ICloneable implementation
        internal ColorButton Clone()
        {
            // A shallow copy is enough: every field is a Color struct or an enum, so the clone
            // shares no state with the source.
            return (ColorButton)this.MemberwiseClone();
        }
        #endregion

    }		// ColorButton
	#endregion

	#region DefaultCategoryBarPainter
	internal sealed class DefaultCategoryBarPainter : ICategoryBarPainter, IAmbientNotification
	{
		#region Construction/destruction
		public DefaultCategoryBarPainter(CategoryBar cb)
		{
			// The clone keeps the bar's colors as they were, so RestoreCategoryBar can put them
			// back.
			_cb = cb;
			_clrsAmbient = _cb.Colors.Clone();

			_cb.state &=~ CategoryBar.CategoryBarFlags.OwnsBigImage;
			_cb.state |= CategoryBar.CategoryBarFlags.ClickPending;
			_cb.Border = DockBorder.Bottom;
		}
		#endregion
		#region ICategoryBarPainter implementation
		Rectangle ICategoryBarPainter.PaintExternal(IGraphicsEx gr, Rectangle rect, Size itemSize, ColorButton clrs)
		{
			// Nothing is drawn here; the rectangle is only widened by one pixel.
			++rect.Width;
			return rect;
		}

		void ICategoryBarPainter.PaintItem(IGraphicsEx gr, Rectangle itemRect, Rectangle clientRect, Category category, ColorButton clrs, PainterItemStates itemStates, Size itemSize)
		{
			bool bIsCurrent;
			// Every item gets all four edges plus a fill, and Active2 is added for the current
			// item so the fill switches to ActiveFace.
			CategoryPartMask paintFlags = CategoryPartMask.Left2 | CategoryPartMask.Top2 | CategoryPartMask.Right2 | CategoryPartMask.Bottom2 | CategoryPartMask.Selected2;

			if ((itemStates & PainterItemStates.Current) == 0)
			{
				bIsCurrent = false;
			}
			else
			{
				paintFlags |= CategoryPartMask.Active2;
				bIsCurrent = true;
			}
			// When the item above is active, only the bottom edge of a strip as wide as the item
			// is redrawn in the row above, so the separation line between the two stays visible.
			if ((itemStates & PainterItemStates.PrevActive) != 0)
			{
				Rectangle prevRect = itemRect;
				prevRect.Offset(0, -itemRect.Height);
				prevRect.Width = itemSize.Width;
				clrs.PaintButtonFace(gr, ref prevRect, _cb.buttonEdges, CategoryPartMask.Bottom2);
			}
			// itemRect goes by ref, so when the part flags include Border the text is laid out in
			// the rectangle shrunk by the rings.
			clrs.PaintButtonFace(gr, ref itemRect, _cb.buttonEdges, paintFlags);
			_cb.DrawCategoryText(gr, itemRect, category, clrs, false, bIsCurrent);
		}

        int ICategoryBarPainter.PaintSeparator(IGraphicsEx gr, ColorButton clrs, Rectangle rectSep, int iPos, bool bNextActive)
		{
            // A one-pixel horizontal line in the darker shade is drawn at iPos, and its height of
            // 1 matches the returned value and SeparatorSize.
            System.Drawing.Pen pen = new System.Drawing.Pen(clrs.darkerColor);
			gr.DrawLine(pen, rectSep.X, iPos, rectSep.Right, iPos);
			pen.Dispose();
			return 1;
		}

		void ICategoryBarPainter.Recalculate(int iItemTextHeight, ref PainterSizes sizes)
		{
			// For example, a text height of 13 with rowCount 2 gives 13 + 4 + 2 = 19.
			sizes.ItemHeight = iItemTextHeight + 2 * _cb.rowCount + 2;
		}

		Rectangle ICategoryBarPainter.AdjustRect(PainterRect painterRect, Rectangle rect)
		{
			// Scroll moves the rectangle up one pixel without changing its height, Bottom grows
			// its height by one, and any other value returns it unchanged.
			switch (painterRect)
			{
				case PainterRect.Scroll:
					--rect.Y;
					break;
				case PainterRect.Bottom:
					++rect.Height;
					break;
			}
			return rect;
		}

        Size ICategoryBarPainter.CalcMinSize(IGraphicsEx gr, string sText, System.Drawing.Font font)
        {
            // ToSize truncates the measured size, and then 4 pixels of width are added. For
            // example, a width of 57.6 becomes 57 and then 61.
            System.Drawing.Size size = gr.MeasureString(sText, font).ToSize();
            size.Width += 4;
            return size;
        }

		PainterFlags ICategoryBarPainter.Flags
		{
			get
			{
				return default(PainterFlags);
			}
		}
		Size ICategoryBarPainter.SeparatorSize
		{
			get
			{
				// This matches the one-pixel line drawn by PaintSeparator.
				return new Size(1, 1);
			}
		}
		Color ICategoryBarPainter.SeparatorColor(ColorButton clrs)
		{
			// This is the same shade that PaintSeparator draws with.
			return clrs.darkerColor;
		}
		void ICategoryBarPainter.RestoreCategoryBar()
		{
			// Restores the colors from the snapshot taken in the constructor and sets the border
			// to None, undoing the constructor's Bottom border.
			ControlColorHelper.CopyButtonColors(_cb.Colors, _clrsAmbient);
			_cb.Border = DockBorder.None;
		}
		#endregion
		#region IAmbientNotification implementation
		void IAmbientNotification.UpdateColors(IAmbientDisplay display)
		{
			ControlColorHelper.ApplyAmbientToButton(display, _cb.Colors, _clrsAmbient);
		}
		#endregion
		#region IDisposable implementation
		void IDisposable.Dispose()
		{
		}
		#endregion
		#region Private fields
		private CategoryBar _cb;
		private ColorButton _clrsAmbient;
		#endregion
	}		// DefaultCategoryBarPainter
	#endregion
}		// DravoTec.WinForms.CategBar
