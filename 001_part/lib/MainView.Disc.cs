/*
 * Carries out the disc commands. BurnImage gathers the image, drive and options from
 * BurnStartDialog and passes them to Burn, which signals failure by throwing IOException that the
 * caller shows as an error. CopyImage takes either an image file or the media of a drive holding a
 * written disc; CopyImageTo then asks for the destination, lets DriveList.CopyImage copy it and
 * reports the result.
 */
using System;
using System.IO;
using System.Windows.Forms;

/// <summary>Burn an ISO image to a disc, and copy an image from a disc or file.</summary>
public partial class MainView
{
    public void BurnImage()
    {
        using (BurnStartDialog dialog = new BurnStartDialog()) {
            if (dialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            try {
                // DriveList.Find may give null for the chosen drive; Burn turns that into an
                // IOException with an empty drive name.
                string result = Burn(dialog.GetFileName(), DriveList.Find(dialog.GetSelectedDrive()), dialog.IsVerifyEnabled(), dialog.IsDontFormatEnabled());
                MessageBox.Show(this, result, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (IOException e) {
                MessageBox.Show(this, e.Message, AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>Writes the image to the drive's disc and, with verify, reads it back; an IOException says why it failed.</summary>
    public static string Burn(string image, DiscDrive drive, bool verify, bool dontFormat)
    {
        if (drive == null || !drive.HasDisc) {
            throw new IOException("No disc in the drive " + (drive == null ? "" : drive.Name));
        }
        // With dontFormat set, only a blank disc is accepted.
        if (dontFormat && !drive.IsBlank) {
            throw new IOException("The disc in " + drive.Name + " is not blank");
        }
        // The image is copied onto the drive's media path, overwriting what is there.
        File.Copy(image, drive.MediaPath, true);
        // Verify reads both files whole into memory and compares their Base64 text, so any
        // differing byte or length fails.
        if (verify && Convert.ToBase64String(File.ReadAllBytes(image)) != Convert.ToBase64String(File.ReadAllBytes(drive.MediaPath))) {
            throw new IOException("Verify failed: the disc in " + drive.Name + " differs from " + image);
        }
        return (verify ? "Burned and verified: " : "Burned: ") + image + " to " + drive.Name;
    }

    public void CopyImage()
    {
        using (ImageSelectDialog dialog = new ImageSelectDialog()) {
            if (dialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            string source = dialog.GetIsoPath();
            if (dialog.IsDriveSelected()) {
                DiscDrive drive = DriveList.Find(dialog.GetSelectedDrive());
                // A drive source must hold a disc that is not blank.
                if (drive == null || !drive.HasDisc || drive.IsBlank) {
                    MessageBox.Show(this, "No disc in the drive " + dialog.GetSelectedDrive(), AppUtilities.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                source = drive.MediaPath;
            }
            CopyImageTo(this, source, dialog.IsCompressedChecked());
        }
    }

    /// <summary>Asks for the copy's path and copies the image there.</summary>
    public static void CopyImageTo(IWin32Window owner, string source, bool compress)
    {
        using (SaveFileDialog save = new SaveFileDialog()) {
            // The filter follows the compress option: .ciso for compressed copies, .iso otherwise.
            save.Filter = compress ? "Compressed ISO Image Files (*.ciso)|*.ciso" : "ISO Image Files (*.iso)|*.iso";
            if (save.ShowDialog(owner) != DialogResult.OK) {
                return;
            }
            // CopyImage returns null on success and an error text otherwise; the message box takes
            // its text and icon from that.
            string error = DriveList.CopyImage(source, save.FileName, compress);
            MessageBox.Show(owner, error == null ? "Copied to " + save.FileName : "Copy failed: " + error,
                AppUtilities.GetProductName(), MessageBoxButtons.OK, error == null ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }
    }
}
