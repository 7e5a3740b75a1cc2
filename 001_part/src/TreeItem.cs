/*
 * A ListViewItem that also carries tree data: a child collection owned by the item, a parent link,
 * a depth, marked and hidden fields, and a 32-byte flag array whose bits 0 to 31 are used. GetPath
 * walks up Parent links at most Level times to build a slash-separated path. ItemEventArgs carries
 * one item and a handled flag for ItemListView's item delegates.
 */
using System;
using System.Windows.Forms;

public class TreeItem : System.Windows.Forms.ListViewItem
{
public TreeItem(string text)
{
    Text = text;
    
    ChildList = new ItemCollection(this);
    
    BitFlags = new byte[32];
}

public TreeItem()
{
    ChildList = new ItemCollection(this);
    BitFlags = new byte[32];
}

protected ItemCollection ChildList;
    
protected int Depth = 0;
    
protected bool MarkedFlag = false;
    
protected bool Hidden = false;
    
protected byte[] BitFlags = null;

protected TreeItem ParentItem = null;

public int Level
{
	get {
		return Depth;
	}
	set {
		Depth = value;
	}
}

public bool Marked
{
	get {
		return MarkedFlag;
	}
	set {
		MarkedFlag = value;
	}
}

public byte[] Flags
{
	get {
		return BitFlags;
	}
}

public TreeItem Parent
{
	get {
		return ParentItem;
	}
	set {
		ParentItem = value;
	}
}

public ItemCollection Children
{
	get {
		return ChildList;
	}
}

public virtual void SetBit(int flag, bool isSet)
{
	// Flags outside 0 to 31 are ignored, so bytes 4 to 31 of the array are never touched.
	if ((flag < 0) || (flag >= 32)) 
	{
		return;
	}
	
	if (isSet) 
	{
		// Bits are numbered from the high end of each byte: flag 10 sets 1 << 5 (0x20) in
		// BitFlags[1].
		BitFlags[flag / 8] = (byte) (BitFlags[flag / 8] | (1 << (7 - (flag % 8))));
	}
	else {
		BitFlags[flag / 8] = (byte) (BitFlags[flag / 8] & ~(1 << (7 - (flag % 8))));
	}
}

/// <summary>
/// Returns false for any flag outside 0 to 31, as SetBit never sets such a flag.
/// </summary>
public virtual bool GetBit(int flag)
{
	if ((flag < 0) || (flag >= 32)) 
	{
		return false;
	}
	
	return (BitFlags[flag / 8] & (1 << (7 - (flag % 8)))) != 0;
}

public virtual string GetPath()
{
	string itemNames = Text;
	TreeItem temp = this;
	
	// Level, not the parent chain, bounds the walk: item C at Level 2 under B under A gives
	// "A/B/C", and a null parent stops the walk early.
	for (int i = 0; i < Depth; i++) 
	{
		temp = temp.ParentItem;
		if (temp == null) 
		{
			break;
		}
		
		itemNames = temp.Text + "/" + itemNames;
	}
	
	return itemNames;
}
}

public class ItemEventArgs : System.EventArgs
{
    public ItemEventArgs(TreeItem item)
    {
        ItemValue = item;
        HandledValue = false;
    }
	protected TreeItem ItemValue = null;
        
    protected bool HandledValue = false;

	public ItemEventArgs()
	{
	}
    
public TreeItem Item {
	get {
		return ItemValue;
	}
	set {
		ItemValue = value;
	}
}

public bool Handled {
	get {
		return HandledValue;
	}
	set {
		HandledValue = value;
	}
}
}
