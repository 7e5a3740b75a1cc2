/*
 * Runs a TrophyFileDialog, given the first argument or null, between AppUtil.initApp and finiApp;
 * a nonzero initApp result returns 1 before any window.
 */
using System;
using System.Windows.Forms;
using dll_prx;

internal class Module
{
	[STAThread]
	internal static int Main(string[] args)
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		if (AppUtil.initApp(0uL) != 0)
		{
			return 1;
		}
		Application.Run(new TrophyFileDialog((args.Length <= 0) ? null : args[0]));
		AppUtil.finiApp();
		return 0;
	}
}
