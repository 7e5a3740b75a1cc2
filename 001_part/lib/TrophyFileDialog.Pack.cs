using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>The trophy pack utility's data: the tree of the set, its groups and trophies, and the .trp file.</summary>
public unsafe partial class TrophyFileDialog
{
    private const string PackMagic = "TRPK";

    private static PackBuffer* BufferOf(TreeNode node)
    {
        return (PackBuffer*)((NodeTag)node.Tag).Handle.ToPointer();
    }

    private PackHeader* Header
    {
        get { return (PackHeader*)GetRootTag().Handle.ToPointer(); }
    }

    private static string NameOf(PackBuffer* node)
    {
        return TrophyNative.Text(node->Name).Replace("\n", "\r\n");
    }

    /// <summary>A node's caption: its name, or its number while it has none.</summary>
    private string Caption(TreeNode node)
    {
        string name = NameOf(BufferOf(node));
        return name.Length > 0 ? name : NumberOf(node);
    }

    private TreeNode NewNode(int kind, NodeTag tag)
    {
        tag.Handle = (IntPtr)TrophyNative.NewNode(kind);
        return new TreeNode("") { Tag = tag };
    }

    /// <summary>An empty pack: the set and its base game group.</summary>
    private void ResetData()
    {
        FreeTree();
        TreeNode root = NewNode(TrophyNative.KindSet, new RootTag());
        root.Text = "Trophy Set";
        PackHeader* header = (PackHeader*)((NodeTag)root.Tag).Handle.ToPointer();
        header->Platform = 4;
        header->OutputFormat = 3;
        header->Policy = 1;
        TrophyNative.CopyString(header->Version, "01.00", 16);
        tviewMain.Nodes.Add(root);
        AppendGroup();
        selectedNodeId = 0x00010000;
        currentLanguage = -1;
        ShowLanguageTabs();
        tviewMain.ExpandAll();
    }

    /// <summary>Empties the tree, then frees its nodes (the tree is cleared first, as clearing selects).</summary>
    private void FreeTree()
    {
        List<TreeNode> nodes = tviewMain.Nodes.Count > 0 ? AllNodes() : new List<TreeNode>();
        stopUiResponse = true;
        tviewMain.Nodes.Clear();
        stopUiResponse = false;
        foreach (TreeNode node in nodes)
            TrophyNative.FreeNode(BufferOf(node));
    }

    private void AppendGroup()
    {
        TreeNode group = NewNode(TrophyNative.KindGroup, new LanguageTag());
        GetRootNode().Nodes.Add(group);
        group.Text = Caption(group);
        FillNumberCombo();
        MarkModified();
    }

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
        comboPageTLang.Items.Add(TrophyNative.GetLanguageName(-1));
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
            foreach (TreeNode node in AllNodes())
                TrophyNative.RemoveLocalized(BufferOf(node), language);
            if (currentLanguage == language)
                currentLanguage = -1;
        }
        ShowLanguageTabs();
        MarkModified();
        UpdateAll();
    }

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
        stopEvaluateText = true;
        bool valid = currentLanguage != -3 && GetSelectedNode() != null;
        tboxPageTName.Enabled = tboxPageTDesc.Enabled = valid;
        tboxPageTName.Text = valid ? TextOf(GetSelectedNode(), currentLanguage, false) : "";
        tboxPageTDesc.Text = valid ? TextOf(GetSelectedNode(), currentLanguage, true) : "";
        stopEvaluateText = false;
    }

    private static readonly string[] Grades = { "Gold", "Silver", "Bronze", "Platinum" };

    private string AttributesOf(TreeNode node)
    {
        PackBuffer* buffer = BufferOf(node);
        if (buffer->Kind != TrophyNative.KindTrophy)
            return "";
        byte* entry = (byte*)buffer;
        int grade = *(int*)(entry + TrophyGradeOffset);
        return (grade >= 0 && grade < Grades.Length ? Grades[grade] : "?") + (*(entry + TrophyHiddenOffset) != 0 ? ", Hidden" : "");
    }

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
        List<TreeNode> nodes = checkPageTAllTrop.Checked ? AllNodes() : new List<TreeNode>();
        if (!checkPageTAllTrop.Checked && GetSelectedNode() != null)
            nodes.Add(GetSelectedNode());
        foreach (TreeNode node in nodes)
        {
            foreach (int lang in languages)
            {
                if (lang == -3)
                    continue;
                lviewPageT.Items.Add(new ListViewItem(new[] { NumberOf(node), TrophyNative.GetLanguageName(lang), "",
                    AttributesOf(node), TextOf(node, lang, false), TextOf(node, lang, true) }));
            }
        }
        lviewPageT.EndUpdate();
        stopEvaluateList = false;
    }

    private void RefreshDetailView(int mode)
    {
        pboxPageTIcon.Invalidate();
    }

    /// <summary>The output formats the platform row offers: 1 for PS3, 2 for PS Vita, 3 for PS4, in each combination; the given one is selected if offered.</summary>
    private void UpdateOutputFormatCombo(int platformRow, int format)
    {
        int[][] offered = { new[] { 1 }, new[] { 2 }, new[] { 3 }, new[] { 1, 2 }, new[] { 1, 3 }, new[] { 2, 3 }, new[] { 1, 2, 3 } };
        string[] names = { "", "Format 1 (PS3)", "Format 2 (PS Vita)", "Format 3 (PS4)" };
        comboRootOutputFormat.Items.Clear();
        if (platformRow < 0 || platformRow >= offered.Length)
            return;
        foreach (int f in offered[platformRow])
            comboRootOutputFormat.Items.Add(names[f]);
        int index = Array.IndexOf(offered[platformRow], format);
        comboRootOutputFormat.SelectedIndex = index >= 0 ? index : 0;
    }

    // ---- the .trp file ----

    private void OpenTrophyPack(string path)
    {
        if (path == null)
        {
            if (!ConfirmDiscard())
                return;
            path = TrophyNative.PromptOpenFile("Trophy Pack files (*.trp)|*.trp|all files (*.*)|*.*", currentFile);
            if (path == null)
                return;
        }
        try
        {
            ReadPack(path);
        }
        catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
        {
            MessageBox.Show(this, AppUtilities.GetFormattedResource(path), "Trophy Pack File Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
        currentFile = path;
        selectedNodeId = 0x00010000;
        currentLanguage = -1;
        ShowLanguageTabs();
        FillNumberCombo();
        tviewMain.ExpandAll();
        UpdateAll();
        MarkSaved();
    }

    /// <summary>Saves the pack (version 0x0101, or 0x0100 for the old format); null asks for a file.</summary>
    private void SaveTrophyPack(string path, int version, bool current)
    {
        if (path == null || path.Length == 0)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Trophy Pack files (*.trp)|*.trp|all files (*.*)|*.*";
                dialog.FileName = currentFile;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                path = dialog.FileName;
            }
        }
        try
        {
            WritePack(path, version);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            MessageBox.Show(this, AppUtilities.GetFormattedSdkMessage(path), "Trophy Pack File Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
        if (current)
        {
            currentFile = path;
            MarkSaved();
        }
    }

    private static void WriteTexts(BinaryWriter w, PackBuffer* buffer, PackHeader* header)
    {
        w.Write(TrophyNative.Text(buffer->Name));
        w.Write(TrophyNative.Text(buffer->Description));
        for (int lang = 0; lang < TrophyNative.GetLanguageCount(); lang++)
        {
            if (!TrophyNative.IsLanguageEnabled(header, lang))
                continue;
            w.Write(TrophyNative.GetLocalizedName(buffer, lang));
            w.Write(TrophyNative.GetLocalizedDescription(buffer, lang));
        }
    }

    private static void ReadTexts(BinaryReader r, PackBuffer* buffer, PackHeader* header)
    {
        sbyte* text = (sbyte*)TrophyNative.Alloc(2048);
        TrophyNative.CopyString(text, r.ReadString(), 2048);
        TrophyNative.SetName(buffer, text);
        TrophyNative.CopyString(text, r.ReadString(), 2048);
        TrophyNative.SetDescription(buffer, text);
        for (int lang = 0; lang < TrophyNative.GetLanguageCount(); lang++)
        {
            if (!TrophyNative.IsLanguageEnabled(header, lang))
                continue;
            TrophyNative.CopyString(text, r.ReadString(), 2048);
            TrophyNative.SetLocalizedName(buffer, lang, text);
            TrophyNative.CopyString(text, r.ReadString(), 2048);
            TrophyNative.SetLocalizedDescription(buffer, lang, text);
        }
        TrophyNative.Free(text);
    }

    /// <summary>The pack: "TRPK", version, the set's 104 bytes, its texts, then each group with its texts and trophies (32 bytes and texts).</summary>
    private void WritePack(string path, int version)
    {
        using (BinaryWriter w = new BinaryWriter(File.Create(path), Encoding.UTF8))
        {
            PackHeader* header = Header;
            w.Write(Encoding.ASCII.GetBytes(PackMagic));
            w.Write(version);
            byte[] raw = new byte[sizeof(PackHeader)];
            System.Runtime.InteropServices.Marshal.Copy((IntPtr)header, raw, 0, raw.Length);
            Array.Clear(raw, 4, 16);
            w.Write(raw);
            WriteTexts(w, (PackBuffer*)header, header);
            w.Write(GetGroupCount());
            for (int group = 0; group < GetGroupCount(); group++)
            {
                WriteTexts(w, BufferOf(GetGroupNode(group)), header);
                w.Write(GetGroupTrophyCount(group));
                for (int index = 0; index < GetGroupTrophyCount(group); index++)
                {
                    PackBuffer* trophy = BufferOf(GetGroupTrophyNode(group, index));
                    byte[] fields = new byte[TrophyNative.TrophySize - 20];
                    System.Runtime.InteropServices.Marshal.Copy((IntPtr)((byte*)trophy + 20), fields, 0, fields.Length);
                    w.Write(fields);
                    WriteTexts(w, trophy, header);
                }
            }
        }
    }

    private void ReadPack(string path)
    {
        using (BinaryReader r = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
        {
            try
            {
                if (Encoding.ASCII.GetString(r.ReadBytes(4)) != PackMagic)
                    throw new InvalidDataException("not a trophy pack");
                r.ReadInt32();
                byte[] raw = r.ReadBytes(sizeof(PackHeader));
                if (raw.Length != sizeof(PackHeader))
                    throw new InvalidDataException("truncated trophy pack");
                FreeTree();
                TreeNode root = NewNode(TrophyNative.KindSet, new RootTag());
                root.Text = "Trophy Set";
                PackHeader* header = (PackHeader*)((NodeTag)root.Tag).Handle.ToPointer();
                System.Runtime.InteropServices.Marshal.Copy(raw, 0, (IntPtr)header, raw.Length);
                header->Buffer.Kind = TrophyNative.KindSet;
                tviewMain.Nodes.Add(root);
                ReadTexts(r, (PackBuffer*)header, header);
                int groups = r.ReadInt32();
                for (int group = 0; group < groups; group++)
                {
                    TreeNode groupNode = NewNode(TrophyNative.KindGroup, new LanguageTag());
                    root.Nodes.Add(groupNode);
                    ReadTexts(r, BufferOf(groupNode), header);
                    groupNode.Text = Caption(groupNode);
                    int trophies = r.ReadInt32();
                    for (int index = 0; index < trophies; index++)
                    {
                        TreeNode trophyNode = NewNode(TrophyNative.KindTrophy, new TrophyTag());
                        byte[] fields = r.ReadBytes(TrophyNative.TrophySize - 20);
                        System.Runtime.InteropServices.Marshal.Copy(fields, 0, (IntPtr)((byte*)BufferOf(trophyNode) + 20), fields.Length);
                        groupNode.Nodes.Add(trophyNode);
                        ReadTexts(r, BufferOf(trophyNode), header);
                        trophyNode.Text = Caption(trophyNode);
                    }
                }
            }
            catch (EndOfStreamException)
            {
                throw new InvalidDataException("truncated trophy pack");
            }
        }
    }

    // ---- description files, import/export, icons and the SFM view come with their own issue ----

    private void OpenDescriptionFile(string path) { }
    private void SaveDescriptionFile(string path, int version) { }
    private void ImportData(bool config) { }
    private void ExportData(bool config, int version) { }
    private void RefreshSfmView() { }
    private void UpdateCoFileView() { }
    private void TabPageIcon_DragDrop(object sender, DragEventArgs e) { }
    private void CtxtMenuCoFileSubset_Click(object sender, EventArgs e) { }
    private void CtxtMitemDelete_Click(object sender, EventArgs e) { }
    private void PboxCoPreview_Paint(object sender, PaintEventArgs e) { }
    private void PboxPageTIcon_Paint(object sender, PaintEventArgs e) { }
}

public partial class TrophyCompareDialog
{
    private bool IsValidTrophyFile(string path) { return false; }
    private void EraseTemporaryFiles() { }
    private string SelectOutputFile() { return null; }
    private bool IsValidOutputPath(string path) { return false; }
}
