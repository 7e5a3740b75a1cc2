/*
 * Drives the parameter-file editor window through its controls and, where no control is reachable,
 * through private members found by reflection. Each test builds a fresh SfoWindow over a new
 * temporary directory and locates its single SfoMainView. The tests then check that edits change
 * the key list, that files survive a save and reload, and that bad input is refused. The
 * constructor must start the program and init the app before any window is created. Dispose tears
 * down in the reverse order.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dll_prx;
using exe_sfo;
using Xunit;

public class SfoEditorTests : IDisposable
{
	private readonly SfoWindow window;
	private readonly SfoMainView view;
	/// <summary>
	/// Each test instance gets its own uniquely named directory, so parallel or repeated runs never
	/// share files.
	/// </summary>
	private readonly string dir = Path.Combine(Path.GetTempPath(), "sfo-tests-" + Guid.NewGuid().ToString("N"));

	public SfoEditorTests()
	{
		// Startup comes first: initApp is asserted to return 0 before the window is built, and
		// Dispose calls finiApp only after the window is gone.
		Programs.Start();
		Directory.CreateDirectory(dir);
		Assert.Equal(0, AppUtil.initApp(0uL));
		window = new SfoWindow(null);
		view = Find<SfoMainView>(window).Single();
	}

	public void Dispose()
	{
		window.Dispose();
		AppUtil.finiApp();
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Walks the control tree depth-first and yields each match before the matches inside it. It is
	/// lazy, so it sees the controls as they are when enumerated, which matters after page switches
	/// rebuild a panel.
	/// </summary>
	internal static System.Collections.Generic.IEnumerable<T> Find<T>(Control root) where T : Control
	{
		foreach (Control c in root.Controls)
		{
			if (c is T t)
				yield return t;
			foreach (T inner in Find<T>(c))
				yield return inner;
		}
	}

	private ListView List => Find<ListView>(view).Single();

	/// <summary>
	/// ListView.Items[key] looks items up by Name and returns null when absent, so a removed key
	/// yields null rather than throwing. Column 4 holds the value text.
	/// </summary>
	private string Value(string key)
	{
		ListViewItem item = List.Items[key];
		return item?.SubItems[4].Text;
	}

	private void SetValue(string key, string value) => Call("SetValue", key, value);

	/// <summary>
	/// Looks up an instance non-public method by name and invokes it on the view; exceptions from
	/// the target arrive wrapped in TargetInvocationException.
	/// </summary>
	private object Call(string name, params object[] args) => typeof(SfoMainView).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, args);

	/// <summary>
	/// The page controls live in the view's DropPanel field, which the tests search after clicking
	/// a toolbar page.
	/// </summary>
	private Panel Page => (Panel)typeof(SfoMainView).GetField("DropPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);

	[Fact]
	public void StartsWithNewApplicationParamFile()
	{
		Assert.Equal("Param File Editor", Programs.SfoTitle);
		Assert.Contains("CATEGORY=gd", Programs.SfoList);
		Assert.Contains("FORMAT=obs", Programs.SfoList);
		Assert.Contains("VERSION=01.00", Programs.SfoList);
		// Column 2 holds the entry's type name.
		Assert.Equal("int32", List.Items["ATTRIBUTE"].SubItems[2].Text);
	}

	[Fact]
	public void SavedFileOpensWithSameKeysAndValues()
	{
		// The CRLF in the title is expected to be stored as a bare LF followed by a NUL
		// terminator, which the raw-byte check at the end confirms.
		SetValue("TITLE", "My title\r\nsecond line");
		SetValue("ATTRIBUTE", "4097");
		string file = Path.Combine(dir, "param.sfo");
		Assert.Equal(0, view.SaveSfo(file, "sfo"));
		// Sorting the key=value pairs makes the comparison independent of list order after
		// reopening.
		string[] saved = List.Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[4].Text).OrderBy(t => t).ToArray();

		using (SfoWindow opened = new SfoWindow(file))
		{
			Assert.EndsWith("param.sfo", opened.Text);
			Assert.Equal(saved, Find<ListView>(opened).Single().Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[4].Text).OrderBy(t => t).ToArray());
		}
		byte[] bytes = File.ReadAllBytes(file);
		Assert.Contains("My title\nsecond line\0", System.Text.Encoding.UTF8.GetString(bytes));
	}

	[Fact]
	public void OverLongTextAndForeignFileAreRefused()
	{
		// A 20-character TITLE_ID is over its allowed length, so saving must return non-zero.
		SetValue("TITLE_ID", new string('X', 20));
		Assert.NotEqual(0, view.SaveSfo(Path.Combine(dir, "long.sfo"), "sfo"));
		string other = Path.Combine(dir, "other.sfo");
		File.WriteAllText(other, "not a parameter file");
		Assert.NotEqual(0, view.LoadSfo(other));
		// The failed load must leave the current entries untouched, so the default category is
		// still present.
		Assert.Equal("gd", Value("CATEGORY"));
	}

	[Fact]
	public void CheckerListsOverLongAndInvalidValues()
	{
		string good = Path.Combine(dir, "good.sfo");
		Assert.Equal(0, view.SaveSfo(good, "sfo"));
		using (MessageDialog dialog = new MessageDialog())
		{
			// CheckFile returns 0 for a file just saved by the editor, 2 when entries are listed
			// as problems, and 1 for a file it cannot parse.
			Assert.Equal(0, dialog.CheckFile(good, 0x00060001, 64, 0));
		}
		SfoFile sfo = SfoFile.Read(good);
		// TITLE_ID is rewritten larger than allowed, and APP_VER is given bytes that are not valid
		// text. Both keys must appear in the checker's report.
		sfo.Entries.Single(e => e.Key == "TITLE_ID").MaxLength = 40;
		sfo.Entries.Single(e => e.Key == "TITLE_ID").Length = 30;
		sfo.Entries.Single(e => e.Key == "TITLE_ID").Data = new byte[40];
		sfo.Entries.Single(e => e.Key == "APP_VER").Data = new byte[] { 0xff, 0xfe, 0 };
		sfo.Entries.Single(e => e.Key == "APP_VER").Length = 3;
		string bad = Path.Combine(dir, "bad.sfo");
		sfo.Write(bad);
		using (MessageDialog dialog = new MessageDialog())
		{
			Assert.Equal(2, dialog.CheckFile(bad, 0x00060001, 64, 0));
			string text = Find<TextBox>(dialog).Single().Text;
			Assert.Contains("TITLE_ID", text);
			Assert.Contains("APP_VER", text);
		}
		File.WriteAllBytes(bad, new byte[] { 1, 2, 3 });
		using (MessageDialog dialog = new MessageDialog())
		{
			Assert.Equal(1, dialog.CheckFile(bad, 0x00060001, 64, 0));
		}
	}

	[Fact]
	public void AttributeBoxChangesAttributeValue()
	{
		window.Show();
		ToolStripButton app = Find<ToolStrip>(window).SelectMany(s => s.Items.OfType<ToolStripButton>()).Single(b => b.Text == "Application");
		app.PerformClick();
		CheckBox box = Find<CheckBox>(Page).Single(c => c.Name == "BIT:01:ATTRIBUTE");
		box.Checked = true;
		// The box named for bit 01 sets value 2 when checked and clears back to 0 when unchecked.
		Assert.Equal("2", Value("ATTRIBUTE"));
		box.Checked = false;
		Assert.Equal("0", Value("ATTRIBUTE"));
	}

	private ToolStripItem StripItem(string text) =>
		Find<ToolStrip>(window).SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(b => b.Text == text);

	[Fact]
	public void AddedLanguageGetsItsOwnTitle()
	{
		window.Show();
		StripItem("Title Text").PerformClick();
		((ToolStripDropDownButton)StripItem("Add/Delete Languages")).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Languages.Name(2)).PerformClick();
		// Adding language 2 creates its own TITLE_02 key with an empty value.
		Assert.Equal("", Value("TITLE_02"));
		StripItem("Title Text").PerformClick();
		StripItem(Languages.Name(2)).PerformClick();
		TextBox title = Find<TextBox>(Page).Single();
		Assert.Equal("TITLE_02", title.Name);
		title.Text = "Titre";
		Assert.Equal("Titre", Value("TITLE_02"));
		// Editing the language page writes only TITLE_02; the base TITLE stays empty.
		Assert.Equal("", Value("TITLE"));
	}

	[Fact]
	public void SaveDataDirectoryIsAddedAndRemovedByItsBox()
	{
		window.Show();
		StripItem("Save Data").PerformClick();
		// The directory box stays disabled until its EXIST checkbox is ticked, and unticking
		// removes the key entirely, so Value returns null.
		Assert.False(Find<TextBox>(Page).Single(t => t.Name == "INSTALL_DIR_SAVEDATA").Enabled);
		Find<CheckBox>(Page).Single(c => c.Name == "EXIST:INSTALL_DIR_SAVEDATA").Checked = true;
		TextBox box = Find<TextBox>(Page).Single(t => t.Name == "INSTALL_DIR_SAVEDATA");
		Assert.True(box.Enabled);
		box.Text = "SAVE0";
		Assert.Equal("SAVE0", Value("INSTALL_DIR_SAVEDATA"));
		Find<CheckBox>(Page).Single(c => c.Name == "EXIST:INSTALL_DIR_SAVEDATA").Checked = false;
		Assert.Null(Value("INSTALL_DIR_SAVEDATA"));
		// An extra save-data directory is added with the current category code. Its box on the
		// install page has a name starting with CAT:, and appending X gives SAVE2X.
		Call("AddItemWithValue", "INSTALL_DIR_SAVEDATA_ADD_2", Call("GetCategoryCode"), "SAVE2");
		StripItem("Save Data\nInstall").PerformClick();
		Find<TextBox>(Page).Single(t => t.Name.StartsWith("CAT:")).Text += "X";
		Assert.Equal("SAVE2X", Value("INSTALL_DIR_SAVEDATA_ADD_2"));
	}

	[Fact]
	public void ContentIdFillsTitleId()
	{
		window.Show();
		StripItem("Basic\nSettings").PerformClick();
		Find<TextBox>(Page).Single(t => t.Name == "CONTENT_ID").Text = "UP0000-ABCD12345_00-0000000000000000";
		// The expected title id is the nine characters between the first hyphen and the underscore
		// of the content id, written both to the key and to its box.
		Assert.Equal("ABCD12345", Value("TITLE_ID"));
		Assert.Equal("ABCD12345", Find<TextBox>(Page).Single(t => t.Name == "TITLE_ID").Text);
	}
}
