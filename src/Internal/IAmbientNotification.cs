using System;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.CategBar.Internal
{
    /// <summary>
    /// Lets a painter follow ambient display colors without losing the bar's own colors.
    /// </summary>
    internal interface IAmbientNotification : IDisposable
    {
        void UpdateColors(IAmbientDisplay display);
    }
}
