/*
 * A WinForms user control that keeps the parameters of a parameter file as rows of a sorted
 * ListView, one row per key, and builds a category strip, a language strip and a Tools menu from
 * the category code those parameters yield. Values live as text in the Value column and are read
 * and written through GetValue, SetValue, AddOrUpdateItem and RemoveItem, each change raising
 * Changed. Controls named with prefixes such as BIT:, NBIT:, BITS:, EXIST:, EXIST+BIT:,
 * EXIST+BITS: and CAT: are decoded by ReadParamInt and ReadParamString for display and by
 * CheckBtnChangeHandler and TextChangedHandler for write-back, so both sides must agree on the
 * same name layout. suppressEvents mutes the handlers while fields are filled by code, and
 * selectionEnabled stops SelectCategoryItem from re-entering through the CheckedChanged events it
 * causes. DropPanel.Tag holds the current page name, which handlers pass back to ShowParamPage
 * after a change.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

public partial class SfoMainView : UserControl
{
	//  data formats of a parameter
	private const ushort FORMAT_UTF8 = 0x0204;
	/// <summary>
	/// Both constants are compared with values from CgiMain.KeyToFormat and CgiMain.StringToFormat;
	/// INT32 values are kept as decimal text, UTF8 values as plain strings.
	/// </summary>
	private const ushort FORMAT_INT32 = 0x0404;

	/// <summary>
	/// These four fields stay null until BindDropTargets runs, and RebuildMenus, SelectCategoryItem
	/// and the handlers dereference them, so it must be called before LoadParams.
	/// </summary>
	protected Panel DropPanel;
	protected ToolStripMenuItem ToolsMenuItem;
	protected ToolStrip CategoryStrip;
	protected ToolStrip LanguageStrip;
	/// <summary>
	/// A public delegate field, not an event; RaiseChanged invokes it after each edit to the
	/// parameter list.
	/// </summary>
	public EventHandler Changed;
	/// <summary>
	/// Invoked by OnFileDropped with the original DragEventArgs of every drop on a bound control.
	/// </summary>
	public DragEventHandler FileDropped;
	private ListView lview;
	private ColumnHeader h_key;
	private ColumnHeader h_desp;
	private ColumnHeader h_form;
	private ColumnHeader h_len;
	private ColumnHeader h_val;
	private Panel panel;
	private ContextMenuStrip cmenu;
	private ToolStripMenuItem mitem_add;
	private ToolStripMenuItem mitem_edit;
	private ToolStripMenuItem mitem_del;
	private System.ComponentModel.IContainer components;
	private ToolTip tip;
	/// <summary>
	/// Re-entrancy guard for SelectCategoryItem: checking a button there fires its handlers, which
	/// call SelectCategoryItem again and return at once while this is false.
	/// </summary>
	protected bool selectionEnabled = true;
	/// <summary>
	/// Set by SetTextField while it writes a text box, so TextChangedHandler and the other handlers
	/// skip writing that value back.
	/// </summary>
	protected bool suppressEvents = false;
	/// <summary>
	/// True only during the PerformClick in MenuShiftHandler when moving up; RadioTitleHandler
	/// reads it to start at the last language instead of the first.
	/// </summary>
	protected bool reverseNavigation = false;

	public SfoMainView()
	{
		InitializeComponent();
	}
	protected override void Dispose(bool disposing)
	{
		if ( disposing && this.components != null )
			this.components.Dispose();
		base.Dispose(disposing);
	}
	/// <summary>
	/// Builds the five-column details list, sorted ascending by key text; double-click or Enter on
	/// a row opens the edit prompt, and the context menu offers add, edit and delete.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.lview = new System.Windows.Forms.ListView();
		this.h_key = new ColumnHeader();
		this.h_desp = new ColumnHeader();
		this.h_form = new ColumnHeader();
		this.h_len = new ColumnHeader();
		this.h_val = new ColumnHeader();
		this.cmenu = new ContextMenuStrip(components);
		this.mitem_add = new ToolStripMenuItem();
		this.mitem_edit = new ToolStripMenuItem();
		this.mitem_del = new ToolStripMenuItem();
		this.panel = new System.Windows.Forms.Panel();
		this.tip = new ToolTip(components);
		this.cmenu.SuspendLayout();
		this.panel.SuspendLayout();
		this.SuspendLayout();
		ColumnHeader[] colheads = new ColumnHeader[]{
			this.h_key,this.h_desp,this.h_form,this.h_len,this.h_val};
		ToolStripItem[] csmenu = new ToolStripItem[]{
			this.mitem_add,this.mitem_edit,this.mitem_del};
		//
        // lview
        //
        this.lview.Columns.AddRange(colheads);
		this.lview.Dock = DockStyle.Fill;
		this.lview.HideSelection = false;
        this.lview.Location = new System.Drawing.Point(0, 0);
		this.lview.MultiSelect = false;
		this.lview.Name = "lview";
		this.lview.Size = new System.Drawing.Size(533, 252);
		this.lview.Sorting = SortOrder.Ascending;
		this.lview.TabIndex = 0;
		this.lview.UseCompatibleStateImageBehavior = false;
        this.lview.View = System.Windows.Forms.View.Details;
		this.lview.ItemActivate += new EventHandler(this.lview_ItemActivated);
		this.lview.ContextMenuStrip = this.cmenu;
		//
		// h_key
		//
		this.h_key.Text = "Key";
		this.h_key.Width = 180;
		//
		// h_desp
		//
		this.h_desp.Text = "Description";
		this.h_desp.Width = 240;
		//
		// h_form
		//
		this.h_form.Text = "Format";
		//
		// h_len
		//
		this.h_len.Text = "Len";
		this.h_len.TextAlign = HorizontalAlignment.Right;
		this.h_len.Width = 50;
		//
		// h_val
		//
		this.h_val.Text = "Value";
		this.h_val.Width = 180;
		//
		// cmenu
		//
		this.cmenu.Items.AddRange(csmenu);
		this.cmenu.Name = "cmenuStrip";
		this.cmenu.ShowImageMargin = false;
		this.cmenu.Size = new System.Drawing.Size(115, 70);
		//
		// mitem_add
		//
		this.mitem_add.Name = "mitemAdd";
		this.mitem_add.Size = new System.Drawing.Size(114, 22);
		this.mitem_add.Text = "Add Param";
		this.mitem_add.Click += new EventHandler(this.csmenu_add);
		//
		// mitem_edit
		//
		this.mitem_edit.Name = "mitemEdit";
		this.mitem_edit.Size = new System.Drawing.Size(114, 22);
		this.mitem_edit.Text = "Edit Param";
		this.mitem_edit.Click += new EventHandler(this.csmenu_edit);
		//
		// mitem_del
		//
		this.mitem_del.Name = "mitemDel";
		this.mitem_del.Size = new System.Drawing.Size(114, 22);
		this.mitem_del.Text = "Delete Param";
		this.mitem_del.Click += new EventHandler(this.csmenu_del);
		//
		// panel
		//
		this.panel.Anchor =
			((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) |
			AnchorStyles.Left) | AnchorStyles.Right));
		this.panel.Controls.Add(lview);
		this.panel.Location = new System.Drawing.Point(3, 3);
		this.panel.Name = "panel";
		this.panel.Size = new System.Drawing.Size(533, 252);
		this.panel.TabIndex = 1;
		//
		// SfoMainView
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.panel);
		this.Name = "SfoMainView";
		this.Size = new System.Drawing.Size(539, 258);

		this.cmenu.ResumeLayout(false);
		this.panel.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	//  drop targets
    public void BindDropTargets(Panel panel,ToolStripMenuItem msi,
		ToolStrip sd,ToolStrip hl, MenuStrip ms)
    {
		// The five controls get the same two handlers: DragEnter accepts the drag and DragDrop
		// forwards it to FileDropped. The menu strip is wired but not stored, and calling this
		// twice subscribes each handler twice.
		this.DropPanel = panel;
		this.ToolsMenuItem = msi;
		this.CategoryStrip = sd;
		this.LanguageStrip = hl;
		//
		//  drag&drop event
		//
		panel.AllowDrop = true;
		panel.DragEnter +=
			new DragEventHandler(this.DragEnterHandler);
		panel.DragDrop +=
			new DragEventHandler(this.DragDropHandler_SFO);
		//  toolstrip(param)
		sd.AllowDrop = true;
		sd.DragEnter +=
			new DragEventHandler(this.DragEnterHandler);
		sd.DragDrop +=
			new DragEventHandler(this.DragDropHandler_SFO);
		//  toolstrip(hlang)
		hl.AllowDrop = true;
		hl.DragEnter +=
			new DragEventHandler(this.DragEnterHandler);
		hl.DragDrop +=
			new DragEventHandler(this.DragDropHandler_SFO);
		//  menustrip(param)
		ms.AllowDrop = true;
		ms.DragEnter +=
			new DragEventHandler(this.DragEnterHandler);
		ms.DragDrop +=
			new DragEventHandler(this.DragDropHandler_SFO);
		//  listview
		lview.AllowDrop = true;
		lview.DragEnter +=
			new DragEventHandler(this.DragEnterHandler);
		lview.DragDrop +=
			new DragEventHandler(this.DragDropHandler_SFO);
	}
	//
	//  change notification
	//
	protected void RaiseChanged()
	{
		// With no subscriber the call is skipped, so edits made before anyone attaches go
		// unreported.
		if ( Changed != null )
			this.Changed(this, EventArgs.Empty);
	}
	//  load parameters of a category
	public void LoadParams(ushort format)
    {
		// Rebuilds the list from scratch for a category: each key from GetValidKeyList is added
		// with its format default, then overwritten with the table's value. The format is passed
		// as the category used to look up the maximum length.
		this.lview.Items.Clear();
		// Hashtable order is arbitrary, but it does not matter because AddOrUpdateItem sorts the
		// list after each insert.
		Hashtable data_list = CgiMain.GetValidKeyList(format);
		foreach ( string key in data_list.Keys ) {
			this.AddItemWithoutValue(key, format);
			this.SetValue(key, (string)data_list[key]);
		}
		this.RebuildMenus();
    }
	//  check a parameter file
	public void CheckSfo(string fname, bool alwaysShow)
    {
        MessageDialog diag = null;
		// The attribute value, the 64-entry limit and a zero final argument are passed to the
		// dialog unchanged. It shows when CheckFile returns non-zero or when alwaysShow is set.
		uint f_attr = 0x00060001;
		byte maxcnt = 0x40;
		int stat;
        //
		diag = new MessageDialog();
		stat = diag.CheckFile(fname, f_attr, maxcnt, 0);
		if ( stat != 0 || alwaysShow )
			diag.ShowDialog();
		// A dialog shown with ShowDialog is not disposed on close, so it is released here whether
		// or not it was shown.
		diag.Dispose();
    }
	//
	//
    public bool ValidateParams()
	{
		ListViewItem item = null;
		ushort eff_format;
		string t_val;
		StringBuilder err_key_list = null;
		StringBuilder warn_key_list = null;

		// Errors block saving (false is returned); warnings are only shown and the method still
		// returns true.
		err_key_list = new StringBuilder();
		warn_key_list = new StringBuilder();
		//
		//  Checking input value.
		//
		foreach ( ListViewItem item_l in this.lview.Items ) {
			item = item_l;
			// The format is read back from the Format column text rather than from the key, so it
			// must round-trip through CgiMain.FormatToString.
			eff_format = CgiMain.StringToFormat(item.SubItems[h_form.Index].Text);
			t_val = item.SubItems[h_val.Index].Text;
			// 4Byte - Integer checking
			if ( eff_format == FORMAT_INT32 ) {
				uint tmp = 0;
				// Integers must parse as an unsigned 32-bit value: "", "-1" or "4294967296" are
				// errors, and "0" or "4294967295" pass.
				if ( ! uint.TryParse(t_val, out tmp) ) {
					err_key_list.AppendFormat("{0}\r\n",
						CgiMain.KeyToDescription(item.Text));
				}
			}
            //  UTF-8 byte count checking
			if ( eff_format == FORMAT_UTF8 ) {
				UTF8Encoding cnt_char = new UTF8Encoding();
				char[] tchar = new char[]{ '*' };
				// The Len column may end with '*' when AddOrUpdateItem was given is_strsz, so it
				// is trimmed before conversion.
				int cnt_maxc = Convert.ToInt32(
					item.SubItems[h_len.Index].Text.TrimEnd(tchar));
				char[] trimchar = { (char)0x00 };
				// Line breaks count as one byte each and trailing NUL characters are ignored
				// before the UTF-8 byte count is taken.
				t_val = t_val.Replace("\r\n", "\n").TrimEnd(trimchar);
				int chars = cnt_char.GetByteCount(t_val);
				// The test is >=, so reaching the limit exactly warns: with Len 4, "abcd" (4
				// bytes) warns and "abc" does not; "é" counts as 2 bytes.
				if ( chars >= cnt_maxc ) {
					string desc = CgiMain.KeyToDescription(item.Text, this.GetCategoryCode());
					warn_key_list.AppendFormat("{0}\r\n", desc);
				}
			}
		}
		// error
		if ( err_key_list.Length > 0 ) {
			// Errors are checked first and return early, so when both lists are filled only the
			// error box appears; the key list fills the resource string's {0}.
			MessageBox.Show(
				string.Format(NativeMethods.LoadResourceString(2147520557u), err_key_list.ToString()),
				AppUtilities.GetProductName(),
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
			return false;
		}
		//  warning
		if ( warn_key_list.Length > 0 ) {
			MessageBox.Show(
				string.Format(NativeMethods.LoadResourceString(1073778695u), warn_key_list.ToString()),
				AppUtilities.GetProductName(),
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning);
		}
		return true;
	}
	//
	//
	public void ShowCategoryHelp()
	{
		// 15001 is used when no button is checked or its number has no case below. Otherwise the
		// digits CgiMain.ExtractDigit pulls from the first checked button's name pick the topic;
		// for example 20 gives 15007 and 31, 32 or 33 give 15012.
		int recent_pl;
		ToolStripButton item = null;
		//
		recent_pl = 15001;
		//
		foreach ( object o in this.CategoryStrip.Items ) {
			item = o as ToolStripButton;
			if ( null != item && item.Checked )
				break;
			item = null;
		}
		// With no checked button, item is null and the default setting is kept.
		switch ( item == null ? -1 : CgiMain.ExtractDigit(item.Name) ) {
		case 0:
		case 1:
			recent_pl = 15002;
			break;
		case 10:
		case 11:
		case 13:
			recent_pl = 15005;
			break;
		case 14:
			recent_pl = 15006;
			break;
		case 15:
			recent_pl = 15010;
			break;
		case 16:
			recent_pl = 15016;
			break;
		case 17:
			recent_pl = 15017;
			break;
		case 20:
			recent_pl = 15007;
			break;
		case 21:
			recent_pl = 15015;
			break;
		case 22:
			recent_pl = 15008;
			break;
		case 25:
			recent_pl = 15014;
			break;
		case 26:
			recent_pl = 15009;
			break;
		case 27:
			recent_pl = 15011;
			break;
		case 31:
		case 32:
		case 33:
			recent_pl = 15012;
			break;
		case 34:
			recent_pl = 15013;
			break;
		}
		// The Title Text button built by RebuildMenus overrides whatever the number switch chose.
		if ( item != null && string.Equals(item.Name, "Title Text") )
			recent_pl = 15003;
		AppUtilities.ShowHelp(recent_pl);
	}
	//
	//  Validate as Key
	//
	protected bool ContainsParam(string key)
	{
		return ( this.FindItem(key) != null );
	}

	// get item from key
	protected ListViewItem FindItem(string key)
	{
		// Looks up by item Name, which AddOrUpdateItem sets to the key; an absent key yields null.
		return this.lview.Items[key];
	}
	//
	//
	protected string GetValue(string key)
	{
		ListViewItem item = null;
		item = this.FindItem(key);
		// null means the key is absent, which callers keep apart from "" for a present but empty
		// value.
		return item == null ? null :
			item.SubItems[this.h_val.Index].Text;
	}
	//
	//
	protected void SetValue(string key, string val)
	{
		ListViewItem item = null;
		// RaiseChanged runs before the lookup, so listeners are notified even when the key is
		// absent and nothing is written.
		this.RaiseChanged();
		item = this.FindItem(key);
		if ( item == null )
			return;
		item.SubItems[this.h_val.Index].Text = val;
	}
	//  category code from FORMAT/CATEGORY/APP_VER/IRO_TAG
	//
	protected ushort GetCategoryCode()
	{
		// Derives a numeric code from FORMAT, CATEGORY, APP_VER and IRO_TAG; 255 means
		// unrecognised. Callers test the high byte: 0x03xx covers 832–841 and 0x04xx covers
		// 1024–1154.
		string format;
		string category;
		string app_ver;
		string iro_tag;

		format = this.GetValue("FORMAT");
		category = this.GetValue("CATEGORY");
		app_ver = this.GetValue("APP_VER");
		iro_tag = this.GetValue("IRO_TAG");

		// Without CATEGORY no code can be formed, whatever the other keys hold.
		if ( category == null )
			return 255;

		bool ext_enabled = CgiMain.IsExtCategoryEnabled();
		bool opt_enabled = CgiMain.IsOptionalCategoryEnabled();

		// A present FORMAT selects the second table. For example FORMAT "obs" with CATEGORY "gd"
		// gives 1024, and with "gp" gives 1088.
		if ( format != null ) {
			// string.Compare is case-sensitive here, so "OBS" or any other FORMAT text gives 255.
			if ( 0 != string.Compare(format, "obs") )
				return 255;
			switch (category)
			{
			case "gd":
				return 1024;
			case "gp":
				return 1088;
			}
			// These extended and optional categories resolve only while the matching CgiMain
			// switch is on; otherwise they fall through to 255.
			if ( ext_enabled ) {
				switch (category)
				{
				case "gde":
					return 1025;
				case "gpe":
					return 1089;
				case "gdc":
					return 1026;
				case "gpc":
					return 1090;
				case "gdk":
					return 1027;
				case "gpk":
					return 1091;
				case "gdl":
					return 1028;
				case "gpl":
					return 1092;
				case "gdn":
					return 1029;
				case "gpn":
					return 1093;
				}
			}
			if ( opt_enabled ) {
				switch (category)
				{
				case "gdo":
					return 1030;
				case "gpo":
					return 1094;
				}
			}
			// An "ac" category needs IRO_TAG absent, "1" or "2"; any other tag, such as "3",
			// yields 255.
			if ( 0 == string.Compare(category, "ac") ) {
				if ( iro_tag == null )
					return 1152;
				if ( 0 == string.Compare(iro_tag, "1") )
					return 1153;
				if ( 0 == string.Compare(iro_tag, "2") )
					return 1154;
			}
			return 255;
		}

		// With no FORMAT key, the older table applies; "GD" gives 514 when APP_VER exists and 520
		// when it does not.
		switch (category)
		{
		case "DG":
			return 512;
		case "HG":
			return 516;
		case "GD":
			return app_ver == null ? (ushort)520 : (ushort)514;
		case "gd":
			return 832;
		case "gda":
			return 833;
		case "gp":
			return 834;
		case "ac":
			return 835;
		}
		if ( ext_enabled ) {
			switch (category)
			{
			case "gdc":
				return 838;
			case "gdd":
				return 839;
			case "gpc":
				return 840;
			case "gpd":
				return 841;
			}
		}
		return 255;
	}
	//
	//
	protected void AddOrUpdateItem(string key, ushort format, int len, string val, bool is_strsz)
	{
		// An existing row is updated in place, including its value, so re-adding a key overwrites
		// what it held.
		ListViewItem item = null;
		item = FindItem(key);
		if ( item == null ) {
			// One empty string per column makes sure every column index used below has a sub-item.
			string[] strs = new string[lview.Columns.Count];
			// length - equal to the column
			item = new ListViewItem(strs);
			// Text is what the list shows and sorts on; Name is what FindItem looks up.
			item.Text = key;   // key text
			item.Name = key;   // item key name
			this.lview.Items.Add(item);
		}
		//
		item.SubItems[this.h_desp.Index].Text = CgiMain.KeyToDescription(key);
		item.SubItems[this.h_form.Index].Text = CgiMain.FormatToString(format);
		// A '*' suffix on the length marks a string array; ValidateParams strips it before
		// parsing.
		string is_str_array = is_strsz ? "*" : "";
		item.SubItems[this.h_len.Index].Text =
			string.Concat(Convert.ToString(len), is_str_array);
		item.SubItems[this.h_val.Index].Text = val;

		// Sorting after every insert keeps rows in ascending key order for the display.
		lview.Sort();
		this.RaiseChanged();
	}
	//
	//
	protected void AddItemWithValue(string key, ushort category, string dflt_val)
	{
		string val = null;
		// default value by data format
		ushort data_format = CgiMain.KeyToFormat(key);
		// INT32 keys default to "0" and other keys to ""; a non-null dflt_val replaces the
		// default.
		string def_str = data_format == FORMAT_INT32 ? "0" : "";

		val = def_str;
		if ( dflt_val != null ) {
			val = dflt_val;
		}
		// The category only selects the maximum length; if the key already exists, its value is
		// reset to the default.
		this.AddOrUpdateItem(key, data_format, CgiMain.KeyToMaxLength(key, category), val , false);
	}
	//
	//
	protected void AddItemWithoutValue(string key, ushort category)
	{
		this.AddItemWithValue(key, category, null);
	}
	//
	//
	protected void RemoveItem(string key)
	{
		ListViewItem item = null;

		// A missing key is ignored and raises no Changed.
		item = this.FindItem(key);
		if ( item == null )
			return;
		//
		this.lview.Items.Remove(item);
		this.RaiseChanged();
	}
	//
	//
	protected void OnFlagChanged(bool edit_existing)
	{
		// Editing needs exactly one selected row; a null prompt result leaves the value unchanged.
		if ( edit_existing ) {
			if ( lview.SelectedItems.Count != 1 )
				return;
			string key = lview.SelectedItems[0].Text;
			string val = PromptText(key, this.GetValue(key));
			if ( val != null )
				this.SetValue(key, val);
		} else {
			// An empty or null key is ignored; a new key is added with its format default under
			// the current category code.
			string key = PromptText("Key", "");
			if ( key == null || key.Length == 0 )
				return;
			// Adding a key such as TITLE or CATEGORY can change the pages, so the menus are
			// rebuilt.
			this.AddItemWithoutValue(key, this.GetCategoryCode());
			this.RebuildMenus();
		}
		// Redisplays the page whose name is kept in DropPanel.Tag so the edit shows on screen.
		this.ShowParamPage((string)this.DropPanel.Tag);
	}
	//  Radio Related
	protected void SelectCategoryItem(string present)
	{
		ToolStripButton pitem = null;
		ToolStripMenuItem mitem = null;
		//
		//  prevent event handler
		//
		if ( ! this.selectionEnabled )
			return;
		// Checking buttons below fires RadioChangeHandler and Click paths that call back here; the
		// guard turns those nested calls into no-ops.
		this.selectionEnabled = false;

		// A name found in CategoryStrip is a basic page and unchecks every category button. Any
		// other name leaves checked the category buttons that CgiMain.IsException reports.
		bool excl = ( this.CategoryStrip.Items[present] != null );
		//
		//  clear check and set selected one
		//
		foreach ( Object o in CategoryStrip.Items ) {
			// Buttons are unchecked before the new one is checked, so the old page gets a
			// CheckedChanged with Checked false first.
			pitem = o as ToolStripButton;
			// exclusive basic
			if ( excl ) {
				if ( null != pitem )
					pitem.Checked = false;
				continue;
			}
			//
			// partial exclusive
			//
			if ( null != pitem && false == CgiMain.IsException(pitem.Name) )
				pitem.Checked = false;
		}
		//
		//  languages
		//
		foreach ( Object o in LanguageStrip.Items ) {
			// All language buttons are cleared in both cases, and the chosen one is re-checked
			// below if it is a language.
			pitem = o as ToolStripButton;
			if ( null != pitem )
				pitem.Checked = false;
		}
		//
		//  uncheck Paramater List
		//
		foreach ( Object o in ToolsMenuItem.DropDownItems) {
			// Every top menu item is unchecked; only items that IsException reports have their
			// sub-items cleared too.
			mitem = o as ToolStripMenuItem;
			if ( null == mitem )
				continue;
			//  normal
			mitem.Checked = false;

			// Separators and other non-menu items were already skipped above, so only real menu
			// items reach this test.
			if ( ! CgiMain.IsException(mitem.Name) )
				continue;
			// submenu
			foreach ( Object oi in mitem.DropDownItems) {
				ToolStripMenuItem si = null;
				si = oi as ToolStripMenuItem;
				if ( null == si )
					continue;
				si.Checked = false;
			}
		}
		//
		//  select the currently item
		//
		if ( excl ) {
			// normal
			((ToolStripButton)this.CategoryStrip.Items[present]).Checked = true;
			((ToolStripMenuItem)this.ToolsMenuItem.DropDownItems[present]).Checked = true;
		} else {
			// A language name checks the language button and the same-named sub-item under each
			// exception menu. A name in neither strip leaves everything unchecked. The basic-page
			// branch above casts a menu item of the same name, which AddCategoryItem and
			// RebuildMenus create in pairs.
			if ( null != this.LanguageStrip.Items[present] ) {
				((ToolStripButton)this.LanguageStrip.Items[present]).Checked = true;
				//
				foreach ( Object o in this.ToolsMenuItem.DropDownItems) {
					mitem = o as ToolStripMenuItem;
					if ( null == mitem )
						continue;
					if ( ! CgiMain.IsException(mitem.Name))
						continue;
					if ( null == mitem.DropDownItems[present] )
						continue;
					((ToolStripMenuItem)mitem.DropDownItems[present]).Checked = true;
				}
			}
		}
		//  initialized
		this.selectionEnabled = true;
	}
	//
	//  radio button and menu item of one profile page
	//
	private ToolStripButton AddCategoryItem(int profile, Keys shortcut)
	{
		// Creates a radio button and a menu item from the same CgiMain.GetProfile(profile) value,
		// so SelectCategoryItem can find and check them together by name.
		ToolStripButton item = null;
		ToolStripMenuItem mitem = null;

		// Click routes through SelectCategoryItem for exclusive checking; CheckedChanged shows or
		// hides the page.
		item = CgiMain.CreateRadioButton(CgiMain.GetProfile(profile), CgiMain.GetDescription(profile));
		item.Click += new EventHandler(this.RadioClearHandler);
		item.CheckedChanged += new EventHandler(this.RadioChangeHandler);
		this.CategoryStrip.Items.Add(item);
		// Line breaks in the description are turned into spaces for the menu text.
		mitem = CgiMain.CreateMenuItem(CgiMain.GetProfile(profile), CgiMain.GetDescription(profile).Replace("\n", " "));
		mitem.Click += new EventHandler(this.MenuClickHandler);
		this.ToolsMenuItem.DropDownItems.Add(mitem);
		// Keys.None leaves the item without a shortcut.
		mitem.ShortcutKeys = shortcut;
		return item;
	}
	//
	//  rebuild the category strip and the parameter menu
	//
	protected void RebuildMenus()
	{
		ToolStripButton item = null;
		ToolStripButton default_item = null;
		ToolStripMenuItem mitem = null;

		// The category code and the TITLE and IMPORT_SAVEDATA_INFO keys decide which pages exist,
		// so this must run again after any change to those keys.
		ushort fmt = this.GetCategoryCode();
		bool is_title = this.ContainsParam("TITLE");
		bool is_savedata = this.ContainsParam("IMPORT_SAVEDATA_INFO");

		// Layout is suspended while both strips are emptied and refilled, and resumed once at the
		// end.
		this.CategoryStrip.SuspendLayout();
		this.LanguageStrip.SuspendLayout();
		//
		this.CategoryStrip.Items.Clear();
		this.LanguageStrip.Items.Clear();

		foreach ( Object o in this.ToolsMenuItem.DropDownItems ) {
			mitem = o as ToolStripMenuItem;
			if ( null == mitem )
				continue;
			// The new items below reuse the same key combinations, such as Ctrl+Shift+C, so the
			// old items' shortcuts are cleared before they are removed.
			mitem.ShortcutKeys = Keys.None;
		}

		this.ToolsMenuItem.DropDownItems.Clear();
		//
		//  Moving Up/Down
		//
		mitem = CgiMain.CreateMenuItem("Move up","Move up");
		mitem.Click += new EventHandler(this.MenuShiftHandler);
		// ALT + UP
		mitem.ShortcutKeys = Keys.Up | Keys.Alt;
		this.ToolsMenuItem.DropDownItems.Add(mitem);
		mitem = CgiMain.CreateMenuItem("Move down", "Move down");
		mitem.Click += new EventHandler(this.MenuShiftHandler);
		// ALT + DOWN
		mitem.ShortcutKeys = Keys.Down | Keys.Alt;
		this.ToolsMenuItem.DropDownItems.Add(mitem);
		//  the separator
		this.ToolsMenuItem.DropDownItems.Add(new ToolStripSeparator());
		//
		bool fmt_dg        = ( fmt == 512 );
		bool fmt_gd_appver = ( fmt == 514 );
		bool fmt_hg        = ( fmt == 516 );
		bool fmt_gd        = ( fmt == 520 );
		bool is_app        = CgiMain.IsAppCategory(fmt);
		bool is_patch      = CgiMain.IsPatchCategory(fmt);
		bool is_addcont    = CgiMain.IsAddContCategory(fmt);
		bool is_ac         = ( fmt == 835 );
		bool is_game       = CgiMain.IsGameCategory(fmt);
		bool is_game_ext   = CgiMain.IsGameExtCategory(fmt);
		bool is_limited    = CgiMain.IsRestrictedCategory(fmt) || CgiMain.IsLimitedCategory(fmt);
		bool is_optional   = ( fmt == 1030 || fmt == 1094 );
		bool is_ac_base    = ( fmt == 1152 );
		bool is_ac_1       = ( fmt == 1153 );
		bool is_ac_2       = ( fmt == 1154 );
		//
		// Radio buttons
		//
		if ( fmt_dg || fmt_gd_appver || fmt_hg || fmt_gd ) {
			// Profile 0 becomes the default page for the four older codes.
			default_item = this.AddCategoryItem(0, Keys.C | Keys.Shift | Keys.Control);
		}
		if ( is_app || is_patch || is_ac || is_addcont || is_game || is_game_ext
			 || is_ac_base || is_ac_2 || is_ac_1 ) {
			// Profile 1 is the default for every other recognised category; when both conditions
			// hold, this later call becomes default_item.
			default_item = this.AddCategoryItem(1, Keys.C | Keys.Shift | Keys.Control);
		}
		//  title param
		if ( is_title ) {
			//  the separator
			this.CategoryStrip.Items.Add(new ToolStripSeparator());
			this.ToolsMenuItem.DropDownItems.Add(new ToolStripSeparator());

			// Title Text uses its own handlers, which step into the language strip; its menu item
			// gets no click handler here.
			item = CgiMain.CreateRadioButton("Title Text", "Title Text");
			item.Click += new EventHandler(this.RadioTitleHandler);
			item.CheckedChanged += new EventHandler(this.RadioTitleChangeHandler);
			this.CategoryStrip.Items.Add(item);

			mitem = CgiMain.CreateMenuItem("Title Text", "Title Text");
			this.ToolsMenuItem.DropDownItems.Add(mitem);

			this.CategoryStrip.Items.Add(new ToolStripSeparator());
			this.ToolsMenuItem.DropDownItems.Add(new ToolStripSeparator());
		}
		if ( fmt_gd_appver || fmt_hg ) {
			this.AddCategoryItem(2, Keys.None);
		}
		if ( is_app ) {
			this.AddCategoryItem(10, Keys.A | Keys.Shift | Keys.Control);
		}
		if ( is_patch ) {
			this.AddCategoryItem(11, Keys.A | Keys.Shift | Keys.Control);
		}
		// Restricted or limited game categories get page 28 only; optional ones (1030/1094) also
		// lose pages 25 and 26.
		if ( is_game || is_game_ext ) {
			if ( ! is_limited ) {
				this.AddCategoryItem(13, Keys.A | Keys.Shift | Keys.Control);
				this.AddCategoryItem(14, Keys.None);
				this.AddCategoryItem(15, Keys.None);
				this.AddCategoryItem(16, Keys.None);
				this.AddCategoryItem(17, Keys.None);
				this.AddCategoryItem(20, Keys.None);
				this.AddCategoryItem(21, Keys.None);
				this.AddCategoryItem(22, Keys.None);
			}
			if ( ! is_limited && ! is_optional ) {
				this.AddCategoryItem(25, Keys.None);
				this.AddCategoryItem(26, Keys.None);
			}
			if ( ! is_limited ) {
				this.AddCategoryItem(27, Keys.None);
			}
			// This is the one game page for limited categories, shown instead of 13–27.
			if ( is_limited ) {
				this.AddCategoryItem(28, Keys.None);
			}
		}
		if ( is_app || is_patch || is_addcont ) {
			this.AddCategoryItem(30, Keys.None);
		}
		if ( is_app || is_patch ) {
			this.AddCategoryItem(31, Keys.None);
		}
		if ( is_addcont ) {
			this.AddCategoryItem(32, Keys.None);
		}
		if ( is_game || is_game_ext ) {
			if ( ! is_limited ) {
				this.AddCategoryItem(33, Keys.None);
			}
		}
		if ( is_app || is_patch ) {
			// Save Data Installer
			if ( is_savedata ) {
				item = CgiMain.CreateRadioButton("Save Data Text", "Save Data Text");
				item.Click += new EventHandler(this.RadioTitleHandler);
				item.CheckedChanged += new EventHandler(this.RadioTitleChangeHandler);
				this.CategoryStrip.Items.Add(item);

				mitem = CgiMain.CreateMenuItem("Save Data Text", "Save Data Text");
				this.ToolsMenuItem.DropDownItems.Add(mitem);
			}
		}
		if ( is_ac_2 ) {
			this.AddCategoryItem(34, Keys.None);
		}
		if ( fmt_dg || fmt_gd_appver || fmt_hg || is_app || is_patch ) {
			this.AddCategoryItem(42, Keys.None);
		}
		// Page 43 depends on the extended-category switch as well as the app or patch category.
		if ( CgiMain.IsExtCategoryEnabled() ) {
			if ( is_app || is_patch ) {
				this.AddCategoryItem(43, Keys.None);
			}
		}
		//  languages
		if ( is_title ) {
			//  the separator
			this.CategoryStrip.Items.Add(new ToolStripSeparator());
			this.ToolsMenuItem.DropDownItems.Add(new ToolStripSeparator());
			// The same text serves as both arguments for the split button and the menu item.
			string buttontext = "Add/Delete Languages";
			ToolStripDropDownButton t_sdd = null;
			t_sdd = CgiMain.CreateSplitBtnMenu(buttontext, buttontext);
			ToolStripMenuItem t_smi = null;
			t_smi = CgiMain.CreateMenuItem(buttontext, buttontext);
			this.CategoryStrip.Items.Add(t_sdd);
			this.ToolsMenuItem.DropDownItems.Add(t_smi);
		}
		//
		this.RebuildLanguageStrip();
		//
		this.CategoryStrip.ResumeLayout();
		// If a default page was chosen, selecting it checks its button, whose CheckedChanged shows
		// the page; otherwise nothing is selected.
		this.LanguageStrip.ResumeLayout();
		//sync
		if ( default_item != null )
			this.SelectCategoryItem(default_item.Name);
	}
	//
	//
	protected void SetTextField(uint flag, string key, string text)
	{
		// Writes a text box on DropPanel without firing TextChangedHandler; only flags 0, 1, 2 and
		// 9 write, and a control with this name that is not a TextBox makes the cast throw.
		Control ctrl =null;
		TextBox txtbox = null;
		//
		this.suppressEvents = true;
		ctrl = this.DropPanel.Controls[key];
		//
		if ( flag <= 2 || flag == 9 ) {
			if ( ctrl != null ) {
				txtbox = (TextBox)ctrl;
				txtbox.Text = text;
			}
		}
		//
		this.suppressEvents = false;
	}
	//
	//
	protected int ReadParamInt(string key)
	{
		// Decodes a control name into a state: 1 or 0 for checked or unchecked, or the index for
		// CATEGORY and PARENTAL_LEVEL. -1 means it cannot be decided, usually because the
		// parameter is absent.
		string strval;

		// "BIT:nn:KEY" has two shift digits at 4–5 and the key from index 7; "BIT:05:ATTRIBUTE"
		// with ATTRIBUTE "32" gives 32 & (1<<5) != 0, so 1.
		if ( key.Length >= 4 && 0 == string.Compare("BIT:", key.Substring(0, 4)) ) {
			int shift = (int)Convert.ToUInt32(key.Substring(4, 2));
			strval = this.GetValue(key.Substring(7));
			if ( strval == null )
				return -1;
			return ((Convert.ToUInt32(strval) & (0x01U<<shift)) != 0) ? 1 : 0;
		} else if ( key.Length >= 5 && 0 == string.Compare("NBIT:", key.Substring(0, 5)) ) {
			// NBIT uses the same layout one character later and returns the inverse, so a set bit
			// shows as unchecked.
			int shift = (int)Convert.ToUInt32(key.Substring(5, 2));
			strval = this.GetValue(key.Substring(8));
			if ( strval == null )
				return -1;
			return ((Convert.ToUInt32(strval) & (0x01U<<shift)) != 0) ? 0 : 1;
		} else if ( key.Length >= 5 && 0 == string.Compare("BITS:", key.Substring(0, 5)) ) {
			// "BITS:ee:ss:pattern:KEY" gives end and start bits; the pattern has one character per
			// bit, most significant first, where '1' must be set, '0' clear and 'x' is ignored.
			int shift_e = (int)Convert.ToUInt32(key.Substring(5, 2));  // end   bit
			int shift_s = (int)Convert.ToUInt32(key.Substring(8, 2));  // start bit
			int numbits = shift_e - shift_s + 1;
			if ( numbits <= 1 )
				return -1;
			// A one-bit range returns -1, so single bits must use BIT: or NBIT:. For
			// "BITS:03:02:1x:K", numbits is 2, validbit 0b11 becomes 0b10 after the 'x', and bit
			// is 0b10.
			uint validbit = (uint)((1L<<numbits) - 1L); // inclusive
			uint bit = 0;
			for ( int i = 0; i < numbits; i++ ) {
				if ( key[11+i] == '1' )
					bit |= (0x01U<<(numbits-i-1));
				if ( key[11+i] == 'x' )
					validbit &= ~(0x01U<<(numbits-i-1));
			}
			// The key follows the pattern and one colon: 11 prefix characters, numbits pattern
			// characters, ':' , then the key at numbits+12 (index 14 in the example).
			strval = this.GetValue(key.Substring(numbits + 12));
			if ( strval == null )
				return -1;
			// In the example, K = 8 (binary 1000) gives 8 & (2<<2) == 2<<2, so the result is 1.
			return ((Convert.ToUInt32(strval) & (validbit<<shift_s)) == (bit<<shift_s)) ? 1 : 0;
		} else if ( key.Length >= 6 && 0 == string.Compare("EXIST:", key.Substring(0, 6)) ) {
			// EXIST and NEXIST report only whether the key is present, not its value.
			strval = this.GetValue(key.Substring(6));
			return ( strval != null ) ? 1 : 0;
		} else if ( key.Length >= 7 && 0 == string.Compare("NEXIST:", key.Substring(0, 7)) ) {
			strval = this.GetValue(key.Substring(7));
			return ( strval != null) ? 0 : 1;
		} else if ( key.Length >= 10 && 0 == string.Compare("EXIST+BIT:", key.Substring(0, 10)) ) {
			int shift = (int)Convert.ToUInt32(key.Substring(10, 2));
			strval = this.GetValue(key.Substring(13));
			// Unlike BIT:, an absent key counts as unchecked (0) rather than undecided.
			if ( strval == null )
				return 0;
			return ((Convert.ToUInt32(strval) & (0x01U<<shift)) != 0) ? 1 : 0;
		} else if ( key.Length >= 11 && 0 == string.Compare("EXIST+BITS:", key.Substring(0, 11)) ) {
			// Same layout as BITS: shifted by six characters, so the pattern starts at 17 and the
			// key at numbits+18.
			int shift_e = (int)Convert.ToUInt32(key.Substring(11, 2));  // end   bit
			int shift_s = (int)Convert.ToUInt32(key.Substring(14, 2));  // start bit
			int numbits = shift_e - shift_s + 1;
			if ( numbits <= 1 )
				return -1;
			uint validbit = (uint)((1L<<numbits) - 1L);
			uint bit = 0;
			for ( int i = 0; i < numbits; i++ ) {
				if ( key[17+i] == '1' )
					bit |= (0x01U<<(numbits-i-1));
				if ( key[17+i] == 'x' )
					validbit &= ~(0x01U<<(numbits-i-1));
			}
			strval = this.GetValue(key.Substring(numbits + 18));
			// An absent key matches only an all-zero pattern; 'x' characters count as zero here.
			if ( strval == null )
				return ( bit == 0 ) ? 1 : 0;
			return ((Convert.ToUInt32(strval) & (validbit<<shift_s))
				== (bit<<shift_s)) ? 1 : 0;
		} else if ( 0 == string.Compare("CATEGORY", key) ) {
			// The combo index is derived from the computed category code, not from the CATEGORY
			// text.
			return CgiMain.FormatCatToIndex(this.GetCategoryCode());
		} else if ( 0 == string.Compare("PARENTAL_LEVEL", key) ) {
			strval = this.GetValue(key);
			if ( strval == null )
				return -1;
			// Values outside 0–11 give -1; text that is not an unsigned number makes
			// Convert.ToUInt32 throw.
			int pl = (int)Convert.ToUInt32(strval);
			if ( pl >= 0 && pl <= 11 )
				return pl;
			return -1;
		}
		return -1;
	}
	//  for param text
	protected unsafe string ReadParamString(string key, bool* orig_exist)
	{
		// The result for CAT:A,B,C with A absent, B "x" and C "y" is "\r\nx\r\ny", and orig_exist
		// is true.
		string[] keys = null;
		StringBuilder result = null;
		*orig_exist = false;

		// "CAT:" keys name several parameters separated by commas. Their present values are joined
		// with CRLF, each on the line of its key, as TextChangedHandler writes them back; missing
		// ones after the last present one leave no line. orig_exist is set when at least one of
		// them exists.
		if ( 0 == string.Compare("CAT:", key.Substring(0, 4)) ) {
			keys = key.Substring(4).Split(',');
			result = new StringBuilder();
			int lines = 0;
			for ( int i = 0; i < keys.Length; i++ ) {
				if ( this.ContainsParam(keys[i]) ) {
					for ( ; lines < i; lines++ )
						result.Append("\r\n");
					result.Append(this.GetValue(keys[i]));
					*orig_exist = true;
				}
			}
			return result.ToString();
		}
		// A plain key returns its value, or null with orig_exist left false when it is absent.
		if ( this.ContainsParam(key) ) {
			*orig_exist = true;
			return this.GetValue(key);
		} else {
			return null;
		}
	}
	//
	//  drop notification
	//
	protected void OnFileDropped(DragEventArgs e)
	{
		if ( FileDropped != null )
			this.FileDropped(this, e);
	}
	//
	//  Event Handler
	//
	private void DragEnterHandler(object sender, DragEventArgs e)
	{
		// Any drag is accepted as a move, whatever data it carries; the receiver of FileDropped
		// decides what to do with it.
		e.Effect = DragDropEffects.Move;
	}
	private void DragDropHandler_SFO(object sender, DragEventArgs e)
	{
		// Drops on the panel, both strips, the menu strip and the list all arrive here and go to
		// the same FileDropped delegate.
		this.OnFileDropped(e);
	}
	private void KeyDownHandler(object sender, KeyPressEventArgs e)
	{
		// Ctrl+A reaches KeyPress as character 0x01; marking it handled stops the text box from
		// processing it further.
		if ( e.KeyChar == (char)0x01 ) {	// CTRL+A
			((TextBox)sender).SelectAll();
			e.Handled = true;
		}
	}
	//  ***************************
	//  DIALOG / POPUP
	//  ***************************
	//  popup window event - add
	private void csmenu_add(object sender, EventArgs e)
	{
		// The context menu add prompts for a new key rather than editing the selection.
		this.OnFlagChanged(false);
	}
	//  popup window event - change
	private void csmenu_edit(object sender, EventArgs e)
	{
		this.OnFlagChanged(true);
	}
	//
	private void lview_ItemActivated(object sender, EventArgs e)
	{
		// Activating a row edits it through the same path as the Edit menu item.
		this.OnFlagChanged(true);
	}
	//
	private void csmenu_del(object sender, EventArgs e)
	{
		// Exactly one row must be selected; removing a key can change the category code or the
		// title and save-data pages, so the menus are rebuilt.
		if ( lview.SelectedItems.Count != 1 )
			return;
		this.RemoveItem(lview.SelectedItems[0].Text);
		this.RebuildMenus();
	}
	//  ***************************
	//  RADIO BUTTON
	//  ***************************
	//  Common
	private void RadioClearHandler(object sender, EventArgs e)
	{
		// Routes the click through SelectCategoryItem so the strips and the menu stay in step.
		this.SelectCategoryItem(((ToolStripButton)sender).Name);
	}
	private void RadioChangeHandler(object sender, EventArgs e)
	{
		ToolStripButton tsb = null;

		tsb = (ToolStripButton)sender;

		// Fires on both check and uncheck; an unchecked button passes null, which happens for the
		// old page before the new one is checked.
		this.ShowParamPage((tsb.Checked) ? tsb.Name : null);
	}
	//  Title configuration
	private void RadioTitleHandler(object sender, EventArgs e)
	{
		// Selects the text page, then a language: the first one, or the last when the user moved
		// up from the page below.
		this.SelectCategoryItem(((ToolStripButton)sender).Name);
		if ( this.LanguageStrip.Items.Count > 0 ) {
			int tsb_idx;
			if ( this.reverseNavigation ) {
				tsb_idx = this.LanguageStrip.Items.Count - 1;
			} else {
				tsb_idx = 0;
			}
			int index = tsb_idx;
			// The second call goes through the language branch of SelectCategoryItem, which keeps
			// exception category buttons checked and clears the rest.
			this.SelectCategoryItem(this.LanguageStrip.Items[index].Name);
		}
	}
	//
	private void RadioTitleChangeHandler(object sender, EventArgs e)
	{
		ToolStripButton tsb = null;

		tsb = (ToolStripButton)sender;
		// Text pages go to ShowTextPage instead of ShowParamPage, with null when unchecked.
		this.ShowTextPage( (tsb.Checked) ? tsb.Name : null);
	}
	//  Up/Down Shifting
	private void MenuShiftHandler(object sender, EventArgs e)
	{
		int i;
		bool move_up;
		ToolStripButton tsb = null;
		ToolStripButton tsb_tmp = null;

		// First tries to step within the language strip from the checked language, skipping
		// non-buttons; at either end it does not wrap but falls through to stepping the category
		// strip.
		move_up = ( 0 == string.Compare(((ToolStripMenuItem)sender).Name, "Move up") );

		for ( i = 0; i < this.LanguageStrip.Items.Count; i++ ) {
			tsb_tmp = this.LanguageStrip.Items[i] as ToolStripButton;
			if ( null == tsb_tmp )
				continue;
			if ( ! tsb_tmp.Checked )
				continue;
			// The loop keeps moving past separators until a button or an end is found.
			while ( true ) {
				if ( move_up ) {
					i--;
				} else {
					i++;
				}
				// first or last language reached
				if ( i < 0 || i >= this.LanguageStrip.Items.Count )
					break;
				tsb_tmp = this.LanguageStrip.Items[i] as ToolStripButton;
				if ( tsb_tmp != null ) {
					tsb_tmp.PerformClick();
					return;
				}
			}
			break;
		}
		//
		for ( i = 0; i < this.CategoryStrip.Items.Count; i++ ) {
			// The category pass starts from the first checked button and wraps: in [A, separator,
			// B] with A checked, moving up goes -1, wraps to 2, and clicks B; moving down from B
			// goes 3, wraps to 0, and clicks A.
			tsb = this.CategoryStrip.Items[i] as ToolStripButton;
			if ( null == tsb )
				continue;
			if ( ! tsb.Checked )
				continue;
			while ( true ) {
				if ( move_up ) {
					i--;
				} else {
					i++;
				}
				if ( i < 0 ) // wrap to the last index
					i = this.CategoryStrip.Items.Count - 1;
				if ( i >= this.CategoryStrip.Items.Count) // wrap to the first index
					i = i - this.CategoryStrip.Items.Count;
				tsb = this.CategoryStrip.Items[i] as ToolStripButton;
				if ( tsb != null ) {
					// reverseNavigation is true only for the duration of the click, so
					// RadioTitleHandler can tell which end of the language strip to enter.
					this.reverseNavigation = move_up;
					tsb.PerformClick();
					this.reverseNavigation = false;
					return;
				}
			}
		}
	}
	//
	//  menu item clicked
	private void MenuClickHandler(object sender, EventArgs e)
	{
		// Menu clicks reuse the same selection path as the radio buttons.
		this.SelectCategoryItem(((ToolStripMenuItem)sender).Name);
	}
	//  local language changed
	private void MenuChangeHandler(object sender, EventArgs e)
	{
		ToolStripMenuItem si = null;
		ToolStripMenuItem mi = null;

		// A language sub-item selects its owning page first, since that exclusive selection clears
		// the languages, and then the language itself.
		si = (ToolStripMenuItem)sender;
		mi = si.OwnerItem as ToolStripMenuItem;

		if ( mi != null )
			this.SelectCategoryItem(mi.Name);
		this.SelectCategoryItem(si.Name);
	}
	//  TextBox
	private void TextChangedHandler(object sender, EventArgs e)
	{
		String key;
		string[] arr;
		string val;
		TextBox tb = null;
		//
		if ( this.suppressEvents ) {
			// Changes made by SetTextField set suppressEvents and are not written back.
			return;
		}

		tb = (TextBox)sender;
		key = tb.Name;
		//
		if ( 0 == string.Compare("CAT:", key.Substring(0, 4)) ) {
			// Each line of the box maps to the key at the same position in the CAT: list, matching
			// the layout ReadParamString produces.
			arr = key.Substring(4).Split(',');
			string[] arrval = tb.Text.Split(new char[]{'\n', (Char)arr.Length});
			// With CAT:A,B and text "x", A is added if missing and set to "x", and B is removed
			// because it has no line.
			for ( int i = 0; i < arr.Length; i++ ) {
				// KeyExist vs NoExist
				bool cond = ( i < arrval.Length );
				// An empty line stands for a missing key, as ReadParamString shows it.
				if ( cond && ! this.ContainsParam(arr[i]) && arrval[i].TrimEnd(new char[]{ '\r' }).Length > 0 )
					this.AddItemWithoutValue(arr[i], this.GetCategoryCode());
				// A key with no line is removed; a present key whose line is empty is kept and set
				// to "".
				if ( ! cond && this.ContainsParam(arr[i]) )
					this.RemoveItem(arr[i]);
				//  invoke update
				if ( cond )
					this.SetValue(arr[i], arrval[i].TrimEnd(new char[]{ '\r' }));
			}
			return;
		} else {
			// A plain key is only updated; SetValue does nothing to a key that is absent.
			val = tb.Text;
			this.SetValue(tb.Name, val);
			if ( 0 == string.Compare("CONTENT_ID", tb.Name) ) {
				// For codes in the 0x03xx or 0x04xx ranges, TITLE_ID follows CONTENT_ID:
				// characters 7–15 when it is longer than 16, the rest from index 7 when it is 8–16
				// long, and "" when shorter.
				if ( ((this.GetCategoryCode())&0xff00) == 0x0300 ||
					 ((this.GetCategoryCode())&0xff00) == 0x0400 ) {
					string val_id;
					// For a 10-character CONTENT_ID, TITLE_ID becomes its last 3 characters.
					if ( val.Length > 7 ) {
						val_id = ( val.Length > 16 ) ?
							val.Substring(7, 9) : val.Substring(7);
					} else {
						val_id = "";
					}
					val = val_id;
					this.SetValue("TITLE_ID", val);
					// SetTextField updates the TITLE_ID box with events muted, so this handler
					// does not run again for it.
					this.SetTextField(0, "TITLE_ID", val);
				}
			}
		}
	}
	//  Category - Preset
	private void Category_SelectedIndexChanged(object sender, EventArgs e)
	{
		ComboBox cb = null;

		// Programmatic changes to the combo, such as filling a page, are ignored.
		if ( this.suppressEvents )
			return;

		cb = (ComboBox)sender;

		if ( 0 == string.Compare("CATEGORY", cb.Name) ) {
			ushort oldfmt, newfmt;
			//
			oldfmt = this.GetCategoryCode();
			// Only a change of the computed category code counts; picking an index that maps to
			// the same code does nothing.
			newfmt = CgiMain.IndexToFormatCat(cb.SelectedIndex);
			//
			if ( oldfmt != newfmt ) {
				// The question defaults to No.
				if ( DialogResult.Yes !=
				     MessageBox.Show(
						this,
						string.Format(NativeMethods.LoadResourceString(536907784u), "Category"),
						AppUtilities.GetProductName(),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2) ) {
					// Declining restores the index of the current code.
					cb.SelectedIndex = CgiMain.FormatCatToIndex(oldfmt);
				} else {
					// Accepting replaces every parameter with the defaults of the new category and
					// rebuilds the menus.
					this.LoadParams(newfmt);
				}
			}
		} else if ( 0 == string.Compare("PARENTAL_LEVEL", cb.Name )) {
			// The parental level is stored as the combo index in decimal text.
			this.SetValue(cb.Name, Convert.ToString(cb.SelectedIndex));
		}
	}
	//  generic button
	private void CommonCheckedChanged(object sender, EventArgs e)
	{
		RadioButton rb = null;

		if ( this.suppressEvents )
			return;

		// Radio buttons and check boxes share one decoder keyed on the control name and its
		// checked state.
		rb = (RadioButton)sender;
		this.CheckBtnChangeHandler(rb.Name, rb.Checked);
	}
	//  checkbox - variable
	private void CheckBoxChanged(object sender, EventArgs e)
	{
		CheckBox cb = null;

		if ( this.suppressEvents )
			return;

		cb = (CheckBox)sender;
		this.CheckBtnChangeHandler(cb.Name, cb.Checked);
	}
	//
	//
	private void CheckBtnChangeHandler(string name, bool state)
	{
		// Applies a check or radio change to the parameter named in the control name, using the
		// same layouts as ReadParamInt, and then the follow-up edits some bits need.
		uint orig_param;
		string param;
		string value;
		// BIT: + 2digit + ':' + param
		if ( 0 == string.Compare("BIT:", name.Substring(0, 4)) ) {
			// BIT: sets or clears one bit of an existing parameter; an absent parameter is left
			// alone. "BIT:03:ATTRIBUTE" checked on 0 gives 8.
			int bit = (int)Convert.ToUInt32(name.Substring(4, 2));
			param = name.Substring(7);
			value = this.GetValue(param);
			if ( value == null )
				return;
			orig_param = Convert.ToUInt32(value);
			uint val_chged;
			if ( state ) {
				val_chged = orig_param | (0x01U<<bit);
			} else {
				val_chged = orig_param & ~(0x01U<<bit);
			}
			this.SetValue(param, val_chged.ToString());
			//
			if ( 0 == string.Compare("ATTRIBUTE", param) && ((1U<<bit) & 0x01000000U) != 0 ) {
				// Toggling ATTRIBUTE bit 24 either way clears bits 15–17 (mask 0x00038000) and
				// redraws the page.
				uint val_band =
					Convert.ToUInt32(this.GetValue("ATTRIBUTE"));
				val_band &= ~0x00038000U;
				this.SetValue("ATTRIBUTE", val_band.ToString());
				this.ShowParamPage((string)this.DropPanel.Tag);
			}
			// Unchecking ATTRIBUTE bit 23 also removes DMEM_FLAG and clears ATTRIBUTE bits 28 and
			// 30.
			if ( 0 == string.Compare("ATTRIBUTE", param) && ((1U<<bit) & 0x00800000U) != 0 ) {
				if ( ! state ) {
					this.RemoveItem("DMEM_FLAG");
					uint val_attr =
						Convert.ToUInt32(this.GetValue("ATTRIBUTE"));
					val_attr &= ~0x10000000U;
					val_attr &= ~0x40000000U;
					this.SetValue("ATTRIBUTE", val_attr.ToString());
					// An absent ATTRIBUTE2 reads as null, which Convert.ToUInt32 turns into 0; a
					// zero result removes the key, which then does nothing.
					uint val_attr2 =
						Convert.ToUInt32(this.GetValue("ATTRIBUTE2"));
					val_attr2 &= ~0x00000008U;
					val_attr2 &= ~0x00004000U;
					// A non-zero ATTRIBUTE2 is written back; a zero one is removed so the key
					// exists only while some bit is set.
					if ( val_attr2 != 0 ) {
						this.SetValue("ATTRIBUTE2", val_attr2.ToString());
					} else
						this.RemoveItem("ATTRIBUTE2");
				}
				this.ShowParamPage((string)this.DropPanel.Tag);
			}
			// Unchecking ATTRIBUTE bit 25 clears ATTRIBUTE2 bit 7, with the same removal rule for
			// a zero result.
			if ( 0 == string.Compare("ATTRIBUTE", param) && ((1U<<bit) & 0x02000000U) != 0 ) {
				if ( ! state ) {
					uint val_attr2 =
						Convert.ToUInt32(this.GetValue("ATTRIBUTE2"));
					val_attr2 &= ~0x00000080U;
					if ( val_attr2 != 0 ) {
						this.SetValue("ATTRIBUTE2", val_attr2.ToString());
					} else
						this.RemoveItem("ATTRIBUTE2");
				}
				this.ShowParamPage((string)this.DropPanel.Tag);
			}
		}
		// NBIT: + 2digit + ':' + param
		else if ( 0 == string.Compare("NBIT:", name.Substring(0, 5)) ) {
			// NBIT stores the inverse: an unchecked box sets the bit and a checked box clears it.
			int bit = (int)Convert.ToUInt32(name.Substring(5, 2));
			param = name.Substring(8);
			value = this.GetValue(param);
			if ( value == null )
				return;
			orig_param = Convert.ToUInt32(value);
			uint val_chged;
			if ( ! state ) {
				val_chged = orig_param | (0x01U<<bit);
			} else {
				val_chged = orig_param & ~(0x01U<<bit);
			}
			if ( 0 == string.Compare("REGION_DENY", param) ) {
				// For 0x03xx categories, REGION_DENY bits 10 and 11 copy bit 7: both set when bit
				// 7 is set, both cleared when it is not.
				if ( (this.GetCategoryCode()&0xFF00) == 0x0300 ) {
					uint bit_chnk = 0x00000C00U;
					if ( (val_chged & 0x80U) == 0x00U ) {
						val_chged &= ~bit_chnk;
					} else {
						val_chged |=  bit_chnk;
					}
				}
				// Then, if any of the low 12 bits is set, all bits above bit 11 are set; otherwise
				// the whole value becomes 0. For example 0x80 in a 0x03xx category gives 0xC80 and
				// then 0xFFFFFC80, stored as 4294966400.
				uint mask = 0x00000FFFU;
				if ( (val_chged & mask) == 0x00U) {
					val_chged &= mask;
				} else {
					val_chged |= ~mask;
				}
				this.SetValue(param, val_chged.ToString());
				this.ShowParamPage((string)this.DropPanel.Tag);
			} else {
				this.SetValue(param, val_chged.ToString());
			}
		}
		// BITS: + 2digit(end) + ':' + 2digit(start) + ':' + pattern + ':' + param
		else if ( 0 == string.Compare("BITS:", name.Substring(0, 5)) ) {
			// BITS: writes its pattern only when the control becomes checked; an unchecked radio
			// leaves the value alone.
			int bitmax = (int)Convert.ToUInt32(name.Substring(5, 2));
			int bitmin = (int)Convert.ToUInt32(name.Substring(8, 2));
			uint rslt;
			int numbits = bitmax - bitmin + 1;
			if ( numbits <= 1 )
				return;

			// "BITS:10:09:10:ATTRIBUTE" gives validbit 0b11 and bit 0b10, so bits 9–10 (mask
			// 0x600) are cleared and bit 10 is set.
			uint validbit = (uint)((1L<<numbits) - 1L); // inclusive
			uint bit = 0;
			for(int i = 0; i < numbits; i++)
			{
				if(name[11+i] == '1')
					bit |= (0x01U<<(numbits-i-1));
				if(name[11+i] == 'x')
					validbit &= ~(0x01U<<(numbits-i-1));
			}

			param = name.Substring(numbits + 12);
			value = this.GetValue(param);
			if ( value == null )
				return;
			orig_param = Convert.ToUInt32(value);
			rslt = orig_param;
			// Only the bits not marked 'x' are cleared before the pattern is ORed in.
			rslt &= ~(validbit<<bitmin);
			rslt |= bit<<bitmin;
			if ( state ) {
				// Choosing a DISP_LOCATION_1 value clears ATTRIBUTE bits 9–10; bits 28 and 30 are
				// also cleared when CgiMain.IsDispLoc1 rejects the new value. ATTRIBUTE is written
				// before the parameter itself.
				if ( 0 == string.Compare("DISP_LOCATION_1", param) ) {
					uint val_band =
						Convert.ToUInt32(this.GetValue("ATTRIBUTE"));
					val_band &= ~0x00000600U;
					if ( ! CgiMain.IsDispLoc1(rslt) ) {
						val_band &= ~0x10000000U;
						val_band &= ~0x40000000U;
					}
					this.SetValue("ATTRIBUTE", val_band.ToString());
					this.SetValue(param, rslt.ToString());
					this.ShowParamPage((string)this.DropPanel.Tag);
				} else
				if ( 0 == string.Compare("ATTRIBUTE", param) ) {
					// A pattern covering exactly bits 9–10 of ATTRIBUTE is checked against
					// DISP_LOCATION_1, which reads as 0 when absent.
					if ( validbit<<bitmin == 0x00000600U ) {
						uint disp_val;
						if ( this.ContainsParam("DISP_LOCATION_1") )
							disp_val =
								Convert.ToUInt32(this.GetValue("DISP_LOCATION_1"));
						else
							disp_val = 0x00U;

						bool is_disp = CgiMain.IsDispLoc1(disp_val);

						// Bits 28 and 30 are cleared only when CgiMain.IsBitSet held for the old
						// value and no longer holds for the new one.
						if ( CgiMain.IsBitSet(orig_param, is_disp)
						   && ! CgiMain.IsBitSet(rslt, is_disp) ) {
							rslt &= ~0x10000000U;
							rslt &= ~0x40000000U;
						}
						this.SetValue(param, rslt.ToString());
						this.ShowParamPage((string)this.DropPanel.Tag);
					} else if ( ((validbit<<bitmin) & 0x00004000U) != 0 ) {
						// When the pattern covers bit 14 and leaves it clear, ATTRIBUTE2 bits 4–5
						// are cleared and ATTRIBUTE2 is removed if it becomes 0.
						if ( (rslt & 0x00004000U) == 0x00000000U ) {
							uint val_attr2 =
								Convert.ToUInt32(this.GetValue("ATTRIBUTE2"));
							val_attr2 &= ~0x00000030U;
							if ( val_attr2 != 0 ) {
								this.SetValue("ATTRIBUTE2", val_attr2.ToString());
							} else
								this.RemoveItem("ATTRIBUTE2");
						}
						this.SetValue(param, rslt.ToString());
						this.ShowParamPage((string)this.DropPanel.Tag);
					} else
						this.SetValue(param, rslt.ToString());
				} else
					this.SetValue(param, rslt.ToString());
			}
		// EXIST: + param
		} else if ( 0 == string.Compare("EXIST:", name.Substring(0, 6)) ) {
			// EXIST: adds or removes the whole key; three keys get fixed starting values ("1",
			// "01.00" and "2"), and others get their format default.
			int start_idx = 6;
			if ( state ) {
				param = name.Substring(start_idx);
				if ( 0 == string.Compare(param, "REMOTE_PLAY_KEY_ASSIGN") ) {
					// defaulting
					uint temp_135 = 1;
					this.AddItemWithValue(param, this.GetCategoryCode(),
					temp_135.ToString());
				} else
				if ( 0 == string.Compare(param, "CONTENT_VER") ) {
					this.AddItemWithValue(param, this.GetCategoryCode(), "01.00");
				} else
				if ( 0 == string.Compare(param, "PT_PARAM") ) {
					uint temp_137 = 2;
					this.AddItemWithValue(param, this.GetCategoryCode(),
					temp_137.ToString());
				} else
				this.AddItemWithoutValue(param, this.GetCategoryCode());
			} else {
				this.RemoveItem(name.Substring(start_idx));
			}
			// The first install-directory flag also drives IMPORT_SAVEDATA_INFO and the numbered
			// save-data keys.
			if ( 0 == string.Compare(name.Substring(start_idx), "INSTALL_DIR_SAVEDATA_ADD_1") ) {
				// synchronizer
				string tmp_key;
				tmp_key = "IMPORT_SAVEDATA_INFO";
				if ( state ) {
					this.AddItemWithoutValue(tmp_key, this.GetCategoryCode());
				} else {
					this.RemoveItem(tmp_key);
				}
				// SAVEDATA INSTALL REFERENCE ASSIGNER
				for ( int i = 0; i < CgiMain.SaveDataInfoCount(); i++ ) {
					// Slots CgiMain does not list are skipped, as is slot 21 without the primary
					// flag; keys use two digits, so slot 5 is IMPORT_SAVEDATA_INFO_05.
					if ( ! CgiMain.IsSaveDataInfoSlot(i) )
						continue;
					if ( i == 21 && ! AppUtilities.HasPrimaryFlag() )
						continue;
					tmp_key = string.Format("IMPORT_SAVEDATA_INFO_{0}", i.ToString("D2"));
					if ( state ) {
						// Check for existence
						string tmp_con = string.Format("TITLE_{0}", i.ToString("D2"));
						// A numbered key is added only when the matching TITLE_nn exists, but
						// unchecking removes every numbered key regardless of TITLE.
						if ( this.GetValue(tmp_con) == null )
							continue;
						this.AddItemWithoutValue(tmp_key, this.GetCategoryCode());
					} else {
						this.RemoveItem(tmp_key);
					}
				}
				// Unchecking also removes INSTALL_DIR_SAVEDATA_ADD_1 to _7.
				for ( int i = 1; i <= 7; i++ ) {
					tmp_key = string.Format("INSTALL_DIR_SAVEDATA_ADD_{0}", i.ToString("D1"));
					if ( ! state ) {
						this.RemoveItem(tmp_key);
					}
				}
				//  update panel
				string page = (string)this.DropPanel.Tag;
				this.RebuildMenus();
				this.SelectCategoryItem(page);
			//
			} else
			if ( 0 == string.Compare(name.Substring(start_idx), "USER_DEFINED_PARAM_1") ) {
				// The first user-defined flag adds or removes all four USER_DEFINED_PARAM keys
				// together.
				string tmp_key;
				for ( int i = 1; i <= 4; i++ ) {
					tmp_key = string.Format("USER_DEFINED_PARAM_{0}", i.ToString("D1"));
					if ( state ) {
						this.AddItemWithoutValue(tmp_key, this.GetCategoryCode());
					} else {
						this.RemoveItem(tmp_key);
					}
				}
				string page = (string)this.DropPanel.Tag;
				this.RebuildMenus();
				this.SelectCategoryItem(page);
			} else
			if ( 0 == string.Compare(name.Substring(start_idx), "IRO_TAG_BMP_0") ) {
				// IRO_TAG_BMP_0 stands for the whole set of eight keys, IRO_TAG_BMP_0 to _7.
				string tmp_key;
				for ( int i = 0; i < 8; i++ ) {
					tmp_key = string.Format("IRO_TAG_BMP_{0}", i.ToString("D1"));
					if ( state ) {
						this.AddItemWithoutValue(tmp_key, this.GetCategoryCode());
					} else {
						this.RemoveItem(tmp_key);
					}
				}
				string page = (string)this.DropPanel.Tag;
				this.RebuildMenus();
				this.SelectCategoryItem(page);
			} else this.ShowParamPage((string)this.DropPanel.Tag);
		// NEXIST: + param
		} else if ( 0 == string.Compare("NEXIST:", name.Substring(0, 7)) ) {
			int start_idx = 7; // bytes
			// NEXIST is the inverse: unchecking adds the key and checking removes it.
			if ( ! state ) {
				this.AddItemWithoutValue(name.Substring(start_idx), this.GetCategoryCode());
			} else {
				this.RemoveItem(name.Substring(start_idx));
			}
			this.ShowParamPage((string)this.DropPanel.Tag);
		// EXIST+BIT: + 2digit + ':' + param
		} else if ( 0 == string.Compare("EXIST+BIT:", name.Substring(0, 10)) ) {
			// "EXIST+BIT:nn:" is 13 characters, so the key starts there and the bit number sits at
			// 10–11.
			int start_idx = 13; // bytes
			param = name.Substring(start_idx);
			int bit_bgn = (int)Convert.ToUInt32(name.Substring(10, 2));
			// Checking creates the key when missing (INT32 defaults to "0") and then sets the bit.
			if ( state ) {
				if ( ! this.ContainsParam(param) ) {
					this.AddItemWithoutValue(param, this.GetCategoryCode());
				}
				//
				orig_param = Convert.ToUInt32(this.GetValue(param));
				//
				orig_param |= (0x01U<<bit_bgn);
				this.SetValue(param, orig_param.ToString());
			} else {
				value = this.GetValue(param);
				if ( value == null )
					return ;
				UInt32 val_chged = Convert.ToUInt32(value) & ~(0x01U<<bit_bgn);
				this.SetValue(param, val_chged.ToString());
				// When the last bit is cleared, the key is removed, so it exists only while some
				// bit is set; the SetValue before it still raises Changed.
				if ( val_chged == 0x00 )
					this.RemoveItem(param);
			}
		// EXIST+BITS: + 2digit(end) + ':' + 2digit(start) + ':' + pattern + ':' + param
		} else if ( 0 == string.Compare("EXIST+BITS:", name.Substring(0, 11)) ) {
			int bitmax = (int)Convert.ToUInt32( name.Substring(11, 2));
			int bitmin = (int)Convert.ToUInt32(name.Substring(14, 2));
			int numbits = bitmax - bitmin + 1;
			if ( numbits <= 1 )
				return;

			uint validbit = (uint)((1L<<numbits) - 1L); // inclusive
			uint bit = 0;
			uint rslt;
			for ( int i=0; i<numbits; i++ ) {
				if(name[17+i] == '1')
					bit |= (0x01U<<(numbits-i-1));
				if(name[17+i] == 'x')
					validbit &= ~(0x01U<<(numbits-i-1));
			}
			// The layout matches EXIST+BITS: in ReadParamInt: pattern at 17 and key at numbits+18.
			int start_idx = numbits + 18;
			param = name.Substring(start_idx);
			// Only a checked control creates a missing key; unchecking an absent key returns
			// below.
			if ( state && ! this.ContainsParam(param) )
				this.AddItemWithoutValue(param, this.GetCategoryCode());

			value = this.GetValue(param);
			if ( value == null )
				return ;
			orig_param = Convert.ToUInt32(value);
			rslt = orig_param;
			rslt &= ~(validbit<<bitmin);
			// Checking applies the pattern; unchecking clears the pattern bits, but the result is
			// written back only for DOWNLOAD_DATA_SIZE_1.
			if ( state ) {
				rslt |= bit<<bitmin;
				this.SetValue(param, rslt.ToString());
				if ( 0 == string.Compare("ATTRIBUTE2", param) ) {
					uint val_attr2 =
						Convert.ToUInt32(this.GetValue("ATTRIBUTE2"));
					// SELF_2MIB_PAGE_AMOUNT is kept only while ATTRIBUTE2 has bit 16 set and bit
					// 15 clear, and removed otherwise.
					if ( (val_attr2 & 0x00018000U) == 0x00010000U ) {
						if ( ! this.ContainsParam("SELF_2MIB_PAGE_AMOUNT") )
							this.AddItemWithoutValue("SELF_2MIB_PAGE_AMOUNT", this.GetCategoryCode());
					} else if ( this.ContainsParam("SELF_2MIB_PAGE_AMOUNT") ) {
						this.RemoveItem("SELF_2MIB_PAGE_AMOUNT");
					}
					this.ShowParamPage((string)this.DropPanel.Tag);
				}
			} else if ( 0 == string.Compare(param, "DOWNLOAD_DATA_SIZE_1") ) {
				// In both states, a zero result removes the key once this branch ends.
				this.SetValue(param, rslt.ToString());
			}
			//
			if ( rslt == 0 )
				this.RemoveItem(param);
		}
	}
}
