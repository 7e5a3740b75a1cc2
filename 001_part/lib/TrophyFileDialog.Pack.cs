/*
 * Backs a trophy-pack editor window whose data lives in native memory. Each tree node's Tag holds
 * a handle to a buffer made by TrophyNative, and the set, group and trophy texts and fields are
 * read and written through it. Editing methods create or free a buffer together with its TreeView
 * node, then refill the number combo and mark the document modified. ToPack and FromPack translate
 * between the node tree and a managed TrophyPack, and the .trp, description-file and XML
 * import/export paths all go through that model. The icons map carries file bytes into the pack,
 * and a compare dialog reads several packs and writes an HTML table of their trophies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;

/// <summary>The trophy pack utility's data: the tree of the set, its groups and trophies, and the .trp file.</summary>
public unsafe partial class TrophyFileDialog
{
    private const string PackMagic = "TRPK";

    /// <summary>
    /// Reinterprets the native handle stored in the node's NodeTag as its PackBuffer, so the node
    /// must still hold a handle from NewNode that has not been passed to FreeNode.
    /// </summary>
    private static PackBuffer* BufferOf(TreeNode node)
    {
        return (PackBuffer*)((NodeTag)node.Tag).Handle.ToPointer();
    }

    /// <summary>
    /// The root node's buffer seen as a PackHeader. Its leading part is also a PackBuffer: ToPack
    /// casts the header to PackBuffer to read the set's texts, and FromPack writes
    /// header-&gt;Buffer.Kind.
    /// </summary>
    private PackHeader* Header
    {
        get { return (PackHeader*)GetRootTag().Handle.ToPointer(); }
    }

    /// <summary>A node's caption: its name, or its number while it has none.</summary>
    private string Caption(TreeNode node)
    {
        // Language -1 makes TextOf read the base name rather than a localized one.
        string name = TextOf(node, -1, false);
        return name.Length > 0 ? name : NumberOf(node);
    }

    /// <summary>
    /// Allocates the native buffer for the kind and stores its handle in the tag before wrapping it
    /// in a caption-less TreeNode. Callers set Text only after adding the node to the tree, since
    /// Caption may fall back on NumberOf, which asks GetNodeId for the node's id.
    /// </summary>
    private TreeNode NewNode(int kind, NodeTag tag)
    {
        tag.Handle = (IntPtr)TrophyNative.NewNode(kind);
        return new TreeNode("") { Tag = tag };
    }

    /// <summary>An empty pack: the set and its base game group.</summary>
    private void ResetData()
    {
        // Frees the previous pack's buffers before the new root is made.
        FreeTree();
        TreeNode root = NewNode(TrophyNative.KindSet, new RootTag());
        root.Text = "Trophy Set";
        PackHeader* header = (PackHeader*)((NodeTag)root.Tag).Handle.ToPointer();
        // Default header values for a new pack; CopyString bounds the version text at 16 bytes.
        header->Platform = 4;
        header->OutputFormat = 3;
        header->Policy = 1;
        TrophyNative.CopyString(header->Version, "01.00", 16);
        tviewMain.Nodes.Add(root);
        // Every new pack starts with one group.
        AppendGroup();
        // 0x00010000 has 1 in bits 16 to 23, which NumberOf reports as "Set", so the set is
        // selected.
        selectedNodeId = 0x00010000;
        // -1 means the base texts throughout (TextOf, SetLanguageSupport, RefreshTrophyList).
        currentLanguage = -1;
        ShowLanguageTabs();
        tviewMain.ExpandAll();
    }

    /// <summary>Empties the tree and the icons, then frees its nodes (the tree is cleared first, as clearing selects).</summary>
    private void FreeTree()
    {
        icons.Clear();
        lviewCoFiles.Items.Clear();
        // The node list is taken before Clear because AllNodes walks the tree from GetRootNode.
        // The count check gives an empty list on the first reset, when there is no root yet.
        List<TreeNode> nodes = tviewMain.Nodes.Count > 0 ? AllNodes() : new List<TreeNode>();
        // The flag is raised around Clear so handlers that check it can ignore the selection
        // changes caused by clearing.
        stopUiResponse = true;
        tviewMain.Nodes.Clear();
        stopUiResponse = false;
        // Buffers are freed only once the tree no longer shows their nodes.
        foreach (TreeNode node in nodes)
            TrophyNative.FreeNode(BufferOf(node));
    }

    /// <summary>
    /// Adds a group after the existing ones. FillNumberCombo is rerun because the combo has one row
    /// per group.
    /// </summary>
    private void AppendGroup()
    {
        TreeNode group = NewNode(TrophyNative.KindGroup, new LanguageTag());
        GetRootNode().Nodes.Add(group);
        group.Text = Caption(group);
        FillNumberCombo();
        MarkModified();
    }

    /// <summary>
    /// Frees each trophy's buffer, then the group's own buffer, and only then detaches the node.
    /// The selection goes back to the set because the removed node can no longer be selected.
    /// </summary>
    private void RemoveGroup(int index)
    {
        TreeNode group = GetGroupNode(index);
        foreach (TreeNode trophy in group.Nodes)
            TrophyNative.FreeNode(BufferOf(trophy));
        TrophyNative.FreeNode(BufferOf(group));
        group.Remove();
        selectedNodeId = 0x00010000;
        FillNumberCombo();
        MarkModified();
    }

    /// <summary>A new bronze trophy at the end of the group.</summary>
    private void AppendTrophy(int group)
    {
        TreeNode trophy = NewNode(TrophyNative.KindTrophy, new TrophyTag());
        *(int*)((byte*)BufferOf(trophy) + TrophyGradeOffset) = 2;
        GetGroupNode(group).Nodes.Add(trophy);
        trophy.Text = Caption(trophy);
        FillNumberCombo();
        MarkModified();
    }

    /// <summary>
    /// The index counts trophies across all groups, as GetTrophyNode takes it.
    /// </summary>
    private void RemoveTrophy(int index)
    {
        TreeNode trophy = GetTrophyNode(index);
        TrophyNative.FreeNode(BufferOf(trophy));
        trophy.Remove();
        selectedNodeId = 0x00010000;
        FillNumberCombo();
        MarkModified();
    }

    /// <summary>The trophy-number combo, in GetListIndex's row order: the set, the groups, then the trophies.</summary>
    private void FillNumberCombo()
    {
        // With 2 groups and 3 trophies the rows are Set, Group 00, Group 01, 000, 001, 002. Trophy
        // numbers run on across groups rather than restarting in each one.
        comboPageTTno.Items.Clear();
        comboPageTTno.Items.Add("Set");
        for (int group = 0; group < GetGroupCount(); group++)
            comboPageTTno.Items.Add("Group " + group.ToString("D2"));
        for (int trophy = 0; trophy < GetTrophyCount(); trophy++)
            comboPageTTno.Items.Add(trophy.ToString("D3"));
    }

    /// <summary>A language tab and language-combo entry for each language the pack has.</summary>
    private void ShowLanguageTabs()
    {
        comboPageTLang.Items.Clear();
        // The first entry is the base language (-1).
        comboPageTLang.Items.Add(TrophyNative.GetLanguageName(-1));
        // Null pages are skipped. A tab is added only when it is missing and removed when its
        // language is disabled, so repeated calls never duplicate tabs.
        for (int lang = 0; lang < langTabPages.Length; lang++)
        {
            if (langTabPages[lang] == null)
                continue;
            bool enabled = TrophyNative.IsLanguageEnabled(Header, lang);
            if (enabled && !tabControlMain.TabPages.Contains(langTabPages[lang]))
                tabControlMain.TabPages.Add(langTabPages[lang]);
            if (!enabled)
                tabControlMain.TabPages.Remove(langTabPages[lang]);
            if (enabled)
                comboPageTLang.Items.Add(TrophyNative.GetLanguageName(lang));
        }
    }

    /// <summary>
    /// The header's Languages field is a 64-bit mask with bit n standing for language n; language 3
    /// sets 1UL &lt;&lt; 3 = 8. A negative language (the base texts) is ignored. The language
    /// number must be below 64, because C# uses only the low six bits of a ulong shift count.
    /// </summary>
    private void SetLanguageSupport(int language, bool enable)
    {
        if (language < 0)
            return;
        if (enable)
        {
            Header->Languages |= 1UL << language;
        }
        else
        {
            Header->Languages &= ~(1UL << language);
            // Disabling a language also drops each node's texts in it, and falls back to the base
            // texts if it was the current language.
            foreach (TreeNode node in AllNodes())
                TrophyNative.RemoveLocalized(BufferOf(node), language);
            if (currentLanguage == language)
                currentLanguage = -1;
        }
        ShowLanguageTabs();
        MarkModified();
        UpdateAll();
    }

    /// <summary>
    /// Pre-order: the set, then each group followed by its own trophies. This differs from the
    /// number combo, which lists all groups before any trophy.
    /// </summary>
    private List<TreeNode> AllNodes()
    {
        List<TreeNode> nodes = new List<TreeNode> { GetRootNode() };
        foreach (TreeNode group in GetRootNode().Nodes)
        {
            nodes.Add(group);
            foreach (TreeNode trophy in group.Nodes)
                nodes.Add(trophy);
        }
        return nodes;
    }

    /// <summary>
    /// Language -1 gives the base name or description, any other value the localized one. Newlines
    /// become CRLF for the TextBoxes, and ImportData turns CRLF back into LF.
    /// </summary>
    private string TextOf(TreeNode node, int language, bool details)
    {
        PackBuffer* buffer = BufferOf(node);
        if (language == -1)
            return TrophyNative.Text(details ? buffer->Description : buffer->Name).Replace("\n", "\r\n");
        return (details ? TrophyNative.GetLocalizedDescription(buffer, language) : TrophyNative.GetLocalizedName(buffer, language)).Replace("\n", "\r\n");
    }

    /// <summary>The selected node's name and details in the current language.</summary>
    private void UpdateTextControls()
    {
        // The flag is raised while the boxes are filled so handlers that check it can tell the
        // fill from a user edit.
        stopEvaluateText = true;
        // The boxes are disabled when the language value is -3 or when nothing is selected.
        bool valid = currentLanguage != -3 && GetSelectedNode() != null;
        tboxPageTName.Enabled = tboxPageTDesc.Enabled = valid;
        tboxPageTName.Text = valid ? TextOf(GetSelectedNode(), currentLanguage, false) : "";
        tboxPageTDesc.Text = valid ? TextOf(GetSelectedNode(), currentLanguage, true) : "";
        stopEvaluateText = false;
    }

    /// <summary>
    /// Empty for the set and groups. For a trophy it is the grade name, plus ", Hidden" when the
    /// byte at TrophyHiddenOffset is nonzero; grade 2 and hidden gives GradeName(2) + ", Hidden".
    /// </summary>
    private string AttributesOf(TreeNode node)
    {
        PackBuffer* buffer = BufferOf(node);
        if (buffer->Kind != TrophyNative.KindTrophy)
            return "";
        byte* entry = (byte*)buffer;
        int grade = *(int*)(entry + TrophyGradeOffset);
        return PackTrophy.GradeName(grade) + (*(entry + TrophyHiddenOffset) != 0 ? ", Hidden" : "");
    }

    /// <summary>
    /// Bits 16 to 23 of the id pick the kind: 1 is the set, and 2 is a group numbered by the id's
    /// low byte (0x00020003 gives "Group 03"). Anything else is a trophy numbered by the low byte
    /// of ToFlatId, so only values 0 to 255 are shown.
    /// </summary>
    private string NumberOf(TreeNode node)
    {
        uint id = GetNodeId(node);
        switch ((id >> 16) & 0xff)
        {
        case 1: return "Set";
        case 2: return "Group " + (id & 0xff).ToString("D2");
        default: return (ToFlatId(id) & 0xff).ToString("D3");
        }
    }

    /// <summary>The parameter list: the selected node, or every node with the all-trophies box; in the current language, or every language the pack has.</summary>
    private void RefreshTrophyList(int mode)
    {
        stopEvaluateList = true;
        lviewPageT.BeginUpdate();
        lviewPageT.Items.Clear();
        // Starts with the base language only. With the all-languages box it becomes the base plus
        // each enabled language; otherwise the current language replaces the base.
        List<int> languages = new List<int> { -1 };
        if (checkPageTAllLang.Checked)
        {
            for (int lang = 0; lang < TrophyNative.GetLanguageCount(); lang++)
                if (TrophyNative.IsLanguageEnabled(Header, lang))
                    languages.Add(lang);
        }
        else if (currentLanguage != -1)
        {
            languages[0] = currentLanguage;
        }
        // The all-trophies box lists nodes in AllNodes order. Otherwise the list has only the
        // selected node, or nothing when there is no selection.
        List<TreeNode> nodes = checkPageTAllTrop.Checked ? AllNodes() : new List<TreeNode>();
        if (!checkPageTAllTrop.Checked && GetSelectedNode() != null)
            nodes.Add(GetSelectedNode());
        foreach (TreeNode node in nodes)
        {
            foreach (int lang in languages)
            {
                // No row is added for language -3.
                if (lang == -3)
                    continue;
                // Columns: number, language name, an empty cell, attributes, name, details.
                lviewPageT.Items.Add(new ListViewItem(new[] { NumberOf(node), TrophyNative.GetLanguageName(lang), "",
                    AttributesOf(node), TextOf(node, lang, false), TextOf(node, lang, true) }));
            }
        }
        lviewPageT.EndUpdate();
        stopEvaluateList = false;
    }

    /// <summary>
    /// Only repaints the icon box; PboxPageTIcon_Paint does the drawing.
    /// </summary>
    private void RefreshDetailView(int mode)
    {
        pboxPageTIcon.Invalidate();
    }

    /// <summary>The output formats the platform row offers: formats 1, 2 and 3, in each combination; the given one is selected if offered.</summary>
    private void UpdateOutputFormatCombo(int platformRow, int format)
    {
        // Each row lists the formats offered. For row 4 and format 3, formats 1 and 3 are offered
        // and index 1 is selected; format 2 is not offered there, so the first entry would be
        // selected. A row outside 0 to 6 leaves the combo empty.
        int[][] offered = { new[] { 1 }, new[] { 2 }, new[] { 3 }, new[] { 1, 2 }, new[] { 1, 3 }, new[] { 2, 3 }, new[] { 1, 2, 3 } };
        string[] names = { "", "Format 1", "Format 2", "Format 3" };
        comboRootOutputFormat.Items.Clear();
        if (platformRow < 0 || platformRow >= offered.Length)
            return;
        foreach (int f in offered[platformRow])
            comboRootOutputFormat.Items.Add(names[f]);
        int index = Array.IndexOf(offered[platformRow], format);
        comboRootOutputFormat.SelectedIndex = index >= 0 ? index : 0;
    }

    // ---- the .trp file ----

    private const string PackFilter = "Trophy Pack files (*.trp)|*.trp|all files (*.*)|*.*";
    private const string DescriptionFilter = "Trophy Description files (*.xml)|*.xml|all files (*.*)|*.*";

    /// <summary>Reads the given file, or one the user chooses after confirming the discard; null when none is read (a failed read is reported).</summary>
    private TrophyPack ReadChosenPack(ref string path, string filter, string initial, Func<string, TrophyPack> read)
    {
        // The discard is confirmed and a file prompted for only when no path is given; a given
        // path is read directly.
        if (path == null)
        {
            if (!ConfirmDiscard())
                return null;
            path = TrophyNative.PromptOpenFile(filter, initial);
            if (path == null)
                return null;
        }
        // Only these three exception types are reported and give null; any other propagates.
        try
        {
            return read(path);
        }
        catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
        {
            MessageBox.Show(this, AppUtilities.GetFileOpenFailedMessage(path), AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return null;
        }
    }

    private void OpenTrophyPack(string path)
    {
        // The current file name is offered as the prompt's initial choice.
        TrophyPack pack = ReadChosenPack(ref path, PackFilter, currentFile, TrophyPack.Read);
        if (pack == null)
            return;
        // FromPack builds the tree; ShowPack then resets the selection and language and redraws.
        FromPack(pack);
        ShowPack(path);
    }

    /// <summary>Saves the pack (version 0x0101, or 0x0100 for the old format); null asks for a file.</summary>
    private void SaveTrophyPack(string path, int version, bool current)
    {
        // A null or empty path asks for one, and cancelling the dialog returns without writing.
        if (path == null || path.Length == 0)
            path = AskSavePath(PackFilter, currentFile);
        if (path == null)
            return;
        try
        {
            // Writes a fresh ToPack snapshot with the requested version.
            ToPack().Write(path, version);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            MessageBox.Show(this, AppUtilities.GetFileSaveFailedMessage(path), AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
        // With current false the file is written but currentFile and the saved state stay
        // unchanged.
        if (current)
        {
            currentFile = path;
            MarkSaved();
        }
    }

    // ---- the pack's nodes to and from the one pack model ----

    private static TrophyTexts TextsOf(PackBuffer* buffer, PackHeader* header)
    {
        // The base name and description, plus a [name, description] pair for each enabled
        // language. Disabled languages are absent from Localized.
        TrophyTexts t = new TrophyTexts { Name = TrophyNative.Text(buffer->Name), Description = TrophyNative.Text(buffer->Description) };
        for (int lang = 0; lang < TrophyNative.GetLanguageCount(); lang++)
            if (TrophyNative.IsLanguageEnabled(header, lang))
                t.Localized[lang] = new[] { TrophyNative.GetLocalizedName(buffer, lang), TrophyNative.GetLocalizedDescription(buffer, lang) };
        return t;
    }

    private static void SetTexts(PackBuffer* buffer, TrophyTexts t)
    {
        // One 2048-byte native scratch buffer is reused for every string; CopyString bounds each
        // text at 2048 bytes.
        sbyte* text = (sbyte*)TrophyNative.Alloc(2048);
        TrophyNative.CopyString(text, t.Name, 2048);
        TrophyNative.SetName(buffer, text);
        TrophyNative.CopyString(text, t.Description, 2048);
        TrophyNative.SetDescription(buffer, text);
        // Localized is keyed by language number, with Value[0] the name and Value[1] the
        // description.
        foreach (KeyValuePair<int, string[]> l in t.Localized)
        {
            TrophyNative.CopyString(text, l.Value[0], 2048);
            TrophyNative.SetLocalizedName(buffer, l.Key, text);
            TrophyNative.CopyString(text, l.Value[1], 2048);
            TrophyNative.SetLocalizedDescription(buffer, l.Key, text);
        }
        TrophyNative.Free(text);
    }

    /// <summary>
    /// Icon bytes keyed by target file name such as "ICON0.PNG"; the sorted map makes ToPack add
    /// them in key order.
    /// </summary>
    private readonly SortedDictionary<string, byte[]> icons = new SortedDictionary<string, byte[]>();

    private TrophyPack ToPack()
    {
        TrophyPack pack = new TrophyPack();
        PackHeader* header = Header;
        // Copies HeaderSize bytes of the native header into pack.Header, then zeroes bytes 4 to 19
        // (16 bytes) of the copy.
        System.Runtime.InteropServices.Marshal.Copy((IntPtr)header, pack.Header, 0, TrophyPack.HeaderSize);
        Array.Clear(pack.Header, 4, 16);
        // The header is also the set's PackBuffer, so the set's texts are read from it.
        pack.Texts = TextsOf((PackBuffer*)header, header);
        for (int group = 0; group < GetGroupCount(); group++)
        {
            PackGroup g = new PackGroup { Texts = TextsOf(BufferOf(GetGroupNode(group)), header) };
            for (int index = 0; index < GetGroupTrophyCount(group); index++)
            {
                PackBuffer* trophy = BufferOf(GetGroupTrophyNode(group, index));
                PackTrophy t = new PackTrophy { Texts = TextsOf(trophy, header) };
                // Trophy fields start at byte 20 of the buffer; ExportData and ImportData use the
                // same offset with 12 bytes.
                System.Runtime.InteropServices.Marshal.Copy((IntPtr)((byte*)trophy + 20), t.Fields, 0, t.Fields.Length);
                g.Trophies.Add(t);
            }
            pack.Groups.Add(g);
        }
        foreach (KeyValuePair<string, byte[]> icon in icons)
            pack.Icons[icon.Key] = icon.Value;
        return pack;
    }

    private void FromPack(TrophyPack pack)
    {
        // Rebuilds the whole tree. The root is made as in ResetData, but its header bytes come
        // from the pack.
        FreeTree();
        TreeNode root = NewNode(TrophyNative.KindSet, new RootTag());
        root.Text = "Trophy Set";
        PackHeader* header = (PackHeader*)((NodeTag)root.Tag).Handle.ToPointer();
        System.Runtime.InteropServices.Marshal.Copy(pack.Header, 0, (IntPtr)header, TrophyPack.HeaderSize);
        // Kind is set after the raw copy so the root stays a set buffer whatever the copied bytes
        // held there.
        header->Buffer.Kind = TrophyNative.KindSet;
        tviewMain.Nodes.Add(root);
        SetTexts((PackBuffer*)header, pack.Texts);
        foreach (PackGroup g in pack.Groups)
        {
            TreeNode groupNode = NewNode(TrophyNative.KindGroup, new LanguageTag());
            root.Nodes.Add(groupNode);
            SetTexts(BufferOf(groupNode), g.Texts);
            groupNode.Text = Caption(groupNode);
            foreach (PackTrophy t in g.Trophies)
            {
                TreeNode trophyNode = NewNode(TrophyNative.KindTrophy, new TrophyTag());
                // Fields are copied in before the node joins the tree.
                System.Runtime.InteropServices.Marshal.Copy(t.Fields, 0, (IntPtr)((byte*)BufferOf(trophyNode) + 20), t.Fields.Length);
                groupNode.Nodes.Add(trophyNode);
                SetTexts(BufferOf(trophyNode), t.Texts);
                // The caption is set after the texts so a named trophy shows its name instead of
                // its number.
                trophyNode.Text = Caption(trophyNode);
            }
        }
        foreach (KeyValuePair<string, byte[]> icon in pack.Icons)
        {
            icons[icon.Key] = icon.Value;
            // Row columns: name, "PNG", an empty path and the size with group separators (12345
            // gives "12,345" in an English culture). The Tag holds the bytes for the preview.
            lviewCoFiles.Items.Add(new ListViewItem(new[] { icon.Key, "PNG", "", icon.Value.Length.ToString("N0") }) { Tag = icon.Value });
        }
    }

    /// <summary>Shows a pack that was read: its languages, numbers and the whole view.</summary>
    private void ShowPack(string path)
    {
        // The path is null for description files, leaving no current file.
        currentFile = path;
        selectedNodeId = 0x00010000;
        currentLanguage = -1;
        ShowLanguageTabs();
        FillNumberCombo();
        tviewMain.ExpandAll();
        UpdateAll();
        MarkSaved();
    }

    // ---- description files ----

    private void OpenDescriptionFile(string path)
    {
        // No initial file name is offered. MarkModified comes after ShowPack's MarkSaved, so the
        // imported pack counts as unsaved.
        TrophyPack pack = ReadChosenPack(ref path, DescriptionFilter, null, TrophyPack.ReadDescription);
        if (pack == null)
            return;
        FromPack(pack);
        ShowPack(null);
        MarkModified();
    }

    private string AskSavePath(string filter, string name)
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.Filter = filter;
            dialog.FileName = name;
            // Null when the user cancels.
            return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
        }
    }

    private void SaveDescriptionFile(string path, int version)
    {
        // Unlike SaveTrophyPack, no write error is caught here, and currentFile and the saved
        // state are left alone.
        path = path ?? AskSavePath(DescriptionFilter, null);
        if (path != null)
            ToPack().WriteDescription(path, version);
    }

    // ---- import and export ----

    private const string ExchangeFilter = "Trophy Exchange files (*.xml)|*.xml|all files (*.*)|*.*";

    /// <summary>Config: the settings and each group's and trophy's attributes; language: the current language's texts.</summary>
    private void ExportData(bool config, int version)
    {
        // Suggested file names are config.xml or language.xml.
        string path = AskSavePath(ExchangeFilter, config ? "config.xml" : "language.xml");
        if (path == null)
            return;
        TrophyPack pack = ToPack();
        // The language attribute records currentLanguage, which is -1 for the base texts.
        System.Xml.Linq.XElement root = new System.Xml.Linq.XElement(config ? "config" : "language",
            new System.Xml.Linq.XAttribute("version", version), new System.Xml.Linq.XAttribute("language", currentLanguage));
        if (config)
            root.Add(new System.Xml.Linq.XAttribute("header", Convert.ToBase64String(pack.Header)));
        // One element per node in AllNodes order, identified by its NumberOf string.
        foreach (TreeNode node in AllNodes())
        {
            System.Xml.Linq.XElement e = new System.Xml.Linq.XElement("node", new System.Xml.Linq.XAttribute("id", NumberOf(node)));
            PackBuffer* buffer = BufferOf(node);
            // Each trophy in a config export gets its 12 field bytes from offset 20 and the index
            // of its parent group.
            if (config && buffer->Kind == TrophyNative.KindTrophy)
            {
                byte[] fields = new byte[12];
                System.Runtime.InteropServices.Marshal.Copy((IntPtr)((byte*)buffer + 20), fields, 0, 12);
                e.Add(new System.Xml.Linq.XAttribute("fields", Convert.ToBase64String(fields)), new System.Xml.Linq.XAttribute("group", node.Parent.Index));
            }
            // A language export writes the current language's texts, with CRLF line breaks from
            // TextOf.
            if (!config)
                e.Add(new System.Xml.Linq.XAttribute("name", TextOf(node, currentLanguage, false)), new System.Xml.Linq.XAttribute("details", TextOf(node, currentLanguage, true)));
            root.Add(e);
        }
        new System.Xml.Linq.XDocument(root).Save(path);
    }

    private void ImportData(bool config)
    {
        // No discard confirmation is asked. Exceptions from a malformed file are shown as an open
        // failure.
        string path = TrophyNative.PromptOpenFile(ExchangeFilter, null);
        if (path == null)
            return;
        try
        {
            ImportData(config, path);
        }
        catch (Exception e) when (e is IOException || e is XmlException || e is FormatException || e is ArgumentException || e is NullReferenceException)
        {
            MessageBox.Show(this, AppUtilities.GetFileOpenFailedMessage(path), AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>Config makes the groups and trophies as many as exported, puts each trophy in its group and takes their attributes; language sets the current language's texts.</summary>
    private void ImportData(bool config, string path)
    {
        // The root element must match the mode, or a FormatException is reported through the
        // caller.
        System.Xml.Linq.XElement root = System.Xml.Linq.XDocument.Load(path).Root;
        if (root.Name != (config ? "config" : "language"))
            throw new FormatException("not a " + root.Name + " file");
        List<System.Xml.Linq.XElement> nodes = new List<System.Xml.Linq.XElement>(root.Elements("node"));
        if (config)
        {
            // Groups are counted from ids starting with "Group ", and trophies are the elements
            // that have fields. groupOf and fields are indexed by trophy order in the file.
            byte[] header = Convert.FromBase64String((string)root.Attribute("header"));
            int groups = nodes.Count(n => ((string)n.Attribute("id")).StartsWith("Group "));
            List<System.Xml.Linq.XElement> trophies = nodes.Where(n => n.Attribute("fields") != null).ToList();
            int[] groupOf = trophies.Select(t => (int)t.Attribute("group")).ToArray();
            byte[][] fields = trophies.Select(t => Convert.FromBase64String((string)t.Attribute("fields"))).ToArray();
            // The language mask is kept across the header copy, so a config import never changes
            // the enabled languages. Bytes 0 to 19 of the native header keep their values.
            ulong languages = Header->Languages;
            System.Runtime.InteropServices.Marshal.Copy(header, 20, (IntPtr)((byte*)Header + 20), TrophyPack.HeaderSize - 20);
            Header->Languages = languages;
            // Groups are only ever added, so a pack with more groups than the file keeps the extra
            // ones. New trophies go to the last group, and surplus ones are removed from the end;
            // with 5 trophies and 3 in the file, trophies 4 and 3 go.
            while (GetGroupCount() < groups)
                AppendGroup();
            while (GetTrophyCount() < trophies.Count)
                AppendTrophy(GetGroupCount() - 1);
            while (GetTrophyCount() > trophies.Count)
                RemoveTrophy(GetTrophyCount() - 1);
            // Nodes are captured before anything moves, so each number refers to the trophy order
            // before rearrangement.
            List<TreeNode> trophyNodes = Enumerable.Range(0, trophies.Count).Select(GetTrophyNode).ToList();
            stopUiResponse = true;
            for (int number = 0; number < trophies.Count; number++)
            {
                // Each trophy is moved to the end of its file group in file order, so every group
                // ends up holding its trophies in file order.
                trophyNodes[number].Remove();
                GetGroupNode(groupOf[number]).Nodes.Add(trophyNodes[number]);
                System.Runtime.InteropServices.Marshal.Copy(fields[number], 0, (IntPtr)((byte*)BufferOf(trophyNodes[number]) + 20), 12);
            }
            stopUiResponse = false;
        }
        else
        {
            // Nodes are matched by NumberOf string, and nodes absent from the file are left
            // unchanged. All current texts are read and only one language is replaced, so SetTexts
            // rewrites the rest unchanged.
            foreach (TreeNode node in AllNodes())
            {
                System.Xml.Linq.XElement e = nodes.Find(n => (string)n.Attribute("id") == NumberOf(node));
                if (e == null)
                    continue;
                TrophyTexts texts = TextsOf(BufferOf(node), Header);
                // CRLF goes back to LF, reversing TextOf's conversion.
                string name = ((string)e.Attribute("name")).Replace("\r\n", "\n"), details = ((string)e.Attribute("details")).Replace("\r\n", "\n");
                if (currentLanguage == -1)
                {
                    texts.Name = name;
                    texts.Description = details;
                }
                else
                {
                    texts.Localized[currentLanguage] = new[] { name, details };
                }
                SetTexts(BufferOf(node), texts);
                // Only nodes with a parent are recaptioned, so the root keeps "Trophy Set".
                if (node.Parent != null)
                    node.Text = Caption(node);
            }
        }
        MarkModified();
        UpdateAll();
    }

    // ---- icons ----

    private void TabPageIcon_DragDrop(object sender, DragEventArgs e)
    {
        // Drops other than files are ignored. Each existing file is read whole and listed with an
        // empty target name, so it does not enter icons until a target is chosen.
        if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            return;
        foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
        {
            if (File.Exists(path))
            {
                byte[] data = File.ReadAllBytes(path);
                lviewCoFiles.Items.Add(new ListViewItem(new[] { "", Path.GetExtension(path).TrimStart('.').ToUpperInvariant(), path, data.Length.ToString("N0") }) { Tag = data });
            }
        }
    }

    /// <summary>Gives the selected file its target: ICON0[_yy] for the set, GRxxx[_yy] for a group, TROPxxx for a trophy.</summary>
    private void CtxtMenuCoFileSubset_Click(object sender, EventArgs e)
    {
        ToolStripMenuItem item = (ToolStripMenuItem)sender;
        ToolStripMenuItem owner = (ToolStripMenuItem)item.OwnerItem;
        if (lviewCoFiles.SelectedItems.Count != 1)
            return;
        int language = TrophyNative.GetLanguageIndex(item.Text);
        string suffix = language >= 0 ? "_" + language.ToString("D2") : "";
        string target;
        if (owner == ctxtMitemTropRootBase)
            target = "ICON0" + suffix;
        else if (owner == ctxtMitemTropItemBase)
            target = "TROP" + item.Text.TrimStart('#');
        else
            target = "GR" + owner.Text.TrimStart('#') + suffix;
        target += ".PNG";
        ListViewItem row = lviewCoFiles.SelectedItems[0];
        // The row's previous target is dropped so a file is stored under one name. Assigning
        // replaces any bytes already stored under the new name.
        if (row.Text.Length > 0)
            icons.Remove(row.Text);
        icons[target] = (byte[])row.Tag;
        row.Text = target;
        MarkModified();
        InvalidateIcons();
    }

    private void CtxtMitemDelete_Click(object sender, EventArgs e)
    {
        // Deleting a row also removes its target entry from icons.
        foreach (ListViewItem row in lviewCoFiles.SelectedItems)
        {
            if (row.Text.Length > 0)
                icons.Remove(row.Text);
            lviewCoFiles.Items.Remove(row);
        }
        MarkModified();
        InvalidateIcons();
    }

    private void UpdateCoFileView()
    {
        pboxCoPreview.Invalidate();
    }

    /// <summary>
    /// Null data draws nothing. The scale is the smaller of the width and height ratios, so the
    /// image fits without distortion: 256x256 in a 128x64 box gives min(0.5, 0.25) = 0.25, drawn at
    /// 64x64.
    /// </summary>
    private static void PaintScaled(PaintEventArgs e, Control box, byte[] data)
    {
        if (data == null)
            return;
        try
        {
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(data)))
            {
                float scale = Math.Min((float)box.ClientSize.Width / image.Width, (float)box.ClientSize.Height / image.Height);
                e.Graphics.DrawImage(image, 0, 0, image.Width * scale, image.Height * scale);
            }
        }
        catch (ArgumentException)
        {
        }
    }

    private void PboxCoPreview_Paint(object sender, PaintEventArgs e)
    {
        if (lviewCoFiles.SelectedItems.Count != 1)
            return;
        PaintScaled(e, pboxCoPreview, (byte[])lviewCoFiles.SelectedItems[0].Tag);
    }

    /// <summary>The selected node's icon: the set's ICON0, a group's GRxxx, a trophy's TROPxxx.</summary>
    private void PboxPageTIcon_Paint(object sender, PaintEventArgs e)
    {
        TreeNode node = GetSelectedNode();
        if (node == null || tviewMain.Nodes.Count == 0)
            return;
        string number = NumberOf(node);
        // "Set" maps to ICON0.PNG, and "Group 03" to GR003.PNG (the digits after "Group " padded
        // to three). A trophy "012" maps to TROP012.PNG. Only base names without a language suffix
        // are looked up.
        string target = number == "Set" ? "ICON0.PNG" : number.StartsWith("Group ") ? "GR" + number.Substring(6).PadLeft(3, '0') + ".PNG" : "TROP" + number + ".PNG";
        byte[] data;
        PaintScaled(e, pboxPageTIcon, icons.TryGetValue(target, out data) ? data : null);
    }

    private void RefreshSfmView() { }
}

public partial class TrophyCompareDialog
{
    public TrophyCompareDialog()
    {
        InitializeComponent();
        // The report goes under the system temp folder; EraseTemporaryFiles deletes that folder.
        labelTempPath.Text = Path.Combine(Path.GetTempPath(), "trophy-compare", "compare.html");
        AppUtilities.EnableHelpButton(this, new System.ComponentModel.CancelEventHandler(OnHelpButtonClicked));
        UpdateOutputControls();
        UpdateMoveButtons();
        UpdateCompareState();
    }

    /// <summary>
    /// A file counts as valid when TrophyPack.Read succeeds. The three listed exceptions give
    /// false, and any other propagates.
    /// </summary>
    private bool IsValidTrophyFile(string path)
    {
        try
        {
            TrophyPack.Read(path);
            return true;
        }
        catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
        {
            return false;
        }
    }

    private void EraseTemporaryFiles()
    {
        // Deletes the report's folder recursively, with everything in it.
        string dir = Path.GetDirectoryName(labelTempPath.Text);
        if (Directory.Exists(dir))
            Directory.Delete(dir, true);
    }

    private string SelectOutputFile()
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.Filter = "HTML files (*.html)|*.html|all files (*.*)|*.*";
            dialog.FileName = tboxOutPath.Text;
            dialog.FileOk += new System.ComponentModel.CancelEventHandler(OnSaveFileDialogFileOk);
            // Cancelling keeps the current output text.
            return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : tboxOutPath.Text;
        }
    }

    private bool IsValidOutputPath(string path)
    {
        // The path must be non-empty, must not be an existing directory, and its parent directory
        // must exist.
        return !string.IsNullOrEmpty(path) && !Directory.Exists(path) && Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(path)));
    }

    /// <summary>Compare writes the report of the listed packs; an unusable output path keeps the dialog open.</summary>
    private void OnCompareClosing(object sender, FormClosingEventArgs e)
    {
        // Only a close with OK writes a report. In temp mode the folder is created first so the
        // path check can pass.
        if (DialogResult != DialogResult.OK)
            return;
        string output = GetOutputPath();
        if (radioSaveTemp.Checked)
            Directory.CreateDirectory(Path.GetDirectoryName(output));
        if (!IsValidOutputPath(output))
        {
            MessageBox.Show(this, AppUtilities.GetFileSaveFailedMessage(output), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            e.Cancel = true;
            return;
        }
        List<string> paths = new List<string>();
        foreach (ListViewItem item in lviewList.Items)
            paths.Add(item.Text);
        // Paths are taken from the list items' text in list order, and the report is written as
        // UTF-8.
        File.WriteAllText(output, Report(paths), Encoding.UTF8);
    }

    /// <summary>An HTML table of the packs' trophies side by side; a row whose packs differ is marked.</summary>
    public static string Report(List<string> paths)
    {
        // Packs that fail with IOException or InvalidDataException become null and show "-" cells;
        // other exceptions propagate.
        List<TrophyPack> packs = paths.ConvertAll(p => { try { return TrophyPack.Read(p); } catch (Exception e) when (e is IOException || e is InvalidDataException) { return null; } });
        StringBuilder html = new StringBuilder("<html><body><h1>Trophy Pack Comparison</h1><table border=\"1\"><tr><th>No</th>");
        foreach (string p in paths)
            html.AppendFormat("<th>{0}</th>", System.Net.WebUtility.HtmlEncode(Path.GetFileName(p)));
        html.Append("<th>Differs</th></tr>");
        // The row count is the largest trophy count. Paths must be non-empty, because Max throws
        // InvalidOperationException on an empty list.
        int rows = packs.Max(p => p == null ? 0 : p.Trophies.Count());
        for (int i = 0; i < rows; i++)
        {
            List<string> cells = packs.ConvertAll(p =>
            {
                PackTrophy t = p == null ? null : p.Trophies.ElementAtOrDefault(i);
                return t == null ? "-" : string.Format("{0} ({1}{2})", t.Texts.Name, PackTrophy.GradeName(t.Grade), t.Hidden ? ", hidden" : "");
            });
            // A row differs when any two cells differ. With packs of 3 and 2 trophies, row 2
            // compares a trophy's text with "-" and is marked DIFFERENT.
            bool differs = cells.Distinct().Count() > 1;
            // Rows are numbered with three digits, from 000.
            html.AppendFormat("<tr><td>{0:D3}</td>", i);
            foreach (string c in cells)
                html.AppendFormat("<td>{0}</td>", System.Net.WebUtility.HtmlEncode(c));
            html.AppendFormat("<td>{0}</td></tr>", differs ? "DIFFERENT" : "");
        }
        return html.Append("</table></body></html>").ToString();
    }
}
