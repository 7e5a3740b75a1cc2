// Stand-in for the desktop's file manager and the applications associated with file types, which
// are outside this project: it cannot start them here, so it says which file it would open, or
// which folder it would show with the file selected.
using System.IO;
using System.Windows.Forms;

public static class FileManager
{
	public static void OpenFile(string file)
	{
		Show("The associated application is not available here.\r\nFile: " + file);
	}

	public static void ShowInFolder(string file)
	{
		Show("The file manager is not available here.\r\nFolder: " + Path.GetDirectoryName(file) + "\r\nSelected: " + Path.GetFileName(file));
	}

	private static void Show(string text)
	{
		MessageBox.Show(text, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
	}
}
