using System;
using System.Windows.Forms;

/// <summary>
/// List view row that also carries a tree position (Level, Parent, Children) and a 32-bit flag set.
/// </summary>
public class TreeItem : System.Windows.Forms.ListViewItem
{
public TreeItem(string text)
{
    Text = text;
    
    ChildList = new ItemCollection(this);
    
    // 32 bytes give room for 256 bits, but SetBit and GetBit only use flags 0 to 31, the first
    // four bytes.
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
		int func_result = Depth;
		return func_result;
	}
	set {
		Depth = value;
		return;
	}
}

public bool Marked
{
	get {
		bool func_result = MarkedFlag;
		return func_result;
	}
	set {
		MarkedFlag = value;
		return;
	}
}

public byte[] Flags
{
	get {
		byte[] func_result = BitFlags;
		return func_result;
	}
}

public TreeItem Parent
{
	get {
		TreeItem func_result = ParentItem;
		return func_result;
	}
	set {
		ParentItem = value;
		return;
	}
}

public ItemCollection Children
{
	get {
		ItemCollection func_result = ChildList;
		return func_result;
	}
}

/// <summary>
/// Out-of-range flags are ignored. Bits are packed most-significant first: flag 10 is byte 1, mask
/// 1 &lt;&lt; (7 - 2) = 0x20.
/// </summary>
public virtual void SetBit(int flag, bool isSet)
{
	if ((flag < 0) || (flag >= 32)) 
	{
		return;
	}
	
	if (isSet == true) 
	{
		BitFlags[flag / 8] = (byte) (BitFlags[flag / 8] | (1 << (7 - (flag % 8))));
	}
	else {
		BitFlags[flag / 8] = (byte) (BitFlags[flag / 8] & ~(1 << (7 - (flag % 8))));
	}
	
	return;
}

/// <summary>
/// Returns false for any flag outside 0 to 31, as SetBit never sets such a flag.
/// </summary>
public virtual bool GetBit(int flag)
{
	bool func_result = false;
	if ((flag < 0) || (flag >= 32)) 
	{
		return false;
	}
	
	var func_result2 = false;
	func_result2 = (BitFlags[flag / 8] & (1 << (7 - (flag % 8)))) != 0 ? true : false;
	func_result = func_result2;
	return func_result;
}

/// <summary>
/// Walks up Level parents, joining texts with "/"; e.g. Level 2 gives "root/dir/file". Stops early
/// at a null parent, so the path may be shorter than Level implies.
/// </summary>
public virtual string GetPath()
{
	string func_result = default(string);
	TreeItem temp = default(TreeItem);
	string itemNames = null;
	
	temp = null;
	
	itemNames = Text;
	
	temp = this;
	
	for (int i = 0; i < Depth; i++) 
	{
		temp = temp.ParentItem;
		if (temp == null) 
		{
			break;
		}
		
		itemNames = temp.Text + "/" + itemNames;
	}
	
	func_result = itemNames;
	return func_result;
}
};

public class ItemEventArgs : System.EventArgs
{
    public ItemEventArgs(TreeItem item)
    {
        ItemValue = item;
        HandledValue = false;
        
        return;
    }
	protected TreeItem ItemValue = null;
        
    protected bool HandledValue = false;

	public ItemEventArgs()
	{
	}
    
public TreeItem Item {
	get {
		TreeItem func_result = ItemValue;
		return func_result;
	}
	set {
		ItemValue = value;
		return;
	}
}

public bool Handled {
	get {
		bool func_result = HandledValue;
		return func_result;
	}
	set {
		HandledValue = value;
		return;
	}
}
}
