/*
 * A details-view ListView that shows TreeItems held in a flat ItemCollection, with owner drawing,
 * double buffering and full-row selection. Setting Root resets the collection to just that item
 * and sizes the virtual list to match. ReplaceVirtualItem and RemoveVirtualItem pass one row to
 * Globals helpers and then resync VirtualListSize with the collection's new count. The four
 * ItemChangedHandler fields are invoked only through their matching Raise methods, which skip them
 * when nothing is assigned.
 */
using System;
using System.Windows.Forms;

public partial class ItemListView : System.Windows.Forms.ListView
{
    /// <summary>
    /// These are public delegate fields rather than events, so any caller can assign, replace or
    /// invoke them directly.
    /// </summary>
    public ItemChangedHandler ItemActivated;
    public ItemChangedHandler ItemCreated;
    public ItemChangedHandler ItemEdited;
    public ItemChangedHandler ItemDeleted;
    
protected TreeItem RootItem;
protected ItemCollection ItemCollection;

public ItemListView()
{
    bool initialized = false;
try
{
    View = System.Windows.Forms.View.Details;
    OwnerDraw = true;
	DoubleBuffered = true;
    FullRowSelect = true;
    CheckBoxes = false;
    GridLines = false;
    // The top-level collection has no owning item, so its owner is null.
    this.ItemCollection = new ItemCollection(null);
    initialized = true;
}
finally 
{
	if (initialized == false) 
	{
		base.Dispose(true);
	}
}
return;
}

public void RaiseItemActivated(ItemEventArgs arg)
{
    if (ItemActivated != null) 
    {
        ItemActivated(this, arg);
    }
    
    return;
}

public void RaiseItemCreated(ItemEventArgs arg)
{
    if (ItemCreated != null) 
    {
        ItemCreated(this, arg);
    }
    
    return;
}

public void RaiseItemEdited(ItemEventArgs arg)
{
    if (ItemEdited != null) 
    {
        ItemEdited(this, arg);
    }
    
    return;
}

public void RaiseItemDeleted(ItemEventArgs arg)
{
    if (ItemDeleted != null) 
    {
        ItemDeleted(this, arg);
    }
    
    return;
}

protected override void OnDrawColumnHeader(System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
{
    // Headers fall back to default rendering even though OwnerDraw is set for the control.
    e.DrawDefault = true;

	base.OnDrawColumnHeader(e);
	return;
}

protected override void OnGotFocus(System.EventArgs e)
{
    this.Invalidate();
   
    base.OnGotFocus(e);
    return;
}

protected override void OnLostFocus(System.EventArgs e)
{
    this.Invalidate();
    
    base.OnLostFocus(e);
    return;
}

public TreeItem Root 
{
	get {
		return this.RootItem;
	}
	set {
		this.BeginUpdate();
		
		// The size drops to zero before the collection is cleared, so the list is not asked for
		// rows that no longer exist.
		this.VirtualListSize = (0);
		this.RootItem = null;
		this.ItemCollection.Clear();
		// A null value leaves the list empty with no root.
		if (value != null) 
		{
			this.RootItem = value;
			this.ItemCollection.Add(this.RootItem);
			this.VirtualListSize = (this.ItemCollection.Count);
		}
		
		this.EndUpdate();
		return;
	}
}

public ItemCollection TreeItems
{
	get {
		return this.ItemCollection;
	}
}

public void ReplaceVirtualItem(int i)
{
    TreeItem item = default(TreeItem);
    
    // The call is ignored unless VirtualMode is on, and an out-of-range index is also ignored
    // without error.
    if (this.VirtualMode == false) 
    {
        return;
    }
    
    if ((i >= 0) && (i < this.ItemCollection.Count)) 
    {
        item = this.ItemCollection.GetItemAt(i);
        
        this.BeginUpdate();
        
        Globals.ReplaceItem(this.ItemCollection, item, i);
        
        // The helper may change the collection, so the count is read again afterwards.
        this.VirtualListSize = (this.ItemCollection.Count);
        
        this.EndUpdate();
    }
    
    return;
}
public void RemoveVirtualItem(int i)
{
    TreeItem item = default(TreeItem);
    
    if (this.VirtualMode == false) 
    {
        return;
    }
    
    if ((i >= 0) && (i < this.ItemCollection.Count)) 
    {
        item = this.ItemCollection.GetItemAt(i);
        
        this.BeginUpdate();
        
        Globals.RemoveItem(this.ItemCollection, item, i);
        
        this.VirtualListSize = (this.ItemCollection.Count);
        
        this.EndUpdate();
    }
	return;
}
}
