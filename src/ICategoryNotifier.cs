using System;

namespace DravoTec.WinForms.CategBar
{
	internal interface ICategoryNotifier
	{
		/// <summary>
		/// Registers a handler under an integer id; Detach removes the link.
		/// </summary>
		void Subscribe (int id, EventHandler handler);
		void Detach ();
	}
}
