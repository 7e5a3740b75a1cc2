using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class TrophyPackTests : TempDirTest
{
	private static T Named<T>(Control root, string name) where T : Control => SfoEditorTests.Find<T>(root).Single(c => c.Name == name);

	private static object Call(TrophyFileDialog dialog, string name, params object[] args) =>
		typeof(TrophyFileDialog).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, args);

	[Fact]
	public void UtilityStartsWithAnEmptyPack()
	{
		string[] seen = ProgramRun.RunApart(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exe_trp.exe"), main => new[] {
			main.Text, SfoEditorTests.Find<TreeView>(main).Single().Nodes[0].Text, Named<Label>(main, "labelRootNumTrops").Text });
		Assert.Equal(new[] { "Trophy Pack File Utility", "Trophy Set", "0 Trophies" }, seen);
	}

	[Fact]
	public void TrophiesAndTextsSurviveSaveAndOpen()
	{
		string pack = Path.Combine(dir, "pack.trp");
		using (TrophyFileDialog dialog = new TrophyFileDialog(null))
		{
			dialog.Show();
			MessageBoxes.Answer(() => Named<Button>(dialog, "buttonRootAddDelTrop").PerformClick(), form =>
			{
				((IntInputDialog)form).InputTextBox.Text = "5";
				SfoEditorTests.Find<Button>(form).Single(b => b.Text == "OK").PerformClick();
			});
			Assert.Equal("5 Trophies", Named<Label>(dialog, "labelRootNumTrops").Text);
			Assert.Equal("75 Points", Named<Label>(dialog, "labelRootTotalPoints").Text);

			TreeView tree = Named<TreeView>(dialog, "tviewMain");
			tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[2];
			Named<ComboBox>(dialog, "comboPageTItemType").SelectedIndex = 0;
			Named<TextBox>(dialog, "tboxPageTName").Text = "Golden";
			Assert.Equal("150 Points", Named<Label>(dialog, "labelRootTotalPoints").Text);
			Assert.Equal("Golden", tree.Nodes[0].Nodes[0].Nodes[2].Text);

			Call(dialog, "SetLanguageSupport", 2, true);
			TabControl tabs = Named<TabControl>(dialog, "tabControlMain");
			tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[2];
			tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == Languages.Name(2));
			Named<TextBox>(dialog, "tboxPageTName").Text = "Doré";
			Call(dialog, "SaveTrophyPack", pack, 0x0101, true);
			Assert.EndsWith("pack.trp", dialog.Text);
		}
		using (TrophyFileDialog opened = new TrophyFileDialog(pack))
		{
			opened.Show();
			TreeView tree = Named<TreeView>(opened, "tviewMain");
			Assert.Equal("150 Points", Named<Label>(opened, "labelRootTotalPoints").Text);
			Assert.Equal("Golden", tree.Nodes[0].Nodes[0].Nodes[2].Text);
			TabControl tabs = Named<TabControl>(opened, "tabControlMain");
			tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[2];
			tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == Languages.Name(2));
			Assert.Equal("Doré", Named<TextBox>(opened, "tboxPageTName").Text);
		}
	}

	[Fact]
	public void BaseGameGroupIsNotDeleted()
	{
		using (TrophyFileDialog dialog = new TrophyFileDialog(null))
		{
			dialog.Show();
			TreeView tree = Named<TreeView>(dialog, "tviewMain");
			Call(dialog, "AppendGroup");
			typeof(TrophyFileDialog).GetField("contextNode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, tree.Nodes[0].Nodes[0]);
			var shown = MessageBoxes.Answer(() => Call(dialog, "CtxtMitemDeleteGroup_Click", null, EventArgs.Empty));
			Assert.Equal("Cannot delete Base Game group.", shown.Single());
			Assert.Equal(2, tree.Nodes[0].Nodes.Count);
		}
	}
}
