using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>The rows of the view: its TreeItems, drawn indented by level, expanded and collapsed in place.</summary>
public partial class ItemListView
{
    protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
    {
        e.Item = this.ItemCollection.GetItemAt(e.ItemIndex);
        // The row is indented by its level, so that a press on its drawn name is a press on its text.
        e.Item.IndentCount = this.ItemCollection.GetItemAt(e.ItemIndex).Level;
        base.OnRetrieveVirtualItem(e);
    }

    protected override void OnDrawItem(DrawListViewItemEventArgs e)
    {
        if (e.Item.Selected) {
            e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
        }
        base.OnDrawItem(e);
    }

    /// <summary>The name column is indented by level, with "+" or "-" before an item that has children.</summary>
    protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
    {
        TreeItem item = (TreeItem)e.Item;
        Color color = item.Selected ? SystemColors.HighlightText : ForeColor;
        Rectangle bounds = e.Bounds;
        string text = e.SubItem.Text;
        if (e.ColumnIndex == 0) {
            int indent = item.Level * 16;
            bounds = new Rectangle(bounds.X + indent + 12, bounds.Y, Math.Max(0, bounds.Width - indent - 12), bounds.Height);
            if (item.Children.Count > 0) {
                TextRenderer.DrawText(e.Graphics, item.Marked ? "-" : "+", Font, new Point(e.Bounds.X + indent, bounds.Y), color);
            }
        }
        TextRenderer.DrawText(e.Graphics, text, Font, bounds, color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        base.OnDrawSubItem(e);
    }

    /// <summary>Shows an item's children below it, or hides them and their descendants.</summary>
    public void Toggle(int index)
    {
        TreeItem item = this.ItemCollection.GetItemAt(index);
        BeginUpdate();
        if (item.Marked) {
            int end = index + 1;
            while (end < this.ItemCollection.Count && this.ItemCollection.GetItemAt(end).Level > item.Level) {
                this.ItemCollection.GetItemAt(end).Marked = false;
                end++;
            }
            this.ItemCollection.RemoveRange(index + 1, end - index - 1);
            item.Marked = false;
        }
        else {
            for (int i = 0; i < item.Children.Count; i++) {
                this.ItemCollection.Insert(index + 1 + i, item.Children.GetItemAt(i));
            }
            item.Marked = item.Children.Count > 0;
        }
        VirtualListSize = this.ItemCollection.Count;
        EndUpdate();
        Invalidate();
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
        ListViewItem hit = GetItemAt(e.X, e.Y);
        if (hit != null) {
            RaiseItemActivated(new ItemEventArgs((TreeItem)hit));
        }
        base.OnMouseDoubleClick(e);
    }
}
