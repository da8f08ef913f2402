using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.CategBar.Internal;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.CategBar
{
	/// <summary>
	/// Classic tab painter: on construction it saves the bar's gaps, title font and colors, and
	/// applies its own; RestoreCategoryBar puts them back.
	/// </summary>
	internal sealed class ClassicCategoryBarPainter: ICategoryBarPainter, IAmbientNotification
	{
		internal const FontStyle BoldStyle=FontStyle.Bold;
		internal const int TopGap=1;
		internal const int SideGap=8;
		private const int ItemGap=8;
		const int PictureSize=32;
		const int PictureWidth=36;

		private CategoryBar bar;
		private Color normalBorder;
		private Color hiliteColor;
		private Color borderColor;
		private bool normalBorderVisible;
		private Font boldFont;
		private Color activeFace;
		private ColorButton savedColors;
		private Rectangle savedGaps;
		private Font savedTitleFont;

		public ClassicCategoryBarPainter(CategoryBar owner)
		{
			bar=owner;
			savedGaps=bar.BorderGaps;
			savedTitleFont=bar.titleFont;
			// The clone is taken before ApplyColors, which reads its Flags to decide which colors
			// the user has set and must be left alone.
			savedColors=bar.Colors.Clone();
			ApplyColors(null);
			// Gaps are 8 on left, right and bottom and 1 on top.
			bar.BorderGaps=new Rectangle(SideGap, TopGap, SideGap, SideGap);
			bar.titleFont=boldFont=new Font(bar.font, BoldStyle);
			bar.state|=CategoryBar.CategoryBarFlags.Tracking;
			bar.state&=~CategoryBar.CategoryBarFlags.ClickPending;
		}// constructor

		Rectangle ICategoryBarPainter.PaintExternal(IGraphicsEx g, Rectangle client, Size size, ColorButton colors)
		{
			return client;
		}// function PaintExternal

		void ICategoryBarPainter.PaintItem(IGraphicsEx g, Rectangle rcClient, Rectangle rcNotClient, Category item, ColorButton colors, PainterItemStates state, Size size)
		{
			Rectangle rcNotPicture=rcClient;
			// The tab shape starts 8 pixels below the item top; the icon is still placed against
			// the unshifted rectangle.
			rcClient.Y+=ItemGap; rcClient.Height-=ItemGap;

			Brush brush;
			Color colFace, colBorder;
			bool border;
			Point[] arb;
			int xPicture;
			if((state&PainterItemStates.HotTrack)!=0) {
				// The hot-track face is computed once on first use and cached until the painter is
				// discarded.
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

			// Six points give a tab with its two top corners cut by 2 pixels, leaving the bottom
			// edge square.
			arb=new Point[6];
			arb[0]=new Point(rcClient.X, rcClient.Y+2);
			arb[1]=new Point(rcClient.X, rcClient.Bottom);
			arb[2]=new Point(rcClient.Right, rcClient.Bottom);
			arb[3]=new Point(rcClient.Right, rcClient.Y+2);
			arb[4]=new Point(rcClient.Right-2, rcClient.Y);
			arb[5]=new Point(rcClient.Left+2, rcClient.Y);

			// A gradient is used only for unbordered items whose face and border colors differ.
			if(border || colFace==colBorder) {
				brush=new SolidBrush(colFace);
			}else{
				brush=new LinearGradientBrush(rcClient, colFace, colBorder, LinearGradientMode.Horizontal);
			}// if else
			g.FillPolygon(brush, arb);
			brush.Dispose();
			if(border) {
				Pen pen=new Pen(colBorder);
				g.DrawPolygon(pen, arb);
				pen.Dispose();
			}// if

			bool current=(state&PainterItemStates.Current)!=0;
			// Icons come from one strip of 32-pixel cells, so picture index 3 is read from x=96;
			// the current item skips it when its client paints its own icon.
			if(bar.ImageBig!=null && item.Picture!=-1 && (!current || item.Client==null || (item.Client.Flags&CategoryFlags.PaintIcon)==0)) {
				g.Graphics.DrawImage(bar.ImageBig, new Rectangle(rcNotPicture.X+3, rcNotPicture.Y, PictureSize, PictureSize), item.Picture*PictureSize, 0, PictureSize, PictureSize, GraphicsUnit.Pixel);
				// Text starts 36 pixels in past an icon, or 8 pixels in when none is drawn.
				xPicture=PictureWidth;
			}else{
				xPicture=ItemGap;
			}// if else

			rcClient.X+=xPicture;
			rcClient.Width-=xPicture;
			bar.DrawCategoryText(g, rcClient, item, colors, false, current);

			if((state&PainterItemStates.Active)!=0) {
				Pen pen=new Pen(borderColor);
				// For the active item the non-client rectangle is grown by one pixel and outlined
				// on left, bottom and right only.
				rcNotClient.Inflate(1, 1);
				g.DrawLine(pen, rcNotClient.X, rcNotClient.Y, rcNotClient.X, rcNotClient.Bottom);
				g.DrawLine(pen, rcNotClient.X, rcNotClient.Bottom, rcNotClient.Right, rcNotClient.Bottom);
				g.DrawLine(pen, rcNotClient.Right, rcNotClient.Y, rcNotClient.Right, rcNotClient.Bottom);
				pen.Dispose();
			}// if
		}// function PaintItem

		int ICategoryBarPainter.PaintSeparator(IGraphicsEx g, ColorButton colors, Rectangle rcClient, int y, bool hilight)
		{
			Pen pen=new Pen(borderColor);
			g.DrawLine(pen, rcClient.X, y, rcClient.Right, y);
			pen.Dispose();
			return 1;
		}// function PaintSeparator

		void ICategoryBarPainter.Recalculate(int dpi, ref PainterSizes sizes)
		{
			// Item height and extra space are fixed values that do not change with dpi.
			sizes.ItemHeight=34;
			sizes.ExtraSpace=2;
		}// function Recalculate

		Rectangle ICategoryBarPainter.AdjustRect(PainterRect rect, Rectangle client)
		{
			switch(rect) {
			case PainterRect.Child:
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
			Size minSize=g.MeasureString(text, font).ToSize();
			// Width reserves the icon column so the text never overlaps it.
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
			if(boldFont!=null) {
				boldFont.Dispose();
				boldFont=null;
			}
			bar.titleFont=savedTitleFont;
			// Colors whose effect flag is set were chosen by the user and are not reverted.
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

		void IAmbientNotification.UpdateColors(IAmbientDisplay ctl)
		{
			ApplyColors(ctl);
		}// function UpdateColors

		private void ApplyColors(IAmbientDisplay ctl)
		{
			Color sc, bc, tc;
			// With a null ctl the system Control, its dark shade and ControlText are used.
			ControlColorHelper.ReadAmbientColors(ctl, out sc, out bc, out tc);
			Color sm=ControlColorHelper.LightColor(sc);

			borderColor=bc;
			normalBorder=bc;
			hiliteColor=Color.White;
			normalBorderVisible=true;

			// Each color is overwritten only when its flag is clear in the saved flags; the saved
			// flags are then restored.
			if((savedColors.Flags&CategoryVisualEffects.ActiveText2)==0) {
				bar.Colors.ActiveText=Color.White;
			}
			if((savedColors.Flags&CategoryVisualEffects.Text2)==0) {
				bar.Colors.Text=tc;
			}
			if((savedColors.Flags&CategoryVisualEffects.Inside2)==0) {
				bar.Colors.Inside=sm;
			}
			if((savedColors.Flags&CategoryVisualEffects.Plain)==0) {
				bar.Colors.Face=sm;
			}
			if((savedColors.Flags&CategoryVisualEffects.ActiveFace2)==0) {
				bar.Colors.ActiveFace=bc;
			}
			if((savedColors.Flags&CategoryVisualEffects.Dark2)==0) {
				bar.Colors.Dark=bc;
			}
			bar.Colors.Flags=savedColors.Flags;
		}// function ApplyColors

		private void FillActiveGradient()
		{
			// Rebuilds the highlight color from its RGB so it is no longer a known system color.
			Color fillColor=KnownColorToColor(SystemColors.Highlight);
			Bitmap bitmap=new Bitmap(1, 1);
			Graphics g=Graphics.FromImage(bitmap);
			// Blends the highlight at alpha 64 over white, giving a pale tint of about a quarter
			// strength.
			activeFace=GetPixel(g, bitmap, 64, fillColor);
			g.Dispose();
			bitmap.Dispose();
		}// function FillActiveGradient

		private Color GetPixel(Graphics g, Bitmap bitmap, int tp, Color color)
		{
			// The pixel is reset to white on every call so earlier blends do not accumulate.
			bitmap.SetPixel(0, 0, Color.White);
			SolidBrush brush=new SolidBrush(Color.FromArgb(tp, (int)color.R, (int)color.G, (int)color.B));
			g.FillRectangle(brush, 0, 0, 1, 1);
			brush.Dispose();
			return bitmap.GetPixel(0, 0);
		}// function GetPixel

		private Color KnownColorToColor(Color color)
		{
			int r=color.R;
			int g=color.G;
			int b=color.B;
			return Color.FromArgb(r, g, b);
		}// function KnownColorToColor

		private void DrawAmbientCorner(IGraphicsEx g, Brush brush, int x, int y, bool inverse)
		{
			int q_x=x;
			int q_y=x;
			if(inverse) {
				q_y--;
				q_x-=2;
			}// if
			g.FillRectangle(brush, q_x, y, 2, 1);
			g.FillRectangle(brush, q_y, y, 1, 2);
		}// function DrawAmbientCorner

		#region // IDisposable // _/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/_/
		void System.IDisposable.Dispose()
		{
		}// function System.IDisposable.Dispose

		#endregion //


	}// class
}// namespace
