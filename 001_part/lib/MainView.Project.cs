using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The project editor's view over the project model: creating a project and showing its tree.
/// </summary>
public partial class MainView
{
    protected unsafe Project CurrentProject
    {
        get { return Project.Of(GetCurrentItem()); }
    }

    /// <summary>Creates a project of the type and flag and shows it.</summary>
    public unsafe void NewProject(int type, uint flag)
    {
        Project project = new Project(type, flag);
        SetViewMode(type, (flag & 1) != 0, (flag & 2) != 0);
        LoadItems(project.Handle);
    }

    /// <summary>The tabs and disc choice a project type has: ISO projects place components on the disc, package projects assign chunks.</summary>
    public void SetViewMode(int type, bool multiDisc, bool compilation)
    {
        bool iso = type < 9 || type > 15;
        // Mono keeps the selected index while tabs are removed or inserted, so the Directory tab is selected before and after.
        tabMain.SelectedTab = tabPageDir;
        if (!iso) {
            tabMain.TabPages.Remove(tabPageCompo);
        }
        else if (!tabMain.TabPages.Contains(tabPageCompo)) {
            tabMain.TabPages.Insert(0, tabPageCompo);
        }
        if (iso) {
            tabMain.TabPages.Remove(tabPageChunk);
        }
        else if (!tabMain.TabPages.Contains(tabPageChunk)) {
            tabMain.TabPages.Add(tabPageChunk);
        }
        tscboxDisc.Visible = multiDisc;
        tabMain.SelectedTab = tabPageDir;
        // Mono keeps the toolbar where InitializeListViews put it, below its panel's only row.
        toolStrip.Location = new System.Drawing.Point(0, 0);
    }

    /// <summary>Refreshes the project label of the toolbar and the view's lists.</summary>
    public void RefreshContents(bool keepSelection)
    {
        Project project = CurrentProject;
        if (project == null) {
            RaiseDisableUpdateCapacity();
            return;
        }
        tslabelProj.Text = GenProjSetting.projTypeToInfoStr(project.Type, project.Flag);
        RaiseEnableUpdateCapacity();
        // PlayGo System Setting, the chunk tab, chunk definitions and sorting by chunk order are for package projects.
        if (project.IsPackage) {
            RaiseEnablePlayGoChunk();
            RaiseEnableSortExtent();
            RaiseEnableImportChunkDef();
            RaiseEnableExportChunkDef();
            PopulateDiscCombos();
        }
        else {
            RaiseDisablePlayGoChunk();
            RaiseDisableSortExtent();
            RaiseDisableImportChunkDef();
            RaiseDisableExportChunkDef();
        }
        RefreshTreeSelection(keepSelection);
    }

    /// <summary>Opens a project file, or builds a new project from a chunk definition; 0 on success.</summary>
    public unsafe int LoadProject(string path, bool isChunkDef)
    {
        Project project;
        try {
            project = isChunkDef ? ProjectFile.LoadChunks(path) : ProjectFile.Load(path);
        }
        catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException || e is FormatException || e is ArgumentException) {
            MessageBox.Show(AppUtilities.GetFileOpenFailedMessage(path), AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return -1;
        }
        SetViewMode(project.Type, (project.Flag & 1) != 0, (project.Flag & 2) != 0);
        LoadItems(project.Handle);
        return 0;
    }

    /// <summary>Writes the project ("gp4") or its chunk definition ("playgo-chunks"); 0 on success.</summary>
    public int SaveProjectFile(string path, string format)
    {
        try {
            if (format == "gp4") {
                ProjectFile.Save(CurrentProject, path);
                RaiseSaved();
            }
            else if (format == "playgo-chunks") {
                ProjectFile.SaveChunks(CurrentProject, path);
            }
            else {
                return -1;
            }
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException) {
            MessageBox.Show(AppUtilities.GetFileSaveFailedMessage(path), AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return -1;
        }
        return 0;
    }

    /// <summary>Project Setting: OK with a change marks the project modified.</summary>
    public void ShowProjectSettings()
    {
        using (ProjectSettingDialog dialog = new ProjectSettingDialog(CurrentProject)) {
            if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Apply()) {
                RaiseModified();
                RefreshContents(true);
            }
        }
    }

    /// <summary>Launches the image checker.</summary>
    public void RunChecker()
    {
        new MainDialog().Show();
    }

    public void ClearTree()
    {
        ResetDirectoryTree();
    }

    /// <summary>The user's guide topic of the project's type.</summary>
    public void ShowHelp()
    {
        Project project = CurrentProject;
        AppUtilities.ShowHelp((project == null || project.IsPackage) ? 14002 : 14003);
    }

    private void panelHelpIcon_Click(object sender, EventArgs e)
    {
        ShowHelp();
    }

}
