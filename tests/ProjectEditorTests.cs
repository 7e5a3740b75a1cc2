using System;
using System.Linq;
using System.Windows.Forms;
using exe_gen;
using Xunit;

public class ProjectEditorTests : IDisposable
{
	private readonly Form1 window;

	public ProjectEditorTests()
	{
		Programs.Start();
		window = new Form1(null);
	}

	public void Dispose()
	{
		window.Dispose();
	}

	private static string RootText(Form form) => SfoEditorTests.Find<TreeView>(form).Single().Nodes[0].Text;

	private static string ProjectLabel(Form form) =>
		SfoEditorTests.Find<ToolStrip>(form).SelectMany(s => s.Items.OfType<ToolStripLabel>()).First(l => l.Name == "tslabelProj").Text;

	[Fact]
	public void StartsWithNewApplicationPackageProject()
	{
		string[] seen = ProgramRun.RunApart(typeof(Form1).Assembly.Location, main => new[] {
			main.Text, RootText(main), ProjectLabel(main) });
		Assert.Equal(new[] { "Project Editor", "Root", "Application Package" }, seen);
	}

	[Fact]
	public void NewProjectMenuCreatesProjectOfEachType()
	{
		ToolStripMenuItem newProject = SfoEditorTests.Find<MenuStrip>(window).Single().Items.OfType<ToolStripMenuItem>().First()
			.DropDownItems.OfType<ToolStripMenuItem>().First();
		TabControl tabs = SfoEditorTests.Find<TabControl>(window).Single();
		foreach (ToolStripMenuItem type in newProject.DropDownItems.OfType<ToolStripMenuItem>())
		{
			type.PerformClick();
			Assert.Equal(type.Text.Substring(0, type.Text.LastIndexOf('(')), ProjectLabel(window));
			Assert.Equal("Root", RootText(window));
			Assert.Equal(type.Text.StartsWith("ISO"), tabs.TabPages.Cast<TabPage>().Any(p => p.Text == "Component"));
		}
	}
}
