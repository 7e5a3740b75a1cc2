/*
 * Implements the main editing form for a trophy pack. A tree on the left holds one root node,
 * group nodes and trophy nodes, and each node's tag carries a native pointer into pack data;
 * tabbed pages on the right show and edit the selected node. Header and trophy fields are read and
 * written directly through those pointers at fixed byte offsets, while names and descriptions go
 * through TrophyNative setters. Nodes are addressed by packed ids, which helpers translate to tree
 * nodes, flat trophy numbers and trophy-combo rows. Apply methods write UI changes back and mark
 * the form modified, while Update methods refill controls with a stop flag set so the resulting
 * change events do not write back again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

public partial class TrophyFileDialog : Form
{
    // UI controls
    private MenuStrip mainMenu;
    private ToolStripMenuItem mitemFile;
    private ToolStripMenuItem mitemNew;
    private ToolStripMenuItem mitemEdit;
    private ToolStripMenuItem mitemCommand;
    private ToolStripMenuItem menuHelp;
    private ToolStripSeparator sepaFile1;
    private ToolStripMenuItem mitemOpenTrp;
    private ToolStripMenuItem mitemSaveTrp;
    private ToolStripMenuItem mitemSaveAsTrp;
    private ToolStripMenuItem mitemSaveAsTrpVer10;
    private ToolStripSeparator sepaFile2;
    private ToolStripMenuItem mitemOpenTrx;
    private ToolStripMenuItem mitemSaveTrxComb;
    private ToolStripMenuItem mitemSaveTrxSepa;
    private ToolStripMenuItem mitemSaveTrxCombVer10;
    private ToolStripSeparator sepaFile3;
    private ToolStripMenuItem mitemImportConf;
    private ToolStripMenuItem mitemExportConf;
    private ToolStripMenuItem mitemImportLang;
    private ToolStripMenuItem mitemExportLang;
    private ToolStripSeparator mitemSepaExit;
    private ToolStripMenuItem mitemReorderTrop;
    private ToolStripMenuItem mitemCheckTrp;
    private ToolStripMenuItem mitemCheckTrpPs3;
    private ToolStripMenuItem mitemCheckTrpPsp2;
    private ToolStripMenuItem mitemCheckTrpPs4;
    private ToolStripMenuItem mitemAbout;
    private Label labelRootNumTrops;
    private Label labelRootTotalPoints;
    private Button buttonRootAddDelTrop;
    private Button buttonRootAddDelLang;
    private GroupBox groupBoxGeneral;
    private Label labelRootVersion;
    private Label labelRootServiceLabel;
    private Label labelRootOutputFormat;
    private Label labelRootPolicy;
    private Label labelRootCommId;
    private Label labelRootPlatform;
    private Panel panelTop;
    private ComboBox comboRootPlatform;
    private ComboBox comboRootParental;
    private ComboBox comboRootOutputFormat;
    private ComboBox comboRootPolicy;
    private TextBox tboxRootVersion;
    private TextBox tboxRootServiceLabel;
    private TextBox tboxRootCommId;
    private CheckBox checkRootOverwrite;
    private Panel panelMain;
    private TabControl tabControlMain;
    private TabPage tabPageIcon;
    private TabPage tabPageViewSfm;
    private TreeView tviewMain;
    private TabPage tabPageLangDefault;
    private Label labelIconHint;
    private GroupBox groupBoxPreview;
    private PictureBox pboxCoPreview;
    private ListView lviewCoFiles;
    private ColumnHeader columnTargetName;
    private ColumnHeader columnFileType;
    private ColumnHeader columnOriginalPath;
    private ColumnHeader columnLength;
    private ComboBox comboPageSLang;
    private Label labelPageSLang;
    private CheckBox checkPageSSfmVer11;
    private RichTextBox rtboxSfm;
    private Panel panelPageTropRoot;
    private ComboBox comboPageTLang;
    private ComboBox comboPageTTno;
    private GroupBox gboxAttrib;
    private ComboBox comboPageTItemPltId;
    private ComboBox comboPageTItemType;
    private Label labelParamList;
    private Label labelPageTName;
    private Label labelPageTTno;
    private CheckBox checkPageTItemHidden;
    private Label labelPlatinumLink;
    private Label labelGrade;
    private Label labelPageTDesc;
    private ContextMenuStrip ctxtMenuTviewMain;
    private ToolStripMenuItem ctxtMitemAddTrop;
    private ToolStripMenuItem ctxtMitemDeleteTrop;
    private ToolStripSeparator ctxtSepaTrop;
    private ToolStripMenuItem ctxtMitemReorderTrop;
    private ToolStripSeparator ctxtSepaGroup;
    private ToolStripMenuItem ctxtMitemAddGroup;
    private ToolStripMenuItem ctxtMitemDeleteGroup;
    private ContextMenuStrip ctxtMenuCoFile;
    private ToolStripMenuItem ctxtMitemTropRootBase;
    private ToolStripMenuItem ctxtMitemTropGroupBase;
    private ToolStripMenuItem ctxtMitemTropItemBase;
    private ToolStripSeparator ctxtSepaCoFile;
    private ToolStripMenuItem ctxtMitemDelete;
    private ContextMenuStrip ctxtMenuLang;
    private TextBox tboxPageTName;
    private CheckBox checkPageTAllTrop;
    private CheckBox checkPageTAllLang;
    private TextBox tboxPageTDesc;
    private ListView lviewPageT;
    private ToolStripMenuItem mitemExit;
    private PictureBox pboxPageTIcon;
    private ColumnHeader columnNo;
    private ColumnHeader columnLanguage;
    private ColumnHeader columnIcon;
    private ColumnHeader columnAttr;
    private ColumnHeader columnName;
    private ColumnHeader columnDetails;
    private Splitter splitterMain;
    private Panel panelBody;

    // Private props
    private bool stopUiResponse;
    /// <summary>
    /// The stop flags are re-entrancy guards. While one is set, the handler that checks it returns
    /// at once, so controls being filled from pack data neither write that data back nor mark the
    /// form modified.
    /// </summary>
    private bool stopEvaluateRoot;
    private bool stopEvaluateTno;
    private bool stopEvaluateLang;
    private bool stopTabSelect;
    private bool stopEvaluateAttr;
    private bool stopEvaluateText;
    private bool stopEvaluateList;
    private bool stopWidgetEvaluate;
    private bool stopEvaluateExtra;
    /// <summary>
    /// Tab page for each language index, created in the constructor. Entries stay null for
    /// unavailable languages, and for index 21 when AppUtilities.HasPrimaryFlag returns false.
    /// </summary>
    private TabPage[] langTabPages;
    /// <summary>
    /// Node the tree context-menu commands act on. TviewMain_MouseUp points it at the right-clicked
    /// node while leaving the tree selection as it was.
    /// </summary>
    private TreeNode contextNode;
    private string currentFile;
    /// <summary>
    /// Set by MarkModified and cleared by MarkSaved; ConfirmDiscard and ConfirmClose only prompt
    /// while it is true.
    /// </summary>
    private bool modified;
    private string titleBase;
    /// <summary>
    /// Packed id of the node being edited. The type is in bits 16-23 (1 root, 2 group, 3 trophy by
    /// flat number, 4 trophy within a group), the group in bits 8-15 and the index in bits 0-7. It
    /// starts at the root, 0x00010000.
    /// </summary>
    private uint selectedNodeId;
    private Label labelDefLang;
    private ToolStripMenuItem mitemComTrp;
    private ToolStripMenuItem mitemUsrGuide;
    private Panel panelTabHelp;
    /// <summary>
    /// Language being edited. -1 means the default-language page and -3 means none (no single list
    /// row, or nothing chosen in the language combo); 0 and above is a TrophyNative language index.
    /// </summary>
    private int currentLanguage; // tab page

    // component container
    private IContainer components;

    // pack header field offsets
    private const int HeaderFlagsOffset = 20;
    /// <summary>
    /// Byte offsets into the native header reached through the root node's Handle. Platform and
    /// policy are single bytes; flags, the format value at 28 and the parental level are 32-bit
    /// ints; comm ID, service label and version are zero-terminated strings.
    /// </summary>
    private const int HeaderPlatformOffset = 24;
    private const int HeaderPsnPlatformOffset = 28;
    private const int HeaderPolicyOffset = 32;
    private const int HeaderCommIdOffset = 33;
    private const int HeaderServiceLabelOffset = 49;
    private const int HeaderParentalLevelOffset = 68;
    private const int HeaderVersionOffset = 72;

    // trophy entry field offsets
    private const int TrophyHiddenOffset = 20;
    /// <summary>
    /// Byte offsets into a trophy entry. Hidden and platinum link are single-byte flags, and the
    /// grade is a 32-bit int that doubles as the grade combo index.
    /// </summary>
    private const int TrophyGradeOffset = 24;
    private const int TrophyPlatinumLinkOffset = 28;

    // pack buffer field offsets
    private const int BufferNameOffset = 4;

    // constructor
    public TrophyFileDialog(string fileName)
    {
        stopUiResponse = false;
        stopEvaluateRoot = false;
        stopEvaluateTno = false;
        stopEvaluateLang = false;
        stopTabSelect = false;
        stopEvaluateAttr = false;
        stopEvaluateText = false;
        stopEvaluateList = false;
        stopWidgetEvaluate = false;
        stopEvaluateExtra = false;
        langTabPages = null;
        contextNode = null;
        currentFile = fileName;
        modified = false;
        titleBase = null;
        // Start on the root node with the default language, so the first UpdateAll has a valid
        // selection to restore.
        selectedNodeId = 0x00010000;
        currentLanguage = -1;

        // Stays false unless every step below completes. In that case the finally block disposes
        // the half-built form, and the exception still reaches the caller.
        bool constructed = false;
        try
        {
            InitializeComponent();
            // If the entry assembly's icon cannot be extracted, the form keeps the icon set by
            // InitializeComponent.
            try
            {
                Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
            }
            catch (SystemException)
            {
            }

            titleBase = string.Concat(AppUtilities.GetProductName(), AppUtilities.GetEditionSuffix());
            DialogResult = DialogResult.Cancel;
            ShowInTaskbar = true;
            MinimizeBox = true;
            AcceptButton = null;
            CancelButton = null;
            menuHelp.Visible = true;
            mitemSepaExit.Visible = true;
            mitemExit.Visible = true;
            // The debug SFM page is taken out of the tab control so it is not shown, though
            // OnTabChanged and the help handler still test for it.
            tabControlMain.Controls.Remove(tabPageViewSfm);

            // help buttons
            AppUtilities.AddHelpButton(mainMenu, new EventHandler(MenuHelp_Click));
            AppUtilities.AddHelpButton(panelTabHelp, new EventHandler(PanelTabHelp_Click));

            // language menu
            for (int lang = 0; lang < TrophyNative.GetLanguageCount(); lang++)
            {
                // Only available languages get an item, and index 21 is skipped unless
                // AppUtilities.HasPrimaryFlag returns true. The SFM combo, the tab pages and the
                // icon submenus use the same filter, so their entries line up by name.
                if (!TrophyNative.IsLanguageAvailable(lang))
                    continue;
                if (lang == 21 && !AppUtilities.HasPrimaryFlag())
                    continue;
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Text = TrophyNative.GetLanguageName(lang);
                item.Click += new EventHandler(CtxtMenuLangItem_Click);
                ctxtMenuLang.Items.Add(item);
            }

            // SFM language list
            comboPageSLang.Items.Add("Conf");
            // Starting at -1 puts the name TrophyNative gives for -1 right after the fixed first
            // entry. The 0 <= lang test exempts -1 from the availability check.
            for (int lang = -1; lang < TrophyNative.GetLanguageCount(); lang++)
            {
                if (0 <= lang && !TrophyNative.IsLanguageAvailable(lang))
                    continue;
                if (lang == 21 && !AppUtilities.HasPrimaryFlag())
                    continue;
                comboPageSLang.Items.Add(TrophyNative.GetLanguageName(lang));
            }

            // language tab pages
            langTabPages = new TabPage[TrophyNative.GetLanguageCount()];
            for (int lang = 0; lang < TrophyNative.GetLanguageCount(); lang++)
            {
                if (TrophyNative.IsLanguageAvailable(lang))
                {
                    if (lang == 21 && !AppUtilities.HasPrimaryFlag())
                    {
                        langTabPages[lang] = null;
                        continue;
                    }
                    langTabPages[lang] = new TabPage(TrophyNative.GetLanguageName(lang));
                }
                else
                {
                    langTabPages[lang] = null;
                }
            }

            // Entry order is fixed because UpdateRootControls and ApplyRootControls map these
            // indices to and from the header platform byte. That mapping is not the identity for
            // indices 2 and 3.
            comboRootPlatform.Items.Add("PlayStation®3 (PS3™)");
            comboRootPlatform.Items.Add("PlayStation®Vita (PS Vita)");
            comboRootPlatform.Items.Add("PlayStation®4 (PS4™)");
            comboRootPlatform.Items.Add("Multi (PS3™ + PS Vita)");
            comboRootPlatform.Items.Add("Multi (PS3™ + PS4™)");
            comboRootPlatform.Items.Add("Multi (PS Vita + PS4™)");
            comboRootPlatform.Items.Add("Multi (PS3™ + PS Vita + PS4™)");
            // Indices 0 to 2 correspond to header policy bytes 1 to 3.
            comboRootPolicy.Items.Add("Large scope");
            comboRootPolicy.Items.Add("Small scope");
            comboRootPolicy.Items.Add("Freemium");
            mitemCheckTrpPs3.Text = mitemCheckTrpPs3.Text.Replace("(R)", "®");
            mitemCheckTrpPsp2.Text = mitemCheckTrpPsp2.Text.Replace("(R)", "®");
            mitemCheckTrpPs4.Text = mitemCheckTrpPs4.Text.Replace("(R)", "®");

            // UpdateAll reads tviewMain.Nodes[0] and its RootTag handle, so the tree must already
            // hold a root node when it runs.
            ResetData();
            UpdateAll();
            if (currentFile != null && currentFile.Length > 0)
            {
                OpenTrophyPack(currentFile);
            }
            // Called last so the title shows the file name without the modified marker. It also
            // clears the modified flag even if control events during loading called MarkModified.
            MarkSaved();
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                Dispose(true);
            }
        }
    }

    // Dispose
    private void DisposeComponents()
    {
        if (components != null)
        {
            components.Dispose();
        }
    }

    // private methods
    private int GetGroupCount()
    {
        TreeNode root = GetRootNode();
        // Groups are the root's direct children; the root itself is not counted.
        return root.Nodes.Count;
    }

    /// <summary>
    /// Sums every group's children, which gives the flat trophy numbering: trophies are counted
    /// across groups in tree order.
    /// </summary>
    private int GetTrophyCount()
    {
        int count = 0;
        for (int group = 0; group < GetGroupCount(); group++)
            count += GetGroupTrophyCount(group);
        return count;
    }

    private int GetGroupTrophyCount(int index)
    {
        TreeNode groupNode = GetGroupNode(index);
        return groupNode.Nodes.Count;
    }

    /// <summary>
    /// Converts a type-3 flat trophy id into type 4 by subtracting each group's size until the
    /// index fits inside a group. Example with groups of 3 and 2 trophies and id 0x00030004: 4 is
    /// not below 3, so the index becomes 1; 1 is below 2, giving group 1 index 1, which is
    /// 0x00040101. A flat number past the last trophy returns 0.
    /// </summary>
    private uint ToGroupedId(uint id)
    {
        if (((id >> 16) & 0xff) != 3)
        {
            NativeMethods.Assert(0, 0);
        }

        int index = (int)(id & 0xff);

        for (int group = 0; group < GetGroupCount(); group++)
        {
            if (index < GetGroupTrophyCount(group))
            {
                return ((uint)(group & 0xff) << 8) | 0x00040000 | (uint)(index & 0xff);
            }
            index -= GetGroupTrophyCount(group);
        }
        return 0;
    }

    /// <summary>
    /// Inverse of ToGroupedId: it sums the sizes of the groups before the given one and adds the
    /// index. With groups of 3 and 2, 0x00040101 gives 3 + 1 = 4, so 0x00030004. Only the low byte
    /// of the result is kept.
    /// </summary>
    private uint ToFlatId(uint id)
    {
        if (((id >> 16) & 0xff) != 4)
        {
            NativeMethods.Assert(0, 0);
        }

        int group = (int)((id >> 8) & 0xff);
        int index = (int)(id & 0xff);

        int flat = 0;
        for (int i = 0; i < group; i++)
            flat += GetGroupTrophyCount(i);

        flat += index;

        return (uint)(flat & 0xff) | 0x00030000;
    }

    /// <summary>
    /// Resolves a packed id to its tree node. Type 3 is first turned into group and index form, and
    /// an unknown type yields null. Indices beyond the tree make the TreeNodeCollection indexer
    /// throw.
    /// </summary>
    private TreeNode GetNodeById(uint id)
    {
        TreeNode node;

        int group = (int)((id >> 8) & 0xff);
        int index = (int)(id & 0xff);
        int type = (int)((id >> 16) & 0xff);

        switch (type)
        {
            case 1: // root
                node = GetRootNode();
                break;
            case 2: // group
                // For a group id the group number sits in the low byte, not in bits 8-15.
                node = GetGroupNode(index);
                break;
            case 3: // trophy by number
                id = ToGroupedId(id);
                group = (int)((id >> 8) & 0xff);
                index = (int)(id & 0xff);
                node = GetGroupTrophyNode(group, index);
                break;
            case 4: // trophy in group
                node = GetGroupTrophyNode(group, index);
                break;
            default:
                node = null;
                break;
        }

        return node;
    }

    private TreeNode GetRootNode()
    {
        // The root is taken as the first top-level node of the tree.
        return tviewMain.Nodes[0];
    }

    private TreeNode GetGroupNode(int index)
    {
        return GetRootNode().Nodes[index];
    }

    private TreeNode GetTrophyNode(int index)
    {
        // Looks a trophy up by its flat number across all groups.
        return GetNodeById((uint)(index & 0xff) | 0x00030000);
    }

    private TreeNode GetGroupTrophyNode(int group, int index)
    {
        return GetGroupNode(group).Nodes[index];
    }

    private TreeNode GetSelectedNode()
    {
        return tviewMain.SelectedNode;
    }

    // get node data
    private NodeTag GetNodeTag(TreeNode node)
    {
        return (NodeTag)node.Tag;
    }

    private NodeTag GetNodeTagById(uint id)
    {
        return GetNodeTag(GetNodeById(id));
    }

    private RootTag GetRootTag()
    {
        return (RootTag)GetRootNode().Tag;
    }

    private LanguageTag GetGroupTag(int index)
    {
        return (LanguageTag)GetGroupNode(index).Tag;
    }

    private TrophyTag GetTrophyTag(int index)
    {
        return (TrophyTag)GetTrophyNode(index).Tag;
    }

    private TrophyTag GetGroupTrophyTag(int group, int index)
    {
        return null;
    }

    private NodeTag GetSelectedTag()
    {
        return GetNodeTag(GetSelectedNode());
    }

    // make node number
    private uint GetNodeId(TreeNode node)
    {
        // Derives the id from the node's depth: a node without a parent is the root, one whose
        // parent has no parent is a group, and anything deeper is a trophy. Trophies come back as
        // type 4, so callers use ToFlatId when they need the flat number.
        uint id;

        int index = node.Index;
        if (node.Parent == null) // root
        {
            id = 0x00010000;
        }
        else
        {
            node = node.Parent;
            int parentIndex = node.Index;
            if (node.Parent == null) // group
            {
                id = (uint)(index & 0xff) | 0x00020000;
            }
            else
            {
                id = ((uint)(parentIndex & 0xff) << 8) | 0x00040000 | (uint)(index & 0xff);
            }
        }

        return id;
    }

    private uint GetSelectedNodeId()
    {
        return GetNodeId(GetSelectedNode());
    }

    // change number type
    private int GetListIndex(uint id)
    {
        // Maps an id to its row in the trophy combo, whose rows are the root, then each group,
        // then each trophy in flat order. With 2 groups, the root is row 0, group 1 is row 2 and
        // flat trophy 0 is row 3. An unknown type gives -1, which clears the combo selection.
        int listIndex;

        int index = (int)(id & 0xff);
        int type = (int)((id >> 16) & 0xff);

        switch (type)
        {
            case 1: // root
                listIndex = 0;
                break;
            case 2: // group
                listIndex = index + 1;
                break;
            case 3: // trophy by number
                listIndex = GetGroupCount() + 1 + index;
                break;
            case 4: // trophy in group
                id = ToFlatId(id);
                index = (int)(id & 0xff);
                listIndex = GetGroupCount() + 1 + index;
                break;
            default:
                listIndex = -1;
                break;
        }

        return listIndex;
    }

    private int GetRootListIndex()
    {
        return GetListIndex(0x00010000);
    }

    private int GetGroupListIndex(int group)
    {
        return GetListIndex((uint)(group & 0xff) | 0x00020000);
    }

    private int GetTrophyListIndex(int trophy)
    {
        return GetListIndex((uint)(trophy & 0xff) | 0x00030000);
    }

    private uint GetIdFromListIndex(int listIndex)
    {
        // Inverse of GetListIndex, returning trophies as type 3. With 2 groups, row 4 becomes 3
        // once the root is removed; 3 is not below 2, so it becomes flat trophy 1, which is
        // 0x00030001.
        uint id;

        int groupCount = GetGroupCount();

        if (listIndex == 0)
        {
            id = 0x00010000;
        }
        else
        {
            listIndex--; // exclude root
            if (listIndex < groupCount)
            {
                id = (uint)(listIndex & 0xff) | 0x00020000;
            }
            else
            {
                listIndex -= groupCount;
                id = (uint)(listIndex & 0xff) | 0x00030000;
            }
        }

        return id;
    }

    // reorder/regroup trophies
    private unsafe void ReorderTrophies()
    {
        // Lists every group followed by its trophies, in tree order, into parallel name and id
        // arrays, and lets ReorderDialog rearrange the ids. The tree is then rebuilt from the
        // original node objects in the new order, so every node keeps its tag and native handle.
        int trophyCount = GetTrophyCount();
        int groupCount = GetGroupCount();
        int total = trophyCount + groupCount;

        string[] names = new string[total];
        // Four bytes per id in a natively allocated buffer. It is released by TrophyNative.Free at
        // the end, whichever button closes the dialog.
        int byteSize = ((uint)total <= 0x3FFFFFFFu) ? total * 4 : -1;
        uint* ids = (uint*)TrophyNative.Alloc((uint)byteSize);

        // categorize datas, pick up base node number
        uint baseId = GetSelectedNodeId();
        byte baseType = (byte)((baseId >> 16) & 0xff);
        byte baseGroup = (byte)((baseId >> 8) & 0xff);
        byte baseIndex = (byte)(baseId & 0xff);

        uint selectedId = 0;
        int n = 0;
        for (int group = 0; group < groupCount; group++)
        {
            TreeNode node = GetGroupNode(group);
            names[n] = node.Text;
            ids[n] = GetNodeId(node);

            if (baseType == 2 && group == baseIndex)
                selectedId = ids[n];

            n++;

            for (int index = 0; index < GetGroupTrophyCount(group); index++)
            {
                node = GetGroupTrophyNode(group, index);
                names[n] = node.Text;
                ids[n] = GetNodeId(node);
                // Trophy ids are stored as flat numbers; the rebuild loop uses them to index
                // trophyNodes.
                if (((ids[n] >> 16) & 0xff) == 4)
                    ids[n] = ToFlatId(ids[n]);

                if (baseType == 4 && group == baseGroup && index == baseIndex)
                    selectedId = ids[n];

                n++;
            }
        }
        // Each group and each trophy must have produced exactly one entry.
        if (n != total)
        {
            MessageBox.Show(".\\TrophyFileDialog.cpp");
            NativeMethods.Assert(0, 0);
        }

        // group sorting dialog
        ReorderDialog dialog = new ReorderDialog(names, ids);

        if (DialogResult.OK == dialog.ShowDialog())
        {
            // The dialog writes the new order into the same buffer. Each entry is still a type-2
            // group id or a type-3 flat trophy id referring to positions before the reorder.
            dialog.WriteTrophyOrder(ids);

            MarkModified();

            // Node objects are captured by old group index and old flat trophy number before the
            // tree is cleared, because the ids in the buffer refer to those old positions.
            TreeNode[] trophyNodes = new TreeNode[trophyCount];
            TreeNode[] groupNodes = new TreeNode[groupCount];
            for (int i = 0; i < trophyCount; i++)
                trophyNodes[i] = GetTrophyNode(i);
            for (int i = 0; i < groupCount; i++)
                groupNodes[i] = GetGroupNode(i);

            // Children are detached from their groups before the groups leave the root, so each
            // node can be re-added under a new parent.
            for (int group = 0; group < groupCount; group++)
                tviewMain.Nodes[0].Nodes[group].Nodes.Clear();
            tviewMain.Nodes[0].Nodes.Clear();

            TreeNode root = tviewMain.Nodes[0];
            TreeNode parent = root;
            int trophyIndex = 0;      // count of trophy
            int groupIndex = 0;       // count of group

            // A group id starts a new parent and resets the per-group position; any other id
            // appends that trophy to the latest group. Example: the order G1, T0, G0, T1 makes old
            // group 1 the first group, holding old trophy 0, and old group 0 the second, holding
            // old trophy 1.
            for (int i = 0; i < total; i++)
            {
                // The selection test runs before the counters advance. For a group, groupIndex is
                // then its new position. For a trophy, its group has already been added, so
                // groupIndex - 1 is that group and trophyIndex is its place inside it.
                if (ids[i] == selectedId)
                {
                    if (baseType == 2)
                        selectedNodeId = (uint)(groupIndex & 0xff) | 0x00020000;
                    else if (baseType == 4)
                        selectedNodeId = ((uint)((groupIndex - 1) & 0xff) << 8) | 0x00040000 | (uint)(trophyIndex & 0xff);
                }
                if (((ids[i] >> 16) & 0xff) == 2) // group
                {
                    parent = groupNodes[(int)(ids[i] & 0xff)];
                    root.Nodes.Add(parent);
                    groupIndex++;
                    trophyIndex = 0;
                }
                else
                {
                    parent.Nodes.Add(trophyNodes[(int)(ids[i] & 0xff)]);
                    trophyIndex++;
                }
            }
            // The full refresh includes SelectCurrentNode, which applies the remapped
            // selectedNodeId to the tree.
            UpdateAll();
            tviewMain.ExpandAll();
        }
        TrophyNative.Free(ids);
    }

    private void ReserveMove(int index) // move node
    {
    }

    private void PasteMove(int index, bool otherGroup)
    {
    }

    // confirm closing
    private bool ConfirmClose()
    {
        bool result;
        if (DialogResult == DialogResult.OK)
        {
            result = false;
        }
        else if (IsModified() == false)
        {
            result = true;
        }
        else
        {
            // With unsaved changes the close goes ahead only on Yes, and No is the default button.
            DialogResult answer = MessageBox.Show(this, "Data modified, exit without saving?", "Trophy Pack File Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            result = answer == DialogResult.Yes;
        }
        return result;
    }

    // mark as modified
    private void MarkModified()
    {
        // Appends " *" to the title, after the file name when one is set. Text is assigned only
        // when the new title differs from the current one.
        string title = null;
        modified = true;
        string text;
        if (currentFile != null && currentFile.Length > 0)
        {
            text = titleBase + " - " + Path.GetFileName(currentFile) + " *";
        }
        else
        {
            text = titleBase + " *";
        }
        title = text;
        if (0 != string.Compare(title, Text))
        {
            Text = title;
        }
    }

    // mark as saved
    private void MarkSaved()
    {
        // Restores the title without the marker and clears the modified flag, after updating the
        // title.
        string title = null;
        if (currentFile != null && currentFile.Length > 0)
        {
            title = titleBase + " - " + Path.GetFileName(currentFile);
        }
        else
        {
            title = titleBase;
        }
        if (0 != string.Compare(title, Text))
        {
            Text = title;
        }
        modified = false;
    }

    private bool IsModified()
    {
        return modified;
    }

    // discard with confirmation
    private bool ConfirmDiscard()
    {
        // Returns true without asking when nothing is modified; otherwise only a Yes answer lets
        // the caller discard.
        bool result;

        if (IsModified() == false)
            result = true;
        else
        {
            DialogResult answer = MessageBox.Show(this, "Discard the current setting?", "Trophy Pack File Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            result = answer == DialogResult.Yes;
        }

        return result;
    }

    // update whole UI
    private void UpdateAll()
    {
        // Order matters here. SelectCurrentNode must set the tree selection before
        // UpdateAttributeControls reads the selected node's tag and id. UpdateLanguageCombo and
        // UpdateLanguageTab use currentLanguage as it stands.
        UpdateRootControls();
        SelectCurrentNode();
        UpdateTnoCombo();
        UpdateLanguageCombo();
        UpdateLanguageTab();
        UpdateAttributeControls();
        InvalidateIcons();
        UpdateTextControls();
        RefreshTrophyList(0);
        RefreshDetailView(0);
    }

    // select tree node
    private void SelectCurrentNode()
    {
        // With stopUiResponse set, OnNodeSelected ignores the AfterSelect this raises, so
        // selectedNodeId is not recomputed from the tree.
        stopUiResponse = true;
        tviewMain.SelectedNode = GetNodeById(selectedNodeId);
        stopUiResponse = false;
    }

    private unsafe void UpdateRootControls()
    {
        // Loads the general settings and the trophy and point totals from the native header into
        // the top panel. stopEvaluateRoot stays set throughout, so the change events do not run
        // ApplyRootControls.
        stopEvaluateRoot = true;
        byte* header = (byte*)GetRootTag().Handle.ToPointer();

        checkRootOverwrite.Checked = (*(int*)(header + HeaderFlagsOffset) & 1) != 0;

        int platform = *(header + HeaderPlatformOffset);
        // Maps header platform bytes 1 to 7 to combo indices, with bytes 3 and 4 swapped to
        // indices 3 and 2. Example: byte 4 gives 4 - 1 = 3 in the switch, so index 2. Any other
        // byte clears the selection.
        switch (platform - 1)
        {
            case 0:
                comboRootPlatform.SelectedIndex = 0;
                break;
            case 1:
                comboRootPlatform.SelectedIndex = 1;
                break;
            case 2:
                comboRootPlatform.SelectedIndex = 3;
                break;
            case 3:
                comboRootPlatform.SelectedIndex = 2;
                break;
            case 4:
                comboRootPlatform.SelectedIndex = 4;
                break;
            case 5:
                comboRootPlatform.SelectedIndex = 5;
                break;
            case 6:
                comboRootPlatform.SelectedIndex = 6;
                break;
            default:
                comboRootPlatform.SelectedIndex = -1;
                break;
        }

        // The output format list depends on the platform, so it is filled only for a recognised
        // platform. Format values 1 to 3 are passed through for preselection, and anything else is
        // passed as -1.
        if (0 <= comboRootPlatform.SelectedIndex)
        {
            uint psnPlatform = (uint)*(int*)(header + HeaderPsnPlatformOffset);
            switch (psnPlatform)
            {
                case 1:
                    UpdateOutputFormatCombo(comboRootPlatform.SelectedIndex, 1);
                    break;
                case 2:
                    UpdateOutputFormatCombo(comboRootPlatform.SelectedIndex, 2);
                    break;
                case 3:
                    UpdateOutputFormatCombo(comboRootPlatform.SelectedIndex, 3);
                    break;
                default:
                    UpdateOutputFormatCombo(comboRootPlatform.SelectedIndex, -1);
                    break;
            }
        }
        else
        {
            comboRootOutputFormat.Items.Clear();
        }

        int policy = *(header + HeaderPolicyOffset);
        switch (policy)
        {
            case 1:
                comboRootPolicy.SelectedIndex = 0;
                break;
            case 2:
                comboRootPolicy.SelectedIndex = 1;
                break;
            case 3:
                comboRootPolicy.SelectedIndex = 2;
                break;
            default:
                comboRootPolicy.SelectedIndex = -1;
                break;
        }

        // Format value 3 swaps the identity field: the comm ID box is disabled and shown empty,
        // and the service label box is enabled. Other values do the reverse.
        bool isPs4Format = *(int*)(header + HeaderPsnPlatformOffset) == 3;

        tboxRootCommId.Enabled = !isPs4Format;
        labelRootCommId.Enabled = !isPs4Format;

        sbyte* commId = (sbyte*)(header + HeaderCommIdOffset);
        string commIdText;
        // A leading zero byte means the string is empty, so StrLen is not called.
        if (!isPs4Format && *commId != 0)
            commIdText = TrophyNative.ToManagedString(commId, (int)TrophyNative.StrLen(commId));
        else
            commIdText = "";
        tboxRootCommId.Text = commIdText;

        tboxRootServiceLabel.Enabled = isPs4Format;
        labelRootServiceLabel.Enabled = isPs4Format;

        sbyte* serviceLabel = (sbyte*)(header + HeaderServiceLabelOffset);
        string serviceLabelText;
        if (isPs4Format && *serviceLabel != 0)
            serviceLabelText = TrophyNative.ToManagedString(serviceLabel, (int)TrophyNative.StrLen(serviceLabel));
        else
            serviceLabelText = "";
        tboxRootServiceLabel.Text = serviceLabelText;

        sbyte* version = (sbyte*)(header + HeaderVersionOffset);
        string versionText;
        if (*version != 0)
            versionText = TrophyNative.ToManagedString(version, (int)TrophyNative.StrLen(version));
        else
            versionText = "";
        tboxRootVersion.Text = versionText;

        int parentalLevel = *(int*)(header + HeaderParentalLevelOffset);
        int parentalIndex;
        // Parental levels outside the combo's 12 entries (0 to 11) fall back to entry 0.
        if (parentalLevel >= 0 && parentalLevel < comboRootParental.Items.Count)
            parentalIndex = parentalLevel;
        else
            parentalIndex = 0;
        comboRootParental.SelectedIndex = parentalIndex;

        // count trophies and points
        int points = 0;
        // Grade 0 counts 90 points, grade 1 counts 30, grade 2 counts 15, and any other grade adds
        // nothing. Example: two grade-0 and three grade-2 trophies give 180 + 45 = 225 points.
        int trophyCount = GetTrophyCount();
        for (int i = 0; i < trophyCount; i++)
        {
            // Each trophy is fetched by flat number, so every call walks the groups again.
            byte* trophy = (byte*)GetTrophyTag(i).Handle.ToPointer();
            switch (*(int*)(trophy + TrophyGradeOffset))
            {
                case 0:
                    points += 90;
                    break;
                case 1:
                    points += 30;
                    break;
                case 2:
                    points += 15;
                    break;
            }
        }
        labelRootNumTrops.Text = string.Format("{0} Trophies", trophyCount.ToString());
        labelRootTotalPoints.Text = string.Format("{0} Points", points.ToString());
        stopEvaluateRoot = false;
    }

    private void UpdateTnoCombo()
    {
        stopEvaluateTno = true;
        // selectedNodeId becomes a combo row through GetListIndex.
        comboPageTTno.SelectedIndex = GetListIndex(selectedNodeId);
        stopEvaluateTno = false;
    }

    // language combo
    private void UpdateLanguageCombo()
    {
        // Selects the combo item whose text equals the name TrophyNative gives for
        // currentLanguage. If no item matches, the selection stays cleared.
        int language = currentLanguage;

        stopEvaluateLang = true;
        comboPageTLang.SelectedIndex = -1;
        string name = TrophyNative.GetLanguageName(language);
        int index = 0;

        foreach (object item in comboPageTLang.Items)
        {
            if (0 == string.Compare(name, item.ToString()))
            {
                comboPageTLang.SelectedIndex = index;
                break;
            }
            index++;
        }
        stopEvaluateLang = false;
    }

    private void UpdateLanguageTab()
    {
        int language = currentLanguage;
        stopTabSelect = true;
        // -1 shows the default page, and a valid index shows its page only if one was created. Any
        // other value, such as -3, leaves the current tab in place.
        if (language == -1)
            tabControlMain.SelectedTab = tabPageLangDefault;
        else if (0 <= language && language < TrophyNative.GetLanguageCount() && langTabPages[language] != null)
            tabControlMain.SelectedTab = langTabPages[language];
        stopTabSelect = false;
    }

    private unsafe void UpdateAttributeControls()
    {
        // Shows the selected node's trophy attributes. Root and group nodes (types 1 and 2) clear
        // and disable the group box; any other type is read as a trophy entry through the node's
        // handle.
        byte* entry = (byte*)GetSelectedTag().Handle.ToPointer();

        uint id = GetSelectedNodeId();

        stopEvaluateAttr = true;
        int type = (byte)((id >> 16) & 0xff);
        if (type > 0 && type <= 2) // clear data area
        {
            gboxAttrib.Enabled = false;
            checkPageTItemHidden.Checked = false;
            comboPageTItemType.SelectedIndex = -1;
            comboPageTItemPltId.SelectedIndex = -1;
        }
        else // enable data area
        {
            gboxAttrib.Enabled = true;
            // Any nonzero byte counts as hidden or linked. The grade int is used directly as the
            // combo index, so it must lie within the four grade entries or the assignment throws.
            checkPageTItemHidden.Checked = *(entry + TrophyHiddenOffset) != 0;
            comboPageTItemType.SelectedIndex = *(int*)(entry + TrophyGradeOffset);
            comboPageTItemPltId.SelectedIndex = (*(entry + TrophyPlatinumLinkOffset) != 0) ? 1 : 0;
        }
        stopEvaluateAttr = false;
    }

    private void InvalidateIcons()
    {
        pboxPageTIcon.Invalidate();
        pboxCoPreview.Invalidate();
    }

    private void OnNodeSelected()
    {
        // Handles a user selection in the tree; it does nothing while stopUiResponse is set.
        if (stopUiResponse)
        {
            return;
        }

        // update selected node id
        selectedNodeId = GetSelectedNodeId();

        // The language is taken from the tab only while a language page is showing; on the icon or
        // SFM page currentLanguage keeps its value.
        if (tabControlMain.SelectedTab != tabPageIcon && tabControlMain.SelectedTab != tabPageViewSfm)
        {
            currentLanguage = tabControlMain.SelectedTab == tabPageLangDefault ? -1 : TrophyNative.GetLanguageIndex(tabControlMain.SelectedTab.Text);
        }

        // update control
        UpdateTnoCombo();
        UpdateAttributeControls();
        InvalidateIcons();
        UpdateTextControls();
        RefreshTrophyList(checkPageTAllTrop.Checked ? 1 : 0);
        RefreshDetailView(1);
    }

    private void OnPlatformChanged()
    {
        // Reads the currently chosen format, if any, before the format list is rebuilt for the new
        // platform. It then writes all general settings back.
        int format = -1;
        if (comboRootOutputFormat.SelectedItem != null)
            format = TrophyNative.ParseOutputFormat(comboRootOutputFormat.SelectedItem.ToString());

        UpdateOutputFormatCombo(comboRootPlatform.SelectedIndex, format);
        ApplyRootControls();
    }

    private unsafe void ApplyRootControls()
    {
        // Writes every general setting from the top panel into the native header and marks the
        // form modified. Each control in the group box calls this, so each keystroke rewrites the
        // whole settings block. It returns at once while UpdateRootControls is filling the
        // controls.
        if (stopEvaluateRoot)
        {
            return;
        }
        MarkModified();

        byte* header = (byte*)GetRootTag().Handle.ToPointer();

        // update datas
        *(int*)(header + HeaderFlagsOffset) = checkRootOverwrite.Checked ? 1 : 0;

        // Inverse of the mapping in UpdateRootControls: index 2 stores byte 4, index 3 stores byte
        // 3, and no selection stores 0.
        switch (comboRootPlatform.SelectedIndex)
        {
            case 0:
                *(header + HeaderPlatformOffset) = 1;
                break;
            case 1:
                *(header + HeaderPlatformOffset) = 2;
                break;
            case 2:
                *(header + HeaderPlatformOffset) = 4;
                break;
            case 3:
                *(header + HeaderPlatformOffset) = 3;
                break;
            case 4:
                *(header + HeaderPlatformOffset) = 5;
                break;
            case 5:
                *(header + HeaderPlatformOffset) = 6;
                break;
            case 6:
                *(header + HeaderPlatformOffset) = 7;
                break;
            default:
                *(header + HeaderPlatformOffset) = 0;
                break;
        }

        int format = -1;
        if (comboRootOutputFormat.SelectedItem != null)
            format = TrophyNative.ParseOutputFormat(comboRootOutputFormat.SelectedItem.ToString());

        // With no format chosen, the value is derived from the platform byte: 3 when its bit value
        // 4 is set, otherwise 2, and 1 when the byte is exactly 1. Example: byte 5 gives 3, byte 3
        // gives 2, and byte 1 first gives 2 and is then overwritten with 1.
        switch (format)
        {
            case 1:
                *(int*)(header + HeaderPsnPlatformOffset) = 1;
                break;
            case 2:
                *(int*)(header + HeaderPsnPlatformOffset) = 2;
                break;
            case 3:
                *(int*)(header + HeaderPsnPlatformOffset) = 3;
                break;
            default:
                uint psnPlatform;
                if ((*(header + HeaderPlatformOffset) & 4) != 0)
                    psnPlatform = 3;
                else
                    psnPlatform = 2;
                *(int*)(header + HeaderPsnPlatformOffset) = (int)psnPlatform;
                if (*(header + HeaderPlatformOffset) == 1)
                    *(int*)(header + HeaderPsnPlatformOffset) = 1;
                break;
        }

        switch (comboRootPolicy.SelectedIndex)
        {
            case 0:
                *(header + HeaderPolicyOffset) = 1;
                break;
            case 1:
                *(header + HeaderPolicyOffset) = 2;
                break;
            case 2:
                *(header + HeaderPolicyOffset) = 3;
                break;
            default:
                *(header + HeaderPolicyOffset) = 0;
                break;
        }

        // Format 3 stores the service label and empties the comm ID; any other format does the
        // reverse. The text boxes allow 12 and 15 characters, below the 16 passed to CopyString.
        if (format == 3)
        {
            *(sbyte*)(header + HeaderCommIdOffset) = 0;
            tboxRootCommId.Enabled = false;
            labelRootCommId.Enabled = false;

            TrophyNative.CopyString((sbyte*)(header + HeaderServiceLabelOffset), tboxRootServiceLabel.Text, 16);

            tboxRootServiceLabel.Enabled = true;
            labelRootServiceLabel.Enabled = true;
        }
        else
        {
            TrophyNative.CopyString((sbyte*)(header + HeaderCommIdOffset), tboxRootCommId.Text, 16);

            tboxRootCommId.Enabled = true;
            labelRootCommId.Enabled = true;

            *(sbyte*)(header + HeaderServiceLabelOffset) = 0;
            tboxRootServiceLabel.Enabled = false;
            labelRootServiceLabel.Enabled = false;
        }

        // The version box allows 5 characters, and CopyString is given 8.
        TrophyNative.CopyString((sbyte*)(header + HeaderVersionOffset), tboxRootVersion.Text, 8);

        *(int*)(header + HeaderParentalLevelOffset) = comboRootParental.SelectedIndex;
    }

    private void OnTnoChanged()
    {
        // Handles a pick in the trophy combo. The chosen row becomes selectedNodeId, and
        // SelectCurrentNode moves the tree to it without re-entering OnNodeSelected.
        if (stopEvaluateTno)
        {
            return;
        }

        selectedNodeId = GetIdFromListIndex(comboPageTTno.SelectedIndex);

        if (tabControlMain.SelectedTab != tabPageIcon && tabControlMain.SelectedTab != tabPageViewSfm)
        {
            if (tabControlMain.SelectedTab == tabPageLangDefault)
                currentLanguage = -1;
            else
                currentLanguage = TrophyNative.GetLanguageIndex(tabControlMain.SelectedTab.Text);
        }

        SelectCurrentNode();
        UpdateAttributeControls();
        InvalidateIcons();
        UpdateTextControls();
        RefreshTrophyList(checkPageTAllTrop.Checked ? 1 : 0);
        RefreshDetailView(1);
    }

    private void OnLanguageChanged()
    {
        // An empty combo selection sets the language to -3; otherwise the item text is converted
        // back to a language index.
        if (stopEvaluateLang)
        {
            return;
        }

        currentLanguage = comboPageTLang.SelectedIndex < 0 ? -3 : TrophyNative.GetLanguageIndex(comboPageTLang.SelectedItem.ToString());

        UpdateLanguageTab();
        InvalidateIcons();
        UpdateTextControls();
        RefreshTrophyList(checkPageTAllLang.Checked ? 1 : 0);
        RefreshDetailView(1);
    }

    // tab selection
    private void OnTabChanged()
    {
        // One panel of editing controls is shared by all language pages. It is moved into the
        // selected language tab, or parked on the default page when the icon or SFM page is shown;
        // the language import and export items are disabled there.
        if (tabControlMain.SelectedTab == tabPageIcon || tabControlMain.SelectedTab == tabPageViewSfm)
        {
            mitemImportLang.Enabled = false;
            mitemExportLang.Enabled = false;
            panelPageTropRoot.SuspendLayout();
            panelPageTropRoot.Parent = tabPageLangDefault;
            panelPageTropRoot.ResumeLayout();
        }
        else
        {
            mitemImportLang.Enabled = true;
            mitemExportLang.Enabled = true;
            panelPageTropRoot.SuspendLayout();
            panelPageTropRoot.Parent = tabControlMain.SelectedTab;
            panelPageTropRoot.ResumeLayout();

            // The panel moves even during programmatic tab changes; only the language update and
            // the refresh are skipped.
            if (stopTabSelect)
                return;

            if (tabControlMain.SelectedTab == tabPageLangDefault)
                currentLanguage = -1;
            else
                currentLanguage = TrophyNative.GetLanguageIndex(tabControlMain.SelectedTab.Text);

            UpdateLanguageCombo();
            InvalidateIcons();
            UpdateTextControls();
            RefreshTrophyList(checkPageTAllTrop.Checked ? 1 : 0);
            RefreshDetailView(1);
        }
    }

    private unsafe void ApplyAttributes()
    {
        // Writes the selected trophy's hidden flag, grade and platinum link back to its entry. It
        // then reruns UpdateRootControls so the point total follows a grade change.
        if (stopEvaluateAttr)
            return;

        MarkModified();

        // The selection must be a trophy, since casting a root or group tag to TrophyTag throws.
        byte* entry = (byte*)((TrophyTag)GetSelectedTag()).Handle.ToPointer();

        if (entry == null)
        {
            MessageBox.Show(".\\TrophyFileDialog.cpp");
            NativeMethods.Assert(0, 0);
        }

        // update
        *(bool*)(entry + TrophyHiddenOffset) = checkPageTItemHidden.Checked;
        *(int*)(entry + TrophyGradeOffset) = comboPageTItemType.SelectedIndex;
        *(bool*)(entry + TrophyPlatinumLinkOffset) = comboPageTItemPltId.SelectedIndex == 1;

        UpdateRootControls();
        RefreshTrophyList(3);
    }

    private unsafe void ApplyTexts()
    {
        // Stores the name and description from the text boxes into the selected node's buffer. The
        // default language goes through SetName and SetDescription, other languages through the
        // localized setters. Line breaks are stored as \n and shown as \r\n.
        if (stopEvaluateText)
            return;

        MarkModified();

        PackBuffer* buffer = (PackBuffer*)GetSelectedTag().Handle.ToPointer();

        int language = currentLanguage;
        if (language == -3)
        {
            NativeMethods.Assert(0, 0);
        }
        else if (language == -1) // default language
        {
            // One 2048-byte native buffer is reused for both strings. It is reset to an empty
            // string before each copy, so an empty text box stores an empty string.
            sbyte* text = (sbyte*)TrophyNative.Alloc(2048);
            *text = 0;

            if (tboxPageTName.Text.Length != 0)
            {
                TrophyNative.CopyString(text, tboxPageTName.Text.Replace("\r\n", "\n"), 2048);
            }

            TrophyNative.SetName(buffer, text);

            // After SetName, the tree label is re-read from the name pointer at BufferNameOffset,
            // so it shows what the buffer now holds. Only the default-language name changes the
            // label.
            sbyte* name = *(sbyte**)((byte*)buffer + BufferNameOffset);
            GetSelectedNode().Text = TrophyNative.ToManagedString(name, (int)TrophyNative.StrLen(name)).Replace("\n", "\r\n");
            *text = 0;

            if (tboxPageTDesc.Text.Length != 0)
            {
                TrophyNative.CopyString(text, tboxPageTDesc.Text.Replace("\r\n", "\n"), 2048);
            }

            TrophyNative.SetDescription(buffer, text);
            TrophyNative.Free(text);
        }
        else
        {
            sbyte* text = (sbyte*)TrophyNative.Alloc(2048);
            *text = 0;

            if (tboxPageTName.Text.Length != 0)
            {
                TrophyNative.CopyString(text, tboxPageTName.Text.Replace("\r\n", "\n"), 2048);
            }
            TrophyNative.SetLocalizedName(buffer, language, text);
            *text = 0;
            if (tboxPageTDesc.Text.Length != 0)
            {
                TrophyNative.CopyString(text, tboxPageTDesc.Text.Replace("\r\n", "\n"), 2048);
            }
            TrophyNative.SetLocalizedDescription(buffer, language, text);
            TrophyNative.Free(text);
        }
        RefreshTrophyList(3);
    }

    private void OnTrophyListSelected()
    {
        // Turns the chosen list row back into a node and a language. The No column holds "Set" for
        // the root, "Group N" for a group, or a flat trophy number; the Language column holds a
        // language name.
        if (stopEvaluateList)
        {
            return;
        }
        // Unless exactly one row is selected, the language becomes -3 and the node is left
        // unchanged.
        if (lviewPageT.SelectedItems.Count != 1)
        {
            currentLanguage = -3;
        }
        else
        {
            ListViewItem item = lviewPageT.SelectedItems[0];
            string number = item.SubItems[0].Text;
            string language = item.SubItems[1].Text;

            if (0 == string.Compare(number, "Set"))
            {
                selectedNodeId = 0x00010000;
            }
            else if (0 == string.Compare(number, 0, "Group ", 0, 6))
            {
                // Example: "Group 02" gives Substring(6) = "02", so the id becomes 0x00020002.
                selectedNodeId = (uint)(Convert.ToInt32(number.Substring(6)) & 0xff) | 0x00020000;
            }
            else
            {
                selectedNodeId = (uint)(Convert.ToInt32(number) & 0xff) | 0x00030000;
            }

            currentLanguage = TrophyNative.GetLanguageIndex(language);

            SelectCurrentNode();
        }

        UpdateTnoCombo();
        UpdateLanguageCombo();
        UpdateLanguageTab();
        UpdateAttributeControls();
        InvalidateIcons();
        UpdateTextControls();
        RefreshDetailView(1);
    }

    private void OnListOptionChanged()
    {
        if (stopWidgetEvaluate)
        {
            return;
        }
        RefreshTrophyList(2);
    }

    // check trophy pack file
    private void CheckTrophyFile(string fileName, bool alwaysShow, bool saveMode, bool ps3, bool ps4)
    {
        // Runs MessageDialog.CheckFile in one of three check modes chosen by the flags, with ps4
        // taking precedence over ps3. It asks for a file when none is given. The result dialog
        // appears when the check returns nonzero or alwaysShow is set.
        uint checkMode;
        if (ps4)
        {
            checkMode = 0x00070102;
        }
        else
        {
            checkMode = ps3 ? 0x00070100u : 0x00070101u;
        }
        if (fileName == null || fileName.Length == 0)
        {
            fileName = TrophyNative.PromptOpenFile("Trophy Pack files (*.trp)|*.trp|all files (*.*)|*.*", null);
            if (fileName == null)
            {
                return;
            }
        }
        MessageDialog dialog = new MessageDialog();
        int result = dialog.CheckFile(fileName, checkMode, 64, 0u);
        if (result != 0 || alwaysShow)
        {
            dialog.ShowDialog();
        }
    }

    // setup children
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(TrophyFileDialog));
        labelDefLang = new Label();
        mitemExit = new ToolStripMenuItem();
        mainMenu = new MenuStrip();
        mitemFile = new ToolStripMenuItem();
        mitemNew = new ToolStripMenuItem();
        sepaFile1 = new ToolStripSeparator();
        mitemOpenTrp = new ToolStripMenuItem();
        mitemSaveTrp = new ToolStripMenuItem();
        mitemSaveAsTrp = new ToolStripMenuItem();
        mitemSaveAsTrpVer10 = new ToolStripMenuItem();
        sepaFile2 = new ToolStripSeparator();
        mitemOpenTrx = new ToolStripMenuItem();
        mitemSaveTrxComb = new ToolStripMenuItem();
        mitemSaveTrxSepa = new ToolStripMenuItem();
        mitemSaveTrxCombVer10 = new ToolStripMenuItem();
        sepaFile3 = new ToolStripSeparator();
        mitemImportConf = new ToolStripMenuItem();
        mitemExportConf = new ToolStripMenuItem();
        mitemImportLang = new ToolStripMenuItem();
        mitemExportLang = new ToolStripMenuItem();
        mitemSepaExit = new ToolStripSeparator();
        mitemEdit = new ToolStripMenuItem();
        mitemReorderTrop = new ToolStripMenuItem();
        mitemCommand = new ToolStripMenuItem();
        mitemCheckTrp = new ToolStripMenuItem();
        mitemCheckTrpPs3 = new ToolStripMenuItem();
        mitemCheckTrpPsp2 = new ToolStripMenuItem();
        mitemCheckTrpPs4 = new ToolStripMenuItem();
        mitemComTrp = new ToolStripMenuItem();
        menuHelp = new ToolStripMenuItem();
        mitemAbout = new ToolStripMenuItem();
        mitemUsrGuide = new ToolStripMenuItem();
        labelRootNumTrops = new Label();
        labelRootTotalPoints = new Label();
        buttonRootAddDelTrop = new Button();
        buttonRootAddDelLang = new Button();
        groupBoxGeneral = new GroupBox();
        tboxRootVersion = new TextBox();
        tboxRootServiceLabel = new TextBox();
        tboxRootCommId = new TextBox();
        checkRootOverwrite = new CheckBox();
        comboRootParental = new ComboBox();
        comboRootOutputFormat = new ComboBox();
        comboRootPolicy = new ComboBox();
        comboRootPlatform = new ComboBox();
        labelRootVersion = new Label();
        labelRootServiceLabel = new Label();
        labelRootOutputFormat = new Label();
        labelRootPolicy = new Label();
        labelRootCommId = new Label();
        labelRootPlatform = new Label();
        panelTop = new Panel();
        panelMain = new Panel();
        panelTabHelp = new Panel();
        tabControlMain = new TabControl();
        tabPageIcon = new TabPage();
        lviewCoFiles = new ListView();
        columnTargetName = new ColumnHeader();
        columnFileType = new ColumnHeader();
        columnOriginalPath = new ColumnHeader();
        columnLength = new ColumnHeader();
        ctxtMenuCoFile = new ContextMenuStrip(components);
        ctxtMitemTropRootBase = new ToolStripMenuItem();
        ctxtMitemTropGroupBase = new ToolStripMenuItem();
        ctxtMitemTropItemBase = new ToolStripMenuItem();
        ctxtSepaCoFile = new ToolStripSeparator();
        ctxtMitemDelete = new ToolStripMenuItem();
        groupBoxPreview = new GroupBox();
        pboxCoPreview = new PictureBox();
        labelIconHint = new Label();
        tabPageViewSfm = new TabPage();
        rtboxSfm = new RichTextBox();
        comboPageSLang = new ComboBox();
        labelPageSLang = new Label();
        checkPageSSfmVer11 = new CheckBox();
        tabPageLangDefault = new TabPage();
        panelPageTropRoot = new Panel();
        pboxPageTIcon = new PictureBox();
        lviewPageT = new ListView();
        columnNo = new ColumnHeader();
        columnLanguage = new ColumnHeader();
        columnIcon = new ColumnHeader();
        columnAttr = new ColumnHeader();
        columnName = new ColumnHeader();
        columnDetails = new ColumnHeader();
        checkPageTAllTrop = new CheckBox();
        checkPageTAllLang = new CheckBox();
        tboxPageTDesc = new TextBox();
        tboxPageTName = new TextBox();
        labelPageTDesc = new Label();
        comboPageTLang = new ComboBox();
        comboPageTTno = new ComboBox();
        gboxAttrib = new GroupBox();
        labelPlatinumLink = new Label();
        labelGrade = new Label();
        checkPageTItemHidden = new CheckBox();
        comboPageTItemPltId = new ComboBox();
        comboPageTItemType = new ComboBox();
        labelParamList = new Label();
        labelPageTName = new Label();
        labelPageTTno = new Label();
        splitterMain = new Splitter();
        tviewMain = new TreeView();
        ctxtMenuTviewMain = new ContextMenuStrip(components);
        ctxtMitemAddTrop = new ToolStripMenuItem();
        ctxtMitemDeleteTrop = new ToolStripMenuItem();
        ctxtSepaTrop = new ToolStripSeparator();
        ctxtMitemReorderTrop = new ToolStripMenuItem();
        ctxtSepaGroup = new ToolStripSeparator();
        ctxtMitemAddGroup = new ToolStripMenuItem();
        ctxtMitemDeleteGroup = new ToolStripMenuItem();
        ctxtMenuLang = new ContextMenuStrip(components);
        panelBody = new Panel();
        mainMenu.SuspendLayout();
        groupBoxGeneral.SuspendLayout();
        panelTop.SuspendLayout();
        panelMain.SuspendLayout();
        tabControlMain.SuspendLayout();
        tabPageIcon.SuspendLayout();
        ctxtMenuCoFile.SuspendLayout();
        groupBoxPreview.SuspendLayout();
        ((ISupportInitialize)pboxCoPreview).BeginInit();
        tabPageViewSfm.SuspendLayout();
        tabPageLangDefault.SuspendLayout();
        panelPageTropRoot.SuspendLayout();
        ((ISupportInitialize)pboxPageTIcon).BeginInit();
        gboxAttrib.SuspendLayout();
        ctxtMenuTviewMain.SuspendLayout();
        panelBody.SuspendLayout();
        SuspendLayout();

        // labelDefLang
        labelDefLang.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        labelDefLang.Location = new Point(136, 160);
        labelDefLang.Name = "label11";
        labelDefLang.Size = new Size(80, 16);
        labelDefLang.TabIndex = 56;
        labelDefLang.Text = "Language:";
        labelDefLang.TextAlign = ContentAlignment.MiddleRight;
        labelDefLang.Visible = false;

        // mitemExit
        mitemExit.MergeIndex = 17;
        mitemExit.Name = "mitemExit";
        mitemExit.ShortcutKeys = Keys.Alt | Keys.F4;
        mitemExit.Size = new Size(344, 22);
        mitemExit.Text = "E&xit";
        mitemExit.Visible = false;
        mitemExit.Click += new EventHandler(MitemExit_Click);

        // menu
        mainMenu.Items.AddRange(new ToolStripItem[] {
            mitemFile,
            mitemEdit,
            mitemCommand,
            menuHelp});
        mainMenu.Location = new Point(0, 0);
        mainMenu.Name = "menuStrip1";
        mainMenu.ShowItemToolTips = true;
        mainMenu.Size = new Size(1052, 26);
        mainMenu.TabIndex = 18;

        // file menu
        mitemFile.DropDownItems.AddRange(new ToolStripItem[] {
            mitemNew,
            sepaFile1,
            mitemOpenTrp,
            mitemSaveTrp,
            mitemSaveAsTrp,
            mitemSaveAsTrpVer10,
            sepaFile2,
            mitemOpenTrx,
            mitemSaveTrxComb,
            mitemSaveTrxSepa,
            mitemSaveTrxCombVer10,
            sepaFile3,
            mitemImportConf,
            mitemExportConf,
            mitemImportLang,
            mitemExportLang,
            mitemSepaExit,
            mitemExit});
        mitemFile.MergeIndex = 0;
        mitemFile.Name = "mitemFile";
        mitemFile.Size = new Size(40, 22);
        mitemFile.Text = "&File";

        mitemNew.MergeIndex = 0;
        mitemNew.Name = "mitemNew";
        mitemNew.ShortcutKeyDisplayString = "";
        mitemNew.ShortcutKeys = Keys.Control | Keys.N;
        mitemNew.Size = new Size(344, 22);
        mitemNew.Text = "&New Trophy Pack File";
        mitemNew.Click += new EventHandler(MitemNew_Click);

        sepaFile1.MergeIndex = 1;
        sepaFile1.Name = "menuItem3";
        sepaFile1.Size = new Size(341, 6);

        mitemOpenTrp.MergeIndex = 2;
        mitemOpenTrp.Name = "mitemOpenTrp";
        mitemOpenTrp.ShortcutKeys = Keys.Control | Keys.O;
        mitemOpenTrp.Size = new Size(344, 22);
        mitemOpenTrp.Text = "&Open Trophy Pack File ...";
        mitemOpenTrp.Click += new EventHandler(MitemOpenTrp_Click);

        mitemSaveTrp.MergeIndex = 3;
        mitemSaveTrp.Name = "mitemSaveTrp";
        mitemSaveTrp.ShortcutKeys = Keys.Control | Keys.S;
        mitemSaveTrp.Size = new Size(344, 22);
        mitemSaveTrp.Text = "&Save Trophy Pack File";
        mitemSaveTrp.Click += new EventHandler(MitemSaveTrp_Click);

        mitemSaveAsTrp.MergeIndex = 4;
        mitemSaveAsTrp.Name = "mitemSaveAsTrp";
        mitemSaveAsTrp.Size = new Size(344, 22);
        mitemSaveAsTrp.Text = "Save Trophy Pack File as ...";
        mitemSaveAsTrp.Click += new EventHandler(MitemSaveAsTrp_Click);

        mitemSaveAsTrpVer10.MergeIndex = 5;
        mitemSaveAsTrpVer10.Name = "mitemSaveAsTrpVer10";
        mitemSaveAsTrpVer10.Size = new Size(344, 22);
        mitemSaveAsTrpVer10.Text = "Save Trophy Pack File as old format ...";
        mitemSaveAsTrpVer10.Visible = false;
        mitemSaveAsTrpVer10.Click += new EventHandler(MitemSaveAsTrpVer10_Click);

        sepaFile2.MergeIndex = 6;
        sepaFile2.Name = "menuItem4";
        sepaFile2.Size = new Size(341, 6);

        mitemOpenTrx.MergeIndex = 7;
        mitemOpenTrx.Name = "mitemOpenTrx";
        mitemOpenTrx.ShortcutKeys = Keys.Control | Keys.Shift | Keys.O;
        mitemOpenTrx.Size = new Size(344, 22);
        mitemOpenTrx.Text = "Open Trophy Description File ...";
        mitemOpenTrx.Click += new EventHandler(MitemOpenTrx_Click);

        mitemSaveTrxComb.MergeIndex = 8;
        mitemSaveTrxComb.Name = "mitemSaveTrxComb";
        mitemSaveTrxComb.ShortcutKeys = Keys.Control | Keys.Shift | Keys.S;
        mitemSaveTrxComb.Size = new Size(344, 22);
        mitemSaveTrxComb.Text = "Save Trophy Description File ...";
        mitemSaveTrxComb.Click += new EventHandler(MitemSaveTrxComb_Click);

        mitemSaveTrxSepa.MergeIndex = 9;
        mitemSaveTrxSepa.Name = "mitemSaveTrxSepa";
        mitemSaveTrxSepa.Size = new Size(344, 22);
        mitemSaveTrxSepa.Text = "Save Trophy Description File (Separated) ...";
        mitemSaveTrxSepa.Visible = false;
        mitemSaveTrxSepa.Click += new EventHandler(MitemSaveTrxSepa_Click);

        mitemSaveTrxCombVer10.MergeIndex = 10;
        mitemSaveTrxCombVer10.Name = "mitemSaveTrxCombVer10";
        mitemSaveTrxCombVer10.Size = new Size(344, 22);
        mitemSaveTrxCombVer10.Text = "Save Trophy Description File as old format ...";
        mitemSaveTrxCombVer10.Visible = false;
        mitemSaveTrxCombVer10.Click += new EventHandler(MitemSaveTrxCombVer10_Click);

        sepaFile3.MergeIndex = 11;
        sepaFile3.Name = "menuItem6";
        sepaFile3.Size = new Size(341, 6);

        mitemImportConf.MergeIndex = 12;
        mitemImportConf.Name = "mitemImportConf";
        mitemImportConf.Size = new Size(344, 22);
        mitemImportConf.Text = "Import Config (Non-Language Information) ...";
        mitemImportConf.Click += new EventHandler(MitemImportConf_Click);

        mitemExportConf.MergeIndex = 13;
        mitemExportConf.Name = "mitemExportConf";
        mitemExportConf.Size = new Size(344, 22);
        mitemExportConf.Text = "Export Config (Non-Language Information) ...";
        mitemExportConf.Click += new EventHandler(MitemExportConf_Click);

        mitemImportLang.MergeIndex = 14;
        mitemImportLang.Name = "mitemImportLang";
        mitemImportLang.Size = new Size(344, 22);
        mitemImportLang.Text = "&Import Language Information ...";
        mitemImportLang.Click += new EventHandler(MitemImportLang_Click);

        mitemExportLang.MergeIndex = 15;
        mitemExportLang.Name = "mitemExportLang";
        mitemExportLang.Size = new Size(344, 22);
        mitemExportLang.Text = "&Export Language Information ...";
        mitemExportLang.Click += new EventHandler(MitemExportLang_Click);

        mitemSepaExit.MergeIndex = 16;
        mitemSepaExit.Name = "mitemSepaExit";
        mitemSepaExit.Size = new Size(341, 6);

        // edit menu
        mitemEdit.DropDownItems.AddRange(new ToolStripItem[] {
            mitemReorderTrop});
        mitemEdit.MergeIndex = 1;
        mitemEdit.Name = "mitemEdit";
        mitemEdit.Size = new Size(42, 22);
        mitemEdit.Text = "&Edit";
        mitemEdit.DropDownOpened += new EventHandler(MitemEdit_DropDownOpened);

        mitemReorderTrop.MergeIndex = 0;
        mitemReorderTrop.Name = "mitemReorderTrop";
        mitemReorderTrop.Size = new Size(191, 22);
        mitemReorderTrop.Text = "Reorder Trophies ...";
        mitemReorderTrop.Click += new EventHandler(MitemReorderTrop_Click);

        // command menu
        mitemCommand.DropDownItems.AddRange(new ToolStripItem[] {
            mitemCheckTrp,
            mitemComTrp});
        mitemCommand.MergeIndex = 2;
        mitemCommand.Name = "mitemCommand";
        mitemCommand.Size = new Size(80, 22);
        mitemCommand.Text = "&Command";

        mitemCheckTrp.DropDownItems.AddRange(new ToolStripItem[] {
            mitemCheckTrpPs3,
            mitemCheckTrpPsp2,
            mitemCheckTrpPs4});
        mitemCheckTrp.MergeIndex = 0;
        mitemCheckTrp.Name = "mitemCheckTrp";
        mitemCheckTrp.Size = new Size(234, 22);
        mitemCheckTrp.Text = "Check Trophy Pack File";

        mitemCheckTrpPs3.MergeIndex = 0;
        mitemCheckTrpPs3.Name = "mitemCheckTrpPs3";
        mitemCheckTrpPs3.Size = new Size(356, 22);
        mitemCheckTrpPs3.Text = "Check the file for PlayStation(R)3 platform ...";
        mitemCheckTrpPs3.Click += new EventHandler(MitemCheckTrp_Click);

        mitemCheckTrpPsp2.MergeIndex = 1;
        mitemCheckTrpPsp2.Name = "mitemCheckTrpPsp2";
        mitemCheckTrpPsp2.Size = new Size(356, 22);
        mitemCheckTrpPsp2.Text = "Check the file for PlayStation(R)Vita platform ...";
        mitemCheckTrpPsp2.Click += new EventHandler(MitemCheckTrp_Click);

        mitemCheckTrpPs4.MergeIndex = 2;
        mitemCheckTrpPs4.Name = "mitemCheckTrpPs4";
        mitemCheckTrpPs4.Size = new Size(356, 22);
        mitemCheckTrpPs4.Text = "Check the file for PlayStation(R)4 platform ...";
        mitemCheckTrpPs4.Click += new EventHandler(MitemCheckTrp_Click);

        mitemComTrp.MergeIndex = 1;
        mitemComTrp.Name = "mitemComTrp";
        mitemComTrp.Size = new Size(234, 22);
        mitemComTrp.Text = "Compare Trophy Pack Files";
        mitemComTrp.Click += new EventHandler(MitemComTrp_Click);

        // help menu
        menuHelp.DropDownItems.AddRange(new ToolStripItem[] {
            mitemAbout,
            mitemUsrGuide});
        menuHelp.MergeIndex = 3;
        menuHelp.Name = "menuHelp";
        menuHelp.Size = new Size(46, 22);
        menuHelp.Text = "&Help";

        mitemAbout.MergeIndex = 0;
        mitemAbout.Name = "mitemAbout";
        mitemAbout.Size = new Size(207, 22);
        mitemAbout.Text = "&Version Information ...";
        mitemAbout.Click += new EventHandler(MitemAbout_Click);

        mitemUsrGuide.Name = "mitemUsrGuide";
        mitemUsrGuide.Size = new Size(207, 22);
        mitemUsrGuide.Text = "User's Guide(&U)...";
        mitemUsrGuide.Click += new EventHandler(MitemUsrGuide_Click);

        // top frame
        labelRootNumTrops.BackColor = Color.Blue;
        labelRootNumTrops.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
        labelRootNumTrops.ForeColor = Color.White;
        labelRootNumTrops.Location = new Point(8, 8);
        labelRootNumTrops.Name = "labelRootNumTrops";
        labelRootNumTrops.Size = new Size(108, 24);
        labelRootNumTrops.TabIndex = 47;
        labelRootNumTrops.Text = "999 Trophies";
        labelRootNumTrops.TextAlign = ContentAlignment.MiddleCenter;

        labelRootTotalPoints.BackColor = Color.DarkGreen;
        labelRootTotalPoints.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
        labelRootTotalPoints.ForeColor = Color.White;
        labelRootTotalPoints.Location = new Point(124, 8);
        labelRootTotalPoints.Name = "labelRootTotalPoints";
        labelRootTotalPoints.Size = new Size(108, 24);
        labelRootTotalPoints.TabIndex = 51;
        labelRootTotalPoints.Text = "9999 Points";
        labelRootTotalPoints.TextAlign = ContentAlignment.MiddleCenter;

        buttonRootAddDelTrop.FlatStyle = FlatStyle.System;
        buttonRootAddDelTrop.Location = new Point(8, 44);
        buttonRootAddDelTrop.Name = "buttonRootAddDelTrop";
        buttonRootAddDelTrop.Size = new Size(176, 24);
        buttonRootAddDelTrop.TabIndex = 40;
        buttonRootAddDelTrop.Text = "Add/Delete Trophies(&A)...";
        buttonRootAddDelTrop.Click += new EventHandler(ButtonRootAddDelTrop_Click);

        buttonRootAddDelLang.FlatStyle = FlatStyle.System;
        buttonRootAddDelLang.Location = new Point(8, 76);
        buttonRootAddDelLang.Name = "buttonRootAddDelLang";
        buttonRootAddDelLang.Size = new Size(176, 24);
        buttonRootAddDelLang.TabIndex = 42;
        buttonRootAddDelLang.Text = "Add/Delete Languages(&L)...";
        buttonRootAddDelLang.Click += new EventHandler(ButtonRootAddDelLang_Click);

        // general setting
        groupBoxGeneral.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        groupBoxGeneral.Controls.Add(tboxRootVersion);
        groupBoxGeneral.Controls.Add(tboxRootServiceLabel);
        groupBoxGeneral.Controls.Add(tboxRootCommId);
        groupBoxGeneral.Controls.Add(checkRootOverwrite);
        groupBoxGeneral.Controls.Add(comboRootParental);
        groupBoxGeneral.Controls.Add(comboRootOutputFormat);
        groupBoxGeneral.Controls.Add(comboRootPolicy);
        groupBoxGeneral.Controls.Add(comboRootPlatform);
        groupBoxGeneral.Controls.Add(labelRootVersion);
        groupBoxGeneral.Controls.Add(labelRootServiceLabel);
        groupBoxGeneral.Controls.Add(labelRootOutputFormat);
        groupBoxGeneral.Controls.Add(labelRootPolicy);
        groupBoxGeneral.Controls.Add(labelRootCommId);
        groupBoxGeneral.Controls.Add(labelRootPlatform);
        groupBoxGeneral.FlatStyle = FlatStyle.System;
        groupBoxGeneral.Location = new Point(237, 3);
        groupBoxGeneral.Name = "groupBox2";
        groupBoxGeneral.Size = new Size(812, 104);
        groupBoxGeneral.TabIndex = 10;
        groupBoxGeneral.TabStop = false;
        groupBoxGeneral.Text = "General Setting";

        tboxRootVersion.CharacterCasing = CharacterCasing.Upper;
        tboxRootVersion.ImeMode = ImeMode.Disable;
        tboxRootVersion.Location = new Point(760, 44);
        tboxRootVersion.MaxLength = 5;
        tboxRootVersion.Name = "tboxRootVersion";
        tboxRootVersion.Size = new Size(44, 23);
        tboxRootVersion.TabIndex = 11;
        tboxRootVersion.TextChanged += new EventHandler(TboxRootVersion_TextChanged);

        tboxRootServiceLabel.CharacterCasing = CharacterCasing.Upper;
        tboxRootServiceLabel.ImeMode = ImeMode.Disable;
        tboxRootServiceLabel.Location = new Point(492, 44);
        tboxRootServiceLabel.MaxLength = 15;
        tboxRootServiceLabel.Name = "tboxRootServiceLabel";
        tboxRootServiceLabel.Size = new Size(120, 23);
        tboxRootServiceLabel.TabIndex = 7;
        tboxRootServiceLabel.TextChanged += new EventHandler(TboxRootServiceLabel_TextChanged);

        tboxRootCommId.CharacterCasing = CharacterCasing.Upper;
        tboxRootCommId.ImeMode = ImeMode.Disable;
        tboxRootCommId.Location = new Point(492, 16);
        tboxRootCommId.MaxLength = 12;
        tboxRootCommId.Name = "tboxRootCommId";
        tboxRootCommId.Size = new Size(120, 23);
        tboxRootCommId.TabIndex = 5;
        tboxRootCommId.TextChanged += new EventHandler(TboxRootCommId_TextChanged);

        checkRootOverwrite.FlatStyle = FlatStyle.System;
        checkRootOverwrite.Location = new Point(624, 76);
        checkRootOverwrite.Name = "checkRootOverwrite";
        checkRootOverwrite.Size = new Size(124, 20);
        checkRootOverwrite.TabIndex = 12;
        checkRootOverwrite.Text = "For Development";
        checkRootOverwrite.CheckedChanged += new EventHandler(CheckRootOverwrite_CheckedChanged);

        comboRootParental.DropDownStyle = ComboBoxStyle.DropDownList;
        comboRootParental.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11"});
        comboRootParental.Location = new Point(772, 72);
        comboRootParental.Name = "comboRootParental";
        comboRootParental.Size = new Size(32, 24);
        comboRootParental.TabIndex = 13;
        comboRootParental.Visible = false;
        comboRootParental.SelectedIndexChanged += new EventHandler(ComboRootParental_SelectedIndexChanged);

        comboRootOutputFormat.DropDownStyle = ComboBoxStyle.DropDownList;
        comboRootOutputFormat.Location = new Point(152, 44);
        comboRootOutputFormat.Name = "comboRootOutputFormat";
        comboRootOutputFormat.Size = new Size(208, 24);
        comboRootOutputFormat.TabIndex = 3;
        comboRootOutputFormat.SelectedIndexChanged += new EventHandler(ComboRootOutputFormat_SelectedIndexChanged);

        comboRootPolicy.DropDownStyle = ComboBoxStyle.DropDownList;
        comboRootPolicy.Location = new Point(700, 16);
        comboRootPolicy.Name = "comboRootPolicy";
        comboRootPolicy.Size = new Size(104, 24);
        comboRootPolicy.TabIndex = 9;
        comboRootPolicy.SelectedIndexChanged += new EventHandler(ComboRootPolicy_SelectedIndexChanged);

        comboRootPlatform.DropDownStyle = ComboBoxStyle.DropDownList;
        comboRootPlatform.Location = new Point(152, 16);
        comboRootPlatform.Name = "comboRootPlatform";
        comboRootPlatform.Size = new Size(208, 24);
        comboRootPlatform.TabIndex = 1;
        comboRootPlatform.SelectedIndexChanged += new EventHandler(ComboRootPlatform_SelectedIndexChanged);

        labelRootVersion.Location = new Point(616, 44);
        labelRootVersion.Name = "label20";
        labelRootVersion.Size = new Size(144, 24);
        labelRootVersion.TabIndex = 10;
        labelRootVersion.Text = "Trophy Set Version(&V):";
        labelRootVersion.TextAlign = ContentAlignment.MiddleRight;

        labelRootServiceLabel.Location = new Point(364, 44);
        labelRootServiceLabel.Name = "label3";
        labelRootServiceLabel.Size = new Size(128, 24);
        labelRootServiceLabel.TabIndex = 6;
        labelRootServiceLabel.Text = "NP Service Label(&S):";
        labelRootServiceLabel.TextAlign = ContentAlignment.MiddleRight;

        labelRootOutputFormat.Location = new Point(8, 44);
        labelRootOutputFormat.Name = "label7";
        labelRootOutputFormat.Size = new Size(144, 23);
        labelRootOutputFormat.TabIndex = 2;
        labelRootOutputFormat.Text = "Output Format(&O):";
        labelRootOutputFormat.TextAlign = ContentAlignment.MiddleRight;

        labelRootPolicy.Location = new Point(632, 16);
        labelRootPolicy.Name = "label1";
        labelRootPolicy.Size = new Size(68, 24);
        labelRootPolicy.TabIndex = 8;
        labelRootPolicy.Text = "Policy(&Y):";
        labelRootPolicy.TextAlign = ContentAlignment.MiddleRight;

        labelRootCommId.Location = new Point(364, 16);
        labelRootCommId.Name = "label10";
        labelRootCommId.Size = new Size(128, 24);
        labelRootCommId.TabIndex = 4;
        labelRootCommId.Text = "NP Comm ID(&I):";
        labelRootCommId.TextAlign = ContentAlignment.MiddleRight;

        labelRootPlatform.Location = new Point(8, 16);
        labelRootPlatform.Name = "label2";
        labelRootPlatform.Size = new Size(144, 24);
        labelRootPlatform.TabIndex = 0;
        labelRootPlatform.Text = "Supported Platform(&P):";
        labelRootPlatform.TextAlign = ContentAlignment.MiddleRight;

        panelTop.Controls.Add(labelRootNumTrops);
        panelTop.Controls.Add(buttonRootAddDelLang);
        panelTop.Controls.Add(buttonRootAddDelTrop);
        panelTop.Controls.Add(groupBoxGeneral);
        panelTop.Controls.Add(labelRootTotalPoints);
        panelTop.Dock = DockStyle.Top;
        panelTop.Location = new Point(0, 26);
        panelTop.Name = "panelTop";
        panelTop.Size = new Size(1052, 112);
        panelTop.TabIndex = 10;

        // main
        panelMain.Controls.Add(panelTabHelp);
        panelMain.Controls.Add(tabControlMain);
        panelMain.Dock = DockStyle.Fill;
        panelMain.Location = new Point(175, 0);
        panelMain.Name = "panel2";
        panelMain.Size = new Size(877, 432);
        panelMain.TabIndex = 15;

        // help button
        panelTabHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        panelTabHelp.Location = new Point(856, 1);
        panelTabHelp.Name = "panelTabHelp";
        panelTabHelp.Size = new Size(19, 19);
        panelTabHelp.TabIndex = 4;

        // tab
        tabControlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        tabControlMain.Controls.Add(tabPageIcon);
        tabControlMain.Controls.Add(tabPageViewSfm);
        tabControlMain.Controls.Add(tabPageLangDefault);
        tabControlMain.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        tabControlMain.ItemSize = new Size(110, 24);
        tabControlMain.Location = new Point(0, 20);
        tabControlMain.Name = "tabControlMain";
        tabControlMain.Padding = new Point(12, 4);
        tabControlMain.SelectedIndex = 0;
        tabControlMain.Size = new Size(877, 402);
        tabControlMain.TabIndex = 12;
        tabControlMain.SelectedIndexChanged += new EventHandler(TabControlMain_SelectedIndexChanged);

        // icon page
        tabPageIcon.AllowDrop = true;
        tabPageIcon.BackColor = SystemColors.Control;
        tabPageIcon.Controls.Add(lviewCoFiles);
        tabPageIcon.Controls.Add(groupBoxPreview);
        tabPageIcon.Controls.Add(labelIconHint);
        tabPageIcon.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        tabPageIcon.Location = new Point(4, 28);
        tabPageIcon.Name = "tabPageIcon";
        tabPageIcon.Size = new Size(869, 370);
        tabPageIcon.TabIndex = 3;
        tabPageIcon.Text = "Trophy Icons";
        tabPageIcon.DragDrop += new DragEventHandler(TabPageIcon_DragDrop);
        tabPageIcon.DragEnter += new DragEventHandler(TabPageIcon_DragEnter);

        lviewCoFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        lviewCoFiles.Columns.AddRange(new ColumnHeader[] {
            columnTargetName,
            columnFileType,
            columnOriginalPath,
            columnLength});
        lviewCoFiles.ContextMenuStrip = ctxtMenuCoFile;
        lviewCoFiles.FullRowSelect = true;
        lviewCoFiles.HideSelection = false;
        lviewCoFiles.Location = new Point(3, 131);
        lviewCoFiles.Name = "lviewCoFiles";
        lviewCoFiles.Size = new Size(863, 236);
        lviewCoFiles.Sorting = SortOrder.Ascending;
        lviewCoFiles.TabIndex = 2;
        lviewCoFiles.UseCompatibleStateImageBehavior = false;
        lviewCoFiles.View = View.Details;
        lviewCoFiles.SelectedIndexChanged += new EventHandler(LviewCoFiles_SelectedIndexChanged);

        columnTargetName.Text = "Target File Name";
        columnTargetName.Width = 120;

        columnFileType.Text = "File Type";
        columnFileType.Width = 120;

        columnOriginalPath.Text = "Original File Path";
        columnOriginalPath.Width = 350;

        columnLength.Text = "Length";
        columnLength.Width = 62;

        // icon file context menu
        ctxtMenuCoFile.Items.AddRange(new ToolStripItem[] {
            ctxtMitemTropRootBase,
            ctxtMitemTropGroupBase,
            ctxtMitemTropItemBase,
            ctxtSepaCoFile,
            ctxtMitemDelete});
        ctxtMenuCoFile.Name = "ctxtMenuCoFile";
        ctxtMenuCoFile.Size = new Size(243, 98);
        ctxtMenuCoFile.Opened += new EventHandler(CtxtMenuCoFile_Opened);

        ctxtMitemTropRootBase.MergeIndex = 0;
        ctxtMitemTropRootBase.Name = "ctxtMitemTropRootBase";
        ctxtMitemTropRootBase.Size = new Size(242, 22);
        ctxtMitemTropRootBase.Text = "Trophy Set still-image Icon (ICON0_xx)";

        ctxtMitemTropGroupBase.MergeIndex = 1;
        ctxtMitemTropGroupBase.Name = "ctxtMitemTropGroupBase";
        ctxtMitemTropGroupBase.Size = new Size(242, 22);
        ctxtMitemTropGroupBase.Text = "Trophy Group still-image Icon (GRxxx_yy)";

        ctxtMitemTropItemBase.MergeIndex = 2;
        ctxtMitemTropItemBase.Name = "ctxtMitemTropItemBase";
        ctxtMitemTropItemBase.Size = new Size(242, 22);
        ctxtMitemTropItemBase.Text = "Trophy still-image Icon (TROPxxx)";

        ctxtSepaCoFile.MergeIndex = 3;
        ctxtSepaCoFile.Name = "menuItem2";
        ctxtSepaCoFile.Size = new Size(239, 6);

        ctxtMitemDelete.MergeIndex = 4;
        ctxtMitemDelete.Name = "ctxtMitemDelete";
        ctxtMitemDelete.Size = new Size(242, 22);
        ctxtMitemDelete.Text = "Delete...";
        ctxtMitemDelete.Click += new EventHandler(CtxtMitemDelete_Click);

        // icon preview
        groupBoxPreview.Controls.Add(pboxCoPreview);
        groupBoxPreview.FlatStyle = FlatStyle.System;
        groupBoxPreview.Location = new Point(424, 8);
        groupBoxPreview.Name = "groupBox1";
        groupBoxPreview.Size = new Size(176, 120);
        groupBoxPreview.TabIndex = 3;
        groupBoxPreview.TabStop = false;
        groupBoxPreview.Text = "Icon Preview";

        pboxCoPreview.Location = new Point(8, 24);
        pboxCoPreview.Name = "pboxCoPreview";
        pboxCoPreview.Size = new Size(160, 88);
        pboxCoPreview.TabIndex = 0;
        pboxCoPreview.TabStop = false;
        pboxCoPreview.Paint += new PaintEventHandler(PboxCoPreview_Paint);

        labelIconHint.Location = new Point(16, 20);
        labelIconHint.Name = "label5";
        labelIconHint.Size = new Size(396, 56);
        labelIconHint.TabIndex = 1;
        labelIconHint.Text = "Drag and drop Trophy Set still-image Icon files, Trophy Group still-image Icon files, and Trophy still-image Icon files here and specify the File Type of each file by right click.";

        // SFM page
        tabPageViewSfm.BackColor = SystemColors.Control;
        tabPageViewSfm.Controls.Add(rtboxSfm);
        tabPageViewSfm.Controls.Add(comboPageSLang);
        tabPageViewSfm.Controls.Add(labelPageSLang);
        tabPageViewSfm.Controls.Add(checkPageSSfmVer11);
        tabPageViewSfm.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        tabPageViewSfm.Location = new Point(4, 28);
        tabPageViewSfm.Name = "tabPageViewSfm";
        tabPageViewSfm.Size = new Size(869, 370);
        tabPageViewSfm.TabIndex = 2;
        tabPageViewSfm.Text = "View SFM (debug)";

        rtboxSfm.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        rtboxSfm.DetectUrls = false;
        rtboxSfm.Location = new Point(3, 38);
        rtboxSfm.Name = "rtboxSfm";
        rtboxSfm.ReadOnly = true;
        rtboxSfm.Size = new Size(863, 329);
        rtboxSfm.TabIndex = 20;
        rtboxSfm.Text = "";

        comboPageSLang.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        comboPageSLang.DropDownHeight = 130;
        comboPageSLang.DropDownStyle = ComboBoxStyle.DropDownList;
        comboPageSLang.IntegralHeight = false;
        comboPageSLang.Location = new Point(780, 8);
        comboPageSLang.Name = "comboPageSLang";
        comboPageSLang.Size = new Size(88, 24);
        comboPageSLang.TabIndex = 10;
        comboPageSLang.SelectedIndexChanged += new EventHandler(ComboPageSLang_SelectedIndexChanged);

        labelPageSLang.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        labelPageSLang.Location = new Point(700, 8);
        labelPageSLang.Name = "label23";
        labelPageSLang.Size = new Size(63, 16);
        labelPageSLang.TabIndex = 9;
        labelPageSLang.Text = "Language";
        labelPageSLang.TextAlign = ContentAlignment.MiddleCenter;

        checkPageSSfmVer11.FlatStyle = FlatStyle.System;
        checkPageSSfmVer11.Location = new Point(296, 8);
        checkPageSSfmVer11.Name = "checkPageSSfmVer11";
        checkPageSSfmVer11.Size = new Size(124, 24);
        checkPageSSfmVer11.TabIndex = 5;
        checkPageSSfmVer11.Text = "SFM Version 1.1";
        checkPageSSfmVer11.CheckedChanged += new EventHandler(CheckPageSSfmVer11_CheckedChanged);

        // default language page
        tabPageLangDefault.Controls.Add(panelPageTropRoot);
        tabPageLangDefault.Location = new Point(4, 28);
        tabPageLangDefault.Name = "tabPageLangDefault";
        tabPageLangDefault.Size = new Size(869, 370);
        tabPageLangDefault.TabIndex = 0;
        tabPageLangDefault.Text = "Default Language";

        panelPageTropRoot.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        panelPageTropRoot.Controls.Add(pboxPageTIcon);
        panelPageTropRoot.Controls.Add(lviewPageT);
        panelPageTropRoot.Controls.Add(checkPageTAllTrop);
        panelPageTropRoot.Controls.Add(checkPageTAllLang);
        panelPageTropRoot.Controls.Add(tboxPageTDesc);
        panelPageTropRoot.Controls.Add(tboxPageTName);
        panelPageTropRoot.Controls.Add(labelPageTDesc);
        panelPageTropRoot.Controls.Add(comboPageTLang);
        panelPageTropRoot.Controls.Add(comboPageTTno);
        panelPageTropRoot.Controls.Add(gboxAttrib);
        panelPageTropRoot.Controls.Add(labelDefLang);
        panelPageTropRoot.Controls.Add(labelParamList);
        panelPageTropRoot.Controls.Add(labelPageTName);
        panelPageTropRoot.Controls.Add(labelPageTTno);
        panelPageTropRoot.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        panelPageTropRoot.Location = new Point(0, 0);
        panelPageTropRoot.Name = "panelPageTropRoot";
        panelPageTropRoot.Size = new Size(872, 370);
        panelPageTropRoot.TabIndex = 62;

        pboxPageTIcon.Location = new Point(208, 124);
        pboxPageTIcon.Name = "pboxPageTIcon";
        pboxPageTIcon.Size = new Size(40, 22);
        pboxPageTIcon.TabIndex = 60;
        pboxPageTIcon.TabStop = false;
        pboxPageTIcon.Visible = false;
        pboxPageTIcon.Paint += new PaintEventHandler(PboxPageTIcon_Paint);

        lviewPageT.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        lviewPageT.Columns.AddRange(new ColumnHeader[] {
            columnNo,
            columnLanguage,
            columnIcon,
            columnAttr,
            columnName,
            columnDetails});
        lviewPageT.FullRowSelect = true;
        lviewPageT.HideSelection = false;
        lviewPageT.Location = new Point(4, 184);
        lviewPageT.MultiSelect = false;
        lviewPageT.Name = "lviewPageT";
        lviewPageT.Size = new Size(865, 186);
        lviewPageT.TabIndex = 40;
        lviewPageT.UseCompatibleStateImageBehavior = false;
        lviewPageT.View = View.Details;
        lviewPageT.SelectedIndexChanged += new EventHandler(LviewPageT_SelectedIndexChanged);

        columnNo.Text = "No";
        columnNo.Width = 70;

        columnLanguage.Text = "Language";
        columnLanguage.Width = 70;

        columnIcon.Text = "Icon";
        columnIcon.Width = 40;

        columnAttr.Text = "Attr";
        columnAttr.Width = 40;

        columnName.Text = "Name";
        columnName.Width = 140;

        columnDetails.Text = "Details";
        columnDetails.Width = 200;

        checkPageTAllTrop.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        checkPageTAllTrop.FlatStyle = FlatStyle.System;
        checkPageTAllTrop.Location = new Point(256, 445);
        checkPageTAllTrop.Name = "checkPageTAllTrop";
        checkPageTAllTrop.Size = new Size(120, 16);
        checkPageTAllTrop.TabIndex = 45;
        checkPageTAllTrop.Text = "List all trophies";
        checkPageTAllTrop.Visible = false;
        checkPageTAllTrop.CheckedChanged += new EventHandler(CheckPageTAllTrop_CheckedChanged);

        checkPageTAllLang.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        checkPageTAllLang.FlatStyle = FlatStyle.System;
        checkPageTAllLang.Location = new Point(256, 421);
        checkPageTAllLang.Name = "checkPageTAllLang";
        checkPageTAllLang.Size = new Size(144, 16);
        checkPageTAllLang.TabIndex = 46;
        checkPageTAllLang.Text = "List all languages";
        checkPageTAllLang.Visible = false;
        checkPageTAllLang.CheckedChanged += new EventHandler(CheckPageTAllLang_CheckedChanged);

        tboxPageTDesc.AcceptsReturn = true;
        tboxPageTDesc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        tboxPageTDesc.Location = new Point(276, 64);
        tboxPageTDesc.MaxLength = 1023;
        tboxPageTDesc.Multiline = true;
        tboxPageTDesc.Name = "tboxPageTDesc";
        tboxPageTDesc.ScrollBars = ScrollBars.Vertical;
        tboxPageTDesc.Size = new Size(585, 112);
        tboxPageTDesc.TabIndex = 30;
        tboxPageTDesc.TextChanged += new EventHandler(TboxPageTDesc_TextChanged);
        tboxPageTDesc.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);

        tboxPageTName.AcceptsReturn = true;
        tboxPageTName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        tboxPageTName.Location = new Point(276, 16);
        tboxPageTName.MaxLength = 127;
        tboxPageTName.Multiline = true;
        tboxPageTName.Name = "tboxPageTName";
        tboxPageTName.Size = new Size(585, 40);
        tboxPageTName.TabIndex = 25;
        tboxPageTName.TextChanged += new EventHandler(TboxPageTName_TextChanged);
        tboxPageTName.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);

        labelPageTDesc.Location = new Point(196, 64);
        labelPageTDesc.Name = "label12";
        labelPageTDesc.Size = new Size(76, 24);
        labelPageTDesc.TabIndex = 29;
        labelPageTDesc.Text = "Details(&D):";
        labelPageTDesc.TextAlign = ContentAlignment.MiddleRight;

        comboPageTLang.DropDownStyle = ComboBoxStyle.DropDownList;
        comboPageTLang.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
        comboPageTLang.Location = new Point(224, 156);
        comboPageTLang.Name = "comboPageTLang";
        comboPageTLang.Size = new Size(44, 24);
        comboPageTLang.TabIndex = 15;
        comboPageTLang.Visible = false;
        comboPageTLang.SelectedIndexChanged += new EventHandler(ComboPageTLang_SelectedIndexChanged);

        comboPageTTno.DropDownStyle = ComboBoxStyle.DropDownList;
        comboPageTTno.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        comboPageTTno.Location = new Point(88, 16);
        comboPageTTno.Name = "comboPageTTno";
        comboPageTTno.Size = new Size(88, 24);
        comboPageTTno.TabIndex = 10;
        comboPageTTno.SelectedIndexChanged += new EventHandler(ComboPageTTno_SelectedIndexChanged);

        // attribute group
        gboxAttrib.Controls.Add(labelPlatinumLink);
        gboxAttrib.Controls.Add(labelGrade);
        gboxAttrib.Controls.Add(checkPageTItemHidden);
        gboxAttrib.Controls.Add(comboPageTItemPltId);
        gboxAttrib.Controls.Add(comboPageTItemType);
        gboxAttrib.FlatStyle = FlatStyle.System;
        gboxAttrib.Location = new Point(8, 52);
        gboxAttrib.Name = "gboxAttrib";
        gboxAttrib.Size = new Size(192, 104);
        gboxAttrib.TabIndex = 20;
        gboxAttrib.TabStop = false;
        gboxAttrib.Text = "Trophy Attribute:";

        labelPlatinumLink.Location = new Point(4, 72);
        labelPlatinumLink.Name = "label6";
        labelPlatinumLink.Size = new Size(108, 24);
        labelPlatinumLink.TabIndex = 49;
        labelPlatinumLink.Text = "Platinum Link:";
        labelPlatinumLink.TextAlign = ContentAlignment.MiddleRight;

        labelGrade.Location = new Point(8, 44);
        labelGrade.Name = "label4";
        labelGrade.Size = new Size(104, 24);
        labelGrade.TabIndex = 44;
        labelGrade.Text = "Grade(&G):";
        labelGrade.TextAlign = ContentAlignment.MiddleRight;

        checkPageTItemHidden.FlatStyle = FlatStyle.System;
        checkPageTItemHidden.Location = new Point(96, 20);
        checkPageTItemHidden.Name = "checkPageTItemHidden";
        checkPageTItemHidden.Size = new Size(84, 20);
        checkPageTItemHidden.TabIndex = 24;
        checkPageTItemHidden.Text = "Hidden(&H)";
        checkPageTItemHidden.CheckedChanged += new EventHandler(CheckPageTItemHidden_CheckedChanged);

        comboPageTItemPltId.DropDownStyle = ComboBoxStyle.DropDownList;
        comboPageTItemPltId.Enabled = false;
        comboPageTItemPltId.Items.AddRange(new object[] {
            "Unlinked",
            "Linked"});
        comboPageTItemPltId.Location = new Point(112, 72);
        comboPageTItemPltId.Name = "comboPageTItemPltId";
        comboPageTItemPltId.Size = new Size(72, 24);
        comboPageTItemPltId.TabIndex = 50;
        comboPageTItemPltId.SelectedIndexChanged += new EventHandler(ComboPageTItemPltId_SelectedIndexChanged);

        comboPageTItemType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboPageTItemType.Items.AddRange(new object[] {
            "Gold",
            "Silver",
            "Bronze",
            "Platinum"});
        comboPageTItemType.Location = new Point(112, 44);
        comboPageTItemType.Name = "comboPageTItemType";
        comboPageTItemType.Size = new Size(72, 24);
        comboPageTItemType.TabIndex = 45;
        comboPageTItemType.SelectedIndexChanged += new EventHandler(ComboPageTItemType_SelectedIndexChanged);

        labelParamList.Location = new Point(16, 164);
        labelParamList.Name = "label24";
        labelParamList.Size = new Size(108, 16);
        labelParamList.TabIndex = 57;
        labelParamList.Text = "Parameter list:";
        labelParamList.TextAlign = ContentAlignment.MiddleLeft;

        labelPageTName.Location = new Point(176, 16);
        labelPageTName.Name = "label13";
        labelPageTName.Size = new Size(96, 24);
        labelPageTName.TabIndex = 24;
        labelPageTName.Text = "Name(&N):";
        labelPageTName.TextAlign = ContentAlignment.MiddleRight;

        labelPageTTno.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
        labelPageTTno.Location = new Point(12, 16);
        labelPageTTno.Name = "label8";
        labelPageTTno.Size = new Size(72, 24);
        labelPageTTno.TabIndex = 9;
        labelPageTTno.Text = "Trophy(&T)";
        labelPageTTno.TextAlign = ContentAlignment.MiddleCenter;

        // splitter
        splitterMain.Location = new Point(172, 0);
        splitterMain.Name = "splitter2";
        splitterMain.Size = new Size(3, 432);
        splitterMain.TabIndex = 12;
        splitterMain.TabStop = false;

        // tree view
        tviewMain.Dock = DockStyle.Left;
        tviewMain.HideSelection = false;
        tviewMain.Location = new Point(0, 0);
        tviewMain.Name = "tviewMain";
        tviewMain.Size = new Size(172, 432);
        tviewMain.TabIndex = 11;
        tviewMain.MouseUp += new MouseEventHandler(TviewMain_MouseUp);
        tviewMain.Enter += new EventHandler(TviewMain_Enter);
        tviewMain.AfterSelect += new TreeViewEventHandler(TviewMain_AfterSelect);

        // tree view context menu
        ctxtMenuTviewMain.Items.AddRange(new ToolStripItem[] {
            ctxtMitemAddTrop,
            ctxtMitemDeleteTrop,
            ctxtSepaTrop,
            ctxtMitemReorderTrop,
            ctxtSepaGroup,
            ctxtMitemAddGroup,
            ctxtMitemDeleteGroup});
        ctxtMenuTviewMain.Name = "ctxtMenuTviewMain";
        ctxtMenuTviewMain.Size = new Size(245, 126);
        ctxtMenuTviewMain.Opened += new EventHandler(CtxtMenuTviewMain_Opened);

        ctxtMitemAddTrop.MergeIndex = 0;
        ctxtMitemAddTrop.Name = "ctxtMitemAddTrop";
        ctxtMitemAddTrop.Size = new Size(244, 22);
        ctxtMitemAddTrop.Text = "Add Trophy";
        ctxtMitemAddTrop.Click += new EventHandler(CtxtMitemAddTrop_Click);

        ctxtMitemDeleteTrop.MergeIndex = 1;
        ctxtMitemDeleteTrop.Name = "ctxtMitemDeleteTrop";
        ctxtMitemDeleteTrop.Size = new Size(244, 22);
        ctxtMitemDeleteTrop.Text = "Delete Trophy";
        ctxtMitemDeleteTrop.Click += new EventHandler(CtxtMitemDeleteTrop_Click);

        ctxtSepaTrop.MergeIndex = 2;
        ctxtSepaTrop.Name = "menuItem8";
        ctxtSepaTrop.Size = new Size(241, 6);

        ctxtMitemReorderTrop.MergeIndex = 3;
        ctxtMitemReorderTrop.Name = "ctxtMitemReorderTrop";
        ctxtMitemReorderTrop.Size = new Size(244, 22);
        ctxtMitemReorderTrop.Text = "Reorder/Regroup Trophies ...";
        ctxtMitemReorderTrop.Click += new EventHandler(CtxtMitemReorderTrop_Click);

        ctxtSepaGroup.MergeIndex = 4;
        ctxtSepaGroup.Name = "menuItem7";
        ctxtSepaGroup.Size = new Size(241, 6);

        ctxtMitemAddGroup.MergeIndex = 5;
        ctxtMitemAddGroup.Name = "ctxtMitemAddGroup";
        ctxtMitemAddGroup.Size = new Size(244, 22);
        ctxtMitemAddGroup.Text = "Add Group";
        ctxtMitemAddGroup.Click += new EventHandler(CtxtMitemAddGroup_Click);

        ctxtMitemDeleteGroup.MergeIndex = 6;
        ctxtMitemDeleteGroup.Name = "ctxtMitemDeleteGroup";
        ctxtMitemDeleteGroup.Size = new Size(244, 22);
        ctxtMitemDeleteGroup.Text = "Delete Group";
        ctxtMitemDeleteGroup.Click += new EventHandler(CtxtMitemDeleteGroup_Click);

        // language context menu
        ctxtMenuLang.Name = "ctxtMenuLang";
        ctxtMenuLang.Size = new Size(61, 4);
        ctxtMenuLang.Opened += new EventHandler(CtxtMenuLang_Opened);

        // body
        panelBody.Controls.Add(panelMain);
        panelBody.Controls.Add(splitterMain);
        panelBody.Controls.Add(tviewMain);
        panelBody.Dock = DockStyle.Fill;
        panelBody.Location = new Point(0, 138);
        panelBody.Name = "panel1";
        panelBody.Size = new Size(1052, 432);
        panelBody.TabIndex = 17;

        // main window
        AutoScaleDimensions = new SizeF(7f, 16f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(1052, 570);
        Controls.Add(panelBody);
        Controls.Add(panelTop);
        Controls.Add(mainMenu);
        Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        Icon = (Icon)resources.GetObject("$this.Icon");
        Location = new Point(172, 0);
        MainMenuStrip = mainMenu;
        Margin = new Padding(3, 4, 3, 4);
        MinimumSize = new Size(800, 580);
        Name = "TrophyFileDialog";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Trophy Pack File Utility";
        Closing += new CancelEventHandler(TrophyFileDialog_Closing);

        mainMenu.ResumeLayout(false);
        mainMenu.PerformLayout();
        groupBoxGeneral.ResumeLayout(false);
        groupBoxGeneral.PerformLayout();
        panelTop.ResumeLayout(false);
        panelMain.ResumeLayout(false);
        tabControlMain.ResumeLayout(false);
        tabPageIcon.ResumeLayout(false);
        ctxtMenuCoFile.ResumeLayout(false);
        groupBoxPreview.ResumeLayout(false);
        ((ISupportInitialize)pboxCoPreview).EndInit();
        tabPageViewSfm.ResumeLayout(false);
        tabPageLangDefault.ResumeLayout(false);
        panelPageTropRoot.ResumeLayout(false);
        panelPageTropRoot.PerformLayout();
        ((ISupportInitialize)pboxPageTIcon).EndInit();
        gboxAttrib.ResumeLayout(false);
        ctxtMenuTviewMain.ResumeLayout(false);
        panelBody.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    // menu
    private void MitemNew_Click(object sender, EventArgs e)
    {
        // Discards the pack only after confirmation. The file name is cleared before MarkSaved so
        // that the title drops it.
        if (ConfirmDiscard() == false)
            return;

        ResetData();
        UpdateAll();
        currentFile = null;
        MarkSaved();
    }

    private void MitemOpenTrp_Click(object sender, EventArgs e)
    {
        OpenTrophyPack(null);
    }

    private void MitemSaveTrp_Click(object sender, EventArgs e)
    {
        // Save passes currentFile while the Save As items pass null. The items use 0x0101, except
        // the one labelled as the old format, which uses 0x0100.
        SaveTrophyPack(currentFile, 0x0101, true);
    }

    private void MitemSaveAsTrp_Click(object sender, EventArgs e)
    {
        SaveTrophyPack(null, 0x0101, true);
    }

    private void MitemSaveAsTrpVer10_Click(object sender, EventArgs e)
    {
        SaveTrophyPack(null, 0x0100, false);
    }

    private void MitemImportConf_Click(object sender, EventArgs e)
    {
        // true imports or exports the non-language configuration and false the language
        // information, matching the menu labels.
        ImportData(true);
    }

    private void MitemExportConf_Click(object sender, EventArgs e)
    {
        ExportData(true, 0x0101);
    }

    private void MitemImportLang_Click(object sender, EventArgs e)
    {
        ImportData(false);
    }

    private void MitemExportLang_Click(object sender, EventArgs e)
    {
        ExportData(false, 0x0101);
    }

    private void MitemOpenTrx_Click(object sender, EventArgs e)
    {
        OpenDescriptionFile(null);
    }

    private void MitemSaveTrxComb_Click(object sender, EventArgs e)
    {
        SaveDescriptionFile(null, 0x0101);
    }

    private void MitemSaveTrxSepa_Click(object sender, EventArgs e)
    {
        SaveDescriptionFile(null, 0x0101);
    }

    private void MitemSaveTrxCombVer10_Click(object sender, EventArgs e)
    {
        SaveDescriptionFile(null, 0x0100);
    }

    // command
    private void MitemCheckTrp_Click(object sender, EventArgs e)
    {
        // All three check items share this handler and the sender decides the flags, so the middle
        // item sets neither.
        bool ps3 = (ToolStripMenuItem)sender == mitemCheckTrpPs3;
        bool ps4 = (ToolStripMenuItem)sender == mitemCheckTrpPs4;
        CheckTrophyFile(null, true, false, ps3, ps4);
    }

    private void MitemComTrp_Click(object sender, EventArgs e)
    {
        // modal dialog
        TrophyCompareDialog dialog = new TrophyCompareDialog();
        dialog.Icon = Icon;
        dialog.ShowDialog();
    }

    // help
    private void MitemAbout_Click(object sender, EventArgs e)
    {
        using (VersionDialog dialog = new VersionDialog()) dialog.ShowDialog();
    }

    // mitemExit
    private void MitemExit_Click(object sender, EventArgs e)
    {
        Close();
    }

    // on DropDownOpen
    private void MitemEdit_DropDownOpened(object sender, EventArgs e)
    {
        // Reordering is disabled only when there are at most two groups and at most one trophy,
        // unless there are exactly two groups and one trophy. Example: one group with one trophy
        // disables it; two groups with one trophy, or one group with two trophies, enable it.
        bool enable = true;
        if (GetGroupCount() <= 2 && GetTrophyCount() <= 1)
        {
            if (GetGroupCount() != 2 || GetTrophyCount() != 1)
                enable = false;
        }
        mitemReorderTrop.Enabled = enable;
    }

    private void MitemReorderTrop_Click(object sender, EventArgs e)
    {
        ReorderTrophies();
    }

    // form closing
    private void TrophyFileDialog_Closing(object sender, CancelEventArgs e)
    {
        // Cancelling the event keeps the form open whenever ConfirmClose returns false.
        if (ConfirmClose() == false)
        {
            e.Cancel = true;
        }
    }

    private void MitemUsrGuide_Click(object sender, EventArgs e)
    {
        AppUtilities.ShowHelp(15501);
    }

    private void MenuHelp_Click(object sender, EventArgs e)
    {
        AppUtilities.ShowHelp(15502);
    }

    private void CtxtMenuTviewMain_Opened(object sender, EventArgs e)
    {
        uint id = GetSelectedNodeId();

        ctxtMitemAddGroup.Enabled = true;

        bool enable = true;
        if (GetGroupCount() <= 2 && GetTrophyCount() <= 1)
        {
            if (GetGroupCount() != 2 || GetTrophyCount() != 1)
                enable = false;
        }
        ctxtMitemReorderTrop.Enabled = enable;

        // Items follow the selected node's type. The root allows only adding groups; a group also
        // allows adding trophies and deleting itself; a trophy allows adding and deleting
        // trophies.
        int type = (byte)((id >> 16) & 0xff);
        switch (type)
        {
            case 1: // root
                ctxtMitemDeleteGroup.Enabled = false;
                ctxtMitemAddTrop.Enabled = false;
                ctxtMitemDeleteTrop.Enabled = false;
                break;
            case 2: // group
                ctxtMitemDeleteGroup.Enabled = true;
                ctxtMitemAddTrop.Enabled = true;
                ctxtMitemDeleteTrop.Enabled = false;
                break;
            case 3: // trophy
            case 4: // trophy
                ctxtMitemDeleteGroup.Enabled = false;
                ctxtMitemAddTrop.Enabled = true;
                ctxtMitemDeleteTrop.Enabled = true;
                break;
        }
    }

    private void CtxtMitemAddGroup_Click(object sender, EventArgs e)
    {
        // Groups are capped at 32. The tree is expanded before the full refresh so the new group
        // is visible.
        if (GetGroupCount() >= 32)
        {
            MessageBox.Show(this, "Too many groups.", "Trophy Pack File Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else
        {
            AppendGroup();
            tviewMain.ExpandAll();
            UpdateAll();
        }
    }

    private void CtxtMitemDeleteGroup_Click(object sender, EventArgs e)
    {
        if (contextNode == null)
            return;

        int index = contextNode.Index;

        // The context node must be the root's child at its own index, which rules out the root and
        // trophies. Group 0 can never be deleted.
        if (GetGroupNode(index) != contextNode)
            return;

        if (index == 0)
        {
            MessageBox.Show(this, "Cannot delete Base Game group.", "Trophy Pack File Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else
        {
            DialogResult answer = MessageBox.Show(this, string.Format("Do you really delete group #{0} and related trophies?", index.ToString("D2")), "Trophy Pack File Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (answer != DialogResult.Yes)
                return;

            // sure to delete selected group
            RemoveGroup(index);
            UpdateAll();
        }
    }

    private void CtxtMitemAddTrop_Click(object sender, EventArgs e)
    {
        if (contextNode == null)
        {
            return;
        }
        // Trophies are capped at 128 across all groups. The target group comes from the context
        // node: a group adds to itself, a trophy to its own group, and anything else to the last
        // group.
        if (GetTrophyCount() >= 128)
        {
            MessageBox.Show(this, "Too many trophies.", "Trophy Pack File Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }

        uint id = GetNodeId(contextNode);

        // add new trophy to group
        if (((id >> 16) & 0xff) == 2)
        {
            // group node
            AppendTrophy((int)(id & 0xff));
        }
        else if (((id >> 16) & 0xff) == 4)
        {
            // trophy in group
            AppendTrophy((int)((id >> 8) & 0xff));
        }
        else if (((id >> 16) & 0xff) == 3)
        {
            // trophy by number
            id = ToGroupedId(id);
            AppendTrophy((int)((id >> 8) & 0xff));
        }
        else
        {
            // last group
            AppendTrophy(GetGroupCount() - 1);
        }

        tviewMain.ExpandAll();
        UpdateAll();
    }

    private void CtxtMitemDeleteTrop_Click(object sender, EventArgs e)
    {
        if (contextNode == null)
            return;

        // The node id is converted to a flat number, which RemoveTrophy receives and the prompt
        // shows with three digits. Non-trophy nodes are ignored.
        uint id = GetNodeId(contextNode);
        if (((id >> 16) & 0xff) == 4)
            id = ToFlatId(id);

        if (((id >> 16) & 0xff) != 3)
            return;

        int index = (int)(id & 0xff);
        DialogResult answer = MessageBox.Show(this, string.Format("Do you really delete trophy #{0}?", index.ToString("D3")), "Trophy Pack File Utility", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

        if (answer != DialogResult.Yes)
            return;

        RemoveTrophy(index);
        UpdateAll();
    }

    private void CtxtMitemReorderTrop_Click(object sender, EventArgs e)
    {
        ReorderTrophies();
    }

    private void CtxtMitemCopyCut_Click(object sender, EventArgs e)
    {
        if (contextNode == null)
            return;

        int index = contextNode.Index;

        if (GetTrophyNode(index) != contextNode)
            return;

        ReserveMove(index);
    }

    private void CtxtMitemPaste_Click(object sender, EventArgs e)
    {
        if (contextNode == null)
            return;

        int index = contextNode.Index;

        if (GetTrophyNode(index) != contextNode)
            return;

        PasteMove(index, true);
    }

    private void CtxtMitemPasteInsert_Click(object sender, EventArgs e)
    {
        if (contextNode == null)
            return;

        int index = contextNode.Index;

        if (GetTrophyNode(index) != contextNode)
            return;

        PasteMove(index, false);
    }

    private void TviewMain_MouseUp(object sender, MouseEventArgs e) // tview mouse click
    {
        // A right click opens the tree menu for the node under the cursor. That node is selected
        // while stopUiResponse suppresses OnNodeSelected; then the earlier selection is restored
        // and contextNode is left on the clicked node for the menu commands.
        if (e.Button != MouseButtons.Right)
            return;

        Point point = new Point(e.X, e.Y);

        TreeNode node = tviewMain.GetNodeAt(point);
        if (node != null)
        {
            stopUiResponse = true;
            contextNode = tviewMain.SelectedNode;
            tviewMain.SelectedNode = node;
            ctxtMenuTviewMain.Show(tviewMain, point); // Show context menu

            node = tviewMain.SelectedNode;
            tviewMain.SelectedNode = contextNode;
            contextNode = node;
            stopUiResponse = false;
        }
    }

    // node selection
    private void TviewMain_AfterSelect(object sender, TreeViewEventArgs e)
    {
        OnNodeSelected();
    }

    private void TviewMain_Enter(object sender, EventArgs e)
    {
        // Entering the tree reapplies the current tree selection as if it had just been picked.
        OnNodeSelected();
    }

    // tab selection
    private void TabControlMain_SelectedIndexChanged(object sender, EventArgs e)
    {
        OnTabChanged();
    }

    // tab help
    private void PanelTabHelp_Click(object sender, EventArgs e)
    {
        // Each tab has its own help topic, and the SFM page shares the topic of the menu help
        // button.
        TabPage page = tabControlMain.SelectedTab;
        if (page == tabPageIcon)
            AppUtilities.ShowHelp(15503);
        else if (page == tabPageViewSfm)
            AppUtilities.ShowHelp(15502);
        else
            AppUtilities.ShowHelp(15504);
    }

    private void TboxRootCommId_TextChanged(object sender, EventArgs e)
    {
        ApplyRootControls();
    }

    private void TboxRootServiceLabel_TextChanged(object sender, EventArgs e)
    {
        ApplyRootControls();
    }

    private void TboxRootVersion_TextChanged(object sender, EventArgs e)
    {
        ApplyRootControls();
    }

    private void CheckRootOverwrite_CheckedChanged(object sender, EventArgs e)
    {
        ApplyRootControls();
    }

    private void ComboRootPlatform_SelectedIndexChanged(object sender, EventArgs e)
    {
        OnPlatformChanged();
    }

    private void ComboRootOutputFormat_SelectedIndexChanged(object sender, EventArgs e)
    {
        ApplyRootControls();
    }

    private void ComboRootPolicy_SelectedIndexChanged(object sender, EventArgs e)
    {
        ApplyRootControls();
    }

    private void ComboRootParental_SelectedIndexChanged(object sender, EventArgs e)
    {
        ApplyRootControls();
    }

    private void CheckPageTItemHidden_CheckedChanged(object sender, EventArgs e)
    {
        ApplyAttributes();
    }

    private void ComboPageTItemType_SelectedIndexChanged(object sender, EventArgs e)
    {
        ApplyAttributes();
    }

    private void ComboPageTItemPltId_SelectedIndexChanged(object sender, EventArgs e)
    {
        ApplyAttributes();
    }

    private void TboxPageTName_TextChanged(object sender, EventArgs e)
    {
        ApplyTexts();
    }

    private void TboxPageTDesc_TextChanged(object sender, EventArgs e)
    {
        ApplyTexts();
    }

    private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Ctrl+A arrives as character 1; the whole text is selected and the character is marked
        // handled.
        if (e.KeyChar == '\u0001') // Ctrl+A
        {
            ((TextBox)sender).SelectAll();
            e.Handled = true;
        }
    }

    // Add/Delete languages button
    private void ButtonRootAddDelLang_Click(object sender, EventArgs e)
    {
        Size heightSize = buttonRootAddDelLang.Size;
        Size widthSize = buttonRootAddDelLang.Size;
        // Opens the language menu at the centre of the button.
        Point point = new Point(widthSize.Width / 2, heightSize.Height / 2);
        ctxtMenuLang.Show(buttonRootAddDelLang, point);
    }

    private void ButtonRootAddDelTrop_Click(object sender, EventArgs e)
    {
        // Sets the total trophy count. Missing trophies are appended to the last group, and extra
        // ones are removed from the highest flat number down; a count out of range or equal to the
        // current one does nothing. Example: going from 5 to 3 removes flat numbers 4 and then 3.
        int current = GetTrophyCount();
        IntInputDialog dialog = new IntInputDialog(0, 128);
        dialog.InputLabel.Text = string.Format("Enter total number of trophies(Max {0}).", 128.ToString());
        dialog.InputTextBox.Text = current.ToString();
        if (DialogResult.OK != dialog.ShowDialog())
            return;

        int requested = Convert.ToInt32(dialog.InputTextBox.Text);
        if (requested < 0 || requested > 128 || current == requested)
            return;

        // The root is selected first so the selection does not point at a trophy that is about to
        // be removed.
        tviewMain.SelectedNode = GetRootNode();
        if (current < requested)
        {
            for (; current < requested; current++)
                AppendTrophy(GetGroupCount() - 1);
            tviewMain.ExpandAll();
            UpdateAll();
        }
        else
        {
            for (; current > requested; current--)
                RemoveTrophy(current - 1);
            UpdateAll();
        }
    }

    private void ComboPageTTno_SelectedIndexChanged(object sender, EventArgs e)
    {
        OnTnoChanged();
    }

    private void ComboPageTLang_SelectedIndexChanged(object sender, EventArgs e)
    {
        OnLanguageChanged();
    }

    // language menu
    private unsafe void CtxtMenuLang_Opened(object sender, EventArgs e)
    {
        PackHeader* header = (PackHeader*)GetRootTag().Handle.ToPointer();

        // Check marks mirror the languages the native header has enabled. Items whose text maps to
        // a negative index stay unchecked.
        foreach (ToolStripMenuItem item in ctxtMenuLang.Items)
        {
            int language = TrophyNative.GetLanguageIndex(item.Text);
            bool enabled;
            if (language < 0)
                enabled = false;
            else
                enabled = TrophyNative.IsLanguageEnabled(header, language);

            item.Checked = enabled;
        }
    }

    private void CtxtMenuLangItem_Click(object sender, EventArgs e)
    {
        ToolStripMenuItem item = (ToolStripMenuItem)sender;

        if (item == null)
            return;

        int language = TrophyNative.GetLanguageIndex(item.Text);
        // Clicking toggles the language. Disabling deletes its texts, so it needs a Yes first.
        bool enable = !item.Checked;

        if (enable == false)
        {
            DialogResult answer = MessageBox.Show(this,
                            "Text information of " + item.Text + " is being deleted, continue?",
                            "Trophy Pack File Utility",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button2);

            if (answer != DialogResult.Yes)
                return;
        }

        // change language support
        SetLanguageSupport(language, enable);
    }

    private void CheckPageTAllTrop_CheckedChanged(object sender, EventArgs e)
    {
        OnListOptionChanged();
    }

    private void CheckPageTAllLang_CheckedChanged(object sender, EventArgs e)
    {
        OnListOptionChanged();
    }

    private void LviewPageT_SelectedIndexChanged(object sender, EventArgs e)
    {
        OnTrophyListSelected();
    }

    // SFM
    private void SfmControl_Changed(object sender, EventArgs e)
    {
        RefreshSfmView();
    }

    private void ComboPageSLang_SelectedIndexChanged(object sender, EventArgs e)
    {
        RefreshSfmView();
    }

    private void CheckPageSSfmVer11_CheckedChanged(object sender, EventArgs e)
    {
        RefreshSfmView();
    }

    private unsafe void CtxtMenuCoFile_Opened(object sender, EventArgs e)
    {
        // The icon-type submenus need exactly one selected file, while Delete accepts one or more.
        int selected = lviewCoFiles.SelectedIndices.Count;

        ctxtMitemTropRootBase.Enabled = selected == 1;
        ctxtMitemTropGroupBase.Enabled = selected == 1;
        ctxtMitemTropItemBase.Enabled = selected == 1;
        ctxtMitemDelete.Enabled = selected >= 1;

        if (selected != 1)
            return;

        ToolStripMenuItem item = null;
        // The root icon submenu, a Default item followed by the filtered language list, is built
        // once. Later openings only update which items are enabled.
        if (ctxtMitemTropRootBase.DropDownItems.Count == 0)
        {
            item = new ToolStripMenuItem();
            item.Text = "Default";
            item.Click += new EventHandler(CtxtMenuCoFileSubset_Click);
            ctxtMitemTropRootBase.DropDownItems.Add(item);
            for (int lang = 0; lang < TrophyNative.GetLanguageCount(); lang++)
            {
                if (!TrophyNative.IsLanguageAvailable(lang))
                    continue;
                if (lang == 21 && !AppUtilities.HasPrimaryFlag())
                    continue;
                item = new ToolStripMenuItem();
                item.Text = TrophyNative.GetLanguageName(lang);
                item.Click += new EventHandler(CtxtMenuCoFileSubset_Click);
                ctxtMitemTropRootBase.DropDownItems.Add(item);
            }
        }

        PackHeader* header = (PackHeader*)GetRootTag().Handle.ToPointer();

        foreach (ToolStripMenuItem langItem in ctxtMitemTropRootBase.DropDownItems)
        {
            int language = TrophyNative.GetLanguageIndex(langItem.Text);
            // Items whose index is -1 are skipped; every other language item is enabled only when
            // the header enables that language.
            if (language == -1)
                continue;
            if (0 <= language)
            {
                langItem.Enabled = TrophyNative.IsLanguageEnabled(header, language);
            }
        }

        // group icons
        int groupCount = GetGroupCount();
        int itemCount = ctxtMitemTropGroupBase.DropDownItems.Count;
        // The group submenu grows or shrinks to one numbered item per group, each with its own
        // Default and language items. Existing items are kept and reused.
        if (groupCount > itemCount)
        {
            for (int group = itemCount; group < groupCount; group++)
            {
                item = new ToolStripMenuItem();
                item.Text = string.Format("#{0}", group.ToString("D3"));

                ToolStripMenuItem subItem = new ToolStripMenuItem();
                subItem.Text = "Default";
                subItem.Click += new EventHandler(CtxtMenuCoFileSubset_Click);
                item.DropDownItems.Add(subItem);
                for (int lang = 0; lang < TrophyNative.GetLanguageCount(); lang++)
                {
                    if (!TrophyNative.IsLanguageAvailable(lang))
                        continue;
                    if (lang == 21 && !AppUtilities.HasPrimaryFlag())
                        continue;
                    subItem = new ToolStripMenuItem();
                    subItem.Text = TrophyNative.GetLanguageName(lang);
                    subItem.Click += new EventHandler(CtxtMenuCoFileSubset_Click);
                    item.DropDownItems.Add(subItem);
                }
                ctxtMitemTropGroupBase.DropDownItems.Add(item);
            }
        }
        else if (groupCount < itemCount)
        {
            for (int i = itemCount - 1; i >= groupCount; i--)
            {
                ctxtMitemTropGroupBase.DropDownItems.RemoveAt(i);
            }
        }
        if (groupCount > 0)
        {
            // The first group's item is disabled.
            ctxtMitemTropGroupBase.DropDownItems[0].Enabled = false;
        }
        for (int group = 0; group < groupCount; group++)
        {
            item = (ToolStripMenuItem)ctxtMitemTropGroupBase.DropDownItems[group];

            foreach (ToolStripMenuItem langItem in item.DropDownItems)
            {
                int language = TrophyNative.GetLanguageIndex(langItem.Text);
                if (language == -1)
                    continue;
                if (0 <= language)
                {
                    langItem.Enabled = TrophyNative.IsLanguageEnabled(header, language);
                }
            }
        }

        // trophy icons
        int trophyCount = GetTrophyCount();
        itemCount = ctxtMitemTropItemBase.DropDownItems.Count;
        // One numbered item per trophy by flat number, grown or trimmed the same way as the group
        // list.
        if (trophyCount > itemCount)
        {
            for (int trophy = itemCount; trophy < trophyCount; trophy++)
            {
                item = new ToolStripMenuItem();
                item.Text = string.Format("#{0}", trophy.ToString("D3"));
                item.Click += new EventHandler(CtxtMenuCoFileSubset_Click);
                ctxtMitemTropItemBase.DropDownItems.Add(item);
            }
        }
        else if (trophyCount < itemCount)
        {
            for (int i = itemCount - 1; i >= trophyCount; i--)
            {
                ctxtMitemTropItemBase.DropDownItems.RemoveAt(i);
            }
        }
    }

    // drag n drop
    private void TabPageIcon_DragEnter(object sender, DragEventArgs e)
    {
        // Any drag over the icon page is accepted as a move, and TabPageIcon_DragDrop receives the
        // drop.
        e.Effect = DragDropEffects.Move;
    }

    private void LviewCoFiles_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateCoFileView();
    }

    // destructor
    protected override void Dispose(bool disposing)
    {
        // Managed components are released only on an explicit dispose, and base.Dispose still runs
        // if that throws.
        if (disposing)
        {
            try
            {
                DisposeComponents();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }

    /// <summary>
    /// Tag stored on each tree node; Handle points to the node's native data, which the offsets
    /// above index into. The subclasses mark root, group and trophy nodes so the tag getters can
    /// cast by node kind.
    /// </summary>
    public class NodeTag
    {
        public IntPtr Handle;
    }

    public class RootTag : NodeTag
    {
    }

    /// <summary>
    /// Tag type used for group nodes, as GetGroupTag casts it.
    /// </summary>
    public class LanguageTag : NodeTag
    {
    }

    public class TrophyTag : NodeTag
    {
    }
}
