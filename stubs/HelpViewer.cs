// Stand-in for the help viewer, which is outside this project: it cannot show a compiled help
// file here, so it says which file and topic it would open.
using System.Windows.Forms;

public static class HelpViewer
{
	public static void ShowTopic(string file, int topicId)
	{
		MessageBox.Show("The help viewer is not available here.\r\nFile: " + file.Replace('\\', '/')
			+ "\r\nTopic: " + topicId, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
	}
}
