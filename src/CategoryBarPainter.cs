/*
 * Paints a category bar's item buttons, active panel background and separators from two bitmaps
 * embedded per style: a mask that is tinted through a color matrix, and a border layer drawn over
 * it untinted. The constructor reads a layout stream that cuts the bitmaps into 24 source
 * rectangles for three segments, and it swaps its own gaps into the bar after saving the old ones
 * for RestoreCategoryBar. UpdateColors bakes the face color into a shared ImageAttributes and
 * drops each segment's cached edge strips. Each BarSegment paints four corners, horizontal middles
 * and vertical edges around a filled interior, then shrinks the caller's rectangle to its content
 * area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Forms;
using System.Security.Permissions;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.CategBar;
using DravoTec.WinForms.CategBar.Internal;

namespace DravoTec.WinForms.CategBar
{
	/// <summary>
	/// The Round painter: headers and open panels drawn from the style's tinted segment art.
	/// </summary>
	internal sealed class CategoryBarPainter : ICategoryBarPainter, IAmbientNotification
	{
		/// <summary>
		/// Segment 0 is the active panel background, segment 1 the current item and segment 2 every
		/// other item.
		/// </summary>
		private const int 
			SegmentCount = 3;

		/// <summary>
		/// Parts within a segment, by offset: 0–2 are the top-left, top-middle and top-right
		/// pieces, 3 and 4 the left and right edges, and 5–7 the bottom row.
		/// </summary>
		private const int 
			RectsPerSegment = 8;

		private CategoryBar 
			categoryBar;

		private enum 
			ItemState
		{
			Normal,
			Hovered,
			Pressed
		}

		/// <summary>
		/// The black areas of the mask are made transparent at load, so only its other pixels get
		/// tinted.
		/// </summary>
		private Bitmap 
			maskImage, 
			borderImage;

		/// <summary>
		/// Segment i's eight parts occupy indexes i*8 to i*8+7, because each LoadLayout call
		/// advances the shared index by eight.
		/// </summary>
		private Rectangle[] 
			sourceRects;

		private BarSegment[] 
			segments;

		/// <summary>
		/// Built from tintColor, and reused by Paint whenever a segment is drawn in exactly that
		/// color.
		/// </summary>
		private ImageAttributes 
			imageAttributes;

		private Color 
			tintColor;

		private RenderFlags 
			renderFlags;

		/// <summary>
		/// Holds left/top/right/bottom values read from the layout and is used as a margin set, not
		/// as a placed rectangle.
		/// </summary>
		private Rectangle 
			borderMargins;

		/// <summary>
		/// These saved gaps and colors are captured before the constructor overwrites them, and
		/// RestoreCategoryBar writes them back.
		/// </summary>
		private int 
			savedBorderGap;

		private Size 
			savedButtonGap;

		private ColorButton 
			savedColors;

		public CategoryBarPainter(CategoryBar categBar, CategoryBarStyle style)
		{
			categoryBar = categBar;

			// The stream must be read in this exact order: flags, margins, border gap, the two
			// button gap numbers, then three segment records.
			ICategoryImageSource reader = new ResourceStreamReader("Res.", style.ToString());
			reader.OpenData("Border.txt");
			borderImage = reader.LoadImage("Border.bmp");
			maskImage = reader.LoadImage("Mask.bmp");
			maskImage.MakeTransparent(Color.Black);

			renderFlags = (RenderFlags) reader.ReadNumber();
			borderMargins = ReadRectangle(reader);
			int borderGap = reader.ReadNumber();
			Size buttonGap = new Size(reader.ReadNumber(), reader.ReadNumber());

			segments = new BarSegment[SegmentCount];
			sourceRects = new Rectangle [SegmentCount * RectsPerSegment];
			
			int segmentIndex = 0, rectIndex = 0, top = 0;
			while (segmentIndex < SegmentCount)
			{
				segments[segmentIndex] = new BarSegment (this);
				// Each segment's parts sit on their own row of the bitmaps; the returned row
				// height moves the next row down.
				top += segments[segmentIndex].LoadLayout(reader, top, sourceRects, ref rectIndex);
				segmentIndex++;
			}

			reader.Dispose();

			// Marking segment 0 Highlighted makes its vertical edges use the cached pre-rendered
			// strips.
			segments [0].flags |= SegmentOptions.Highlighted;
			savedBorderGap = categoryBar.BorderGap;
			savedButtonGap = categoryBar.ButtonGap;
			savedColors = categoryBar.Colors.Clone();
			categoryBar.BorderGap = borderGap;
			categoryBar.ButtonGap = buttonGap;
			// Clears any pending tracking and click state on the bar while the painter takes over.
			categoryBar.state &= ~(CategoryBar.CategoryBarFlags.Tracking | CategoryBar.CategoryBarFlags.ClickPending);
		}

		Rectangle ICategoryBarPainter.PaintExternal(IGraphicsEx g, Rectangle rect, Size itemSize, ColorButton colors)
		{
			return rect;
		}

		void ICategoryBarPainter.PaintItem(IGraphicsEx g, Rectangle itemRect, Rectangle clientRect, Category category, ColorButton colors, PainterItemStates state, Size itemSize)
		{
			// Current items use segment 1 and all others segment 2; the Active state adds the
			// segment 0 background underneath.
			bool current = ((state & PainterItemStates.Current) != 0);

			if ((state & PainterItemStates.Active) != 0)
			{
				if ((renderFlags & RenderFlags.Selected) != 0)
				{
					// The active background is grown by the border margins and then pulled up to
					// the top of itemRect, so it covers the whole area above the button too.
					Inflate(ref clientRect, ref borderMargins, CategoryRefreshFlags.Label | CategoryRefreshFlags.Picture | CategoryRefreshFlags.Selection);
					// Worked example: if the inflated clientRect starts at Y=30 and itemRect at
					// Y=10, offset is 20, so the rectangle moves to Y=10 and grows 20 taller.
					int offset = clientRect.Y - itemRect.Y;
					clientRect.Y -= offset;
					clientRect.Height += offset;
				}
				segments[0].Paint(g.Graphics, ref clientRect, categoryBar.Colors.Inside);
			}

			// With Selected rendering, the current item is inset on its left, right and top by the
			// margins so it sits inside the active background.
			if (current && (renderFlags & RenderFlags.Selected) != 0)
				Deflate(ref itemRect, ref borderMargins, CategoryRefreshFlags.Label | CategoryRefreshFlags.Picture | CategoryRefreshFlags.Nested);

			int segmentIndex = current ? 1 : 2;
			segments[segmentIndex].Paint(g.Graphics, ref itemRect, colors.Face);
			// Segment Paint has already shrunk itemRect to the content area, so the text is placed
			// inside the art's edges.
			categoryBar.DrawCategoryText(g, itemRect, category, colors, false, current);
		}

		int ICategoryBarPainter.PaintSeparator(IGraphicsEx g, ColorButton colors, Rectangle rect, int top, bool vertical)
		{
			// Three one-pixel lines, white, dark and white, with the white ones inset a pixel at
			// each end; the 3 returned matches SeparatorSize.
			int shadowHeight = 1;
			
			Pen pen = new Pen(colors.darkerColor);
			g.DrawLine(Pens.White, rect.X + shadowHeight, top, rect.Right - shadowHeight - 1, top);
			top += shadowHeight;
			g.DrawLine(pen, rect.X, top, rect.Right, top);
			top += shadowHeight;
			g.DrawLine(Pens.White, rect.X + shadowHeight, top, rect.Right - shadowHeight - 1, top);
			pen.Dispose();
			return 3;
		}

		void ICategoryBarPainter.Recalculate(int fontHeight, ref PainterSizes sizes)
		{
			BarSegment segment = this.segments[2];
			// Worked example: font height 13, bounds top 3 and bottom 4, rowCount 1 give
			// 13+3+4+2+2 = 24; if the segment art is 26 high, the item height becomes 26.
			int height = fontHeight + segment.bounds.Top + segment.bounds.Bottom + 2 * categoryBar.rowCount + 2;
			sizes.ItemHeight = System.Math.Max(height, segment.size.Height);
		}

		Rectangle ICategoryBarPainter.AdjustRect(PainterRect painterRect, Rectangle rect)
		{
			switch (painterRect)
			{
				case PainterRect.Bottom:
					break;
				case PainterRect.Child:
					// Child areas lose the left, right and bottom margins; the top is left
					// unchanged.
					Deflate(ref rect, ref this.borderMargins, CategoryRefreshFlags.Label | CategoryRefreshFlags.Picture | CategoryRefreshFlags.Selection);
					break;
				case PainterRect.ChildToBorder:
					rect.X += 1;
					rect.Width -= 2;
					break;
				case PainterRect.Content:
					break;
				case PainterRect.Scroll:
					rect.X -= 1;
					rect.Y += 2;
					rect.Height -= 6;
					break;
			}
			return rect;
		}

		Size ICategoryBarPainter.CalcMinSize(IGraphicsEx g, string text, Font font)
		{
			Size minSize = g.MeasureString(text, font).ToSize();
			// Adds 12 pixels of width to the measured text for the button art's edges; the height
			// is the text height.
			minSize.Width += 12;
			return minSize;
		}

		PainterFlags ICategoryBarPainter.Flags
		{
			get
			{
				return PainterFlags.NoBackground;
			}
		}

		Size ICategoryBarPainter.SeparatorSize
		{
			get
			{
				return new Size(3, 3);
			}
		}

		Color ICategoryBarPainter.SeparatorColor(ColorButton colors)
		{
			return colors.darkerColor;
		}

		void ICategoryBarPainter.RestoreCategoryBar()
		{
			// Gaps and colors are copied back first; Inside is restored separately only when the
			// current colors are not Glowing, and the flags present before the restore are kept.
			categoryBar.BorderGap = this.savedBorderGap;
			categoryBar.ButtonGap = this.savedButtonGap;
			ControlColorHelper.CopyButtonColors(categoryBar.Colors, savedColors);
			CategoryVisualEffects effects = categoryBar.Colors.Flags;
			if ((effects & CategoryVisualEffects.Glowing) == 0)
				categoryBar.Colors.Inside = savedColors.Inside;
			categoryBar.Colors.Flags = effects;
		}

		void IAmbientNotification.UpdateColors(IAmbientDisplay display)
		{
			// Inside becomes a lighter version of Face unless the saved colors were Glowing.
			ControlColorHelper.ApplyAmbientToButton(display, categoryBar.Colors, savedColors);

			if ((savedColors.Flags & CategoryVisualEffects.Glowing) == 0)
				categoryBar.Colors.Inside = ControlColorHelper.LightColor(categoryBar.Colors.Face);

			categoryBar.Colors.Flags = savedColors.Flags;
			// The new face color becomes the cached tint, and cached strips are dropped because
			// they were rendered with the old tint.
			this.SetTintColor(categoryBar.Colors.Face);

			for (int index = 0; index < segments.Length; index++)
				segments[index].ReleaseBitmaps();
		}

		void IDisposable.Dispose()
		{
			maskImage.Dispose();
			borderImage.Dispose();
			if (this.imageAttributes != null)
				this.imageAttributes.Dispose();
			for (int index = 0; index < segments.Length; index++)
				segments[index].ReleaseBitmaps();
		}

		private void SetTintColor(Color color)
		{
			if (this.imageAttributes != null)
				this.imageAttributes.Dispose();

			tintColor = color;
			this.imageAttributes = CreateImageAttributes(tintColor);
		}

		/// <summary>
		/// Each flag selects one side: Label is left, Nested is top, Picture is right, Selection is
		/// bottom. For example, rect (10,10,100,20) with Left margin 3 and Label becomes
		/// (13,10,97,20).
		/// </summary>
		private static void Deflate(ref Rectangle rect, ref Rectangle margins, CategoryRefreshFlags sides)
		{
			if ((sides & CategoryRefreshFlags.Label) != 0)
			{
				rect.X += margins.Left;
				rect.Width -= margins.Left;
			}
			if ((sides & CategoryRefreshFlags.Nested) != 0)
			{
				rect.Y += margins.Top;
				rect.Height -= margins.Top;
			}
			if ((sides & CategoryRefreshFlags.Picture) != 0)
				rect.Width -= margins.Right;
			if ((sides & CategoryRefreshFlags.Selection) != 0)
				rect.Height -= margins.Bottom;
		}

		/// <summary>
		/// The mirror of Deflate, moving the chosen sides outward by the same per-flag rules.
		/// </summary>
		private static void Inflate(ref Rectangle rect, ref Rectangle margins, CategoryRefreshFlags sides)
		{
			if ((sides & CategoryRefreshFlags.Label) != 0)
			{
				rect.X -= margins.Left;
				rect.Width += margins.Left;
			}
			if ((sides & CategoryRefreshFlags.Nested) != 0)
			{
				rect.Y -= margins.Top;
				rect.Height += margins.Top;
			}
			if ((sides & CategoryRefreshFlags.Picture) != 0)
				rect.Width += margins.Right;
			if ((sides & CategoryRefreshFlags.Selection) != 0)
				rect.Height += margins.Bottom;
		}

		private static ImageAttributes CreateImageAttributes(Color color)
		{
			ImageAttributes attributes = new ImageAttributes();

			ColorMatrix matrix = new ColorMatrix();
			// Each color channel is scaled by the tint, so a white mask pixel tinted with
			// (255,128,0) becomes (255,128,0) and a mid-grey pixel becomes half of that.
			matrix.Matrix00 = color.R / 255.0f;
			matrix.Matrix11 = color.G / 255.0f;
			matrix.Matrix22 = color.B / 255.0f;

			// Mirrored tile wrap keeps edge pixels from blending with the opposite edge when a part
			// is stretched.
			attributes.SetWrapMode(WrapMode.TileFlipXY);
			attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

			return attributes;
		}

		internal static Rectangle ReadRectangle(ICategoryImageSource reader)
		{
			int left = reader.ReadNumber(), top = reader.ReadNumber(), right = reader.ReadNumber(), bottom = reader.ReadNumber();
			// Reading 2,3,5,7 yields Rectangle(2,3,3,4), whose Left, Top, Right and Bottom give
			// back 2, 3, 5 and 7, so the result also works as a margin set.
			return new Rectangle(left, top, right - left, bottom - top);
		}

		internal sealed class BarSegment
		{
			/// <summary>
			/// Height of the cached vertical strip rendered for Highlighted segments.
			/// </summary>
			private const int
				TileHeight = 200;

			internal SegmentOptions flags;
			internal Size size;
			internal Rectangle bounds;
			internal CategoryBarPainter owner;
			/// <summary>
			/// Index of this segment's first part in sourceRects; part offsets 0–7 are added to it.
			/// </summary>
			internal int index;
			/// <summary>
			/// Cached per side, drawn with whatever attributes were in effect on first use, and
			/// kept until ReleaseBitmaps.
			/// </summary>
			internal Bitmap rightStrip;
			internal Bitmap leftStrip;

			internal BarSegment(CategoryBarPainter painter)
			{
				owner = painter;
			}

			internal int LoadLayout(ICategoryImageSource reader, int top, Rectangle[] sourceRects, ref int rectIndex)
			{
				index = rectIndex;
				flags = (SegmentOptions)reader.ReadNumber();
				size = new Size(reader.ReadNumber(), reader.ReadNumber());
				bounds = CategoryBarPainter.ReadRectangle(reader);
				int width = 0;
				string sizeList = reader.ReadString();
				string[] sizes = sizeList.Split(',');
				int maxHeight = 0;
				CultureInfo culture = CultureInfo.InvariantCulture;
				int j = 0;
				// Reads 16 numbers from the comma list as eight width/height pairs, placing the
				// parts side by side from x = 0 on this segment's row.
				while (j < 16)
				{
					int w = int.Parse(sizes[j], culture), h = int.Parse(sizes[j + 1], culture);

					sourceRects[rectIndex] = new Rectangle(width, top, w, h);
					width += w;
					maxHeight = System.Math.Max(maxHeight, h);
					j += 2;
					rectIndex++;
				}
				top += maxHeight;
				return maxHeight;
			}

			internal void Paint(Graphics gr, ref Rectangle pos, Color color)
			{
				ImageAttributes attributes;
				// A color other than the cached tint gets its own temporary attributes, which are
				// disposed at the end of this call.
				if (color == owner.tintColor)
					attributes = owner.imageAttributes;
				else
					attributes = CategoryBarPainter.CreateImageAttributes(color);

				Size topLeft, topRight, bottomLeft, bottomRight;
				this.PaintHorizontalEdge(gr, pos, index, 0, attributes, out topLeft, out topRight);
				this.PaintHorizontalEdge(gr, pos, index + 5, SegmentAnchor.Bottom, attributes, out bottomLeft, out bottomRight);
				Brush brush = new SolidBrush(color);
				// The fill uses the smaller corner on each side. For example, with a 6x6 top-left
				// and a 4x4 bottom-left corner, the interior starts 4 pixels in from the left.
				int left = System.Math.Min(topLeft.Width, bottomLeft.Width);
				int top = System.Math.Min(topLeft.Height, topRight.Height);
				int right = System.Math.Min(topRight.Width, bottomRight.Width);
				int bottom = System.Math.Min(bottomLeft.Height, bottomRight.Height);
				gr.FillRectangle(brush, pos.X + left, pos.Y + top, pos.Width - left - right, pos.Height - top - bottom);
				brush.Dispose();
				Rectangle edge = new Rectangle(pos.X, pos.Y + topLeft.Height, pos.Width, pos.Height - topLeft.Height - bottomLeft.Height);
				this.PaintVerticalEdge(gr, edge, index + 3, 0, attributes);
				edge = new Rectangle(pos.X, pos.Y + topRight.Height, pos.Width, pos.Height - topRight.Height - bottomRight.Height);
				this.PaintVerticalEdge(gr, edge, index + 4, SegmentAnchor.Right, attributes);

				if (color != owner.tintColor)
					attributes.Dispose();

				// Shrinks pos by this segment's bounds and passes it back through ref as the
				// content rectangle.
				CategoryBarPainter.Deflate(ref pos, ref this.bounds, CategoryRefreshFlags.Everything);
			}

			private void PaintHorizontalEdge(Graphics gr, Rectangle rect, int partIndex, SegmentAnchor anchor, ImageAttributes attributes, out Size leftSize, out Size rightSize)
			{
				int left = rect.X;
				int y;
				if ((anchor & SegmentAnchor.Bottom) == 0)
					y = rect.Y;
				else
					y = rect.Bottom;

				int right = rect.Right;
				// The corners are drawn at natural size; the Right anchor makes DrawPart place the
				// right corner so that its right edge ends at rect.Right.
				leftSize = this.DrawPart(gr, left, y, -1, -1, partIndex, anchor, attributes);
				rightSize = this.DrawPart(gr, right, y, -1, -1, partIndex + 2, anchor | SegmentAnchor.Right, attributes);
				left += leftSize.Width;
				right -= rightSize.Width;

				// The middle piece is stretched between the corners only for Leading segments;
				// otherwise that span is left to the fill.
				if ((this.flags & SegmentOptions.Leading) != 0)
					this.DrawPart(gr, left, y, right - left, -1, partIndex + 1, anchor, attributes);
			}

			private void PaintVerticalTiles(Graphics gr, int partIndex, int x, int y, int bottom, SegmentAnchor anchor, ImageAttributes attributes)
			{
				// One copy is always drawn, even when y already reaches bottom; copies then repeat
				// at the part's height.
				Size partSize = this.DrawPart(gr, x, y, -1, -1, partIndex, anchor, attributes);
				y += partSize.Height;
				while (y < bottom)
				{
					this.DrawPart(gr, x, y, -1, -1, partIndex, anchor, attributes);
					y += partSize.Height;
				}
			}

			private void PaintVerticalEdge(Graphics gr, Rectangle rect, int partIndex, SegmentAnchor anchor, ImageAttributes attributes)
			{
				int x;
				if ((anchor & SegmentAnchor.Right) == 0)
					x = rect.X;
				else
					x = rect.Right;

				int y = rect.Y;

				// There are three modes: Stretched draws one part scaled to the full height,
				// non-Highlighted segments tile the part directly, and Highlighted segments blit a
				// cached 200-pixel strip.
				if ((this.flags & SegmentOptions.Stretched) != 0)
				{
					this.DrawPart(gr, x, y, -1, rect.Height, partIndex, anchor, attributes);
					return;
				}

				if ((this.flags & SegmentOptions.Highlighted) == 0)
				{
					this.PaintVerticalTiles(gr, partIndex, x, y, rect.Bottom, anchor, attributes);
					return;
				}

				Bitmap tile;
				if (this.rightStrip != null)
				{
					// The right strip's x is shifted left by its width because DrawImageUnscaled
					// ignores the Right anchor.
					if ((anchor & SegmentAnchor.Right) == 0)
					{
						tile = this.leftStrip;
					}
					else
					{
						tile = this.rightStrip;
						x -= tile.Width;
					}
				}
				else
				{
					// The strip is rendered at x = 0 with no anchor, so for the right side the
					// anchor is applied by shifting x here instead.
					tile = new Bitmap(owner.sourceRects[partIndex].Width, TileHeight);
					Graphics tileGraphics = Graphics.FromImage(tile);
					this.PaintVerticalTiles(tileGraphics, partIndex, 0, 0, TileHeight, 0, attributes);
					tileGraphics.Dispose();

					if ((anchor & SegmentAnchor.Right) == 0)
					{
						this.leftStrip = tile;
					}
					else
					{
						this.rightStrip = tile;
						x -= tile.Width;
					}
				}

				// Worked example: with rect.Y 0 and Bottom 450, full strips go at 0 and 200, and
				// the final call draws the strip's top 50 rows at 400.
				while (y < rect.Bottom - TileHeight)
				{
					gr.DrawImageUnscaled(tile, x, y);
					y += tile.Height;
				}
				gr.DrawImage(tile, new Rectangle(x, y, tile.Width, rect.Bottom - y), 0, 0, tile.Width, rect.Bottom - y, GraphicsUnit.Pixel);
			}

			private Size DrawPart(Graphics gr, int x, int y, int width, int height, int partIndex, SegmentAnchor anchor, ImageAttributes attributes)
			{
				Rectangle source = this.owner.sourceRects[partIndex];
				int sourceWidth = source.Width;
				int sourceHeight = source.Height;

				// A width or height of -1 means the part's natural size. Anchors shift by the
				// source size, not the target size, so a stretched part still aligns to the right
				// or bottom edge.
				if (width == -1)
					width = sourceWidth;
				if ((anchor & SegmentAnchor.Right) != 0)
					x -= sourceWidth;
				if (height == -1)
					height = sourceHeight;
				if ((anchor & SegmentAnchor.Bottom) != 0)
					y -= sourceHeight;

				Rectangle target = new Rectangle(x, y, width, height);
				// The tinted mask goes first, then the untinted border bitmap is laid over it. The
				// clip keeps the tiled mask inside target, where Mono's GDI+ tiles it beyond.
				Region clip = gr.Clip;
				// The caller's clip is saved and put back after the mask draw, so the border draw
				// and later drawing are unaffected.
				gr.SetClip(target, CombineMode.Intersect);
				gr.DrawImage(this.owner.maskImage, target, source.X, source.Y, sourceWidth, sourceHeight, GraphicsUnit.Pixel, attributes);
				gr.Clip = clip;
				clip.Dispose();
				gr.DrawImage(this.owner.borderImage, target, source.X, source.Y, sourceWidth, sourceHeight, GraphicsUnit.Pixel);
				// Returns the source size even when the target was stretched; callers use it to
				// step past corners and tiles.
				return new Size(sourceWidth, sourceHeight);
			}

			/// <summary>
			/// Drops both cached strips so they are rebuilt with the current tint on the next
			/// paint.
			/// </summary>
			internal void ReleaseBitmaps()
			{
				if (this.rightStrip != null)
				{
					this.rightStrip.Dispose();
					this.rightStrip = null;
				}
				if (this.leftStrip != null)
				{
					this.leftStrip.Dispose();
					this.leftStrip = null;
				}
			}
		}

		[Flags]
		internal enum SegmentAnchor
		{
			Right = 1,
			Bottom = 2
		}

		[Flags]
		internal enum RenderFlags
		{
		  /// <summary>
		  /// Set in the layout stream; it turns on the margin adjustments in PaintItem and the
		  /// Child case of AdjustRect.
		  /// </summary>
		  Selected = 1
		}

		[Flags]
		internal enum SegmentOptions
		{
			/// <summary>
			/// Leading draws the stretched top and bottom middles, Stretched scales the vertical
			/// edges instead of tiling them, and Highlighted switches to cached strips.
			/// </summary>
			Leading = 1,
			Stretched = 2,
			Centered = 4,
			Highlighted = 8
		}
	}
}
