/*
 * Builds the current project into image files through ImageContainer. BuildImage works out default
 * output paths, shows the build dialog and passes its choices to Build. Build turns the checked
 * options into bits. It writes either one image per disc for an ISO project, or a package, which
 * may then be wrapped as the single entry of an ISO image. NewImage is where each container is
 * filled: it copies the content id and passcode fingerprint and marks entries compressed when the
 * compress bit is set. FilesOf walks the project tree, and DiscEntries follows a disc's layout and
 * builds nested projects into packages in memory.
 */
using System;
using System.IO;
using System.Windows.Forms;

/// <summary>Build Image: the package or ISO image of the project, in the one image container.</summary>
public partial class MainView
{
    public void BuildImage()
    {
        Project project = CurrentProject;
        string source = GetFileName();
        // With no saved project file, the outputs default to the current directory.
        string dir = source != null ? Path.GetDirectoryName(Path.GetFullPath(source)) : Directory.GetCurrentDirectory();
        // The base name is the content id, else the source file's name, else "project".
        string name = project.ContentId.Length > 0 ? project.ContentId : Path.GetFileNameWithoutExtension(source ?? "project");
        using (BuildStartDialog dialog = new BuildStartDialog(project.Type, 0, false)) {
            // There is always at least one path; for example, two master data ids and the name "X"
            // give X-disc1.iso and X-disc2.iso, while one or none gives X.iso. The extension comes
            // from the dialog's compress state before the dialog is shown.
            string[] isoPaths = new string[Math.Max(project.Mdids.Length, 1)];
            for (int disc = 0; disc < isoPaths.Length; disc++) {
                isoPaths[disc] = Path.Combine(dir, name + (isoPaths.Length > 1 ? "-disc" + (disc + 1) : "") + (dialog.IsCompress() ? ".ciso" : ".iso"));
            }
            dialog.SetSourcePath(source);
            dialog.SetOutputPaths(isoPaths);
            dialog.SetContentId(project.ContentId);
            dialog.SetTargetDirectory(dir);
            dialog.SetOptionBits(0);
            dialog.SetMovePkg(project.ComponentsOuter);
            if (dialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            string result;
            try {
                // Only I/O, access and data errors become a failure message; any other exception
                // is not caught here.
                result = Build(project, dialog, isoPaths);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidDataException) {
                MessageBox.Show(this, "Build failed: " + e.Message, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show(this, "Build succeeded: " + result, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>Writes what the dialog chose, an ISO project one image a disc (the first at the output path, the others beside it); the paths written.</summary>
    protected string Build(Project project, BuildStartDialog dialog, string[] isoPaths)
    {
        // Each checked choice adds its flag; only the lowest bit of the dialog's option bits
        // decides the region flag.
        uint options = (dialog.IsSkipDigest() ? ImageContainer.OptionSkipDigest : 0)
            | (dialog.IsModPkg() ? ImageContainer.OptionModifiable : 0)
            | ((dialog.GetOptionBits() & 1) != 0 ? ImageContainer.OptionRegion : 0)
            | (dialog.IsMovePkg() ? ImageContainer.OptionMoveOuter : 0)
            | (dialog.IsResvForLargePkg() ? ImageContainer.OptionReserveLarge : 0)
            | (dialog.IsDeleteRedundant() ? ImageContainer.OptionDeleteRedundant : 0)
            | (dialog.IsSubmission() ? ImageContainer.OptionSubmission : 0)
            | (dialog.IsBuildInfoEmbedded() ? ImageContainer.OptionBuildInfo : 0);
        // Build info goes into the image only when embedding is checked; otherwise an empty string
        // is written.
        string buildInfo = dialog.IsBuildInfoEmbedded() ? dialog.GetBuildInfoText() : "";
        string outPath = dialog.GetOutPath();
        // An ISO of a project that is not a package gets one image per disc: the first at the
        // chosen output path, the others in the same folder under their default file names.
        if (dialog.IsIsoSelected() && !project.IsPackage) {
            string[] written = new string[isoPaths.Length];
            // Every disc image is built in memory before any file is written, so a failure while
            // building a later disc leaves no image files written.
            byte[][] images = new byte[written.Length][];
            for (int disc = 0; disc < written.Length; disc++) {
                written[disc] = disc == 0 ? outPath : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(outPath)), Path.GetFileName(isoPaths[disc]));
                // Each disc gets its own layout entries and its own master data id, plus the
                // compress and sparse flags.
                images[disc] = NewImage(project, project.Type, options | IsoOptions(dialog), DiscEntries(project, disc), buildInfo, project.Mdids[disc]).ToArray();
            }
            for (int disc = 0; disc < written.Length; disc++) {
                File.WriteAllBytes(written[disc], images[disc]);
            }
            return string.Join(", ", written);
        }
        // In any other case a package is written first; when ISO is selected, it goes beside the
        // output with a .pkg extension, for example out.iso gives out.pkg.
        string pkgPath = dialog.IsIsoSelected() ? Path.ChangeExtension(outPath, ".pkg") : outPath;
        WriteImage(project, project.Type, options, pkgPath, FilesOf(project), buildInfo, "");
        // Unless only a package was asked for, the package file is read back as the single root
        // entry of an image of type 1.
        if (!dialog.IsPkgSelected()) {
            string isoPath = dialog.IsIsoSelected() ? outPath : Path.ChangeExtension(outPath, dialog.IsCompress() ? ".ciso" : ".iso");
            ImageContainer.Entry pkg = new ImageContainer.Entry { Path = "/" + Path.GetFileName(pkgPath), SourcePath = pkgPath, Compressed = dialog.IsCompress(), Modified = DateTime.Now };
            WriteImage(project, 1, options | IsoOptions(dialog), isoPath, new[] { pkg }, buildInfo, "");
            if (dialog.IsIsoSelected()) {
                // With ISO selected, the package only serves as an intermediate file and is
                // deleted once the image is written; otherwise both paths are returned.
                File.Delete(pkgPath);
                return isoPath;
            }
            return pkgPath + ", " + isoPath;
        }
        return pkgPath;
    }

    private static uint IsoOptions(BuildStartDialog dialog)
    {
        // Compress and sparse are added only to the images written as ISO, never to the package.
        return (dialog.IsCompress() ? ImageContainer.OptionCompress : 0) | (dialog.IsSparse() ? ImageContainer.OptionSparse : 0);
    }

    private static void WriteImage(Project project, int type, uint options, string path, System.Collections.Generic.IEnumerable<ImageContainer.Entry> entries, string buildInfo, string mdid)
    {
        NewImage(project, type, options, entries, buildInfo, mdid).Write(path);
    }

    private static ImageContainer NewImage(Project project, int type, uint options, System.Collections.Generic.IEnumerable<ImageContainer.Entry> entries, string buildInfo, string mdid)
    {
        ImageContainer image = new ImageContainer { Type = type, Options = options, ContentId = project.ContentId, BuildInfo = buildInfo, Mdid = mdid,
            Fingerprint = Module1.IsValidPasscode(project.Passcode) ? Module1.PasscodeFingerprint(project.Passcode) : "" };
        foreach (ImageContainer.Entry e in entries) {
            // With the compress bit set, every entry is switched to compressed, and this changes
            // the entry objects passed in; without it, an entry keeps its own flag.
            if ((options & ImageContainer.OptionCompress) != 0) {
                e.Compressed = true;
            }
            image.Entries.Add(e);
        }
        return image;
    }

    /// <summary>The files the layout puts on the disc, in layout order; a nested project goes in as the package built from it.</summary>
    protected static System.Collections.Generic.List<ImageContainer.Entry> DiscEntries(Project project, int disc)
    {
        System.Collections.Generic.List<ImageContainer.Entry> list = new System.Collections.Generic.List<ImageContainer.Entry>();
        foreach (ProjectEntry file in project.DiscFiles(disc)) {
            ImageContainer.Entry entry = new ImageContainer.Entry { Path = file.GetPath(), SourcePath = file.SourcePath, Compressed = file.Compressed, Modified = file.Modified };
            if (file.Component != null && file.Component.IsProject) {
                Project nested = ProjectFile.Load(file.SourcePath);
                // A nested project is written as a .pkg entry whose data is built in memory with
                // no options, build info or master data id; its own passcode still sets its
                // fingerprint.
                entry.Path = Path.ChangeExtension(entry.Path, ".pkg");
                entry.Data = NewImage(nested, nested.Type, 0, FilesOf(nested), "", "").ToArray();
            }
            list.Add(entry);
        }
        return list;
    }

    /// <summary>The project's files, with their paths in the image.</summary>
    protected static System.Collections.Generic.List<ImageContainer.Entry> FilesOf(Project project)
    {
        System.Collections.Generic.List<ImageContainer.Entry> list = new System.Collections.Generic.List<ImageContainer.Entry>();
        AddFiles(project.Root, "", list);
        return list;
    }

    /// <summary>
    /// Paths build up recursively with a "/" before each name, starting from an empty prefix, so
    /// file b.txt in folder a becomes "/a/b.txt"; directories themselves produce no entries.
    /// </summary>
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
