/*
 * Works out where each file of the shown disc lies on the disc and feeds the layout lists from
 * that. RefreshLayoutLists rebuilds LayoutRows and Placements from project.DiscFiles, writes the
 * layer bounds into the layer table and sizes each list; CreateListItem and GetListItem then read
 * rows back by list and index, so they depend on the last refresh. Drag and drop and the zone
 * commands change the project (LayoutOrder, Zone, AlignedZones), then call RaiseModified and
 * refresh again. UpdateCapacity estimates the image size on its own from project.LayoutFiles.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>The layout tab: each file's place on the disc (sectors and layer), zones, and the estimated image size.</summary>
public partial class MainView
{
    /// <summary>
    /// Sector size in bytes; every file takes a whole number of sectors.
    /// </summary>
    protected const long SectorSize = 2048;

    /// <summary>
    /// Start and End are inclusive sector numbers; Layer is 0 or 1.
    /// </summary>
    protected class Placement
    {
        public long Start;
        public long End;
        public int Layer;
    }

    /// <summary>The rows of the four layout lists (Disc0 Layer0/1, Disc1 Layer0/1), and each file's place.</summary>
    protected readonly List<ProjectEntry>[] LayoutRows = { new List<ProjectEntry>(), new List<ProjectEntry>(), new List<ProjectEntry>(), new List<ProjectEntry>() };
    /// <summary>
    /// Keyed by entry and rebuilt on every refresh, so a Placement is only valid until the next
    /// one.
    /// </summary>
    protected readonly Dictionary<ProjectEntry, Placement> Placements = new Dictionary<ProjectEntry, Placement>();
    /// <summary>
    /// Index of the disc whose files are placed; 0 for single-disc projects.
    /// </summary>
    protected int ShownDisc;

    protected ListView[] LayoutLists
    {
        // A new array on each read, in the order D0L0, D0L1, D1L0, D1L1; GetListLayer's result
        // indexes LayoutRows in the same order.
        get { return new ListView[] { lviewLayoutD0L0, lviewLayoutD0L1, lviewLayoutD1L0, lviewLayoutD1L1 }; }
    }

    protected int GetListLayer(ListView lview)
    {
        // -1 for a control that is not a layout list.
        return Array.IndexOf(LayoutLists, lview);
    }

    /// <summary>The lists' columns for the project type, and the disc choice of multi-disc projects.</summary>
    protected void PopulateLayout()
    {
        Project project = CurrentProject;
        foreach (ListView lview in LayoutLists) {
            AddZoneColumn(lview);
            AddLsnColumns(lview);
            if (project.IsPackage) {
                AddChunksColumn(lview);
                AddCompressionAfterPath(lview);
            }
            else {
                RemoveChunksColumn(lview);
                RemoveCompressionAfterPath(lview);
            }
        }
        // A fresh LayerTable for each project, filled by RefreshLayoutLists.
        Layers = new LayerTable();
        ShownDisc = 0;
        tscboxDisc.Items.Clear();
        // Disc choices are listed only when Mdids has more than one entry; otherwise the box stays
        // empty.
        for (int disc = 0; disc < project.Mdids.Length && project.Mdids.Length > 1; disc++) {
            tscboxDisc.Items.Add("Disc" + disc);
        }
        if (tscboxDisc.Items.Count > 0) {
            tscboxDisc.SelectedIndex = 0;
        }
        splitLayout.Panel2Collapsed = true;
        // Packages have no layer split, so the option is disabled and cleared.
        checkLayoutSplitLayer.Enabled = !project.IsPackage;
        if (project.IsPackage) {
            checkLayoutSplitLayer.Checked = false;
        }
        ApplySplitLayer();
    }

    protected void ApplySplitLayer()
    {
        bool split = checkLayoutSplitLayer.Checked;
        splitDisc0.Panel2Collapsed = !split;
        gboxLayoutD0L0.Text = split ? "Files in Layer0" : "Files in Layer0 and Layer1";
        // The first group is labelled with the selected disc, whose rows fill its two lists.
        gboxLayoutD0.Text = "Disc" + ShownDisc;
    }

    protected void SelectDisc()
    {
        // No selection (-1) falls back to disc 0.
        ShownDisc = Math.Max(0, tscboxDisc.SelectedIndex);
        ApplySplitLayer();
        RefreshLayoutLists();
    }

    /// <summary>Places the shown disc's files one after another in 2048-byte sectors; split per layer, the second half, or from a component placed on layer 1 on, goes to layer 1.</summary>
    protected void RefreshLayoutLists()
    {
        Project project = CurrentProject;
        foreach (List<ProjectEntry> rows in LayoutRows) {
            rows.Clear();
        }
        Placements.Clear();
        if (project != null) {
            long sector = 0;
            List<ProjectEntry> disc = project.DiscFiles(ShownDisc);
            foreach (ProjectEntry file in disc) {
                // Rounds up to whole sectors, at least one: 5000 bytes gives (5000 + 2047) / 2048
                // = 3, and an empty file still takes 1.
                long sectors = Math.Max(1, (file.Length + SectorSize - 1) / SectorSize);
                // Files follow each other with no gap: after a 3-sector file on sectors 0..2, the
                // next starts at 3.
                Placements[file] = new Placement { Start = sector, End = sector + sectors - 1 };
                sector += sectors;
            }
            int onLayer = 0;
            foreach (ProjectEntry file in disc) {
                Placement place = Placements[file];
                // Once a file goes to layer 1, all later ones stay there. With 10 sectors in all,
                // the first file starting at sector 5 or later, or the first from a layer-1
                // component, starts layer 1; without the split everything stays on layer 0.
                if (checkLayoutSplitLayer.Checked && ((place.Start >= sector / 2 && sector > 1) || (file.Component != null && file.Component.Layer == 1))) {
                    onLayer = 1;
                }
                place.Layer = onLayer;
                // Rows go to LayoutRows[0] or [1], the two lists of the first group, which shows
                // the selected disc.
                LayoutRows[place.Layer].Add(file);
            }
            for (int layer = 0; layer < 2; layer++) {
                // The disc index is clamped to the table's last slot.
                LayerTable.SlotEntry slot = Layers.Slots[Math.Min(ShownDisc, Layers.Slots.Length - 1)].Entries[layer];
                slot.StartSector = LayoutRows[layer].Count > 0 ? (ulong)Placements[LayoutRows[layer][0]].Start : 0;
                slot.EndSector = LayoutRows[layer].Count > 0 ? (ulong)Placements[LayoutRows[layer].Last()].End : 0;
                // Inclusive bounds, so files on sectors 5..9 give a count of 5; an empty layer
                // gets 0 for start, end and count.
                slot.SectorCount = LayoutRows[layer].Count > 0 ? slot.EndSector - slot.StartSector + 1 : 0;
            }
        }
        ClearItemPages();
        BeginListUpdates();
        for (int i = 0; i < LayoutLists.Length; i++) {
            // Sizing the lists from LayoutRows keeps any index they pass back within the rows.
            LayoutLists[i].VirtualListSize = LayoutRows[i].Count;
        }
        EndListUpdates();
        foreach (ListView lview in LayoutLists) {
            lview.Invalidate();
        }
    }

    /// <summary>The zone bracket of a row: -1 none, 3 a zone of one file, else start (0, or 4 when aligned), middle 1, end 2.</summary>
    protected int ZoneKind(List<ProjectEntry> rows, int index)
    {
        ProjectEntry file = rows[index];
        if (file.Zone < 0) {
            return -1;
        }
        // With zones -1, 2, 2, 2, 5 the kinds are -1, 0 (or 4 when zone 2 is aligned), 1, 2, 3.
        // Only direct neighbours in this list count, so a zone split by other files shows as
        // several brackets.
        bool before = index > 0 && rows[index - 1].Zone == file.Zone;
        bool after = index + 1 < rows.Count && rows[index + 1].Zone == file.Zone;
        if (!before && !after) {
            return 3;
        }
        if (!before) {
            return CurrentProject.AlignedZones.Contains(file.Zone) ? 4 : 0;
        }
        return after ? 1 : 2;
    }

    protected ListViewItem CreateListItem(ListView lview, int index)
    {
        List<ProjectEntry> rows = LayoutRows[GetListLayer(lview)];
        ProjectEntry file = rows[index];
        Placement place = Placements[file];
        int zone = ZoneKind(rows, index);
        ListViewItem item = new ListViewItem();
        // Lets each subitem carry its own style.
        item.UseItemStyleForSubItems = false;
        for (int c = 0; c < lview.Columns.Count; c++) {
            string text;
            // Cells follow the column names, not their positions; any column with another name
            // shows the source path.
            switch (lview.Columns[c].Name) {
            case "Zone": text = file.Zone >= 0 ? file.Zone.ToString() : ""; break;
            case "File Name": text = file.GetPath(); break;
            case "Start LSN": text = place.Start.ToString(); break;
            case "End LSN": text = place.End.ToString(); break;
            case "Length": text = file.Length.ToString("N0"); break;
            case "Chunks": text = ChunkNames(file); break;
            case "Compression": text = file.Compressed ? "Compressed" : ""; break;
            default: text = file.SourcePath ?? ""; break;
            }
            if (c == 0) {
                item.Text = text;
            }
            else {
                item.SubItems.Add(text);
            }
            if (lview.Columns[c].Name == "Zone") {
                // SubItems[0] is the item itself, so SubItems[c] is column c's cell; the Zone cell
                // carries the ZoneKind value.
                item.SubItems[c].Tag = zone;
            }
        }
        // When Zone is the first column, the item's Tag carries the kind as well; otherwise it
        // holds an empty string.
        item.Tag = lview.Columns.IndexOfKey("Zone") == 0 ? (object)zone : string.Empty;
        return item;
    }

    protected unsafe ListItemHandle* GetListItem(ListView lview, int index)
    {
        // The handle wraps the row's entry; the index must lie within that list's rows.
        return (ListItemHandle*)Handles.Alloc(LayoutRows[GetListLayer(lview)][index]);
    }

    protected List<ProjectEntry> SelectedLayoutFiles(ListView lview)
    {
        List<ProjectEntry> files = new List<ProjectEntry>();
        int layer = GetListLayer(lview);
        // A control that is not a layout list gives an empty result.
        if (layer >= 0) {
            foreach (int index in lview.SelectedIndices) {
                files.Add(LayoutRows[layer][index]);
            }
        }
        return files;
    }

    /// <summary>Moves the dragged files of the list before the file under the cursor.</summary>
    private void lviewLayout_DragDrop(object sender, DragEventArgs e)
    {
        ListView lview = (ListView)sender;
        List<ProjectEntry> moved = SelectedLayoutFiles(lview);
        Point p = lview.PointToClient(new Point(e.X, e.Y));
        ListViewItem hover = lview.GetItemAt(p.X, p.Y);
        ProjectEntry target = hover == null ? null : LayoutRows[GetListLayer(lview)][hover.Index];
        // Nothing happens with no selection or when the drop lands on one of the dragged files.
        if (moved.Count == 0 || moved.Contains(target)) {
            return;
        }
        List<ProjectEntry> order = CurrentProject.LayoutFiles();
        order.RemoveAll(moved.Contains);
        // The dragged files keep their list order and go in before the target, or at the end when
        // dropped below the last row; the whole order is then saved as paths in LayoutOrder.
        order.InsertRange(target == null ? order.Count : order.IndexOf(target), moved);
        CurrentProject.LayoutOrder.Clear();
        CurrentProject.LayoutOrder.AddRange(order.ConvertAll(f => f.GetPath()));
        RaiseModified();
        RefreshLayoutLists();
    }

    protected ListView ZoneMenuList
    {
        // The list the menu opened on, else the active list when there is no menu source.
        get { return (cmenu.SourceControl as ListView) ?? GetActiveListView(); }
    }

    private void mitemNewZone_Click(object sender, EventArgs e)
    {
        List<ProjectEntry> files = SelectedLayoutFiles(ZoneMenuList);
        if (files.Count == 0) {
            return;
        }
        // The new zone number is one more than the highest in the project, 0 when none: with zones
        // -1, 0 and 3 in use, the new zone is 4.
        int zone = CurrentProject.Root.Files().Select(f => f.Zone).DefaultIfEmpty(-1).Max() + 1;
        files.ForEach(f => f.Zone = zone);
        RaiseModified();
        RefreshLayoutLists();
    }

    private void mitemRemoveZone_Click(object sender, EventArgs e)
    {
        // -1 means no zone.
        SelectedLayoutFiles(ZoneMenuList).ForEach(f => f.Zone = -1);
        RaiseModified();
        RefreshLayoutLists();
    }

    private void mitemSelectZone_Click(object sender, EventArgs e)
    {
        ListView lview = ZoneMenuList;
        // Zones of the selected rows, without -1; every row of this list in any of them gets
        // selected.
        HashSet<int> zones = new HashSet<int>(SelectedLayoutFiles(lview).Select(f => f.Zone).Where(z => z >= 0));
        List<ProjectEntry> rows = LayoutRows[GetListLayer(lview)];
        lview.SelectedIndices.Clear();
        for (int i = 0; i < rows.Count; i++) {
            if (zones.Contains(rows[i].Zone)) {
                lview.Items[i].Selected = true;
            }
        }
    }

    private void mitemZoneAligned_Click(object sender, EventArgs e)
    {
        SetZoneAlignment(true);
    }

    private void mitemZoneUnaligned_Click(object sender, EventArgs e)
    {
        SetZoneAlignment(false);
    }

    private void SetZoneAlignment(bool aligned)
    {
        // AlignedZones holds zone numbers; an aligned zone's first row shows kind 4 in ZoneKind.
        foreach (int zone in SelectedLayoutFiles(ZoneMenuList).Select(f => f.Zone).Where(z => z >= 0)) {
            if (aligned) {
                CurrentProject.AlignedZones.Add(zone);
            }
            else {
                CurrentProject.AlignedZones.Remove(zone);
            }
        }
        RaiseModified();
        RefreshLayoutLists();
    }

    /// <summary>The estimated image size: the files in whole sectors and the image's own data, against the disc's capacity.</summary>
    public void UpdateCapacity()
    {
        Project project = CurrentProject;
        // A fixed allowance for the image's own data: 1 MiB for packages, 8 MiB otherwise.
        long bytes = project.IsPackage ? 1L << 20 : 8L << 20;
        foreach (ProjectEntry file in project.LayoutFiles()) {
            // Each file counts in whole sectors, as in RefreshLayoutLists.
            bytes += Math.Max(1, (file.Length + SectorSize - 1) / SectorSize) * SectorSize;
        }
        // Rounded up to whole MiB: three files of 5000 bytes take 9 sectors, 18432 bytes, and with
        // 8 MiB that is 8407040 bytes, shown as 9 MiB.
        long mib = (bytes + (1 << 20) - 1) >> 20;
        if (project.IsPackage) {
            tslabelCapacity.Text = string.Format("Package\n{0:N0} MiB", mib);
            tslabelCapacity.Image = imglistIcon.Images[2];
            return;
        }
        const long capacity = 50050629632L;
        double used = 100.0 * bytes / capacity;
        // capacity >> 20 is exactly 47,732 MiB; the used share is taken against the byte capacity.
        tslabelCapacity.Text = string.Format("BD50 ({0:N0} MiB)\n{1:N0} MiB ({2:0.0}% used)", capacity >> 20, mib, used);
        // Image 1 marks an estimate above the capacity, image 0 one within it.
        tslabelCapacity.Image = imglistIcon.Images[used > 100 ? 1 : 0];
    }
}
