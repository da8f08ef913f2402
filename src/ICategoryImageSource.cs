/*
 * Disposable internal interface that loads bitmaps by name and reads numbers and strings from
 * opened data.
 */
using System;
using System.Drawing;

namespace DravoTec.WinForms.CategBar
{
	internal interface ICategoryImageSource : IDisposable
	{
		Bitmap LoadImage (string name);
		int ReadNumber ();
		string ReadString ();
		bool OpenData (string name);
		void Reset ();
	}
}
