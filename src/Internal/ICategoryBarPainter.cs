using System;
using System.Drawing;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.CategBar.Internal
{
    /// <summary>
    /// Contract a category bar uses to size and draw its buttons, separators and outer frame, and
    /// to put its own state back when the painter is replaced.
    /// </summary>
    internal interface ICategoryBarPainter : IDisposable
    {
        void Recalculate(int iItemTextHeight, ref PainterSizes sizes);
        Rectangle PaintExternal(IGraphicsEx gr, Rectangle rect, Size iconsSize, ColorButton clrs);
        void PaintItem(IGraphicsEx gr, Rectangle itemRect, Rectangle textRect, Category chld, ColorButton clrs, PainterItemStates itemStates, Size iconSize);
        int PaintSeparator(IGraphicsEx gr, ColorButton clrs, Rectangle rectSep, int iPos, bool bNextActive);
        Size CalcMinSize(IGraphicsEx gr, string sText, Font font);
        Rectangle AdjustRect(PainterRect noPainterRect, Rectangle rect);
        PainterFlags Flags { get; }
        Size SeparatorSize { get; }

        Color SeparatorColor(ColorButton clrs);

        /// <summary>
        /// Called when this painter stops being used, so the bar's colors and border can return to
        /// what they were before.
        /// </summary>
        void RestoreCategoryBar();
    }
}
