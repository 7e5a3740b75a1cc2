/*
 * Keeps the directory tab in step with the project's entry tree. The tree view fills lazily: each
 * node starts with an empty placeholder child, and ExpandDirectoryNode swaps it for real
 * subdirectory nodes. lviewDir.Tag holds the node whose entries the list shows, and ShownDirectory
 * and SelectedEntries read through it. Every edit (drop, new folder, rename, delete) first changes
 * ProjectEntry objects, then calls RaiseModified and RefreshDirectory, which rebuilds the tree and
 * reopens the same directory by its relative path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>The directory tab: the project's tree, its listing, and what changes them.</summary>
public partial class MainView
{
    protected void ResetDirectoryTree()
    {
        // Clearing the Tag too leaves no shown directory, so ShownDirectory returns null until
        // ShowDirectory runs again.
        tviewDir.Nodes.Clear();
        lviewDir.Items.Clear();
        lviewDir.Tag = null;
    }

    protected void PopulateDirectoryTree()
    {
        ResetDirectoryTree();
        // The root is labelled with the current path; the empty child is a placeholder that gives
        // it an expand mark before its subdirectories are read.
        TreeNode root = new TreeNode(GetCurrentPath(), 0, 0);
        root.Nodes.Add(new TreeNode());
        tviewDir.Nodes.Add(root);
    }

    protected ProjectEntry GetNodeEntry(TreeNode node)
    {
        Project project = CurrentProject;
        // Null when there is no project or no node; otherwise the entry that FindEntry resolves
        // from the node's path relative to the root.
        return (project == null || node == null) ? null : project.FindEntry(GetNodeRelativePath(node));
    }

    /// <summary>Fills a node's subdirectories in place of its placeholder child.</summary>
    protected void ExpandDirectoryNode(TreeNode node)
    {
        // Runs only while HasDummyChild reports the placeholder, so a node is filled once and
        // later expansions keep the nodes already built.
        if (node == null || !NativeMethods.HasDummyChild(node)) {
            return;
        }
        node.Nodes.Clear();
        foreach (ProjectEntry child in GetNodeEntry(node).Children) {
            if (!child.IsDirectory) {
                continue;
            }
            // Directories use image 6, and 5 when selected; DropTargetPath relies on those indexes
            // to tell folder items apart.
            TreeNode childNode = new TreeNode(child.Name, 6, 5);
            childNode.Name = child.Name;
            // Only a child with subdirectories of its own gets a placeholder, so a folder holding
            // just files shows no expand mark.
            if (child.Children.Exists(c => c.IsDirectory)) {
                childNode.Nodes.Add(new TreeNode());
            }
            node.Nodes.Add(childNode);
        }
        node.Expand();
    }

    /// <summary>Lists a directory's entries, selecting the named ones.</summary>
    protected void ShowDirectory(TreeNode node, string[] selected)
    {
        ProjectEntry entry = GetNodeEntry(node);
        Project project = CurrentProject;
        // The compression column exists only for package projects.
        if (project != null && project.IsPackage) {
            AddCompressionColumn(lviewDir);
        }
        else {
            RemoveCompressionColumn(lviewDir);
        }
        lviewDir.BeginUpdate();
        lviewDir.Items.Clear();
        // The node is recorded even when its entry is missing, so the list shows empty but later
        // refreshes still know which path was shown.
        lviewDir.Tag = node;
        if (entry != null) {
            foreach (ProjectEntry child in entry.Children) {
                ListViewItem item = new ListViewItem(child.Name, child.IsDirectory ? 6 : 1);
                item.Name = child.Name;
                // Directories leave size and date blank; sizes use group separators, so 1234567
                // shows as 1,234,567.
                item.SubItems.Add(child.IsDirectory ? "" : child.Length.ToString("N0"));
                item.SubItems.Add(child.IsDirectory ? "" : child.Modified.ToString("yyyy/MM/dd HH:mm:ss"));
                item.SubItems.Add(child.Compressed ? "Compressed" : "");
                // Selection is by name, so a list of names survives a rebuild of the items.
                item.Selected = selected != null && Array.IndexOf(selected, child.Name) >= 0;
                lviewDir.Items.Add(item);
            }
        }
        lviewDir.EndUpdate();
        SetStatusPath(GetNodeRelativePath(node));
    }

    /// <summary>The view has no status line of its own: the shown path is the list's tool tip.</summary>
    protected void SetStatusPath(string path)
    {
        // A null path becomes an empty tip.
        Tips.SetToolTip(lviewDir, path ?? string.Empty);
    }

    protected void SetEditMode(bool editing) { }

    /// <summary>Rebuilds the tree after a change and shows the same directory again.</summary>
    protected void RefreshDirectory(string[] selected)
    {
        // The path is read before PopulateDirectoryTree clears lviewDir.Tag and all nodes; an
        // empty string stands for the root when nothing was shown.
        string path = (lviewDir.Tag is TreeNode) ? GetNodeRelativePath((TreeNode)lviewDir.Tag) : "";
        PopulateDirectoryTree();
        // Expanding the root creates its first level of child nodes before the saved path is
        // selected.
        ExpandDirectoryNode(GetRootNode(tviewDir));
        SelectNodeByPath(path);
        // If the saved path no longer exists, for example after its folder was deleted, the root
        // is shown instead.
        TreeNode node = tviewDir.SelectedNode ?? GetRootNode(tviewDir);
        tviewDir.SelectedNode = node;
        ShowDirectory(node, selected);
    }

    protected ProjectEntry ShownDirectory
    {
        get { return GetNodeEntry(lviewDir.Tag as TreeNode); }
    }

    protected System.Collections.Generic.List<ProjectEntry> SelectedEntries()
    {
        System.Collections.Generic.List<ProjectEntry> list = new System.Collections.Generic.List<ProjectEntry>();
        ProjectEntry dir = ShownDirectory;
        foreach (ListViewItem item in lviewDir.SelectedItems) {
            // Items are matched by their text within the shown directory, so names must be unique
            // in a directory, which the rename check and CreateNewDirectory keep.
            list.Add(dir.Find(item.Text));
        }
        return list;
    }

    protected void OpenDirectoryItem()
    {
        if (lviewDir.SelectedItems.Count != 1) {
            return;
        }
        ProjectEntry entry = SelectedEntries()[0];
        if (entry.IsDirectory) {
            // Opening a folder item selects its tree node by joining the shown path and the name
            // with '/'.
            SelectNodeByPath(GetNodeRelativePath((TreeNode)lviewDir.Tag) + "/" + entry.Name);
        }
    }

    protected unsafe NodeHandle* GetDirectoryEntry(string path)
    {
        ProjectEntry entry = CurrentProject.FindEntry(path);
        // Null when no entry has that path; otherwise a handle from Handles.Alloc, which
        // ReleaseEntry frees.
        return entry == null ? null : (NodeHandle*)Handles.Alloc(entry);
    }

    protected unsafe void ReleaseEntry(NodeHandle* entry)
    {
        // Reads the GCHandle pointer stored at the start of the block and frees that handle, then
        // frees the block itself, so a handle must not be released twice.
        System.Runtime.InteropServices.GCHandle.FromIntPtr(*(IntPtr*)entry).Free();
        System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)entry);
    }

    /// <summary>The directory a drop lands in: the node under the cursor, or the folder item under it, or the one shown.</summary>
    protected string DropTargetPath(bool treeView, DragEventArgs e)
    {
        if (treeView) {
            // In the tree a drop needs a node under the cursor; null means there is nothing to
            // drop on.
            TreeNode node = tviewDir.GetNodeAt(tviewDir.PointToClient(new Point(e.X, e.Y)));
            return node == null ? null : GetNodeRelativePath(node);
        }
        Point p = lviewDir.PointToClient(new Point(e.X, e.Y));
        ListViewItem item = lviewDir.GetItemAt(p.X, p.Y);
        string shown = GetNodeRelativePath((TreeNode)lviewDir.Tag);
        // Images 5 and 6 mark directories, so dropping on a folder item targets that folder and
        // anywhere else targets the shown directory; shown 'a' with folder item 'b' gives 'a/b'.
        return (item != null && (item.ImageIndex == 5 || item.ImageIndex == 6)) ? shown + "/" + item.Text : shown;
    }

    /// <summary>Files and folders from the file manager are added; items dragged inside the view move.</summary>
    protected void DropItems(bool treeView, object sender, DragEventArgs e)
    {
        Project project = CurrentProject;
        string target = DropTargetPath(treeView, e);
        ProjectEntry dir = target == null ? null : project.FindEntry(target);
        // With no target entry or no allowed effect, the drop ends without changes.
        if (dir == null || e.Effect == DragDropEffects.None) {
            return;
        }
        if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
            foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop)) {
                // Paths from the file manager are added from disk under the target directory.
                project.AddFromDisk(dir, path);
            }
        }
        else if (e.Data.GetDataPresent(typeof(string[]))) {
            // Data of type string[] holds the project paths of items dragged inside the view; each
            // is moved into the target.
            foreach (string path in (string[])e.Data.GetData(typeof(string[]))) {
                ProjectEntry entry = project.FindEntry(path);
                // The first move that Move refuses ends the drop before RaiseModified and the
                // refresh; moves already made stay.
                if (entry != null && !project.Move(entry, dir)) {
                    return;
                }
            }
        }
        RaiseModified();
        RefreshDirectory(null);
    }

    protected void CreateNewDirectory()
    {
        ProjectEntry dir = ShownDirectory;
        if (dir == null) {
            return;
        }
        string name = "New Directory";
        // Picks the first free name: 'New Directory', then 'New Directory (2)', '(3)' and so on
        // while Find still sees a match.
        for (int n = 2; dir.Find(name) != null; n++) {
            name = string.Format("New Directory ({0})", n);
        }
        dir.Add(new ProjectEntry(name, true));
        RaiseModified();
        RefreshDirectory(new[] { name });
        // After the refresh the new folder is in the list under its name, and its label opens for
        // editing at once.
        lviewDir.Items[name].BeginEdit();
    }

    /// <summary>Renames the entry; an empty name, a '/' or a name already in the directory is refused.</summary>
    private void lviewDir_AfterLabelEdit(object sender, LabelEditEventArgs e)
    {
        // Delete was turned off for the edit (lviewDir_BeforeLabelEdit).
        if (ListHasFocus) {
            RaiseEnableDel();
        }
        // The edit is always cancelled so the list never keeps the typed text itself; an accepted
        // name reaches the list through the refresh below.
        e.CancelEdit = true;
        // Rejects null (edit abandoned), empty names, names with '/', the path separator here, and
        // names already taken in the shown directory.
        if (e.Label == null || e.Label.Length == 0 || e.Label.IndexOf('/') >= 0 || ShownDirectory.Find(e.Label) != null) {
            return;
        }
        ProjectEntry entry = ShownDirectory.Find(lviewDir.Items[e.Item].Text);
        entry.Name = e.Label;
        RaiseModified();
        // The refresh runs after the event returns, since it clears and rebuilds the items the
        // edit belongs to.
        BeginInvoke(new Action(() => RefreshDirectory(new[] { entry.Name })));
    }

    public void DeleteSelectedItems()
    {
        if (lviewDir.SelectedItems.Count == 0) {
            return;
        }
        foreach (ProjectEntry entry in SelectedEntries()) {
            // Each entry is removed from its parent's children.
            entry.Parent.Children.Remove(entry);
        }
        RaiseModified();
        RefreshDirectory(null);
    }

    public void SelectAll()
    {
        foreach (ListViewItem item in lviewDir.Items) {
            item.Selected = true;
        }
        lviewDir.Focus();
    }

    /// <summary>5 turns compression on for the selected files, 6 turns it off.</summary>
    protected void SetFileAttribute(uint attribute)
    {
        System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
        foreach (ProjectEntry entry in SelectedEntries()) {
            if (!entry.IsDirectory) {
                // Only files change; directories are skipped, but their names are still kept so
                // the whole selection is restored.
                entry.Compressed = attribute == 5;
            }
            names.Add(entry.Name);
        }
        RaiseModified();
        // Only the list is rebuilt, since the tree shows no compression state.
        ShowDirectory((TreeNode)lviewDir.Tag, names.ToArray());
    }

    protected void ExportSelectedFile()
    {
        if (lviewDir.SelectedItems.Count != 1) {
            return;
        }
        ProjectEntry entry = SelectedEntries()[0];
        using (SaveFileDialog dialog = new SaveFileDialog()) {
            dialog.FileName = entry.Name;
            // A directory returns here before any dialog, because the check comes first, so the
            // save dialog opens only for a file.
            if (entry.IsDirectory || dialog.ShowDialog() != DialogResult.OK) {
                return;
            }
            try {
                // Copies the entry's source file over any existing file; read or write errors show
                // as a message.
                File.Copy(entry.SourcePath, dialog.FileName, true);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) {
                MessageBox.Show(ex.Message, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>Offers what fits the selection: file commands for one file, delete and compression for any.</summary>
    private void cmenu_Opening(object sender, CancelEventArgs e)
    {
        bool list = cmenu.SourceControl == lviewDir;
        int count = list ? lviewDir.SelectedItems.Count : 0;
        // SelectedEntries is indexed only when count is 1, so an empty selection is never indexed.
        bool oneFile = count == 1 && !SelectedEntries()[0].IsDirectory;
        Project project = CurrentProject;
        mitemNewDir.Enabled = list;
        mitemOpenFile.Enabled = oneFile;
        mitemOpenFolder.Enabled = oneFile;
        mitemExportFile.Enabled = oneFile;
        mitemRename.Enabled = count == 1;
        mitemDelete.Enabled = count > 0;
        // The compression items appear only for the directory list of a package project.
        mitemCompressed.Available = mitemUncompressed.Available = list && project != null && project.IsPackage;
        mitemCompressed.Enabled = mitemUncompressed.Enabled = count > 0;
        // Encryption, address locks and reserved sizes have no command behind them; nested
        // projects belong to ISO components. Zones are for the layout lists.
        foreach (ToolStripItem item in new ToolStripItem[] { mitemEncrypted, mitemPlain, mitemLocked, mitemUnlocked,
            mitemReserveSize, mitemOpenNestedProjDialog }) {
            item.Available = false;
        }
        bool layout = IsOwnerDrawList(cmenu.SourceControl as ListView);
        int rows = layout ? ((ListView)cmenu.SourceControl).SelectedIndices.Count : 0;
        foreach (ToolStripItem item in new ToolStripItem[] { mitemNewZone, mitemRemoveZone, mitemSelectZone, mitemZoneAligned, mitemZoneUnaligned }) {
            item.Available = layout;
            item.Enabled = rows > 0;
        }
        if (layout) {
            // Layout rows are not directory entries, so the directory commands are hidden there.
            mitemNewDir.Available = mitemRename.Available = mitemDelete.Available = mitemExportFile.Available = false;
            mitemOpenFile.Enabled = mitemOpenFolder.Enabled = rows == 1;
            List<ProjectEntry> selected = SelectedLayoutFiles((ListView)cmenu.SourceControl);
            ProjectComponent nested = selected.Count == 1 ? selected[0].Component : null;
            mitemOpenNestedProjDialog.Available = nested != null && nested.IsProject;
            if (mitemOpenNestedProjDialog.Available) {
                // Titled with the component's label, so a label 'Extra' gives 'Extra Setting...'.
                mitemOpenNestedProjDialog.Text = nested.Label + " Setting...";
            }
        }
        else {
            mitemNewDir.Available = mitemRename.Available = mitemDelete.Available = mitemExportFile.Available = true;
        }
        foreach (ToolStripMenuItem item in new[] { mitemSwitchChunk2, mitemAddChunk2, mitemRemoveChunk2 }) {
            // The chunk items appear only for the directory list of a package project.
            item.Available = list && project != null && project.IsPackage;
            if (item.Available) {
                PrepareChunkMenu(item, SelectedFiles(lviewDir));
            }
        }
        // A separator shows only between two shown groups.
        ToolStripItem last = null;
        // Worked case: items A, separator, hidden B, separator, C; the first separator shows after
        // A, the second is hidden because the last shown item is a separator, and C follows. A
        // separator left last is hidden after the loop.
        foreach (ToolStripItem item in cmenu.Items) {
            if (item is ToolStripSeparator) {
                item.Available = last != null && !(last is ToolStripSeparator);
                if (item.Available) {
                    last = item;
                }
            }
            else if (item.Available) {
                last = item;
            }
        }
        if (last is ToolStripSeparator) {
            last.Available = false;
        }
    }

    private void tabMain_Selecting(object sender, TabControlCancelEventArgs e)
    {
        // The tab about to show is rebuilt from the project, since edits on another tab may have
        // changed it.
        if (e.TabPage == tabPageDir) {
            RefreshDirectory(null);
        }
        else if (e.TabPage == tabPageLayout) {
            RefreshLayoutLists();
        }
        else if (e.TabPage == tabPageCompo) {
            RefreshComponentList();
        }
    }

    /// <summary>Scrolls the tree or list when a drag nears its top or bottom edge.</summary>
    protected void ScrollOnDrag(bool treeView, Control control, int x, int y)
    {
        Point p = control.PointToClient(new Point(x, y));
        // Only a 16-pixel band at the top or bottom edge scrolls; elsewhere nothing happens.
        bool up = p.Y < 16;
        bool down = p.Y > control.ClientSize.Height - 16;
        if (!up && !down) {
            return;
        }
        if (treeView) {
            TreeNode node = tviewDir.GetNodeAt(p);
            // Brings into view the node next to the one under the cursor, in the drag's direction.
            node = node == null ? null : (up ? node.PrevVisibleNode : node.NextVisibleNode);
            if (node != null) {
                node.EnsureVisible();
            }
        }
        else {
            ListView lview = (ListView)control;
            ListViewItem item = lview.GetItemAt(p.X, p.Y);
            // The list does the same with the neighbouring index, when that index exists.
            int index = item == null ? -1 : item.Index + (up ? -1 : 1);
            if (index >= 0 && index < lview.Items.Count) {
                lview.EnsureVisible(index);
            }
        }
    }
}
