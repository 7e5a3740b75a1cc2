/*
 * Chooses, browses for and checks the build's output path. OnLoad fills an empty path box with a
 * default, and the save dialog filters on the extension of the selected output kind. Closing with
 * OK is refused while the path is not a file name inside an existing folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

public partial class BuildStartDialog
{
	/// <summary>The default output path: the package in the target directory, or the first ISO image.</summary>
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		// Only an empty box is filled, so a path set before the form loads is kept.
		if (tboxOutPath.Text.Length == 0) {
			tboxOutPath.Text = DefaultOutPath();
		}
	}

	protected string DefaultOutPath()
	{
		if (IsIsoSelected() && OutputPaths != null && OutputPaths.Length > 0) {
			return OutputPaths[0];
		}
		// Without a content ID the source file's name is used: SourcePath "D:\work\game.proj" with
		// TargetDirectory "E:\out" gives "E:\out\game.pkg".
		string name = string.IsNullOrEmpty(ContentId) ? Path.GetFileNameWithoutExtension(SourcePath ?? "project") : ContentId;
		return Path.Combine(TargetDirectory ?? Directory.GetCurrentDirectory(), name + ".pkg");
	}

	/// <summary>An output path names a file in a folder that exists.</summary>
	protected bool IsValidOutPath(string path)
	{
		// Checked first, so GetFullPath below never sees empty text or invalid characters.
		if (string.IsNullOrEmpty(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Directory.Exists(path)) {
			return false;
		}
		string dir = Path.GetDirectoryName(Path.GetFullPath(path));
		return Path.GetFileName(path).Length > 0 && Directory.Exists(dir);
	}

	private void SelectOutPathDialog(object sender, EventArgs e)
	{
		using (SaveFileDialog dialog = new SaveFileDialog()) {
			string ext = IsIsoSelected() ? (IsCompress() ? "ciso" : "iso") : "pkg";
			dialog.Filter = string.Format("Image Files (*.{0})|*.{0}|all files (*.*)|*.*", ext);
			dialog.FileName = tboxOutPath.Text;
			dialog.FileOk += new System.ComponentModel.CancelEventHandler(OutPathDialog_FileOk);
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				tboxOutPath.Text = dialog.FileName;
			}
		}
	}

	private void BuildStartDialog_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (DialogResult == DialogResult.OK && !IsValidOutPath(tboxOutPath.Text)) {
			MessageBox.Show(this, AppUtilities.GetFileSaveFailedMessage(tboxOutPath.Text), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			e.Cancel = true;
		}
	}
}
