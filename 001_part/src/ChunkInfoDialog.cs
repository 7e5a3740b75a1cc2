/*
 * Edits a set of chunk records and a list of scenarios that the caller owns, reaching them through
 * pointers handed to the constructor. Changes are written through those pointers as soon as the
 * user makes them, not when OK is pressed. Every editing path follows the same pattern: it changes
 * the data, calls MarkDirty, re-sorts the chunk array with ChunkComparer when chunk IDs change,
 * and then rebuilds the affected views with the Setup and Show helpers. The chunk tree's top-level
 * nodes and the location combo are built together and share one index, stored as
 * ChunkInfo.GroupIndex. Scenario rows, the default-scenario index and the download-sequence rows
 * are kept aligned by position. On close, an OK result runs validation that can cancel the close.
 * Any other result asks for confirmation when something was changed.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

public unsafe partial class ChunkInfoDialog : Form {
	/// <summary>
	/// Set only by MarkDirty and never cleared after the constructor. FormClosing reads it to
	/// decide whether to ask before discarding, and IsModified exposes it.
	/// </summary>
	protected bool isDirty;

	/// <summary>
	/// Number of chunk IDs in play, so valid IDs run from 0 to _chunkCount - 1. It can exceed the
	/// number of used chunks; the difference is shown as "unused" by SetupChunkCount. The
	/// constructor raises it to at least the array length.
	/// </summary>
	private int _chunkCount;
	/// <summary>
	/// Pointer to the caller's array variable. Each access dereferences it again, so every method
	/// sees whatever array that variable holds at that moment, including after Array.Sort or
	/// AddChunk.
	/// </summary>
	private ChunkInfo[]* _chunkInfo;
	private uint _titleId;
	/// <summary>
	/// Language bitmap laid out most-significant bit first: language l lives in byte l / 8 under
	/// mask 1 &lt;&lt; (7 - l % 8). SetLangBit and IsLangBitSet read and write it that way.
	/// </summary>
	private ChunkBitmap* _supportLangData;
	/// <summary>
	/// Holds a menu Tag value for the default language, or 65535 when the default-language combo
	/// text is empty.
	/// </summary>
	private ushort* _defaultLang;
	/// <summary>
	/// Ordered list of ScenarioInfo. A scenario's position is also its row in lviewScenarioList and
	/// the value stored in *_defaultScenario, so any reordering must adjust the default index too.
	/// </summary>
	private ArrayList* _scenarioInfo;
	/// <summary>
	/// Written only when the scenario-type combo changes. FormClosing and
	/// cboxDefScenario_CheckedChanged use it as their loop bound instead of the list's Count.
	/// </summary>
	private int* _numScenarios;
	/// <summary>
	/// Position in *_scenarioInfo of the default scenario. Every reorder or delete of scenarios
	/// remaps it.
	/// </summary>
	private int* _defaultScenario;

	TabControl tabCtrl;
	TabPage tabChunk;
	TabPage tabScenario;

	Button buttonOK;
	Button buttonCancel;
	Button buttonUp;
	Button buttonDown;
	Button buttonDelete;
	Button buttonAdd;
	Button buttonMoveDown;
	Button buttonMoveUp;
	Button buttonListDown;
	Button buttonListUp;
	Button buttonChunkCount;
	Button buttonAddDelLangs;
	Button buttonAddDelNames;
	Button buttonEditName;

	Label labelNumSupportLangs;
	Label label1;
	Label label2;
	Label label3;
	Label label4;
	Label label5;
	Label label6;
	Label label7;
	Label label8;
	Label label9;
	Label label10;
	Label label11;
	Label label12;
	Label label13;
	Label label14;
	Label label15;
	Label labelChunkCount;

	GroupBox groupBox1;
	GroupBox groupBox2;
	GroupBox groupBox3;
	GroupBox gboxSetting;
	ComboBox comboDefLang;
	ComboBox comboChunkLocation;
	ComboBox comboScenarioTypes;
	ComboBox comboIniChunk;
	ContextMenuStrip cmenuLangs;
	ContextMenuStrip cmenuChunk;
	ContextMenuStrip comenuLoadSeq;
	ContextMenuStrip cmenuScenarioLangs;

	CheckBox cboxDefScenario;

	ColumnHeader columnHeader1;
	ColumnHeader columnHeader2;
	ColumnHeader columnHeader3;
	ColumnHeader columnHeader4;
	ListView lviewScenarioNames;
	ListView lviewScenarioList;
	ListView lviewLoadSeq;
	TreeView tviewChunkList;
	TextBox tboxChunkLabel;
	TextBox tboxChunkNo;
	TextBox tboxScenarioLabel;

	CheckedListBox checkedLBoxChunkLang;

	ToolStripMenuItem mitemAdd;
	ToolStripMenuItem mitemDelete;
	ToolStripSeparator toolStripSeparator1;
	ToolStripMenuItem mitemUp;
	ToolStripMenuItem mitemDown;
	ToolStripMenuItem mitemMoveUp;
	ToolStripMenuItem mitemMoveDown;

	SplitContainer splitContainer1;
	RadioButton radioIniChunkDiscDiffNum;
	RadioButton radioIniChunkDiscSameNum;
	RadioButton radioIniChunkDiscNoSet;
	ComboBox comboIniChunkDisc;
	/// <summary>
	/// Owns the context menus created with it in InitializeComponent, and is released in Dispose.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// The order of the setup calls matters. The location list creates the tree's group nodes
	/// before SetupChunkTreeList fills them, and the language menu must exist before
	/// SetupListOfSupportLangs copies its items.
	/// </summary>
	public unsafe ChunkInfoDialog(int chunkCount, ChunkInfo[]* chunkInfo, UInt32 titleId, ChunkBitmap* supportLangData,
		UInt16* defaultLang, ArrayList* scenarioInfo, int* numScenarios, int* defaultScenario) {
		this.isDirty = false;

		this._chunkCount = chunkCount;
		this._chunkInfo = chunkInfo;
		this._titleId = titleId;
		this._supportLangData = supportLangData;
		this._defaultLang = defaultLang;
		this._scenarioInfo = scenarioInfo;
		this._numScenarios = numScenarios;
		this._defaultScenario = defaultScenario;

		InitializeComponent();

		// Clears the tree and adds one top-level node per location entry. Chunks attach under
		// these nodes by GroupIndex, so this must run before SetupChunkTreeList.
		SetupChunkLocationList();
		SetupLangMenu();
		SetupScenarioLangMenu();
		// Enumerates cmenuLangs, so SetupLangMenu above must already have filled it.
		SetupListOfSupportLangs();
		SetupNumSupportLangs();

		comboDefLang.SelectedItem = new string(Module1.ᜊ((int)(*_defaultLang)));

		// An empty array gets chunk 0 in group 0 so that there is always a first chunk. The dialog
		// then opens already dirty, with " *" in its title.
		if ((*_chunkInfo).Length == 0) {
			MarkDirty();
			AddChunk(0, "New Chunk", 0, true);
		}

		// Keeps the count large enough for every array entry. For example, a caller count of 3
		// with an array of length 5 becomes 5.
		if (_chunkCount < (*_chunkInfo).Length) {
			_chunkCount = (*_chunkInfo).Length;
		}
		SetupChunkCount();

		comboChunkLocation.SelectedIndex = -1;
		// labelNumSupportLangs holds the count written by SetupNumSupportLangs. With zero
		// supported languages there is nothing to choose as a default, so the combo stays
		// disabled.
		if (0 != Convert.ToInt32(labelNumSupportLangs.Text))
		{
			comboDefLang.Enabled = true;
		}
		else
		{
			comboDefLang.Enabled = false;
		}
		// 65535 for the group means no node is selected after the rebuild.
		SetupChunkTreeList(65535, 65535);
		SetupScenarioInfo();

		AppUtilities.EnableHelpButton(this, new CancelEventHandler(ChunkInfoDialog_HelpButtonClicked));
	}

	public int GetChunkCount() {
		return _chunkCount;
	}

	public bool IsModified() {
		return isDirty;
	}

	/// <summary>
	/// The EndsWith check keeps repeated edits from stacking markers such as "Title * *".
	/// </summary>
	protected void MarkDirty() {
		isDirty = true;
		if (!Text.EndsWith("*")) {
			Text = Text + " *";
		}
	}

	/// <summary>
	/// Fills the location combo and the tree roots in the same order, so combo index and root-node
	/// index match. That shared index is what ChunkInfo.GroupIndex stores. Entry index is l * n +
	/// i, where n is Module1.ᜐ(_titleId); with n = 3, entry 4 is outer 1, inner 1.
	/// </summary>
	private unsafe void SetupChunkLocationList() {
		string s = null;

		// Wiping the tree here also drops every chunk node, so a SetupChunkTreeList call has to
		// follow.
		this.tviewChunkList.Nodes.Clear();
		comboChunkLocation.Items.Clear();
		int numLocations = Module1.ᜊ(_titleId);
		int numLangs = Module1.ᜐ(_titleId);
		for (int l = 0; l < numLocations; l++)
		{
			for (int i = 0; i < numLangs; i++)
			{
				// The text depends only on the inner index, or on nothing for these two title IDs,
				// so entries repeat for each outer pass.
				if (_titleId == 4128u || _titleId == 4096u)
				{
					s = new string(Module1.ᜇ());
				}
				else
				{
					s = new string(Module1.ᜀ(_titleId, i));
				}
				comboChunkLocation.Items.Add(s);
				tviewChunkList.Nodes.Add(s);
			}
		}
	}

	/// <summary>
	/// Adds one checkable item per index accepted by Module1.ᜉ. The item's Tag keeps the index,
	/// which later handlers read back with Convert.ToInt32. Item order here fixes the order of the
	/// supported-language lists.
	/// </summary>
	private unsafe void SetupLangMenu() {
		ToolStripMenuItem item = null;

		for (int l = 0; l < Module1.ᜄ(); l++)
		{
			if (!(Module1.ᜉ(l)))
			{
				continue;
			}

			item = new ToolStripMenuItem();
			item.Text = new string(Module1.ᜊ(l));
			item.Click += new EventHandler(langChangeMenu_Click);
			item.Tag = l;

			this.cmenuLangs.Items.Add(item);
		}
	}

	/// <summary>
	/// Same pattern as SetupLangMenu, for scenario-name languages. Index 21 is left out unless
	/// AppUtilities.HasPrimaryFlag() returns true.
	/// </summary>
	private unsafe void SetupScenarioLangMenu()
	{
		ToolStripMenuItem item = null;

		for (int l = 0; l < Module1.ᜆ(); l++)
		{
			if (!(Module1.ᜇ(l)) || (l == 21 && !(AppUtilities.HasPrimaryFlag())))
			{
				continue;
			}

			item = new ToolStripMenuItem();
			item.Text = new string(Module1.ᜈ(l));
			item.Click += new EventHandler(scenarioNameChangeMenu_Click);
			item.Tag = l;

			this.cmenuScenarioLangs.Items.Add(item);
		}
	}

	/// <summary>
	/// The three combo entries must stay in this order, because ScenarioTypeIndex returns 0, 1 or 2
	/// to mean these rows. Its -1 leaves the combo with no selection.
	/// </summary>
	private void SetupScenarioInfo()
	{
		String dlnum, dlmulti, umnum;
		dlnum = null; dlmulti = null; umnum = null;
		dlnum = String.Format("1 scenario, {0}", "Single Player");
		dlmulti = String.Format("2 scenarios, {0} and {1}", "Single Player", "Multiplayer");
		umnum = String.Format("2 scenarios, {0} and #2", "User-defined Scenario #1");

		comboScenarioTypes.Items.Add(dlnum);
		comboScenarioTypes.Items.Add(dlmulti);
		comboScenarioTypes.Items.Add(umnum);
		comboScenarioTypes.SelectedIndex = ScenarioTypeIndex();

		if (!Module1.ᜃ(Module1.ᜐ())) {
			radioIniChunkDiscDiffNum.Visible = false;
			comboIniChunkDisc.Visible = false;
		}

		SetupScenarioList();

		// Selecting the first row raises lviewScenarioList_SelectedIndexChanged, which fills the
		// per-scenario panels.
		if (lviewScenarioList.Items.Count > 0)
		{
			lviewScenarioList.Items[0].Selected = true;
		}
	}

	/// <summary>
	/// Rebuilds the default-language combo and the per-chunk checked list from the menu, keeping
	/// only languages whose bit is set. Both lists get identical text in menu order, so their
	/// indices correspond.
	/// </summary>
	private unsafe void SetupListOfSupportLangs() {
		ToolStripMenuItem item = null;

		comboDefLang.Items.Clear();
		checkedLBoxChunkLang.Items.Clear();

		System.Collections.IEnumerator mitem = cmenuLangs.Items.GetEnumerator();
		while (mitem.MoveNext())
		{
			item = (ToolStripMenuItem)mitem.Current;
			if (item == null)
			{
				break;
			}
			int lang = Convert.ToInt32(item.Tag);
			if (IsLangBitSet(_supportLangData, lang))
			{
				comboDefLang.Items.Add(item.Text);
				checkedLBoxChunkLang.Items.Add(item.Text);
			}
		}
	}

	/// <summary>
	/// Counts set bits over the whole menu range. The label text is the only store of this count,
	/// and other handlers parse it back with Convert.ToInt32.
	/// </summary>
	private unsafe void SetupNumSupportLangs() {
		int count = 0;

		for (int l = 0; l < Module1.ᜄ(); l++)
		{
			if (IsLangBitSet(_supportLangData, l))
			{
				count++;
			}
		}
		labelNumSupportLangs.Text = count.ToString();
	}

	/// <summary>
	/// For example, _chunkCount 10 with 7 used shows "10 (7/3)". When used is at or above the
	/// count, unused shows 0 rather than a negative number.
	/// </summary>
	private void SetupChunkCount() {
		int used = CountUsedChunks();
		int unused;
		if (_chunkCount > used)
		{
			unused = _chunkCount - used;
		}
		else
		{
			unused = 0;
		}
		labelChunkCount.Text = String.Format("{0} ({1}/{2})", _chunkCount, used, unused);
	}

	/// <summary>
	/// Rebuilds every group's child nodes from used array entries in array order, each Tag pointing
	/// at the array's ChunkInfo object itself. Edits made through node.Tag therefore change the
	/// caller's data. group 65535 clears the selection; index 65535 selects the group node itself.
	/// </summary>
	private unsafe void SetupChunkTreeList(int group, int index) {
		TreeNode node = null, selected;
		string name = null;

		int numGroups = tviewChunkList.GetNodeCount(false);
		for (int i = 0; i < numGroups; i++)
		{
			tviewChunkList.Nodes[i].Nodes.Clear();
		}

		for (int i = 0; i < (*_chunkInfo).Length; i++)
		{
			if ((*_chunkInfo)[i].IsUsed)
			{
				int n = (*_chunkInfo)[i].ChunkId;
				name = "#" + n.ToString() + " : " + (*_chunkInfo)[i].Label;
				node = new TreeNode();
				node.Text = name;
				// Each used entry's GroupIndex must be a valid root-node index, or the indexer
				// throws.
				tviewChunkList.Nodes[(*_chunkInfo)[i].GroupIndex].Nodes.Add(node);
				node.Tag = (*_chunkInfo)[i];
			}
		}

		tviewChunkList.ExpandAll();
		if (group == 65535)
		{
			tviewChunkList.SelectedNode = null;
		}
		else
		{
			if (index == 65535)
			{
				selected = tviewChunkList.Nodes[group];
			}
			else
			{
				selected = tviewChunkList.Nodes[group].Nodes[index];
			}
			tviewChunkList.SelectedNode = selected;
			tviewChunkList.Focus();
		}
	}

	/// <summary>
	/// Enables chunk editing controls only when a child node is selected. A group node allows Add
	/// but leaves the chunk fields off, and its Tag is null. Down stays available for any chunk,
	/// because MoveChunk can always try the next free ID. For example, a first child with ID 5 and
	/// free ID 2 can move up, but with the lowest free ID at 7 it cannot.
	/// </summary>
	private void SetupChunkTreeButton() {
		bool isChunk;
		bool canMoveUp = false;
		TreeNode node = tviewChunkList.SelectedNode;

		if (node == null)
		{
			buttonAdd.Enabled = false;
			mitemAdd.Enabled = false;
			isChunk = false;
		}
		else
		{
			buttonAdd.Enabled = true;
			mitemAdd.Enabled = true;
			isChunk = node.Parent != null;

			int firstUnused = FindUnusedChunkId(0);
			ChunkInfo chunk = (ChunkInfo)node.Tag;
			// Up is disabled only for the first node in its group when no free ID lies below the
			// chunk (-1: no free ID at all). A free lower ID lets the chunk move up into it.
			canMoveUp = !(node.PrevNode == null && (chunk == null || firstUnused < 0 || firstUnused >= chunk.ChunkId));
		}

		tboxChunkNo.Enabled = isChunk;
		tboxChunkLabel.Enabled = isChunk;
		comboChunkLocation.Enabled = isChunk;
		checkedLBoxChunkLang.Enabled = isChunk;
		buttonUp.Enabled = isChunk && canMoveUp;
		buttonDown.Enabled = isChunk;
		buttonDelete.Enabled = isChunk;
		mitemUp.Enabled = isChunk && canMoveUp;
		mitemDown.Enabled = isChunk;
		mitemDelete.Enabled = isChunk;
	}

	/// <summary>
	/// Setting these controls raises their change handlers. Those handlers return early because the
	/// selected node is then a group node or null, so clearing does not mark the dialog dirty.
	/// </summary>
	private void ClearChunkInfo() {
		tboxChunkNo.Clear();
		tboxChunkLabel.Clear();
		comboChunkLocation.SelectedIndex = -1;
		checkedLBoxChunkLang.ClearSelected();
		for (int i = 0; i < checkedLBoxChunkLang.Items.Count; i++)
		{
			checkedLBoxChunkLang.SetItemChecked(i, false);
		}
	}

	/// <summary>
	/// The load-sequence move controls are updated only while some rows are selected; otherwise
	/// they keep their previous state. Name editing is offered only for combo entry 2, the
	/// user-defined scenario pair.
	/// </summary>
	private unsafe void SetupScenarioButtons() {
		bool selected = lviewScenarioList.SelectedIndices.Count > 0;

		if (selected)
		{
			int index = lviewScenarioList.SelectedIndices[0];
			buttonListUp.Enabled = index != 0;
			buttonListDown.Enabled = index != lviewScenarioList.Items.Count - 1;
		}
		else
		{
			buttonListUp.Enabled = false;
			buttonListDown.Enabled = false;
		}

		gboxSetting.Enabled = selected;
		cboxDefScenario.Enabled = (*_scenarioInfo).Count > 1 && selected;

		if (selected && comboScenarioTypes.SelectedIndex == 2)
		{
			lviewScenarioNames.Enabled = true;
			buttonAddDelNames.Enabled = true;
			buttonEditName.Enabled = lviewScenarioNames.SelectedIndices.Count == 1;
		}
		else
		{
			lviewScenarioNames.Enabled = false;
			buttonAddDelNames.Enabled = false;
			buttonEditName.Enabled = false;
		}

		if (lviewLoadSeq.SelectedItems.Count > 0)
		{
			int first = lviewLoadSeq.SelectedIndices[0];
			int last = lviewLoadSeq.SelectedIndices[lviewLoadSeq.SelectedIndices.Count - 1];
			mitemMoveUp.Enabled = first != 0;
			mitemMoveDown.Enabled = last != lviewLoadSeq.Items.Count - 1;
			buttonMoveUp.Enabled = first != 0;
			buttonMoveDown.Enabled = last != lviewLoadSeq.Items.Count - 1;
		}
	}

	/// <summary>
	/// Always marks the dialog dirty, even when the selection did not change. An empty combo text
	/// stores 65535; otherwise the overload maps the text back to its menu Tag.
	/// </summary>
	private unsafe void SetDefLang() {
		string lang = null;

		MarkDirty();
		lang = comboDefLang.Text;
		if (0 == lang.Length)
		{
			*_defaultLang = 65535;
		}
		else
		{
			SetDefLang(_defaultLang, lang);
		}
	}

	/// <summary>
	/// Sets or clears language bit lang in chunk bitmaps. Chunk ID 0 is always changed. With all,
	/// every used chunk is changed. Otherwise a chunk is changed only when it already has
	/// checkLang, which is lang itself when clearing and the default language when adding. Example:
	/// adding 3 with default 1 sets bit 3 on chunk 0 and on every chunk holding bit 1.
	/// </summary>
	private unsafe void ApplyLangToChunks(int lang, bool clear, bool all) {
		bool found = false;
		int checkLang;
		if (clear)
		{
			checkLang = lang;
		}
		else
		{
			checkLang = *_defaultLang;
		}

		for (int i = 0; i < (*_chunkInfo).Length; i++)
		{
			if (!(*_chunkInfo)[i].IsUsed)
			{
				continue;
			}

			ChunkInfo chunk = (*_chunkInfo)[i];
			bool isFirst = chunk.ChunkId == 0;
			if (!all && !isFirst)
			{
				found = IsLangBitSet(chunk.Bitmap, checkLang);
			}
			if (all || isFirst || found)
			{
				SetLangBit(chunk.Bitmap, lang, clear);
			}
		}
	}

	private unsafe int CountUsedChunks() {
		int count = 0;
		for (int i = 0; i < (*_chunkInfo).Length; i++)
		{
			if ((*_chunkInfo)[i].IsUsed)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Returns the lowest ID from start up to _chunkCount - 1 that no used entry carries; unused
	/// entries do not block an ID. Example: used IDs 0, 1, 3 with count 5 give 2 for start 0, 4 for
	/// start 4, and -1 for start 5.
	/// </summary>
	private unsafe int FindUnusedChunkId(int start) {
		for (int id = start; id < _chunkCount; id++)
		{
			bool unused = true;
			for (int j = 0; j < (*_chunkInfo).Length; j++)
			{
				if ((*_chunkInfo)[j].IsUsed && (*_chunkInfo)[j].ChunkId == id)
				{
					unused = false;
					break;
				}
			}
			if (unused)
			{
				return id;
			}
		}
		return -1;
	}

	/// <summary>
	/// Tries "New Chunk", "New Chunk (2)", "New Chunk (3)" and so on, up to Module1.aqo(_titleId)
	/// candidates, and stops at the first label no used chunk has. If every candidate is taken, the
	/// last one tried is returned. If the bound is 0 or less, the result is null.
	/// </summary>
	private unsafe string NewChunkLabel() {
		string label = null;

		for (int n = 0; n < Module1.aqo(_titleId); n++)
		{
			bool exists = false;
			if (n == 0)
			{
				label = "New Chunk";
			}
			else
			{
				label = "New Chunk (" + (n + 1) + ")";
			}

			for (int j = 0; j < (*_chunkInfo).Length; j++)
			{
				if ((*_chunkInfo)[j].IsUsed && (*_chunkInfo)[j].Label == label)
				{
					exists = true;
					break;
				}
			}
			if (!exists)
			{
				break;
			}
		}
		return label;
	}

	/// <summary>
	/// Adds a used chunk into the selected node's group, taking the first free ID at or after the
	/// selected chunk's ID. A group node counts as ID 0. If nothing is free from there, the search
	/// restarts at 0.
	/// </summary>
	private unsafe void AddUsedChunk() {
		TreeNode node = tviewChunkList.SelectedNode;
		if (node == null)
		{
			return;
		}

		// All nodes minus root nodes leaves the number of chunk nodes, which is the number of used
		// chunks.
		int numUsed = tviewChunkList.GetNodeCount(true) - tviewChunkList.GetNodeCount(false);
		if (numUsed >= _chunkCount)
		{
			MessageBox.Show(String.Format(Module1.ᜑ(2147520555u), buttonChunkCount.Text, groupBox1.Text),
				"Adding used chunk", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}

		MarkDirty();
		int current = 0;
		ChunkInfo chunk = (ChunkInfo)node.Tag;
		if (chunk != null)
		{
			current = chunk.ChunkId;
		}

		int newId = FindUnusedChunkId(current);
		if (newId < 0)
		{
			if (current > 0)
			{
				newId = FindUnusedChunkId(0);
			}
			if (newId < 0)
			{
				MessageBox.Show(String.Format(Module1.ᜑ(2147520555u), buttonChunkCount.Text, groupBox1.Text),
					"Adding used chunk", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
		}

		// An unused entry with this ID and ScenarioSlot 65535 is handed to DeleteChunk before
		// AddChunk creates the used one.
		for (int i = 0; i < (*_chunkInfo).Length; i++)
		{
			if (!(*_chunkInfo)[i].IsUsed && (*_chunkInfo)[i].ScenarioSlot == 65535 && (*_chunkInfo)[i].ChunkId == newId)
			{
				DeleteChunk(i);
				break;
			}
		}

		string label = NewChunkLabel();
		int group;
		if (node.Parent != null)
		{
			group = node.Parent.Index;
		}
		else
		{
			group = node.Index;
		}
		AddChunk(newId, label, group, true);
		AddChunkToScenarios(newId);

		IComparer comp = new ChunkComparer();
		Array.Sort(*_chunkInfo, comp);

		// The scan expects a group's children in ascending ChunkId order. It counts children in
		// the old tree, which lacks the new chunk, whose ID is not above newId. Example: children
		// 0, 2, 5 with newId 3 give index 2, the new chunk's row after the rebuild.
		int index = 0;
		if (node.Parent != null || node.GetNodeCount(false) != 0)
		{
			for (index = 0; index < tviewChunkList.Nodes[group].GetNodeCount(false); index++)
			{
				if (((ChunkInfo)tviewChunkList.Nodes[group].Nodes[index].Tag).ChunkId > newId)
				{
					break;
				}
			}
		}

		SetupChunkTreeList(group, index);
		ShowStateChunks();
		ShowLoadSeqList();
		SetupChunkTreeButton();
		SetupChunkCount();
	}

	/// <summary>
	/// Only clears IsUsed. The entry stays in the array and its ID stays in every scenario's
	/// ChunkIds, so the download sequence then shows it as "(unused chunk)". Chunk 0 cannot be
	/// deleted, and a chunk whose ScenarioSlot is not 65535 needs confirmation first.
	/// </summary>
	private unsafe void DeleteUsedChunk() {
		TreeNode node = tviewChunkList.SelectedNode;
		if (node == null)
		{
			return;
		}
		if (node.Parent == null)
		{
			return;
		}

		ChunkInfo chunk = (ChunkInfo)node.Tag;
		int id = chunk.ChunkId;
		if (id == 0)
		{
			MessageBox.Show(Module1.ᜑ(2147520546u), "Deleting used chunk", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}

		if (chunk.ScenarioSlot != 65535 && DialogResult.Yes != MessageBox.Show(this, Module1.ᜑ(536907786u),
			"Deleting used chunk", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
		{
			return;
		}

		MarkDirty();
		chunk.IsUsed = false;

		ShowStateChunks();
		ShowLoadSeqList();

		int group = chunk.GroupIndex;
		int index;
		// After the rebuild, the next sibling slides into the deleted node's index. Without a next
		// sibling the previous one is chosen, and with neither the group node itself is selected.
		if (node.NextNode != null)
		{
			index = node.Index;
		}
		else if (node.PrevNode != null)
		{
			index = node.PrevNode.Index;
		}
		else
		{
			index = 65535;
		}
		SetupChunkTreeList(group, index);
		SetupChunkTreeButton();
		SetupChunkCount();
	}

	/// <summary>
	/// Moves a chunk by exchanging chunk IDs, never by moving array entries. The tree then reorders
	/// through the sort and rebuild. Chunk 0 is fixed. Down on a group's last child takes the lower
	/// branch, which moves the chunk to the next free ID above its own.
	/// </summary>
	private unsafe void MoveChunk(bool up) {
		int swapIndex = 0;

		TreeNode node = tviewChunkList.SelectedNode;
		if (node == null)
		{
			return;
		}

		ChunkInfo chunk = (ChunkInfo)node.Tag;
		if (chunk.ChunkId == 0)
		{
			MessageBox.Show(Module1.ᜑ(2147520547u), "Moving chunk", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}

		TreeNode neighbor;
		if (up)
		{
			neighbor = node.PrevNode;
		}
		else
		{
			neighbor = node.NextNode;
		}

		// Up on a first child has no neighbor, so target stays null. The scan that follows may
		// still find an unused entry between the array start and the chunk to swap with.
		if (up || neighbor != null)
		{
			ChunkInfo target = null;
			int targetIndex = 0;
			if (neighbor != null)
			{
				target = (ChunkInfo)neighbor.Tag;
				targetIndex = Array.IndexOf<ChunkInfo>(*_chunkInfo, target);
			}
			int chunkIndex = Array.IndexOf<ChunkInfo>(*_chunkInfo, chunk);

			ChunkInfo unused = null;
			// Looks between the chunk and its neighbor in the array for an unused entry whose ID
			// differs from both the chunk and the following entry. When one is found, it replaces
			// the neighbor as the swap partner.
			if (up)
			{
				for (int i = chunkIndex - 1; i > targetIndex; i--)
				{
					if (!(*_chunkInfo)[i].IsUsed && (*_chunkInfo)[i].ChunkId != chunk.ChunkId
						&& (*_chunkInfo)[i].ChunkId != (*_chunkInfo)[i + 1].ChunkId)
					{
						unused = (*_chunkInfo)[i];
						swapIndex = i;
						break;
					}
				}
			}
			else
			{
				for (int i = chunkIndex + 1; i < targetIndex; i++)
				{
					if (!(*_chunkInfo)[i].IsUsed && (*_chunkInfo)[i].ChunkId != chunk.ChunkId
						&& (*_chunkInfo)[i].ChunkId != (*_chunkInfo)[i + 1].ChunkId)
					{
						unused = (*_chunkInfo)[i];
						swapIndex = i;
						break;
					}
				}
			}

			if (unused != null)
			{
				target = unused;
				targetIndex = swapIndex;
			}
			if (target == null)
			{
				return;
			}
			if (target.ChunkId == 0)
			{
				MessageBox.Show(Module1.ᜑ(2147520547u), "Moving chunk", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			MarkDirty();
			// When swapping with an unused ID that scenario 0's sequence lacks, ReplaceChunkIds
			// rewrites the chunk's old ID to the new one in every scenario, so the sequences
			// follow the chunk.
			ArrayList ids = ((ScenarioInfo)(*_scenarioInfo)[0]).ChunkIds;
			if (unused != null && 0 > ids.IndexOf(target.ChunkId))
			{
				ArrayList pairs = new ArrayList();
				pairs.Add(new IntTuple(chunk.ChunkId, target.ChunkId));
				ReplaceChunkIds(pairs);
			}

			int id = chunk.ChunkId;
			// An unused entry just before either side in the array that shares that side's ID is
			// renumbered along with it, so it keeps sitting beside its partner after the sort.
			if (chunkIndex - 1 > 0 && !(*_chunkInfo)[chunkIndex - 1].IsUsed && (*_chunkInfo)[chunkIndex - 1].ChunkId == chunk.ChunkId)
			{
				(*_chunkInfo)[chunkIndex - 1].ChunkId = target.ChunkId;
			}
			if (targetIndex - 1 > 0 && !(*_chunkInfo)[targetIndex - 1].IsUsed && (*_chunkInfo)[targetIndex - 1].ChunkId == target.ChunkId)
			{
				(*_chunkInfo)[targetIndex - 1].ChunkId = id;
			}
			chunk.ChunkId = target.ChunkId;
			target.ChunkId = id;

			IComparer comp = new ChunkComparer();
			Array.Sort(*_chunkInfo, comp);

			int group = chunk.GroupIndex;
			int index;
			// After a swap with an unused ID, the chunk keeps its visual row. After a swap with
			// the neighbor, the chunk now occupies the neighbor's old row.
			if (unused != null)
			{
				index = node.Index;
			}
			else
			{
				index = neighbor.Index;
			}
			SetupChunkTreeList(group, index);
			ShowLoadSeqList();
		}
		else
		{
			// Lower branch. Example: a chunk with ID 4, with 5 used and 6 free, gets 6. An unused
			// entry already holding 6 is renumbered to 4; otherwise an unused entry with ID 4 is
			// added and 6 is appended to every scenario.
			int nextId = FindUnusedChunkId(chunk.ChunkId + 1);
			if (nextId < 0)
			{
				MessageBox.Show(String.Format(Module1.ᜑ(2147520556u), buttonChunkCount.Text, groupBox1.Text),
					"Moving chunk", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			MarkDirty();
			int chunkIndex = Array.IndexOf<ChunkInfo>(*_chunkInfo, chunk);
			int group = node.Parent.Index;
			ChunkInfo found = null;
			for (int i = chunkIndex + 1; i < (*_chunkInfo).Length; i++)
			{
				if (!(*_chunkInfo)[i].IsUsed && (*_chunkInfo)[i].ChunkId == nextId)
				{
					found = (*_chunkInfo)[i];
					found.ChunkId = chunk.ChunkId;
				}
			}
			if (found == null)
			{
				AddChunk(chunk.ChunkId, "", group, false);
				AddChunkToScenarios(nextId);
			}
			if (chunkIndex - 1 > 0 && !(*_chunkInfo)[chunkIndex - 1].IsUsed && (*_chunkInfo)[chunkIndex - 1].ChunkId == chunk.ChunkId)
			{
				(*_chunkInfo)[chunkIndex - 1].ChunkId = nextId;
			}
			chunk.ChunkId = nextId;

			IComparer comp = new ChunkComparer();
			Array.Sort(*_chunkInfo, comp);

			// The moved chunk now has the highest ID, so the group's last child is selected.
			int index = 0;
			if (node.Parent != null)
			{
				index = node.Parent.GetNodeCount(false);
			}
			if (index > 0)
			{
				index = index - 1;
			}
			SetupChunkTreeList(group, index);
			ShowStateChunks();
			ShowLoadSeqList();
			SetupChunkTreeButton();
		}
	}

	private static unsafe void CopyBitmap(ChunkBitmap* dest, ChunkBitmap* src) {
		Module1.ᜀ(dest, src, 8u);
	}

	/// <summary>
	/// Example: lang 10 is byte 1 with mask 1 &lt;&lt; 5, which is 0x20. Clearing ANDs with the
	/// inverted mask; setting ORs it in. Indices refused by Module1.ᜉ leave the bitmap untouched.
	/// </summary>
	private static unsafe void SetLangBit(ChunkBitmap* bitmap, int lang, bool clear) {
		if (!Module1.ᜉ(lang))
		{
			return;
		}

		byte* p = (byte*)bitmap + lang / 8;
		if (clear)
		{
			*p = (byte)(*p & ~(1 << (7 - lang % 8)));
		}
		else
		{
			*p = (byte)(*p | (1 << (7 - lang % 8)));
		}
	}

	/// <summary>
	/// Reads the same bit SetLangBit writes. Indices refused by Module1.ᜉ report false without
	/// touching memory.
	/// </summary>
	private static unsafe bool IsLangBitSet(ChunkBitmap* bitmap, int lang) {
		if (!Module1.ᜉ(lang))
		{
			return false;
		}
		return (*((byte*)bitmap + lang / 8) & (1 << (7 - lang % 8))) != 0;
	}

	/// <summary>
	/// Maps the scenario list to a row of comboScenarioTypes. One scenario of type 1 gives 0. Types
	/// 1 and 2 in either order give 1. Types 17 and 18 in either order give 2. Any other count or
	/// mix, including zero or three scenarios, gives -1.
	/// </summary>
	private unsafe int ScenarioTypeIndex() {
		ArrayList scenarios = *_scenarioInfo;
		switch (scenarios.Count)
		{
			case 1:
				if (((ScenarioInfo)scenarios[0]).ScenarioType == 1)
				{
					return 0;
				}
				break;
			case 2:
				byte type0 = ((ScenarioInfo)scenarios[0]).ScenarioType;
				byte type1 = ((ScenarioInfo)scenarios[1]).ScenarioType;
				if ((type0 == 1 && type1 == 2) || (type0 == 2 && type1 == 1))
				{
					return 1;
				}
				if ((type0 == 17 && type1 == 18) || (type0 == 18 && type1 == 17))
				{
					return 2;
				}
				break;
		}
		return -1;
	}

	/// <summary>
	/// The limit is in UTF-8 bytes, not characters. Twenty-one 3-byte characters make 63 bytes and
	/// pass; twenty-two make 66 and fail. Null fails.
	/// </summary>
	private bool ScenarioLabelSizeOk(string label) {
		if (label == null)
		{
			return false;
		}
		Encoding enc = Encoding.UTF8;
		return enc.GetByteCount(label) < 64;
	}

	/// <summary>
	/// Stops at the first null entry and reports false, even if a later entry would match.
	/// </summary>
	private bool ScenarioNameExist(ArrayList names, int langType) {
		if (names == null)
		{
			return false;
		}
		for (int i = 0; i < names.Count; i++)
		{
			ScenarioName name = (ScenarioName)names[i];
			if (name == null)
			{
				return false;
			}
			if (name.LanguageId == langType)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Performs no bounds check of its own; SetupScenarioButtons disables Up on the first row and
	/// Down on the last. The default index follows its scenario. Example: default 0, moving row 1
	/// up makes row 0 the moved scenario and sets the default to 1.
	/// </summary>
	private unsafe void UpDownScenarios(bool up) {
		if (lviewScenarioList.SelectedItems.Count != 1)
		{
			return;
		}
		int index = lviewScenarioList.SelectedItems[0].Index;
		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}

		MarkDirty();
		int newIndex;
		if (up)
		{
			newIndex = index - 1;
		}
		else
		{
			newIndex = index + 1;
		}
		(*_scenarioInfo).RemoveAt(index);
		(*_scenarioInfo).Insert(newIndex, scenario);
		if (*_defaultScenario == index)
		{
			*_defaultScenario = newIndex;
		}
		else if (*_defaultScenario == newIndex)
		{
			*_defaultScenario = index;
		}

		SetupScenarioList();
		lviewScenarioList.Items[newIndex].Selected = true;
		lviewScenarioList.Items[newIndex].Focused = true;
		lviewScenarioList.Focus();
	}

	/// <summary>
	/// Row 0 is the fixed first chunk of the sequence. Nothing may move out of it or up into it.
	/// The rows must mirror ids index for index, as ShowLoadSeqList builds them. Item.Index still
	/// gives the old positions while ids changes.
	/// </summary>
	private unsafe void UpDownLoadSeq(bool up) {
		int count = lviewLoadSeq.SelectedItems.Count;
		if (count <= 0)
		{
			return;
		}

		int first = lviewLoadSeq.SelectedIndices[0];
		if (first == 0 || (up && first - 1 == 0))
		{
			MessageBox.Show(Module1.ᜑ(2147520547u), "Changing download sequence", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			lviewLoadSeq.Focus();
			return;
		}

		if (lviewScenarioList.SelectedIndices.Count != 1)
		{
			return;
		}
		int index = lviewScenarioList.SelectedIndices[0];
		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}
		ArrayList ids = scenario.ChunkIds;
		if (ids == null)
		{
			return;
		}

		MarkDirty();
		int focus = -1;
		ArrayList newIndices = new ArrayList();
		// Up takes rows in ascending order, so each one lands where the previous one left.
		// Example: rows 2 and 3 end at 1 and 2.
		if (up)
		{
			focus = lviewLoadSeq.FocusedItem.Index - 1;
			for (int i = 0; i < count; i++)
			{
				ListViewItem item = lviewLoadSeq.SelectedItems[i];
				if (item == null)
				{
					return;
				}
				int pos = item.Index;
				int id = (int)item.Tag;
				ids.RemoveAt(pos);
				ids.Insert(pos - 1, id);
				newIndices.Add(pos - 1);
			}
		}
		else
		{
			focus = lviewLoadSeq.FocusedItem.Index + 1;
			// Down takes rows from the highest selected one, so a selected last row stops the move
			// before ids changes.
			for (int i = count - 1; i >= 0; i--)
			{
				ListViewItem item = lviewLoadSeq.SelectedItems[i];
				if (item == null)
				{
					return;
				}
				int pos = item.Index;
				if (pos >= lviewLoadSeq.Items.Count - 1)
				{
					return;
				}
				int id = (int)item.Tag;
				ids.RemoveAt(pos);
				ids.Insert(pos + 1, id);
				newIndices.Add(pos + 1);
			}
		}

		ShowLoadSeqList();
		for (int i = 0; i < count; i++)
		{
			lviewLoadSeq.SelectedIndices.Add((int)newIndices[i]);
		}
		// Focus falls back to the first selected row when the shifted focus row is out of range or
		// was not part of the moved selection.
		if (0 > focus || focus >= lviewLoadSeq.Items.Count || !lviewLoadSeq.Items[focus].Selected)
		{
			focus = lviewLoadSeq.SelectedIndices[0];
		}
		lviewLoadSeq.Items[focus].Focused = true;
		lviewLoadSeq.Focus();
	}

	private unsafe void ShowScenarioSettingTitle() {
		if (lviewScenarioList.SelectedIndices.Count > 0)
		{
			ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[lviewScenarioList.SelectedIndices[0]];
			if (scenario == null)
			{
				return;
			}
			gboxSetting.Text = "Individual Scenario Setting" + " ( Scenario Type = " + ScenarioTypeName(scenario.ScenarioType) + " )";
		}
		else
		{
			gboxSetting.Text = "Individual Scenario Setting";
		}
	}

	private unsafe void ShowScenarioLabel() {
		if (lviewScenarioList.SelectedIndices.Count <= 0)
		{
			tboxScenarioLabel.Clear();
			return;
		}
		int index = lviewScenarioList.SelectedIndices[0];
		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}
		tboxScenarioLabel.Text = scenario.Label;
	}

	/// <summary>
	/// Assigning Checked raises cboxDefScenario_CheckedChanged, which does nothing when the box
	/// already matches the stored default.
	/// </summary>
	private unsafe void ShowStateDefaultScenario() {
		bool selected = lviewScenarioList.SelectedIndices.Count > 0;
		cboxDefScenario.Checked = selected && *_defaultScenario == lviewScenarioList.SelectedIndices[0];
	}

	/// <summary>
	/// Filled only for combo entry 2. Row 0 is the default name with Tag -1, and row n shows
	/// LanguageNames[n - 1] with its LanguageId as Tag. EditScenarioName relies on that mapping,
	/// which holds while LanguageNames contains no null entries.
	/// </summary>
	private unsafe void SetupScenarioNameInfo() {
		ListViewItem item = null;

		lviewScenarioNames.Items.Clear();
		if (comboScenarioTypes.SelectedIndex != 2)
		{
			return;
		}
		if (lviewScenarioList.SelectedIndices.Count != 1)
		{
			return;
		}
		int index = lviewScenarioList.SelectedIndices[0];
		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}

		item = new ListViewItem();
		item.Text = new string(Module1.ᜪ());
		item.SubItems.Add(scenario.DefaultName);
		item.Tag = -1;
		lviewScenarioNames.Items.Add(item);

		for (int i = 0; i < scenario.LanguageNames.Count; i++)
		{
			ScenarioName name = (ScenarioName)scenario.LanguageNames[i];
			if (name == null)
			{
				continue;
			}
			item = new ListViewItem();
			item.Text = new string(Module1.ᜈ((int)name.LanguageId));
			item.SubItems.Add(name.Name);
			item.Tag = name.LanguageId;
			lviewScenarioNames.Items.Add(item);
		}
	}

	/// <summary>
	/// One row per ID in sequence order, with the ID as Tag. The label comes from the first used
	/// chunk carrying that ID. IDs without a used chunk show in gray as "(unused chunk)".
	/// </summary>
	private unsafe void ShowLoadSeqList() {
		ListViewItem item = null;

		lviewLoadSeq.Items.Clear();
		if (lviewScenarioList.SelectedIndices.Count != 1)
		{
			return;
		}
		int index = lviewScenarioList.SelectedIndices[0];
		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}
		ArrayList ids = scenario.ChunkIds;
		if (ids == null || ids.Count <= 0)
		{
			return;
		}

		lviewLoadSeq.Items.Clear();
		for (int i = 0; i < ids.Count; i++)
		{
			int id = (int)ids[i];
			item = new ListViewItem();
			for (int j = 0; j < (*_chunkInfo).Length; j++)
			{
				if ((*_chunkInfo)[j].IsUsed && (*_chunkInfo)[j].ChunkId == id)
				{
					item.Text = "#" + id.ToString() + " : " + (*_chunkInfo)[j].Label;
					item.Tag = id;
					break;
				}
			}
			if (item.Text == null || item.Text.Length == 0)
			{
				item.Text = "#" + id.ToString() + " : (unused chunk)";
				item.Tag = id;
				item.ForeColor = SystemColors.GrayText;
			}
			lviewLoadSeq.Items.Add(item);
		}
	}

	/// <summary>
	/// The combos list counts 1 to N, N being the sequence length, so a stored count c selects
	/// index c - 1, and 0 selects nothing. The disc radios are enabled only for the default
	/// scenario. Changing a radio's Checked here runs initialChunkDisc_CheckedChanged, which can
	/// normalize DiscChunks and mark the dialog dirty.
	/// </summary>
	private unsafe void ShowStateChunks() {
		comboIniChunk.Items.Clear();
		comboIniChunkDisc.Items.Clear();
		if (lviewScenarioList.SelectedIndices.Count != 1)
		{
			return;
		}
		int index = lviewScenarioList.SelectedIndices[0];
		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}

		for (int i = 0; i < scenario.ChunkIds.Count; i++)
		{
			int n = i + 1;
			comboIniChunk.Items.Add(n.ToString());
			comboIniChunkDisc.Items.Add(n.ToString());
		}
		comboIniChunk.SelectedIndex = scenario.InitialChunks - 1;

		bool isDefault = *_defaultScenario == index;
		radioIniChunkDiscNoSet.Enabled = isDefault;
		radioIniChunkDiscSameNum.Enabled = isDefault;
		radioIniChunkDiscDiffNum.Enabled = isDefault;

		if (scenario.DiscType == DiscKind.NotSpecified)
		{
			radioIniChunkDiscNoSet.Checked = true;
			comboIniChunkDisc.Enabled = false;
			comboIniChunkDisc.SelectedIndex = -1;
		}
		else if (scenario.DiscType == DiscKind.SameAsDownload)
		{
			radioIniChunkDiscSameNum.Checked = true;
			comboIniChunkDisc.Enabled = false;
			comboIniChunkDisc.SelectedIndex = -1;
		}
		else
		{
			radioIniChunkDiscDiffNum.Checked = true;
			comboIniChunkDisc.Enabled = isDefault;
			if (scenario.DiscChunks > 0)
			{
				comboIniChunkDisc.SelectedIndex = scenario.DiscChunks - 1;
			}
			else
			{
				comboIniChunkDisc.SelectedIndex = -1;
			}
		}
	}

	/// <summary>
	/// New IDs go to the end of each scenario's sequence, and IDs already present are skipped.
	/// </summary>
	private unsafe void AddChunkToScenarios(int chunkId) {
		for (int i = 0; i < (*_scenarioInfo).Count; i++)
		{
			ArrayList ids = ((ScenarioInfo)(*_scenarioInfo)[i]).ChunkIds;
			if (ids != null && 0 > ids.IndexOf(chunkId))
			{
				ids.Add(chunkId);
			}
		}
	}

	/// <summary>
	/// Removes the first occurrence of the ID, then clamps the counts to the new length. Example: a
	/// 5-ID sequence with InitialChunks 5 drops to 4 and 4. With SameAsDownload, DiscChunks becomes
	/// 4 as well.
	/// </summary>
	private unsafe void RemoveChunkFromScenarios(int chunkId) {
		for (int i = 0; i < (*_scenarioInfo).Count; i++)
		{
			ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[i];
			ArrayList ids = scenario.ChunkIds;
			if (ids == null)
			{
				continue;
			}

			ids.Remove(chunkId);
			if (ids.Count < scenario.InitialChunks)
			{
				scenario.InitialChunks = ids.Count;
				if (scenario.DiscType == DiscKind.SameAsDownload)
				{
					scenario.DiscChunks = ids.Count;
				}
			}
			if (scenario.DiscType == DiscKind.Different && ids.Count < scenario.DiscChunks)
			{
				scenario.DiscChunks = ids.Count;
			}
		}
	}

	/// <summary>
	/// Each ID is replaced by the first pair whose Left matches, and only once, so pairs do not
	/// chain. With pairs (3, 7) and (7, 9), an ID of 3 becomes 7, not 9.
	/// </summary>
	private unsafe void ReplaceChunkIds(ArrayList pairs) {
		for (int i = 0; i < (*_scenarioInfo).Count; i++)
		{
			ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[i];
			ArrayList ids = scenario.ChunkIds;
			if (ids == null)
			{
				continue;
			}

			for (int j = 0; j < ids.Count; j++)
			{
				for (int k = 0; k < pairs.Count; k++)
				{
					IntTuple pair = (IntTuple)pairs[k];
					if ((int)ids[j] == pair.Left)
					{
						ids[j] = pair.Right;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Only the first two slots can be added. An empty list gets type 1, or 17 when user-defined; a
	/// one-entry list gets 2 or 18. A new scenario's sequence holds every ID from 0 to _chunkCount
	/// - 1 in order.
	/// </summary>
	private unsafe void AddScenarioType(bool userDefined) {
		int type = -1;
		if ((*_scenarioInfo).Count == 0)
		{
			type = userDefined ? 17 : 1;
		}
		else if ((*_scenarioInfo).Count == 1)
		{
			type = userDefined ? 18 : 2;
		}
		if (0 > type)
		{
			return;
		}

		ScenarioInfo scenario = new ScenarioInfo();
		scenario.ScenarioType = (byte)type;
		scenario.InitialChunks = 1;
		scenario.DiscChunks = 0;
		scenario.DiscType = DiscKind.NotSpecified;
		scenario.Label = "New Scenario";
		scenario.ChunkIds = new ArrayList();
		for (int i = 0; i < _chunkCount; i++)
		{
			scenario.ChunkIds.Add(i);
		}
		scenario.DefaultName = "";
		scenario.LanguageNames = new ArrayList();
		(*_scenarioInfo).Add(scenario);
	}

	/// <summary>
	/// The default falls back to 0 only when the removed scenario was the default.
	/// </summary>
	private unsafe void DeleteScenarioType(int index) {
		if (index == *_defaultScenario)
		{
			*_defaultScenario = 0;
		}
		(*_scenarioInfo).RemoveAt(index);
	}

	private unsafe void SetupScenarioList() {
		ListViewItem item = null;
		string name = null;

		lviewScenarioList.Items.Clear();
		for (int i = 0; i < (*_scenarioInfo).Count; i++)
		{
			ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[i];
			if (scenario == null)
			{
				continue;
			}

			item = new ListViewItem();
			name = "#" + i.ToString() + " : " + ScenarioTypeName(scenario.ScenarioType);
			if (*_defaultScenario == i)
			{
				item.Text = name + " (Default Scenario)";
			}
			else
			{
				item.Text = name;
			}
			lviewScenarioList.Items.Add(item);
		}
	}

	/// <summary>
	/// The name dialog returns the original text when cancelled or unchanged, so nothing is written
	/// in that case. Row 0 edits DefaultName and row n edits LanguageNames[n - 1].
	/// </summary>
	private unsafe void EditScenarioName() {
		if (lviewScenarioList.SelectedIndices.Count != 1 || lviewScenarioNames.SelectedIndices.Count != 1)
		{
			return;
		}

		int index = lviewScenarioList.SelectedIndices[0];
		int nameIndex = lviewScenarioNames.SelectedIndices[0];
		ListViewItem item = lviewScenarioNames.Items[nameIndex];
		string orgName = item.SubItems[1].Text;
		if (orgName == null)
		{
			orgName = "";
		}
		int langType = Convert.ToInt32(item.Tag);
		string newName = InputScenarioName(langType, orgName);
		if (orgName == newName)
		{
			lviewScenarioNames.Focus();
			return;
		}

		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}
		if (nameIndex == 0)
		{
			scenario.DefaultName = newName;
		}
		else
		{
			ScenarioName name = (ScenarioName)scenario.LanguageNames[nameIndex - 1];
			if (name == null)
			{
				return;
			}
			name.Name = newName;
		}

		SetupScenarioNameInfo();
		lviewScenarioNames.Items[nameIndex].Selected = true;
		lviewScenarioNames.Items[nameIndex].Focused = true;
		lviewScenarioNames.Focus();
	}

	/// <summary>
	/// Keeps panel 2 at least Panel2MinSize tall. Example: height 486, minimum 150 and distance 350
	/// leave 136, so the distance becomes 336.
	/// </summary>
	private void AdjustSplitter() {
		if (splitContainer1.Panel2MinSize >= splitContainer1.Height - splitContainer1.SplitterDistance)
		{
			splitContainer1.SplitterDistance = splitContainer1.Height - splitContainer1.Panel2MinSize;
		}
	}

	private unsafe string ScenarioTypeName(byte scenarioType) {
		string nameType = new string(Module1.ᜀ(scenarioType));

		return nameType;
	}

	/// <summary>
	/// A negative langType, as row 0 uses, labels the prompt with Module1.ᜪ() instead of a
	/// language. The dialog gets a limit of 63. Only an OK with a modified name marks dirty and
	/// returns new text; the dialog is disposed either way.
	/// </summary>
	private unsafe string InputScenarioName(int langType, String orgName)
	{
		String nameType = null;
		String retName = null;
		LocalizedNameDialog dialog = null;

		if (langType >= 0)
		{
			nameType = new string(Module1.ᜈ(langType));
		}
		else
		{
			nameType = new string(Module1.ᜪ());
		}
		dialog = new LocalizedNameDialog(orgName, "PlayGo Scenario Name Setting",
					"Scenario Name :", nameType, 63);

		if (DialogResult.OK != dialog.ShowDialog())
		{
			retName = orgName;
		}
		else if (dialog.IsModified())
		{
			MarkDirty();
			retName = dialog.GetLocalizedName();
		}
		else
		{
			retName = orgName;
		}
		dialog.Dispose();

		return retName;
	}

	/// <summary>
	/// Finds the menu item whose text equals lang and stores its Tag. Without a match, *defLang is
	/// left unchanged.
	/// </summary>
	private unsafe void SetDefLang(ushort* defLang, string lang) {
		ToolStripMenuItem item = null;

		System.Collections.IEnumerator mitem = this.cmenuLangs.Items.GetEnumerator();

		while (mitem.MoveNext())
		{
			item = (ToolStripMenuItem)mitem.Current;
			if (item == null)
			{
				break;
			}
			if (item.Text == lang)
			{
				*defLang = ((ushort)Convert.ToInt32(item.Tag));
				break;
			}
		}
	}

	/// <summary>
	/// A non-OK close of a dirty dialog needs a Yes; anything else cancels the close. An OK close
	/// collects every problem into one message and cancels the close if there is any. A chunk count
	/// above the title's limit only warns and still closes.
	/// </summary>
	void ChunkInfoDialog_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (!(DialogResult == DialogResult.OK))
		{
			if (isDirty && DialogResult.Yes != MessageBox.Show(this, Module1.ᜑ(536907783u),
				"PlayGo System Setting", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
			{
				e.Cancel = true;
			}
			return;
		}

		int u_scenario = *_numScenarios;
		StringBuilder err = new StringBuilder();

		for (int i = 0; i < u_scenario; i++)
		{
			ScenarioInfo s_main = ((ScenarioInfo)(*_scenarioInfo)[i]), s_sub;

			// Each pair of scenarios with the same type adds one message, so three equal types add
			// three.
			for (int j = i + 1; j < u_scenario; j++)
			{
				s_sub = ((ScenarioInfo)(*_scenarioInfo)[j]);

				if (s_main.ScenarioType == s_sub.ScenarioType)
				{
					err.Append(Module1.ᜑ(2147520526u));
				}
			}

			// Name checks run only for types Module1.ᜁ accepts. Each name must be non-empty and
			// fit ScenarioLabelSizeOk.
			if (Module1.ᜁ(s_main.ScenarioType))
			{
				if (s_main.DefaultName.Length == 0)
				{
					err.AppendFormat(String.Format(Module1.ᜑ(2147520559u),
								i.ToString(), new string(Module1.ᜪ())), new object[0]);
				}

				if (!ScenarioLabelSizeOk(s_main.DefaultName))
				{
					err.AppendFormat(String.Format(Module1.ᜑ(2147520558u), String.Format("Scenario Name (#{0}, {1})",
							i.ToString(), new string(Module1.ᜪ()))), new object[0]);
				}

				ArrayList names = s_main.LanguageNames;
				if (names == null)
				{
					continue;
				}

				for (int j = 0; j < names.Count; j++)
				{
					ScenarioName name = ((ScenarioName)names[j]);
					if (name == null)
					{
						return;
					}

					if (name.Name.Length == 0)
					{
						err.AppendFormat(String.Format(Module1.ᜑ(2147520559u),
								i.ToString(), new string(Module1.ᜈ((int)name.LanguageId))), new object[0]);
					}

					if (!ScenarioLabelSizeOk(name.Name))
					{
						err.AppendFormat(String.Format(Module1.ᜑ(2147520558u), String.Format(
									"Scenario Name (#{0}, {1})", i.ToString(),
									new string(Module1.ᜈ((int)name.LanguageId)))), new object[0]);
					}
				}
			}

			// A different disc count must be strictly smaller. Example: InitialChunks 3 with
			// DiscChunks 3 reports the "same" case, 4 reports the "larger" case, and 2 passes.
			if (s_main.DiscType == DiscKind.Different)
			{
				if (s_main.InitialChunks == s_main.DiscChunks)
				{
					err.AppendFormat(String.Format(Module1.ᜑ(2147520579u),
							radioIniChunkDiscSameNum.Text, i), new object[0]);
				}
				else if (s_main.InitialChunks < s_main.DiscChunks)
				{
					err.AppendFormat(String.Format(Module1.ᜑ(2147520580u),
							"Number of Initial Chunks for Disc", "Number of Initial Chunks", i), new object[0]);
				}
			}
		}

		if (err.Length > 0)
		{
			MessageBox.Show(String.Format(Module1.ᜑ(2147520560u),
				err.ToString()), "PlayGo System Setting", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			e.Cancel = true;
		}
		else if (_titleId != 4128u && (Module1.ᜆ(Module1.ᜈ(_titleId))) < _chunkCount)
		{
			MessageBox.Show(String.Format(Module1.ᜑ(1073778694u),
				_chunkCount, Module1.ᜆ(Module1.ᜈ(_titleId))), "PlayGo System Setting",
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}

	private void buttonAddDelLangs_Click(object sender, EventArgs e) {
		Size szSmall = this.buttonAddDelLangs.Size;
		Size sz = this.buttonAddDelLangs.Size;
		Point pt = new Point(sz.Width / 2, szSmall.Height / 2);
		this.cmenuLangs.Show(this.buttonAddDelLangs, pt);
	}

	/// <summary>
	/// Check marks are recomputed from the bitmap every time the menu opens, so the menu keeps no
	/// state of its own.
	/// </summary>
	private unsafe void cmenuLangs_Opening(object sender, CancelEventArgs e) {
		System.Collections.IEnumerator mitem = cmenuLangs.Items.GetEnumerator();
		ToolStripMenuItem item = null;
		while (mitem.MoveNext())
		{
			item = (ToolStripMenuItem)mitem.Current;
			if (item == null)
			{
				continue;
			}

			int i = Convert.ToInt32(item.Tag);
			item.Checked = IsLangBitSet(_supportLangData, i);
		}
	}

	/// <summary>
	/// Toggles a supported language. The current default cannot be removed while other languages
	/// remain. When there is no default, or the clicked language is the default, it becomes the
	/// default and is applied to all chunks. Otherwise the default stays and the language spreads
	/// only through ApplyLangToChunks' filter.
	/// </summary>
	private unsafe void langChangeMenu_Click(object sender, EventArgs e) {
		ToolStripMenuItem item = (ToolStripMenuItem)sender;
		if (item == null)
		{
			return;
		}

		string name = item.Text, curLoc = comboDefLang.Text;

		bool multiple = 1 < Convert.ToInt32(labelNumSupportLangs.Text);
		if (curLoc == name && multiple)
		{
			MessageBox.Show(Module1.ᜑ(2147520550u),
			"Removing supported language", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		MarkDirty();

		int lang = Convert.ToInt32(item.Tag);
		// check is the state before the toggle, so true here means removal. ApplyLangToChunks
		// below receives it as its clear flag.
		bool check = IsLangBitSet(_supportLangData, lang);
		SetLangBit(_supportLangData, lang, check);

		SetupListOfSupportLangs();
		SetupNumSupportLangs();

		comboDefLang.Enabled = 0 != Convert.ToInt32(labelNumSupportLangs.Text);

		bool setCbox;
		if ((0 != curLoc.Length) && (curLoc != name))
		{
			setCbox = false;
		}
		else
		{
			setCbox = true;
		}
		if (setCbox)
		{
			comboDefLang.SelectedItem = name;
			SetDefLang();
		}
		else
		{
			comboDefLang.SelectedItem = curLoc;
		}

		ApplyLangToChunks(lang, check, setCbox);
		SetupChunkLangList();
	}

	private void buttonAddDelNames_Click(object sender, EventArgs e) {
		Size szSmall = this.buttonAddDelNames.Size;
		Size sz = this.buttonAddDelNames.Size;
		Point pt = new Point(sz.Width / 2, szSmall.Height / 2);
		this.cmenuScenarioLangs.Show(this.buttonAddDelNames, pt);
	}

	private unsafe void cmenuScenarioLangs_Opening(object sender, CancelEventArgs e) {
		if (1 != lviewScenarioList.SelectedIndices.Count)
		{
			return;
		}
		int index = lviewScenarioList.SelectedIndices[0];
		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}

		System.Collections.IEnumerator mitem = this.cmenuScenarioLangs.Items.GetEnumerator();
		ToolStripMenuItem item = null;
		while (mitem.MoveNext())
		{
			item = (ToolStripMenuItem)mitem.Current;
			if (item == null)
			{
				continue;
			}

			int type = Convert.ToInt32(item.Tag);
			item.Checked = ScenarioNameExist(scenario.LanguageNames, type);
		}
	}

	/// <summary>
	/// Checked still holds what cmenuScenarioLangs_Opening set, so a checked item means this
	/// language's name is being removed.
	/// </summary>
	private unsafe void scenarioNameChangeMenu_Click(object sender, EventArgs e) {
		if (1 != lviewScenarioList.SelectedIndices.Count)
		{
			return;
		}
		int index = lviewScenarioList.SelectedIndices[0];

		ToolStripMenuItem item = null;
		item = (ToolStripMenuItem)sender;
		if (item == null)
		{
			return;
		}

		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}

		ArrayList names = scenario.LanguageNames;
		if (names == null)
		{
			return;
		}

		MarkDirty();
		int type = Convert.ToInt32(item.Tag);

		if (item.Checked)
		{
			for (int i = 0; i < names.Count; i++)
			{
				ScenarioName name = (ScenarioName)names[i];
				if (name == null)
				{
					return;
				}

				if (name.LanguageId == type)
				{
					names.RemoveAt(i);
				}
			}

			SetupScenarioNameInfo();
			buttonEditName.Enabled = false;
		}
		else
		{
			// Inserts before the first name with a larger LanguageId, keeping the list ascending.
			// Example: existing 1 and 5 with new 3 gives position 1 and row 2, since row 0 is the
			// default name. Cancelling the prompt stores an empty name, which FormClosing reports.
			int index2 = -1;
			for (int i = 0; i < names.Count; i++)
			{
				ScenarioName name = ((ScenarioName)names[i]);
				if (name == null)
				{
					continue;
				}

				if (name.LanguageId > type)
				{
					index2 = i;
					break;
				}
			}
			if (index2 == -1)
			{
				index2 = names.Count;
			}

			ScenarioName newName = new ScenarioName();
			newName.LanguageId = ((ushort)type);
			newName.Name = InputScenarioName(type, "");
			names.Insert(index2, newName);

			SetupScenarioNameInfo();
			lviewScenarioNames.Items[index2 + 1].Selected = true;
			lviewScenarioNames.Items[index2 + 1].Focused = true;
			lviewScenarioNames.Focus();
		}
	}

	/// <summary>
	/// The new count must be between 1 and Module1.aqo(_titleId) and differ from the current one.
	/// Growing from 7 to 10 adds IDs 7, 8 and 9 in group 0 and appends them to every sequence. They
	/// are used unless the dialog's unused option was checked.
	/// </summary>
	private unsafe void buttonChunkCount_Click(object sender, EventArgs e)
	{
		PlayGoChunkCountSettingDialog dialog = new PlayGoChunkCountSettingDialog(_titleId, _chunkCount);
		if (DialogResult.OK != dialog.ShowDialog())
		{
			dialog.Dispose();
			return;
		}

		int i = 0, i2 = 0, count = 0, start = 0;
		int newNum = dialog.GetChunkCount();
		if ((newNum <= 0) || (Module1.aqo(_titleId) < newNum) || (newNum == _chunkCount)) { dialog.Dispose(); return; }
		bool add = false, createUnused = dialog.IsCreateUnusedChecked();
		dialog.Dispose();

		if (_chunkCount < newNum)
		{
			add = true;
			count = newNum - _chunkCount;
			start = _chunkCount;
		}
		else
		{
			count = _chunkCount - newNum;
			start = _chunkCount - count;
		}

		if (add)
		{
			for (i = 0; i < (*_chunkInfo).Length; i++)
			{
				if (!(*_chunkInfo)[i].IsUsed && ((*_chunkInfo)[i].ScenarioSlot == 65535) && (start <= (*_chunkInfo)[i].ChunkId))
				{
					DeleteChunk(i);
					break;
				}
			}
			for (i = 0; i < count; i++)
			{
				AddChunk(start + i, NewChunkLabel(), 0, !createUnused);
				AddChunkToScenarios(start + i);
			}
		}
		else
		{
			// Shrinking from 10 to 7 marks used chunks 7 to 9 unused and removes those IDs from
			// every sequence, clamping the counts. The entries themselves stay in the array.
			for (i = 0; i < (*_chunkInfo).Length; i++)
			{
				if ((*_chunkInfo)[i].IsUsed && (start <= (*_chunkInfo)[i].ChunkId) && ((*_chunkInfo)[i].ChunkId < _chunkCount))
				{
					(*_chunkInfo)[i].IsUsed = false;
				}
			}
			for (i2 = 0; i2 < count; i2++)
			{
				RemoveChunkFromScenarios(start + i2);
			}
		}

		IComparer comp = new ChunkComparer();
		Array.Sort(*_chunkInfo, comp);
		_chunkCount = newNum;
		MarkDirty();
		SetupChunkTreeList(65535, 65535);
		ClearChunkInfo();
		SetupChunkTreeButton();
		SetupChunkCount();
		ShowStateChunks();
		ShowLoadSeqList();
	}

	private void comboDefLang_SelectionChangeCommitted(object sender, EventArgs e) {
		SetDefLang();
	}

	private void tviewChunkList_KeyUp(object sender, KeyEventArgs e) {
		if (e.KeyCode == Keys.Delete)
		{
			DeleteUsedChunk();
		}
	}

	/// <summary>
	/// Filling the label box and location combo raises their change handlers. Those handlers return
	/// early because the values already match the chunk, so selecting a node does not mark the
	/// dialog dirty.
	/// </summary>
	private void tviewChunkList_AfterSelect(object sender, TreeViewEventArgs e) {
		ChunkInfo chunk = null;

		TreeNode node = tviewChunkList.SelectedNode;

		if (node.Parent != null)
		{
			chunk = (ChunkInfo)node.Tag;
			int n = chunk.ChunkId;
			tboxChunkNo.Text = n.ToString();
			tboxChunkLabel.Text = chunk.Label;
			comboChunkLocation.SelectedIndex = chunk.GroupIndex;
		}
		else
		{
			ClearChunkInfo();
		}
		SetupChunkTreeButton();
		SetupChunkLangList();
	}

	/// <summary>
	/// A right-click selects the node under the cursor before the menu shows. On empty space it
	/// clears the selection and suppresses the menu.
	/// </summary>
	private void cmenuChunk_Opening(object sender, CancelEventArgs e) {
		TreeNode nd = null;

		Point p1 = System.Windows.Forms.Cursor.Position;
		Point p2 = tviewChunkList.PointToClient(p1);

		nd = tviewChunkList.GetNodeAt(p2);
		if (nd == null)
		{
			tviewChunkList.SelectedNode = null;
			SetupChunkTreeButton();
			e.Cancel = true;
			return;
		}

		tviewChunkList.SelectedNode = nd;
	}

	private void cmenuChunk_ItemClicked(object sender, EventArgs e) {
		ToolStripMenuItem item = null;

		item = (ToolStripMenuItem)sender;
		if (item == null)
		{
			return;
		}

		if (item == mitemAdd)
		{
			AddUsedChunk();
		}
		if (item == mitemDelete)
		{
			DeleteUsedChunk();
		}
		if (item == mitemUp)
		{
			MoveChunk(true);
		}
		if (item == mitemDown)
		{
			MoveChunk(false);
		}
	}

	private void buttonAdd_Click(object sender, EventArgs e) {
		AddUsedChunk();
	}

	private void buttonDelete_Click(object sender, EventArgs e) {
		DeleteUsedChunk();
	}

	private void buttonUp_Click(object sender, EventArgs e) {
		MoveChunk(true);
	}

	private void buttonDown_Click(object sender, EventArgs e) {
		MoveChunk(false);
	}

	/// <summary>
	/// Returns without changes when the text equals the label, which covers the assignment made by
	/// AfterSelect. A real edit updates the chunk, its tree node and its download-sequence row
	/// together.
	/// </summary>
	private void tboxChunkLabel_TextChanged(object sender, EventArgs e) {
		ChunkInfo chunk = null;
		TreeNode tnode = null, pr = null;
		string name;

		chunk = null;
		name = null;
		ListViewItem lvitem = null;

		tnode = tviewChunkList.SelectedNode;
		if (tnode == null)
		{
			return;
		}

		pr = tnode.Parent;
		if (pr == null)
		{
			return;
		}
		chunk = (ChunkInfo)tnode.Tag;
		if (chunk == null)
		{
			return;
		}
		if (!(chunk.IsUsed) || String.Compare(chunk.Label, tboxChunkLabel.Text) == 0)
		{
			return;
		}

		MarkDirty();
		if (tboxChunkLabel.Text == null)
		{
			chunk.Label = "";
		}
		else
		{
			chunk.Label = tboxChunkLabel.Text;
		}

		int n = chunk.ChunkId;
		name = "#" + n.ToString() + " : " + chunk.Label;
		tnode.Text = name;

		int i = chunk.ChunkId;
		// FindItemWithText matches by prefix, so the search text ends with the separator that
		// keeps "#1 : " from hitting "#10 : ...".
		lvitem = lviewLoadSeq.FindItemWithText("#" + i.ToString() + " : ");
		if (lvitem != null)
		{
			lvitem.Text = name;
		}
	}

	/// <summary>
	/// Chunk 0 must stay in location 0. Old and new indices are split by Module1.ᜐ(_titleId) into
	/// quotient and remainder, and either part changing needs a confirmation. Example: divisor 3,
	/// index 1 to index 4 gives quotients 0 and 1. Resetting SelectedIndex on a No re-enters this
	/// handler, which then returns at the equality test.
	/// </summary>
	private void comboChunkLocation_SelectedIndexChanged(object sender, EventArgs e) {
		ChunkInfo chunk = null;
		int index2 = -1;
		TreeNode tnode = null, pr = null;
		int loc1, loc2, loc3, loc4;

		chunk = null;
		tnode = tviewChunkList.SelectedNode;
		if (tnode == null)
		{
			return;
		}
		pr = tnode.Parent;
		if (pr == null)
		{
			return;
		}
		chunk = (ChunkInfo)tnode.Tag;

		index2 = comboChunkLocation.SelectedIndex;
		if ((chunk.ChunkId == 0) && (index2 != 0))
		{
			MessageBox.Show(Module1.ᜑ(2147520548u),
				"Changing location", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			comboChunkLocation.SelectedIndex = 0;
			return;
		}
		loc1 = chunk.GroupIndex / Module1.ᜐ(_titleId);
		loc2 = index2 / Module1.ᜐ(_titleId);
		loc3 = chunk.GroupIndex % Module1.ᜐ(_titleId);
		loc4 = index2 % Module1.ᜐ(_titleId);

		if (loc1 == loc2 && loc3 == loc4)
		{
			return;
		}
		else if (loc1 == loc2 && loc3 != loc4)
		{
			if (DialogResult.Yes != MessageBox.Show(this, Module1.ᜑ(536907787u),
				"Changing location", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
			{
				comboChunkLocation.SelectedIndex = (chunk.GroupIndex);
				return;
			}
		}
		else if (loc1 != loc2)
		{
			if (DialogResult.Yes != MessageBox.Show(this, Module1.ᜑ(536907788u),
				"Changing location", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
			{
				comboChunkLocation.SelectedIndex = (chunk.GroupIndex);
				return;
			}
		}

		MarkDirty();
		chunk.GroupIndex = comboChunkLocation.SelectedIndex;
		int i;
		// Counts target-group children with lower IDs, as AddUsedChunk does, to find the moved
		// chunk's row after the rebuild.
		for (i = 0; i < tviewChunkList.Nodes[index2].GetNodeCount(false); i++)
		{
			if (((ChunkInfo)tviewChunkList.Nodes[index2].Nodes[i].Tag).ChunkId > chunk.ChunkId)
			{
				break;
			}
		}
		SetupChunkTreeList(index2, i);
		SetupChunkTreeButton();
	}

	private void checkedLBoxChunkLang_Leave(object sender, EventArgs e) {
		checkedLBoxChunkLang.ClearSelected();
	}

	/// <summary>
	/// The help category number depends only on which tab is showing.
	/// </summary>
	private void HelpButtonByTab() {
		int data_category = 14001;
		if (tabCtrl.SelectedTab == tabChunk)
		{
			data_category = 14005;
		}
		else if (tabCtrl.SelectedTab == tabScenario)
		{
			data_category = 14006;
		}

		AppUtilities.ShowHelp(data_category);
	}

	private void lviewLoadSeq_SelectedIndexChanged(object sender, EventArgs e) {
		SetupScenarioButtons();
	}

	/// <summary>
	/// Going from entry 0 to entry 1 adds a second scenario. Going from 1 to 0 drops the last
	/// scenario and forces the survivor to type 1. Any other change, including from the unmatched
	/// -1 state, replaces every scenario with fresh ones and resets the default to 0. A No restores
	/// the previous combo entry.
	/// </summary>
	private unsafe void comboScenarioTypes_SelectionChangeCommitted(object sender, EventArgs e) {
		int indexOld = ScenarioTypeIndex();
		int indexNew = comboScenarioTypes.SelectedIndex;

		if (indexOld == indexNew)
		{
			return;
		}
		if (indexOld == 0 && indexNew == 1)
		{
			AddScenarioType(false);
		}
		else if (indexOld == 1 && indexNew == 0)
		{
			if (DialogResult.Yes != MessageBox.Show(this, Module1.ᜑ(536907789u),
				"Changing scenario types", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
			{
				comboScenarioTypes.SelectedIndex = indexOld;
				return;
			}
			DeleteScenarioType((*_scenarioInfo).Count - 1);
			if ((*_scenarioInfo).Count != 0)
			{
				((ScenarioInfo)(*_scenarioInfo)[0]).ScenarioType = 1;
			}
		}
		else
		{
			if (DialogResult.Yes != MessageBox.Show(this, Module1.ᜑ(536907794u),
				"Changing scenario types", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
			{
				comboScenarioTypes.SelectedIndex = indexOld;
				return;
			}
			int numScenarios2 = 0;
			if (indexNew == 0)
			{
				numScenarios2 = 1;
			}
			else
			{
				numScenarios2 = 2;
			}

			(*_scenarioInfo).Clear();
			for (int i = 0; i < numScenarios2; i++)
			{
				if (indexNew == 2)
				{
					AddScenarioType(true);
				}
				else
				{
					AddScenarioType(false);
				}
			}
			*_defaultScenario = 0;
		}

		MarkDirty();
		*_numScenarios = (*_scenarioInfo).Count;
		SetupScenarioList();
		lviewScenarioList.Items[0].Selected = true;
	}

	private void lviewScenarioNames_SelectedIndexChanged(object sender, EventArgs e) {
		buttonEditName.Enabled = (lviewScenarioNames.SelectedIndices.Count == 1);
	}

	private void buttonListUp_Click(object sender, EventArgs e) {
		UpDownScenarios(true);
	}

	private void buttonListDown_Click(object sender, EventArgs e) {
		UpDownScenarios(false);
	}

	private void buttonEditName_Click(object sender, EventArgs e) {
		EditScenarioName();
	}

	private void lviewScenarioNames_ItemActivate(object sender, EventArgs e) {
		EditScenarioName();
	}

	/// <summary>
	/// Each helper reads the selection itself. After a reorder this reloads every per-scenario
	/// panel from the list.
	/// </summary>
	private unsafe void lviewScenarioList_SelectedIndexChanged(object sender, EventArgs e) {
		SetupScenarioButtons();
		ShowScenarioSettingTitle();
		ShowStateDefaultScenario();
		ShowScenarioLabel();
		ShowStateChunks();
		SetupScenarioNameInfo();
		ShowLoadSeqList();
	}

	/// <summary>
	/// Checking makes the selected scenario the default. Unchecking the default hands the role to
	/// index 1, or to 0 if it was 1. Every non-default scenario then loses its disc setting,
	/// matching ShowStateChunks, which enables the disc radios only for the default.
	/// </summary>
	private unsafe void cboxDefScenario_CheckedChanged(object sender, EventArgs e) {
		if (lviewScenarioList.SelectedIndices.Count != 1)
		{
			return;
		}
		int index = lviewScenarioList.SelectedIndices[0];

		if ((index != *_defaultScenario) && cboxDefScenario.Checked)
		{
			*_defaultScenario = index;
		}
		else if ((index == *_defaultScenario) && !cboxDefScenario.Checked)
		{
			if (*_defaultScenario == 0)
			{
				*_defaultScenario = 1;
			}
			else
			{
				*_defaultScenario = 0;
			}
		}
		else
		{
			return;
		}

		MarkDirty();

		for (int i = 0; i < *_numScenarios; i++)
		{
			if (i == *_defaultScenario)
			{
				continue;
			}

			ScenarioInfo scenario2 = (ScenarioInfo)(*_scenarioInfo)[i];
			if (scenario2 != null)
			{
				scenario2.DiscChunks = 0;
				scenario2.DiscType = DiscKind.NotSpecified;
			}
		}

		SetupScenarioList();
		lviewScenarioList.Items[index].Selected = true;
	}

	/// <summary>
	/// Shared by both count combos. The selected index plus one is stored. With SameAsDownload,
	/// DiscChunks follows InitialChunks, so the two never drift apart.
	/// </summary>
	private unsafe void comboIniChunkTypes_SelectionChangeCommitted(object sender, EventArgs e) {
		ScenarioInfo scenario = null;
		ComboBox cbox = (ComboBox)sender;

		if (1 != lviewScenarioList.SelectedIndices.Count)
		{
			return;
		}
		int index = lviewScenarioList.SelectedIndices[0];
		scenario = (ScenarioInfo)(*this._scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}

		if (cbox == comboIniChunk)
		{
			MarkDirty();

			scenario.InitialChunks = comboIniChunk.SelectedIndex + 1;
			if (scenario.DiscType == DiscKind.SameAsDownload)
			{
				scenario.DiscChunks = comboIniChunk.SelectedIndex + 1;
			}
		}
		else if ((cbox == comboIniChunkDisc) && (scenario.DiscType == DiscKind.Different))
		{
			MarkDirty();

			scenario.DiscChunks = comboIniChunkDisc.SelectedIndex + 1;
		}
	}

	/// <summary>
	/// Both radios involved in a switch raise this event. Only the newly checked one acts. The
	/// dialog is marked dirty only when DiscChunks or DiscType actually changed, so refreshes from
	/// ShowStateChunks stay quiet unless they normalize a value.
	/// </summary>
	private unsafe void initialChunkDisc_CheckedChanged(object sender, EventArgs e) {
		ScenarioInfo scenario = null;
		RadioButton radio = (RadioButton)sender;

		if (!radio.Checked) { return; }
		if (1 != lviewScenarioList.SelectedIndices.Count) { return; }
		int index = lviewScenarioList.SelectedIndices[0];
		scenario = (ScenarioInfo)(*this._scenarioInfo)[index];
		if (scenario == null) { return; }

		int nOldDiscChunks = scenario.DiscChunks;
		DiscKind nDiscType = scenario.DiscType;

		if (radio == radioIniChunkDiscNoSet)
		{
			scenario.DiscChunks = 0;
			scenario.DiscType = DiscKind.NotSpecified;
			comboIniChunkDisc.Enabled = false;
			comboIniChunkDisc.SelectedIndex = -1;
		}
		else if (radio == radioIniChunkDiscSameNum)
		{
			scenario.DiscChunks = scenario.InitialChunks;
			scenario.DiscType = DiscKind.SameAsDownload;
			comboIniChunkDisc.Enabled = false;
			comboIniChunkDisc.SelectedIndex = -1;
		}
		else if (radio == radioIniChunkDiscDiffNum)
		{
			if (scenario.DiscChunks == 0)
			{
				scenario.DiscChunks = 1;
			}
			scenario.DiscType = DiscKind.Different;
			comboIniChunkDisc.Enabled = true;
			comboIniChunkDisc.SelectedIndex = scenario.DiscChunks - 1;
		}
		else
		{
			Module1.ᜅ();
		}

		if (nOldDiscChunks != scenario.DiscChunks || nDiscType != scenario.DiscType)
		{
			MarkDirty();
		}
	}

	/// <summary>
	/// The comparison keeps ShowScenarioLabel's assignment of the same text from marking the dialog
	/// dirty.
	/// </summary>
	private unsafe void tboxScenarioLabel_TextChanged(object sender, EventArgs e) {
		ScenarioInfo scenario = null;
		String label = null;

		if (1 != lviewScenarioList.SelectedIndices.Count)
		{
			return;
		}
		int index = lviewScenarioList.SelectedIndices[0];
		scenario = (ScenarioInfo)(*this._scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}

		label = scenario.Label;
		if (label != tboxScenarioLabel.Text) { MarkDirty(); }
		scenario.Label = tboxScenarioLabel.Text;
	}

	private void buttonMoveUp_Click(object sender, EventArgs e) {
		UpDownLoadSeq(true);
	}

	private void buttonMoveDown_Click(object sender, EventArgs e) {
		UpDownLoadSeq(false);
	}

	private void LoadSeqMenu_Click(object sender, EventArgs e) {
		ToolStripMenuItem item = null;
		item = (ToolStripMenuItem)sender;
		if (item == null)
		{
			return;
		}

		if (item == this.mitemMoveUp)
		{
			UpDownLoadSeq(true);
		}
		if (item == this.mitemMoveDown)
		{
			UpDownLoadSeq(false);
		}
	}

	/// <summary>
	/// The dragged payload is the list's SelectedIndices collection, which is the type
	/// listView_DragOver and the drop handlers test for.
	/// </summary>
	private void listView_ItemDrag(object sender, ItemDragEventArgs e) {
		ListView lview = (ListView)sender;
		if (lview == null || lview.SelectedItems.Count == 0)
		{
			return;
		}
		lview.DoDragDrop(lview.SelectedIndices, DragDropEffects.Move);
	}

	/// <summary>
	/// Allows a drop only on the list that has focus, which is the list the drag started from, and
	/// only onto an unselected item. Empty space and the dragged items themselves are refused.
	/// </summary>
	private void listView_DragOver(object sender, DragEventArgs e) {
		if (!e.Data.GetDataPresent(typeof(ListView.SelectedIndexCollection)))
		{
			e.Effect = DragDropEffects.None;
			return;
		}

		ListView source = (ListView)sender;
		if (source == null)
		{
			return;
		}

		ListView focused = null;
		if (lviewScenarioList.Focused)
		{
			focused = lviewScenarioList;
		}
		else if (lviewLoadSeq.Focused)
		{
			focused = lviewLoadSeq;
		}

		if (source != focused)
		{
			e.Effect = DragDropEffects.None;
			return;
		}

		Point pt = focused.PointToClient(new Point(e.X, e.Y));
		ListViewItem item = focused.GetItemAt(pt.X, pt.Y);
		if (item == null || item.Selected)
		{
			e.Effect = DragDropEffects.None;
		}
		else
		{
			e.Effect = DragDropEffects.Move;
		}
	}

	/// <summary>
	/// Moves the selected IDs so they end just before the dropped-on row. Row 0 is fixed. Example:
	/// A B C D E with B and C dropped on E gives A D B C E. D and E dropped on B gives A D E B C.
	/// Each upward insert bumps dest so later items follow in order.
	/// </summary>
	private unsafe void lviewLoadSeq_DragDrop(object sender, DragEventArgs e) {
		int focusIndex = 0;
		ListView lview = (ListView)sender;
		if (lview == null)
		{
			return;
		}
		if (!e.Data.GetDataPresent(typeof(ListView.SelectedIndexCollection)))
		{
			return;
		}
		if (lview != lviewLoadSeq)
		{
			return;
		}
		if (lviewScenarioList.SelectedIndices.Count != 1)
		{
			return;
		}

		int index = lviewScenarioList.SelectedIndices[0];
		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[index];
		if (scenario == null)
		{
			return;
		}
		ArrayList ids = scenario.ChunkIds;
		if (ids == null)
		{
			return;
		}

		Point pt = lview.PointToClient(new Point(e.X, e.Y));
		ListViewItem target = lview.GetItemAt(pt.X, pt.Y);
		if (target == null)
		{
			return;
		}
		int dest = target.Index;
		if (lview.SelectedIndices[0] == 0 || dest == 0)
		{
			MessageBox.Show(Module1.ᜑ(2147520547u), "Edit download sequence", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}

		MarkDirty();
		int count = lview.SelectedItems.Count;
		for (int i = 0; i < count; i++)
		{
			ListViewItem item = lview.SelectedItems[i];
			if (item == null)
			{
				return;
			}
			int id = (int)item.Tag;
			for (int j = 0; j < ids.Count; j++)
			{
				if (id == (int)ids[j])
				{
					ids.RemoveAt(j);
					if (j < dest)
					{
						ids.Insert(dest - 1, id);
						break;
					}
					if (j > dest)
					{
						ids.Insert(dest, id);
						dest++;
						break;
					}
				}
			}
		}

		// The scan starts at 1 because row 0 cannot move. When the focused ID is not found, focus
		// goes to row 0.
		int focusId = (int)lview.FocusedItem.Tag;
		for (int j = 1; j < ids.Count; j++)
		{
			if (focusId == (int)ids[j])
			{
				focusIndex = j;
				break;
			}
		}

		ShowLoadSeqList();
		for (int k = count; k > 0; k--)
		{
			lview.SelectedIndices.Add(dest - k);
		}
		lviewLoadSeq.Items[focusIndex].Focused = true;
		lviewLoadSeq.Focus();
	}

	/// <summary>
	/// Moves one scenario and remaps the default index. Example: rows 0 to 2 with default 1,
	/// dragging row 0 onto row 2, inserts at 1 and shifts the default down to 0.
	/// </summary>
	private unsafe void lviewScenarioList_DragDrop(object sender, DragEventArgs e) {
		if (lviewScenarioList.SelectedItems.Count != 1)
		{
			return;
		}
		ListViewItem selected = lviewScenarioList.SelectedItems[0];
		if (selected == null)
		{
			return;
		}
		int from = selected.Index;

		Point pt = lviewScenarioList.PointToClient(new Point(e.X, e.Y));
		ListViewItem target = lviewScenarioList.GetItemAt(pt.X, pt.Y);
		if (target == null)
		{
			return;
		}
		int to = target.Index;

		ScenarioInfo scenario = (ScenarioInfo)(*_scenarioInfo)[from];
		if (scenario == null)
		{
			return;
		}

		MarkDirty();
		int newIndex = -1;
		(*_scenarioInfo).RemoveAt(from);
		if (from < to)
		{
			(*_scenarioInfo).Insert(to - 1, scenario);
			if (*_defaultScenario == from)
			{
				*_defaultScenario = to - 1;
			}
			else if (from < *_defaultScenario && *_defaultScenario <= to - 1)
			{
				*_defaultScenario = *_defaultScenario - 1;
			}
			newIndex = to - 1;
		}
		else if (from > to)
		{
			(*_scenarioInfo).Insert(to, scenario);
			if (*_defaultScenario == from)
			{
				*_defaultScenario = to;
			}
			else if (to <= *_defaultScenario && *_defaultScenario < from)
			{
				*_defaultScenario = *_defaultScenario + 1;
			}
			newIndex = to;
		}

		SetupScenarioList();
		lviewScenarioList.SelectedIndices.Add(newIndex);
	}

	private void splitContainer1_SizeChanged(object sender, EventArgs e) {
		AdjustSplitter();
	}

	/// <summary>
	/// Cancelling stops the standard help behavior, and the tab-specific help is shown instead.
	/// </summary>
	private void ChunkInfoDialog_HelpButtonClicked(object sender, CancelEventArgs e) {
		e.Cancel = true;
		HelpButtonByTab();
	}

	protected override void Dispose(bool disposing) {
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The three disc radios, the two count combos and both drag-enabled lists each share a
	/// handler. Those handlers tell their sender apart by reference. buttonOK's DialogResult of OK
	/// is what sends FormClosing into validation.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		this.groupBox1 = new GroupBox();
		this.groupBox3 = new GroupBox();
		this.label8 = new Label();
		this.comboDefLang = new ComboBox();
		this.label1 = new Label();
		this.label2 = new Label();
		this.labelNumSupportLangs = new Label();
		this.buttonAddDelLangs = new Button();
		this.buttonChunkCount = new Button();
		this.labelChunkCount = new Label();
		this.label14 = new Label();
		this.cmenuLangs = new ContextMenuStrip(this.components);
		this.groupBox2 = new GroupBox();
		this.label6 = new Label();
		this.checkedLBoxChunkLang = new CheckedListBox();
		this.buttonDown = new Button();
		this.buttonUp = new Button();
		this.buttonDelete = new Button();
		this.buttonAdd = new Button();
		this.tboxChunkLabel = new TextBox();
		this.tboxChunkNo = new TextBox();
		this.comboChunkLocation = new ComboBox();
		this.tviewChunkList = new TreeView();
		this.cmenuChunk = new ContextMenuStrip(this.components);
		this.mitemAdd = new ToolStripMenuItem();
		this.mitemDelete = new ToolStripMenuItem();
		this.toolStripSeparator1 = new ToolStripSeparator();
		this.mitemUp = new ToolStripMenuItem();
		this.mitemDown = new ToolStripMenuItem();
		this.label5 = new Label();
		this.label4 = new Label();
		this.label3 = new Label();
		this.buttonOK = new Button();
		this.buttonCancel = new Button();
		this.tabCtrl = new TabControl();
		this.tabChunk = new TabPage();
		this.tabScenario = new TabPage();
		this.buttonListDown = new Button();
		this.buttonListUp = new Button();
		this.lviewScenarioList = new ListView();
		this.columnHeader2 = new ColumnHeader();
		this.label13 = new Label();
		this.comboScenarioTypes = new ComboBox();
		this.label7 = new Label();
		this.gboxSetting = new GroupBox();
		this.splitContainer1 = new SplitContainer();
		this.buttonAddDelNames = new Button();
		this.buttonEditName = new Button();
		this.lviewScenarioNames = new ListView();
		this.columnHeader3 = new ColumnHeader();
		this.columnHeader4 = new ColumnHeader();
		this.label9 = new Label();
		this.cboxDefScenario = new CheckBox();
		this.radioIniChunkDiscDiffNum = new RadioButton();
		this.radioIniChunkDiscSameNum = new RadioButton();
		this.radioIniChunkDiscNoSet = new RadioButton();
		this.comboIniChunkDisc = new ComboBox();
		this.label15 = new Label();
		this.lviewLoadSeq = new ListView();
		this.columnHeader1 = new ColumnHeader();
		this.comenuLoadSeq = new ContextMenuStrip(this.components);
		this.mitemMoveUp = new ToolStripMenuItem();
		this.mitemMoveDown = new ToolStripMenuItem();
		this.label11 = new Label();
		this.tboxScenarioLabel = new TextBox();
		this.buttonMoveUp = new Button();
		this.buttonMoveDown = new Button();
		this.label12 = new Label();
		this.label10 = new Label();
		this.comboIniChunk = new ComboBox();
		this.cmenuScenarioLangs = new ContextMenuStrip(this.components);
		this.groupBox1.SuspendLayout();
		this.groupBox3.SuspendLayout();
		this.groupBox2.SuspendLayout();
		this.cmenuChunk.SuspendLayout();
		this.tabCtrl.SuspendLayout();
		this.tabChunk.SuspendLayout();
		this.tabScenario.SuspendLayout();
		this.gboxSetting.SuspendLayout();
		this.splitContainer1.Panel1.SuspendLayout();
		this.splitContainer1.Panel2.SuspendLayout();
		this.splitContainer1.SuspendLayout();
		this.comenuLoadSeq.SuspendLayout();
		this.SuspendLayout();
		// 
		// groupBox1
		// 
		this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.groupBox1.BackColor = Color.Transparent;
		this.groupBox1.Controls.Add(this.groupBox3);
		this.groupBox1.Controls.Add(this.buttonChunkCount);
		this.groupBox1.Controls.Add(this.labelChunkCount);
		this.groupBox1.Controls.Add(this.label14);
		this.groupBox1.Location = new Point(6, 6);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new Size(501, 172);
		this.groupBox1.TabIndex = 0;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Common Setting";
		// 
		// groupBox3
		// 
		this.groupBox3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.groupBox3.Controls.Add(this.label8);
		this.groupBox3.Controls.Add(this.comboDefLang);
		this.groupBox3.Controls.Add(this.label1);
		this.groupBox3.Controls.Add(this.label2);
		this.groupBox3.Controls.Add(this.labelNumSupportLangs);
		this.groupBox3.Controls.Add(this.buttonAddDelLangs);
		this.groupBox3.Location = new Point(18, 18);
		this.groupBox3.Name = "groupBox3";
		this.groupBox3.Size = new Size(471, 113);
		this.groupBox3.TabIndex = 0;
		this.groupBox3.TabStop = false;
		this.groupBox3.Text = "Language Options for Chunks";
		// 
		// label8
		// 
		this.label8.Font = new Font("MS UI Gothic", 8F);
		this.label8.Location = new Point(11, 92);
		this.label8.Name = "label8";
		this.label8.Size = new Size(454, 15);
		this.label8.TabIndex = 5;
		this.label8.Text = "The Language Options for Chunks are not applicable to the Scenario Names in the Scenario Tab.";
		// 
		// comboDefLang
		// 
		this.comboDefLang.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboDefLang.Enabled = false;
		this.comboDefLang.FormattingEnabled = true;
		this.comboDefLang.Location = new Point(174, 56);
		this.comboDefLang.Name = "comboDefLang";
		this.comboDefLang.Size = new Size(207, 20);
		this.comboDefLang.TabIndex = 4;
		this.comboDefLang.SelectionChangeCommitted += new EventHandler(this.comboDefLang_SelectionChangeCommitted);
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new Point(48, 25);
		this.label1.Name = "label1";
		this.label1.Size = new Size(120, 12);
		this.label1.TabIndex = 0;
		this.label1.Text = "Supported Languages :";
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Location = new Point(68, 59);
		this.label2.Name = "label2";
		this.label2.Size = new Size(100, 12);
		this.label2.TabIndex = 3;
		this.label2.Text = "Default Language :";
		// 
		// labelNumSupportLangs
		// 
		this.labelNumSupportLangs.AutoSize = true;
		this.labelNumSupportLangs.Location = new Point(174, 25);
		this.labelNumSupportLangs.Name = "labelNumSupportLangs";
		this.labelNumSupportLangs.Size = new Size(17, 12);
		this.labelNumSupportLangs.TabIndex = 1;
		this.labelNumSupportLangs.Text = "00";
		// 
		// buttonAddDelLangs
		// 
		this.buttonAddDelLangs.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.buttonAddDelLangs.Location = new Point(307, 20);
		this.buttonAddDelLangs.Name = "buttonAddDelLangs";
		this.buttonAddDelLangs.Size = new Size(153, 23);
		this.buttonAddDelLangs.TabIndex = 2;
		this.buttonAddDelLangs.Text = "Add/Delete Languages ...";
		this.buttonAddDelLangs.UseVisualStyleBackColor = true;
		this.buttonAddDelLangs.Click += new EventHandler(this.buttonAddDelLangs_Click);
		// 
		// buttonChunkCount
		// 
		this.buttonChunkCount.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.buttonChunkCount.Location = new Point(325, 140);
		this.buttonChunkCount.Name = "buttonChunkCount";
		this.buttonChunkCount.Size = new Size(153, 23);
		this.buttonChunkCount.TabIndex = 3;
		this.buttonChunkCount.Text = "Change ...";
		this.buttonChunkCount.UseVisualStyleBackColor = true;
		this.buttonChunkCount.Click += new EventHandler(this.buttonChunkCount_Click);
		// 
		// labelChunkCount
		// 
		this.labelChunkCount.AutoSize = true;
		this.labelChunkCount.Location = new Point(192, 145);
		this.labelChunkCount.Name = "labelChunkCount";
		this.labelChunkCount.Size = new Size(77, 12);
		this.labelChunkCount.TabIndex = 2;
		this.labelChunkCount.Text = "000 (000/000)";
		// 
		// label14
		// 
		this.label14.AutoSize = true;
		this.label14.Location = new Point(29, 145);
		this.label14.Name = "label14";
		this.label14.Size = new Size(157, 12);
		this.label14.TabIndex = 1;
		this.label14.Text = "Total Chunks (used/unused) :";
		// 
		// cmenuLangs
		// 
		this.cmenuLangs.Name = "cmenuLangs";
		this.cmenuLangs.ShowCheckMargin = true;
		this.cmenuLangs.ShowImageMargin = false;
		this.cmenuLangs.ShowItemToolTips = false;
		this.cmenuLangs.Size = new Size(61, 4);
		this.cmenuLangs.Opening += new CancelEventHandler(this.cmenuLangs_Opening);
		// 
		// groupBox2
		// 
		this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.groupBox2.BackColor = Color.Transparent;
		this.groupBox2.Controls.Add(this.label6);
		this.groupBox2.Controls.Add(this.checkedLBoxChunkLang);
		this.groupBox2.Controls.Add(this.buttonDown);
		this.groupBox2.Controls.Add(this.buttonUp);
		this.groupBox2.Controls.Add(this.buttonDelete);
		this.groupBox2.Controls.Add(this.buttonAdd);
		this.groupBox2.Controls.Add(this.tboxChunkLabel);
		this.groupBox2.Controls.Add(this.tboxChunkNo);
		this.groupBox2.Controls.Add(this.comboChunkLocation);
		this.groupBox2.Controls.Add(this.tviewChunkList);
		this.groupBox2.Controls.Add(this.label5);
		this.groupBox2.Controls.Add(this.label4);
		this.groupBox2.Controls.Add(this.label3);
		this.groupBox2.Location = new Point(6, 188);
		this.groupBox2.Name = "groupBox2";
		this.groupBox2.Size = new Size(501, 436);
		this.groupBox2.TabIndex = 1;
		this.groupBox2.TabStop = false;
		this.groupBox2.Text = "Individual Chunk Setting";
		// 
		// label6
		// 
		this.label6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.label6.AutoSize = true;
		this.label6.Location = new Point(291, 151);
		this.label6.Name = "label6";
		this.label6.Size = new Size(120, 12);
		this.label6.TabIndex = 8;
		this.label6.Text = "Supported Languages :";
		// 
		// checkedLBoxChunkLang
		// 
		this.checkedLBoxChunkLang.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
		this.checkedLBoxChunkLang.CheckOnClick = true;
		this.checkedLBoxChunkLang.Enabled = false;
		this.checkedLBoxChunkLang.FormattingEnabled = true;
		this.checkedLBoxChunkLang.Location = new Point(297, 174);
		this.checkedLBoxChunkLang.Name = "checkedLBoxChunkLang";
		this.checkedLBoxChunkLang.Size = new Size(192, 214);
		this.checkedLBoxChunkLang.TabIndex = 9;
		this.checkedLBoxChunkLang.ItemCheck += new ItemCheckEventHandler(this.checkedLBoxChunkLang_ItemCheck);
		this.checkedLBoxChunkLang.Leave += new EventHandler(this.checkedLBoxChunkLang_Leave);
		// 
		// buttonDown
		// 
		this.buttonDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.buttonDown.Enabled = false;
		this.buttonDown.Location = new Point(309, 404);
		this.buttonDown.Name = "buttonDown";
		this.buttonDown.Size = new Size(52, 23);
		this.buttonDown.TabIndex = 0;
		this.buttonDown.Text = "Down";
		this.buttonDown.UseVisualStyleBackColor = true;
		this.buttonDown.Click += new EventHandler(this.buttonDown_Click);
		// 
		// buttonUp
		// 
		this.buttonUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.buttonUp.Enabled = false;
		this.buttonUp.Location = new Point(250, 404);
		this.buttonUp.Name = "buttonUp";
		this.buttonUp.Size = new Size(52, 23);
		this.buttonUp.TabIndex = 12;
		this.buttonUp.Text = "Up";
		this.buttonUp.UseVisualStyleBackColor = true;
		this.buttonUp.Click += new EventHandler(this.buttonUp_Click);
		// 
		// buttonDelete
		// 
		this.buttonDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.buttonDelete.Enabled = false;
		this.buttonDelete.Location = new Point(124, 404);
		this.buttonDelete.Name = "buttonDelete";
		this.buttonDelete.Size = new Size(120, 23);
		this.buttonDelete.TabIndex = 11;
		this.buttonDelete.Text = "Delete Used Chunk";
		this.buttonDelete.UseVisualStyleBackColor = true;
		this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
		// 
		// buttonAdd
		// 
		this.buttonAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.buttonAdd.Enabled = false;
		this.buttonAdd.Location = new Point(18, 404);
		this.buttonAdd.Name = "buttonAdd";
		this.buttonAdd.Size = new Size(100, 23);
		this.buttonAdd.TabIndex = 10;
		this.buttonAdd.Text = "Add Used Chunk";
		this.buttonAdd.UseVisualStyleBackColor = true;
		this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
		// 
		// tboxChunkLabel
		// 
		this.tboxChunkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.tboxChunkLabel.Enabled = false;
		this.tboxChunkLabel.Location = new Point(297, 84);
		this.tboxChunkLabel.MaxLength = 63;
		this.tboxChunkLabel.Name = "tboxChunkLabel";
		this.tboxChunkLabel.Size = new Size(192, 19);
		this.tboxChunkLabel.TabIndex = 5;
		this.tboxChunkLabel.TextChanged += new EventHandler(this.tboxChunkLabel_TextChanged);
		// 
		// tboxChunkNo
		// 
		this.tboxChunkNo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.tboxChunkNo.Enabled = false;
		this.tboxChunkNo.Location = new Point(349, 31);
		this.tboxChunkNo.MaxLength = 3;
		this.tboxChunkNo.Name = "tboxChunkNo";
		this.tboxChunkNo.ReadOnly = true;
		this.tboxChunkNo.Size = new Size(53, 19);
		this.tboxChunkNo.TabIndex = 3;
		// 
		// comboChunkLocation
		// 
		this.comboChunkLocation.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.comboChunkLocation.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboChunkLocation.Enabled = false;
		this.comboChunkLocation.FormattingEnabled = true;
		this.comboChunkLocation.Location = new Point(349, 116);
		this.comboChunkLocation.Name = "comboChunkLocation";
		this.comboChunkLocation.Size = new Size(101, 20);
		this.comboChunkLocation.TabIndex = 7;
		this.comboChunkLocation.SelectedIndexChanged += new EventHandler(this.comboChunkLocation_SelectedIndexChanged);
		// 
		// tviewChunkList
		// 
		this.tviewChunkList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.tviewChunkList.ContextMenuStrip = this.cmenuChunk;
		this.tviewChunkList.HideSelection = false;
		this.tviewChunkList.Location = new Point(18, 21);
		this.tviewChunkList.Name = "tviewChunkList";
		this.tviewChunkList.PathSeparator = "/";
		this.tviewChunkList.Size = new Size(266, 377);
		this.tviewChunkList.TabIndex = 1;
		this.tviewChunkList.AfterSelect += new TreeViewEventHandler(this.tviewChunkList_AfterSelect);
		this.tviewChunkList.KeyUp += new KeyEventHandler(this.tviewChunkList_KeyUp);
		// 
		// cmenuChunk
		// 
		this.cmenuChunk.Items.AddRange(new ToolStripItem[] {
			this.mitemAdd,
			this.mitemDelete,
			this.toolStripSeparator1,
			this.mitemUp,
			this.mitemDown});
		this.cmenuChunk.Name = "cmenuChunk";
		this.cmenuChunk.ShowImageMargin = false;
		this.cmenuChunk.ShowItemToolTips = false;
		this.cmenuChunk.Size = new Size(163, 98);
		this.cmenuChunk.Opening += new CancelEventHandler(this.cmenuChunk_Opening);
		// 
		// mitemAdd
		// 
		this.mitemAdd.Name = "mitemAdd";
		this.mitemAdd.Size = new Size(162, 22);
		this.mitemAdd.Text = "Add Used Chunk";
		this.mitemAdd.Click += new EventHandler(this.cmenuChunk_ItemClicked);
		// 
		// mitemDelete
		// 
		this.mitemDelete.Name = "mitemDelete";
		this.mitemDelete.Size = new Size(162, 22);
		this.mitemDelete.Text = "Delete Used Chunk";
		this.mitemDelete.Click += new EventHandler(this.cmenuChunk_ItemClicked);
		// 
		// toolStripSeparator1
		// 
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new Size(159, 6);
		// 
		// mitemUp
		// 
		this.mitemUp.Name = "mitemUp";
		this.mitemUp.Size = new Size(162, 22);
		this.mitemUp.Text = "Up";
		this.mitemUp.Click += new EventHandler(this.cmenuChunk_ItemClicked);
		// 
		// mitemDown
		// 
		this.mitemDown.Name = "mitemDown";
		this.mitemDown.Size = new Size(162, 22);
		this.mitemDown.Text = "Down";
		this.mitemDown.Click += new EventHandler(this.cmenuChunk_ItemClicked);
		// 
		// label5
		// 
		this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.label5.AutoSize = true;
		this.label5.Location = new Point(291, 119);
		this.label5.Name = "label5";
		this.label5.Size = new Size(54, 12);
		this.label5.TabIndex = 6;
		this.label5.Text = "Location :";
		// 
		// label4
		// 
		this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.label4.AutoSize = true;
		this.label4.Location = new Point(291, 63);
		this.label4.Name = "label4";
		this.label4.Size = new Size(132, 12);
		this.label4.TabIndex = 4;
		this.label4.Text = "Label (for development) :";
		// 
		// label3
		// 
		this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.label3.AutoSize = true;
		this.label3.Location = new Point(291, 34);
		this.label3.Name = "label3";
		this.label3.Size = new Size(53, 12);
		this.label3.TabIndex = 2;
		this.label3.Text = "Chunk # :";
		// 
		// buttonOK
		// 
		this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.buttonOK.DialogResult = DialogResult.OK;
		this.buttonOK.Location = new Point(366, 670);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new Size(75, 23);
		this.buttonOK.TabIndex = 1;
		this.buttonOK.Text = "OK";
		this.buttonOK.UseVisualStyleBackColor = true;
		// 
		// buttonCancel
		// 
		this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.buttonCancel.DialogResult = DialogResult.Cancel;
		this.buttonCancel.Location = new Point(447, 670);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new Size(75, 23);
		this.buttonCancel.TabIndex = 2;
		this.buttonCancel.Text = "Cancel";
		this.buttonCancel.UseVisualStyleBackColor = true;
		// 
		// tabCtrl
		// 
		this.tabCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.tabCtrl.Controls.Add(this.tabChunk);
		this.tabCtrl.Controls.Add(this.tabScenario);
		this.tabCtrl.Location = new Point(7, 8);
		this.tabCtrl.Name = "tabCtrl";
		this.tabCtrl.SelectedIndex = 0;
		this.tabCtrl.Size = new Size(523, 656);
		this.tabCtrl.TabIndex = 0;
		// 
		// tabChunk
		// 
		this.tabChunk.Controls.Add(this.groupBox1);
		this.tabChunk.Controls.Add(this.groupBox2);
		this.tabChunk.Location = new Point(4, 22);
		this.tabChunk.Name = "tabChunk";
		this.tabChunk.Padding = new Padding(3);
		this.tabChunk.Size = new Size(515, 630);
		this.tabChunk.TabIndex = 0;
		this.tabChunk.Text = "Chunk";
		this.tabChunk.UseVisualStyleBackColor = true;
		// 
		// tabScenario
		// 
		this.tabScenario.Controls.Add(this.buttonListDown);
		this.tabScenario.Controls.Add(this.buttonListUp);
		this.tabScenario.Controls.Add(this.lviewScenarioList);
		this.tabScenario.Controls.Add(this.label13);
		this.tabScenario.Controls.Add(this.comboScenarioTypes);
		this.tabScenario.Controls.Add(this.label7);
		this.tabScenario.Controls.Add(this.gboxSetting);
		this.tabScenario.Location = new Point(4, 22);
		this.tabScenario.Name = "tabScenario";
		this.tabScenario.Padding = new Padding(3);
		this.tabScenario.Size = new Size(515, 630);
		this.tabScenario.TabIndex = 1;
		this.tabScenario.Text = "Scenario";
		this.tabScenario.UseVisualStyleBackColor = true;
		// 
		// buttonListDown
		// 
		this.buttonListDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.buttonListDown.Location = new Point(424, 72);
		this.buttonListDown.Name = "buttonListDown";
		this.buttonListDown.Size = new Size(75, 23);
		this.buttonListDown.TabIndex = 5;
		this.buttonListDown.Text = "Down";
		this.buttonListDown.UseVisualStyleBackColor = true;
		this.buttonListDown.Click += new EventHandler(this.buttonListDown_Click);
		// 
		// buttonListUp
		// 
		this.buttonListUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.buttonListUp.Location = new Point(424, 46);
		this.buttonListUp.Name = "buttonListUp";
		this.buttonListUp.Size = new Size(75, 23);
		this.buttonListUp.TabIndex = 4;
		this.buttonListUp.Text = "Up";
		this.buttonListUp.UseVisualStyleBackColor = true;
		this.buttonListUp.Click += new EventHandler(this.buttonListUp_Click);
		// 
		// lviewScenarioList
		// 
		this.lviewScenarioList.AllowDrop = true;
		this.lviewScenarioList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.lviewScenarioList.Columns.AddRange(new ColumnHeader[] {
			this.columnHeader2});
		this.lviewScenarioList.HeaderStyle = ColumnHeaderStyle.None;
		this.lviewScenarioList.HideSelection = false;
		this.lviewScenarioList.Location = new Point(158, 46);
		this.lviewScenarioList.MultiSelect = false;
		this.lviewScenarioList.Name = "lviewScenarioList";
		this.lviewScenarioList.Size = new Size(265, 49);
		this.lviewScenarioList.TabIndex = 3;
		this.lviewScenarioList.UseCompatibleStateImageBehavior = false;
		this.lviewScenarioList.View = View.Details;
		this.lviewScenarioList.SelectedIndexChanged += new EventHandler(this.lviewScenarioList_SelectedIndexChanged);
		this.lviewScenarioList.DragDrop += new DragEventHandler(this.lviewScenarioList_DragDrop);
		this.lviewScenarioList.ItemDrag += new ItemDragEventHandler(this.listView_ItemDrag);
		this.lviewScenarioList.DragOver += new DragEventHandler(this.listView_DragOver);
		// 
		// columnHeader2
		// 
		this.columnHeader2.Width = 260;
		// 
		// label13
		// 
		this.label13.AutoSize = true;
		this.label13.Location = new Point(74, 46);
		this.label13.Name = "label13";
		this.label13.Size = new Size(78, 12);
		this.label13.TabIndex = 2;
		this.label13.Text = "Scenario List :";
		// 
		// comboScenarioTypes
		// 
		this.comboScenarioTypes.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboScenarioTypes.DropDownWidth = 60;
		this.comboScenarioTypes.FormattingEnabled = true;
		this.comboScenarioTypes.Location = new Point(158, 14);
		this.comboScenarioTypes.Name = "comboScenarioTypes";
		this.comboScenarioTypes.Size = new Size(297, 20);
		this.comboScenarioTypes.TabIndex = 1;
		this.comboScenarioTypes.SelectionChangeCommitted += new EventHandler(this.comboScenarioTypes_SelectionChangeCommitted);
		// 
		// label7
		// 
		this.label7.AutoSize = true;
		this.label7.Location = new Point(62, 17);
		this.label7.Name = "label7";
		this.label7.Size = new Size(90, 12);
		this.label7.TabIndex = 0;
		this.label7.Text = "Scenario Types :";
		// 
		// gboxSetting
		// 
		this.gboxSetting.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.gboxSetting.Controls.Add(this.splitContainer1);
		this.gboxSetting.Location = new Point(6, 111);
		this.gboxSetting.Name = "gboxSetting";
		this.gboxSetting.Size = new Size(501, 504);
		this.gboxSetting.TabIndex = 6;
		this.gboxSetting.TabStop = false;
		this.gboxSetting.Text = "Individual Scenario Setting";
		// 
		// splitContainer1
		// 
		this.splitContainer1.Dock = DockStyle.Fill;
		this.splitContainer1.FixedPanel = FixedPanel.Panel1;
		this.splitContainer1.Location = new Point(3, 15);
		this.splitContainer1.Name = "splitContainer1";
		this.splitContainer1.Orientation = Orientation.Horizontal;
		this.splitContainer1.Panel1.Controls.Add(this.buttonAddDelNames);
		this.splitContainer1.Panel1.Controls.Add(this.buttonEditName);
		this.splitContainer1.Panel1.Controls.Add(this.lviewScenarioNames);
		this.splitContainer1.Panel1.Controls.Add(this.label9);
		this.splitContainer1.Panel1.Controls.Add(this.cboxDefScenario);
		this.splitContainer1.Panel1MinSize = 150;
		this.splitContainer1.Panel2.Controls.Add(this.radioIniChunkDiscDiffNum);
		this.splitContainer1.Panel2.Controls.Add(this.radioIniChunkDiscSameNum);
		this.splitContainer1.Panel2.Controls.Add(this.radioIniChunkDiscNoSet);
		this.splitContainer1.Panel2.Controls.Add(this.comboIniChunkDisc);
		this.splitContainer1.Panel2.Controls.Add(this.label15);
		this.splitContainer1.Panel2.Controls.Add(this.lviewLoadSeq);
		this.splitContainer1.Panel2.Controls.Add(this.label11);
		this.splitContainer1.Panel2.Controls.Add(this.tboxScenarioLabel);
		this.splitContainer1.Panel2.Controls.Add(this.buttonMoveUp);
		this.splitContainer1.Panel2.Controls.Add(this.buttonMoveDown);
		this.splitContainer1.Panel2.Controls.Add(this.label12);
		this.splitContainer1.Panel2.Controls.Add(this.label10);
		this.splitContainer1.Panel2.Controls.Add(this.comboIniChunk);
		this.splitContainer1.Panel2MinSize = 150;
		this.splitContainer1.Size = new Size(495, 486);
		this.splitContainer1.SplitterDistance = 150;
		this.splitContainer1.TabIndex = 0;
		this.splitContainer1.SizeChanged += new EventHandler(this.splitContainer1_SizeChanged);
		// 
		// buttonAddDelNames
		// 
		this.buttonAddDelNames.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.buttonAddDelNames.Location = new Point(415, 27);
		this.buttonAddDelNames.Name = "buttonAddDelNames";
		this.buttonAddDelNames.Size = new Size(75, 23);
		this.buttonAddDelNames.TabIndex = 3;
		this.buttonAddDelNames.Text = "Add/Delete";
		this.buttonAddDelNames.UseVisualStyleBackColor = true;
		this.buttonAddDelNames.Click += new EventHandler(this.buttonAddDelNames_Click);
		// 
		// buttonEditName
		// 
		this.buttonEditName.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.buttonEditName.Location = new Point(415, 56);
		this.buttonEditName.Name = "buttonEditName";
		this.buttonEditName.Size = new Size(75, 23);
		this.buttonEditName.TabIndex = 4;
		this.buttonEditName.Text = "Edit";
		this.buttonEditName.UseVisualStyleBackColor = true;
		this.buttonEditName.Click += new EventHandler(this.buttonEditName_Click);
		// 
		// lviewScenarioNames
		// 
		this.lviewScenarioNames.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.lviewScenarioNames.Columns.AddRange(new ColumnHeader[] {
			this.columnHeader3,
			this.columnHeader4});
		this.lviewScenarioNames.FullRowSelect = true;
		this.lviewScenarioNames.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		this.lviewScenarioNames.HideSelection = false;
		this.lviewScenarioNames.Location = new Point(149, 27);
		this.lviewScenarioNames.MinimumSize = new Size(265, 82);
		this.lviewScenarioNames.MultiSelect = false;
		this.lviewScenarioNames.Name = "lviewScenarioNames";
		this.lviewScenarioNames.Size = new Size(265, 117);
		this.lviewScenarioNames.TabIndex = 2;
		this.lviewScenarioNames.UseCompatibleStateImageBehavior = false;
		this.lviewScenarioNames.View = View.Details;
		this.lviewScenarioNames.ItemActivate += new EventHandler(this.lviewScenarioNames_ItemActivate);
		this.lviewScenarioNames.SelectedIndexChanged += new EventHandler(this.lviewScenarioNames_SelectedIndexChanged);
		// 
		// columnHeader3
		// 
		this.columnHeader3.Text = "Language";
		this.columnHeader3.Width = 130;
		// 
		// columnHeader4
		// 
		this.columnHeader4.Text = "Scenario Name";
		this.columnHeader4.Width = 130;
		// 
		// label9
		// 
		this.label9.AutoSize = true;
		this.label9.Location = new Point(49, 28);
		this.label9.Name = "label9";
		this.label9.Size = new Size(94, 12);
		this.label9.TabIndex = 1;
		this.label9.Text = "Scenario Names :";
		// 
		// cboxDefScenario
		// 
		this.cboxDefScenario.AutoSize = true;
		this.cboxDefScenario.Location = new Point(24, 7);
		this.cboxDefScenario.Name = "cboxDefScenario";
		this.cboxDefScenario.Size = new Size(109, 16);
		this.cboxDefScenario.TabIndex = 0;
		this.cboxDefScenario.Text = "Default Scenario";
		this.cboxDefScenario.UseVisualStyleBackColor = true;
		this.cboxDefScenario.CheckedChanged += new EventHandler(this.cboxDefScenario_CheckedChanged);
		// 
		// radioIniChunkDiscDiffNum
		// 
		this.radioIniChunkDiscDiffNum.AutoSize = true;
		this.radioIniChunkDiscDiffNum.Location = new Point(199, 102);
		this.radioIniChunkDiscDiffNum.Name = "radioIniChunkDiscDiffNum";
		this.radioIniChunkDiscDiffNum.Size = new Size(219, 16);
		this.radioIniChunkDiscDiffNum.TabIndex = 7;
		this.radioIniChunkDiscDiffNum.TabStop = true;
		this.radioIniChunkDiscDiffNum.Text = "Smaller than that of Download version";
		this.radioIniChunkDiscDiffNum.UseVisualStyleBackColor = true;
		this.radioIniChunkDiscDiffNum.CheckedChanged += new EventHandler(this.initialChunkDisc_CheckedChanged);
		// 
		// radioIniChunkDiscSameNum
		// 
		this.radioIniChunkDiscSameNum.AutoSize = true;
		this.radioIniChunkDiscSameNum.Location = new Point(199, 80);
		this.radioIniChunkDiscSameNum.Name = "radioIniChunkDiscSameNum";
		this.radioIniChunkDiscSameNum.Size = new Size(224, 16);
		this.radioIniChunkDiscSameNum.TabIndex = 6;
		this.radioIniChunkDiscSameNum.TabStop = true;
		this.radioIniChunkDiscSameNum.Text = "The same number as Download version";
		this.radioIniChunkDiscSameNum.UseVisualStyleBackColor = true;
		this.radioIniChunkDiscSameNum.CheckedChanged += new EventHandler(this.initialChunkDisc_CheckedChanged);
		// 
		// radioIniChunkDiscNoSet
		// 
		this.radioIniChunkDiscNoSet.AutoSize = true;
		this.radioIniChunkDiscNoSet.Location = new Point(199, 58);
		this.radioIniChunkDiscNoSet.Name = "radioIniChunkDiscNoSet";
		this.radioIniChunkDiscNoSet.Size = new Size(138, 16);
		this.radioIniChunkDiscNoSet.TabIndex = 5;
		this.radioIniChunkDiscNoSet.TabStop = true;
		this.radioIniChunkDiscNoSet.Text = "Not specified (default)";
		this.radioIniChunkDiscNoSet.UseVisualStyleBackColor = true;
		this.radioIniChunkDiscNoSet.CheckedChanged += new EventHandler(this.initialChunkDisc_CheckedChanged);
		// 
		// comboIniChunkDisc
		// 
		this.comboIniChunkDisc.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboIniChunkDisc.FormattingEnabled = true;
		this.comboIniChunkDisc.Location = new Point(216, 124);
		this.comboIniChunkDisc.Name = "comboIniChunkDisc";
		this.comboIniChunkDisc.Size = new Size(121, 20);
		this.comboIniChunkDisc.TabIndex = 8;
		this.comboIniChunkDisc.SelectionChangeCommitted += new EventHandler(this.comboIniChunkTypes_SelectionChangeCommitted);
		// 
		// label15
		// 
		this.label15.AutoSize = true;
		this.label15.Location = new Point(6, 60);
		this.label15.Name = "label15";
		this.label15.Size = new Size(183, 12);
		this.label15.TabIndex = 4;
		this.label15.Text = "Number of Initial Chunks for Disc :";
		// 
		// lviewLoadSeq
		// 
		this.lviewLoadSeq.AllowDrop = true;
		this.lviewLoadSeq.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.lviewLoadSeq.Columns.AddRange(new ColumnHeader[] {
			this.columnHeader1});
		this.lviewLoadSeq.ContextMenuStrip = this.comenuLoadSeq;
		this.lviewLoadSeq.HeaderStyle = ColumnHeaderStyle.None;
		this.lviewLoadSeq.HideSelection = false;
		this.lviewLoadSeq.Location = new Point(10, 163);
		this.lviewLoadSeq.Name = "lviewLoadSeq";
		this.lviewLoadSeq.Size = new Size(409, 161);
		this.lviewLoadSeq.TabIndex = 10;
		this.lviewLoadSeq.UseCompatibleStateImageBehavior = false;
		this.lviewLoadSeq.View = View.Details;
		this.lviewLoadSeq.SelectedIndexChanged += new EventHandler(this.lviewLoadSeq_SelectedIndexChanged);
		this.lviewLoadSeq.DragDrop += new DragEventHandler(this.lviewLoadSeq_DragDrop);
		this.lviewLoadSeq.ItemDrag += new ItemDragEventHandler(this.listView_ItemDrag);
		this.lviewLoadSeq.DragOver += new DragEventHandler(this.listView_DragOver);
		// 
		// columnHeader1
		// 
		this.columnHeader1.Text = "Chunk List";
		this.columnHeader1.Width = 378;
		// 
		// comenuLoadSeq
		// 
		this.comenuLoadSeq.Items.AddRange(new ToolStripItem[] {
			this.mitemMoveUp,
			this.mitemMoveDown});
		this.comenuLoadSeq.Name = "comenuLoadSeq";
		this.comenuLoadSeq.Size = new Size(145, 48);
		// 
		// mitemMoveUp
		// 
		this.mitemMoveUp.Enabled = false;
		this.mitemMoveUp.Name = "mitemMoveUp";
		this.mitemMoveUp.Size = new Size(144, 22);
		this.mitemMoveUp.Text = "Move Up";
		this.mitemMoveUp.Click += new EventHandler(this.LoadSeqMenu_Click);
		// 
		// mitemMoveDown
		// 
		this.mitemMoveDown.Enabled = false;
		this.mitemMoveDown.Name = "mitemMoveDown";
		this.mitemMoveDown.Size = new Size(144, 22);
		this.mitemMoveDown.Text = "Move Down";
		this.mitemMoveDown.Click += new EventHandler(this.LoadSeqMenu_Click);
		// 
		// label11
		// 
		this.label11.AutoSize = true;
		this.label11.Location = new Point(6, 148);
		this.label11.Name = "label11";
		this.label11.Size = new Size(113, 12);
		this.label11.TabIndex = 9;
		this.label11.Text = "Download Sequence :";
		// 
		// tboxScenarioLabel
		// 
		this.tboxScenarioLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.tboxScenarioLabel.Location = new Point(142, 3);
		this.tboxScenarioLabel.MaxLength = 63;
		this.tboxScenarioLabel.Name = "tboxScenarioLabel";
		this.tboxScenarioLabel.Size = new Size(343, 19);
		this.tboxScenarioLabel.TabIndex = 1;
		this.tboxScenarioLabel.TextChanged += new EventHandler(this.tboxScenarioLabel_TextChanged);
		// 
		// buttonMoveUp
		// 
		this.buttonMoveUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.buttonMoveUp.Enabled = false;
		this.buttonMoveUp.Location = new Point(420, 163);
		this.buttonMoveUp.Name = "buttonMoveUp";
		this.buttonMoveUp.Size = new Size(75, 23);
		this.buttonMoveUp.TabIndex = 11;
		this.buttonMoveUp.Text = "Move Up";
		this.buttonMoveUp.UseVisualStyleBackColor = true;
		this.buttonMoveUp.Click += new EventHandler(this.buttonMoveUp_Click);
		// 
		// buttonMoveDown
		// 
		this.buttonMoveDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.buttonMoveDown.Enabled = false;
		this.buttonMoveDown.Location = new Point(420, 192);
		this.buttonMoveDown.Name = "buttonMoveDown";
		this.buttonMoveDown.Size = new Size(75, 23);
		this.buttonMoveDown.TabIndex = 12;
		this.buttonMoveDown.Text = "Move Down";
		this.buttonMoveDown.UseVisualStyleBackColor = true;
		this.buttonMoveDown.Click += new EventHandler(this.buttonMoveDown_Click);
		// 
		// label12
		// 
		this.label12.AutoSize = true;
		this.label12.Location = new Point(6, 35);
		this.label12.Name = "label12";
		this.label12.Size = new Size(138, 12);
		this.label12.TabIndex = 2;
		this.label12.Text = "Number of Initial Chunks :";
		// 
		// label10
		// 
		this.label10.AutoSize = true;
		this.label10.Location = new Point(6, 6);
		this.label10.Name = "label10";
		this.label10.Size = new Size(132, 12);
		this.label10.TabIndex = 0;
		this.label10.Text = "Label (for development) :";
		// 
		// comboIniChunk
		// 
		this.comboIniChunk.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboIniChunk.FormattingEnabled = true;
		this.comboIniChunk.Location = new Point(149, 32);
		this.comboIniChunk.Name = "comboIniChunk";
		this.comboIniChunk.Size = new Size(121, 20);
		this.comboIniChunk.TabIndex = 3;
		this.comboIniChunk.SelectionChangeCommitted += new EventHandler(this.comboIniChunkTypes_SelectionChangeCommitted);
		// 
		// cmenuScenarioLangs
		// 
		this.cmenuScenarioLangs.Name = "cmenuScenarioLangs";
		this.cmenuScenarioLangs.ShowCheckMargin = true;
		this.cmenuScenarioLangs.ShowImageMargin = false;
		this.cmenuScenarioLangs.ShowItemToolTips = false;
		this.cmenuScenarioLangs.Size = new Size(61, 4);
		this.cmenuScenarioLangs.Opening += new CancelEventHandler(this.cmenuScenarioLangs_Opening);
		// 
		// ChunkInfoDialog
		// 
		this.AutoScaleDimensions = new SizeF(6F, 12F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new Size(546, 702);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.buttonOK);
		this.Controls.Add(this.tabCtrl);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new Size(562, 675);
		this.Name = "PlayGoChunkInfoDialog";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "PlayGo System Setting";
		this.FormClosing += new FormClosingEventHandler(this.ChunkInfoDialog_FormClosing);
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.groupBox3.ResumeLayout(false);
		this.groupBox3.PerformLayout();
		this.groupBox2.ResumeLayout(false);
		this.groupBox2.PerformLayout();
		this.cmenuChunk.ResumeLayout(false);
		this.tabCtrl.ResumeLayout(false);
		this.tabChunk.ResumeLayout(false);
		this.tabScenario.ResumeLayout(false);
		this.tabScenario.PerformLayout();
		this.gboxSetting.ResumeLayout(false);
		this.splitContainer1.Panel1.ResumeLayout(false);
		this.splitContainer1.Panel1.PerformLayout();
		this.splitContainer1.Panel2.ResumeLayout(false);
		this.splitContainer1.Panel2.PerformLayout();
		this.splitContainer1.ResumeLayout(false);
		this.comenuLoadSeq.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	/// <summary>
	/// One chunk record. ScenarioSlot is compared against 65535 when deleting and when picking
	/// unused entries to discard. Entries with IsUsed false stay in the array and keep their ID.
	/// </summary>
	public class ChunkInfo {
		public bool IsUsed;
		public int ScenarioSlot;
		public int ChunkId;
		public int Kind;
		/// <summary>
		/// Index of both the tree root node and the location combo entry that the chunk belongs to.
		/// </summary>
		public int GroupIndex;
		public String Label;
		/// <summary>
		/// Per-chunk language bitmap using the same bit layout as SetLangBit and IsLangBitSet.
		/// </summary>
		public unsafe ChunkBitmap* Bitmap;
	}

	/// <summary>
	/// InitialChunks and DiscChunks are one-based counts, taken as combo index plus one; DiscChunks
	/// is 0 when DiscType is NotSpecified. ChunkIds is the download sequence, whose first entry the
	/// editors keep in place.
	/// </summary>
	public class ScenarioInfo {
		public int InitialChunks;
		public DiscKind DiscType;
		public int DiscChunks;
		/// <summary>
		/// ScenarioTypeIndex recognizes only 1, 2, 17 and 18.
		/// </summary>
		public byte ScenarioType;
		public String Label;
		public ArrayList ChunkIds;
		public String DefaultName;
		public ArrayList LanguageNames;
	}

	/// <summary>
	/// One per-language scenario name. scenarioNameChangeMenu_Click keeps a scenario's list sorted
	/// ascending by LanguageId.
	/// </summary>
	public class ScenarioName {
		public ushort LanguageId;
		public string Name;
	}
}
