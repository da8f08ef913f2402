using System;

namespace DravoTec.WinForms.CategBar
{
	internal interface ICategoryNotifier
	{
		/// <summary>
		/// Runs the handler every interval milliseconds; Detach stops it.
		/// </summary>
		void Subscribe (int interval, EventHandler handler);
		void Detach ();
	}
}
