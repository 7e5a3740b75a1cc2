using System;
using System.IO;
using System.Windows.Forms;

/// <summary>Build Image: the package or ISO image of the project, in the one image container.</summary>
public partial class MainView
{
    public void BuildImage()
    {
        Project project = CurrentProject;
        string source = GetAltPath();
        string dir = source != null ? Path.GetDirectoryName(Path.GetFullPath(source)) : Directory.GetCurrentDirectory();
        string name = project.ContentId.Length > 0 ? project.ContentId : Path.GetFileNameWithoutExtension(source ?? "project");
        using (BuildStartDialog dialog = new BuildStartDialog(project.Type, 0, false)) {
            string[] isoPaths = new string[Math.Max(project.Mdids.Length, 1)];
            for (int disc = 0; disc < isoPaths.Length; disc++) {
                isoPaths[disc] = Path.Combine(dir, name + (isoPaths.Length > 1 ? "-disc" + (disc + 1) : "") + (dialog.IsCompress() ? ".ciso" : ".iso"));
            }
            dialog.SetSourcePath(source);
            dialog.SetOutputPaths(isoPaths);
            dialog.SetContentId(project.ContentId);
            dialog.SetTargetDirectory(dir);
            dialog.SetOptionBits(0);
            dialog.SetMovePkg(false);
            if (dialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            string result;
            try {
                result = Build(project, dialog);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) {
                MessageBox.Show(this, "Build failed: " + e.Message, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show(this, "Build succeeded: " + result, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>Writes what the dialog chose; the paths written.</summary>
    protected string Build(Project project, BuildStartDialog dialog)
    {
        uint options = (dialog.IsSkipDigest() ? ImageContainer.OptionSkipDigest : 0)
            | (dialog.IsModPkg() ? ImageContainer.OptionModifiable : 0)
            | ((dialog.GetOptionBits() & 1) != 0 ? ImageContainer.OptionRegion : 0)
            | (dialog.IsMovePkg() ? ImageContainer.OptionMoveOuter : 0);
        string outPath = dialog.GetOutPath();
        if (dialog.IsIsoSelected() && !project.IsPackage) {
            WriteImage(project, project.Type, options | IsoOptions(dialog), outPath, FilesOf(project));
            return outPath;
        }
        string pkgPath = dialog.IsIsoSelected() ? Path.ChangeExtension(outPath, ".pkg") : outPath;
        WriteImage(project, project.Type, options, pkgPath, FilesOf(project));
        if (!dialog.IsPkgSelected()) {
            string isoPath = dialog.IsIsoSelected() ? outPath : Path.ChangeExtension(outPath, dialog.IsCompress() ? ".ciso" : ".iso");
            ImageContainer.Entry pkg = new ImageContainer.Entry { Path = "/" + Path.GetFileName(pkgPath), SourcePath = pkgPath, Compressed = dialog.IsCompress(), Modified = DateTime.Now };
            WriteImage(project, 1, options | IsoOptions(dialog), isoPath, new[] { pkg });
            if (dialog.IsIsoSelected()) {
                File.Delete(pkgPath);
                return isoPath;
            }
            return pkgPath + ", " + isoPath;
        }
        return pkgPath;
    }

    private static uint IsoOptions(BuildStartDialog dialog)
    {
        return (dialog.IsCompress() ? ImageContainer.OptionCompress : 0) | (dialog.IsSparse() ? ImageContainer.OptionSparse : 0);
    }

    private static void WriteImage(Project project, int type, uint options, string path, System.Collections.Generic.IEnumerable<ImageContainer.Entry> entries)
    {
        ImageContainer image = new ImageContainer { Type = type, Options = options, ContentId = project.ContentId,
            Fingerprint = Module1.IsValidPasscode(project.Passcode) ? Module1.PasscodeFingerprint(project.Passcode) : "" };
        foreach (ImageContainer.Entry e in entries) {
            if ((options & ImageContainer.OptionCompress) != 0) {
                e.Compressed = true;
            }
            image.Entries.Add(e);
        }
        image.Write(path);
    }

    /// <summary>The project's files, with their paths in the image.</summary>
    protected static System.Collections.Generic.List<ImageContainer.Entry> FilesOf(Project project)
    {
        System.Collections.Generic.List<ImageContainer.Entry> list = new System.Collections.Generic.List<ImageContainer.Entry>();
        AddFiles(project.Root, "", list);
        return list;
    }

    private static void AddFiles(ProjectEntry dir, string path, System.Collections.Generic.List<ImageContainer.Entry> list)
    {
        foreach (ProjectEntry child in dir.Children) {
            if (child.IsDirectory) {
                AddFiles(child, path + "/" + child.Name, list);
            }
            else {
                list.Add(new ImageContainer.Entry { Path = path + "/" + child.Name, SourcePath = child.SourcePath, Compressed = child.Compressed, Modified = child.Modified });
            }
        }
    }
}
