/*
 * Draws category tabs in a classic WinXP look for a CategoryBar and manages the bar's appearance
 * while it is in use. The constructor saves the bar's gaps, title font and colors, then applies
 * theme colors, its own gaps and a bold title font. RestoreCategoryBar puts the saved values back.
 * ApplyColors runs again whenever the ambient colors change, leaving alone any color whose
 * override flag is set. Each tab is filled, outlined, given a picture from the bar's image strip
 * and labelled, and the active item's client area is outlined below it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.CategBar.Internal;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.CategBar
{
	/// <summary>
	/// The WinXP tab painter: on construction it saves the bar's gaps, title font and colors, and
	/// applies its own; RestoreCategoryBar puts them back.
	/// </summary>
	internal sealed class ClassicCategoryBarPainter: ICategoryBarPainter, IAmbientNotification
	{
		internal const FontStyle BoldStyle=FontStyle.Bold;
		internal const int TopGap=1;
		internal const int SideGap=8;
		/// <summary>
		/// Vertical offset of the tab below the item's top, and also the text indent when no
		/// picture is drawn.
		/// </summary>
		private const int ItemGap=8;
		const int PictureSize=32;
		/// <summary>
		/// Pictures are 32 pixels square; PictureWidth adds 4 so the text starts clear of a picture
		/// drawn 3 pixels in.
		/// </summary>
		const int PictureWidth=36;

		private CategoryBar bar;
		private Color normalBorder;
		private Color hiliteColor;
		private Color borderColor;
		private bool normalBorderVisible;
		private Font boldFont;
		/// <summary>
		/// Hot-track face color, computed on the first hot-track paint and reused while it is not
		/// empty.
		/// </summary>
		private Color activeFace;
		/// <summary>
		/// Copy of the bar's colors at construction; its Flags decide which colors ApplyColors may
		/// overwrite.
		/// </summary>
		private ColorButton savedColors;
		private Rectangle savedGaps;
		private Font savedTitleFont;

		public ClassicCategoryBarPainter(CategoryBar owner)
		{
			bar=owner;
			savedGaps=bar.BorderGaps;
			savedTitleFont=bar.titleFont;
			savedColors=bar.Colors.Clone();
			// ApplyColors reads savedColors.Flags, so the copy made on the line above must exist
			// first; null selects the system colors.
			ApplyColors(null);
			bar.BorderGaps=new Rectangle(SideGap, TopGap, SideGap, SideGap);
			// The bold font is kept in boldFont so RestoreCategoryBar can dispose it.
			bar.titleFont=boldFont=new Font(bar.font, BoldStyle);
			bar.state|=CategoryBar.CategoryBarFlags.Tracking;
			bar.state&=~CategoryBar.CategoryBarFlags.ClickPending;
		}// constructor

		Rectangle ICategoryBarPainter.PaintExternal(IGraphicsEx g, Rectangle client, Size size, ColorButton colors)
		{
			return client;
		}// function PaintExternal

		void ICategoryBarPainter.PaintItem(IGraphicsEx g, Rectangle rcItem, Rectangle rcClient, Category item, ColorButton colors, PainterItemStates state, Size size)
		{
			Rectangle rcPicture=rcItem;
			// The picture rectangle keeps the original top while the tab starts ItemGap lower;
			// with the fixed 34-pixel item height the tab is 26 pixels tall.
			rcItem.Y+=ItemGap; rcItem.Height-=ItemGap;

			Brush brush;
			Color colFace, colBorder;
			bool border;
			Point[] tab;
			int xPicture;
			// Hot-track is tested first, so a hovered current item is drawn with the hot-track
			// face and border.
			if((state&PainterItemStates.HotTrack)!=0) {
				if(activeFace.IsEmpty) {
					FillActiveGradient();
				}
				colFace=activeFace; colBorder=borderColor;
				border=true;
			}else if((state&PainterItemStates.Current)!=0) {
				colFace=colBorder=colors.ActiveFace;
				border=true;
			}else{
				colFace=colors.Face; colBorder=normalBorder;
				border=normalBorderVisible;
			}// if else

			// The six points give square bottom corners and top corners cut by a 2-pixel diagonal.
			tab=new Point[6];
			tab[0]=new Point(rcItem.X, rcItem.Y+2);
			tab[1]=new Point(rcItem.X, rcItem.Bottom);
			tab[2]=new Point(rcItem.Right, rcItem.Bottom);
			tab[3]=new Point(rcItem.Right, rcItem.Y+2);
			tab[4]=new Point(rcItem.Right-2, rcItem.Y);
			tab[5]=new Point(rcItem.Left+2, rcItem.Y);

			// A horizontal gradient from face to border is used only for an unbordered item whose
			// face differs from its border color.
			if(border || colFace==colBorder) {
				brush=new SolidBrush(colFace);
			}else{
				brush=new LinearGradientBrush(rcItem, colFace, colBorder, LinearGradientMode.Horizontal);
			}// if else
			g.FillPolygon(brush, tab);
			brush.Dispose();
			if(border) {
				Pen pen=new Pen(colBorder);
				g.DrawPolygon(pen, tab);
				pen.Dispose();
			}// if

			bool current=(state&PainterItemStates.Current)!=0;
			// A picture index of -1 means no picture. A current item whose client has PaintIcon
			// set gets no picture here.
			if(bar.ImageBig!=null && item.Picture!=-1 && (!current || item.Client==null || (item.Client.Flags&CategoryFlags.PaintIcon)==0)) {
				// Pictures sit side by side in the strip, so index 3 is read from x = 96. It is
				// drawn 3 pixels in from the item's left, at its original top.
				g.Graphics.DrawImage(bar.ImageBig, new Rectangle(rcPicture.X+3, rcPicture.Y, PictureSize, PictureSize), item.Picture*PictureSize, 0, PictureSize, PictureSize, GraphicsUnit.Pixel);
				xPicture=PictureWidth;
			}else{
				xPicture=ItemGap;
			}// if else

			// Text starts 36 pixels to the right with a picture, 8 without.
			rcItem.X+=xPicture;
			rcItem.Width-=xPicture;
			bar.DrawCategoryText(g, rcItem, item, colors, false, current);

			if((state&PainterItemStates.Active)!=0) {
				Pen pen=new Pen(borderColor);
				// For the active item the client rectangle is grown by one pixel and outlined
				// on left, bottom and right only.
				rcClient.Inflate(1, 1);
				g.DrawLine(pen, rcClient.X, rcClient.Y, rcClient.X, rcClient.Bottom);
				g.DrawLine(pen, rcClient.X, rcClient.Bottom, rcClient.Right, rcClient.Bottom);
				g.DrawLine(pen, rcClient.Right, rcClient.Y, rcClient.Right, rcClient.Bottom);
				pen.Dispose();
			}// if
		}// function PaintItem

		int ICategoryBarPainter.PaintSeparator(IGraphicsEx g, ColorButton colors, Rectangle rcClient, int y, bool hilight)
		{
			Pen pen=new Pen(borderColor);
			g.DrawLine(pen, rcClient.X, y, rcClient.Right, y);
			pen.Dispose();
			// One pixel is used, matching SeparatorSize.
			return 1;
		}// function PaintSeparator

		void ICategoryBarPainter.Recalculate(int fontHeight, ref PainterSizes sizes)
		{
			// Item height and extra space are fixed values that do not change with the font height.
			sizes.ItemHeight=34;
			sizes.ExtraSpace=2;
		}// function Recalculate

		Rectangle ICategoryBarPainter.AdjustRect(PainterRect rect, Rectangle client)
		{
			switch(rect) {
			case PainterRect.Child:
				// The child area shrinks one pixel per side so it stays inside the outline drawn
				// for the active item. The scroll area grows by one, and other kinds are returned
				// unchanged.
				client.Inflate(-1, -1);
				break;
			case PainterRect.Scroll:
				client.Inflate(1, 1);
				break;
			}// switch
			return client;
		}// function AdjustRect

		Size ICategoryBarPainter.CalcMinSize(IGraphicsEx g, string text, Font font)
		{
			// The width adds room for the picture; the height is the text height alone.
			Size minSize=g.MeasureString(text, font).ToSize();
			minSize.Width+=PictureWidth;
			return minSize;
		}// function CalcMinSize

		PainterFlags ICategoryBarPainter.Flags {
			get {
				return PainterFlags.SimpleSeparator;
			}
		}// property Flags

		Size ICategoryBarPainter.SeparatorSize {
			get {
				return new Size(1, 1);
			}
		}// property SeparatorSize

		Color ICategoryBarPainter.SeparatorColor(ColorButton colors)
		{
			return borderColor;
		}// function SeparatorColor

		void ICategoryBarPainter.RestoreCategoryBar()
		{
			// boldFont is set to null after disposal, so a second call does not dispose it again.
			if(boldFont!=null) {
				boldFont.Dispose();
				boldFont=null;
			}
			bar.titleFont=savedTitleFont;
			// Colors whose override flag is currently set keep their value; the rest return to the
			// values saved at construction.
			CategoryVisualEffects flags=bar.Colors.Flags;
			if((flags&CategoryVisualEffects.ActiveText2)==0) {
				bar.Colors.ActiveText=savedColors.ActiveText;
			}
			if((flags&CategoryVisualEffects.Text2)==0) {
				bar.Colors.Text=savedColors.Text;
			}
			if((flags&CategoryVisualEffects.Inside2)==0) {
				bar.Colors.Inside=savedColors.Inside;
			}
			if((flags&CategoryVisualEffects.Plain)==0) {
				bar.Colors.Face=savedColors.Face;
			}
			if((flags&CategoryVisualEffects.ActiveFace2)==0) {
				bar.Colors.ActiveFace=savedColors.ActiveFace;
			}
			if((flags&CategoryVisualEffects.Dark2)==0) {
				bar.Colors.Dark=savedColors.Dark;
			}
			bar.Colors.Flags=flags;
			bar.BorderGaps=savedGaps;
		}// function RestoreCategoryBar

		void IAmbientNotification.UpdateColors(IAmbientDisplay ambient)
		{
			ApplyColors(ambient);
		}// function UpdateColors

		private void ApplyColors(IAmbientDisplay ambient)
		{
			Color surface, border, text;
			// With a null ambient the system Control, its dark shade and ControlText are used.
			ControlColorHelper.ReadAmbientColors(ambient, out surface, out border, out text);
			Color light=ControlColorHelper.LightColor(surface);

			borderColor=border;
			normalBorder=border;
			hiliteColor=Color.White;
			normalBorderVisible=true;

			// Each color is themed only if its override flag was clear when the painter was
			// constructed, so colors set by the user survive ambient changes.
			if((savedColors.Flags&CategoryVisualEffects.ActiveText2)==0) {
				bar.Colors.ActiveText=Color.White;
			}
			if((savedColors.Flags&CategoryVisualEffects.Text2)==0) {
				bar.Colors.Text=text;
			}
			if((savedColors.Flags&CategoryVisualEffects.Inside2)==0) {
				bar.Colors.Inside=light;
			}
			if((savedColors.Flags&CategoryVisualEffects.Plain)==0) {
				bar.Colors.Face=light;
			}
			if((savedColors.Flags&CategoryVisualEffects.ActiveFace2)==0) {
				bar.Colors.ActiveFace=border;
			}
			if((savedColors.Flags&CategoryVisualEffects.Dark2)==0) {
				bar.Colors.Dark=border;
			}
			bar.Colors.Flags=savedColors.Flags;
		}// function ApplyColors

		private void FillActiveGradient()
		{
			// Highlight becomes a plain color and is blended at alpha 64 over white, giving a pale
			// highlight tint.
			Color fillColor=KnownColorToColor(SystemColors.Highlight);
			Bitmap bitmap=new Bitmap(1, 1);
			Graphics g=Graphics.FromImage(bitmap);
			activeFace=GetPixel(g, bitmap, 64, fillColor);
			g.Dispose();
			bitmap.Dispose();
		}// function FillActiveGradient

		private Color GetPixel(Graphics g, Bitmap bitmap, int alpha, Color color)
		{
			// The pixel is reset to white so each call blends over the same background. A channel
			// of 0 comes out near 191, because 64 of 255 parts take the color and the rest stay
			// white.
			bitmap.SetPixel(0, 0, Color.White);
			SolidBrush brush=new SolidBrush(Color.FromArgb(alpha, color.R, color.G, color.B));
			g.FillRectangle(brush, 0, 0, 1, 1);
			brush.Dispose();
			return bitmap.GetPixel(0, 0);
		}// function GetPixel

		private Color KnownColorToColor(Color color)
		{
			// Rebuilding the color from R, G and B gives a fully opaque color with no known-color
			// identity.
			return Color.FromArgb(color.R, color.G, color.B);
		}// function KnownColorToColor

		private void DrawAmbientCorner(IGraphicsEx g, Brush brush, int x, int y, bool inverse)
		{
			// Draws a corner two pixels across and two down. With inverse it sits left of x, with
			// its vertical stroke at x-1 and its horizontal stroke starting at x-2.
			int horizontalX=x;
			int verticalX=x;
			if(inverse) {
				verticalX--;
				horizontalX-=2;
			}// if
			g.FillRectangle(brush, horizontalX, y, 2, 1);
			g.FillRectangle(brush, verticalX, y, 1, 2);
		}// function DrawAmbientCorner

		#region IDisposable
		/// <summary>
		/// Nothing is released here; the bold font is disposed by RestoreCategoryBar.
		/// </summary>
		void System.IDisposable.Dispose()
		{
		}// function System.IDisposable.Dispose

		#endregion


	}// class
}// namespace
