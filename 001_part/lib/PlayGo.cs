/*
 * Edits PlayGo chunks and scenarios. The chunk dialog holds its chunk array through the _chunkInfo
 * pointer and replaces that array whenever a chunk is added or deleted. Its language check list
 * mirrors the selected chunk's bitmap. MainView copies the project's chunks, languages and
 * scenarios into locals and gives the dialog their addresses. It writes them back only on OK with
 * a change.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public unsafe partial class ChunkInfoDialog
{
	/// <summary>
	/// Set while SetupChunkLangList checks items, so the ItemCheck handler ignores those
	/// programmatic changes.
	/// </summary>
	private bool settingChunkLangs;

	/// <summary>Appends a chunk record with an empty language bitmap.</summary>
	private void AddChunk(int id, string label, int group, bool used)
	{
		ChunkInfo chunk = new ChunkInfo();
		chunk.IsUsed = used;
		chunk.ScenarioSlot = 65535;
		chunk.ChunkId = id;
		chunk.GroupIndex = group;
		chunk.Label = label;
		// Memory from AllocHGlobal is not zeroed, so the next line clears the new bitmap.
		chunk.Bitmap = (ChunkBitmap*)Marshal.AllocHGlobal(sizeof(ChunkBitmap));
		*chunk.Bitmap = new ChunkBitmap();
		// The array grows by copying; with 3 chunks, a 4-slot array is built and the new chunk
		// lands at index 3.
		ChunkInfo[] grown = new ChunkInfo[(*_chunkInfo).Length + 1];
		(*_chunkInfo).CopyTo(grown, 0);
		grown[grown.Length - 1] = chunk;
		*_chunkInfo = grown;
	}

	private void DeleteChunk(int index)
	{
		ChunkInfo[] shrunk = new ChunkInfo[(*_chunkInfo).Length - 1];
		// Deleting index 1 of 4 copies slot 0, then slots 2 and 3 into slots 1 and 2; index must
		// be within the array.
		Array.Copy(*_chunkInfo, 0, shrunk, 0, index);
		Array.Copy(*_chunkInfo, index + 1, shrunk, index, shrunk.Length - index);
		*_chunkInfo = shrunk;
	}

	/// <summary>
	/// The language id is kept in the Tag of the menu item whose text matches the name, or -1 when
	/// no item matches.
	/// </summary>
	private static int LangOf(ToolStripItemCollection langs, string name)
	{
		foreach (ToolStripItem item in langs)
		{
			if (item.Text == name)
				return Convert.ToInt32(item.Tag);
		}
		return -1;
	}

	/// <summary>Checks the supported languages the selected chunk has.</summary>
	private void SetupChunkLangList()
	{
		TreeNode node = tviewChunkList.SelectedNode;
		// Nodes without a parent are not chunks, so every box is cleared when one is selected.
		ChunkInfo chunk = (node == null || node.Parent == null) ? null : (ChunkInfo)node.Tag;
		settingChunkLangs = true;
		for (int i = 0; i < checkedLBoxChunkLang.Items.Count; i++)
		{
			int lang = LangOf(cmenuLangs.Items, (string)checkedLBoxChunkLang.Items[i]);
			checkedLBoxChunkLang.SetItemChecked(i, chunk != null && IsLangBitSet(chunk.Bitmap, lang));
		}
		settingChunkLangs = false;
	}

	private void checkedLBoxChunkLang_ItemCheck(object sender, ItemCheckEventArgs e)
	{
		TreeNode node = tviewChunkList.SelectedNode;
		if (settingChunkLangs || node == null || node.Parent == null)
			return;
		ChunkInfo chunk = (ChunkInfo)node.Tag;
		// ItemCheck fires before the item's state changes, so the new state is read from
		// e.NewValue.
		SetLangBit(chunk.Bitmap, LangOf(cmenuLangs.Items, (string)checkedLBoxChunkLang.Items[e.Index]), e.NewValue != CheckState.Checked);
		MarkDirty();
	}
}

public partial class PlayGoChunkCountSettingDialog
{
	/// <summary>The typed count, or -1 when it is no number.</summary>
	public int GetChunkCount()
	{
		int count;
		// "12" gives 12, and "" or "abc" gives -1.
		return int.TryParse(NumChunksBox.Text, out count) ? count : -1;
	}
}

/// <summary>PlayGo System Setting: the project's chunks and scenarios in ChunkInfoDialog.</summary>
public partial class MainView
{
    public unsafe void ShowPlayGoSettings()
    {
        Project project = CurrentProject;
        if (project == null || !project.IsPackage) {
            return;
        }
        // Each chunk gets its own unmanaged bitmap copy, so edits in the dialog leave the project
        // alone until they are written back.
        ChunkInfoDialog.ChunkInfo[] chunks = project.Chunks.ConvertAll(c => ToChunkInfo(c)).ToArray();
        ChunkBitmap languages = new ChunkBitmap();
        Marshal.Copy(project.SupportedLanguages, 0, (IntPtr)(&languages), 8);
        ushort defaultLanguage = project.DefaultLanguage;
        ArrayList scenarios = new ArrayList();
        foreach (ChunkInfoDialog.ScenarioInfo s in project.Scenarios) {
            // Scenarios are deep-copied for the same reason.
            scenarios.Add(CopyScenario(s));
        }
        int numScenarios = scenarios.Count;
        int defaultScenario = project.DefaultScenario;
        // The dialog writes through these addresses. Because adding or deleting a chunk replaces
        // the array, the loop below reads whatever array chunks holds at that point.
        using (ChunkInfoDialog dialog = new ChunkInfoDialog(project.ChunkCount, &chunks, project.TypeCode, &languages,
                &defaultLanguage, &scenarios, &numScenarios, &defaultScenario)) {
            // Cancel, or OK with no change, returns before anything in the project is touched.
            if (dialog.ShowDialog(this) != DialogResult.OK || !dialog.IsModified()) {
                return;
            }
            project.ChunkCount = dialog.GetChunkCount();
        }
        // The project's chunk list is rebuilt from the dialog's final array.
        project.Chunks.Clear();
        foreach (ChunkInfoDialog.ChunkInfo c in chunks) {
            project.Chunks.Add(FromChunkInfo(c));
        }
        Marshal.Copy((IntPtr)(&languages), project.SupportedLanguages, 0, 8);
        project.DefaultLanguage = defaultLanguage;
        project.Scenarios = scenarios;
        project.DefaultScenario = defaultScenario;
        RaiseModified();
        RefreshContents(true);
    }

    private static unsafe ChunkInfoDialog.ChunkInfo ToChunkInfo(ProjectChunk c)
    {
        ChunkInfoDialog.ChunkInfo info = new ChunkInfoDialog.ChunkInfo();
        info.IsUsed = c.IsUsed;
        info.ScenarioSlot = c.ScenarioSlot;
        info.ChunkId = c.Id;
        info.Kind = c.Kind;
        info.GroupIndex = c.Location;
        info.Label = c.Label;
        info.Bitmap = (ChunkBitmap*)Marshal.AllocHGlobal(8);
        Marshal.Copy(c.Languages, 0, (IntPtr)info.Bitmap, 8);
        return info;
    }

    private static unsafe ProjectChunk FromChunkInfo(ChunkInfoDialog.ChunkInfo info)
    {
        ProjectChunk c = new ProjectChunk { Id = info.ChunkId, Label = info.Label, Location = info.GroupIndex, IsUsed = info.IsUsed,
            ScenarioSlot = info.ScenarioSlot, Kind = info.Kind };
        Marshal.Copy((IntPtr)info.Bitmap, c.Languages, 0, 8);
        return c;
    }

    public static ChunkInfoDialog.ScenarioInfo CopyScenario(ChunkInfoDialog.ScenarioInfo s)
    {
        // MemberwiseClone is protected, so it is called through reflection. That copy is shallow,
        // so the lists are replaced next to stop the copy sharing them with the source.
        ChunkInfoDialog.ScenarioInfo copy = (ChunkInfoDialog.ScenarioInfo)s.GetType().GetMethod("MemberwiseClone",
            System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(s, null);
        copy.ChunkIds = new ArrayList(s.ChunkIds);
        copy.LanguageNames = new ArrayList();
        foreach (ChunkInfoDialog.ScenarioName name in s.LanguageNames) {
            copy.LanguageNames.Add(new ChunkInfoDialog.ScenarioName { LanguageId = name.LanguageId, Name = name.Name });
        }
        return copy;
    }
}
