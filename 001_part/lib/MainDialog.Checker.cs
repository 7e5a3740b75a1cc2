/*
 * Lists image files, describes the selected one, and verifies it, extracts its files or copies a
 * disc from a drive. Each action reads the image again from its path with ImageContainer.Read. The
 * path kept in each row's third column is also how duplicate rows are found. OnListSelChanged sets
 * which buttons apply to the current selection. PasscodeFits is shared by verify and extract.
 * Extraction runs two dialogs in order: first the passcode dialog, then the file choice, and the
 * file choice closes with OK only when a folder that exists and at least one checked file are
 * given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>The image checker: lists images, shows their information, verifies and extracts them.</summary>
public partial class MainDialog
{
  public MainDialog()
  {
    InitializeComponent();
    buttonCompare.Visible = buttonDebug.Visible = false;
    AppUtilities.EnableHelpButton(this, new CancelEventHandler(OnHelpButtonClicked));
    // Runs the selection handler once at start, so the buttons and the info box match the
    // selection the list starts with.
    OnListSelChanged();
  }

  private static string TypeText(ImageContainer image)
  {
    return image.IsIso ? "ISO Image" : "Package";
  }

  /// <summary>Adds a row for the image; a file that is no image is reported when it was the only one.</summary>
  public void AddItem(string path, bool single)
  {
    ImageContainer image;
    try
    {
      // A file that can't be read as an image raises one of the three exception kinds caught
      // below; any other exception is not caught here.
      image = ImageContainer.Read(path);
    }
    catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
    {
      // When several files are added at once, unreadable ones are skipped without a message; only
      // a single add reports the failure.
      if (single)
        MessageBox.Show(this, AppUtilities.GetFileOpenFailedMessage(path), Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      return;
    }
    // Duplicates are found by an exact string match on the path column, so the same file reached
    // through a differently written path gets a second row.
    foreach (ListViewItem row in lviewList.Items)
    {
      if (row.SubItems[2].Text == path)
        return;
    }
    // The columns are content id, type and path; the duplicate check above reads the path at index
    // 2.
    ListViewItem li = new ListViewItem(new[] { image.ContentId, TypeText(image), path });
    lviewList.Items.Add(li);
  }

  /// <summary>The selected image's information, and which buttons apply to the selection.</summary>
  protected void OnListSelChanged()
  {
    string path = GetSelectedPath();
    // A drive row is recognised only when exactly one row is selected; with several rows selected,
    // drive stays false.
    bool drive = lviewList.SelectedItems.Count == 1 && IsDiscDrive(lviewList.SelectedItems[0]);
    // For example, one drive row selected turns off verify and extract, turns on copy and leaves
    // the info box empty.
    bool image = path != null && !drive;
    buttonDelItem.Enabled = lviewList.SelectedItems.Count > 0;
    buttonVerify.Enabled = image;
    buttonExtract.Enabled = image;
    buttonCopyImg.Enabled = drive;
    tboxInfo.Text = image ? Describe(path) : "";
  }

  private static string Describe(string path)
  {
    try
    {
      ImageContainer image = ImageContainer.Read(path);
      // The total is the sum of the entry lengths; for example, entries of 100 and 2048 bytes show
      // as 2,148 with N0 grouping.
      long total = 0;
      foreach (ImageContainer.Entry e in image.Entries)
        total += e.Length;
      List<string> options = new List<string>();
      // Bit k of Options adds OptionNames[k]; for example, Options 0x05 lists names 0 and 2 and
      // prints as 0x05.
      for (int bit = 0; bit < ImageContainer.OptionNames.Length; bit++)
        if ((image.Options & (1u << bit)) != 0)
          options.Add(ImageContainer.OptionNames[bit]);
      return string.Format("Content ID: {0}\r\nType: {1} (project type {2})\r\nFiles: {3}\r\nTotal size: {4:N0} bytes\r\nPasscode: {5}\r\nOptions: 0x{6:X2} ({7})\r\nBuild info: {8}\r\nMaster data ID: {9}",
        image.ContentId, TypeText(image), image.Type, image.Entries.Count, total,
        image.Fingerprint.Length > 0 ? "required" : "none", image.Options, string.Join(", ", options.ToArray()), image.BuildInfo, image.Mdid);
    }
    catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
    {
      // When the read fails, its message takes the place of the description in the info box.
      return e.Message;
    }
  }

  /// <summary>Whether the passcode opens the image: it must match the image's fingerprint, if it has one.</summary>
  protected static bool PasscodeFits(ImageContainer image, string passcode, bool without)
  {
    // An image without a fingerprint opens whatever the passcode and the without flag are.
    if (image.Fingerprint.Length == 0)
      return true;
    // Choosing to run without a passcode is refused for a protected image; otherwise the passcode
    // must be well formed and its fingerprint must equal the stored one.
    return !without && Module1.IsValidPasscode(passcode) && Module1.PasscodeFingerprint(passcode) == image.Fingerprint;
  }

  /// <summary>The problems a verify finds: layout and passcode (format check), digest and data (integrity check).</summary>
  public static List<string> Verify(string path, string passcode, bool format, bool integrity)
  {
    List<string> problems = new List<string>();
    ImageContainer image;
    try
    {
      image = ImageContainer.Read(path);
    }
    catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
    {
      // An unreadable image gives a single format-check problem and skips both checks, even when
      // only the integrity check was asked for.
      problems.Add("Format check: " + e.Message);
      return problems;
    }
    // Passing false for without means a protected image always needs its passcode here.
    if (format && !PasscodeFits(image, passcode, false))
      problems.Add("Format check: the passcode does not match the image");
    if (integrity)
    {
      // Both checks can report at the same time: every entry is still read after a digest
      // mismatch.
      if (!image.DigestMatches(path))
        problems.Add("Integrity check: the digest does not match the image's contents");
      foreach (ImageContainer.Entry e in image.Entries)
      {
        try
        {
          // Each entry is read in full and its byte count is compared with the recorded length; a
          // decoding failure is reported for that file and the loop goes on to the next one.
          if (image.ReadEntry(path, e).Length != e.Length)
            problems.Add("Integrity check: wrong length of " + e.Path);
        }
        catch (InvalidDataException)
        {
          problems.Add("Integrity check: damaged data of " + e.Path);
        }
      }
    }
    return problems;
  }

  protected void OnVerifyBtn()
  {
    string path = GetSelectedPath();
    using (PackageDialog dialog = new PackageDialog(path, false, 0x21))
    {
      if (dialog.ShowDialog(this) != DialogResult.OK)
        return;
      // An empty list means the verify passed; otherwise the problems are listed one per line
      // under the path.
      List<string> problems = Verify(path, dialog.GetPasscode(), dialog.IsFormatCheckChecked(), dialog.IsIntegrityCheckChecked());
      using (MessageDialog result = new MessageDialog())
      {
        result.ShowMessage("Verify Image", problems.Count == 0
          ? "Verify passed: " + path
          : "Verify failed: " + path + "\r\n" + string.Join("\r\n", problems.ToArray()));
        result.ShowDialog(this);
      }
    }
  }

  protected void OnExtractBtn()
  {
    string path = GetSelectedPath();
    ImageContainer image = ImageContainer.Read(path);
    // The choice to run without a passcode is offered only when the image has no fingerprint.
    using (PackageDialog dialog = new PackageDialog(path, image.Fingerprint.Length == 0, 0x23))
    {
      if (dialog.ShowDialog(this) != DialogResult.OK)
        return;
      // The passcode is checked before the file choice is shown, so a wrong passcode never reaches
      // extraction.
      if (!PasscodeFits(image, dialog.GetPasscode(), dialog.IsExecutingWithoutPasscode()))
      {
        MessageBox.Show(this, "The passcode does not match the image.", Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return;
      }
    }
    using (ExtractStartDialog files = new ExtractStartDialog())
    {
      files.SetFiles(image);
      if (files.ShowDialog(this) != DialogResult.OK)
        return;
      string outDir = files.GetOutputDir();
      // Each checked name is matched to the entry whose path, with its leading slashes removed,
      // equals it; for example, "data/a.bin" matches "/data/a.bin" and is written to
      // outDir\data\a.bin after its folder is created.
      for (int i = 0; i < files.GetCheckedCount(); i++)
      {
        string name = files.GetCheckedItemPath(i);
        ImageContainer.Entry entry = image.Entries.Find(e => e.Path.TrimStart('/') == name);
        string target = Path.Combine(outDir, name);
        Directory.CreateDirectory(Path.GetDirectoryName(target));
        File.WriteAllBytes(target, image.ReadEntry(path, entry));
      }
      MessageBox.Show(this, string.Format("{0} file(s) extracted to {1}", files.GetCheckedCount(), outDir), Text,
        MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
  }

  /// <summary>Copies the image on the selected drive's disc to a file.</summary>
  protected void OnCopyBtn()
  {
    DiscDrive drive = DriveList.Find(GetSelectedPath());
    // No drive found, no disc in the drive and a blank disc all get the same message.
    if (drive == null || !drive.HasDisc || drive.IsBlank)
    {
      MessageBox.Show(this, "No disc in the drive " + GetSelectedPath(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
      return;
    }
    MainView.CopyImageTo(this, drive.MediaPath, false);
  }

  /// <summary>The drives the Add Drive menu offers.</summary>
  protected void OnAddDiscMenu()
  {
    // The menu is rebuilt from a fresh scan every time, so it lists the drives present when it is
    // opened.
    cmenuDrive.Items.Clear();
    foreach (DiscDrive drive in DiscDrive.Scan())
      cmenuDrive.Items.Add(drive.Name, null, new EventHandler(OnDiscMenuClick));
  }
}

public partial class ExtractStartDialog
{
  /// <summary>Lists the image's files with their start sector (2048-byte sectors), length and date.</summary>
  public void SetFiles(ImageContainer image)
  {
    lviewFileList.BeginUpdate();
    foreach (ImageContainer.Entry e in image.Entries)
    {
      // The second column is the start sector, the offset divided by 2048 and rounded down; for
      // example, offset 10240 shows 5.
      lviewFileList.Items.Add(new ListViewItem(new[] { e.Path, (e.Offset / 2048).ToString(), e.Length.ToString("N0"),
        e.Modified.ToString("yyyy/MM/dd HH:mm:ss") }));
    }
    lviewFileList.EndUpdate();
  }

  /// <summary>Start needs a folder that exists and at least one checked file.</summary>
  private void ExtractStartDialog_FormClosing(object sender, FormClosingEventArgs e)
  {
    // Only a close with OK is checked; any other close goes through without this check.
    if (DialogResult != DialogResult.OK)
      return;
    if (!Directory.Exists(tboxOutputDir.Text) || lviewFileList.CheckedItems.Count == 0)
    {
      MessageBox.Show(this, "Choose an existing output directory and at least one file.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
      // Cancelling the close keeps the dialog open so the choice can be corrected.
      e.Cancel = true;
    }
  }
}
