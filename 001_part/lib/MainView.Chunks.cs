/*
 * Manages which chunk ids each project file belongs to. Each of the two ItemListView panes shows
 * the project tree filtered by the mode chosen in its combo: -1 shows all files, -2 the files with
 * no chunk, -3 nothing, and any other value is an index into the project's chunk list. Context
 * menus, the file list's menu and drag and drop between the panes all end in changes to a file's
 * Chunks, followed by RaiseModified and a refresh of both panes. SortByChunkOrder rewrites the
 * layout order from these assignments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

/// <summary>Chunk assignment of files: the chunk tab, the chunk menus and sorting by chunk order.</summary>
public partial class MainView
{
    /// <summary>The chunk id behind a chunk menu position or display mode index.</summary>
    protected int ChunkIdAt(int index)
    {
        return CurrentProject.Chunks[index].Id;
    }

    protected string ChunkNames(ProjectEntry file)
    {
        // For example, chunks 0 and 3 show as "#0, #3".
        return string.Join(", ", file.Chunks.ConvertAll(id => "#" + id).ToArray());
    }

    /// <summary>Fills one side of the chunk tab for its display mode: all files, one chunk's, or the unassigned.</summary>
    protected void RefreshChunkView(ItemListView view, int mode)
    {
        Project project = CurrentProject;
        // The display mode is read from the combo on the same side as the view.
        int layer = GetComboLayerIndex(view == chunkViewLeft ? comboDispModeLeft : comboDispModeRight);
        // When there is no project or the mode is -3, the pane is emptied.
        if (project == null || layer == -3) {
            view.Root = null;
            return;
        }
        // A file is shown for mode -1 always, for -2 when it has no chunk, and for an index when
        // it holds the chunk at that index.
        Predicate<ProjectEntry> shown = f => layer == -1 || (layer == -2 ? f.Chunks.Count == 0 : f.Chunks.Contains(ChunkIdAt(layer)));
        TreeItem root = ChunkTreeItem(project.Root, shown, 0);
        // The root row shows the current path rather than the root entry's name.
        root.Text = GetCurrentPath();
        view.Root = root;
        // The root is expanded so that its first level is visible at once.
        view.Toggle(0);
    }

    private TreeItem ChunkTreeItem(ProjectEntry entry, Predicate<ProjectEntry> shown, int level)
    {
        TreeItem item = new TreeItem(entry.Name);
        item.Level = level;
        item.Tag = entry;
        item.SubItems.Add(entry.IsDirectory ? "" : ChunkNames(entry));
        long size = 0;
        foreach (ProjectEntry child in entry.Children) {
            // A subdirectory is kept only when some file below it is shown, so folders with
            // nothing to show disappear from the pane.
            if (child.Files().Exists(shown)) {
                TreeItem childItem = ChunkTreeItem(child, shown, level + 1);
                childItem.Parent = item;
                item.Children.Insert(item.Children.Count, childItem);
            }
        }
        // The size column sums only the shown files; for example, two matching files of 1000 and
        // 24 bytes show as 1,024.
        foreach (ProjectEntry file in entry.Files().FindAll(shown)) {
            size += file.Length;
        }
        item.SubItems.Add(size.ToString("N0"));
        return item;
    }

    protected void RefreshChunkViews()
    {
        RefreshChunkView(chunkViewLeft, 0);
        RefreshChunkView(chunkViewRight, 0);
    }

    /// <summary>The files of the selected rows of a list; a directory stands for all files below it.</summary>
    protected List<ProjectEntry> SelectedFiles(ListView list)
    {
        List<ProjectEntry> files = new List<ProjectEntry>();
        if (list == lviewDir) {
            foreach (ProjectEntry entry in SelectedEntries()) {
                files.AddRange(entry.Files());
            }
        }
        else if (list is ItemListView) {
            foreach (int index in list.SelectedIndices) {
                // Each chunk-pane row keeps its ProjectEntry in Tag, and a directory row brings in
                // all files below it.
                files.AddRange(((ProjectEntry)((ItemListView)list).TreeItems.GetItemAt(index).Tag).Files());
            }
        }
        return files;
    }

    /// <summary>Switches the files to the chunk, adds it to them, or removes it.</summary>
    protected void AssignChunk(List<ProjectEntry> files, int chunkId, ChunkMode mode)
    {
        foreach (ProjectEntry file in files) {
            // Switch clears a file's chunks first and then adds the new one; for example, a file
            // in #1 and #2 switched to #3 ends up in #3 only.
            if (mode == ChunkMode.Switch) {
                file.Chunks.Clear();
            }
            if (mode == ChunkMode.Remove) {
                file.Chunks.Remove(chunkId);
            }
            else if (!file.Chunks.Contains(chunkId)) {
                file.Chunks.Add(chunkId);
            }
        }
        RaiseModified();
        RefreshChunkViews();
    }

    /// <summary>Whether the files have the chunk: all, some, none, or the chunk is out of the project's range.</summary>
    private ChunkAssignmentInfo AssignmentOf(List<ProjectEntry> files, int index)
    {
        ProjectChunk chunk = CurrentProject.Chunks[index];
        int have = files.FindAll(f => f.Chunks.Contains(chunk.Id)).Count;
        // A chunk that isn't used, or whose id is at or past ChunkCount, is out of range;
        // otherwise the count decides, so 2 of 3 files holding it gives ASSIGNED_DIFF.
        ChunkAssignmentStatus status = (!chunk.IsUsed || chunk.Id >= CurrentProject.ChunkCount) ? ChunkAssignmentStatus.OUT_OF_RANGE
            : have == 0 ? ChunkAssignmentStatus.IN_RANGE_UNASSIGNED
            : have == files.Count ? ChunkAssignmentStatus.IN_RANGE_ASSIGNED : ChunkAssignmentStatus.IN_RANGE_ASSIGNED_DIFF;
        return new ChunkAssignmentInfo(index, status);
    }

    /// <summary>Builds a chunk menu and shows each chunk's state over the files.</summary>
    protected void PrepareChunkMenu(ToolStripMenuItem menu, List<ProjectEntry> files)
    {
        BuildChunkMenu(menu);
        menu.Enabled = files.Count > 0;
        foreach (ToolStripItem group in menu.DropDownItems) {
            ToolStripMenuItem item = group as ToolStripMenuItem;
            // A menu item whose Tag is an ErrorRecord is a leaf itself; any other item is a group
            // whose drop-down items are the leaves. The record's Code is the chunk index.
            foreach (ToolStripMenuItem leaf in item.Tag is ErrorRecord ? new[] { item } : LeavesOf(item)) {
                ChunkAssignmentInfo info = AssignmentOf(files, ((ErrorRecord)leaf.Tag).Code);
                // Out-of-range chunks are disabled; all files holding the chunk shows a check, and
                // some of them shows the indeterminate state.
                leaf.Enabled = info.status != ChunkAssignmentStatus.OUT_OF_RANGE;
                leaf.CheckState = info.status == ChunkAssignmentStatus.IN_RANGE_ASSIGNED ? CheckState.Checked
                    : info.status == ChunkAssignmentStatus.IN_RANGE_ASSIGNED_DIFF ? CheckState.Indeterminate : CheckState.Unchecked;
            }
        }
    }

    private static ToolStripMenuItem[] LeavesOf(ToolStripMenuItem group)
    {
        List<ToolStripMenuItem> leaves = new List<ToolStripMenuItem>();
        foreach (ToolStripItem item in group.DropDownItems) {
            leaves.Add((ToolStripMenuItem)item);
        }
        return leaves.ToArray();
    }

    private void cmenuChunk_Opening(object sender, CancelEventArgs e)
    {
        List<ProjectEntry> files = SelectedFiles(cmenuChunk.SourceControl as ListView);
        PrepareChunkMenu(mitemSwitchChunk, files);
        PrepareChunkMenu(mitemAddChunk, files);
        PrepareChunkMenu(mitemRemoveChunk, files);
    }

    private void chunkMenuItem_Click(object sender, EventArgs e)
    {
        ErrorRecord record = (ErrorRecord)((ToolStripItem)sender).Tag;
        // The record carries the chunk index in Code and the assignment mode in Detail.
        AssignChunk(SelectedFiles(cmenuChunk.SourceControl as ListView), ChunkIdAt(record.Code), record.Detail);
    }

    private void fileChunkMenuItem_Click(object sender, EventArgs e)
    {
        ErrorRecord record = (ErrorRecord)((ToolStripItem)sender).Tag;
        AssignChunk(SelectedFiles(lviewDir), ChunkIdAt(record.Code), record.Detail);
        // The directory list is shown again so that it reflects the new assignment.
        ShowDirectory((TreeNode)lviewDir.Tag, null);
    }

    /// <summary>Files dropped from the other side take its chunk: added with Ctrl or Shift, switched otherwise.</summary>
    private void chunkView_DragDrop(object sender, DragEventArgs e)
    {
        ItemListView target = (ItemListView)sender;
        // The dropped files are the ones selected in the opposite pane, not anything carried by
        // the drag data.
        ItemListView source = target == chunkViewLeft ? chunkViewRight : chunkViewLeft;
        int layer = GetComboLayerIndex(target == chunkViewLeft ? comboDispModeLeft : comboDispModeRight);
        List<ProjectEntry> files = SelectedFiles(source);
        // A drop onto a pane showing all files or nothing changes nothing.
        if (e.Effect == DragDropEffects.None || layer == -1 || layer == -3 || files.Count == 0) {
            return;
        }
        // A drop onto the unassigned pane removes every chunk from the files.
        if (layer == -2) {
            files.ForEach(f => f.Chunks.Clear());
            RaiseModified();
            RefreshChunkViews();
            return;
        }
        // A copy drop adds the chunk, and any other drop switches the files to it.
        AssignChunk(files, ChunkIdAt(layer), e.Effect == DragDropEffects.Copy ? ChunkMode.Add : ChunkMode.Switch);
    }

    /// <summary>A directory row opens or closes.</summary>
    private void chunkView_ItemActivated(object sender, ItemEventArgs e)
    {
        ItemListView view = (ItemListView)sender;
        int index = view.TreeItems.IndexOf(e.Item);
        // IndexOf gives -1 for a row that isn't in the list, and rows without children have
        // nothing to open, so both are ignored.
        if (index >= 0 && e.Item.Children.Count > 0) {
            view.Toggle(index);
        }
    }

    private void chunkView_ItemEdited(object sender, ItemEventArgs e)
    {
        RefreshChunkViews();
    }

    /// <summary>Orders the layout's files by their lowest chunk id; files of no chunk go last.</summary>
    public void SortByChunkOrder()
    {
        Project project = CurrentProject;
        List<ProjectEntry> files = project.LayoutFiles();
        List<ProjectEntry> sorted = new List<ProjectEntry>(files);
        // The key is the lowest chunk id, or int.MaxValue for no chunk, and ties keep the current
        // layout order; for example, A in {4}, B in {2, 7} and C in none sort as B, A, C.
        sorted.Sort((a, b) => {
            int ka = a.Chunks.Count == 0 ? int.MaxValue : a.Chunks.Min();
            int kb = b.Chunks.Count == 0 ? int.MaxValue : b.Chunks.Min();
            return ka != kb ? ka.CompareTo(kb) : files.IndexOf(a).CompareTo(files.IndexOf(b));
        });
        // The layout order is replaced by the paths of the sorted files.
        project.LayoutOrder.Clear();
        project.LayoutOrder.AddRange(sorted.ConvertAll(f => f.GetPath()));
        RaiseModified();
        RefreshLayoutLists();
    }
}
