/*
 * Edits a project's volume settings in a fixed-size modal form built row by row: a type label,
 * content ID and passcode boxes, a button that opens a passcode generator, and one Master Data ID
 * button for each disc slot. Edits go only into the text boxes and a private copy of the MDIDs.
 * The project changes only when the caller runs Apply after the dialog closes. Closing with OK is
 * refused while the passcode is neither empty nor valid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Project Setting: the volume settings of the project: its type, content ID and passcode, and
/// for ISO projects the master data ID of each disc.
/// </summary>
public class ProjectSettingDialog : Form
{
    private readonly Project project;
    private readonly TextBox tboxContentId = new TextBox();
    private readonly TextBox tboxPasscode = new TextBox();
    private readonly string[] mdids;

    public ProjectSettingDialog(Project project)
    {
        this.project = project;
        // A copy, so MDIDs edited and then cancelled leave the project as it was.
        mdids = (string[])project.Mdids.Clone();
        Text = "Project Setting";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        // Row cursor: each AddRow puts its row at y and moves it down 30 pixels.
        int y = 12;
        AddRow("Project Type:", new Label { Text = GenProjSetting.projTypeToInfoStr(project.Type, project.Flag), AutoSize = true }, ref y);
        tboxContentId.Name = "tboxContentId";
        tboxContentId.MaxLength = 36;
        tboxContentId.Text = project.ContentId;
        AddRow("Content ID:", tboxContentId, ref y);
        tboxPasscode.Name = "tboxPasscode";
        // Thirty-two characters, the length the invalid-passcode message demands.
        tboxPasscode.MaxLength = 32;
        tboxPasscode.Text = project.Passcode;
        AddRow("Passcode:", tboxPasscode, ref y);
        Button generate = new Button { Text = "Generate...", Name = "buttonGenerate" };
        generate.Click += (s, e) => PickPasscode();
        AddRow("", generate, ref y);
        for (int disc = 0; disc < mdids.Length; disc++) {
            // The for variable is shared by all iterations, so each click handler captures its own
            // copy of the disc index.
            int index = disc;
            Button mdid = new Button { Text = "Master Data ID...", Name = "buttonMdid" + disc };
            mdid.Click += (s, e) => EditMdid(index);
            AddRow(string.Format("Disc{0}:", disc + 1), mdid, ref y);
        }
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
        Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        ok.SetBounds(226, y + 8, 75, 23);
        cancel.SetBounds(307, y + 8, 75, 23);
        Controls.AddRange(new Control[] { ok, cancel });
        AcceptButton = ok;
        CancelButton = cancel;
        // The buttons run from y+8 to y+31, which leaves a 12-pixel margin under them.
        ClientSize = new Size(394, y + 43);
        FormClosing += RefuseInvalidPasscode;
    }

    /// <summary>OK takes a passcode only when it is empty or valid by the keystone generator's rule.</summary>
    private void RefuseInvalidPasscode(object sender, FormClosingEventArgs e)
    {
        // An empty passcode is let through; only a non-empty one is checked.
        if (DialogResult == DialogResult.OK && tboxPasscode.Text.Length > 0 && !Module1.IsValidPasscode(tboxPasscode.Text)) {
            MessageBox.Show(this, "The passcode is not valid: it has 32 characters of 0-9, A-Z, a-z, - and _.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            e.Cancel = true;
        }
    }

    private void AddRow(string label, Control control, ref int y)
    {
        Controls.Add(new Label { Text = label, Location = new Point(12, y + 4), AutoSize = true });
        control.Location = new Point(120, y);
        if (!(control is Label)) {
            // Controls start at x 120, so a 262-wide box ends at 382, inside the 394-wide client
            // area. Labels keep their auto size.
            control.Width = control is Button ? 120 : 262;
        }
        Controls.Add(control);
        y += 30;
    }

    private void PickPasscode()
    {
        using (KeyGenDialog dialog = new KeyGenDialog(false, tboxPasscode.Text)) {
            if (dialog.ShowDialog(this) == DialogResult.OK) {
                tboxPasscode.Text = dialog.GetPasscode();
            }
        }
    }

    private void EditMdid(int disc)
    {
        // The MDID dialog is given the 1-based disc number, the same number its row label shows.
        using (MdidSettingDialog dialog = new MdidSettingDialog(disc + 1, mdids[disc])) {
            if (dialog.ShowDialog(this) == DialogResult.OK && dialog.IsModified()) {
                mdids[disc] = dialog.GetMdidText();
            }
        }
    }

    /// <summary>Writes the settings into the project; false when nothing changed.</summary>
    public bool Apply()
    {
        // The MDID arrays are compared by their contents, joined with newlines.
        bool changed = project.ContentId != tboxContentId.Text || project.Passcode != tboxPasscode.Text
            || string.Join("\n", project.Mdids) != string.Join("\n", mdids);
        project.ContentId = tboxContentId.Text;
        project.Passcode = tboxPasscode.Text;
        // From here on, the project holds this dialog's array itself, not a copy of it.
        project.Mdids = mdids;
        return changed;
    }
}
