/*
 * Shows a splash box, starts the message loop on an empty ApplicationContext, and on the first
 * idle event builds and shows the main form, then closes the splash and stops listening for idle.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DORTEVIK.Engr.Profiler
{
	public sealed class AppEntryPoint
	{
		static AboutBox splash;
		static ApplicationContext context;

		[STAThread]
		static void Main() 
		{
			context = new ApplicationContext();
			Application.Idle += new EventHandler(AppIdle);
			splash = new AboutBox();
			splash.Show();
			Application.Run(context);
		}

		private static void AppIdle(object sender, EventArgs e) 
		{
			if (context.MainForm == null) 
			{
				try 
				{
					context.MainForm = new frmMain();
					context.MainForm.Show();
				} 
				catch (Exception ex) 
				{
					MessageBox.Show(ex.Message, "An error has occured", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					Application.Exit();
				}
				finally 
				{
						CleanUpSplash();
						// A fresh delegate still unsubscribes, because delegates compare by method
						// and target.
						Application.Idle -= new EventHandler(AppIdle);
				}
			}
		}

		private static void CleanUpSplash() 
		{
			splash.Close();
			splash=null;
		}

	}
}
