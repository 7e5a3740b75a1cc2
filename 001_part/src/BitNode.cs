/// <summary>
/// Tree node that links to a parent, keeps child nodes in an untyped list and owns a word array of
/// Module1.GetMaxValue(2) + 2 entries. Reads and writes of that array are checked against the same
/// size, so an out-of-range offset reads as 0.
/// </summary>
public class BitNode
{
    protected System.Collections.ArrayList childList;

    /// <summary>
    /// Sets only the parent link; the new node is not added to the parent's child list.
    /// </summary>
    public BitNode(BitNode old)
    {
        parentNode = old;
        bitWords = null;
        childList = new System.Collections.ArrayList();
        bitWords = new ulong[Module1.GetMaxValue(2) + 2];
    }

    protected BitNode parentNode = null;

    protected ulong[] bitWords = null;

    public BitNode()
    {
        childList = new System.Collections.ArrayList();
        bitWords = new ulong[Module1.GetMaxValue(2) + 2];
    }

    public System.Collections.ArrayList Children
    {
        get
        {
            return childList;
        }
        set
        {
            childList = value;
        }
    }

    public BitNode Parent
    {
        get
        {
            return parentNode;
        }
        set
        {
            parentNode = value;
        }
    }

    /// <summary>
    /// Empties child lists depth-first, deepest first; the bit words of every node are left
    /// untouched.
    /// </summary>
    public void ResetTree()
    {
        for (int i = 0; i < childList.Count; i++)
        {
            BitNode child = (BitNode)childList[i];
            child.ResetTree();
        }

        childList.Clear();

    }

    public void ClearBits()
    {
        for (int i = 0; i < Module1.GetMaxValue(2) + 2; i++)
        {
            this.bitWords[i] = 0;
        }

    }

    public ulong GetWord(int offset)
    {
        ulong result;
        if (offset < 0 || offset >= Module1.GetMaxValue(2) + 2)
        {
            result = 0;
        }
        else
        {
            result = this.bitWords[offset];
        }

        return result;
    }

    /// <summary>
    /// A write to an out-of-range offset is dropped without error.
    /// </summary>
    public void SetWord(int offset, ulong val)
    {
        if (offset < 0 || offset >= Module1.GetMaxValue(2) + 2)
        {
        }
        else
        {
            this.bitWords[offset] = val;
        }

    }
}
