/*
 * Moves parameter files between disk and the list view through SfoFile, and fills the drop panel
 * with editing pages. A parameter page is built from the page table's control specs, and a text
 * page edits one language's title or save-data text. The language strip and the menus get one
 * entry for each language. While controls are built and given their first values, suppressEvents
 * is raised; it is lowered when the page is done.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public partial class SfoMainView
{
	/// <summary>
	/// The prefix of language button names: ShowTextPage removes it, so "LANG_05" leaves "_05" and
	/// gives "TITLE_05", and "LANG" alone gives "TITLE".
	/// </summary>
	private const string DefaultLanguage = "LANG";

	/// <summary>Opens a parameter file into the list; 0 on success, -1 when it is not one.</summary>
	public int LoadSfo(string fname)
	{
		string error;
		SfoFile sfo = SfoFile.TryRead(fname, out error);
		if (sfo == null)
		{
			// The read error's text is dropped; callers only see -1.
			return -1;
		}
		// The list is cleared only after a successful read, so a failed load keeps what is shown.
		this.lview.Items.Clear();
		foreach (SfoFile.Entry entry in sfo.Entries)
		{
			this.AddOrUpdateItem(entry.Key, entry.Format, entry.MaxLength, entry.Text, entry.IsStringArray);
		}
		this.RebuildMenus();
		return 0;
	}

	/// <summary>Writes the list as a parameter file; 0 on success, -1 when a value does not fit or the file can't be written.</summary>
	public int SaveSfo(string fname, string fmt)
	{
		if (fmt != "sfo")
		{
			return -1;
		}
		SfoFile sfo = new SfoFile();
		foreach (ListViewItem item in this.lview.Items)
		{
			// The length column may end in '*', which is removed before the number is parsed.
			int maxLength = Convert.ToInt32(item.SubItems[h_len.Index].Text.TrimEnd('*'));
			if (!sfo.Add(item.Text, CgiMain.StringToFormat(item.SubItems[h_form.Index].Text), maxLength, item.SubItems[h_val.Index].Text))
			{
				// A value that does not fit stops the save before any file is written, so the file
				// on disk is left alone.
				return -1;
			}
		}
		try
		{
			sfo.Write(fname);
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>Builds the page's controls in the drop panel from the page table; null clears it.</summary>
	protected unsafe void ShowParamPage(string page)
	{
		this.suppressEvents = true;
		this.DropPanel.SuspendLayout();
		this.DropPanel.Controls.Clear();
		this.DropPanel.Tag = page;
		int y = 8;
		if (page != null)
		{
			foreach (string spec in CgiMain.GetPageControls(CgiMain.ExtractDigit(page)))
			{
				// Each spec has the form "kind|key|label", with kind T (text), C (check), R
				// (radio) or L (list).
				string[] part = spec.Split('|');
				string key = part[1];
				string label = part[2];
				switch (part[0])
				{
				case "T":
				{
					bool exist;
					string text = this.ReadParamString(key, &exist);
					y = AddLabel(label, y);
					TextBox tb = new TextBox();
					tb.Name = key;
					// Keys starting with "CAT:" get a 100-pixel multiline box that stays enabled
					// even when the parameter is missing.
					tb.Multiline = key.StartsWith("CAT:");
					tb.SetBounds(8, y, 220, tb.Multiline ? 100 : 20);
					tb.Text = text ?? "";
					tb.Enabled = exist || tb.Multiline;
					tb.TextChanged += new EventHandler(this.TextChangedHandler);
					tb.KeyPress += new KeyPressEventHandler(this.KeyDownHandler);
					this.DropPanel.Controls.Add(tb);
					y += tb.Height + 8;
					break;
				}
				case "C":
				case "R":
				{
					int state = this.ReadParamInt(key);
					ButtonBase button;
					if (part[0] == "C")
					{
						CheckBox cb = new CheckBox();
						cb.Checked = state == 1;
						cb.CheckedChanged += new EventHandler(this.CheckBoxChanged);
						button = cb;
					}
					else
					{
						RadioButton rb = new RadioButton();
						rb.Checked = state == 1;
						rb.CheckedChanged += new EventHandler(this.CommonCheckedChanged);
						button = rb;
					}
					button.Name = key;
					button.Text = label;
					// ReadParamInt's value drives the state: 1 checks the control, and a negative
					// value disables it.
					button.Enabled = state >= 0;
					button.SetBounds(8, y, 220, 20);
					this.DropPanel.Controls.Add(button);
					y += 24;
					break;
				}
				case "L":
				{
					y = AddLabel(label, y);
					ComboBox combo = new ComboBox();
					combo.Name = key;
					combo.DropDownStyle = ComboBoxStyle.DropDownList;
					if (key == "CATEGORY")
					{
						combo.Items.AddRange(CgiMain.GetCategoryLabels());
					}
					else
					{
						// Other lists offer the values 0 to 11, so each item's index is its value.
						for (int level = 0; level <= 11; level++)
						{
							combo.Items.Add(level.ToString());
						}
					}
					// An index of -1 leaves nothing selected, and the next line then disables the
					// list.
					combo.SelectedIndex = this.ReadParamInt(key);
					combo.Enabled = combo.SelectedIndex >= 0;
					combo.SetBounds(8, y, 220, 20);
					combo.SelectedIndexChanged += new EventHandler(this.Category_SelectedIndexChanged);
					this.DropPanel.Controls.Add(combo);
					y += 28;
					break;
				}
				}
			}
		}
		this.DropPanel.ResumeLayout();
		this.suppressEvents = false;
	}

	/// <summary>Asks for a text; null when cancelled.</summary>
	private string PromptText(string caption, string text)
	{
		using (Form form = new Form())
		{
			TextBox tb = new TextBox();
			// The box is multiline only for text that already has a line break. There is no Cancel
			// button, so closing the window is the way to get null.
			tb.Multiline = text.Contains("\n");
			tb.SetBounds(8, 8, 300, tb.Multiline ? 80 : 20);
			tb.Text = text;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(233, tb.Bottom + 8, 75, 23);
			form.Text = caption;
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.ClientSize = new Size(316, ok.Bottom + 8);
			form.Controls.AddRange(new Control[] { tb, ok });
			form.AcceptButton = ok;
			return form.ShowDialog(this) == DialogResult.OK ? tb.Text : null;
		}
	}

	private int AddLabel(string text, int y)
	{
		Label label = new Label();
		label.Text = text;
		label.AutoSize = true;
		label.Location = new Point(8, y);
		this.DropPanel.Controls.Add(label);
		return y + 16;
	}

	/// <summary>The text page of a language: the title, or the save-data text while that group is selected.</summary>
	protected void ShowTextPage(string name)
	{
		if (name == null || CgiMain.IsException(name))
		{
			this.ShowParamPage(null);
			return;
		}
		ToolStripButton saveData = this.CategoryStrip.Items["Save Data Text"] as ToolStripButton;
		string group = (saveData != null && saveData.Checked) ? "IMPORT_SAVEDATA_INFO" : "TITLE";
		// For example, "LANG_03" with Save Data Text pressed gives "IMPORT_SAVEDATA_INFO_03".
		string key = group + name.Substring(DefaultLanguage.Length);
		// Clearing the panel lowers suppressEvents, so it is raised again for this page's own
		// build.
		this.ShowParamPage(null);
		this.suppressEvents = true;
		// The tag is the language button's name, not the parameter key.
		this.DropPanel.Tag = name;
		int y = AddLabel(CgiMain.KeyToDescription(key), 8);
		TextBox tb = new TextBox();
		tb.Name = key;
		tb.Multiline = true;
		tb.SetBounds(8, y, 220, 60);
		tb.Text = this.GetValue(key) ?? "";
		tb.Enabled = this.ContainsParam(key);
		tb.TextChanged += new EventHandler(this.TextChangedHandler);
		tb.KeyPress += new KeyPressEventHandler(this.KeyDownHandler);
		this.DropPanel.Controls.Add(tb);
		this.suppressEvents = false;
	}

	/// <summary>
	/// One button per language whose title is present, the languages under the text menu items,
	/// and the Add/Delete Languages drop-down.
	/// </summary>
	protected void RebuildLanguageStrip()
	{
		// Both strips stand in the left panel, which Mono does not turn vertical by itself.
		this.CategoryStrip.LayoutStyle = this.LanguageStrip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
		this.LanguageStrip.Items.Clear();
		// With no default title, the strip stays empty and no language menus are built.
		if (!this.ContainsParam("TITLE"))
		{
			return;
		}
		this.AddLanguage(DefaultLanguage, "Default");
		for (int lang = 0; lang < Languages.Count; lang++)
		{
			// Two-digit suffixes: language 3 is found as "TITLE_03" and gets the button "LANG_03".
			if (this.ContainsParam(string.Format("TITLE_{0:D2}", lang)))
			{
				this.AddLanguage(string.Format("{0}_{1:D2}", DefaultLanguage, lang), Languages.Name(lang));
			}
		}
		ToolStripDropDownItem[] editors = {
			this.CategoryStrip.Items["Add/Delete Languages"] as ToolStripDropDownItem,
			this.ToolsMenuItem.DropDownItems["Add/Delete Languages"] as ToolStripDropDownItem };
		foreach (ToolStripDropDownItem editor in editors)
		{
			for (int lang = 0; editor != null && lang < Languages.Count; lang++)
			{
				// Language 21 is offered only when AppUtilities.HasPrimaryFlag is true.
				if (lang == 21 && !AppUtilities.HasPrimaryFlag())
					continue;
				ToolStripMenuItem mi = CgiMain.CreateMenuItem(string.Format("TITLE_{0:D2}", lang), Languages.Name(lang));
				// These menu items are named by the title key, which is what LanguageToggleHandler
				// reads and strips.
				mi.Checked = this.ContainsParam(mi.Name);
				mi.Click += new EventHandler(this.LanguageToggleHandler);
				editor.DropDownItems.Add(mi);
			}
		}
	}

	private void AddLanguage(string name, string text)
	{
		ToolStripButton button = CgiMain.CreateRadioButton(name, text);
		button.Click += new EventHandler(this.RadioClearHandler);
		button.CheckedChanged += new EventHandler(this.LanguageChangeHandler);
		this.LanguageStrip.Items.Add(button);
		foreach (string group in new[] { "Title Text", "Save Data Text" })
		{
			ToolStripMenuItem owner = this.ToolsMenuItem.DropDownItems[group] as ToolStripMenuItem;
			// A group missing from the Tools menu is skipped, while the strip button is still
			// added.
			if (owner == null)
				continue;
			ToolStripMenuItem mi = CgiMain.CreateMenuItem(name, text);
			mi.Click += new EventHandler(this.MenuChangeHandler);
			owner.DropDownItems.Add(mi);
		}
	}

	private void LanguageChangeHandler(object sender, EventArgs e)
	{
		ToolStripButton tsb = (ToolStripButton)sender;
		// CheckedChanged fires on unchecking too; only the newly checked button opens its page.
		if (tsb.Checked)
			this.ShowTextPage(tsb.Name);
	}

	/// <summary>Adds or removes a language's title (and its save-data text where the file has one).</summary>
	private void LanguageToggleHandler(object sender, EventArgs e)
	{
		ToolStripMenuItem mi = (ToolStripMenuItem)sender;
		// "TITLE_05".Substring(5) is "_05", which gives "IMPORT_SAVEDATA_INFO_05".
		string saveKey = "IMPORT_SAVEDATA_INFO" + mi.Name.Substring(5);
		if (this.ContainsParam(mi.Name))
		{
			this.RemoveItem(mi.Name);
			this.RemoveItem(saveKey);
		}
		else
		{
			this.AddItemWithoutValue(mi.Name, this.GetCategoryCode());
			// The save-data entry is added only when the file has a default save-data text.
			if (this.ContainsParam("IMPORT_SAVEDATA_INFO"))
				this.AddItemWithoutValue(saveKey, this.GetCategoryCode());
		}
		this.RebuildMenus();
	}
}
