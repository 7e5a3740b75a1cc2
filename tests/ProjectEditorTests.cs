/*
 * Drives the project editor, image checker, keystone and drive dialogs through their controls and,
 * where a handler or field is private, through the reflection helpers Call, Field and Named. Each
 * test class builds its fixtures in a fresh temporary folder, opens Form1 or a dialog, and answers
 * modal dialogs with MessageBoxes.Answer, whose returned list holds the message-box texts shown.
 * Results are read back from the project model via ProjectOf, from saved .gp4 files reloaded with
 * ProjectFile.Load, from images read with ImageContainer, or from whole programs started in their
 * own domain with ProgramRun.RunApart. Programs.Start runs before any window so that the
 * parameter-file editor has started first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using exe_gen;
using Xunit;

/// <summary>
/// Not a TempDirTest since it needs no folder, so it calls Programs.Start itself before building
/// its window.
/// </summary>
public class ProjectEditorTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance per test, so each test gets its own Form1, disposed in Dispose.
	/// </summary>
	private readonly Form1 window;

	public ProjectEditorTests()
	{
		Programs.Start();
		// Null means no project file to open, so the window starts on a new project.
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
		// Its own domain makes Form1's assembly the entry one; the title, tree root and project
		// label are read once the window is idle.
		string[] seen = ProgramRun.RunApart(typeof(Form1).Assembly.Location, main => new[] {
			main.Text, RootText(main), ProjectLabel(main) });
		Assert.Equal(new[] { "Project Editor", "Root", "Application Package" }, seen);
	}

	[Fact]
	public void NewProjectMenuCreatesProjectOfEachType()
	{
		// Relies on menu order: the first top-level menu's first item holds one entry per project
		// type.
		ToolStripMenuItem newProject = SfoEditorTests.Find<MenuStrip>(window).Single().Items.OfType<ToolStripMenuItem>().First()
			.DropDownItems.OfType<ToolStripMenuItem>().First();
		TabControl tabs = SfoEditorTests.Find<TabControl>(window).Single();
		window.Show();
		foreach (ToolStripMenuItem type in newProject.DropDownItems.OfType<ToolStripMenuItem>())
		{
			// Starting each round on Layout makes the Directory check prove that the click itself
			// switched tabs.
			tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "Layout");
			type.PerformClick();
			Assert.True(tabs.SelectedTab.Text == "Directory" && tabs.SelectedTab.Visible);
			// The label is the item text before its last "(", so every item text needs one: with
			// none, LastIndexOf gives -1 and Substring throws.
			Assert.Equal(type.Text.Substring(0, type.Text.LastIndexOf('(')), ProjectLabel(window));
			Assert.Equal("Root", RootText(window));
			// ISO types are expected to have a Component tab and no Chunk tab, all other types the
			// reverse.
			Assert.Equal(type.Text.StartsWith("ISO"), tabs.TabPages.Cast<TabPage>().Any(p => p.Text == "Component"));
			Assert.Equal(!type.Text.StartsWith("ISO"), tabs.TabPages.Cast<TabPage>().Any(p => p.Text == "Chunk"));
			// The import and export items are private fields, read by reflection, and must be
			// enabled only for non-ISO types.
			foreach (string chunkDefinition in new[] { "mitemImportChunkDef", "mitemExportChunkDef" })
				Assert.Equal(!type.Text.StartsWith("ISO"), ((ToolStripMenuItem)typeof(Form1).GetField(chunkDefinition, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window)).Enabled);
		}
	}
}

/// <summary>
/// Fixture: a.bin of 1234 zero bytes, b.txt of 5 bytes, and folder/sub/c.txt, so the dropped folder
/// brings a nested subfolder.
/// </summary>
public class DirectoryTabTests : TempDirTest
{
	private readonly Form1 window;
	private readonly MainView view;

	public DirectoryTabTests()
	{
		Directory.CreateDirectory(Path.Combine(dir, "folder", "sub"));
		File.WriteAllBytes(Path.Combine(dir, "a.bin"), new byte[1234]);
		File.WriteAllText(Path.Combine(dir, "b.txt"), "hello");
		File.WriteAllText(Path.Combine(dir, "folder", "sub", "c.txt"), "c");
		window = new Form1(null);
		window.Show();
		// Runs queued window messages after Show, before the view and its lists are looked up.
		Application.DoEvents();
		view = SfoEditorTests.Find<MainView>(window).Single();
	}

	public override void Dispose()
	{
		window.Dispose();
		base.Dispose();
	}

	private TreeView Tree => SfoEditorTests.Find<TreeView>(view).Single();
	private ListView List => SfoEditorTests.Find<ListView>(view).Single(l => l.Name == "lviewDir");

	/// <summary>
	/// Calls the private drop handler with onTree choosing tree or list, the view as sender, and a
	/// Move effect at a screen point.
	/// </summary>
	private void Drop(bool onTree, IDataObject data, Point at) =>
		Call(view, "DropItems", onTree, view, new DragEventArgs(data, 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move));

	/// <summary>
	/// Four pixels inside the item's top-left corner, in screen coordinates, so the drop hit-tests
	/// onto that item.
	/// </summary>
	private Point OnItem(string name) => List.PointToScreen(List.Items[name].Bounds.Location + new Size(4, 4));

	/// <summary>
	/// Each row as "name:size" from subitem 1, so a.bin lists as "a.bin:1,234" and a folder with an
	/// empty size.
	/// </summary>
	private string[] Listed => List.Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.SubItems[1].Text).ToArray();

	[Fact]
	public void FilesAreAddedMovedRenamedCompressedAndDeleted()
	{
		Point root = Tree.PointToScreen(Tree.Nodes[0].Bounds.Location + new Size(4, 4));
		// Two files and a folder dropped on the tree root land in the root, listed in this order.
		Drop(true, new DataObject(DataFormats.FileDrop, new[] { Path.Combine(dir, "a.bin"), Path.Combine(dir, "b.txt"), Path.Combine(dir, "folder") }), root);
		Assert.Equal(new[] { "a.bin:1,234", "b.txt:5", "folder:" }, Listed);
		// A trailing " *" in the title marks the unsaved change.
		Assert.EndsWith(" *", window.Text);

		Call(view, "CreateNewDirectory");
		Assert.Contains("New Directory:", Listed);
		// Only b.txt may be selected when the in-project move is dropped, as the drop carries its
		// project path "/b.txt".
		List.SelectedItems.Clear();
		List.Items["b.txt"].Selected = true;
		Drop(false, new DataObject(new[] { "/b.txt" }), OnItem("New Directory"));
		Assert.DoesNotContain("b.txt:5", Listed);
		// Checks the model, not the list: the root entry's New Directory must now hold b.txt as
		// its only child.
		Assert.Equal("b.txt", view.GetType().GetMethod("GetNodeEntry", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(view, new object[] { Tree.Nodes[0] }) is ProjectEntry root0 ? root0.Find("New Directory").Children.Single().Name : null);

		// The label-edit handler is invoked directly with a.bin's index; its size of 1,234 must
		// survive the rename.
		Call(view, "lviewDir_AfterLabelEdit", List, new LabelEditEventArgs(List.Items["a.bin"].Index, "renamed.bin"));
		Application.DoEvents();
		Assert.Contains("renamed.bin:1,234", Listed);

		List.Items["renamed.bin"].Selected = true;
		// With renamed.bin selected, the call must set its column 3 to "Compressed".
		Call(view, "SetFileAttribute", 5u);
		Assert.Equal("Compressed", List.Items["renamed.bin"].SubItems[3].Text);

		string exported = Path.Combine(dir, "exported.bin");
		// The save dialog's callback finds the combo box holding the proposed name renamed.bin,
		// puts a full path in it and clicks Save.
		MessageBoxes.Answer(() => Call(view, "ExportSelectedFile"), form =>
		{
			SfoEditorTests.Find<ComboBox>(form).Single(c => c.Text == "renamed.bin").Text = exported;
			SfoEditorTests.Find<Button>(form).Single(b => b.Text == "Save").PerformClick();
		});
		// The exported bytes must equal a.bin's even after the rename, since the entry's source is
		// still that file.
		Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "a.bin")), File.ReadAllBytes(exported));

		view.SelectAll();
		Assert.Equal(List.Items.Count, List.SelectedItems.Count);
		// After SelectAll has selected every row, deleting them must leave the list empty.
		view.DeleteSelectedItems();
		Assert.Empty(Listed);
	}

	[Fact]
	public void FolderIsNotMovedIntoItself()
	{
		Point root = Tree.PointToScreen(Tree.Nodes[0].Bounds.Location + new Size(4, 4));
		Drop(true, new DataObject(DataFormats.FileDrop, new[] { Path.Combine(dir, "folder") }), root);
		// Dragging folder onto its own row must change nothing, and its subfolder must still load
		// when the node is expanded.
		Drop(false, new DataObject(new[] { "/folder" }), OnItem("folder"));
		Assert.Equal(new[] { "folder:" }, Listed);
		Tree.Nodes[0].Nodes["folder"].Expand();
		Assert.Equal("sub", Tree.Nodes[0].Nodes["folder"].Nodes[0].Text);
	}
}

public class ProjectFileTests : TempDirTest
{
	private static MainView View(Form1 window) => SfoEditorTests.Find<MainView>(window).Single();

	[Fact]
	public void SavedProjectOpensWithSameTreeAndChunks()
	{
		// data.bin gets a sub folder, a compressed flag and an extra chunk, so each kind of state
		// is checked after reopening.
		string file = Path.Combine(dir, "data.bin");
		File.WriteAllText(file, "data");
		string gp4 = Path.Combine(dir, "p.gp4");
		using (Form1 window = new Form1(null))
		{
			Project project = ProjectOf(View(window));
			ProjectEntry sub = new ProjectEntry("sub", true);
			project.Root.Add(sub);
			project.AddFromDisk(sub, file);
			sub.Find("data.bin").Compressed = true;
			project.Chunks.Add(new ProjectChunk { Id = 1, Label = "second", Location = 0 });
			// SaveProjectFile returns 0 on success.
			Assert.Equal(0, View(window).SaveProjectFile(gp4, "gp4"));
		}
		// Passing the path to Form1 opens that project, and the title must end with its file name.
		using (Form1 window = new Form1(gp4))
		{
			Assert.EndsWith("p.gp4", window.Text);
			Project project = ProjectOf(View(window));
			ProjectEntry data = project.FindEntry("/sub/data.bin");
			Assert.Equal(file, data.SourcePath);
			Assert.True(data.Compressed);
			// The reopened project must keep the default first chunk, "Chunk #0", ahead of the
			// added one.
			Assert.Equal(new[] { "Chunk #0", "second" }, project.Chunks.Select(c => c.Label));
			Assert.Equal("sub", SfoEditorTests.Find<TreeView>(window).Single().Nodes[0].Nodes[0].Text);
		}
	}

	[Fact]
	public void ChunkDefinitionMovesChunksToNewProject()
	{
		string xml = Path.Combine(dir, "chunks.xml");
		using (Form1 window = new Form1(null))
		{
			ProjectOf(View(window)).Chunks.Add(new ProjectChunk { Id = 1, Label = "extra", Location = 0 });
			// Saved in the "playgo-chunks" form, then read back with LoadProject(xml, true) after
			// NewProject has replaced the project; the new project must gain the saved chunk.
			Assert.Equal(0, View(window).SaveProjectFile(xml, "playgo-chunks"));
			View(window).NewProject(10, 0);
			Assert.Equal(0, View(window).LoadProject(xml, true));
			Assert.Equal(new[] { "Chunk #0", "extra" }, ProjectOf(View(window)).Chunks.Select(c => c.Label));
		}
	}

	[Fact]
	public void ForeignFileIsRefusedAndProjectKept()
	{
		string other = Path.Combine(dir, "other.gp4");
		// A .gp4 name whose content has a "<chunks/>" root, so loading it as a project must fail.
		File.WriteAllText(other, "<chunks/>");
		using (Form1 window = new Form1(null))
		{
			Project before = ProjectOf(View(window));
			int rc = 0;
			// LoadProject must return nonzero and show exactly one message, and Assert.Same checks
			// that the very same Project object stays loaded.
			var shown = MessageBoxes.Answer(() => rc = View(window).LoadProject(other, false));
			Assert.NotEqual(0, rc);
			Assert.Single(shown);
			Assert.Same(before, ProjectOf(View(window)));
		}
	}
}

public class SettingsTests : TempDirTest
{

	[Fact]
	public void ProjectSettingsSurviveSaveAndOpen()
	{
		string gp4 = Path.Combine(dir, "iso.gp4");
		using (Form1 window = new Form1(null))
		{
			MainView view = SfoEditorTests.Find<MainView>(window).Single();
			// The same NewProject(2, 1) arguments the two-disc build uses, so Mdids has a second
			// slot to fill.
			view.NewProject(2, 1);
			Project project = ProjectOf(view);
			// The dialog is never shown: values are typed into its boxes and Apply must accept
			// them.
			using (ProjectSettingDialog dialog = new ProjectSettingDialog(project))
			{
				Named<TextBox>(dialog, "tboxContentId").Text = "UP0000-ABCD12345_00-0000000000000000";
				Named<TextBox>(dialog, "tboxPasscode").Text = new string('a', 32);
				Assert.True(dialog.Apply());
			}
			project.Mdids[1] = "123456789";
			Assert.Equal(0, view.SaveProjectFile(gp4, "gp4"));
		}
		// Loaded with ProjectFile.Load, with no window, to check the file alone.
		Project opened = ProjectFile.Load(gp4);
		Assert.Equal("UP0000-ABCD12345_00-0000000000000000", opened.ContentId);
		Assert.Equal(new string('a', 32), opened.Passcode);
		// Mdids[0] was never set, so the list must round-trip as an empty string then "123456789".
		Assert.Equal(new[] { "", "123456789" }, opened.Mdids);
	}

	[Fact]
	public void ProjectSettingRefusesAnInvalidPasscode()
	{
		using (Form1 window = new Form1(null))
		{
			MainView view = SfoEditorTests.Find<MainView>(window).Single();
			var shown = MessageBoxes.Answer(view.ShowProjectSettings, form =>
			{
				// A three-character passcode must be refused: after OK the dialog stays visible
				// and one message box is recorded.
				Named<TextBox>(form, "tboxPasscode").Text = "abc";
				SfoEditorTests.Find<Button>(form).Single(b => b.Text == "OK").PerformClick();
				Assert.True(form.Visible);
				// 32 characters then pass, closing the dialog and storing the passcode in the
				// project.
				Named<TextBox>(form, "tboxPasscode").Text = new string('b', 32);
				SfoEditorTests.Find<Button>(form).Single(b => b.Text == "OK").PerformClick();
			});
			Assert.Single(shown);
			Assert.Equal(new string('b', 32), ProjectOf(view).Passcode);
		}
	}

	[Fact]
	public void PasscodeIsCheckedAndKeystoneGeneratorStarts()
	{
		// "too short" as the starting passcode leaves the fingerprint box with its invalid text
		// and OK disabled.
		using (KeyGenDialog dialog = new KeyGenDialog(false, "too short"))
		{
			Assert.Equal("(Passcode is not valid)", Named<TextBox>(dialog, "tboxFingerprint").Text);
			Assert.False(Named<Button>(dialog, "buttonOK").Enabled);
			// Length alone is not enough: 32 characters ending in "!" keep OK disabled.
			Named<TextBox>(dialog, "tboxCode").Text = new string('Z', 31) + "!";
			Assert.False(Named<Button>(dialog, "buttonOK").Enabled);
		}
		// Runs the keystone program in its own domain; pressing buttonNewCode must yield a
		// 32-digit lowercase hex fingerprint and enable OK.
		string[] seen = ProgramRun.RunApart(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exe_key.exe"), main =>
		{
			SfoEditorTests.Find<Button>(main).Single(b => b.Name == "buttonNewCode").PerformClick();
			return new[] { main.Text, SfoEditorTests.Find<TextBox>(main).Single(t => t.Name == "tboxFingerprint").Text,
				SfoEditorTests.Find<Button>(main).Single(b => b.Name == "buttonOK").Enabled.ToString() };
		});
		Assert.Equal("Keystone Generator", seen[0]);
		Assert.Matches("^[0-9a-f]{32}$", seen[1]);
		Assert.Equal("True", seen[2]);
	}

	[Fact]
	public unsafe void ProxySettingsAreKeptAndBadPortRefused()
	{
		string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		// Settings are redirected into the test folder, and the old value is restored in finally
		// even when an assertion fails.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
		try
		{
			using (ProxySettingsDialog dialog = new ProxySettingsDialog())
			{
				dialog.Show();
				Named<RadioButton>(dialog, "radioProxyManual").Checked = true;
				Named<TextBox>(dialog, "tboxProxyName").Text = "proxy.local";
				// 70000 is above the largest TCP port, 65535, so closing with OK must show one
				// message and keep the dialog open.
				Named<TextBox>(dialog, "tboxProxyPort").Text = "70000";
				dialog.DialogResult = DialogResult.OK;
				Assert.Single(MessageBoxes.Answer(dialog.Close));
				Assert.True(dialog.Visible);
				Named<TextBox>(dialog, "tboxProxyPort").Text = "8080";
				SfoEditorTests.Find<CheckBox>(dialog).Single().Checked = true;
				dialog.DialogResult = DialogResult.OK;
				dialog.Close();
			}
			UserSettings restarted = new UserSettings();
			Module1.LoadUserSettings(&restarted);
			Assert.Equal(1, restarted.ProxyMode);
			Assert.Equal("proxy.local", new string(restarted.ProxyAddress));
			Assert.Equal(8080, restarted.ProxyPort);
			Assert.True(restarted.FileCompressionReminder);
		}
		finally
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old);
		}
	}
}

public class BuildImageTests : TempDirTest
{
	private readonly Form1 window;
	private readonly MainView view;

	public BuildImageTests()
	{
		// 5000 bytes cycling 0 to 6 (i % 7), so the eboot content is not all zeros.
		File.WriteAllBytes(Path.Combine(dir, "eboot.bin"), Enumerable.Range(0, 5000).Select(i => (byte)(i % 7)).ToArray());
		File.WriteAllText(Path.Combine(dir, "data.txt"), "some data");
		window = new Form1(null);
		view = SfoEditorTests.Find<MainView>(window).Single();
	}

	public override void Dispose()
	{
		window.Dispose();
		base.Dispose();
	}

	/// <summary>
	/// Fills in a content ID and a 32-character passcode, then adds eboot.bin at the root and
	/// data.txt under sub, giving entries /eboot.bin and /sub/data.txt.
	/// </summary>
	private Project NewProject(int type, uint flag = 0)
	{
		view.NewProject(type, flag);
		Project project = ProjectOf(view);
		project.ContentId = "UP0000-ABCD12345_00-0000000000000000";
		project.Passcode = new string('a', 32);
		project.AddFromDisk(project.Root, Path.Combine(dir, "eboot.bin"));
		ProjectEntry sub = new ProjectEntry("sub", true);
		project.Root.Add(sub);
		project.AddFromDisk(sub, Path.Combine(dir, "data.txt"));
		return project;
	}

	/// <summary>
	/// A null outPath keeps the path the build dialog proposes; choose can tick options before OK.
	/// The returned list holds the message boxes the build showed.
	/// </summary>
	private System.Collections.Generic.List<string> Build(string outPath, Action<Form> choose = null)
	{
		return MessageBoxes.Answer(view.BuildImage, form =>
		{
			TextBox path = SfoEditorTests.Find<TextBox>(form).Single(t => t.Name == "tboxOutPath");
			if (outPath != null)
				path.Text = outPath;
			choose?.Invoke(form);
			SfoEditorTests.Find<Button>(form).Single(b => b.Name == "buttonOK").PerformClick();
			// Closes the dialog if OK left it open, so BuildImage can return instead of waiting.
			if (form.Visible)
				form.Close();
		});
	}

	[Fact]
	public void PackageHoldsProjectFiles()
	{
		NewProject(9);
		string pkg = Path.Combine(dir, "out.pkg");
		Assert.Contains("Build succeeded", Build(pkg).Single());
		ImageContainer image = ImageContainer.Read(pkg);
		Assert.Equal(new[] { "/eboot.bin", "/sub/data.txt" }, image.Entries.Select(e => e.Path));
		Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "eboot.bin")), image.ReadEntry(pkg, image.Entries[0]));
		// A stream over just the entry's section: seeking -1 from its end must land at its own
		// length minus one, not the file's.
		using (Stream section = NativeStream.OfFile(pkg, image.Entries[0].Offset, image.Entries[0].StoredLength))
			Assert.Equal(section.Length - 1, section.Seek(-1, SeekOrigin.End));
		Assert.Equal(Module1.PasscodeFingerprint(new string('a', 32)), image.Fingerprint);
		Assert.True(image.DigestMatches(pkg));
	}

	[Fact]
	public void IsoProjectBuildsCompressedIsoByDefault()
	{
		NewProject(1);
		// With no path typed, the output name comes from the content ID plus ".ciso" in the
		// project file's folder: iso.gp4 here gives UP0000-ABCD12345_00-0000000000000000.ciso
		// beside it.
		view.SetFileName(Path.Combine(dir, "iso.gp4"));
		Assert.Contains("Build succeeded", Build(null).Single());
		string iso = Path.Combine(dir, "UP0000-ABCD12345_00-0000000000000000.ciso");
		ImageContainer image = ImageContainer.Read(iso);
		Assert.True(image.IsIso);
		Assert.True(image.Entries.All(e => e.Compressed));
		Assert.Equal("some data", System.Text.Encoding.UTF8.GetString(image.ReadEntry(iso, image.Entries[1])));
	}

	[Fact]
	public void TwoDiscIsoProjectBuildsAnImageADiscWithItsComponent()
	{
		// An inner project holding data.txt is saved as nested.gp4 and added as a component, and
		// the outer project gets eboot.bin, data.txt and a second MDID.
		view.NewProject(2, 1);
		Project project = ProjectOf(view);
		project.Mdids[1] = "123456789";
		Project inner = new Project(9, 0);
		inner.AddFromDisk(inner.Root, Path.Combine(dir, "data.txt"));
		ProjectFile.Save(inner, Path.Combine(dir, "nested.gp4"));
		view.AddComponent(Path.Combine(dir, "nested.gp4"), 0);
		project.AddFromDisk(project.Root, Path.Combine(dir, "eboot.bin"));
		project.AddFromDisk(project.Root, Path.Combine(dir, "data.txt"));
		view.SetFileName(Path.Combine(dir, "two.gp4"));
		Assert.Contains("Build succeeded", Build(null).Single());
		// Names follow the project file: two.gp4 gives two-disc1.ciso and two-disc2.ciso; the
		// component must be built into disc 1 as nested.pkg, the files onto disc 2.
		string first = Path.Combine(dir, "two-disc1.ciso"), second = Path.Combine(dir, "two-disc2.ciso"), nested = Path.Combine(dir, "nested.pkg");
		ImageContainer disc1 = ImageContainer.Read(first), disc2 = ImageContainer.Read(second);
		Assert.Equal(new[] { "/nested.pkg" }, disc1.Entries.Select(e => e.Path));
		Assert.Equal(new[] { "/eboot.bin", "/data.txt" }, disc2.Entries.Select(e => e.Path));
		Assert.Equal("123456789", disc2.Mdid);
		// The test writes disc 1's entry out as nested.pkg itself, to read the inner package's one
		// entry.
		File.WriteAllBytes(nested, disc1.ReadEntry(first, disc1.Entries[0]));
		Assert.Equal("/data.txt", ImageContainer.Read(nested).Entries.Single().Path);
	}

	[Fact]
	public void TickedOptionsAndBuildInfoShowInTheChecker()
	{
		NewProject(9);
		string pkg = Path.Combine(dir, "info.pkg");
		Build(pkg, form =>
		{
			// Ticked options must show up in the checker's info text for the built package.
			SfoEditorTests.Find<CheckBox>(form).Single(c => c.Name == "chkResvForLargePkg").Checked = true;
			SfoEditorTests.Find<CheckBox>(form).Single(c => c.Name == "chkBuildInfo").Checked = true;
			SfoEditorTests.Find<TextBox>(form).Single(t => t.Name == "tboxBuildInfo").Text = "BUILD-42";
		});
		using (MainDialog checker = new MainDialog())
		{
			checker.Show();
			checker.AddItem(pkg, true);
			SfoEditorTests.Find<ListView>(checker).Single().Items[0].Selected = true;
			string info = SfoEditorTests.Find<TextBox>(checker).Single(t => t.Name == "tboxInfo").Text;
			Assert.Contains("reserved for a large package, build info", info);
			Assert.Contains("Build info: BUILD-42", info);
		}
	}

	[Fact]
	public void FailedBuildLeavesNoImage()
	{
		string data = Path.Combine(dir, "data.txt");
		NewProject(9);
		// data.txt is moved away after being added, so the build must fail and leave no package
		// behind.
		File.Move(data, data + ".gone");
		string pkg = Path.Combine(dir, "failed.pkg");
		Assert.Contains("Build failed", Build(pkg).Single());
		Assert.False(File.Exists(pkg));
		// Moved back before NewProject, which adds data.txt from disk again, then deleted so the
		// two-disc build fails too, leaving neither .ciso.
		File.Move(data + ".gone", data);
		NewProject(2, 1);
		File.Delete(data);
		view.SetFileName(Path.Combine(dir, "two.gp4"));
		Assert.Contains("Build failed", Build(null).Single());
		Assert.Empty(Directory.GetFiles(dir, "*.ciso"));
	}

	[Fact]
	public void OutputPathMustBeInAnExistingFolder()
	{
		NewProject(9);
		using (BuildStartDialog dialog = new BuildStartDialog(9, 0, false))
		{
			dialog.SetOutputPaths(new string[0]);
			dialog.Show();
			TextBox path = SfoEditorTests.Find<TextBox>(dialog).Single(t => t.Name == "tboxOutPath");
			Button build = SfoEditorTests.Find<Button>(dialog).Single(b => b.Name == "buttonOK");
			path.Text = "";
			Assert.False(build.Enabled);
			// A path in a folder that does not exist still enables Build; the folder is refused
			// only when closing with OK, which shows one message and keeps the dialog open.
			path.Text = Path.Combine(dir, "missing", "out.pkg");
			Assert.True(build.Enabled);
			Assert.False(SfoEditorTests.Find<CheckBox>(dialog).Single(c => c.Name == "chkSubmission").Enabled);
			dialog.DialogResult = DialogResult.OK;
			Assert.Single(MessageBoxes.Answer(dialog.Close));
			Assert.True(dialog.Visible);
		}
	}
}

public class ImageCheckerTests : TempDirTest
{
	private readonly string pkg;
	/// <summary>
	/// Mixed-case hex letters; the wrong passcode used below is 32 x's.
	/// </summary>
	private const string Passcode = "0123456789abcdef0123456789ABCDEF";

	public ImageCheckerTests()
	{
		File.WriteAllText(Path.Combine(dir, "a.txt"), "alpha");
		File.WriteAllBytes(Path.Combine(dir, "b.bin"), Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray());
		Project project = new Project(9, 0) { ContentId = "UP0000-ABCD12345_00-0000000000000000", Passcode = Passcode };
		project.AddFromDisk(project.Root, Path.Combine(dir, "a.txt"));
		ProjectEntry sub = new ProjectEntry("sub", true);
		project.Root.Add(sub);
		project.AddFromDisk(sub, Path.Combine(dir, "b.bin"));
		pkg = Path.Combine(dir, "app.pkg");
		ImageContainer image = new ImageContainer { Type = 9, ContentId = project.ContentId, Fingerprint = Module1.PasscodeFingerprint(Passcode) };
		// Entries come from MainView's private static FilesOf, so the package is written directly
		// without the build dialog.
		image.Entries.AddRange((List<ImageContainer.Entry>)typeof(MainView).GetMethod("FilesOf", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { project }));
		image.Write(pkg);
	}

	private static void Press(Form form, string name) => SfoEditorTests.Find<Button>(form).Single(b => b.Name == name).PerformClick();

	/// <summary>
	/// One callback answers every dialog the checker opens: the passcode dialog, the extract dialog
	/// with all items checked, and MessageDialog, whose text goes to Results.
	/// </summary>
	private static Action<Form> Answer(string passcode, bool integrity, string outDir = null) => form =>
	{
		if (form is PackageDialog)
		{
			SfoEditorTests.Find<TextBox>(form).Single(t => t.Name == "tboxPasscode").Text = passcode;
			if (integrity)
				SfoEditorTests.Find<CheckBox>(form).Single(c => c.Name == "checkIntegrityChk").Checked = true;
			Press(form, "buttonOK");
		}
		else if (form is ExtractStartDialog)
		{
			SfoEditorTests.Find<TextBox>(form).Single(t => t.Name == "tboxOutputDir").Text = outDir;
			SfoEditorTests.Find<ListView>(form).Single().Items.Cast<ListViewItem>().ToList().ForEach(i => i.Checked = true);
			Press(form, "buttonOK");
		}
		else if (form is MessageDialog)
		{
			// MessageDialog is not a message box, so MessageBoxes.Answer does not record it; its
			// only text box is kept here instead.
			Results.Add(SfoEditorTests.Find<TextBox>(form).Single().Text);
			form.Close();
		}
	};

	/// <summary>
	/// Static so the static Answer callback can reach it; the verify test clears it before use.
	/// </summary>
	private static readonly List<string> Results = new List<string>();

	private static MainDialog Checker(params string[] images)
	{
		MainDialog checker = new MainDialog();
		checker.Show();
		foreach (string image in images)
			checker.AddItem(image, true);
		return checker;
	}

	private static void Select(MainDialog checker, int index)
	{
		ListView list = SfoEditorTests.Find<ListView>(checker).Single();
		list.SelectedItems.Clear();
		list.Items[index].Selected = true;
	}

	[Fact]
	public void CheckerStartsAndVerifiesImages()
	{
		// Runs the checker program in its own domain; both buttons must be hidden as it starts, so
		// the count of visible ones is "0".
		string[] title = ProgramRun.RunApart(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exe_chk.exe"), main => new[] { main.Text,
			SfoEditorTests.Find<Button>(main).Count(b => (b.Name == "buttonCompare" || b.Name == "buttonDebug") && b.Visible).ToString() });
		Assert.StartsWith("Image Checker", title[0]);
		Assert.Equal("0", title[1]);

		string changed = Path.Combine(dir, "changed.pkg");
		byte[] bytes = File.ReadAllBytes(pkg);
		// Flipping one byte 100 bytes from the end leaves a readable image whose digest no longer
		// matches.
		bytes[bytes.Length - 100] ^= 0xff;
		File.WriteAllBytes(changed, bytes);
		using (MainDialog checker = Checker(pkg, changed))
		{
			Assert.Equal(new[] { "UP0000-ABCD12345_00-0000000000000000", "Package", pkg },
				SfoEditorTests.Find<ListView>(checker).Single().Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
			Results.Clear();
			Select(checker, 0);
			MessageBoxes.Answer(() => Press(checker, "buttonVerify"), Answer(Passcode, true));
			Select(checker, 1);
			MessageBoxes.Answer(() => Press(checker, "buttonVerify"), Answer(Passcode, true));
			Assert.StartsWith("Verify passed", Results[0]);
			Assert.StartsWith("Verify failed", Results[1]);
			Assert.Contains("digest", Results[1]);
		}
	}

	[Fact]
	public void ExtractNeedsThePasscode()
	{
		string outDir = Path.Combine(dir, "out");
		Directory.CreateDirectory(outDir);
		using (MainDialog checker = Checker(pkg))
		{
			Select(checker, 0);
			// 32 x's is a wrong passcode: one message and no files in the output folder; the right
			// passcode then extracts both files, b.bin under sub.
			var shown = MessageBoxes.Answer(() => Press(checker, "buttonExtract"), Answer(new string('x', 32), false, outDir));
			Assert.Contains("passcode does not match", shown.Single());
			Assert.Empty(Directory.GetFiles(outDir));
			shown = MessageBoxes.Answer(() => Press(checker, "buttonExtract"), Answer(Passcode, false, outDir));
			Assert.Contains("2 file(s) extracted", shown.Single());
		}
		Assert.Equal("alpha", File.ReadAllText(Path.Combine(outDir, "a.txt")));
		Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "b.bin")), File.ReadAllBytes(Path.Combine(outDir, "sub", "b.bin")));
	}
}

public class DiscDriveTests : TempDirTest
{
	private readonly string iso;
	/// <summary>
	/// Saved at construction, before the constructor changes it, and restored in Dispose.
	/// </summary>
	private readonly string old = Environment.GetEnvironmentVariable("DLL_PRX_DRIVES");

	public DiscDriveTests()
	{
		Directory.CreateDirectory(Path.Combine(dir, "e"));
		Directory.CreateDirectory(Path.Combine(dir, "f"));
		// E: holds an empty media file, which DiscDrive reads as a blank disc; F: has none, which
		// means no disc.
		File.WriteAllBytes(Path.Combine(dir, "e", "media"), new byte[0]);
		Environment.SetEnvironmentVariable("DLL_PRX_DRIVES", "E:=" + Path.Combine(dir, "e") + ";F:=" + Path.Combine(dir, "f"));
		File.WriteAllText(Path.Combine(dir, "a.txt"), "disc data");
		iso = Path.Combine(dir, "game.iso");
		ImageContainer image = new ImageContainer { Type = 1, ContentId = "UP0000-ABCD12345_00-0000000000000000", Mdid = "123456789" };
		image.Entries.Add(new ImageContainer.Entry { Path = "/a.txt", SourcePath = Path.Combine(dir, "a.txt") });
		image.Write(iso);
	}

	public override void Dispose()
	{
		Environment.SetEnvironmentVariable("DLL_PRX_DRIVES", old);
		base.Dispose();
	}

	private List<string> Burn(MainView view, int drive) => MessageBoxes.Answer(view.BurnImage, form =>
	{
		// The combo index picks the drive, expected in DLL_PRX_DRIVES order: 0 for E:, 1 for F:.
		SfoEditorTests.Find<TextBox>(form).Single(t => t.Name == "tboxFileName").Text = iso;
		SfoEditorTests.Find<ComboBox>(form).Single().SelectedIndex = drive;
		SfoEditorTests.Find<Button>(form).Single(b => b.Name == "buttonBurn").PerformClick();
	});

	[Fact]
	public void ImageIsBurnedVerifiedAndCopiedBack()
	{
		using (Form1 window = new Form1(null))
		{
			MainView view = SfoEditorTests.Find<MainView>(window).Single();
			Assert.StartsWith("Burned and verified", Burn(view, 0).Single());
			Assert.Equal(File.ReadAllBytes(iso), File.ReadAllBytes(Path.Combine(dir, "e", "media")));
			// F: has no media file, so the burn must report "No disc".
			Assert.StartsWith("No disc", Burn(view, 1).Single());
		}
		string plain = Path.Combine(dir, "copy.iso"), compressed = Path.Combine(dir, "copy.ciso");
		// CopyImage returns null on success; the second copy asks for compression, giving a .ciso
		// whose single entry is compressed.
		Assert.Null(DriveList.CopyImage(DriveList.Find("E:").MediaPath, plain, false));
		Assert.Null(DriveList.CopyImage(DriveList.Find("E:").MediaPath, compressed, true));
		Assert.Equal(File.ReadAllBytes(iso), File.ReadAllBytes(plain));
		Assert.Empty(MainDialog.Verify(plain, null, true, true));
		Assert.Empty(MainDialog.Verify(compressed, null, true, true));
		Assert.True(ImageContainer.Read(compressed).Entries.Single().Compressed);
	}

	[Fact]
	public void EjectAndLoadShowInTheDriveLabel()
	{
		using (BurnStartDialog dialog = new BurnStartDialog())
		{
			dialog.Show();
			Label inserted = SfoEditorTests.Find<Label>(dialog).Single(l => l.Name == "labelInsMediaType");
			MethodInfo tick = typeof(BurnStartDialog).GetMethod("jdTimer_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
			// Invoking the timer handler refreshes the label at once instead of waiting for the
			// timer; the texts are those of DiscDrive.MediaState.
			tick.Invoke(dialog, new object[] { null, EventArgs.Empty });
			Assert.Equal("BD-R, Blank", inserted.Text);
			// Eject must make the drive's state read "Tray Open", and Load must bring back the
			// blank disc.
			SfoEditorTests.Find<Button>(dialog).Single(b => b.Name == "buttonEject").PerformClick();
			tick.Invoke(dialog, new object[] { null, EventArgs.Empty });
			Assert.Equal("Tray Open", inserted.Text);
			SfoEditorTests.Find<Button>(dialog).Single(b => b.Name == "buttonLoad").PerformClick();
			tick.Invoke(dialog, new object[] { null, EventArgs.Empty });
			Assert.Equal("BD-R, Blank", inserted.Text);
		}
	}
}

public class PlayGoTests : TempDirTest
{
	[Fact]
	public void ChunksAreAddedMovedAndKept()
	{
		using (Form1 window = new Form1(null))
		{
			MainView view = SfoEditorTests.Find<MainView>(window).Single();
			Project project = ProjectOf(view);
			// The callback is reached twice: for the settings dialog and for the chunk-count
			// dialog it opens, which a pass through the message loop lets the timer answer.
			var shown = MessageBoxes.Answer(view.ShowPlayGoSettings, form =>
			{
				if (form is PlayGoChunkCountSettingDialog)
				{
					// Three chunks, confirmed with OK; return so the settings branch below is
					// skipped.
					Named<TextBox>(form, "tboxNumChunks").Text = "3";
					Named<Button>(form, "buttonOK").PerformClick();
					return;
				}
				TreeView chunks = SfoEditorTests.Find<TreeView>(form).Single();
				Named<Button>(form, "buttonChunkCount").PerformClick();
				Field<TabControl>(form, "tabCtrl").SelectedTab = Field<TabPage>(form, "tabScenario");
				Application.DoEvents();
				ListView sequence = Named<ListView>(form, "lviewLoadSeq");
				// Item 1 selected and item 2 focused before moving down must give the order #0,
				// #2, #1.
				sequence.Items[1].Selected = true;
				sequence.Items[2].Focused = true;
				Named<Button>(form, "buttonMoveDown").PerformClick();
				Assert.Equal(new[] { "#0", "#2", "#1" }, sequence.Items.Cast<ListViewItem>().Select(i => i.Text.Split(' ')[0]));
				Field<TabControl>(form, "tabCtrl").SelectedTab = Field<TabPage>(form, "tabChunk");
				chunks.SelectedNode = chunks.Nodes[0].Nodes[0];
				Named<Button>(form, "buttonDelete").PerformClick();
				// After the delete, the chunk whose node starts with "#1 " gets label "extra" and
				// the second location.
				chunks.SelectedNode = chunks.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text.StartsWith("#1 "));
				Named<TextBox>(form, "tboxChunkLabel").Text = "extra";
				SfoEditorTests.Find<ComboBox>(form).Single(c => c.Name == "comboChunkLocation").SelectedIndex = 1;
				Named<Button>(form, "buttonOK").PerformClick();
			});
			// Two message boxes are expected across both dialogs.
			Assert.Equal(2, shown.Count);
			Assert.Equal(3, project.ChunkCount);
			// Only used chunks are matched, so the entry with Id 1 must be used and carry the
			// edits.
			ProjectChunk extra = project.Chunks.Single(c => c.IsUsed && c.Id == 1);
			Assert.Equal("extra", extra.Label);
			Assert.Equal(1, extra.Location);
			Assert.EndsWith(" *", window.Text);
			string gp4 = Path.Combine(dir, "p.gp4");
			Assert.Equal(0, view.SaveProjectFile(gp4, "gp4"));
			Project opened = ProjectFile.Load(gp4);
			Assert.Equal(3, opened.ChunkCount);
			Assert.Equal("extra", opened.Chunks.Single(c => c.IsUsed && c.Id == 1).Label);
			Assert.Equal(project.Scenarios.Count, opened.Scenarios.Count);
		}
	}
}

public class ChunkAssignmentTests : TempDirTest
{
	private readonly Form1 window;
	private readonly MainView view;
	private readonly Project project;

	public ChunkAssignmentTests()
	{
		foreach (string name in new[] { "a.bin", "b.bin", "c.bin" })
			File.WriteAllText(Path.Combine(dir, name), name);
		window = new Form1(null);
		window.Show();
		Application.DoEvents();
		view = SfoEditorTests.Find<MainView>(window).Single();
		project = ProjectOf(view);
		// Three chunks: 0 plus the two added here, labelled one and two.
		project.ChunkCount = 3;
		project.Chunks.Add(new ProjectChunk { Id = 1, Label = "one" });
		project.Chunks.Add(new ProjectChunk { Id = 2, Label = "two" });
		foreach (string name in new[] { "a.bin", "b.bin", "c.bin" })
			project.AddFromDisk(project.Root, Path.Combine(dir, name));
		view.RefreshContents(false);
	}

	public override void Dispose()
	{
		window.Dispose();
		base.Dispose();
	}

	private ToolStripMenuItem OpenFileMenu(string submenu, params string[] selected)
	{
		ListView list = Field<ListView>(view, "lviewDir");
		list.SelectedItems.Clear();
		foreach (string name in selected)
			list.Items[name].Selected = true;
		ContextMenuStrip menu = Field<ContextMenuStrip>(view, "cmenu");
		// As a right click on the list opens it.
		OpenedFrom(menu, list);
		// Showing the menu runs its opening code so the submenus reflect the selection; the item
		// is read from its field and stays usable after Close.
		menu.Show(list, new Point(5, 5));
		ToolStripMenuItem item = Field<ToolStripMenuItem>(view, submenu);
		menu.Close();
		return item;
	}

	/// <summary>
	/// The trailing space keeps "#1 " from also matching a chunk text such as "#12 ...".
	/// </summary>
	private static ToolStripMenuItem Leaf(ToolStripMenuItem menu, int chunk) =>
		menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text.StartsWith("#" + chunk + " "));

	[Fact]
	public void ContextMenuAssignsChunksAndShowsTheirState()
	{
		Leaf(OpenFileMenu("mitemSwitchChunk2", "a.bin"), 1).PerformClick();
		Leaf(OpenFileMenu("mitemAddChunk2", "a.bin"), 2).PerformClick();
		// Switch replaced a.bin's chunks with 1 and Add appended 2.
		Assert.Equal(new[] { 1, 2 }, project.FindEntry("/a.bin").Chunks);
		ToolStripMenuItem remove = OpenFileMenu("mitemRemoveChunk2", "a.bin", "b.bin");
		// Indeterminate because only a.bin of the two selected files has chunk 1; Unchecked
		// because neither has chunk 0.
		Assert.Equal(CheckState.Indeterminate, Leaf(remove, 1).CheckState);
		Assert.Equal(CheckState.Unchecked, Leaf(remove, 0).CheckState);
		Leaf(remove, 1).PerformClick();
		Assert.Equal(new[] { 2 }, project.FindEntry("/a.bin").Chunks);
		// Checked because a.bin alone is selected and has chunk 2.
		Assert.Equal(CheckState.Checked, Leaf(OpenFileMenu("mitemAddChunk2", "a.bin"), 2).CheckState);
	}

	[Fact]
	public void DragBetweenChunkListsSortsAndSaves()
	{
		ItemListView left = Field<ItemListView>(view, "chunkViewLeft"), right = Field<ItemListView>(view, "chunkViewRight");
		// Index 3 must show chunk 2, "#2 : two".
		Field<ComboBox>(view, "comboDispModeRight").SelectedIndex = 3;
		Assert.Equal("#2 : two", Field<ComboBox>(view, "comboDispModeRight").Text);
		Assert.Equal(new[] { "Root", "a.bin", "b.bin", "c.bin" }, left.TreeItems.Count == 4 ? Enumerable.Range(0, 4).Select(i => left.TreeItems.GetItemAt(i).Text).ToArray() : null);
		left.Focus();
		left.Items[3].Selected = true;
		// The drop passes no data, so the handler works from the focused left view and its
		// selected row 3, c.bin.
		Call(view, "chunkView_DragDrop", right, new DragEventArgs(null, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
		Assert.Equal(new[] { 2 }, project.FindEntry("/c.bin").Chunks);
		Assert.Equal("c.bin", right.TreeItems.GetItemAt(1).Text);
		project.FindEntry("/a.bin").Chunks.Add(1);
		// a.bin now has chunk 1 and c.bin chunk 2, so sorting by chunk order gives a.bin, c.bin,
		// then b.bin, which has none.
		view.SortByChunkOrder();
		Assert.Equal(new[] { "a.bin", "c.bin", "b.bin" }, project.LayoutFiles().Select(f => f.Name));
		string gp4 = Path.Combine(dir, "p.gp4");
		Assert.Equal(0, view.SaveProjectFile(gp4, "gp4"));
		Project opened = ProjectFile.Load(gp4);
		Assert.Equal(new[] { 2 }, opened.FindEntry("/c.bin").Chunks);
		Assert.Equal(new[] { "a.bin", "c.bin", "b.bin" }, opened.LayoutFiles().Select(f => f.Name));
	}

}

public class LayoutTests : TempDirTest
{
	private readonly Form1 window;
	private readonly MainView view;
	private readonly Project project;

	public LayoutTests()
	{
		window = new Form1(null);
		window.Show();
		Application.DoEvents();
		view = SfoEditorTests.Find<MainView>(window).Single();
		// Same NewProject(2, 1) as the two-disc build; the eight 5000-byte files are split over
		// the two discs.
		view.NewProject(2, 1);
		project = ProjectOf(view);
		foreach (string name in new[] { "a", "b", "c", "d", "e", "f", "g", "h" })
		{
			File.WriteAllBytes(Path.Combine(dir, name), new byte[5000]);
			project.AddFromDisk(project.Root, Path.Combine(dir, name));
		}
		Call(view, "RefreshLayoutLists");
	}

	public override void Dispose()
	{
		window.Dispose();
		base.Dispose();
	}

	/// <summary>
	/// Virtual lists: rows come from VirtualListSize, not Items.Count.
	/// </summary>
	private static string[] Rows(ListView list, int column) =>
		Enumerable.Range(0, list.VirtualListSize).Select(i => list.Items[i].SubItems[column].Text).ToArray();

	[Fact]
	public void FilesArePlacedSplitZonedAndReordered()
	{
		ListView layer0 = Field<ListView>(view, "lviewLayoutD0L0"), layer1 = Field<ListView>(view, "lviewLayoutD0L1");
		Assert.Equal(new[] { "/a", "/b", "/c", "/d" }, Rows(layer0, 1));
		// Equal 5000-byte files step column 2 by 3 per row: 0, 3, 6, 9.
		Assert.Equal(new[] { "0", "3", "6", "9" }, Rows(layer0, 2));
		Field<ToolStripComboBox>(view, "tscboxDisc").SelectedIndex = 1;
		Assert.Equal(new[] { "/e", "/f", "/g", "/h" }, Rows(layer0, 1));
		Field<ToolStripComboBox>(view, "tscboxDisc").SelectedIndex = 0;

		Field<CheckBox>(view, "checkLayoutSplitLayer").Checked = true;
		// Splitting the layer moves c and d onto layer 1.
		Assert.Equal(new[] { "/a", "/b" }, Rows(layer0, 1));
		Assert.Equal(new[] { "/c", "/d" }, Rows(layer1, 1));

		layer0.Items[0].Selected = true;
		layer0.Items[1].Selected = true;
		ContextMenuStrip menu = Field<ContextMenuStrip>(view, "cmenu");
		OpenedFrom(menu, layer0);
		// A new zone from a and b gives both zone 0; c and d stay at -1.
		Field<ToolStripMenuItem>(view, "mitemNewZone").PerformClick();
		Assert.Equal(new[] { 0, 0, -1, -1 }, new[] { "/a", "/b", "/c", "/d" }.Select(p => project.FindEntry(p).Zone));
		Assert.Equal(0, layer0.Items[0].Tag);
		Assert.Equal(2, layer0.Items[1].Tag);
		layer0.SelectedIndices.Clear();
		layer0.Items[1].Selected = true;
		// Selecting the zone from one member row selects every row of that zone.
		Field<ToolStripMenuItem>(view, "mitemSelectZone").PerformClick();
		Assert.Equal(new[] { 0, 1 }, layer0.SelectedIndices.Cast<int>().OrderBy(i => i));

		layer1.Items[1].Selected = true;
		Point onFirst = layer1.PointToScreen(layer1.Items[0].Bounds.Location + new Size(4, 4));
		// Dropping layer 1's d on its first row, c, puts d before c in the layout.
		Call(view, "lviewLayout_DragDrop", layer1, new DragEventArgs(null, 0, onFirst.X, onFirst.Y, DragDropEffects.Move, DragDropEffects.Move));
		Assert.Equal(new[] { "/a", "/b", "/d", "/c" }, project.LayoutFiles().Take(4).Select(f => f.GetPath()));
	}

	[Fact]
	public void SelectZoneLeavesTheRowsAroundItUnselected()
	{
		Field<TabControl>(view, "tabMain").SelectedTab = Field<TabPage>(view, "tabPageLayout");
		Application.DoEvents();
		// Only b and c share zone 0, so a and d around them must stay unselected.
		project.FindEntry("/b").Zone = project.FindEntry("/c").Zone = 0;
		Call(view, "RefreshLayoutLists");
		ListView layer0 = Field<ListView>(view, "lviewLayoutD0L0");
		layer0.Items[2].Selected = true;
		OpenedFrom(Field<ContextMenuStrip>(view, "cmenu"), layer0);
		Field<ToolStripMenuItem>(view, "mitemSelectZone").PerformClick();
		Assert.Equal(new[] { 1, 2 }, layer0.SelectedIndices.Cast<int>().OrderBy(i => i));
	}

	[Fact]
	public void OpenFileAndFolderNameTheSourceOfTheRow()
	{
		// Cast to object so params does not take the string array as the argument list itself: the
		// method gets one argument, new[] { "b" }, not "b".
		Call(view, "RefreshDirectory", (object)new[] { "b" });
		ListView files = Field<ListView>(view, "lviewDir"), layer0 = Field<ListView>(view, "lviewLayoutD0L0");
		Field<TabControl>(view, "tabMain").SelectedTab = Field<TabPage>(view, "tabPageLayout");
		layer0.Items[0].Selected = true;
		ContextMenuStrip menu = Field<ContextMenuStrip>(view, "cmenu");
		var shown = new List<string>();
		// Each list is made the menu source in turn; Open File and Open Folder each show one
		// message naming the row's source file.
		foreach (ListView list in new[] { files, layer0 })
		{
			OpenedFrom(menu, list);
			shown.AddRange(MessageBoxes.Answer(() => Field<ToolStripMenuItem>(view, "mitemOpenFile").PerformClick()));
			shown.AddRange(MessageBoxes.Answer(() => Field<ToolStripMenuItem>(view, "mitemOpenFolder").PerformClick()));
		}
		Assert.Equal(4, shown.Count);
		Assert.EndsWith("File: " + Path.Combine(dir, "b"), shown[0]);
		// The folder message gives the fixture folder and selects b inside it.
		Assert.EndsWith("Folder: " + dir + "\r\nSelected: b", shown[1]);
		Assert.EndsWith("File: " + Path.Combine(dir, "a"), shown[2]);
		Assert.EndsWith("Selected: a", shown[3]);
	}

	[Fact]
	public void EstimatedSizeGrowsWithAFile()
	{
		view.UpdateCapacity();
		string before = SfoEditorTests.Find<ToolStrip>(view).SelectMany(s => s.Items.OfType<ToolStripLabel>()).Single(l => l.Name == "tslabelCapacity").Text;
		// 3 << 20 is 3,145,728 bytes, so the estimate must go from 9 MiB to 12 MiB and name BD50.
		File.WriteAllBytes(Path.Combine(dir, "big"), new byte[3 << 20]);
		project.AddFromDisk(project.Root, Path.Combine(dir, "big"));
		view.UpdateCapacity();
		string after = SfoEditorTests.Find<ToolStrip>(view).SelectMany(s => s.Items.OfType<ToolStripLabel>()).Single(l => l.Name == "tslabelCapacity").Text;
		Assert.Contains("BD50", after);
		Assert.Contains("9 MiB", before);
		Assert.Contains("12 MiB", after);
	}
}

public class ComponentTests : TempDirTest
{
	private readonly Form1 window;
	private readonly MainView view;
	private readonly Project project;

	public ComponentTests()
	{
		window = new Form1(null);
		window.Show();
		Application.DoEvents();
		view = SfoEditorTests.Find<MainView>(window).Single();
		view.NewProject(1, 0);
		project = ProjectOf(view);
	}

	public override void Dispose()
	{
		window.Dispose();
		base.Dispose();
	}

	/// <summary>
	/// Writes name.txt holding the name, then a package at name with one entry "/" + name read from
	/// it; the name doubles as content ID.
	/// </summary>
	private string Package(string name)
	{
		string path = Path.Combine(dir, name);
		File.WriteAllText(path + ".txt", name);
		ImageContainer image = new ImageContainer { Type = 9, ContentId = name };
		image.Entries.Add(new ImageContainer.Entry { Path = "/" + name, SourcePath = path + ".txt" });
		image.Write(path);
		return path;
	}

	[Fact]
	public void ComponentsAreOrderedMovedOutwardAndSaved()
	{
		view.AddComponent(Package("first.pkg"), 0);
		view.AddComponent(Package("second.pkg"), 0);
		ListView list = Field<ListView>(view, "lviewCompoL0");
		Assert.Equal(new[] { "first.pkg", "second.pkg" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
		list.Focus();
		list.Items[1].Selected = true;
		Point onFirst = list.PointToScreen(list.Items[0].Bounds.Location + new Size(4, 4));
		// Dropping row 1 on row 0 must put second.pkg first in the model.
		typeof(MainView).GetMethod("lviewCompo_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(view, new object[] { list, new DragEventArgs(null, 0, onFirst.X, onFirst.Y, DragDropEffects.Move, DragDropEffects.Move) });
		Assert.Equal(new[] { "second.pkg", "first.pkg" }, project.Components.Select(c => c.Label));
		File.WriteAllText(Path.Combine(dir, "data"), "data");
		project.AddFromDisk(project.Root, Path.Combine(dir, "data"));
		// By default components come before other files in the layout; the box below moves them
		// after.
		Assert.Equal(new[] { "second.pkg", "first.pkg", "data" }, project.LayoutFiles().Select(f => f.Name));
		Field<CheckBox>(view, "checkCompoMoveOuter").Checked = true;
		Assert.Equal(new[] { "data", "second.pkg", "first.pkg" }, project.LayoutFiles().Select(f => f.Name));
		string gp4 = Path.Combine(dir, "iso.gp4");
		Assert.Equal(0, view.SaveProjectFile(gp4, "gp4"));
		Project opened = ProjectFile.Load(gp4);
		Assert.True(opened.ComponentsOuter);
		Assert.Equal(new[] { "second.pkg", "first.pkg" }, opened.Components.Select(c => c.Label));
	}

	[Fact]
	public void LayerOneComponentIsPlacedAndEstimated()
	{
		File.WriteAllText(Path.Combine(dir, "data"), "data");
		project.AddFromDisk(project.Root, Path.Combine(dir, "data"));
		view.AddComponent(Package("first.pkg"), 0);
		view.UpdateCapacity();
		string before = Field<ToolStripLabel>(view, "tslabelCapacity").Text;
		File.WriteAllBytes(Path.Combine(dir, "late.pkg"), new byte[3 << 20]);
		// Added with 1 instead of 0, late.pkg must come last in the layout and be the last row of
		// layer 0, or of layer 1 once split.
		view.AddComponent(Path.Combine(dir, "late.pkg"), 1);
		Assert.Equal(new[] { "first.pkg", "data", "late.pkg" }, project.LayoutFiles().Select(f => f.Name));
		ListView layer0 = Field<ListView>(view, "lviewLayoutD0L0");
		Assert.Equal("/late.pkg", layer0.Items[layer0.VirtualListSize - 1].SubItems[1].Text);
		Field<CheckBox>(view, "checkLayoutSplitLayer").Checked = true;
		ListView layer1 = Field<ListView>(view, "lviewLayoutD0L1");
		Assert.Equal("/late.pkg", layer1.Items[layer1.VirtualListSize - 1].SubItems[1].Text);
		view.UpdateCapacity();
		Assert.Contains("9 MiB", before);
		Assert.Contains("12 MiB", Field<ToolStripLabel>(view, "tslabelCapacity").Text);
	}

	[Fact]
	public void MissingComponentKeepsTheTabAndNestedProjectIsEdited()
	{
		// A path with no file: leaving the Component tab must show one message and keep the tab
		// selected.
		view.AddComponent(Path.Combine(dir, "missing.pkg"), 0);
		TabControl tabs = SfoEditorTests.Find<TabControl>(view).Single();
		tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == "Component");
		Assert.Single(MessageBoxes.Answer(() => tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == "Directory")));
		Assert.Equal("Component", tabs.SelectedTab.Text);
		project.Components.Clear();

		string nested = Path.Combine(dir, "nested.gp4");
		// An empty project saved as nested.gp4 is added as a component and opened through
		// SetupComponent with its row selected.
		ProjectFile.Save(new Project(9, 0), nested);
		File.WriteAllText(Path.Combine(dir, "added.bin"), "added");
		view.AddComponent(nested, 0);
		ListView list = Field<ListView>(view, "lviewCompoL0");
		list.Items[0].Selected = true;
		MessageBoxes.Answer(() => typeof(MainView).GetMethod("SetupComponent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, null), form =>
		{
			MainView inner = SfoEditorTests.Find<MainView>(form).Single();
			Assert.Equal("Root", SfoEditorTests.Find<TreeView>(inner).Single().Nodes[0].Text.Split(' ').Last());
			TreeView tree = SfoEditorTests.Find<TreeView>(inner).Single();
			Point root = tree.PointToScreen(tree.Nodes[0].Bounds.Location + new Size(4, 4));
			typeof(MainView).GetMethod("DropItems", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(inner, new object[] { true, inner,
				new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { Path.Combine(dir, "added.bin") }), 0, root.X, root.Y, DragDropEffects.Move, DragDropEffects.Move) });
			Assert.EndsWith(" *", form.Text);
			// The nested dialog's own save handler writes nested.gp4; the file must then hold
			// /added.bin, and the outer window's title must show a change.
			typeof(NestedProjectDialog).GetMethod("OnSaveClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
			form.Close();
		});
		Assert.NotNull(ProjectFile.Load(nested).FindEntry("/added.bin"));
		Assert.EndsWith(" *", window.Text);
	}
}
