using System.IO;

public partial class AppUtilities
{
	/// <summary>
	/// The folder the documentation lives under: the programs' own folder.
	/// </summary>
	public static string GetBaseDirectory()
	{
		return GetExecutableDirectory();
	}

	/// <summary>
	/// The one help-topic function: opens the documentation file at the topic id.
	/// Also called as AppUtil.dispUsrGuide.
	/// </summary>
	public static void ShowHelp(int topicId)
	{
		HelpViewer.ShowTopic(Path.Combine(GetDocumentationPath(), GetDocumentationFileName()), topicId);
	}
}
