/*
 * Implements a tabbed editor control for one item reached through native handles: a component tab,
 * a directory tree with its file list, four virtual layout lists and two chunk-assignment lists.
 * LoadItems stores the current item in a natively allocated pointer array, clears caches and
 * lists, then repopulates every tab and raises EvUpdated. The other methods get that pointer from
 * GetCurrentItem and query it through NativeMethods. Changes the host must know about are reported
 * through the Ev* delegates. The layout lists run in virtual mode and serve rows from per-layer
 * ItemPage windows, the directory views exchange string[] path arrays for internal drag and drop,
 * and Dispose frees the pointer array.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public partial class MainView : UserControl
{
    /// <summary>
    /// Native array of item handle pointers, allocated in LoadItems and released through ResetView;
    /// null whenever no item is loaded.
    /// </summary>
    protected unsafe ItemHandle** ItemPointers;
    /// <summary>
    /// Number of entries in ItemPointers; LoadItems sets it to 1.
    /// </summary>
    protected int ItemCount;
    /// <summary>
    /// Position in ItemPointers that GetCurrentItem uses when more than one entry exists.
    /// </summary>
    protected int ItemIndex;
    protected LayerTable Layers;
    /// <summary>
    /// Set while lviewDir has focus; lviewDir_BeforeLabelEdit reads it to decide whether to disable
    /// delete.
    /// </summary>
    protected bool ListHasFocus;
    /// <summary>
    /// Prefix that GetNodeRelativePath and GetRelativePath cut from full paths; only its length is
    /// used there, so it must be as long as the prefix the tree puts on every FullPath.
    /// </summary>
    protected string CurrentPath;
    protected string FileName;

    /// <summary>
    /// Raised in Enable/Disable pairs from the Enter and Leave handlers of the lists, so a host can
    /// follow which commands apply to the list that has focus.
    /// </summary>
    public EventHandler EvModified;
    public EventHandler EvUpdated;
    public EventHandler EvEnableDel;
    public EventHandler EvDisableDel;
    public EventHandler EvEnableRename;
    public EventHandler EvDisableRename;
    public EventHandler EvEnableSelectAll;
    public EventHandler EvDisableSelectAll;
    public EventHandler EvEnablePlayGoChunk;
    public EventHandler EvDisablePlayGoChunk;
    public EventHandler EvSaved;
    public EventHandler EvEnableImportChunkDef;
    public EventHandler EvDisableImportChunkDef;
    public EventHandler EvEnableExportChunkDef;
    public EventHandler EvDisableExportChunkDef;
    public EventHandler EvEnableSortExtent;
    public EventHandler EvDisableSortExtent;
    public EventHandler EvEnableUpdateCapacity;
    public EventHandler EvDisableUpdateCapacity;

    /// <summary>
    /// Parallel to the items of both display-mode combo boxes: entry i is the layer value for combo
    /// index i. PopulateDiscCombos fills it and GetComboLayerIndex reads it.
    /// </summary>
    protected ArrayList LayerIndexMap;
    /// <summary>
    /// Cleared together with PathLookup in ClearCaches.
    /// </summary>
    protected BitNode Cache;
    /// <summary>
    /// Keyed by paths without a leading slash; see FindCacheEntry.
    /// </summary>
    protected Hashtable PathLookup;
    /// <summary>
    /// Single tooltip shared by the four layout lists; lviewLayout_MouseMove swaps its text as the
    /// pointer moves.
    /// </summary>
    protected ToolTip Tips;
    /// <summary>
    /// One cached window of rows per layer index; see RetrieveVirtualItems and CacheVirtualItems.
    /// </summary>
    protected ItemPage[] ItemPages;

    private ColumnHeader colhDirName;
    private ImageList imglistFile;
    private ContextMenuStrip cmenu;
    private ToolStripMenuItem mitemNewDir;
    private ToolStripMenuItem mitemOpenFolder;
    private ToolStripMenuItem mitemOpenFile;
    private ToolStripMenuItem mitemEncrypted;
    private ToolStripMenuItem mitemPlain;
    private ToolStripMenuItem mitemCompressed;
    private ToolStripMenuItem mitemUncompressed;
    private ToolStripMenuItem mitemLocked;
    private ToolStripMenuItem mitemUnlocked;
    private ToolStripMenuItem mitemReserveSize;
    private ToolStripMenuItem mitemDelete;
    private ToolStripMenuItem mitemRename;
    private ToolStripMenuItem mitemExportFile;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripMenuItem mitemViewAttr;
    private ToolStripSeparator tssepaViewAttr;
    private Panel panelDir;
    private SplitContainer splitDir;
    private TabControl tabMain;
    private TabPage tabPageDir;
    private TabPage tabPageLayout;
    private TabPage tabPageChunk;
    private ColumnHeader colhDirLength;
    private ColumnHeader colhDirModified;
    private SplitContainer splitDisc0;
    private BufferedListView lviewLayoutD0L0;
    private ColumnHeader colhFileName;
    private ColumnHeader colhLength;
    private ColumnHeader colhOrgPath;
    private BufferedListView lviewLayoutD0L1;
    private GroupBox gboxLayoutD0L0;
    private GroupBox gboxLayoutD0L1;
    private Panel panelLayout;
    private CheckBox checkLayoutSplitLayer;
    private Panel panelChunk;
    private SplitContainer splitChunk;
    private ItemListView chunkViewLeft;
    private ColumnHeader colhChunkLeftName;
    private ColumnHeader colhChunkLeftAssigned;
    private Label labelDispModeLeft;
    private ComboBox comboDispModeLeft;
    private ItemListView chunkViewRight;
    private ColumnHeader colhChunkRightName;
    private ColumnHeader colhChunkRightAssigned;
    private ComboBox comboDispModeRight;
    private Label labelDispModeRight;
    private ToolStrip toolStrip;
    private ToolStripButton tsbuttonGenImg;
    private ToolStripButton tsbuttonBurn;
    private ToolStripButton tsbuttonVolume;
    private ToolStripLabel tslabelProj;
    private ToolStripComboBox tscboxDisc;
    private ContextMenuStrip cmenuIcon;
    private ToolStripMenuItem mitemSmallIcon;
    private ToolStripMenuItem mitemIconOnly;
    private ToolStripLabel tslabelCapacity;
    private ToolStripSeparator tsSepaCapacity;
    private ToolStripButton tsbuttonUpdate;
    private ContextMenuStrip cmenuChunk;
    private ToolStripMenuItem mitemSwitchChunk;
    private ToolStripSeparator toolStripSeparator11;
    private ToolStripSeparator toolStripSeparator12;
    private ToolStripMenuItem mitemAddChunk;
    private ToolStripMenuItem mitemRemoveChunk;
    private ToolStripSeparator tssepaChunkAssignment;
    private ToolStripMenuItem mitemSwitchChunk2;
    private ToolStripMenuItem mitemAddChunk2;
    private ToolStripMenuItem mitemRemoveChunk2;
    private ToolStripMenuItem mitemOpenNestedProjDialog;
    private ToolStripSeparator toolStripSeparator10;
    private Label labelLayerLeft;
    private Label labelLayerRight;
    private ToolStripContainer tstripContainer;
    private Panel panelLeft1;
    private Panel panelLeft2;
    private Panel panelRight1;
    private Panel panelRight2;
    private ColumnHeader colhChunkLeftSize;
    private ColumnHeader colhChunkRightSize;
    private ImageList imglistIcon;
    private TabPage tabPageCompo;
    private Panel panelHelpIcon;
    private Panel panelCompo2;
    private Panel panelCompo1;
    private SplitContainer splitCompo;
    private GroupBox gboxCompoL0;
    private GroupBox gboxCompoL1;
    private CheckBox checkCompoSplitLayer;
    private CheckBox checkCompoMoveOuter;
    private ListView lviewCompoL0;
    private ListView lviewCompoL1;
    private ColumnHeader colhCompoLayer;
    private ColumnHeader colhCompoType;
    private ColumnHeader colhCompoLabel;
    private ColumnHeader colhCompoInfo;
    private ColumnHeader colhCompoStatus;
    private Button buttonAdd;
    private Button buttonDelete;
    private Button buttonSetup;
    private ContextMenuStrip cmenuCompo;
    private ToolStripMenuItem mitemAddCompo;
    private ToolStripMenuItem mitemDeleteCompo;
    private ToolStripMenuItem mitemSetupCompo;
    private ToolStripMenuItem mitemNewZone;
    private ToolStripMenuItem mitemRemoveZone;
    private ToolStripMenuItem mitemSelectZone;
    private ToolStripMenuItem mitemZoneAligned;
    private ToolStripMenuItem mitemZoneUnaligned;
    private ToolStripSeparator toolStripSeparator9;
    private SplitContainer splitLayout;
    private GroupBox gboxLayoutD0;
    private GroupBox gboxLayoutD1;
    private SplitContainer splitDisc1;
    private GroupBox gboxLayoutD1L0;
    private GroupBox gboxLayoutD1L1;
    private BufferedListView lviewLayoutD1L0;
    private BufferedListView lviewLayoutD1L1;
    /// <summary>
    /// Values kept for the host by SetPoint and SetSize and returned by their getters.
    /// </summary>
    private int pointX;
    private int pointY;
    private int sizeWidth;
    private int sizeHeight;
    private TreeView tviewDir;
    private ListView lviewDir;
    private IContainer components;

    /// <summary>
    /// Fields are put in their empty state before InitializeComponent runs, because
    /// InitializeListViews, called right after, builds ItemPages, Tips and LayerIndexMap on the
    /// designer controls. CurrentPath starts as "Root", so a node whose FullPath is "Root/a" maps
    /// to "/a".
    /// </summary>
    public unsafe MainView()
    {
        ItemPointers = null;
        ItemCount = 0;
        ItemIndex = 0;
        Layers = null;
        ListHasFocus = false;
        CurrentPath = "Root";
        FileName = null;
        LayerIndexMap = null;
        Cache = null;
        PathLookup = null;
        ItemPages = null;

        InitializeComponent();
        InitializeListViews();
    }

    /// <summary>
    /// Completes the setup the designer code does not do: column sets for the secondary lists,
    /// column keys, tooltips, the page cache, menu trimming and the chunk view events. It must run
    /// after InitializeComponent, because every control it touches is created there.
    /// </summary>
    protected void InitializeListViews()
    {
        ListView[] lviews = new ListView[3]; int i, li;
        ColumnHeader ch = null, cp;

        // Copy Compo0's columns to Compo1.
        for (i = 0; i < lviewCompoL0.Columns.Count; i++) {
            ch = lviewCompoL0.Columns[i];
            lviewCompoL1.Columns.Add((ColumnHeader)ch.Clone());
        }

        // Set Layout0's columns.
        colhLength.Name = "Length";
        colhFileName.Name = "File Name";
        colhOrgPath.Name = "Original Path";

        // Copy column header of layout0 to the other layout lists.
        lviews[0] = lviewLayoutD0L1;
        lviews[1] = lviewLayoutD1L0;
        lviews[2] = lviewLayoutD1L1;

        for (i = 0; i < lviewLayoutD0L0.Columns.Count; i++) {
            cp = lviewLayoutD0L0.Columns[i];
            for (li = 0; li < lviews.Length; li++) {
                ch = (ColumnHeader)cp.Clone();
                // Name is copied explicitly so that every layout list answers the same IndexOfKey
                // lookups.
                ch.Name = cp.Name;
                lviews[li].Columns.Add(ch);
            }
        }

        // Create tool tip for layout lviews.
        Tips = new ToolTip(components);

        // Built-in item tooltips stay off because lviewLayout_MouseMove drives Tips from the Tag
        // strings on rows and sub-items.
        lviewLayoutD0L0.ShowItemToolTips = false;
        lviewLayoutD0L1.ShowItemToolTips = false;
        lviewLayoutD1L0.ShowItemToolTips = false;
        lviewLayoutD1L1.ShowItemToolTips = false;

        // Create item pages of allowable maximum number.
        ItemPages = new ItemPage[10];
        for (i = 0; i < ItemPages.Length; i++) {
            ItemPages[i] = new ItemPage();
        }

        // Remove "View Attributes"
        cmenu.Items.Remove(tssepaViewAttr);
        // Both the separator and the item are removed, so no trailing separator is left at the
        // bottom of cmenu after Export File.
        cmenu.Items.Remove(mitemViewAttr);

        // Attach the help button
        EventHandler evt = new EventHandler(panelHelpIcon_Click);
        AppUtilities.AddHelpButton(panelHelpIcon, evt);

        // Locate toolStrip into under the menu bar.
        toolStrip.Location = new Point(0, 100);

        // Set initial label text into disable.
        tslabelCapacity.Text = "GC xGB (R/O:xxxMiB, R/W:xxxMiB)\nxxxMiB (xx.x% used)";

        // Create ArrayList to keep the layer index of each display mode entry.
        LayerIndexMap = new ArrayList();

        // Add Event Handlers.
        chunkViewLeft.ItemActivated += new ItemChangedHandler(chunkView_ItemActivated);
        chunkViewLeft.ItemEdited += new ItemChangedHandler(chunkView_ItemEdited);
        chunkViewRight.ItemActivated += new ItemChangedHandler(chunkView_ItemActivated);
        chunkViewRight.ItemEdited += new ItemChangedHandler(chunkView_ItemEdited);
    }

    /// <summary>
    /// Frees the native pointer array and nulls the field, so a second call does nothing; LoadItems
    /// and Dispose both call it. ItemCount and ItemIndex are not reset, but GetCurrentItem checks
    /// ItemPointers first and so returns null afterwards.
    /// </summary>
    protected unsafe void ResetView()
    {
        if (ItemPointers != null) {
            System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)ItemPointers);
            ItemPointers = null;
        }
    }

    /// <summary>
    /// Returns the loaded item, or null when nothing is loaded. With a single entry ItemIndex is
    /// ignored. With several entries, an ItemIndex outside 0..ItemCount-1 gives null instead of
    /// reading past the array; for example, ItemCount 3 with ItemIndex 3 yields null.
    /// </summary>
    public unsafe ItemHandle* GetCurrentItem()
    {
        ItemHandle* item;

        if ((ItemPointers != null) && (ItemCount > 0)) {
            if (ItemCount == 1) {
                item = ItemPointers[0];
            }
            else if ((0 <= ItemIndex) && (ItemIndex < ItemCount)) {
                item = ItemPointers[ItemIndex];
            }
            else {
                item = null;
            }
        }
        else {
            item = null;
        }

        return item;
    }

    /// <summary>
    /// With a non-null item, the old list contents, tree, caches and pointer array are discarded
    /// before the new pointer is stored. A null item skips that step and only rebuilds every view
    /// from the item already held. PopulateDirectoryTree and PopulateLayout run before the refresh
    /// calls, and EvUpdated is raised last, so hosts see finished views.
    /// </summary>
    public unsafe void LoadItems(ItemHandle* item)
    {
        this.Cursor = Cursors.WaitCursor;

        if (item != null) {
            // Clearing the virtual lists first stops them from asking for rows of the item being
            // replaced.
            ClearVirtualLists();
            ResetDirectoryTree();
            ClearCaches();

            ItemCount = 1;
            // The pointer array always holds exactly one entry here. The old array is freed
            // before the new one is allocated.
            ResetView();
            ItemPointers = (ItemHandle**)NativeMethods.Allocate((uint)(ItemCount * sizeof(ItemHandle*)));
            ItemPointers[0] = item;
            ItemIndex = 0;
        }

        PopulateDirectoryTree();
        PopulateLayout();
        RefreshComponentList();
        RefreshTreeSelection(false);
        RefreshLayoutLists();
        SetStatusPath((string)null);
        SetEditMode(false);
        UpdateCapacity();
        RaiseUpdated();

        this.Cursor = Cursors.Default;
    }

    public void SetCurrentPath(string val) { CurrentPath = val; }
    public string GetCurrentPath() { return CurrentPath; }

    public void SetFileName(string val) { FileName = val; }
    public string GetFileName() { return FileName; }

    /// <summary>
    /// Each helper invokes its delegate with this control as sender and EventArgs.Empty; the null
    /// check makes an unset callback a no-op.
    /// </summary>
    protected void RaiseModified() { if (EvModified != null) { EvModified(this, EventArgs.Empty); } }
    protected void RaiseUpdated() { if (EvUpdated != null) { EvUpdated(this, EventArgs.Empty); } }
    protected void RaiseEnableDel() { if (EvEnableDel != null) { EvEnableDel(this, EventArgs.Empty); } }
    protected void RaiseDisableDel() { if (EvDisableDel != null) { EvDisableDel(this, EventArgs.Empty); } }
    protected void RaiseEnableRename() { if (EvEnableRename != null) { EvEnableRename(this, EventArgs.Empty); } }
    protected void RaiseDisableRename() { if (EvDisableRename != null) { EvDisableRename(this, EventArgs.Empty); } }
    protected void RaiseEnableSelectAll() { if (EvEnableSelectAll != null) { EvEnableSelectAll(this, EventArgs.Empty); } }
    protected void RaiseDisableSelectAll() { if (EvDisableSelectAll != null) { EvDisableSelectAll(this, EventArgs.Empty); } }
    protected void RaiseEnablePlayGoChunk() { if (EvEnablePlayGoChunk != null) { EvEnablePlayGoChunk(this, EventArgs.Empty); } }
    protected void RaiseDisablePlayGoChunk() { if (EvDisablePlayGoChunk != null) { EvDisablePlayGoChunk(this, EventArgs.Empty); } }
    protected void RaiseSaved() { if (EvSaved != null) { EvSaved(this, EventArgs.Empty); } }
    protected void RaiseEnableImportChunkDef() { if (EvEnableImportChunkDef != null) { EvEnableImportChunkDef(this, EventArgs.Empty); } }
    protected void RaiseDisableImportChunkDef() { if (EvDisableImportChunkDef != null) { EvDisableImportChunkDef(this, EventArgs.Empty); } }
    protected void RaiseEnableExportChunkDef() { if (EvEnableExportChunkDef != null) { EvEnableExportChunkDef(this, EventArgs.Empty); } }
    protected void RaiseDisableExportChunkDef() { if (EvDisableExportChunkDef != null) { EvDisableExportChunkDef(this, EventArgs.Empty); } }
    protected void RaiseEnableSortExtent() { if (EvEnableSortExtent != null) { EvEnableSortExtent(this, EventArgs.Empty); } }
    protected void RaiseDisableSortExtent() { if (EvDisableSortExtent != null) { EvDisableSortExtent(this, EventArgs.Empty); } }
    protected void RaiseEnableUpdateCapacity() { if (EvEnableUpdateCapacity != null) { EvEnableUpdateCapacity(this, EventArgs.Empty); } }
    protected void RaiseDisableUpdateCapacity() { if (EvDisableUpdateCapacity != null) { EvDisableUpdateCapacity(this, EventArgs.Empty); } }

    /// <summary>
    /// Shows the dialog modally and disposes it once it closes; nothing is read back from it here.
    /// </summary>
    public void OpenSettingsDialog()
    {
        ProxySettingsDialog f = null;

        f = new ProxySettingsDialog();
        f.ShowDialog();
        f.Dispose();
    }

    public void ShowLayoutInfo()
    {
        // The message text is a native resource string looked up by number.
        MessageBox.Show(NativeMethods.LoadResourceString(2052u), "Edit Layout");
    }

    public void HandleIdle()
    {
    }

    public void ResetComponentState()
    {
    }

    /// <summary>
    /// Opens the on-disk source of the single selected entry in the list that opened cmenu: with
    /// bUseShell the file itself, otherwise its containing folder. For lviewDir the entry comes
    /// from GetDirectoryEntry; for the layout lists it is the chunk behind the virtual row. Any
    /// other source list leaves fsentry null and reaches the assert.
    /// </summary>
    public unsafe void OpenSelectedItem(bool bUseShell)
    {
        Control ctrl = null;
        ListView lview = null;
        string strPath = null;
        NodeHandle* fsentry = null;
        string name = null;
        Win32Exception ex = null;

        // cmenu is shared by lviewDir and the four layout lists, so SourceControl tells which list
        // the command came from.
        ctrl = cmenu.SourceControl;
        lview = (ListView)ctrl;

        // if double clicked more items, do not anything.
        if (lview.SelectedIndices.Count != 1) {
            return;
        }

        fsentry = null;

        if (lview == lviewDir) {
            name = lviewDir.SelectedItems[0].Text;
            // Example: with the list showing node "Root/docs" and the selected item "a.txt",
            // strPath is "/docs/a.txt".
            strPath = GetNodeRelativePath((TreeNode)lviewDir.Tag) + "/" + name;
            fsentry = GetDirectoryEntry(strPath);
        }
        else if (IsOwnerDrawList(lview)) {
            // Layout lists are virtual, so the selected index is mapped back to its native list
            // item and chunk instead of being read from a ListViewItem.
            int i = lview.SelectedIndices[0];
            ListItemHandle* listItem = GetListItem(lview, i);
            if (listItem == null) { NativeMethods.Assert(0, 0); }
            ChunkHandle* chunk = NativeMethods.GetItemChunk(listItem);
            if (chunk == null) { NativeMethods.Assert(0, 0); }
            fsentry = (NodeHandle*)chunk;
        }

        if (fsentry == null) { NativeMethods.Assert(0, 0); }

        // An entry without a source path on disk has nothing to open.
        if (!NativeMethods.HasAttribute(fsentry, NativeMethods.AttributeSourcePath)) {
            // Only lviewDir entries are released, here and below, because only that path obtains
            // its entry from GetDirectoryEntry; the layout path uses the chunk pointer without
            // releasing it.
            if (lview == lviewDir) {
                ReleaseEntry(fsentry);
            }
            return;
        }

        PathHandle* origPath = (PathHandle*)NativeMethods.GetAttribute(fsentry, NativeMethods.AttributeSourcePath);
        // The path is copied into a managed string before the entry is released, so name stays
        // usable afterwards.
        name = new string(NativeMethods.GetPathText(origPath));

        if (lview == lviewDir) {
            ReleaseEntry(fsentry);
        }

        // Win32Exception derives from SystemException, so it must be caught first. It shows the
        // system message, while any other SystemException shows a resource message formatted with
        // the path.
        try {
            if (bUseShell) {
                FileManager.OpenFile(name);
            }
            else {
                // The file manager shows the parent folder with the file selected.
                FileManager.ShowInFolder(name);
            }
        }
        catch (Win32Exception e) {
            ex = e;
            MessageBox.Show(ex.Message, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        catch (SystemException) {
            MessageBox.Show(string.Format(NativeMethods.LoadResourceString(2147520535u), name), AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Starts in-place editing only when exactly one row is selected; lviewDir has LabelEdit
    /// enabled, and its AfterLabelEdit handler receives the result.
    /// </summary>
    public void BeginRenameSelected()
    {
        if (lviewDir.SelectedItems.Count != 1) {
            return;
        }

        lviewDir.SelectedItems[0].BeginEdit();
    }

    public void ShowAttributes()
    {
    }

    public void NotifyCaption(string comment)
    {
    }

    /// <summary>
    /// Cuts CurrentPath.Length characters from the item's path; the path must be at least that
    /// long, or Substring throws.
    /// </summary>
    protected string GetRelativePath(TreeItem item)
    {
        return item.GetPath().Substring(GetCurrentPath().Length);
    }

    /// <summary>
    /// With the tree's PathSeparator "/", the root node maps to "" and a node "Root/a/b" maps to
    /// "/a/b"; BeginDragItems relies on the empty result to recognise the root.
    /// </summary>
    protected string GetNodeRelativePath(TreeNode node)
    {
        return node.FullPath.Substring(GetCurrentPath().Length);
    }

    /// <summary>
    /// Every lookup treats the first top-level node as the root.
    /// </summary>
    protected TreeNode GetRootNode(TreeView tview)
    {
        return tview.Nodes[0];
    }

    /// <summary>
    /// Walks down from the root one segment at a time, matching child nodes by their Name key
    /// without a deep search. Leading slashes are trimmed, so "/a/b" and "a/b" both look up "a" and
    /// then "b", while "" or "/" returns the root. A missing segment returns null instead of the
    /// deepest node that matched.
    /// </summary>
    protected TreeNode FindNode(TreeView tview, string path)
    {
        TreeNode disc0dir;
        int i;
        char[] splitter = null;
        TreeNode[] res;
        string[] directory;
        string path_wo_delim = null;

        directory = null;
        res = null;

        if ((tview == null) || (path == null)) {
            return null;
        }

        disc0dir = GetRootNode(tview);
        if (disc0dir == null) {
            return null;
        }

        splitter = new char[1];
        splitter[0] = '/';
        path_wo_delim = path.TrimStart(splitter);

        if (path_wo_delim.Length != 0) {

            directory = path_wo_delim.Split(splitter);

            for (i = 0; i < directory.Length; i++) {
                res = disc0dir.Nodes.Find(directory[i], false);
                if (res.Length == 0) {
                    return null; // Not found.
                }
                disc0dir = res[0];
            }
        }

        return disc0dir;
    }

    /// <summary>
    /// Does the same walk as FindNode, but expands each level before searching, so that children
    /// filled on demand (see tviewDir_BeforeExpand) exist when Find runs. A missing segment returns
    /// without changing the selection. Otherwise, setting SelectedNode raises AfterSelect, which
    /// shows that directory.
    /// </summary>
    protected void SelectNodeByPath(string pathwo)
    {
        TreeNode disc0dir = null;
        int i;
        char[] splitter = null;
        TreeNode[] res;
        string[] directoryEntry;
        string pathwo_wo_delim = null;

        directoryEntry = null;
        res = null;

        if (pathwo == null) {
            return;
        }

        // Defaultry select "/" entry under the tree root.
        disc0dir = GetRootNode(tviewDir);
        if (disc0dir == null) {
            return;
        }

        // Get true directory entry that matches the specified path.
        splitter = new char[1];
        splitter[0] = '/';
        pathwo_wo_delim = pathwo.TrimStart(splitter);

        if (pathwo_wo_delim.Length != 0) {

            directoryEntry = pathwo_wo_delim.Split(splitter);

            for (i = 0; i < directoryEntry.Length; i++) {
                disc0dir.Expand();
                res = disc0dir.Nodes.Find(directoryEntry[i], false);
                if (res.Length == 0) {
                    return; // Not found.
                }
                disc0dir = res[0];
            }
        }

        // Update TreeView as selected
        tviewDir.SelectedNode = disc0dir;
    }

    /// <summary>
    /// On the Directory tab lviewDir is returned whether or not it has focus. On the other tabs
    /// only a focused list counts, so null means that no list on that tab has focus.
    /// </summary>
    protected ListView GetActiveListView()
    {
        ListView currList = null;

        if (this.tabMain.SelectedTab == tabPageCompo) {
            if (lviewCompoL0.Focused) {
                currList = lviewCompoL0;
            }
            else if (lviewCompoL1.Focused) {
                currList = lviewCompoL1;
            }
        }
        else if (this.tabMain.SelectedTab == tabPageDir) {
            currList = lviewDir;
        }
        else if (this.tabMain.SelectedTab == tabPageLayout) {
            if (lviewLayoutD0L0.Focused) {
                currList = lviewLayoutD0L0;
            }
            else if (lviewLayoutD0L1.Focused) {
                currList = lviewLayoutD0L1;
            }
            else if (lviewLayoutD1L0.Focused) {
                currList = lviewLayoutD1L0;
            }
            else if (lviewLayoutD1L1.Focused) {
                currList = lviewLayoutD1L1;
            }
        }
        else if (this.tabMain.SelectedTab == tabPageChunk) {
            if (chunkViewLeft.Focused) {
                currList = chunkViewLeft;
            }
            else if (chunkViewRight.Focused) {
                currList = chunkViewRight;
            }
        }

        return currList;
    }

    /// <summary>
    /// Builds a coloured row that names a layer. Text is set only for the first disc (currIL 0) and
    /// the last one (currIL + 1 == discNum): on the first disc layer 0 is "inner", on the last disc
    /// layer 1 is "inner", and any other layer is "outer". Rows for middle discs get empty text.
    /// Layer 0 rows are shaded by the number of discs remaining, layer 1 rows by currIL.
    /// </summary>
    protected ListViewItem BuildLayerItem(ListView lview, int currIL, int currAL, int discNum)
    {
        ListViewItem item = null;

        item = new ListViewItem();

        byte blueCmpt, red, green;
        int totalBuf;
        string itemString = null;
        string compo_String;

        if (currIL == 0) {
            if (currAL == 0) {
                compo_String = "inner";
            }
            else {
                compo_String = "outer";
            }
            item.Text = string.Format("Layer{0} {1}", currAL, compo_String);
        }
        else if (currIL + 1 == discNum) {
            if (currAL == 1) {
                itemString = "inner";
            }
            else {
                itemString = "outer";
            }
            item.Text = string.Format("Layer{0} {1}", currAL, itemString);
        }

        // Worked values for discNum 2. Layer 0 at currIL 0: totalBuf 2, red 115+135 = 250, green
        // 44+206 = 250, blue 250. Layer 0 at currIL 1: red 57+135 = 192, green 22+206 = 228. Layer
        // 1 at currIL 1: red and blue 49+152 = 201, green 251.
        if (currAL == 0) {
            totalBuf = (discNum > currIL) ? (discNum - currIL) : 0;

            red = (byte)((totalBuf * 115 / discNum) + 135);
            green = (byte)((totalBuf * 44 / discNum) + 206);
            blueCmpt = 250;
        }
        else {
            red = (byte)((currIL * 98 / discNum) + 152);
            green = 251;
            blueCmpt = (byte)((currIL * 98 / discNum) + 152);
        }

        // FromOle reads the lowest byte as red, then green, then blue, so the components are
        // packed in that order.
        Color color = ColorTranslator.FromOle(red | (green << 8) | (blueCmpt << 16));
        item.BackColor = color;

        item.Tag = string.Empty; // to notify that the item has no item-wide tool tip text.
        // Sub-items keep their own style instead of taking on the row's BackColor.
        item.UseItemStyleForSubItems = false;

        return item;
    }

    public void HideBuildButton()
    {
        // Removing the button from toolStrip hides it; the button object itself is kept.
        toolStrip.Items.Remove(tsbuttonGenImg);
    }

    public void AppText()
    {
        toolStrip.Items.Remove(tsbuttonBurn);
    }

    public void HideSettingButton()
    {
        toolStrip.Items.Remove(tsbuttonVolume);
        // tslabelProj is wired to the same click handler, so it is detached as well; otherwise
        // clicking the label would still open the project settings.
        tslabelProj.Click -= new EventHandler(this.tsbuttonVolume_Click);
    }

    /// <summary>
    /// Writes the two IntPair values taken from the Tag of the first selected row, checking Compo
    /// L0 before L1. Both outputs stay -1 when neither list has a selection;
    /// lviewCompo_SelectedIndexChanged keeps at most one of the two lists selected.
    /// </summary>
    protected unsafe void GetSelectedIds(int* first, int* second)
    {
        IntPair entry = null;

        *first = -1;
        *second = -1;

        if (lviewCompoL0.SelectedItems.Count > 0) {
            entry = (IntPair)lviewCompoL0.SelectedItems[0].Tag;
        }
        else if (lviewCompoL1.SelectedItems.Count > 0) {
            entry = (IntPair)lviewCompoL1.SelectedItems[0].Tag;
        }

        if (entry != null) {
            *first = entry.First;
            *second = entry.Second;
        }
    }

    /// <summary>
    /// Checked shows both layer boxes. Unchecked collapses the second panel, and the single box
    /// then reads "Layer0 and Layer1" only while the checkbox is enabled, otherwise just "Layer0".
    /// </summary>
    protected void UpdateLayerBoxes()
    {
        if (checkCompoSplitLayer.Checked) {
            splitCompo.Panel2Collapsed = false;
            gboxCompoL1.Visible = true;
            gboxCompoL0.Text = "Components in Layer0";
        }
        else {
            splitCompo.Panel2Collapsed = true;
            gboxCompoL1.Visible = false;
            if (checkCompoSplitLayer.Enabled) {
                gboxCompoL0.Text = "Components in Layer0 and Layer1";
            }
            else {
                gboxCompoL0.Text = "Components in Layer0";
            }
        }
    }

    /// <summary>
    /// Does nothing when the Directory tab has been removed from tabMain. With bKeepSelection and a
    /// selected node, that node is expanded again and the texts of the selected rows are passed to
    /// ShowDirectory together with it. Otherwise the root is expanded and shown without names.
    /// </summary>
    protected void RefreshTreeSelection(bool bKeepSelection)
    {
        TreeNode nodeCurr = null;
        int i;
        IEnumerator myEnumerator = null;
        string[] array = null;

        if (!tabMain.Controls.Contains(tabPageDir)) {
            return;
        }

        nodeCurr = tviewDir.SelectedNode;

        if ((nodeCurr != null) && bKeepSelection) {
            ExpandDirectoryNode(nodeCurr);
            int Count = lviewDir.SelectedItems.Count;
            if (Count > 0) {
                array = new string[Count];
                i = 0;
                myEnumerator = lviewDir.SelectedItems.GetEnumerator();
                while (myEnumerator.MoveNext()) {
                    array[i] = ((ListViewItem)myEnumerator.Current).Text;
                    i++;
                }
                ShowDirectory(nodeCurr, array);
            }
            else {
                ShowDirectory(nodeCurr, (string[])null);
            }
        }
        else {
            nodeCurr = GetRootNode(tviewDir);
            ExpandDirectoryNode(nodeCurr);
            ShowDirectory(nodeCurr, (string[])null);
        }
    }

    /// <summary>
    /// Starts an internal drag whose payload is a string[] of paths relative to CurrentPath, the
    /// type that HandleDragEnterTarget and UpdateDragEffect look for. A tree drag carries the path
    /// of its one node, and the root (empty path) cannot be dragged. A list drag prefixes each
    /// selected name with the directory shown; for example, "/docs" and "a.txt" give "/docs/a.txt".
    /// </summary>
    protected void BeginDragItems(bool bTreeView, object sender, ItemDragEventArgs e)
    {
        int index;
        IEnumerator myEnumerator;
        string[] array;
        string path, curDir;
        TreeNode dnode;
        TreeNode tagNode = null;

        if (bTreeView) {
            tagNode = (TreeNode)e.Item;
            path = GetNodeRelativePath(tagNode);
            if (path.Length <= 0) {
                return; // Disc0 Dir root
            }
            array = new string[1];
            array[0] = path;
            tviewDir.DoDragDrop(array, DragDropEffects.Move);
        }
        else {
            dnode = (TreeNode)lviewDir.Tag;
            curDir = GetNodeRelativePath(dnode);

            int selItemNum = lviewDir.SelectedItems.Count;
            array = new string[selItemNum];
            index = 0;
            myEnumerator = lviewDir.SelectedItems.GetEnumerator();
            while (myEnumerator.MoveNext()) {
                array[index] = curDir + "/" + ((ListViewItem)myEnumerator.Current).Text;
                index++;
            }
            lviewDir.DoDragDrop(array, DragDropEffects.Move);
        }
    }

    /// <summary>
    /// Accepts files dropped from outside (FileDrop) and internal path arrays alike, both as Move;
    /// any other data keeps the default effect, None.
    /// </summary>
    protected void HandleDragEnterTarget(bool bTreeView, object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(typeof(string[]))) {
            e.Effect = DragDropEffects.Move;
        }
    }

    /// <summary>
    /// Image 5 marks a folder row as the current drop target (UpdateDragEffect swaps 6 for 5 under
    /// the cursor), so leaving the list turns every marked row back to image 6. Tree drags leave no
    /// marker to undo.
    /// </summary>
    protected void ResetDragIcons(bool bTreeView, object sender, EventArgs e)
    {
        ListViewItem item;
        IEnumerator myEnumerator = null;

        if (!bTreeView) {
            myEnumerator = lviewDir.Items.GetEnumerator();
            while (myEnumerator.MoveNext()) {
                item = (ListViewItem)myEnumerator.Current;
                if (item.ImageIndex == 5) {
                    item.ImageIndex = 6;
                }
            }
        }
    }

    /// <summary>
    /// Decides the drop effect and gives hover feedback for the tree and the directory list. For
    /// internal path arrays it builds a destination directory with a trailing slash, then refuses
    /// the drop when any source already sits directly in it or when the destination lies inside a
    /// source. An external FileDrop is accepted only over a tree node; over the list the effect
    /// stays as DragEnter set it. It then highlights the hovered node or folder row and calls
    /// ScrollOnDrag with the screen position.
    /// </summary>
    protected void UpdateDragEffect(bool bTreeView, object sender, DragEventArgs e)
    {
        string dstPath = null;
        int step;
        ListViewItem prevItem, currItem;
        IEnumerator myEnumerator;
        string[] srcList;
        string srediritem = null;
        TreeNode srcdir;
        TreeNode treePath;
        TreeNode node = null;
        Point p, p2, p3, p4, p5, p6, p7, p8, p9;

        if (e.Data.GetDataPresent(typeof(string[]))) {
            // An internal path array dragged while neither the tree nor the list has focus is
            // refused.
            if (!tviewDir.Focused && !lviewDir.Focused) {
                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = DragDropEffects.Move;

            if (bTreeView) {
                p = new Point(e.X, e.Y);
                p2 = tviewDir.PointToClient(p);
                node = tviewDir.GetNodeAt(p2);
                if (node != null) {
                    dstPath = GetNodeRelativePath(node);
                }
            }
            else {
                p3 = new Point(e.X, e.Y);
                p4 = lviewDir.PointToClient(p3);
                currItem = lviewDir.GetItemAt(p4.X, p4.Y);
                srcdir = (TreeNode)lviewDir.Tag;

                // Images 5 and 6 are the two folder icons, so hovering a folder row targets that
                // folder; hovering a file or empty space targets the directory being shown.
                if ((currItem != null) && (currItem.ImageIndex == 5 || currItem.ImageIndex == 6)) {
                    dstPath = GetNodeRelativePath(srcdir) + "/" + currItem.Text;
                }
                else {
                    dstPath = GetNodeRelativePath(srcdir);
                }
            }

            if (dstPath == null) {
                e.Effect = DragDropEffects.None;
            }
            else {
                // Worked example: dropping "/a/b" onto "/a" gives dstPath "/a/", equal to the
                // source's parent "/a/", so the effect is None. Onto "/a/b/c" it gives "/a/b/c/",
                // which starts with "/a/b/", so None again. Onto "/x" both tests pass and Move
                // stays. The loop does not stop at a refusal, and no later source sets the effect
                // back.
                dstPath = dstPath + "/";

                // Get the path list of drag source items
                srcList = (string[])e.Data.GetData(typeof(string[]));
                for (step = 0; step < srcList.Length; step++) {
                    // For "/a" the last slash is at index 0, which gives the parent "/"; a drop on
                    // the root produces the same value ("" + "/").
                    int iend = srcList[step].LastIndexOf('/');
                    if (iend >= 0) {
                        srediritem = srcList[step].Substring(0, iend + 1); // Needs to contain '/' at the end
                        if (string.Compare(dstPath, srediritem) == 0) {
                            e.Effect = DragDropEffects.None; // prohibited from moving to the parent.
                        }
                    }

                    // prohibited from moving into itself.
                    string anotherPath = srcList[step] + "/";
                    if (dstPath.StartsWith(anotherPath)) {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
        }
        else if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
            if (bTreeView) {
                e.Effect = DragDropEffects.Move;
                p6 = new Point(e.X, e.Y);
                p5 = tviewDir.PointToClient(p6);
                treePath = tviewDir.GetNodeAt(p5);

                if (treePath == null) {
                    e.Effect = DragDropEffects.None;
                }
            }
        }
        else {
            e.Effect = DragDropEffects.None;
            return;
        }

        // Visually, notify the item under the mouse cursor
        if (bTreeView) {
            p8 = new Point(e.X, e.Y);
            p7 = tviewDir.PointToClient(p8);
            treePath = tviewDir.GetNodeAt(p7);
            if (treePath != null) {
                // Selecting the node raises AfterSelect, so the list on the right switches to the
                // hovered directory during a drag over the tree.
                tviewDir.SelectedNode = treePath;
            }
        }
        else {
            // The previous marker is cleared first, so that only the row under the cursor shows
            // image 5.
            myEnumerator = lviewDir.Items.GetEnumerator();
            while (myEnumerator.MoveNext()) {
                prevItem = (ListViewItem)myEnumerator.Current;
                if (prevItem.ImageIndex == 5) {
                    prevItem.ImageIndex = 6;
                }
            }

            p9 = new Point(e.X, e.Y);
            p9 = lviewDir.PointToClient(p9);
            currItem = lviewDir.GetItemAt(p9.X, p9.Y);

            if (currItem != null) {
                // Focusing the hovered row moves the focus rectangle along with the cursor.
                currItem.Focused = true;
                if (currItem.ImageIndex == 6) {
                    currItem.ImageIndex = 5;
                }
            }
        }

        ScrollOnDrag(bTreeView, (Control)sender, e.X, e.Y);
    }

    /// <summary>
    /// True only for lviewDir; the compression column helpers use it to leave every other list
    /// unchanged.
    /// </summary>
    protected bool IsDirectoryList(ListView lview)
    {
        int ret;

        if (lview == lviewDir) {
            ret = 1;
        }
        else {
            ret = 0;
        }

        return ret == 1;
    }

    /// <summary>
    /// Appends the column at the end under the key "Compression". A second call finds the key and
    /// adds nothing.
    /// </summary>
    protected void AddCompressionColumn(ListView lview)
    {
        if (!IsDirectoryList(lview)) {
            return;
        }

        if (lview.Columns.IndexOfKey("Compression") < 0) {
            lview.Columns.Add("Compression", "Compression", 100);
        }
    }

    /// <summary>
    /// Removes the column by key, so it works wherever the column ended up.
    /// </summary>
    protected void RemoveCompressionColumn(ListView lview)
    {
        if (!IsDirectoryList(lview)) {
            return;
        }

        int index = lview.Columns.IndexOfKey("Compression");
        if (index >= 0) {
            lview.Columns.RemoveAt(index);
        }
    }

    /// <summary>
    /// Empties the page cache first, then sets each layout list's VirtualListSize to 0, so none of
    /// them asks for rows that no longer exist.
    /// </summary>
    protected void ClearVirtualLists()
    {
        ClearItemPages();
        lviewLayoutD0L0.VirtualListSize = 0;
        lviewLayoutD0L1.VirtualListSize = 0;
        lviewLayoutD1L0.VirtualListSize = 0;
        lviewLayoutD1L1.VirtualListSize = 0;
    }

    /// <summary>
    /// Must be paired with EndListUpdates; BeginUpdate suspends a list's repainting until the
    /// matching EndUpdate.
    /// </summary>
    protected void BeginListUpdates()
    {
        lviewLayoutD0L0.BeginUpdate();
        lviewLayoutD0L1.BeginUpdate();
        lviewLayoutD1L0.BeginUpdate();
        lviewLayoutD1L1.BeginUpdate();
    }

    protected void EndListUpdates()
    {
        lviewLayoutD0L0.EndUpdate();
        lviewLayoutD0L1.EndUpdate();
        lviewLayoutD1L0.EndUpdate();
        lviewLayoutD1L1.EndUpdate();
    }

    /// <summary>
    /// Supplies one row of a virtual layout list. With the split option off, all four lists read
    /// page 0; with it on, each list reads the page of the layer that GetListLayer returns for it.
    /// A row inside the page window comes from the cache; any other row is built by CreateListItem
    /// on demand and not stored. Example: a page that starts at 20 with 11 items covers 20 to 30,
    /// so index 30 is cached and 31 is built fresh.
    /// </summary>
    protected void RetrieveVirtualItems(object sender, RetrieveVirtualItemEventArgs e)
    {
        int layer;
        ListView lview = null;

        lview = (ListView)sender;

        if (checkLayoutSplitLayer.Checked) {
            layer = GetListLayer(lview);
        }
        else {
            layer = 0;
        }

        if ((ItemPages == null) || (layer >= ItemPages.Length) || (ItemPages[layer] == null)) {
            NativeMethods.Assert(0, 0);
        }

        if ((ItemPages[layer].Items != null) && (e.ItemIndex >= ItemPages[layer].StartIndex) && (e.ItemIndex < (ItemPages[layer].StartIndex + ItemPages[layer].Items.Length))) {
            e.Item = ItemPages[layer].Items[e.ItemIndex - ItemPages[layer].StartIndex];
        }
        else {
            e.Item = CreateListItem(lview, e.ItemIndex);
        }
    }

    /// <summary>
    /// Rebuilds a layer's page when the list announces the range it is about to show. The existing
    /// page is kept when the request starts at or after its StartIndex and ends no later than
    /// StartIndex + Items.Length.
    /// </summary>
    protected void CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
    {
        int layer, i;
        ListView lview = null;

        lview = (ListView)sender;

        if (checkLayoutSplitLayer.Checked) {
            layer = GetListLayer(lview);
        }
        else {
            layer = 0;
        }

        if ((ItemPages == null) || (layer >= ItemPages.Length) || (ItemPages[layer] == null)) {
            NativeMethods.Assert(0, 0);
        }

        if ((ItemPages[layer].Items != null) && (e.StartIndex >= ItemPages[layer].StartIndex) && (e.EndIndex <= (ItemPages[layer].StartIndex + ItemPages[layer].Items.Length))) {
            // If the newly requested cache is a subset of the old cache,
            // then there is nothing to do.
            return;
        }

        // Retrieve the items in the range requested by the user.
        ItemPages[layer].StartIndex = e.StartIndex;
        // The end index is inclusive: Start 15 and End 25 create 11 items for indices 15 through
        // 25.
        int itemNum = e.EndIndex - e.StartIndex + 1;
        ItemPages[layer].Items = new ListViewItem[itemNum];

        for (i = 0; i < ItemPages[layer].Items.Length; i++) {
            ItemPages[layer].Items[i] = CreateListItem(lview, ItemPages[layer].StartIndex + i);
        }
    }

    /// <summary>
    /// Drops each page's items but keeps the page objects and their StartIndex, so every row is
    /// rebuilt by CreateListItem until the next cache request.
    /// </summary>
    protected void ClearItemPages()
    {
        if (ItemPages == null) {
            NativeMethods.Assert(0, 0);
        }

        for (int cnt = 0; cnt < ItemPages.Length; cnt++) {
            if (ItemPages[cnt] != null) {
                ItemPages[cnt].Items = null;
            }
        }
    }

    /// <summary>
    /// True for the four layout lists only, even though the chunk views also set OwnerDraw in the
    /// designer. The hook, owner-draw and column helpers below use it to leave every other list
    /// unchanged.
    /// </summary>
    protected bool IsOwnerDrawList(ListView lview)
    {
        int ret;

        if ((lview != lviewLayoutD0L0) && (lview != lviewLayoutD0L1) && (lview != lviewLayoutD1L0) && (lview != lviewLayoutD1L1)) {
            ret = 0;
        }
        else {
            ret = 1;
        }

        return ret == 1;
    }

    /// <summary>
    /// Subscribes the shared layout drag handlers. Removing a delegate with -= matches on target
    /// and method, so UnhookDragEvents can remove them with new delegate instances.
    /// </summary>
    protected void HookDragEvents(ListView lview)
    {
        if (!IsOwnerDrawList(lview)) {
            return;
        }

        lview.DragDrop += new DragEventHandler(lviewLayout_DragDrop);
        lview.DragEnter += new DragEventHandler(lviewLayout_DragEnter);
        lview.DragLeave += new EventHandler(lviewLayout_DragLeave);
        lview.ItemDrag += new ItemDragEventHandler(lviewLayout_ItemDrag);
        lview.DragOver += new DragEventHandler(lviewLayout_DragOver);
    }

    protected void UnhookDragEvents(ListView lview)
    {
        if (!IsOwnerDrawList(lview)) {
            return;
        }

        lview.DragDrop -= new DragEventHandler(lviewLayout_DragDrop);
        lview.DragEnter -= new DragEventHandler(lviewLayout_DragEnter);
        lview.DragLeave -= new EventHandler(lviewLayout_DragLeave);
        lview.ItemDrag -= new ItemDragEventHandler(lviewLayout_ItemDrag);
        lview.DragOver -= new DragEventHandler(lviewLayout_DragOver);
    }

    protected void HookEnterEvent(ListView lview)
    {
        if (!IsOwnerDrawList(lview)) {
            return;
        }

        lview.Enter += new EventHandler(this.lviewLayout_Enter);
    }

    protected void UnhookEnterEvent(ListView lview)
    {
        if (!IsOwnerDrawList(lview)) {
            return;
        }

        lview.Enter -= new EventHandler(this.lviewLayout_Enter);
    }

    /// <summary>
    /// Turns owner drawing on and attaches the header and sub-item painters; DisableOwnerDraw
    /// detaches them before it clears OwnerDraw.
    /// </summary>
    protected void EnableOwnerDraw(ListView lview)
    {
        if (!IsOwnerDrawList(lview)) {
            return;
        }

        lview.OwnerDraw = true;
        lview.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(lviewLayout_DrawColumnHeader);
        lview.DrawSubItem += new DrawListViewSubItemEventHandler(lviewLayout_DrawSubItem);
    }

    protected void DisableOwnerDraw(ListView lview)
    {
        if (!IsOwnerDrawList(lview)) {
            return;
        }

        lview.DrawColumnHeader -= new DrawListViewColumnHeaderEventHandler(lviewLayout_DrawColumnHeader);
        lview.DrawSubItem -= new DrawListViewSubItemEventHandler(lviewLayout_DrawSubItem);
        lview.OwnerDraw = false;
    }

    /// <summary>
    /// Inserts right-aligned "Start LSN" and "End LSN" columns just before "Length". End LSN goes
    /// in first, and Start LSN is then inserted at the same index, which pushes End LSN right.
    /// Example: [File Name, Length, Original Path] has Length at 1 and becomes [File Name, Start
    /// LSN, End LSN, Length, Original Path]. Without a "Length" column nothing is added, and a
    /// column already present is not added twice.
    /// </summary>
    protected void AddLsnColumns(ListView lview)
    {
        int iLength;

        if (!IsOwnerDrawList(lview)) {
            return;
        }

        iLength = lview.Columns.IndexOfKey("Length");

        if (iLength >= 0) {
            if (lview.Columns.IndexOfKey("End LSN") < 0) {
                lview.Columns.Insert(iLength, "End LSN", "End LSN", 75);
                lview.Columns[iLength].TextAlign = HorizontalAlignment.Right;
            }

            if (lview.Columns.IndexOfKey("Start LSN") < 0) {
                lview.Columns.Insert(iLength, "Start LSN", "Start LSN", 75);
                lview.Columns[iLength].TextAlign = HorizontalAlignment.Right;
            }
        }
    }

    /// <summary>
    /// Each LSN column is looked up by its own key, so the second index is found after the first
    /// removal has shifted the columns.
    /// </summary>
    protected void RemoveLsnColumns(ListView lview)
    {
        int i;

        if (!IsOwnerDrawList(lview)) {
            return;
        }

        i = lview.Columns.IndexOfKey("Start LSN");
        if (i >= 0) {
            lview.Columns.RemoveAt(i);
        }

        i = lview.Columns.IndexOfKey("End LSN");
        if (i >= 0) {
            lview.Columns.RemoveAt(i);
        }
    }

    /// <summary>
    /// Inserts a right-aligned "Zone" column just before "File Name". In the layout lists File Name
    /// is the first column, so Zone becomes column 0, the case in which lviewLayout_DrawSubItem
    /// reads the zone kind from the row's own Tag.
    /// </summary>
    protected void AddZoneColumn(ListView lview)
    {
        int i;

        if (!IsOwnerDrawList(lview)) {
            return;
        }

        i = lview.Columns.IndexOfKey("File Name");
        if ((i >= 0) && (lview.Columns.IndexOfKey("Zone") < 0)) {
            lview.Columns.Insert(i, "Zone", "Zone", 50);
            lview.Columns[i].TextAlign = HorizontalAlignment.Right;
        }
    }

    protected void RemoveZoneColumn(ListView lview)
    {
        int i;

        if (!IsOwnerDrawList(lview)) {
            return;
        }

        i = lview.Columns.IndexOfKey("Zone");
        if (i >= 0) {
            lview.Columns.RemoveAt(i);
        }
    }

    /// <summary>
    /// Inserts "Chunks" immediately before "Original Path", and only once.
    /// </summary>
    protected void AddChunksColumn(ListView lview)
    {
        int i;

        if (!IsOwnerDrawList(lview)) {
            return;
        }

        i = lview.Columns.IndexOfKey("Original Path");
        if ((i >= 0) && (lview.Columns.IndexOfKey("Chunks") < 0)) {
            lview.Columns.Insert(i, "Chunks", "Chunks", 70);
        }
    }

    protected void RemoveChunksColumn(ListView lview)
    {
        int i;

        if (!IsOwnerDrawList(lview)) {
            return;
        }

        i = lview.Columns.IndexOfKey("Chunks");
        if (i >= 0) {
            lview.Columns.RemoveAt(i);
        }
    }

    /// <summary>
    /// Places "Compression" immediately before "Original Path", whereas AddCompressionColumn
    /// appends it at the end of lviewDir.
    /// </summary>
    protected void AddCompressionAfterPath(ListView lview)
    {
        int i;

        if (!IsOwnerDrawList(lview)) {
            return;
        }

        i = lview.Columns.IndexOfKey("Original Path");
        if ((i >= 0) && (lview.Columns.IndexOfKey("Compression") < 0)) {
            lview.Columns.Insert(i, "Compression", "Compression", 100);
        }
    }

    protected void RemoveCompressionAfterPath(ListView lview)
    {
        int i;

        if (!IsOwnerDrawList(lview)) {
            return;
        }

        i = lview.Columns.IndexOfKey("Compression");
        if (i >= 0) {
            lview.Columns.RemoveAt(i);
        }
    }

    /// <summary>
    /// Maps a combo selection to its layer value through LayerIndexMap: -1 for "All Files", -2 for
    /// "Unassigned Files", the track index otherwise, and -3 when nothing is selected or the map
    /// has no entry for that index. Both combos share the map, so this depends on
    /// PopulateDiscCombos adding the same entries to each.
    /// </summary>
    protected int GetComboLayerIndex(ComboBox comboDispMode)
    {
        int layer;

        if (comboDispMode.SelectedIndex < 0) {
            layer = -3;
        }
        else if ((LayerIndexMap == null) || (LayerIndexMap.Count <= comboDispMode.SelectedIndex)) {
            layer = -3;
        }
        else {
            layer = (int)LayerIndexMap[comboDispMode.SelectedIndex];
        }

        return layer;
    }

    /// <summary>
    /// Empties both lookup structures but keeps them allocated; either one may still be null and is
    /// then skipped.
    /// </summary>
    protected void ClearCaches()
    {
        if (Cache != null) {
            Cache.ResetTree();
        }

        if (PathLookup != null) {
            PathLookup.Clear();
        }
    }

    /// <summary>
    /// Looks up PathLookup by the path without leading slashes, so "/a/b" uses the key "a/b". A
    /// missing key yields null from the Hashtable indexer, and a null path also yields null.
    /// </summary>
    protected BitNode FindCacheEntry(string path)
    {
        char[] splitter = null;
        BitNode node, dmp;
        string path_wo_delim = null;

        dmp = null;

        if (path == null) {
            node = null;
        }
        else {
            splitter = new char[1];
            splitter[0] = '/';
            path_wo_delim = path.TrimStart(splitter);

            dmp = (BitNode)PathLookup[path_wo_delim];
            node = dmp;
        }

        return node;
    }

    /// <summary>
    /// Refills both display-mode combos and LayerIndexMap together, entry for entry. The list opens
    /// with "All Files" (-1), continues with each track that is present, valid and whose number
    /// divided by the divisor is 0, and ends with "Unassigned Files" (-2). Example: of three
    /// tracks, if 0 and 2 pass, the map is [-1, 0, 2, -2] and the combos show All Files, #0, #2,
    /// Unassigned Files.
    /// </summary>
    protected unsafe void PopulateDiscCombos()
    {
        int nlayers, divisor; uint fsys;
        TrackInfo* cur_file;
        DiscInfo* curDisc;
        ItemHandle* curItem;
        string entryName = null;

        curItem = GetCurrentItem();
        if (curItem == null) {
            NativeMethods.Assert(0, 0);
        }

        if (LayerIndexMap == null) { return; }

        curDisc = NativeMethods.GetDiscInfo(curItem);
        if (curDisc == null) { return; }

        fsys = NativeMethods.GetFileSystem(curItem);
        divisor = NativeMethods.GetChunkDivisor(fsys);
        nlayers = NativeMethods.GetTrackCount(curDisc);

        LayerIndexMap.Clear();

        comboDispModeLeft.Items.Clear();
        comboDispModeRight.Items.Clear();
        LayerIndexMap.Add(-1);
        comboDispModeLeft.Items.Add("All Files");
        comboDispModeRight.Items.Add("All Files");

        for (int cnt = 0; cnt < nlayers; cnt++) {
            cur_file = NativeMethods.GetTrack(curDisc, cnt);
            // Integer division: with a divisor of 4, track numbers 0 to 3 pass and 4 or more are
            // skipped.
            if ((cur_file != null) && NativeMethods.IsTrackValid(cur_file) && (NativeMethods.GetTrackNumber(cur_file) / divisor == 0)) {
                LayerIndexMap.Add(cnt);
                entryName = string.Format("#{0} : {1}", cnt, new string(NativeMethods.GetTrackName(cur_file)));
                comboDispModeLeft.Items.Add(entryName);
                comboDispModeRight.Items.Add(entryName);
            }
        }

        LayerIndexMap.Add(-2);
        comboDispModeLeft.Items.Add("Unassigned Files");
        comboDispModeRight.Items.Add("Unassigned Files");

        // Clearing the items reset the selection, so selecting index 0 raises
        // SelectedIndexChanged, which updates that side's layer label and chunk view. The count
        // test holds here because two fixed entries were just added.
        if (0 < comboDispModeLeft.Items.Count) {
            comboDispModeLeft.SelectedIndex = 0;
        }

        if (0 < comboDispModeRight.Items.Count) {
            comboDispModeRight.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Fills one of the six chunk submenus with a checkable leaf for each eligible track (the same
    /// filter as PopulateDiscCombos); any other menu item is ignored. Each leaf's Tag is an
    /// ErrorRecord holding the track index and the Switch, Add or Remove mode, chosen by which menu
    /// is being built. Leaves built for cmenuChunk items call chunkMenuItem_Click; leaves built for
    /// the "2" items of cmenu call fileChunkMenuItem_Click.
    /// </summary>
    protected unsafe void BuildChunkMenu(ToolStripMenuItem tsmitem)
    {
        int step;
        ToolStripMenuItem tsleafitem, tsnodeitem;
        DiscInfo* opedent;
        ToolStripMenuItem tstopnode = null;
        TrackInfo* cur_dent;
        int tempos;
        ItemHandle* opedisc;
        int divisor;
        uint fsys;
        ChunkMode mode;

        if ((tsmitem != mitemSwitchChunk) && (tsmitem != mitemAddChunk) && (tsmitem != mitemRemoveChunk) && (tsmitem != mitemSwitchChunk2) && (tsmitem != mitemAddChunk2) && (tsmitem != mitemRemoveChunk2)) {
            return;
        }

        opedisc = GetCurrentItem();
        if (opedisc == null) {
            NativeMethods.Assert(0, 0);
        }

        opedent = NativeMethods.GetDiscInfo(opedisc);
        if (opedent == null) {
            return;
        }

        fsys = NativeMethods.GetFileSystem(opedisc);
        divisor = NativeMethods.GetChunkDivisor(fsys);
        tempos = NativeMethods.GetTrackCount(opedent);
        if (tempos <= 0) {
            return;
        }

        // Previous entries are cleared first, so a rebuild does not duplicate them.
        tsmitem.DropDownItems.Clear();
        tsnodeitem = tsmitem;

        for (step = 0; step < tempos; step++) {

            // With more than 10 tracks, the leaves are grouped ten to a parent item. Example: 25
            // tracks give "#0 - #9", "#10 - #19" and "#20 - #29". The upper bound in the label is
            // not clipped to the track count, and a group whose tracks are all filtered out stays
            // empty.
            if ((tempos > 10) && (0 == (step % 10))) {
                // parent node of 10 subitems
                tstopnode = new ToolStripMenuItem();
                tstopnode.Text = string.Format("#{0} - #{1}", step, step + 9);
                tsmitem.DropDownItems.Add(tstopnode);
                tsnodeitem = tstopnode;
            }

            cur_dent = NativeMethods.GetTrack(opedent, step);
            if ((cur_dent != null) && NativeMethods.IsTrackValid(cur_dent) && (NativeMethods.GetTrackNumber(cur_dent) / divisor == 0)) {

                tsleafitem = new ToolStripMenuItem();
                tsleafitem.Text = string.Format("#{0} : {1}", step, new string(NativeMethods.GetTrackName(NativeMethods.GetTrack(opedent, step))));
                tsleafitem.CheckOnClick = true;
                tsleafitem.Checked = false;

                // customize the element characteristics
                if ((tsmitem == mitemSwitchChunk) || (tsmitem == mitemSwitchChunk2)) {
                    mode = ChunkMode.Switch;
                }
                else if ((tsmitem == mitemAddChunk) || (tsmitem == mitemAddChunk2)) {
                    mode = ChunkMode.Add;
                }
                else {
                    mode = ChunkMode.Remove;
                }

                tsleafitem.Tag = new ErrorRecord(step, mode);

                if ((tsmitem == mitemSwitchChunk) || (tsmitem == mitemAddChunk) || (tsmitem == mitemRemoveChunk)) {
                    tsleafitem.Click += new EventHandler(chunkMenuItem_Click);
                }
                else if ((tsmitem == mitemSwitchChunk2) || (tsmitem == mitemAddChunk2) || (tsmitem == mitemRemoveChunk2)) {
                    tsleafitem.Click += new EventHandler(fileChunkMenuItem_Click);
                }
                tsnodeitem.DropDownItems.Add(tsleafitem);
            }
        }
    }

    /// <summary>
    /// Shows the layer name of the track chosen in the matching combo. The label is left untouched
    /// when the disc info is missing, when the file system value is 0xF0000, or when the combo has
    /// no valid selection (-3). All Files and Unassigned Files show "-" in the default colours, and
    /// so does a track whose layer name comes back empty.
    /// </summary>
    protected unsafe void UpdateLayerLabel(Label labelLayer)
    {
        int AL;
        string strCHal, val;
        uint fsys;
        ItemHandle* opedisc;

        strCHal = null;
        val = null;

        opedisc = GetCurrentItem();
        if (opedisc == null) {
            NativeMethods.Assert(0, 0);
        }

        DiscInfo* opedent = NativeMethods.GetDiscInfo(opedisc);
        if (opedent == null) {
            return;
        }

        fsys = NativeMethods.GetFileSystem(opedisc);
        if (fsys == 0xF0000u) {
            return;
        }

        AL = -3;
        if (labelLayer == labelLayerLeft) {
            AL = GetComboLayerIndex(comboDispModeLeft);
        }
        else if (labelLayer == labelLayerRight) {
            AL = GetComboLayerIndex(comboDispModeRight);
        }

        if (AL == -3) {
            return;
        }

        strCHal = "-";
        Color fColor = SystemColors.ControlText;
        Color bColor = Color.Transparent;

        if ((AL != -1) && (AL != -2)) {

            TrackInfo* cur_file = NativeMethods.GetTrack(opedent, AL);

            if (cur_file != null) {
                int number = NativeMethods.GetTrackNumber(cur_file);
                int maxAL = NativeMethods.GetChunkDivisor(fsys);
                val = new string(NativeMethods.GetLayerName(fsys, number));

                if ((val != null) && (val.Length > 0)) {
                    strCHal = val;
                    // A track number that is a multiple of the divisor is drawn dark blue and any
                    // other dark green, both on light green. Example with divisor 2: number 0 is
                    // blue, 1 is green.
                    if ((number % maxAL) != 0) {
                        fColor = Color.DarkGreen;
                    }
                    else {
                        fColor = Color.DarkBlue;
                    }
                    bColor = Color.LightGreen;
                }
            }
        }

        labelLayer.ForeColor = fColor;
        labelLayer.BackColor = bColor;
        labelLayer.Text = strCHal;
    }

    public void SetPoint(int x, int y) { pointX = x; pointY = y; }
    public int GetPointX() { return pointX; }
    public int GetPointY() { return pointY; }

    public void SetSize(int width, int height) { sizeWidth = width; sizeHeight = height; }
    public int GetSizeWidth() { return sizeWidth; }
    public int GetSizeHeight() { return sizeHeight; }

    /// <summary>
    /// Designer-generated construction of every control. All four layout lists are virtual,
    /// owner-drawn and share the lviewLayout_ handlers, and only lviewLayoutD0L0 receives headers,
    /// which InitializeListViews then copies. cmenu serves both lviewDir and the layout lists. The
    /// chunk assignment items in both menus get no click handler here, because BuildChunkMenu
    /// attaches handlers to the children it creates. Indices 5 and 6 in imglistFile are the two
    /// folder icons that serve as drop markers.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
        this.lviewDir = new System.Windows.Forms.ListView();
        this.colhDirName = new System.Windows.Forms.ColumnHeader();
        this.colhDirLength = new System.Windows.Forms.ColumnHeader();
        this.colhDirModified = new System.Windows.Forms.ColumnHeader();
        this.cmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mitemNewDir = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.mitemOpenNestedProjDialog = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.mitemOpenFile = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.mitemEncrypted = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemPlain = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.mitemCompressed = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemUncompressed = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
        this.mitemLocked = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemUnlocked = new System.Windows.Forms.ToolStripMenuItem();
        this.tssepaChunkAssignment = new System.Windows.Forms.ToolStripSeparator();
        this.mitemSwitchChunk2 = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemAddChunk2 = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemRemoveChunk2 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
        this.mitemNewZone = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemRemoveZone = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemSelectZone = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemZoneAligned = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemZoneUnaligned = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
        this.mitemReserveSize = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
        this.mitemDelete = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
        this.mitemRename = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
        this.mitemExportFile = new System.Windows.Forms.ToolStripMenuItem();
        this.tssepaViewAttr = new System.Windows.Forms.ToolStripSeparator();
        this.mitemViewAttr = new System.Windows.Forms.ToolStripMenuItem();
        this.imglistFile = new System.Windows.Forms.ImageList(this.components);
        this.tviewDir = new System.Windows.Forms.TreeView();
        this.panelDir = new System.Windows.Forms.Panel();
        this.splitDir = new System.Windows.Forms.SplitContainer();
        this.tabMain = new System.Windows.Forms.TabControl();
        this.tabPageCompo = new System.Windows.Forms.TabPage();
        this.panelCompo1 = new System.Windows.Forms.Panel();
        this.buttonSetup = new System.Windows.Forms.Button();
        this.checkCompoMoveOuter = new System.Windows.Forms.CheckBox();
        this.buttonDelete = new System.Windows.Forms.Button();
        this.buttonAdd = new System.Windows.Forms.Button();
        this.checkCompoSplitLayer = new System.Windows.Forms.CheckBox();
        this.panelCompo2 = new System.Windows.Forms.Panel();
        this.splitCompo = new System.Windows.Forms.SplitContainer();
        this.gboxCompoL0 = new System.Windows.Forms.GroupBox();
        this.lviewCompoL0 = new System.Windows.Forms.ListView();
        this.colhCompoLayer = new System.Windows.Forms.ColumnHeader();
        this.colhCompoType = new System.Windows.Forms.ColumnHeader();
        this.colhCompoLabel = new System.Windows.Forms.ColumnHeader();
        this.colhCompoInfo = new System.Windows.Forms.ColumnHeader();
        this.colhCompoStatus = new System.Windows.Forms.ColumnHeader();
        this.cmenuCompo = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mitemAddCompo = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemDeleteCompo = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemSetupCompo = new System.Windows.Forms.ToolStripMenuItem();
        this.gboxCompoL1 = new System.Windows.Forms.GroupBox();
        this.lviewCompoL1 = new System.Windows.Forms.ListView();
        this.tabPageDir = new System.Windows.Forms.TabPage();
        this.tabPageLayout = new System.Windows.Forms.TabPage();
        this.panelLayout = new System.Windows.Forms.Panel();
        this.splitLayout = new System.Windows.Forms.SplitContainer();
        this.gboxLayoutD0 = new System.Windows.Forms.GroupBox();
        this.splitDisc0 = new System.Windows.Forms.SplitContainer();
        this.gboxLayoutD0L0 = new System.Windows.Forms.GroupBox();
        this.lviewLayoutD0L0 = new BufferedListView();
        this.colhFileName = new System.Windows.Forms.ColumnHeader();
        this.colhLength = new System.Windows.Forms.ColumnHeader();
        this.colhOrgPath = new System.Windows.Forms.ColumnHeader();
        this.gboxLayoutD0L1 = new System.Windows.Forms.GroupBox();
        this.lviewLayoutD0L1 = new BufferedListView();
        this.gboxLayoutD1 = new System.Windows.Forms.GroupBox();
        this.splitDisc1 = new System.Windows.Forms.SplitContainer();
        this.gboxLayoutD1L0 = new System.Windows.Forms.GroupBox();
        this.lviewLayoutD1L0 = new BufferedListView();
        this.gboxLayoutD1L1 = new System.Windows.Forms.GroupBox();
        this.lviewLayoutD1L1 = new BufferedListView();
        this.checkLayoutSplitLayer = new System.Windows.Forms.CheckBox();
        this.tabPageChunk = new System.Windows.Forms.TabPage();
        this.panelChunk = new System.Windows.Forms.Panel();
        this.splitChunk = new System.Windows.Forms.SplitContainer();
        this.panelLeft2 = new System.Windows.Forms.Panel();
        this.chunkViewLeft = new ItemListView();
        this.colhChunkLeftName = new System.Windows.Forms.ColumnHeader();
        this.colhChunkLeftAssigned = new System.Windows.Forms.ColumnHeader();
        this.colhChunkLeftSize = new System.Windows.Forms.ColumnHeader();
        this.cmenuChunk = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mitemSwitchChunk = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemAddChunk = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemRemoveChunk = new System.Windows.Forms.ToolStripMenuItem();
        this.panelLeft1 = new System.Windows.Forms.Panel();
        this.labelLayerLeft = new System.Windows.Forms.Label();
        this.comboDispModeLeft = new System.Windows.Forms.ComboBox();
        this.labelDispModeLeft = new System.Windows.Forms.Label();
        this.panelRight2 = new System.Windows.Forms.Panel();
        this.chunkViewRight = new ItemListView();
        this.colhChunkRightName = new System.Windows.Forms.ColumnHeader();
        this.colhChunkRightAssigned = new System.Windows.Forms.ColumnHeader();
        this.colhChunkRightSize = new System.Windows.Forms.ColumnHeader();
        this.panelRight1 = new System.Windows.Forms.Panel();
        this.labelLayerRight = new System.Windows.Forms.Label();
        this.comboDispModeRight = new System.Windows.Forms.ComboBox();
        this.labelDispModeRight = new System.Windows.Forms.Label();
        this.toolStrip = new System.Windows.Forms.ToolStrip();
        this.cmenuIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mitemSmallIcon = new System.Windows.Forms.ToolStripMenuItem();
        this.mitemIconOnly = new System.Windows.Forms.ToolStripMenuItem();
        this.tsbuttonGenImg = new System.Windows.Forms.ToolStripButton();
        this.tsbuttonBurn = new System.Windows.Forms.ToolStripButton();
        this.tsbuttonVolume = new System.Windows.Forms.ToolStripButton();
        this.tslabelProj = new System.Windows.Forms.ToolStripLabel();
        this.tsSepaCapacity = new System.Windows.Forms.ToolStripSeparator();
        this.tsbuttonUpdate = new System.Windows.Forms.ToolStripButton();
        this.tslabelCapacity = new System.Windows.Forms.ToolStripLabel();
        this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
        this.tscboxDisc = new System.Windows.Forms.ToolStripComboBox();
        this.tstripContainer = new System.Windows.Forms.ToolStripContainer();
        this.panelHelpIcon = new System.Windows.Forms.Panel();
        this.imglistIcon = new System.Windows.Forms.ImageList(this.components);
        this.cmenu.SuspendLayout();
        this.panelDir.SuspendLayout();
        this.splitDir.Panel1.SuspendLayout();
        this.splitDir.Panel2.SuspendLayout();
        this.splitDir.SuspendLayout();
        this.tabMain.SuspendLayout();
        this.tabPageCompo.SuspendLayout();
        this.panelCompo1.SuspendLayout();
        this.panelCompo2.SuspendLayout();
        this.splitCompo.Panel1.SuspendLayout();
        this.splitCompo.Panel2.SuspendLayout();
        this.splitCompo.SuspendLayout();
        this.gboxCompoL0.SuspendLayout();
        this.cmenuCompo.SuspendLayout();
        this.gboxCompoL1.SuspendLayout();
        this.tabPageDir.SuspendLayout();
        this.tabPageLayout.SuspendLayout();
        this.panelLayout.SuspendLayout();
        this.splitLayout.Panel1.SuspendLayout();
        this.splitLayout.Panel2.SuspendLayout();
        this.splitLayout.SuspendLayout();
        this.gboxLayoutD0.SuspendLayout();
        this.splitDisc0.Panel1.SuspendLayout();
        this.splitDisc0.Panel2.SuspendLayout();
        this.splitDisc0.SuspendLayout();
        this.gboxLayoutD0L0.SuspendLayout();
        this.gboxLayoutD0L1.SuspendLayout();
        this.gboxLayoutD1.SuspendLayout();
        this.splitDisc1.Panel1.SuspendLayout();
        this.splitDisc1.Panel2.SuspendLayout();
        this.splitDisc1.SuspendLayout();
        this.gboxLayoutD1L0.SuspendLayout();
        this.gboxLayoutD1L1.SuspendLayout();
        this.tabPageChunk.SuspendLayout();
        this.panelChunk.SuspendLayout();
        this.splitChunk.Panel1.SuspendLayout();
        this.splitChunk.Panel2.SuspendLayout();
        this.splitChunk.SuspendLayout();
        this.panelLeft2.SuspendLayout();
        this.cmenuChunk.SuspendLayout();
        this.panelLeft1.SuspendLayout();
        this.panelRight2.SuspendLayout();
        this.panelRight1.SuspendLayout();
        this.toolStrip.SuspendLayout();
        this.cmenuIcon.SuspendLayout();
        this.tstripContainer.ContentPanel.SuspendLayout();
        this.tstripContainer.TopToolStripPanel.SuspendLayout();
        this.tstripContainer.SuspendLayout();
        this.SuspendLayout();
        //
        // lviewDir
        //
        this.lviewDir.AllowDrop = true;
        this.lviewDir.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhDirName,
            this.colhDirLength,
            this.colhDirModified});
        this.lviewDir.ContextMenuStrip = this.cmenu;
        this.lviewDir.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lviewDir.FullRowSelect = true;
        this.lviewDir.HideSelection = false;
        this.lviewDir.LabelEdit = true;
        this.lviewDir.Location = new System.Drawing.Point(0, 0);
        this.lviewDir.Name = "lviewDir";
        this.lviewDir.Size = new System.Drawing.Size(349, 289);
        this.lviewDir.SmallImageList = this.imglistFile;
        this.lviewDir.TabIndex = 1;
        this.lviewDir.UseCompatibleStateImageBehavior = false;
        this.lviewDir.View = System.Windows.Forms.View.Details;
        this.lviewDir.ItemActivate += new System.EventHandler(this.lviewDir_ItemActivate);
        this.lviewDir.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lviewDir_AfterLabelEdit);
        this.lviewDir.Leave += new System.EventHandler(this.lviewDir_Leave);
        this.lviewDir.Enter += new System.EventHandler(this.lviewDir_Enter);
        this.lviewDir.DragDrop += new System.Windows.Forms.DragEventHandler(this.lviewDir_DragDrop);
        this.lviewDir.DragEnter += new System.Windows.Forms.DragEventHandler(this.lviewDir_DragEnter);
        this.lviewDir.DragLeave += new System.EventHandler(this.lviewDir_DragLeave);
        this.lviewDir.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lviewDir_BeforeLabelEdit);
        this.lviewDir.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lviewDir_ItemDrag);
        this.lviewDir.DragOver += new System.Windows.Forms.DragEventHandler(this.lviewDir_DragOver);
        //
        // colhDirName
        //
        this.colhDirName.Text = "File Name";
        this.colhDirName.Width = 180;
        //
        // colhDirLength
        //
        this.colhDirLength.Text = "Length";
        this.colhDirLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.colhDirLength.Width = 100;
        //
        // colhDirModified
        //
        this.colhDirModified.Text = "Last Modified";
        this.colhDirModified.Width = 128;
        //
        // cmenu
        //
        this.cmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemNewDir,
            this.toolStripSeparator1,
            this.mitemOpenNestedProjDialog,
            this.toolStripSeparator2,
            this.mitemOpenFile,
            this.mitemOpenFolder,
            this.toolStripSeparator3,
            this.mitemEncrypted,
            this.mitemPlain,
            this.toolStripSeparator4,
            this.mitemCompressed,
            this.mitemUncompressed,
            this.toolStripSeparator5,
            this.mitemLocked,
            this.mitemUnlocked,
            this.tssepaChunkAssignment,
            this.mitemSwitchChunk2,
            this.mitemAddChunk2,
            this.mitemRemoveChunk2,
            this.toolStripSeparator6,
            this.mitemNewZone,
            this.mitemRemoveZone,
            this.mitemSelectZone,
            this.mitemZoneAligned,
            this.mitemZoneUnaligned,
            this.toolStripSeparator7,
            this.mitemReserveSize,
            this.toolStripSeparator8,
            this.mitemDelete,
            this.toolStripSeparator9,
            this.mitemRename,
            this.toolStripSeparator10,
            this.mitemExportFile,
            this.tssepaViewAttr,
            this.mitemViewAttr});
        this.cmenu.Name = "cmenu";
        this.cmenu.ShowImageMargin = false;
        this.cmenu.Size = new System.Drawing.Size(305, 582);
        this.cmenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmenu_Opening);
        //
        // mitemNewDir
        //
        this.mitemNewDir.Name = "mitemNewDir";
        this.mitemNewDir.Size = new System.Drawing.Size(304, 22);
        this.mitemNewDir.Text = "New Directory";
        this.mitemNewDir.Click += new System.EventHandler(this.mitemNewDir_Click);
        //
        // toolStripSeparator1
        //
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(301, 6);
        //
        // mitemOpenNestedProjDialog
        //
        this.mitemOpenNestedProjDialog.Name = "mitemOpenNestedProjDialog";
        this.mitemOpenNestedProjDialog.Size = new System.Drawing.Size(304, 22);
        this.mitemOpenNestedProjDialog.Text = "xxx Setting...";
        this.mitemOpenNestedProjDialog.Click += new System.EventHandler(this.mitemOpenNestedProjDialog_Click);
        //
        // toolStripSeparator2
        //
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(301, 6);
        //
        // mitemOpenFile
        //
        this.mitemOpenFile.Name = "mitemOpenFile";
        this.mitemOpenFile.Size = new System.Drawing.Size(304, 22);
        this.mitemOpenFile.Text = "Open File with Associated Application";
        this.mitemOpenFile.Click += new System.EventHandler(this.mitemOpen_Click);
        //
        // mitemOpenFolder
        //
        this.mitemOpenFolder.Name = "mitemOpenFolder";
        this.mitemOpenFolder.Size = new System.Drawing.Size(304, 22);
        this.mitemOpenFolder.Text = "Open Containing Folder";
        this.mitemOpenFolder.Click += new System.EventHandler(this.mitemOpen_Click);
        //
        // toolStripSeparator3
        //
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        this.toolStripSeparator3.Size = new System.Drawing.Size(301, 6);
        //
        // mitemEncrypted
        //
        this.mitemEncrypted.Name = "mitemEncrypted";
        this.mitemEncrypted.Size = new System.Drawing.Size(304, 22);
        this.mitemEncrypted.Text = "File is Encrypted";
        this.mitemEncrypted.Click += new System.EventHandler(this.mitemEncryption_Click);
        //
        // mitemPlain
        //
        this.mitemPlain.Name = "mitemPlain";
        this.mitemPlain.Size = new System.Drawing.Size(304, 22);
        this.mitemPlain.Text = "File is Plain";
        this.mitemPlain.Click += new System.EventHandler(this.mitemEncryption_Click);
        //
        // toolStripSeparator4
        //
        this.toolStripSeparator4.Name = "toolStripSeparator4";
        this.toolStripSeparator4.Size = new System.Drawing.Size(301, 6);
        //
        // mitemCompressed
        //
        this.mitemCompressed.Name = "mitemCompressed";
        this.mitemCompressed.Size = new System.Drawing.Size(304, 22);
        this.mitemCompressed.Text = "Enable File Compression";
        this.mitemCompressed.Click += new System.EventHandler(this.mitemCompressed_Click);
        //
        // mitemUncompressed
        //
        this.mitemUncompressed.Name = "mitemUncompressed";
        this.mitemUncompressed.Size = new System.Drawing.Size(304, 22);
        this.mitemUncompressed.Text = "Disable File Compression";
        this.mitemUncompressed.Click += new System.EventHandler(this.mitemUncompressed_Click);
        //
        // toolStripSeparator5
        //
        this.toolStripSeparator5.Name = "toolStripSeparator5";
        this.toolStripSeparator5.Size = new System.Drawing.Size(301, 6);
        //
        // mitemLocked
        //
        this.mitemLocked.Name = "mitemLocked";
        this.mitemLocked.Size = new System.Drawing.Size(304, 22);
        this.mitemLocked.Text = "File Address is Locked";
        this.mitemLocked.Click += new System.EventHandler(this.mitemLock_Click);
        //
        // mitemUnlocked
        //
        this.mitemUnlocked.Name = "mitemUnlocked";
        this.mitemUnlocked.Size = new System.Drawing.Size(304, 22);
        this.mitemUnlocked.Text = "File Address is Unlocked";
        this.mitemUnlocked.Click += new System.EventHandler(this.mitemLock_Click);
        //
        // tssepaChunkAssignment
        //
        this.tssepaChunkAssignment.Name = "tssepaChunkAssignment";
        this.tssepaChunkAssignment.Size = new System.Drawing.Size(301, 6);
        //
        // mitemSwitchChunk2
        //
        this.mitemSwitchChunk2.Name = "mitemSwitchChunk2";
        this.mitemSwitchChunk2.Size = new System.Drawing.Size(304, 22);
        this.mitemSwitchChunk2.Text = "Switch Chunk Assignment of the File(s)";
        //
        // mitemAddChunk2
        //
        this.mitemAddChunk2.Name = "mitemAddChunk2";
        this.mitemAddChunk2.Size = new System.Drawing.Size(304, 22);
        this.mitemAddChunk2.Text = "Add Chunk Assignment of the File(s)";
        //
        // mitemRemoveChunk2
        //
        this.mitemRemoveChunk2.Name = "mitemRemoveChunk2";
        this.mitemRemoveChunk2.Size = new System.Drawing.Size(304, 22);
        this.mitemRemoveChunk2.Text = "Remove Chunk Assignment of the File(s)";
        //
        // toolStripSeparator6
        //
        this.toolStripSeparator6.Name = "toolStripSeparator6";
        this.toolStripSeparator6.Size = new System.Drawing.Size(301, 6);
        //
        // mitemNewZone
        //
        this.mitemNewZone.Name = "mitemNewZone";
        this.mitemNewZone.Size = new System.Drawing.Size(304, 22);
        this.mitemNewZone.Text = "New Zone for the Selected File(s)";
        this.mitemNewZone.Click += new System.EventHandler(this.mitemNewZone_Click);
        //
        // mitemRemoveZone
        //
        this.mitemRemoveZone.Name = "mitemRemoveZone";
        this.mitemRemoveZone.Size = new System.Drawing.Size(304, 22);
        this.mitemRemoveZone.Text = "Remove the Selected File(s) from the Zone";
        this.mitemRemoveZone.Click += new System.EventHandler(this.mitemRemoveZone_Click);
        //
        // mitemSelectZone
        //
        this.mitemSelectZone.Name = "mitemSelectZone";
        this.mitemSelectZone.Size = new System.Drawing.Size(304, 22);
        this.mitemSelectZone.Text = "Select All File(s) in the Zone";
        this.mitemSelectZone.Click += new System.EventHandler(this.mitemSelectZone_Click);
        //
        // mitemZoneAligned
        //
        this.mitemZoneAligned.Name = "mitemZoneAligned";
        this.mitemZoneAligned.Size = new System.Drawing.Size(304, 22);
        this.mitemZoneAligned.Text = "Enable Zone Align";
        this.mitemZoneAligned.Click += new System.EventHandler(this.mitemZoneAligned_Click);
        //
        // mitemZoneUnaligned
        //
        this.mitemZoneUnaligned.Name = "mitemZoneUnaligned";
        this.mitemZoneUnaligned.Size = new System.Drawing.Size(304, 22);
        this.mitemZoneUnaligned.Text = "Disable Zone Align";
        this.mitemZoneUnaligned.Click += new System.EventHandler(this.mitemZoneUnaligned_Click);
        //
        // toolStripSeparator7
        //
        this.toolStripSeparator7.Name = "toolStripSeparator7";
        this.toolStripSeparator7.Size = new System.Drawing.Size(301, 6);
        //
        // mitemReserveSize
        //
        this.mitemReserveSize.Name = "mitemReserveSize";
        this.mitemReserveSize.Size = new System.Drawing.Size(304, 22);
        this.mitemReserveSize.Text = "Reserve File Size...";
        //
        // toolStripSeparator8
        //
        this.toolStripSeparator8.Name = "toolStripSeparator8";
        this.toolStripSeparator8.Size = new System.Drawing.Size(301, 6);
        //
        // mitemDelete
        //
        this.mitemDelete.Name = "mitemDelete";
        this.mitemDelete.Size = new System.Drawing.Size(304, 22);
        this.mitemDelete.Text = "Delete";
        this.mitemDelete.Click += new System.EventHandler(this.mitemDelete_Click);
        //
        // toolStripSeparator9
        //
        this.toolStripSeparator9.Name = "toolStripSeparator9";
        this.toolStripSeparator9.Size = new System.Drawing.Size(301, 6);
        //
        // mitemRename
        //
        this.mitemRename.Name = "mitemRename";
        this.mitemRename.Size = new System.Drawing.Size(304, 22);
        this.mitemRename.Text = "Rename";
        this.mitemRename.Click += new System.EventHandler(this.mitemRename_Click);
        //
        // toolStripSeparator10
        //
        this.toolStripSeparator10.Name = "toolStripSeparator10";
        this.toolStripSeparator10.Size = new System.Drawing.Size(301, 6);
        //
        // mitemExportFile
        //
        this.mitemExportFile.Name = "mitemExportFile";
        this.mitemExportFile.Size = new System.Drawing.Size(304, 22);
        this.mitemExportFile.Text = "Export File...";
        this.mitemExportFile.Click += new System.EventHandler(this.mitemExportFile_Click);
        //
        // tssepaViewAttr
        //
        this.tssepaViewAttr.Name = "tssepaViewAttr";
        this.tssepaViewAttr.Size = new System.Drawing.Size(301, 6);
        //
        // mitemViewAttr
        //
        this.mitemViewAttr.Name = "mitemViewAttr";
        this.mitemViewAttr.Size = new System.Drawing.Size(304, 22);
        this.mitemViewAttr.Text = "*View Attributes";
        this.mitemViewAttr.Click += new System.EventHandler(this.mitemViewAttr_Click);
        //
        // imglistFile
        //
        this.imglistFile.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglistFile.ImageStream")));
        this.imglistFile.TransparentColor = System.Drawing.Color.Transparent;
        this.imglistFile.Images.SetKeyName(0, "droot_disc.png");
        this.imglistFile.Images.SetKeyName(1, "file_a0_b0_c0.png");
        this.imglistFile.Images.SetKeyName(2, "file_a0_b1_c0.png");
        this.imglistFile.Images.SetKeyName(3, "file_a1_b0_c0.png");
        this.imglistFile.Images.SetKeyName(4, "file_a1_b1_c0.png");
        this.imglistFile.Images.SetKeyName(5, "folder_a0_b3_c0.png");
        this.imglistFile.Images.SetKeyName(6, "folder_a0_b3_c1.png");
        this.imglistFile.Images.SetKeyName(7, "icon_tree_gc_16.png");
        this.imglistFile.Images.SetKeyName(8, "compo_up.png");
        this.imglistFile.Images.SetKeyName(9, "compo_down.png");
        this.imglistFile.Images.SetKeyName(10, "compo_locked.png");
        this.imglistFile.Images.SetKeyName(11, "compo_up_locked.png");
        this.imglistFile.Images.SetKeyName(12, "compo_down_locked.png");
        this.imglistFile.Images.SetKeyName(13, "compo_invalid.png");
        //
        // tviewDir
        //
        this.tviewDir.AllowDrop = true;
        this.tviewDir.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tviewDir.ImageIndex = 0;
        this.tviewDir.ImageList = this.imglistFile;
        this.tviewDir.Location = new System.Drawing.Point(0, 0);
        this.tviewDir.Name = "tviewDir";
        this.tviewDir.PathSeparator = "/";
        this.tviewDir.SelectedImageIndex = 0;
        this.tviewDir.ShowRootLines = false;
        this.tviewDir.Size = new System.Drawing.Size(171, 289);
        this.tviewDir.TabIndex = 0;
        this.tviewDir.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tviewDir_BeforeExpand);
        this.tviewDir.DragDrop += new System.Windows.Forms.DragEventHandler(this.tviewDir_DragDrop);
        this.tviewDir.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tviewDir_AfterSelect);
        this.tviewDir.DragEnter += new System.Windows.Forms.DragEventHandler(this.tviewDir_DragEnter);
        this.tviewDir.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tviewDir_ItemDrag);
        this.tviewDir.DragOver += new System.Windows.Forms.DragEventHandler(this.tviewDir_DragOver);
        //
        // panelDir
        //
        this.panelDir.Controls.Add(this.splitDir);
        this.panelDir.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelDir.Location = new System.Drawing.Point(3, 3);
        this.panelDir.Name = "panelDir";
        this.panelDir.Size = new System.Drawing.Size(524, 289);
        this.panelDir.TabIndex = 0;
        //
        // splitDir
        //
        this.splitDir.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitDir.Location = new System.Drawing.Point(0, 0);
        this.splitDir.Name = "splitDir";
        this.splitDir.Panel1.Controls.Add(this.tviewDir);
        this.splitDir.Panel2.Controls.Add(this.lviewDir);
        this.splitDir.Size = new System.Drawing.Size(524, 289);
        this.splitDir.SplitterDistance = 171;
        this.splitDir.TabIndex = 2;
        this.splitDir.TabStop = false;
        //
        // tabMain
        //
        this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.tabMain.Controls.Add(this.tabPageCompo);
        this.tabMain.Controls.Add(this.tabPageDir);
        this.tabMain.Controls.Add(this.tabPageLayout);
        this.tabMain.Controls.Add(this.tabPageChunk);
        this.tabMain.Location = new System.Drawing.Point(0, 21);
        this.tabMain.Name = "tabMain";
        this.tabMain.SelectedIndex = 0;
        this.tabMain.Size = new System.Drawing.Size(538, 321);
        this.tabMain.TabIndex = 0;
        this.tabMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabMain_Selecting);
        this.tabMain.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabMain_Deselecting);
        //
        // tabPageCompo
        //
        this.tabPageCompo.BackColor = System.Drawing.Color.Transparent;
        this.tabPageCompo.Controls.Add(this.panelCompo1);
        this.tabPageCompo.Controls.Add(this.panelCompo2);
        this.tabPageCompo.Location = new System.Drawing.Point(4, 22);
        this.tabPageCompo.Name = "tabPageCompo";
        this.tabPageCompo.Padding = new System.Windows.Forms.Padding(3);
        this.tabPageCompo.Size = new System.Drawing.Size(530, 295);
        this.tabPageCompo.TabIndex = 0;
        this.tabPageCompo.Text = "Component";
        this.tabPageCompo.UseVisualStyleBackColor = true;
        //
        // panelCompo1
        //
        this.panelCompo1.Controls.Add(this.buttonSetup);
        this.panelCompo1.Controls.Add(this.checkCompoMoveOuter);
        this.panelCompo1.Controls.Add(this.buttonDelete);
        this.panelCompo1.Controls.Add(this.buttonAdd);
        this.panelCompo1.Controls.Add(this.checkCompoSplitLayer);
        this.panelCompo1.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelCompo1.Location = new System.Drawing.Point(3, 3);
        this.panelCompo1.Name = "panelCompo1";
        this.panelCompo1.Size = new System.Drawing.Size(524, 36);
        this.panelCompo1.TabIndex = 1;
        //
        // buttonSetup
        //
        this.buttonSetup.Enabled = false;
        this.buttonSetup.Location = new System.Drawing.Point(235, 7);
        this.buttonSetup.Name = "buttonSetup";
        this.buttonSetup.Size = new System.Drawing.Size(110, 23);
        this.buttonSetup.TabIndex = 2;
        this.buttonSetup.Text = "Setup Component...";
        this.buttonSetup.UseVisualStyleBackColor = true;
        this.buttonSetup.Click += new System.EventHandler(this.buttonCompo_Click);
        //
        // checkCompoMoveOuter
        //
        this.checkCompoMoveOuter.AutoSize = true;
        this.checkCompoMoveOuter.Location = new System.Drawing.Point(459, 12);
        this.checkCompoMoveOuter.Name = "checkCompoMoveOuter";
        this.checkCompoMoveOuter.Size = new System.Drawing.Size(279, 16);
        this.checkCompoMoveOuter.TabIndex = 4;
        this.checkCompoMoveOuter.Text = "Move the components in Layer0 to the outer edge";
        this.checkCompoMoveOuter.UseVisualStyleBackColor = true;
        this.checkCompoMoveOuter.CheckedChanged += new System.EventHandler(this.checkCompo_CheckedChanged);
        //
        // buttonDelete
        //
        this.buttonDelete.Enabled = false;
        this.buttonDelete.Location = new System.Drawing.Point(116, 7);
        this.buttonDelete.Name = "buttonDelete";
        this.buttonDelete.Size = new System.Drawing.Size(113, 23);
        this.buttonDelete.TabIndex = 1;
        this.buttonDelete.Text = "Delete Component";
        this.buttonDelete.UseVisualStyleBackColor = true;
        this.buttonDelete.Click += new System.EventHandler(this.buttonCompo_Click);
        //
        // buttonAdd
        //
        this.buttonAdd.Location = new System.Drawing.Point(3, 7);
        this.buttonAdd.Name = "buttonAdd";
        this.buttonAdd.Size = new System.Drawing.Size(107, 23);
        this.buttonAdd.TabIndex = 0;
        this.buttonAdd.Text = "Add Component...";
        this.buttonAdd.UseVisualStyleBackColor = true;
        this.buttonAdd.Click += new System.EventHandler(this.buttonCompo_Click);
        //
        // checkCompoSplitLayer
        //
        this.checkCompoSplitLayer.AutoSize = true;
        this.checkCompoSplitLayer.BackColor = System.Drawing.SystemColors.Control;
        this.checkCompoSplitLayer.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.checkCompoSplitLayer.Location = new System.Drawing.Point(351, 11);
        this.checkCompoSplitLayer.Name = "checkCompoSplitLayer";
        this.checkCompoSplitLayer.Size = new System.Drawing.Size(102, 17);
        this.checkCompoSplitLayer.TabIndex = 3;
        this.checkCompoSplitLayer.Text = "Split per layer";
        this.checkCompoSplitLayer.UseVisualStyleBackColor = false;
        this.checkCompoSplitLayer.CheckedChanged += new System.EventHandler(this.checkCompo_CheckedChanged);
        //
        // panelCompo2
        //
        this.panelCompo2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.panelCompo2.Controls.Add(this.splitCompo);
        this.panelCompo2.Location = new System.Drawing.Point(3, 42);
        this.panelCompo2.Name = "panelCompo2";
        this.panelCompo2.Size = new System.Drawing.Size(524, 247);
        this.panelCompo2.TabIndex = 3;
        //
        // splitCompo
        //
        this.splitCompo.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitCompo.Location = new System.Drawing.Point(0, 0);
        this.splitCompo.Name = "splitCompo";
        this.splitCompo.Orientation = System.Windows.Forms.Orientation.Horizontal;
        this.splitCompo.Panel1.Controls.Add(this.gboxCompoL0);
        this.splitCompo.Panel2.Controls.Add(this.gboxCompoL1);
        this.splitCompo.Size = new System.Drawing.Size(524, 247);
        this.splitCompo.SplitterDistance = 117;
        this.splitCompo.TabIndex = 0;
        //
        // gboxCompoL0
        //
        this.gboxCompoL0.Controls.Add(this.lviewCompoL0);
        this.gboxCompoL0.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gboxCompoL0.Location = new System.Drawing.Point(0, 0);
        this.gboxCompoL0.Name = "gboxCompoL0";
        this.gboxCompoL0.Size = new System.Drawing.Size(524, 117);
        this.gboxCompoL0.TabIndex = 0;
        this.gboxCompoL0.TabStop = false;
        this.gboxCompoL0.Text = "Components in Layer0 and Layer1";
        //
        // lviewCompoL0
        //
        this.lviewCompoL0.AllowDrop = true;
        this.lviewCompoL0.AutoArrange = false;
        this.lviewCompoL0.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhCompoLayer,
            this.colhCompoType,
            this.colhCompoLabel,
            this.colhCompoInfo,
            this.colhCompoStatus});
        this.lviewCompoL0.ContextMenuStrip = this.cmenuCompo;
        this.lviewCompoL0.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lviewCompoL0.FullRowSelect = true;
        this.lviewCompoL0.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lviewCompoL0.HideSelection = false;
        this.lviewCompoL0.Location = new System.Drawing.Point(3, 15);
        this.lviewCompoL0.MultiSelect = false;
        this.lviewCompoL0.Name = "listViewCompoL0";
        this.lviewCompoL0.Size = new System.Drawing.Size(518, 99);
        this.lviewCompoL0.SmallImageList = this.imglistFile;
        this.lviewCompoL0.TabIndex = 0;
        this.lviewCompoL0.UseCompatibleStateImageBehavior = false;
        this.lviewCompoL0.View = System.Windows.Forms.View.Details;
        this.lviewCompoL0.ItemActivate += new System.EventHandler(this.lviewCompo_ItemActivate);
        this.lviewCompoL0.SelectedIndexChanged += new System.EventHandler(this.lviewCompo_SelectedIndexChanged);
        this.lviewCompoL0.Leave += new System.EventHandler(this.lviewCompo_Leave);
        this.lviewCompoL0.Enter += new System.EventHandler(this.lviewCompo_Enter);
        this.lviewCompoL0.DragDrop += new System.Windows.Forms.DragEventHandler(this.lviewCompo_DragDrop);
        this.lviewCompoL0.DragEnter += new System.Windows.Forms.DragEventHandler(this.lviewCompo_DragEnter);
        this.lviewCompoL0.DragLeave += new System.EventHandler(this.lviewCompo_DragLeave);
        this.lviewCompoL0.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lviewCompo_ItemDrag);
        this.lviewCompoL0.DragOver += new System.Windows.Forms.DragEventHandler(this.lviewCompo_DragOver);
        //
        // colhCompoLayer
        //
        this.colhCompoLayer.Text = "Layer";
        this.colhCompoLayer.Width = 112;
        //
        // colhCompoType
        //
        this.colhCompoType.Text = "Component Type";
        this.colhCompoType.Width = 112;
        //
        // colhCompoLabel
        //
        this.colhCompoLabel.Text = "Label";
        this.colhCompoLabel.Width = 80;
        //
        // colhCompoInfo
        //
        this.colhCompoInfo.Text = "Component Info";
        this.colhCompoInfo.Width = 350;
        //
        // colhCompoStatus
        //
        this.colhCompoStatus.Text = "Status";
        this.colhCompoStatus.Width = 80;
        //
        // cmenuCompo
        //
        this.cmenuCompo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemAddCompo,
            this.mitemDeleteCompo,
            this.mitemSetupCompo});
        this.cmenuCompo.Name = "cmenuCompo";
        this.cmenuCompo.Size = new System.Drawing.Size(194, 70);
        this.cmenuCompo.Opening += new System.ComponentModel.CancelEventHandler(this.cmenuCompo_Opening);
        //
        // mitemAddCompo
        //
        this.mitemAddCompo.Name = "mitemAddCompo";
        this.mitemAddCompo.Size = new System.Drawing.Size(193, 22);
        this.mitemAddCompo.Text = "Add Component...";
        this.mitemAddCompo.Click += new System.EventHandler(this.mitemCompo_Click);
        //
        // mitemDeleteCompo
        //
        this.mitemDeleteCompo.Enabled = false;
        this.mitemDeleteCompo.Name = "mitemDeleteCompo";
        this.mitemDeleteCompo.Size = new System.Drawing.Size(193, 22);
        this.mitemDeleteCompo.Text = "Delete Component";
        this.mitemDeleteCompo.Click += new System.EventHandler(this.mitemCompo_Click);
        //
        // mitemSetupCompo
        //
        this.mitemSetupCompo.Enabled = false;
        this.mitemSetupCompo.Name = "mitemSetupCompo";
        this.mitemSetupCompo.Size = new System.Drawing.Size(193, 22);
        this.mitemSetupCompo.Text = "Setup Component...";
        this.mitemSetupCompo.Click += new System.EventHandler(this.mitemCompo_Click);
        //
        // gboxCompoL1
        //
        this.gboxCompoL1.Controls.Add(this.lviewCompoL1);
        this.gboxCompoL1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gboxCompoL1.Location = new System.Drawing.Point(0, 0);
        this.gboxCompoL1.Name = "gboxCompoL1";
        this.gboxCompoL1.Size = new System.Drawing.Size(524, 126);
        this.gboxCompoL1.TabIndex = 0;
        this.gboxCompoL1.TabStop = false;
        this.gboxCompoL1.Text = "Components in Layer1";
        //
        // lviewCompoL1
        //
        this.lviewCompoL1.AllowDrop = true;
        this.lviewCompoL1.AutoArrange = false;
        this.lviewCompoL1.ContextMenuStrip = this.cmenuCompo;
        this.lviewCompoL1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lviewCompoL1.FullRowSelect = true;
        this.lviewCompoL1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lviewCompoL1.HideSelection = false;
        this.lviewCompoL1.Location = new System.Drawing.Point(3, 15);
        this.lviewCompoL1.MultiSelect = false;
        this.lviewCompoL1.Name = "listViewCompoL1";
        this.lviewCompoL1.Size = new System.Drawing.Size(518, 108);
        this.lviewCompoL1.SmallImageList = this.imglistFile;
        this.lviewCompoL1.TabIndex = 0;
        this.lviewCompoL1.UseCompatibleStateImageBehavior = false;
        this.lviewCompoL1.View = System.Windows.Forms.View.Details;
        this.lviewCompoL1.ItemActivate += new System.EventHandler(this.lviewCompo_ItemActivate);
        this.lviewCompoL1.SelectedIndexChanged += new System.EventHandler(this.lviewCompo_SelectedIndexChanged);
        this.lviewCompoL1.Leave += new System.EventHandler(this.lviewCompo_Leave);
        this.lviewCompoL1.Enter += new System.EventHandler(this.lviewCompo_Enter);
        this.lviewCompoL1.DragDrop += new System.Windows.Forms.DragEventHandler(this.lviewCompo_DragDrop);
        this.lviewCompoL1.DragEnter += new System.Windows.Forms.DragEventHandler(this.lviewCompo_DragEnter);
        this.lviewCompoL1.DragLeave += new System.EventHandler(this.lviewCompo_DragLeave);
        this.lviewCompoL1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lviewCompo_ItemDrag);
        this.lviewCompoL1.DragOver += new System.Windows.Forms.DragEventHandler(this.lviewCompo_DragOver);
        //
        // tabPageDir
        //
        this.tabPageDir.BackColor = System.Drawing.Color.Transparent;
        this.tabPageDir.Controls.Add(this.panelDir);
        this.tabPageDir.Location = new System.Drawing.Point(4, 22);
        this.tabPageDir.Name = "tabPageDir";
        this.tabPageDir.Padding = new System.Windows.Forms.Padding(3);
        this.tabPageDir.Size = new System.Drawing.Size(530, 295);
        this.tabPageDir.TabIndex = 1;
        this.tabPageDir.Text = "Directory";
        this.tabPageDir.UseVisualStyleBackColor = true;
        //
        // tabPageLayout
        //
        this.tabPageLayout.BackColor = System.Drawing.Color.Transparent;
        this.tabPageLayout.Controls.Add(this.panelLayout);
        this.tabPageLayout.Location = new System.Drawing.Point(4, 22);
        this.tabPageLayout.Name = "tabPageLayout";
        this.tabPageLayout.Padding = new System.Windows.Forms.Padding(3);
        this.tabPageLayout.Size = new System.Drawing.Size(530, 295);
        this.tabPageLayout.TabIndex = 2;
        this.tabPageLayout.Text = "Layout";
        this.tabPageLayout.UseVisualStyleBackColor = true;
        //
        // panelLayout
        //
        this.panelLayout.Controls.Add(this.splitLayout);
        this.panelLayout.Controls.Add(this.checkLayoutSplitLayer);
        this.panelLayout.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelLayout.Location = new System.Drawing.Point(3, 3);
        this.panelLayout.Name = "panelLayout";
        this.panelLayout.Size = new System.Drawing.Size(524, 289);
        this.panelLayout.TabIndex = 0;
        //
        // splitLayout
        //
        this.splitLayout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.splitLayout.Location = new System.Drawing.Point(3, 27);
        this.splitLayout.Name = "splitLayout";
        this.splitLayout.Panel1.Controls.Add(this.gboxLayoutD0);
        this.splitLayout.Panel2.Controls.Add(this.gboxLayoutD1);
        this.splitLayout.Size = new System.Drawing.Size(518, 259);
        this.splitLayout.SplitterDistance = 257;
        this.splitLayout.TabIndex = 1;
        //
        // gboxLayoutD0
        //
        this.gboxLayoutD0.Controls.Add(this.splitDisc0);
        this.gboxLayoutD0.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gboxLayoutD0.Location = new System.Drawing.Point(0, 0);
        this.gboxLayoutD0.Name = "gboxLayoutD0";
        this.gboxLayoutD0.Size = new System.Drawing.Size(257, 259);
        this.gboxLayoutD0.TabIndex = 0;
        this.gboxLayoutD0.TabStop = false;
        this.gboxLayoutD0.Text = "Disc0";
        //
        // splitDisc0
        //
        this.splitDisc0.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitDisc0.Location = new System.Drawing.Point(3, 15);
        this.splitDisc0.Name = "splitDisc0";
        this.splitDisc0.Orientation = System.Windows.Forms.Orientation.Horizontal;
        this.splitDisc0.Panel1.Controls.Add(this.gboxLayoutD0L0);
        this.splitDisc0.Panel2.Controls.Add(this.gboxLayoutD0L1);
        this.splitDisc0.Size = new System.Drawing.Size(251, 241);
        this.splitDisc0.SplitterDistance = 101;
        this.splitDisc0.TabIndex = 0;
        //
        // gboxLayoutD0L0
        //
        this.gboxLayoutD0L0.Controls.Add(this.lviewLayoutD0L0);
        this.gboxLayoutD0L0.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gboxLayoutD0L0.Location = new System.Drawing.Point(0, 0);
        this.gboxLayoutD0L0.Name = "gboxLayoutD0L0";
        this.gboxLayoutD0L0.Size = new System.Drawing.Size(251, 101);
        this.gboxLayoutD0L0.TabIndex = 0;
        this.gboxLayoutD0L0.TabStop = false;
        this.gboxLayoutD0L0.Text = "Files in Layer0 and Layer1";
        //
        // lviewLayoutD0L0
        //
        this.lviewLayoutD0L0.AllowDrop = true;
        this.lviewLayoutD0L0.AutoArrange = false;
        this.lviewLayoutD0L0.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhFileName,
            this.colhLength,
            this.colhOrgPath});
        this.lviewLayoutD0L0.ContextMenuStrip = this.cmenu;
        this.lviewLayoutD0L0.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lviewLayoutD0L0.FullRowSelect = true;
        this.lviewLayoutD0L0.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lviewLayoutD0L0.HideSelection = false;
        this.lviewLayoutD0L0.Location = new System.Drawing.Point(3, 15);
        this.lviewLayoutD0L0.Name = "lviewLayoutD0L0";
        this.lviewLayoutD0L0.OwnerDraw = true;
        this.lviewLayoutD0L0.Size = new System.Drawing.Size(245, 83);
        this.lviewLayoutD0L0.TabIndex = 0;
        this.lviewLayoutD0L0.UseCompatibleStateImageBehavior = false;
        this.lviewLayoutD0L0.View = System.Windows.Forms.View.Details;
        this.lviewLayoutD0L0.VirtualMode = true;
        this.lviewLayoutD0L0.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lviewLayout_DrawColumnHeader);
        this.lviewLayoutD0L0.Leave += new System.EventHandler(this.lviewLayout_Leave);
        this.lviewLayoutD0L0.Enter += new System.EventHandler(this.lviewLayout_Enter);
        this.lviewLayoutD0L0.DragDrop += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragDrop);
        this.lviewLayoutD0L0.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lviewLayout_MouseMove);
        this.lviewLayoutD0L0.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lviewLayout_RetrieveVirtualItem);
        this.lviewLayoutD0L0.DragEnter += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragEnter);
        this.lviewLayoutD0L0.DragLeave += new System.EventHandler(this.lviewLayout_DragLeave);
        this.lviewLayoutD0L0.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.lviewLayout_CacheVirtualItems);
        this.lviewLayoutD0L0.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lviewLayout_ItemDrag);
        this.lviewLayoutD0L0.DragOver += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragOver);
        this.lviewLayoutD0L0.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lviewLayout_DrawSubItem);
        //
        // colhFileName
        //
        this.colhFileName.Text = "File Name";
        this.colhFileName.Width = 230;
        //
        // colhLength
        //
        this.colhLength.Text = "Length";
        this.colhLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.colhLength.Width = 75;
        //
        // colhOrgPath
        //
        this.colhOrgPath.Text = "Original Path";
        this.colhOrgPath.Width = 380;
        //
        // gboxLayoutD0L1
        //
        this.gboxLayoutD0L1.Controls.Add(this.lviewLayoutD0L1);
        this.gboxLayoutD0L1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gboxLayoutD0L1.Location = new System.Drawing.Point(0, 0);
        this.gboxLayoutD0L1.Name = "gboxLayoutD0L1";
        this.gboxLayoutD0L1.Size = new System.Drawing.Size(251, 136);
        this.gboxLayoutD0L1.TabIndex = 0;
        this.gboxLayoutD0L1.TabStop = false;
        this.gboxLayoutD0L1.Text = "Files in Layer1";
        //
        // lviewLayoutD0L1
        //
        this.lviewLayoutD0L1.AllowDrop = true;
        this.lviewLayoutD0L1.AutoArrange = false;
        this.lviewLayoutD0L1.ContextMenuStrip = this.cmenu;
        this.lviewLayoutD0L1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lviewLayoutD0L1.FullRowSelect = true;
        this.lviewLayoutD0L1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lviewLayoutD0L1.HideSelection = false;
        this.lviewLayoutD0L1.Location = new System.Drawing.Point(3, 15);
        this.lviewLayoutD0L1.Name = "lviewLayoutD0L1";
        this.lviewLayoutD0L1.OwnerDraw = true;
        this.lviewLayoutD0L1.Size = new System.Drawing.Size(245, 118);
        this.lviewLayoutD0L1.TabIndex = 0;
        this.lviewLayoutD0L1.UseCompatibleStateImageBehavior = false;
        this.lviewLayoutD0L1.View = System.Windows.Forms.View.Details;
        this.lviewLayoutD0L1.VirtualMode = true;
        this.lviewLayoutD0L1.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lviewLayout_DrawColumnHeader);
        this.lviewLayoutD0L1.Leave += new System.EventHandler(this.lviewLayout_Leave);
        this.lviewLayoutD0L1.Enter += new System.EventHandler(this.lviewLayout_Enter);
        this.lviewLayoutD0L1.DragDrop += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragDrop);
        this.lviewLayoutD0L1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lviewLayout_MouseMove);
        this.lviewLayoutD0L1.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lviewLayout_RetrieveVirtualItem);
        this.lviewLayoutD0L1.DragEnter += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragEnter);
        this.lviewLayoutD0L1.DragLeave += new System.EventHandler(this.lviewLayout_DragLeave);
        this.lviewLayoutD0L1.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.lviewLayout_CacheVirtualItems);
        this.lviewLayoutD0L1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lviewLayout_ItemDrag);
        this.lviewLayoutD0L1.DragOver += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragOver);
        this.lviewLayoutD0L1.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lviewLayout_DrawSubItem);
        //
        // gboxLayoutD1
        //
        this.gboxLayoutD1.Controls.Add(this.splitDisc1);
        this.gboxLayoutD1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gboxLayoutD1.Location = new System.Drawing.Point(0, 0);
        this.gboxLayoutD1.Name = "gboxLayoutD1";
        this.gboxLayoutD1.Size = new System.Drawing.Size(257, 259);
        this.gboxLayoutD1.TabIndex = 0;
        this.gboxLayoutD1.TabStop = false;
        this.gboxLayoutD1.Text = "Disc1";
        //
        // splitDisc1
        //
        this.splitDisc1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitDisc1.Location = new System.Drawing.Point(3, 15);
        this.splitDisc1.Name = "splitDisc1";
        this.splitDisc1.Orientation = System.Windows.Forms.Orientation.Horizontal;
        this.splitDisc1.Panel1.Controls.Add(this.gboxLayoutD1L0);
        this.splitDisc1.Panel2.Controls.Add(this.gboxLayoutD1L1);
        this.splitDisc1.Size = new System.Drawing.Size(251, 241);
        this.splitDisc1.SplitterDistance = 101;
        this.splitDisc1.TabIndex = 0;
        //
        // gboxLayoutD1L0
        //
        this.gboxLayoutD1L0.Controls.Add(this.lviewLayoutD1L0);
        this.gboxLayoutD1L0.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gboxLayoutD1L0.Location = new System.Drawing.Point(0, 0);
        this.gboxLayoutD1L0.Name = "gboxLayoutD1L0";
        this.gboxLayoutD1L0.Size = new System.Drawing.Size(251, 101);
        this.gboxLayoutD1L0.TabIndex = 0;
        this.gboxLayoutD1L0.TabStop = false;
        this.gboxLayoutD1L0.Text = "Files in Layer0 and Layer1";
        //
        // lviewLayoutD1L0
        //
        this.lviewLayoutD1L0.AllowDrop = true;
        this.lviewLayoutD1L0.AutoArrange = false;
        this.lviewLayoutD1L0.ContextMenuStrip = this.cmenu;
        this.lviewLayoutD1L0.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lviewLayoutD1L0.FullRowSelect = true;
        this.lviewLayoutD1L0.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lviewLayoutD1L0.HideSelection = false;
        this.lviewLayoutD1L0.Location = new System.Drawing.Point(3, 15);
        this.lviewLayoutD1L0.Name = "lviewLayoutD1L0";
        this.lviewLayoutD1L0.OwnerDraw = true;
        this.lviewLayoutD1L0.Size = new System.Drawing.Size(245, 83);
        this.lviewLayoutD1L0.TabIndex = 0;
        this.lviewLayoutD1L0.UseCompatibleStateImageBehavior = false;
        this.lviewLayoutD1L0.View = System.Windows.Forms.View.Details;
        this.lviewLayoutD1L0.VirtualMode = true;
        this.lviewLayoutD1L0.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lviewLayout_DrawColumnHeader);
        this.lviewLayoutD1L0.Leave += new System.EventHandler(this.lviewLayout_Leave);
        this.lviewLayoutD1L0.Enter += new System.EventHandler(this.lviewLayout_Enter);
        this.lviewLayoutD1L0.DragDrop += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragDrop);
        this.lviewLayoutD1L0.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lviewLayout_MouseMove);
        this.lviewLayoutD1L0.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lviewLayout_RetrieveVirtualItem);
        this.lviewLayoutD1L0.DragEnter += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragEnter);
        this.lviewLayoutD1L0.DragLeave += new System.EventHandler(this.lviewLayout_DragLeave);
        this.lviewLayoutD1L0.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.lviewLayout_CacheVirtualItems);
        this.lviewLayoutD1L0.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lviewLayout_ItemDrag);
        this.lviewLayoutD1L0.DragOver += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragOver);
        this.lviewLayoutD1L0.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lviewLayout_DrawSubItem);
        //
        // gboxLayoutD1L1
        //
        this.gboxLayoutD1L1.Controls.Add(this.lviewLayoutD1L1);
        this.gboxLayoutD1L1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gboxLayoutD1L1.Location = new System.Drawing.Point(0, 0);
        this.gboxLayoutD1L1.Name = "gboxLayoutD1L1";
        this.gboxLayoutD1L1.Size = new System.Drawing.Size(251, 136);
        this.gboxLayoutD1L1.TabIndex = 0;
        this.gboxLayoutD1L1.TabStop = false;
        this.gboxLayoutD1L1.Text = "Files in Layer1";
        //
        // lviewLayoutD1L1
        //
        this.lviewLayoutD1L1.AllowDrop = true;
        this.lviewLayoutD1L1.AutoArrange = false;
        this.lviewLayoutD1L1.ContextMenuStrip = this.cmenu;
        this.lviewLayoutD1L1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lviewLayoutD1L1.FullRowSelect = true;
        this.lviewLayoutD1L1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lviewLayoutD1L1.HideSelection = false;
        this.lviewLayoutD1L1.Location = new System.Drawing.Point(3, 15);
        this.lviewLayoutD1L1.Name = "lviewLayoutD1L1";
        this.lviewLayoutD1L1.OwnerDraw = true;
        this.lviewLayoutD1L1.Size = new System.Drawing.Size(245, 118);
        this.lviewLayoutD1L1.TabIndex = 0;
        this.lviewLayoutD1L1.UseCompatibleStateImageBehavior = false;
        this.lviewLayoutD1L1.View = System.Windows.Forms.View.Details;
        this.lviewLayoutD1L1.VirtualMode = true;
        this.lviewLayoutD1L1.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.lviewLayout_DrawColumnHeader);
        this.lviewLayoutD1L1.Leave += new System.EventHandler(this.lviewLayout_Leave);
        this.lviewLayoutD1L1.Enter += new System.EventHandler(this.lviewLayout_Enter);
        this.lviewLayoutD1L1.DragDrop += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragDrop);
        this.lviewLayoutD1L1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lviewLayout_MouseMove);
        this.lviewLayoutD1L1.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lviewLayout_RetrieveVirtualItem);
        this.lviewLayoutD1L1.DragEnter += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragEnter);
        this.lviewLayoutD1L1.DragLeave += new System.EventHandler(this.lviewLayout_DragLeave);
        this.lviewLayoutD1L1.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.lviewLayout_CacheVirtualItems);
        this.lviewLayoutD1L1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lviewLayout_ItemDrag);
        this.lviewLayoutD1L1.DragOver += new System.Windows.Forms.DragEventHandler(this.lviewLayout_DragOver);
        this.lviewLayoutD1L1.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.lviewLayout_DrawSubItem);
        //
        // checkLayoutSplitLayer
        //
        this.checkLayoutSplitLayer.AutoSize = true;
        this.checkLayoutSplitLayer.BackColor = System.Drawing.SystemColors.Control;
        this.checkLayoutSplitLayer.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.checkLayoutSplitLayer.Location = new System.Drawing.Point(6, 4);
        this.checkLayoutSplitLayer.Name = "checkLayoutSplitLayer";
        this.checkLayoutSplitLayer.Size = new System.Drawing.Size(102, 17);
        this.checkLayoutSplitLayer.TabIndex = 0;
        this.checkLayoutSplitLayer.Text = "Split per layer";
        this.checkLayoutSplitLayer.UseVisualStyleBackColor = false;
        this.checkLayoutSplitLayer.CheckedChanged += new System.EventHandler(this.checkLayoutSplitLayer_CheckedChanged);
        //
        // tabPageChunk
        //
        this.tabPageChunk.BackColor = System.Drawing.Color.Transparent;
        this.tabPageChunk.Controls.Add(this.panelChunk);
        this.tabPageChunk.Location = new System.Drawing.Point(4, 22);
        this.tabPageChunk.Name = "tabPageChunk";
        this.tabPageChunk.Padding = new System.Windows.Forms.Padding(3);
        this.tabPageChunk.Size = new System.Drawing.Size(530, 295);
        this.tabPageChunk.TabIndex = 3;
        this.tabPageChunk.Text = "Chunk";
        this.tabPageChunk.UseVisualStyleBackColor = true;
        //
        // panelChunk
        //
        this.panelChunk.Controls.Add(this.splitChunk);
        this.panelChunk.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelChunk.Location = new System.Drawing.Point(3, 3);
        this.panelChunk.Name = "panelChunk";
        this.panelChunk.Size = new System.Drawing.Size(524, 289);
        this.panelChunk.TabIndex = 0;
        //
        // splitChunk
        //
        this.splitChunk.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitChunk.Location = new System.Drawing.Point(0, 0);
        this.splitChunk.Name = "splitChunk";
        this.splitChunk.Panel1.Controls.Add(this.panelLeft2);
        this.splitChunk.Panel1.Controls.Add(this.panelLeft1);
        this.splitChunk.Panel2.Controls.Add(this.panelRight2);
        this.splitChunk.Panel2.Controls.Add(this.panelRight1);
        this.splitChunk.Size = new System.Drawing.Size(524, 289);
        this.splitChunk.SplitterDistance = 257;
        this.splitChunk.TabIndex = 0;
        this.splitChunk.TabStop = false;
        //
        // panelLeft2
        //
        this.panelLeft2.Controls.Add(this.chunkViewLeft);
        this.panelLeft2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelLeft2.Location = new System.Drawing.Point(0, 28);
        this.panelLeft2.Name = "panelLeft2";
        this.panelLeft2.Size = new System.Drawing.Size(257, 261);
        this.panelLeft2.TabIndex = 5;
        //
        // chunkViewLeft
        //
        this.chunkViewLeft.AllowDrop = true;
        this.chunkViewLeft.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhChunkLeftName,
            this.colhChunkLeftAssigned,
            this.colhChunkLeftSize});
        this.chunkViewLeft.ContextMenuStrip = this.cmenuChunk;
        this.chunkViewLeft.Dock = System.Windows.Forms.DockStyle.Fill;
        this.chunkViewLeft.FullRowSelect = true;
        this.chunkViewLeft.Location = new System.Drawing.Point(0, 0);
        this.chunkViewLeft.Name = "tlviewChunkLeft";
        this.chunkViewLeft.OwnerDraw = true;
        this.chunkViewLeft.Size = new System.Drawing.Size(257, 261);
        this.chunkViewLeft.SmallImageList = this.imglistFile;
        this.chunkViewLeft.TabIndex = 0;
        this.chunkViewLeft.UseCompatibleStateImageBehavior = false;
        this.chunkViewLeft.View = System.Windows.Forms.View.Details;
        this.chunkViewLeft.VirtualMode = true;
        this.chunkViewLeft.ItemDeleted = null;
        this.chunkViewLeft.Leave += new System.EventHandler(this.chunkView_Leave);
        this.chunkViewLeft.Enter += new System.EventHandler(this.chunkView_Enter);
        this.chunkViewLeft.DragDrop += new System.Windows.Forms.DragEventHandler(this.chunkView_DragDrop);
        this.chunkViewLeft.DragEnter += new System.Windows.Forms.DragEventHandler(this.chunkView_DragEnter);
        this.chunkViewLeft.DragLeave += new System.EventHandler(this.chunkView_DragLeave);
        this.chunkViewLeft.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.chunkView_ItemDrag);
        this.chunkViewLeft.DragOver += new System.Windows.Forms.DragEventHandler(this.chunkView_DragOver);
        //
        // colhChunkLeftName
        //
        this.colhChunkLeftName.Text = "Name";
        this.colhChunkLeftName.Width = 180;
        //
        // colhChunkLeftAssigned
        //
        this.colhChunkLeftAssigned.Text = "Assigned chunks";
        this.colhChunkLeftAssigned.Width = 150;
        //
        // colhChunkLeftSize
        //
        this.colhChunkLeftSize.Text = "Chunk size";
        this.colhChunkLeftSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.colhChunkLeftSize.Width = 100;
        //
        // cmenuChunk
        //
        this.cmenuChunk.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemSwitchChunk,
            this.mitemAddChunk,
            this.mitemRemoveChunk});
        this.cmenuChunk.Name = "cmenuChunk";
        this.cmenuChunk.ShowImageMargin = false;
        this.cmenuChunk.Size = new System.Drawing.Size(290, 70);
        this.cmenuChunk.Opening += new System.ComponentModel.CancelEventHandler(this.cmenuChunk_Opening);
        //
        // mitemSwitchChunk
        //
        this.mitemSwitchChunk.Name = "mitemSwitchChunk";
        this.mitemSwitchChunk.Size = new System.Drawing.Size(289, 22);
        this.mitemSwitchChunk.Text = "Switch Chunk Assignment of the File(s)";
        //
        // mitemAddChunk
        //
        this.mitemAddChunk.Name = "mitemAddChunk";
        this.mitemAddChunk.Size = new System.Drawing.Size(289, 22);
        this.mitemAddChunk.Text = "Add Chunk Assignment of the File(s)";
        //
        // mitemRemoveChunk
        //
        this.mitemRemoveChunk.Name = "mitemRemoveChunk";
        this.mitemRemoveChunk.Size = new System.Drawing.Size(289, 22);
        this.mitemRemoveChunk.Text = "Remove Chunk Assignment of the File(s)";
        //
        // panelLeft1
        //
        this.panelLeft1.Controls.Add(this.labelLayerLeft);
        this.panelLeft1.Controls.Add(this.comboDispModeLeft);
        this.panelLeft1.Controls.Add(this.labelDispModeLeft);
        this.panelLeft1.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelLeft1.Location = new System.Drawing.Point(0, 0);
        this.panelLeft1.Name = "panelLeft1";
        this.panelLeft1.Size = new System.Drawing.Size(257, 28);
        this.panelLeft1.TabIndex = 4;
        //
        // labelLayerLeft
        //
        this.labelLayerLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.labelLayerLeft.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.labelLayerLeft.Location = new System.Drawing.Point(170, 4);
        this.labelLayerLeft.Name = "labelLayerLeft";
        this.labelLayerLeft.Size = new System.Drawing.Size(83, 20);
        this.labelLayerLeft.TabIndex = 2;
        this.labelLayerLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        //
        // comboDispModeLeft
        //
        this.comboDispModeLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.comboDispModeLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboDispModeLeft.FormattingEnabled = true;
        this.comboDispModeLeft.Location = new System.Drawing.Point(85, 4);
        this.comboDispModeLeft.Name = "comboDispModeLeft";
        this.comboDispModeLeft.Size = new System.Drawing.Size(79, 20);
        this.comboDispModeLeft.TabIndex = 1;
        this.comboDispModeLeft.SelectedIndexChanged += new System.EventHandler(this.comboDispMode_SelectedIndexChanged);
        //
        // labelDispModeLeft
        //
        this.labelDispModeLeft.AutoSize = true;
        this.labelDispModeLeft.Location = new System.Drawing.Point(3, 7);
        this.labelDispModeLeft.Name = "labelDispModeLeft";
        this.labelDispModeLeft.Size = new System.Drawing.Size(76, 12);
        this.labelDispModeLeft.TabIndex = 0;
        this.labelDispModeLeft.Text = "Display Mode:";
        //
        // panelRight2
        //
        this.panelRight2.Controls.Add(this.chunkViewRight);
        this.panelRight2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelRight2.Location = new System.Drawing.Point(0, 28);
        this.panelRight2.Margin = new System.Windows.Forms.Padding(2);
        this.panelRight2.Name = "panelRight2";
        this.panelRight2.Size = new System.Drawing.Size(263, 261);
        this.panelRight2.TabIndex = 5;
        //
        // chunkViewRight
        //
        this.chunkViewRight.AllowDrop = true;
        this.chunkViewRight.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colhChunkRightName,
            this.colhChunkRightAssigned,
            this.colhChunkRightSize});
        this.chunkViewRight.ContextMenuStrip = this.cmenuChunk;
        this.chunkViewRight.Dock = System.Windows.Forms.DockStyle.Fill;
        this.chunkViewRight.FullRowSelect = true;
        this.chunkViewRight.Location = new System.Drawing.Point(0, 0);
        this.chunkViewRight.Name = "tlviewChunkRight";
        this.chunkViewRight.OwnerDraw = true;
        this.chunkViewRight.Size = new System.Drawing.Size(263, 261);
        this.chunkViewRight.SmallImageList = this.imglistFile;
        this.chunkViewRight.TabIndex = 0;
        this.chunkViewRight.UseCompatibleStateImageBehavior = false;
        this.chunkViewRight.View = System.Windows.Forms.View.Details;
        this.chunkViewRight.VirtualMode = true;
        this.chunkViewRight.ItemDeleted = null;
        this.chunkViewRight.Leave += new System.EventHandler(this.chunkView_Leave);
        this.chunkViewRight.Enter += new System.EventHandler(this.chunkView_Enter);
        this.chunkViewRight.DragDrop += new System.Windows.Forms.DragEventHandler(this.chunkView_DragDrop);
        this.chunkViewRight.DragEnter += new System.Windows.Forms.DragEventHandler(this.chunkView_DragEnter);
        this.chunkViewRight.DragLeave += new System.EventHandler(this.chunkView_DragLeave);
        this.chunkViewRight.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.chunkView_ItemDrag);
        this.chunkViewRight.DragOver += new System.Windows.Forms.DragEventHandler(this.chunkView_DragOver);
        //
        // colhChunkRightName
        //
        this.colhChunkRightName.Text = "Name";
        this.colhChunkRightName.Width = 180;
        //
        // colhChunkRightAssigned
        //
        this.colhChunkRightAssigned.Text = "Assigned chunks";
        this.colhChunkRightAssigned.Width = 150;
        //
        // colhChunkRightSize
        //
        this.colhChunkRightSize.Text = "Chunk size";
        this.colhChunkRightSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.colhChunkRightSize.Width = 100;
        //
        // panelRight1
        //
        this.panelRight1.Controls.Add(this.labelLayerRight);
        this.panelRight1.Controls.Add(this.comboDispModeRight);
        this.panelRight1.Controls.Add(this.labelDispModeRight);
        this.panelRight1.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelRight1.Location = new System.Drawing.Point(0, 0);
        this.panelRight1.Name = "panelRight1";
        this.panelRight1.Size = new System.Drawing.Size(263, 28);
        this.panelRight1.TabIndex = 4;
        //
        // labelLayerRight
        //
        this.labelLayerRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.labelLayerRight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.labelLayerRight.Location = new System.Drawing.Point(177, 4);
        this.labelLayerRight.Name = "labelLayerRight";
        this.labelLayerRight.Size = new System.Drawing.Size(83, 20);
        this.labelLayerRight.TabIndex = 2;
        this.labelLayerRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        //
        // comboDispModeRight
        //
        this.comboDispModeRight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.comboDispModeRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboDispModeRight.FormattingEnabled = true;
        this.comboDispModeRight.Location = new System.Drawing.Point(85, 4);
        this.comboDispModeRight.Name = "comboDispModeRight";
        this.comboDispModeRight.Size = new System.Drawing.Size(86, 20);
        this.comboDispModeRight.TabIndex = 1;
        this.comboDispModeRight.SelectedIndexChanged += new System.EventHandler(this.comboDispMode_SelectedIndexChanged);
        //
        // labelDispModeRight
        //
        this.labelDispModeRight.AutoSize = true;
        this.labelDispModeRight.Location = new System.Drawing.Point(3, 7);
        this.labelDispModeRight.Name = "labelDispModeRight";
        this.labelDispModeRight.Size = new System.Drawing.Size(76, 12);
        this.labelDispModeRight.TabIndex = 0;
        this.labelDispModeRight.Text = "Display Mode:";
        //
        // toolStrip
        //
        this.toolStrip.ContextMenuStrip = this.cmenuIcon;
        this.toolStrip.Dock = System.Windows.Forms.DockStyle.None;
        this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
        this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbuttonGenImg,
            this.tsbuttonBurn,
            this.tsbuttonVolume,
            this.tslabelProj,
            this.tsSepaCapacity,
            this.tsbuttonUpdate,
            this.tslabelCapacity,
            this.toolStripSeparator11,
            this.toolStripSeparator12,
            this.tscboxDisc});
        this.toolStrip.Location = new System.Drawing.Point(0, 0);
        this.toolStrip.Name = "tstripCommand";
        this.toolStrip.Size = new System.Drawing.Size(538, 49);
        this.toolStrip.Stretch = true;
        this.toolStrip.TabIndex = 1;
        //
        // cmenuIcon
        //
        this.cmenuIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemSmallIcon,
            this.mitemIconOnly});
        this.cmenuIcon.Name = "cmenuIcon";
        this.cmenuIcon.Size = new System.Drawing.Size(139, 48);
        //
        // mitemSmallIcon
        //
        this.mitemSmallIcon.CheckOnClick = true;
        this.mitemSmallIcon.Name = "mitemSmallIcon";
        this.mitemSmallIcon.Size = new System.Drawing.Size(138, 22);
        this.mitemSmallIcon.Text = "Small Icon";
        this.mitemSmallIcon.Click += new System.EventHandler(this.mitemIcon_Click);
        //
        // mitemIconOnly
        //
        this.mitemIconOnly.CheckOnClick = true;
        this.mitemIconOnly.Name = "mitemIconOnly";
        this.mitemIconOnly.Size = new System.Drawing.Size(138, 22);
        this.mitemIconOnly.Text = "Icon Only";
        this.mitemIconOnly.Click += new System.EventHandler(this.mitemIcon_Click);
        //
        // tsbuttonGenImg
        //
        this.tsbuttonGenImg.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.tsbuttonGenImg.Image = ((System.Drawing.Image)(resources.GetObject("tsbuttonGenImg.Image")));
        this.tsbuttonGenImg.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbuttonGenImg.Name = "tsbuttonGenImg";
        this.tsbuttonGenImg.Size = new System.Drawing.Size(40, 46);
        this.tsbuttonGenImg.Text = "Build";
        this.tsbuttonGenImg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this.tsbuttonGenImg.ToolTipText = "Build Image";
        this.tsbuttonGenImg.Click += new System.EventHandler(this.tsbuttonGenImg_Click);
        //
        // tsbuttonBurn
        //
        this.tsbuttonBurn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.tsbuttonBurn.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbuttonBurn.Name = "tsbuttonBurn";
        this.tsbuttonBurn.Size = new System.Drawing.Size(39, 46);
        this.tsbuttonBurn.Text = "Burn";
        this.tsbuttonBurn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this.tsbuttonBurn.ToolTipText = "Burn ISO Image to Blu-ray Disc";
        this.tsbuttonBurn.Click += new System.EventHandler(this.tsbuttonBurn_Click);
        //
        // tsbuttonVolume
        //
        this.tsbuttonVolume.Image = ((System.Drawing.Image)(resources.GetObject("tsbuttonVolume.Image")));
        this.tsbuttonVolume.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbuttonVolume.Name = "tsbuttonVolume";
        this.tsbuttonVolume.Size = new System.Drawing.Size(54, 46);
        this.tsbuttonVolume.Text = "Setting";
        this.tsbuttonVolume.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this.tsbuttonVolume.ToolTipText = "Project Setting";
        this.tsbuttonVolume.Click += new System.EventHandler(this.tsbuttonVolume_Click);
        //
        // tslabelProj
        //
        this.tslabelProj.Name = "tslabelProj";
        this.tslabelProj.Size = new System.Drawing.Size(49, 46);
        this.tslabelProj.Text = "Project";
        this.tslabelProj.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.tslabelProj.ToolTipText = "Project Information";
        this.tslabelProj.Click += new System.EventHandler(this.tsbuttonVolume_Click);
        //
        // tsSepaCapacity
        //
        this.tsSepaCapacity.Name = "tsSepaCapacity";
        this.tsSepaCapacity.Size = new System.Drawing.Size(6, 49);
        //
        // tsbuttonUpdate
        //
        this.tsbuttonUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbuttonUpdate.Name = "tsbuttonUpdate";
        this.tsbuttonUpdate.Size = new System.Drawing.Size(44, 46);
        this.tsbuttonUpdate.Text = " Size ";
        this.tsbuttonUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
        this.tsbuttonUpdate.ToolTipText = "Update/Display the Estimated Image Size";
        this.tsbuttonUpdate.Click += new System.EventHandler(this.tsbuttonUpdate_Click);
        //
        // tslabelCapacity
        //
        this.tslabelCapacity.Name = "tslabelCapacity";
        this.tslabelCapacity.Size = new System.Drawing.Size(137, 46);
        this.tslabelCapacity.Text = "Estimated Image Size";
        this.tslabelCapacity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.tslabelCapacity.ToolTipText = "Estimated Image Size";
        this.tslabelCapacity.Click += new System.EventHandler(this.tsbuttonUpdate_Click);
        //
        // toolStripSeparator11
        //
        this.toolStripSeparator11.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.toolStripSeparator11.Name = "toolStripSeparator11";
        this.toolStripSeparator11.Size = new System.Drawing.Size(6, 49);
        //
        // toolStripSeparator12
        //
        this.toolStripSeparator12.Name = "toolStripSeparator12";
        this.toolStripSeparator12.Size = new System.Drawing.Size(6, 49);
        //
        // tscboxDisc
        //
        this.tscboxDisc.BackColor = System.Drawing.SystemColors.Window;
        this.tscboxDisc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.tscboxDisc.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
        this.tscboxDisc.Name = "tscboxDisc";
        this.tscboxDisc.Size = new System.Drawing.Size(75, 49);
        this.tscboxDisc.ToolTipText = "Select Disc";
        this.tscboxDisc.SelectedIndexChanged += new System.EventHandler(this.tscboxDisc_SelectedIndexChanged);
        //
        // tstripContainer
        //
        this.tstripContainer.ContentPanel.Controls.Add(this.panelHelpIcon);
        this.tstripContainer.ContentPanel.Controls.Add(this.tabMain);
        this.tstripContainer.ContentPanel.Margin = new System.Windows.Forms.Padding(2);
        this.tstripContainer.ContentPanel.Size = new System.Drawing.Size(538, 342);
        this.tstripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tstripContainer.Location = new System.Drawing.Point(0, 0);
        this.tstripContainer.Margin = new System.Windows.Forms.Padding(2);
        this.tstripContainer.Name = "tstripContainer";
        this.tstripContainer.Size = new System.Drawing.Size(538, 391);
        this.tstripContainer.TabIndex = 3;
        this.tstripContainer.Text = "toolStripContainer1";
        this.tstripContainer.TopToolStripPanel.Controls.Add(this.toolStrip);
        //
        // panelHelpIcon
        //
        this.panelHelpIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.panelHelpIcon.Location = new System.Drawing.Point(518, 1);
        this.panelHelpIcon.Name = "panelHelpIcon";
        this.panelHelpIcon.Size = new System.Drawing.Size(19, 19);
        this.panelHelpIcon.TabIndex = 1;
        //
        // imglistIcon
        //
        this.imglistIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglistIcon.ImageStream")));
        this.imglistIcon.TransparentColor = System.Drawing.Color.Transparent;
        this.imglistIcon.Images.SetKeyName(0, "icon_capa_empty_24.png");
        this.imglistIcon.Images.SetKeyName(1, "icon_capa_full_24.png");
        this.imglistIcon.Images.SetKeyName(2, "icon_capa_unknown_24.png");
        //
        // MainView
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tstripContainer);
        this.Name = "GenMainView";
        this.Size = new System.Drawing.Size(538, 391);
        this.cmenu.ResumeLayout(false);
        this.panelDir.ResumeLayout(false);
        this.splitDir.Panel1.ResumeLayout(false);
        this.splitDir.Panel2.ResumeLayout(false);
        this.splitDir.ResumeLayout(false);
        this.tabMain.ResumeLayout(false);
        this.tabPageCompo.ResumeLayout(false);
        this.panelCompo1.ResumeLayout(false);
        this.panelCompo1.PerformLayout();
        this.panelCompo2.ResumeLayout(false);
        this.splitCompo.Panel1.ResumeLayout(false);
        this.splitCompo.Panel2.ResumeLayout(false);
        this.splitCompo.ResumeLayout(false);
        this.gboxCompoL0.ResumeLayout(false);
        this.cmenuCompo.ResumeLayout(false);
        this.gboxCompoL1.ResumeLayout(false);
        this.tabPageDir.ResumeLayout(false);
        this.tabPageLayout.ResumeLayout(false);
        this.panelLayout.ResumeLayout(false);
        this.panelLayout.PerformLayout();
        this.splitLayout.Panel1.ResumeLayout(false);
        this.splitLayout.Panel2.ResumeLayout(false);
        this.splitLayout.ResumeLayout(false);
        this.gboxLayoutD0.ResumeLayout(false);
        this.splitDisc0.Panel1.ResumeLayout(false);
        this.splitDisc0.Panel2.ResumeLayout(false);
        this.splitDisc0.ResumeLayout(false);
        this.gboxLayoutD0L0.ResumeLayout(false);
        this.gboxLayoutD0L1.ResumeLayout(false);
        this.gboxLayoutD1.ResumeLayout(false);
        this.splitDisc1.Panel1.ResumeLayout(false);
        this.splitDisc1.Panel2.ResumeLayout(false);
        this.splitDisc1.ResumeLayout(false);
        this.gboxLayoutD1L0.ResumeLayout(false);
        this.gboxLayoutD1L1.ResumeLayout(false);
        this.tabPageChunk.ResumeLayout(false);
        this.panelChunk.ResumeLayout(false);
        this.splitChunk.Panel1.ResumeLayout(false);
        this.splitChunk.Panel2.ResumeLayout(false);
        this.splitChunk.ResumeLayout(false);
        this.panelLeft2.ResumeLayout(false);
        this.cmenuChunk.ResumeLayout(false);
        this.panelLeft1.ResumeLayout(false);
        this.panelLeft1.PerformLayout();
        this.panelRight2.ResumeLayout(false);
        this.panelRight1.ResumeLayout(false);
        this.panelRight1.PerformLayout();
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.cmenuIcon.ResumeLayout(false);
        this.tstripContainer.ContentPanel.ResumeLayout(false);
        this.tstripContainer.TopToolStripPanel.ResumeLayout(false);
        this.tstripContainer.TopToolStripPanel.PerformLayout();
        this.tstripContainer.ResumeLayout(false);
        this.tstripContainer.PerformLayout();
        this.ResumeLayout(false);
    }

    private void mitemNewDir_Click(object sender, EventArgs e)
    {
        CreateNewDirectory();
    }

    private void mitemOpen_Click(object sender, EventArgs e)
    {
        // Both open items share this handler: "Open File with Associated Application" passes true
        // to open the file itself, the folder item passes false.
        OpenSelectedItem(sender == mitemOpenFile);
    }

    private void mitemEncryption_Click(object sender, EventArgs e)
    {
    }

    private void mitemCompressed_Click(object sender, EventArgs e)
    {
        // SetFileAttribute receives a fixed code; the Compressed and Uncompressed items differ
        // only in the value they pass.
        SetFileAttribute(5u);
    }

    private void mitemUncompressed_Click(object sender, EventArgs e)
    {
        SetFileAttribute(6u);
    }

    private void mitemLock_Click(object sender, EventArgs e)
    {
    }

    private void mitemDelete_Click(object sender, EventArgs e)
    {
        DeleteSelectedItems();
    }

    private void mitemRename_Click(object sender, EventArgs e)
    {
        BeginRenameSelected();
    }

    private void mitemViewAttr_Click(object sender, EventArgs e)
    {
        ShowAttributes();
    }

    private void mitemExportFile_Click(object sender, EventArgs e)
    {
        ExportSelectedFile();
    }

    private void mitemOpenNestedProjDialog_Click(object sender, EventArgs e)
    {
        OpenNestedProjectDialog();
    }

    /// <summary>
    /// Keeps the Component tab selected while HasComponentError reports a problem. The list is
    /// refreshed first so it shows the current state, the message is inserted into a resource
    /// string, and e.Cancel stops the tab switch.
    /// </summary>
    private void tabMain_Deselecting(object sender, TabControlCancelEventArgs e)
    {
        string message = null;

        if ((e.TabPage == tabPageCompo) && HasComponentError(ref message)) {
            RefreshComponentList();
            MessageBox.Show(string.Format(NativeMethods.LoadResourceString(2147520565u), message), "Component tab", MessageBoxButtons.OK, MessageBoxIcon.Error);
            e.Cancel = true;
        }
    }

    private void tsbuttonVolume_Click(object sender, EventArgs e)
    {
        ShowProjectSettings();
    }

    private void tsbuttonGenImg_Click(object sender, EventArgs e)
    {
        BuildImage();
    }

    private void tsbuttonBurn_Click(object sender, EventArgs e)
    {
        BurnImage();
    }

    private void mitemLayoutInfo_Click(object sender, EventArgs e)
    {
        ShowLayoutInfo();
    }

    /// <summary>
    /// Small Icon switches image scaling between 16 and 24 pixels and puts the text beside the
    /// image instead of below it on four buttons. Icon Only hides the text of three buttons and
    /// leaves Burn's display style as it is. Either change can alter the strip's height, so tabMain
    /// is then moved below the strip with a 3-pixel gap and sized to fill the rest. Example: a
    /// strip at Y 0 that is 49 high gives top 52, and a control 391 high leaves a tab 339 high.
    /// </summary>
    private void mitemIcon_Click(object sender, EventArgs e)
    {
        bool bSmall, bIconOnly;
        int top;

        if (sender == mitemSmallIcon) {
            bSmall = mitemSmallIcon.Checked;
            toolStrip.ImageScalingSize = bSmall ? new Size(16, 16) : new Size(24, 24);
            tsbuttonVolume.TextImageRelation = bSmall ? TextImageRelation.ImageBeforeText : TextImageRelation.ImageAboveText;
            tsbuttonUpdate.TextImageRelation = bSmall ? TextImageRelation.ImageBeforeText : TextImageRelation.ImageAboveText;
            tsbuttonGenImg.TextImageRelation = bSmall ? TextImageRelation.ImageBeforeText : TextImageRelation.ImageAboveText;
            tsbuttonBurn.TextImageRelation = bSmall ? TextImageRelation.ImageBeforeText : TextImageRelation.ImageAboveText;
        }
        else if (sender == mitemIconOnly) {
            bIconOnly = mitemIconOnly.Checked;
            tsbuttonVolume.DisplayStyle = bIconOnly ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            tsbuttonUpdate.DisplayStyle = bIconOnly ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
            tsbuttonGenImg.DisplayStyle = bIconOnly ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
        }

        // Place the tab control just under the toolbar.
        top = toolStrip.Location.Y + toolStrip.Size.Height + 3;
        tabMain.Location = new Point(0, top);
        tabMain.Height = this.Size.Height - top;
    }

    private void tsbuttonUpdate_Click(object sender, EventArgs e)
    {
        UpdateCapacity();
    }

    private void tscboxDisc_SelectedIndexChanged(object sender, EventArgs e)
    {
        SelectDisc();
    }

    /// <summary>
    /// Split per layer rebuilds the layer boxes and the component list; Move outer passes option 0
    /// with the checkbox state.
    /// </summary>
    private void checkCompo_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox check = (CheckBox)sender;

        if (check == null) {
            return;
        }

        if (check == checkCompoSplitLayer) {
            UpdateLayerBoxes();
            RefreshComponentList();
        }
        else if (check == checkCompoMoveOuter) {
            SetComponentOption(0, checkCompoMoveOuter.Checked);
        }
    }

    private void cmenuCompo_Opening(object sender, CancelEventArgs e)
    {
        ListView lview = (ListView)((ContextMenuStrip)sender).SourceControl;
        int count = lview.SelectedItems.Count;

        // Delete applies to any selection, Setup only to exactly one row.
        mitemDeleteCompo.Enabled = count > 0;
        mitemSetupCompo.Enabled = count == 1;
    }

    private void mitemCompo_Click(object sender, EventArgs e)
    {
        ToolStripMenuItem item = (ToolStripMenuItem)sender;

        if (item == null) {
            return;
        }

        if (item == mitemAddCompo) {
            AddComponent();
        }
        else if (item == mitemDeleteCompo) {
            DeleteComponent();
        }
        else if (item == mitemSetupCompo) {
            SetupComponent();
        }
    }

    private void buttonCompo_Click(object sender, EventArgs e)
    {
        Button button = (Button)sender;

        if (button == null) {
            return;
        }

        if (button == buttonAdd) {
            AddComponent();
        }
        else if (button == buttonDelete) {
            DeleteComponent();
        }
        else if (button == buttonSetup) {
            SetupComponent();
        }
    }

    private void lviewCompo_Enter(object sender, EventArgs e)
    {
        RaiseEnableDel();
    }

    private void lviewCompo_Leave(object sender, EventArgs e)
    {
        RaiseDisableDel();
    }

    /// <summary>
    /// Selecting in the focused list clears the other, so at most one list holds a selection. The
    /// cleared list raises this event too, but it is not focused and so clears nothing back. The
    /// button state falls back to the other list's count when this list has no selection.
    /// </summary>
    private void lviewCompo_SelectedIndexChanged(object sender, EventArgs e)
    {
        ListView lview = (ListView)sender;
        ListView other = (lview == lviewCompoL0) ? lviewCompoL1 : lviewCompoL0;

        if (lview.Focused) {
            other.SelectedItems.Clear();
        }

        int count = (lview.SelectedItems.Count > 0) ? lview.SelectedItems.Count : other.SelectedItems.Count;

        buttonDelete.Enabled = count > 0;
        buttonSetup.Enabled = count == 1;
    }

    private void lviewCompo_ItemActivate(object sender, EventArgs e)
    {
        SetupComponent();
    }

    private void lviewCompo_ItemDrag(object sender, ItemDragEventArgs e)
    {
        ListView lview = (ListView)sender;
        // Drags the SelectedIndexCollection itself; the DragEnter handler below accepts only that
        // type.
        lview.DoDragDrop(lview.SelectedIndices, DragDropEffects.Move);
    }

    private void lviewCompo_DragEnter(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(typeof(ListView.SelectedIndexCollection))) {
            e.Effect = DragDropEffects.Move;
        }
    }

    private void lviewCompo_DragLeave(object sender, EventArgs e)
    {
    }

    private void tviewDir_AfterSelect(object sender, TreeViewEventArgs e)
    {
        TreeNode node = e.Node;

        if (node != null) {
            ShowDirectory(node, (string[])null);
        }
    }

    private void tviewDir_BeforeExpand(object sender, TreeViewCancelEventArgs e)
    {
        TreeNode node = e.Node;

        // A node that still holds a placeholder child is filled on its first expansion.
        if ((node != null) && NativeMethods.HasDummyChild(node)) {
            ExpandDirectoryNode(node);
        }
    }

    private void lviewDir_Enter(object sender, EventArgs e)
    {
        // The three commands become available while lviewDir has focus and are withdrawn on Leave,
        // where ListHasFocus is cleared last.
        ListHasFocus = true;
        RaiseEnableSelectAll();
        RaiseEnableRename();
        RaiseEnableDel();
    }

    private void lviewDir_Leave(object sender, EventArgs e)
    {
        RaiseDisableSelectAll();
        RaiseDisableRename();
        RaiseDisableDel();
        ListHasFocus = false;
    }

    private void lviewDir_BeforeLabelEdit(object sender, LabelEditEventArgs e)
    {
        // Delete is switched off when a label edit begins in the focused list.
        if (ListHasFocus) {
            RaiseDisableDel();
        }
    }

    private void lviewDir_ItemActivate(object sender, EventArgs e)
    {
        OpenDirectoryItem();
    }

    private void tviewDir_ItemDrag(object sender, ItemDragEventArgs e)
    {
        BeginDragItems(true, sender, e);
    }

    private void tviewDir_DragEnter(object sender, DragEventArgs e)
    {
        HandleDragEnterTarget(true, sender, e);
    }

    private void tviewDir_DragOver(object sender, DragEventArgs e)
    {
        UpdateDragEffect(true, sender, e);
    }

    private void tviewDir_DragDrop(object sender, DragEventArgs e)
    {
        DropItems(true, sender, e);
    }

    private void lviewDir_ItemDrag(object sender, ItemDragEventArgs e)
    {
        BeginDragItems(false, sender, e);
    }

    private void lviewDir_DragEnter(object sender, DragEventArgs e)
    {
        HandleDragEnterTarget(false, sender, e);
    }

    private void lviewDir_DragLeave(object sender, EventArgs e)
    {
        ResetDragIcons(false, sender, e);
    }

    private void lviewDir_DragOver(object sender, DragEventArgs e)
    {
        UpdateDragEffect(false, sender, e);
    }

    private void lviewDir_DragDrop(object sender, DragEventArgs e)
    {
        DropItems(false, sender, e);
    }

    private void lviewLayout_Enter(object sender, EventArgs e)
    {
        RaiseEnableSelectAll();
        RaiseEnableDel();
    }

    private void lviewLayout_Leave(object sender, EventArgs e)
    {
        RaiseDisableSelectAll();
        RaiseDisableDel();
    }

    private void checkLayoutSplitLayer_CheckedChanged(object sender, EventArgs e)
    {
        // ApplySplitLayer runs before RefreshLayoutLists, so the lists are refilled under the new
        // split state that RetrieveVirtualItems reads.
        ApplySplitLayer();
        RefreshLayoutLists();
    }

    /// <summary>
    /// Chooses the tooltip text for the cell under the pointer. A string Tag on the sub-item comes
    /// first; when the sub-item has no Tag, a string Tag on the row is used; anything else clears
    /// the tip. BuildLayerItem sets the row Tag to an empty string, which also leaves the tip
    /// empty. SetToolTip is called only when the text changes, not on every mouse move.
    /// </summary>
    private void lviewLayout_MouseMove(object sender, MouseEventArgs e)
    {
        ListViewHitTestInfo info;
        ListView lview = (ListView)sender;
        string tipText = null;

        info = lview.HitTest(e.Location);

        if ((info.SubItem != null) && (info.SubItem.Tag != null) && (info.SubItem.Tag.GetType() == typeof(string))) {
            tipText = (string)info.SubItem.Tag;
            if (string.Compare(Tips.GetToolTip(lview), tipText) != 0) {
                Tips.SetToolTip(lview, tipText);
            }
        }
        else if ((info.SubItem != null) && (info.SubItem.Tag == null) && (info.Item != null) && (info.Item.Tag != null) && (info.Item.Tag.GetType() == typeof(string))) {
            tipText = (string)info.Item.Tag;
            if (string.Compare(Tips.GetToolTip(lview), tipText) != 0) {
                Tips.SetToolTip(lview, tipText);
            }
        }
        else {
            Tips.SetToolTip(lview, string.Empty);
        }
    }

    private void lviewLayout_ItemDrag(object sender, ItemDragEventArgs e)
    {
        ListView lview = (ListView)sender;
        lview.DoDragDrop(lview.SelectedIndices, DragDropEffects.Move);
    }

    private void lviewLayout_DragEnter(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(typeof(ListView.SelectedIndexCollection))) {
            e.Effect = DragDropEffects.Move;
        }
    }

    private void lviewLayout_DragLeave(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Accepts only index collections. When none of the four layout lists has focus the effect
    /// drops to None, but scrolling and the focus move still run. The focus rectangle moves from
    /// the previously focused row to the row under the cursor and stays put when both are the same
    /// row.
    /// </summary>
    private void lviewLayout_DragOver(object sender, DragEventArgs e)
    {
        ListViewItem focusedItem, hoverItem;
        ListView lview = null;

        if (e.Data.GetDataPresent(typeof(ListView.SelectedIndexCollection))) {
            if (!lviewLayoutD0L0.Focused && !lviewLayoutD0L1.Focused && !lviewLayoutD1L0.Focused && !lviewLayoutD1L1.Focused) {
                e.Effect = DragDropEffects.None;
            }

            ScrollOnDrag(false, (Control)sender, e.X, e.Y);

            lview = (ListView)sender;
            focusedItem = lview.FocusedItem;
            Point p = lview.PointToClient(new Point(e.X, e.Y));
            hoverItem = lview.GetItemAt(p.X, p.Y);

            if ((focusedItem != null) && ((hoverItem == null) || (focusedItem.Index != hoverItem.Index))) {
                focusedItem.Focused = false;
            }

            if ((hoverItem != null) && ((focusedItem == null) || (focusedItem.Index != hoverItem.Index))) {
                hoverItem.Focused = true;
            }
        }
        else {
            e.Effect = DragDropEffects.None;
        }
    }

    /// <summary>
    /// Paints layout rows when a "Zone" column exists; without one, every cell uses default
    /// drawing. The zone cell gets the selection fill and a line glyph chosen by the row's zone
    /// kind. When the zone column is visually first, the other cells are drawn by hand with a
    /// 4-pixel inset and a dotted focus box; otherwise they fall back to default drawing.
    /// </summary>
    private void lviewLayout_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
    {
        ListView lview = (ListView)sender;
        int zoneCol = lview.Columns.IndexOfKey("Zone");
        bool leftmost = false;
        bool selected = e.Item.Selected;

        if (zoneCol < 0) {
            e.DrawDefault = true;
            return;
        }

        // Whether the zone column is the leftmost visible column.
        if ((zoneCol == 0) && (lview.Columns[zoneCol].Width > 0)) {
            leftmost = true;
        }
        else if ((zoneCol != 0) && (lview.Columns[zoneCol].Width != 0)) {
            for (int i = 0; i < zoneCol; i++) {
                if (lview.Columns[i].Width == 0) {
                    leftmost = true;
                }
                else {
                    leftmost = false;
                    break;
                }
            }
        }

        if (e.ColumnIndex == zoneCol) {
            e.DrawBackground();

            if (selected) {
                // An unfocused list with HideSelection off shows the selection in the control
                // colour; otherwise the highlight colour is used.
                Brush brush = (!lview.Focused && !lview.HideSelection) ? SystemBrushes.Control : SystemBrushes.Highlight;
                if (leftmost) {
                    Rectangle rect = e.Item.GetBounds(ItemBoundsPortion.Entire);
                    rect.X = rect.X + 4;
                    rect.Width = rect.Width - 4;
                    e.Graphics.FillRectangle(brush, rect);
                }
                else {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
            }

            int kind;
            // Column 0 of a ListView is the row itself, so its kind is kept in the row's Tag;
            // later columns keep it in the sub-item Tag. A negative kind draws no glyph.
            if (zoneCol == 0) {
                kind = (int)e.Item.Tag;
            }
            else {
                kind = (int)e.Item.SubItems[zoneCol].Tag;
            }

            if (0 <= kind) {
                // Glyph geometry, e.g. for bounds with Right 100 and Height 16: x is 88, the
                // horizontal stroke runs to 96, and y is Top + 8. Kind 0 runs from the middle to
                // the bottom, 2 from the top to the middle, 1 the full height; 3 is a bracket from
                // Top + 4 to Bottom - 4 with a tick at each end, and 4 is kind 0 drawn solid.
                Rectangle bounds = e.Bounds;
                int width = 8;
                int right = bounds.Right - 4;
                int half = bounds.Height / 2;
                int x = bounds.Right - (width + 4);
                int y = bounds.Top + half;
                Color color = (selected && lview.Focused) ? SystemColors.HighlightText : e.Item.ForeColor;

                // New pens are created on every draw and disposed after it.
                Pen dotPen = new Pen(color);
                dotPen.DashStyle = DashStyle.Dot;
                Pen solidPen = new Pen(color);
                solidPen.DashStyle = DashStyle.Solid;

                if (kind == 0) {
                    e.Graphics.DrawLine(dotPen, x, y, x, bounds.Bottom);
                    e.Graphics.DrawLine(dotPen, x, y, right, y);
                }
                else if (kind == 2) {
                    e.Graphics.DrawLine(dotPen, x, bounds.Top, x, y);
                    e.Graphics.DrawLine(dotPen, x, y, right, y);
                }
                else if (kind == 1) {
                    e.Graphics.DrawLine(dotPen, x, bounds.Top, x, bounds.Bottom);
                    e.Graphics.DrawLine(dotPen, x, y, right, y);
                }
                else if (kind == 3) {
                    e.Graphics.DrawLine(dotPen, x, bounds.Top + half / 2, x, bounds.Bottom - half / 2);
                    e.Graphics.DrawLine(dotPen, x, bounds.Top + half / 2, right, bounds.Top + half / 2);
                    e.Graphics.DrawLine(dotPen, x, bounds.Bottom - half / 2, right, bounds.Bottom - half / 2);
                }
                else if (kind == 4) {
                    e.Graphics.DrawLine(solidPen, x, y, x, bounds.Bottom);
                    e.Graphics.DrawLine(solidPen, x, y, right, y);
                }
                dotPen.Dispose();
                solidPen.Dispose();
            }
        }
        else if (leftmost) {
            // The text is inset 4 pixels, matching the inset of the selection fill drawn in the
            // zone cell.
            Rectangle textRect = e.Bounds;
            textRect.X = textRect.X + 4;
            textRect.Width = textRect.Width - 4;
            Font font = e.SubItem.Font;
            Color textColor = (selected && lview.Focused) ? SystemColors.HighlightText : e.Item.ForeColor;

            TextFormatFlags flags = TextFormatFlags.Default;
            if (lview.Columns[e.ColumnIndex].TextAlign == HorizontalAlignment.Center) {
                flags = TextFormatFlags.HorizontalCenter;
            }
            else if (lview.Columns[e.ColumnIndex].TextAlign == HorizontalAlignment.Right) {
                flags = TextFormatFlags.Right;
            }

            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, font, textRect, textColor, flags | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

            if (e.Item.Focused && lview.Focused) {
                Rectangle focusRect = e.Item.GetBounds(ItemBoundsPortion.Entire);
                focusRect.X = focusRect.X + 4;
                focusRect.Width = focusRect.Width - 5;
                focusRect.Height = focusRect.Height - 1;
                // Selected rows get a chocolate dotted focus box, other rows a black one.
                Pen focusPen = selected ? new Pen(Color.Chocolate) : new Pen(Color.Black);
                focusPen.DashStyle = DashStyle.Dot;
                e.Graphics.DrawRectangle(focusPen, focusRect);
                focusPen.Dispose();
            }
        }
        else {
            e.DrawDefault = true;
        }
    }

    private void lviewLayout_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
    {
        e.DrawDefault = true;
    }

    private void lviewLayout_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
        RetrieveVirtualItems(sender, e);
    }

    private void lviewLayout_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
    {
        CacheVirtualItems(sender, e);
    }

    private void chunkView_Enter(object sender, EventArgs e)
    {
        RaiseEnableSelectAll();
    }

    private void chunkView_Leave(object sender, EventArgs e)
    {
        RaiseDisableSelectAll();
    }

    private void chunkView_ItemDrag(object sender, ItemDragEventArgs e)
    {
        ListView lview = (ListView)sender;
        lview.DoDragDrop(lview.SelectedIndices, DragDropEffects.Copy | DragDropEffects.Move);
    }

    private void chunkView_DragEnter(object sender, DragEventArgs e)
    {
    }

    private void chunkView_DragLeave(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Allows a drop only from one chunk view onto the other: the view with focus is the source and
    /// the view under the cursor is the target. A target showing All Files (-1) or without a valid
    /// selection (-3) refuses the drop; a specific track or Unassigned Files accepts it. Ctrl or
    /// Shift turns the move into a copy, matching the Copy | Move that chunkView_ItemDrag allows.
    /// </summary>
    private void chunkView_DragOver(object sender, DragEventArgs e)
    {
        ItemListView source = null;
        ItemListView target = null;

        if (e.Data.GetDataPresent(typeof(ListView.SelectedIndexCollection))) {
            if (!chunkViewLeft.Focused && !chunkViewRight.Focused) {
                e.Effect = DragDropEffects.None;
            }
            else {
                if (chunkViewLeft.Focused) {
                    source = chunkViewLeft;
                }
                else if (chunkViewRight.Focused) {
                    source = chunkViewRight;
                }

                target = (ItemListView)sender;

                if ((source == null) || (target == null) || (source == target)) {
                    e.Effect = DragDropEffects.None;
                }
                else {
                    int layer = GetComboLayerIndex((target == chunkViewLeft) ? comboDispModeLeft : comboDispModeRight);

                    if ((layer == -3) || (layer == -1)) {
                        e.Effect = DragDropEffects.None;
                    }
                    else if (((Control.ModifierKeys & Keys.Control) == Keys.Control) || ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)) {
                        e.Effect = DragDropEffects.Copy;
                    }
                    else {
                        e.Effect = DragDropEffects.Move;
                    }
                }
            }
        }
        else {
            e.Effect = DragDropEffects.None;
        }
    }

    /// <summary>
    /// Each combo updates only its own side's label and list, passing 0 to RefreshChunkView in both
    /// cases.
    /// </summary>
    private void comboDispMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        ComboBox combo = (ComboBox)sender;

        if (combo == comboDispModeLeft) {
            UpdateLayerLabel(labelLayerLeft);
            RefreshChunkView(chunkViewLeft, 0);
        }

        if (combo == comboDispModeRight) {
            UpdateLayerLabel(labelLayerRight);
            RefreshChunkView(chunkViewRight, 0);
        }
    }

    /// <summary>
    /// The native pointer array is freed only on explicit disposal, together with the designer
    /// components.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing) {
            ResetView();
            if (components != null) {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Holds layer slot data: three SlotGroups of two SlotEntries each, with every sector field
    /// starting at 0, LayerCount 9 and IsEnabled true by default.
    /// </summary>
    public class LayerTable
    {
        public int LayerCount;
        public SlotGroup[] Slots;
        public bool IsLocked;
        public bool IsSplit;
        public bool IsDirty;
        public bool IsEnabled;

        public LayerTable()
        {
            LayerCount = 9;
            IsLocked = false;
            IsSplit = false;
            IsDirty = false;
            IsEnabled = true;

            Slots = new SlotGroup[3];
            for (int i = 0; i < Slots.Length; i++) {
                Slots[i] = new SlotGroup();
            }
        }

        public class SlotEntry
        {
            public ulong StartSector = 0ul;
            public ulong SectorCount = 0ul;
            public ulong EndSector = 0ul;
        }

        public class SlotGroup
        {
            public SlotEntry[] Entries;

            public SlotGroup()
            {
                Entries = new SlotEntry[2];
                for (int i = 0; i < Entries.Length; i++) {
                    Entries[i] = new SlotEntry();
                }
            }
        }
    }

    /// <summary>
    /// A window of pre-built rows for one virtual list: Items[i] is the row at index StartIndex +
    /// i. Items is null until CacheVirtualItems fills it and again after ClearItemPages empties it.
    /// </summary>
    protected class ItemPage
    {
        public int StartIndex = 0;
        public ListViewItem[] Items = null;
    }
}
