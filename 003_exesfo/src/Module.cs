/*
 * Configures Windows Forms rendering, runs AppUtil.initApp, then shows SfoWindow with the optional
 * first argument until it closes, and finally calls finiApp.
 */
using System;
using System.Windows.Forms;
using dll_prx;
using exe_sfo;

internal class Module
{
	[STAThread]
	internal static int Main(string[] args)
	{
		int result = 0;
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		ToolStripManager.RenderMode = ToolStripManagerRenderMode.System;
		// A nonzero result returns exit code 1 without opening the window or calling finiApp.
		if (AppUtil.initApp(0uL) != 0)
		{
			result = 1;
		}
		else
		{
			Application.Run(new SfoWindow((args.Length <= 0) ? null : args[0]));
			AppUtil.finiApp();
			result = 0;
		}
		return result;
	}
}
