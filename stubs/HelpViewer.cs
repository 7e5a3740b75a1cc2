// Stand-in for the help viewer, which is outside this project: it cannot show a compiled help
// file here, so it says which file and topic it would open.
using System.Windows.Forms;

public static class HelpViewer
{
	/// <summary>The last file and topic asked for, as "file#topic".</summary>
	public static string LastRequest;

	public static void ShowTopic(string file, int topicId)
	{
		LastRequest = file.Replace('\\', '/') + "#" + topicId;
		MessageBox.Show("The help viewer is not available here.\r\nFile: " + LastRequest.Split('#')[0]
			+ "\r\nTopic: " + topicId, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
	}
}
