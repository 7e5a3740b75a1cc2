/*
 * Sets up Windows Forms rendering, initializes the app library, runs the main form, then finalizes
 * the library.
 */
using System;
using System.Windows.Forms;
using dll_prx;

internal class Module {
	[System.Reflection.Obfuscation(Feature="default")]
	[STAThread]
	internal static int Main(System.String[] args) {
		int ret_val = 0;
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		ToolStripManager.RenderMode = ToolStripManagerRenderMode.System;
		// A nonzero initialization result skips the form, and the process exits with code 1.
		if( AppUtil.initApp(0x280000000UL) != 0 ) {
			ret_val = 1;
		} else {
			// The first command-line argument, if any, is passed to the form as the image path;
			// otherwise the form gets null.
			string img_path = (args.Length > 0)? args[0] : null;
			Application.Run( new exe_gen.Form1(img_path) );
			AppUtil.finiApp();
			ret_val = 0;
		}
		return ret_val;
	}
}
