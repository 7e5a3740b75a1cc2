/*
 * Lists trophy names for drag-and-drop reordering, and each row keeps its packed uint entry as its
 * Tag. The constructor fills the list from parallel name and entry arrays. The drag handlers move
 * the selected rows while row 0 stays fixed, and DragOver passes the drop target to DragDrop
 * through the list's focused item. WriteTrophyOrder then copies the Tags back out in the new row
 * order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;

public class ReorderDialog : System.Windows.Forms.Form {
    /// <summary>
    /// entries must hold at least names.Length values, because entry i becomes the Tag of row i.
    /// </summary>
    unsafe public ReorderDialog(string[] names, uint* entries) {
        try {
            this.InitializeComponent();
            System.Drawing.Font boldFont = new System.Drawing.Font(this.listViewTrophies.Font.FontFamily, this.listViewTrophies.Font.Size, System.Drawing.FontStyle.Bold);
            int index = 0;
            while (index < names.Length) {
                string name = names[index];                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(name);
                item.Tag = (uint)(*(entries + index));
                // A value of 2 in bits 16 to 23 marks a group row, so 0x00020005 gets the prefix
                // and the shared bold font and 0x00010005 does not.
                if ((byte)((*(entries + index) >> 16) & 0xFF) == 2) {
                    item.Text = "[Group] " + item.Text;
                    item.Font = boldFont;
                }
                this.listViewTrophies.Items.Add(item);
                index = index + 1;
            }
        }
        catch {
            // If setup fails, the partly built form is disposed before the exception is rethrown.
            base.Dispose(true);
            throw;
        }
    }
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Label labelHint;
    private System.Windows.Forms.ListView listViewTrophies;
    private System.Windows.Forms.ColumnHeader columnName;
    private System.ComponentModel.Container components;
    private void DisposeComponents()
    {
        if ((this.components != null)) {
            System.IDisposable disposable = this.components;
            if ((disposable != null)) {
                disposable.Dispose();
            }
        }
    }
    private void InitializeComponent() {
        buttonOK = new System.Windows.Forms.Button();
        buttonCancel = new System.Windows.Forms.Button();
        this.labelHint = new System.Windows.Forms.Label();
        this.listViewTrophies = new System.Windows.Forms.ListView();
        this.columnName = new System.Windows.Forms.ColumnHeader();
        this.SuspendLayout();
        buttonOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
        buttonOK.Location = new System.Drawing.Point(288, 300);
        buttonOK.Name = "buttonOK";
        buttonOK.Size = new System.Drawing.Size(80, 24);
        buttonOK.TabIndex = 0;
        buttonOK.Text = "OK";
        buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
        buttonCancel.Location = new System.Drawing.Point(380, 300);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new System.Drawing.Size(80, 24);
        buttonCancel.TabIndex = 1;
        buttonCancel.Text = "Cancel";
        this.labelHint.Location = new System.Drawing.Point(8, 8);
        this.labelHint.Name = "label1";
        this.labelHint.Size = new System.Drawing.Size(456, 36);
        this.labelHint.TabIndex = 2;
        this.labelHint.Text = "Drag and drop trophies to reorder/regroup them. The first item (Base Game Group) cannot be moved.";
        this.listViewTrophies.AllowDrop = true;
        this.listViewTrophies.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        this.listViewTrophies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnName });
        this.listViewTrophies.Location = new System.Drawing.Point(8, 48);
        this.listViewTrophies.Name = "lviewTrp";
        this.listViewTrophies.Size = new System.Drawing.Size(456, 244);
        this.listViewTrophies.TabIndex = 3;
        this.listViewTrophies.View = System.Windows.Forms.View.Details;
        this.listViewTrophies.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewTrophies_DragOver);
        this.listViewTrophies.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewTrophies_DragDrop);
        this.listViewTrophies.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewTrophies_ItemDrag);
        this.columnName.Text = "Trophy/Group Name";
        this.columnName.Width = 440;
        this.AcceptButton = buttonOK;
        this.AutoScaleBaseSize = new System.Drawing.Size(6, 16);
        this.CancelButton = buttonCancel;
        this.ClientSize = new System.Drawing.Size(472, 333);
        this.ControlBox = false;
        this.Controls.Add(this.listViewTrophies);
        this.Controls.Add(this.labelHint);
        this.Controls.Add(buttonCancel);
        this.Controls.Add(buttonOK);
        this.Font = new System.Drawing.Font("Tahoma", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "TrophyReorderDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Reorder/Regroup Trophies";
        this.ResumeLayout(false);
    }
    /// <summary>
    /// Writes one value per row in display order, so the buffer must hold as many values as the
    /// list has rows.
    /// </summary>
    unsafe public void WriteTrophyOrder(uint* entries) {
        int index = 0;
        System.Collections.IEnumerator enumerator = null;
        enumerator = this.listViewTrophies.Items.GetEnumerator();
        while (enumerator.MoveNext()) {
            *(entries + index) = System.Convert.ToUInt32(((ListViewItem)(enumerator.Current)).Tag);
            index++;
        }
    }
    private void listViewTrophies_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e) {
        if ((this.listViewTrophies.SelectedItems.Count > 0)) {
            // A drag is refused while row 0 is selected, which keeps the first item in place.
            if (!this.listViewTrophies.Items[0].Selected) {
                this.listViewTrophies.DoDragDrop(this.listViewTrophies.SelectedIndices, DragDropEffects.Move);
            }
        }
    }
    private void listViewTrophies_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
        if (e.Data.GetDataPresent(typeof(System.Windows.Forms.ListView.SelectedIndexCollection))) {
            System.Drawing.Point point = new System.Drawing.Point(e.X, e.Y);
            point = this.listViewTrophies.PointToClient(new System.Drawing.Point(e.X, e.Y));
            ListViewItem target = null;
            target = this.listViewTrophies.GetItemAt(point.X, point.Y);
            // A drop is refused over empty space, over a selected row or over row 0; otherwise the
            // focused row becomes the position that DragDrop reads.
            if (((target == null) 
                        || (target.Selected || (target.Index == 0)))) {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
            else {
                e.Effect = System.Windows.Forms.DragDropEffects.Move;
                target.Focused = true;
            }
        }
    }
    private void listViewTrophies_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
        int[] indices;
        int target;
        int i;
        int source;
        System.Windows.Forms.ListView.SelectedIndexCollection selected = null;
        if (e.Data.GetDataPresent(typeof(System.Windows.Forms.ListView.SelectedIndexCollection))) {
            selected = ((System.Windows.Forms.ListView.SelectedIndexCollection)(e.Data.GetData(typeof(System.Windows.Forms.ListView.SelectedIndexCollection))));
            if ((selected.Count > 0)) {
                System.Windows.Forms.ListViewItem focused = null;
                focused = this.listViewTrophies.FocusedItem;
                if ((focused != null)) {
                    target = focused.Index;
                    int count = selected.Count;
                    indices = new int[count];
                    selected.CopyTo(indices, 0);
                    System.Windows.Forms.ListViewItem item = null;
                    i = 0;
                    while ((i < count)) {
                        source = indices[i];
                        item = this.listViewTrophies.Items[source];
                        // Each selected row moves to just before the target. A row moving down is
                        // removed first, so it is inserted at target - 1, and the saved indices
                        // between it and the target drop by one. For example, with rows 0..5,
                        // selection {1,2} and target 4, row 1 moves to index 3 (0,2,3,1,4,5) and
                        // the next index becomes 1, which gives 0,3,1,2,4,5. A row already at
                        // target - 1 is left alone.
                        if ((source < (target - 1))) {
                            item.Remove();
                            this.listViewTrophies.Items.Insert((target - 1), item);
                            for (int j = (i + 1); (j < count); j++) {
                                if (((source < indices[j]) 
                                            && (indices[j] < target))) {
                                    indices[j] = (indices[j] - 1);
                                }
                            }
                        }
                        else if ((source > target)) {
                            item.Remove();
                            this.listViewTrophies.Items.Insert(target, item);
                            for (int j = (i + 1); (j < count); j++) {
                                if (((target <= indices[j]) 
                                            && (indices[j] < source))) {
                                    indices[j] = (indices[j] + 1);
                                }
                            }
                            target = (target + 1);
                        }
                        i = (i + 1);
                    }
                }
            }
        }
    }
    /// <summary>
    /// The base form is disposed even if disposing the container throws.
    /// </summary>
    protected override void Dispose(bool disposing) {
        try {
            if (disposing) {
                this.DisposeComponents();
            }
        }
        finally {
            base.Dispose(disposing);
        }
    }
}
