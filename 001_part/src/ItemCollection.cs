/*
 * Wraps an untyped ArrayList of TreeItem entries behind typed, overridable add, insert, remove,
 * lookup and clear methods, and keeps the owning item alongside.
 */
using System;
using System.Collections;
using System.Windows.Forms;

public class ItemCollection
{
    public ItemCollection(TreeItem owner)
    {
		Owner = owner;
		Entries = new System.Collections.ArrayList();
    }
    
    /// <summary>
    /// The item whose children these entries are; ItemListView passes null for its top-level list.
    /// </summary>
    protected TreeItem Owner;
    protected System.Collections.ArrayList Entries;
    
    public int Count 
    {
      get {
        return Entries.Count;
      }
    }

    public virtual TreeItem GetItemAt(int index)
    {
		return (TreeItem)Entries[index];
    }

    public virtual int Add(TreeItem value)
    {
		// Returns the zero-based index at which the item was appended.
		return Entries.Add(value);
    }
    public virtual void Insert(int index, TreeItem value)
    {
		Entries.Insert(index, value);
		return;
    }
    
    public virtual void Remove(TreeItem value)
    {
		// Removes only the first entry that Equals the value, and does nothing if there is no
		// match.
		Entries.Remove(value);
		return;
    }

    public virtual void RemoveAt(int index)
    {
		Entries.RemoveAt(index);
		return;
    }

    public virtual void RemoveRange(int index, int count)
    {
		// Throws if index or count is negative or the range runs past Count.
		Entries.RemoveRange(index, count);
		return;
    }

    public virtual int IndexOf(TreeItem value)
    {
		return Entries.IndexOf(value);
    }

    public virtual void Clear()
    {
		Entries.Clear();
		return;
    }
}
