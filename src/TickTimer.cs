/*
 * Calls a handler at a fixed interval using a Windows Forms timer. Subscribe starts the timer, and
 * Detach stops and releases it; Detach does nothing when no timer exists.
 */
using System.Windows.Forms;
using System;

namespace DravoTec.WinForms.CategBar
{
	internal sealed class TickTimer: ICategoryNotifier
	{
		private Timer timer;

		public TickTimer()
		{
		}// constructor

		void ICategoryNotifier.Subscribe(int interval, EventHandler handler)
		{
			timer=new Timer();
			timer.Interval=interval;
			timer.Tick+=handler;
			timer.Enabled=true;
		}// function Subscribe

		void ICategoryNotifier.Detach()
		{
			if(timer!=null) {
				timer.Enabled=false;
				timer.Dispose();
				timer=null;
			}
		}// function Detach

	}// class
}// namespace
