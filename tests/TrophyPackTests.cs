/*
 * Exercises the trophy pack editor end to end through its dialogs, controls and named handler
 * methods, using a per-test temporary directory inherited from TempDirTest. One group of tests
 * builds packs in the UI, saves and reopens them, and compares tree nodes, labels and per-language
 * names. A second group shares a helper that builds a small saved pack. Those tests push it
 * through description files, config and language exports, icon assignment, the file checker and
 * the compare report. Modal prompts and save dialogs are answered through MessageBoxes.Answer
 * callbacks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

public class TrophyPackTests : TempDirTest
{
	[Fact]
	public void UtilityStartsWithAnEmptyPack()
	{
		// The executable runs apart from the test process, and only the collected texts come back
		// for comparison.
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
			// The add-trophies prompt is answered with 5 and confirmed with OK.
			MessageBoxes.Answer(() => Named<Button>(dialog, "buttonRootAddDelTrop").PerformClick(), form =>
			{
				((IntInputDialog)form).InputTextBox.Text = "5";
				SfoEditorTests.Find<Button>(form).Single(b => b.Text == "OK").PerformClick();
			});
			Assert.Equal("5 Trophies", Named<Label>(dialog, "labelRootNumTrops").Text);
			// Five new trophies total 75 points, so each new trophy counts 15.
			Assert.Equal("75 Points", Named<Label>(dialog, "labelRootTotalPoints").Text);

			TreeView tree = Named<TreeView>(dialog, "tviewMain");
			// Tree paths run from the trophy set root, to the first group, to a trophy within it;
			// here that is the third trophy.
			tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[2];
			Named<ComboBox>(dialog, "comboPageTItemType").SelectedIndex = 0;
			Named<TextBox>(dialog, "tboxPageTName").Text = "Golden";
			// Setting grade index 0 on one trophy raises the total from 75 to 150: 75 minus 15
			// plus 90.
			Assert.Equal("150 Points", Named<Label>(dialog, "labelRootTotalPoints").Text);
			Assert.Equal("Golden", tree.Nodes[0].Nodes[0].Nodes[2].Text);

			Call(dialog, "SetLanguageSupport", 2, true);
			TabControl tabs = Named<TabControl>(dialog, "tabControlMain");
			tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[2];
			// With language 2 enabled, a tab named for it appears. Names typed while it is
			// selected belong to that language and are checked again after reopening.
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
			// The delete handler acts on the contextNode field, so it is set to the first group,
			// the base game group, before the click is simulated.
			typeof(TrophyFileDialog).GetField("contextNode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, tree.Nodes[0].Nodes[0]);
			var shown = MessageBoxes.Answer(() => Call(dialog, "CtxtMitemDeleteGroup_Click", null, EventArgs.Empty));
			Assert.Equal("Cannot delete Base Game group.", shown.Single());
			// The refusal leaves both groups in place: the base group and the one just appended.
			Assert.Equal(2, tree.Nodes[0].Nodes.Count);
		}
	}
}

public class TrophyFilesTests : TempDirTest
{
	/// <summary>A pack of three named bronze trophies, French enabled, saved to the file.</summary>
	private TrophyFileDialog NewPack(string file, int gradeOfFirst = 2)
	{
		TrophyFileDialog dialog = new TrophyFileDialog(null);
		dialog.Show();
		for (int i = 0; i < 3; i++)
			Call(dialog, "AppendTrophy", 0);
		TreeView tree = Named<TreeView>(dialog, "tviewMain");
		for (int i = 0; i < 3; i++)
		{
			tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[i];
			Named<TextBox>(dialog, "tboxPageTName").Text = "Trophy " + i;
		}
		tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
		Named<ComboBox>(dialog, "comboPageTItemType").SelectedIndex = gradeOfFirst;
		Call(dialog, "SetLanguageSupport", 2, true);
		Call(dialog, "SaveTrophyPack", file, 0x0101, true);
		return dialog;
	}

	/// <summary>Export Config (or Language) to the file, through its save dialog.</summary>
	private static void Export(TrophyFileDialog dialog, bool config, string file)
	{
		// The export opens a save dialog whose file-name combo starts with the default name. That
		// combo is found, overwritten with the target path, and Save is clicked.
		MessageBoxes.Answer(() => Call(dialog, "ExportData", config, 0x0101), form =>
		{
			SfoEditorTests.Find<ComboBox>(form).Single(c => c.Text == (config ? "config.xml" : "language.xml")).Text = file;
			SfoEditorTests.Find<Button>(form).Single(b => b.Text == "Save").PerformClick();
		});
	}

	[Fact]
	public void DescriptionFileAndExchangeFilesCarryThePack()
	{
		string pack = Path.Combine(dir, "a.trp"), description = Path.Combine(dir, "a.xml"), config = Path.Combine(dir, "config.xml"), language = Path.Combine(dir, "language.xml");
		// Grade index 0 on the first trophy gives 90 + 15 + 15 = 120 points, the total expected
		// after each kind of reload.
		using (TrophyFileDialog dialog = NewPack(pack, 0))
		{
			Call(dialog, "SaveDescriptionFile", description, 0x0101);
			Export(dialog, true, config);
			Export(dialog, false, language);
		}
		using (TrophyFileDialog opened = new TrophyFileDialog(null))
		{
			opened.Show();
			Call(opened, "OpenDescriptionFile", description);
			Assert.Equal("Trophy 1", Named<TreeView>(opened, "tviewMain").Nodes[0].Nodes[0].Nodes[1].Text);
			Assert.Equal("120 Points", Named<Label>(opened, "labelRootTotalPoints").Text);
		}
		using (TrophyFileDialog other = new TrophyFileDialog(null))
		{
			other.Show();
			// Config is imported before language, rebuilding the three trophies and then their
			// names in a fresh dialog.
			Call(other, "ImportData", true, config);
			Call(other, "ImportData", false, language);
			Assert.Equal("3 Trophies", Named<Label>(other, "labelRootNumTrops").Text);
			Assert.Equal("Trophy 2", Named<TreeView>(other, "tviewMain").Nodes[0].Nodes[0].Nodes[2].Text);
			Assert.Equal("120 Points", Named<Label>(other, "labelRootTotalPoints").Text);
		}
	}

	[Fact]
	public void ConfigKeepsGroupsAndNewPackHasNoIcons()
	{
		string pack = Path.Combine(dir, "groups.trp"), config = Path.Combine(dir, "groups.xml"), png = Path.Combine(dir, "icon.png");
		using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(4, 4))
			bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
		using (TrophyFileDialog dialog = NewPack(pack))
		{
			Call(dialog, "AppendGroup");
			for (int i = 0; i < 2; i++)
				Call(dialog, "AppendTrophy", 1);
			Export(dialog, true, config);
			Call(dialog, "TabPageIcon_DragDrop", null, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { png }), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
			// ResetData empties the icon file list. The config import restores groups but no
			// icons, so the saved pack has none.
			Call(dialog, "ResetData");
			Assert.Empty(Named<ListView>(dialog, "lviewCoFiles").Items);
			Call(dialog, "ImportData", true, config);
			TreeView tree = Named<TreeView>(dialog, "tviewMain");
			Assert.Equal(new[] { 3, 2 }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(g => g.Nodes.Count));
			Call(dialog, "SaveTrophyPack", pack, 0x0101, true);
		}
		Assert.Empty(TrophyPack.Read(pack).Icons);
	}

	[Fact]
	public void RefusedConfigLeavesThePackAsItWas()
	{
		string pack = Path.Combine(dir, "kept.trp"), config = Path.Combine(dir, "config.xml"), before = Path.Combine(dir, "before.trp"), after = Path.Combine(dir, "after.trp");
		using (TrophyFileDialog dialog = NewPack(pack))
		{
			Export(dialog, true, config);
			XDocument file = XDocument.Load(config);
			// Removing every group attribute makes the config unacceptable, so the import must
			// throw.
			file.Descendants().Attributes("group").Remove();
			file.Save(config);
			Call(dialog, "AppendGroup");
			Call(dialog, "AppendTrophy", 1);
			TreeView tree = Named<TreeView>(dialog, "tviewMain");
			Func<string> state = () => string.Join("|", tree.Nodes[0].Nodes.Cast<TreeNode>().Select(g => g.Text + ":" + string.Join(",", g.Nodes.Cast<TreeNode>().Select(t => t.Text))))
				+ Named<Label>(dialog, "labelRootNumTrops").Text + Named<Label>(dialog, "labelRootTotalPoints").Text;
			string shown = state();
			Call(dialog, "SaveTrophyPack", before, 0x0101, true);
			Assert.ThrowsAny<Exception>(() => Call(dialog, "ImportData", true, config));
			// After the failed import, the tree, labels and saved bytes must all match the state
			// before it.
			Assert.Equal(shown, state());
			Call(dialog, "SaveTrophyPack", after, 0x0101, true);
		}
		Assert.Equal(File.ReadAllBytes(before), File.ReadAllBytes(after));
	}

	[Fact]
	public void IconsAreKeptInThePack()
	{
		string pack = Path.Combine(dir, "icons.trp");
		string png = Path.Combine(dir, "icon.png");
		using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(4, 4))
			bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
		using (TrophyFileDialog dialog = NewPack(pack))
		{
			// Dropping the same image twice yields two list entries.
			Call(dialog, "TabPageIcon_DragDrop", null, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { png, png }), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
			TabControl tabs = Named<TabControl>(dialog, "tabControlMain");
			tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == "Trophy Icons");
			ListView files = Named<ListView>(dialog, "lviewCoFiles");
			Assert.Equal(2, files.Items.Count);
			files.Items[0].Selected = true;
			Call(dialog, "CtxtMenuCoFile_Opened", null, EventArgs.Empty);
			ToolStripMenuItem setIcons = Field<ToolStripMenuItem>(dialog, "ctxtMitemTropRootBase");
			// The Opened handler runs before each subset click, as a right-click would. The first
			// file goes to item 0 of the root submenu and the second to item 1 of the item
			// submenu, which the saved pack names ICON0.PNG and TROP001.PNG.
			Call(dialog, "CtxtMenuCoFileSubset_Click", setIcons.DropDownItems[0], EventArgs.Empty);
			files.Items[0].Selected = false;
			files.Items[1].Selected = true;
			ToolStripMenuItem trophyIcons = Field<ToolStripMenuItem>(dialog, "ctxtMitemTropItemBase");
			Call(dialog, "CtxtMenuCoFile_Opened", null, EventArgs.Empty);
			Call(dialog, "CtxtMenuCoFileSubset_Click", trophyIcons.DropDownItems[1], EventArgs.Empty);
			Call(dialog, "SaveTrophyPack", pack, 0x0101, true);
		}
		Assert.Equal(new[] { "ICON0.PNG", "TROP001.PNG" }, TrophyPack.Read(pack).Icons.Keys);
		Assert.Equal(File.ReadAllBytes(png), TrophyPack.Read(pack).Icons["TROP001.PNG"]);
	}

	[Fact]
	public void CheckFindsTruncationAndCompareNamesTheChangedGrade()
	{
		string good = Path.Combine(dir, "good.trp"), other = Path.Combine(dir, "other.trp"), cut = Path.Combine(dir, "cut.trp");
		NewPack(good).Dispose();
		NewPack(other, 1).Dispose();
		using (MessageDialog check = new MessageDialog())
			Assert.Equal(0, check.CheckFile(good, 0x00070102, 64, 0));
		byte[] bytes = File.ReadAllBytes(good);
		// Dropping the last ten bytes is enough for the checker to return 1.
		File.WriteAllBytes(cut, bytes.Take(bytes.Length - 10).ToArray());
		using (MessageDialog check = new MessageDialog())
			Assert.Equal(1, check.CheckFile(cut, 0x00070102, 64, 0));

		string report = Path.Combine(dir, "report.html");
		using (TrophyCompareDialog compare = new TrophyCompareDialog())
		{
			compare.Show();
			Call(compare, "AddFileEntry", good, true);
			Named<RadioButton>(compare, "radioSaveFile").Checked = true;
			Named<TextBox>(compare, "tboxOutPath").Text = report;
			Assert.True(Named<Button>(compare, "buttonCompare").Enabled);
			Field<ContextMenuStrip>(compare, "cmenuList").Show(compare, System.Drawing.Point.Empty);
			Field<ToolStripMenuItem>(compare, "mitemDelete").PerformClick();
			// Deleting the only entry through the context menu disables Compare again.
			Assert.False(Named<Button>(compare, "buttonCompare").Enabled);
			Call(compare, "AddFileEntry", good, false);
			Call(compare, "AddFileEntry", other, false);
			// Closing with OK writes the HTML report to the chosen path. Rows whose grades differ
			// are marked DIFFERENT, and matching rows leave that cell empty.
			compare.DialogResult = DialogResult.OK;
			compare.Close();
			Assert.False(compare.Visible);
		}
		string html = File.ReadAllText(report);
		Assert.Contains("<td>000</td><td>Trophy 0 (Bronze)</td><td>Trophy 0 (Silver)</td><td>DIFFERENT</td>", html);
		Assert.Contains("<td>001</td><td>Trophy 1 (Bronze)</td><td>Trophy 1 (Bronze)</td><td></td>", html);
	}
}
