using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

/// <summary>The component tab of ISO projects, and the nested project dialog.</summary>
public partial class MainView
{
    /// <summary>Lists the components: both layers in the first list, or one list per layer when split.</summary>
    protected void RefreshComponentList()
    {
        Project project = CurrentProject;
        UpdateLayerBoxes();
        lviewCompoL0.Items.Clear();
        lviewCompoL1.Items.Clear();
        buttonDelete.Enabled = buttonSetup.Enabled = false;
        if (project == null) {
            return;
        }
        checkCompoMoveOuter.Checked = project.ComponentsOuter;
        for (int i = 0; i < project.Components.Count; i++) {
            ProjectComponent c = project.Components[i];
            ListView list = (checkCompoSplitLayer.Checked && c.Layer == 1) ? lviewCompoL1 : lviewCompoL0;
            ListViewItem item = new ListViewItem(new[] { "Layer" + c.Layer, c.IsProject ? "Project" : "Package", c.Label, c.Path,
                File.Exists(c.Path) ? "OK" : "File not found" });
            item.Tag = new IntPair(c.Layer, i);
            list.Items.Add(item);
        }
    }

    protected unsafe ProjectComponent SelectedComponent()
    {
        int layer, index;
        GetSelectedIds(&layer, &index);
        return index < 0 ? null : CurrentProject.Components[index];
    }

    protected void ComponentsChanged()
    {
        RaiseModified();
        RefreshComponentList();
        RefreshLayoutLists();
    }

    /// <summary>Adds a package file or a project as a component on layer 0, or on the layer of the list in use.</summary>
    protected void AddComponent()
    {
        using (OpenFileDialog dialog = new OpenFileDialog()) {
            dialog.Filter = "Packages and Projects (*.pkg;*.gp4)|*.pkg;*.gp4|all files (*.*)|*.*";
            if (dialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            AddComponent(dialog.FileName, lviewCompoL1.Focused ? 1 : 0);
        }
    }

    public void AddComponent(string path, int layer)
    {
        CurrentProject.Components.Add(new ProjectComponent { Path = path, Layer = layer,
            IsProject = string.Equals(Path.GetExtension(path), ".gp4", StringComparison.OrdinalIgnoreCase) });
        ComponentsChanged();
    }

    protected void DeleteComponent()
    {
        ProjectComponent c = SelectedComponent();
        if (c != null) {
            CurrentProject.Components.Remove(c);
            ComponentsChanged();
        }
    }

    /// <summary>A nested project opens in its own window; a package is replaced by another file.</summary>
    protected void SetupComponent()
    {
        ProjectComponent c = SelectedComponent();
        if (c == null) {
            return;
        }
        if (c.IsProject) {
            OpenNestedProject(c);
            return;
        }
        using (OpenFileDialog dialog = new OpenFileDialog()) {
            dialog.Filter = "Packages (*.pkg)|*.pkg|all files (*.*)|*.*";
            dialog.FileName = c.Path;
            if (dialog.ShowDialog(this) == DialogResult.OK) {
                c.Path = dialog.FileName;
                ComponentsChanged();
            }
        }
    }

    /// <summary>Option 0: the layer-0 components go to the outer edge of the disc.</summary>
    protected void SetComponentOption(int option, bool value)
    {
        Project project = CurrentProject;
        if (option != 0 || project == null || project.ComponentsOuter == value) {
            return;
        }
        project.ComponentsOuter = value;
        ComponentsChanged();
    }

    /// <summary>A component whose file is missing is an error.</summary>
    protected bool HasComponentError(ref string message)
    {
        List<string> missing = CurrentProject.Components.FindAll(c => !File.Exists(c.Path)).ConvertAll(c => c.Path);
        if (missing.Count == 0) {
            return false;
        }
        message = string.Join("\r\n", missing.ToArray());
        return true;
    }

    private void lviewCompo_DragOver(object sender, DragEventArgs e)
    {
        e.Effect = e.Data.GetDataPresent(typeof(ListView.SelectedIndexCollection)) && (lviewCompoL0.Focused || lviewCompoL1.Focused)
            ? DragDropEffects.Move : DragDropEffects.None;
    }

    /// <summary>The dragged component moves before the one under the cursor, onto that list's layer when split.</summary>
    private unsafe void lviewCompo_DragDrop(object sender, DragEventArgs e)
    {
        ListView target = (ListView)sender;
        ProjectComponent moved = SelectedComponent();
        if (moved == null) {
            return;
        }
        System.Drawing.Point p = target.PointToClient(new System.Drawing.Point(e.X, e.Y));
        ListViewItem hover = target.GetItemAt(p.X, p.Y);
        List<ProjectComponent> components = CurrentProject.Components;
        ProjectComponent before = hover == null ? null : components[((IntPair)hover.Tag).Second];
        if (before == moved) {
            return;
        }
        components.Remove(moved);
        components.Insert(before == null ? components.Count : components.IndexOf(before), moved);
        if (checkCompoSplitLayer.Checked) {
            moved.Layer = target == lviewCompoL1 ? 1 : 0;
        }
        ComponentsChanged();
    }

    /// <summary>The nested project of the selected layout row, or of the selected component.</summary>
    protected void OpenNestedProjectDialog()
    {
        ListView list = cmenu.SourceControl as ListView;
        List<ProjectEntry> rows = IsOwnerDrawList(list) ? SelectedLayoutFiles(list) : new List<ProjectEntry>();
        ProjectComponent c = rows.Count == 1 ? rows[0].Component : SelectedComponent();
        if (c != null && c.IsProject) {
            OpenNestedProject(c);
        }
    }

    /// <summary>Opens the nested project in its own window, placed by the main window's position and size.</summary>
    protected unsafe void OpenNestedProject(ProjectComponent c)
    {
        Project nested;
        try {
            nested = ProjectFile.Load(c.Path);
        }
        catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException || e is FormatException || e is ArgumentException) {
            MessageBox.Show(this, AppUtilities.GetFileOpenFailedMessage(c.Path), AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
        using (NestedProjectDialog dialog = new NestedProjectDialog(c.Path, c.Label, nested.Handle)) {
            if (GetSizeWidth() > 0 && GetSizeHeight() > 0) {
                dialog.StartPosition = FormStartPosition.Manual;
                dialog.Location = new System.Drawing.Point(GetPointX() + 40, GetPointY() + 40);
                dialog.Size = new System.Drawing.Size(GetSizeWidth(), GetSizeHeight());
            }
            dialog.ShowDialog(this);
            if (dialog.IsSaved() || dialog.IsModified()) {
                c.Path = dialog.GetProjectPath() ?? c.Path;
                ComponentsChanged();
            }
        }
    }
}

public partial class NestedProjectDialog
{
    /// <summary>The window's title: the product and the nested project's type.</summary>
    protected unsafe string BuildTitleBase(ItemHandle* handle)
    {
        Project project = Project.Of(handle);
        return AppUtilities.GetProductName() + " - " + GenProjSetting.projTypeToInfoStr(project.Type, project.Flag);
    }
}
