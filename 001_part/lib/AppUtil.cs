// The programs' global-namespace views reach the library's types unqualified.
global using dll_prx;
using System;
using System.Windows.Forms;

namespace dll_prx
{
	/// <summary>
	/// The programs' name for AppUtilities (src/AppUtilities.cs): each member forwards to it.
	/// </summary>
	public static class AppUtil
	{
		/// <summary>
		/// Each member only forwards, so the behaviour lives in AppUtilities. The names differ, so
		/// a search by one name misses callers that use the other.
		/// </summary>
		public static string progName() { return AppUtilities.GetProductName(); }
		public static string progNameSuffix() { return AppUtilities.GetEditionSuffix(); }
		public static int addHelpButton(Control menu, EventHandler handler) { return AppUtilities.AddHelpButton(menu, handler); }
		public static int initApp(ulong setupParameter) { return AppUtilities.RunSetupSequence(setupParameter); }
		public static void finiApp() { AppUtilities.RollbackSetup(); }
		public static string saveChangesMsgString(string name) { return AppUtilities.GetSaveChangesMessage(name); }
		public static string fileOpenFailedMsgString(string path) { return AppUtilities.GetFileOpenFailedMessage(path); }
		public static string fileSaveFailedMsgString(string path) { return AppUtilities.GetFileSaveFailedMessage(path); }
		public static void dispUsrGuide(int id) { AppUtilities.ShowHelp(id); }
		/// <summary>
		/// GenProjSetting.projTypeToInfoStr returns these same AppUtilities labels for project
		/// types 1, 2 and 21, so a label change shows up in both places.
		/// </summary>
		public static string isoImageNameBd50() { return AppUtilities.GetIsoSingleDiscLabel(); }
		public static string isoImageNameBd5050() { return AppUtilities.GetIsoMultiDiscLabel(); }
		public static string isoImageNameBd505050() { return AppUtilities.GetIsoMultiDisc3BdLabel(); }
		public static string isoImageNameBd50CompilationDisc() { return AppUtilities.GetIsoCompilationLabel(); }
		public static bool enable3Iso() { return AppUtilities.IsConfigured(); }
		public static bool enableBd50XxRema() { return AppUtilities.IsFeatureAvailable(); }
		public static bool enableDigiXL() { return AppUtilities.IsPrimaryEnabled(); }
	}

	/// <summary>
	/// The About box of every program: the entry assembly's product, version, copyright and trademark.
	/// </summary>
	public class VersionDialog : Form
	{
		public VersionDialog()
		{
			// The caption carries only the product name; the edition suffix appears only in the
			// label text.
			Text = "About " + AppUtilities.GetProductName();
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			// The layout keeps a 12-pixel margin. The label spans 12 + 336 = 348 of the 360 width.
			// The button's right edge, 273 + 75 = 348, and its bottom, 115 + 23 = 138, sit 12
			// inside the 360 by 150 client area.
			ClientSize = new System.Drawing.Size(360, 150);
			Label info = new Label();
			info.Name = "labelInfo";
			info.SetBounds(12, 12, 336, 90);
			info.Text = AppUtilities.GetProductName() + AppUtilities.GetEditionSuffix() + "\r\n"
				+ "Version " + AppUtilities.GetInformationalVersion(true) + "\r\n"
				+ AppUtilities.GetCopyright() + "\r\n" + AppUtilities.GetTrademark();
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(273, 115, 75, 23);
			Controls.Add(info);
			Controls.Add(ok);
			// Enter and Esc both click the OK button, whose DialogResult is OK, so the box closes
			// with OK either way.
			AcceptButton = ok;
			CancelButton = ok;
		}
	}
}
