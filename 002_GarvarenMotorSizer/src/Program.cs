/*
 * Entry point that opens the main window with the command-line arguments, after setting the
 * working directory to the program's folder.
 */
using System;
using System.Windows.Forms;

namespace Garvaren.MotorSizer
{
	internal static class Program
	{
		[STAThread]
		private static void Main( string[] args )
		{
			Environment.CurrentDirectory = Application.StartupPath;
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm(args));
		}
	}
}
