using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

public partial class ProxySettingsDialog
{
    /// <summary>
    /// OK keeps the settings when a manual proxy has an address and a port from 0 to 65535; leaving
    /// with changes otherwise asks before they are dropped.
    /// </summary>
    private unsafe void Form_Closing(object sender, FormClosingEventArgs e)
    {
        if (DialogResult != DialogResult.OK) {
            if (isDirty && MessageBox.Show(this, "Discard the changed settings?", Text, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
                e.Cancel = true;
            }
            return;
        }
        int port = -1;
        bool manual = RadioButton_ProxyManual.Checked;
        if (manual && (TextBox_ProxyName.Text.Trim().Length == 0 || !int.TryParse(TextBox_ProxyPort.Text, out port) || port < 0 || port > 65535)) {
            MessageBox.Show(this, "Enter a proxy address and a port from 0 to 65535.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            e.Cancel = true;
            return;
        }
        UserSettings* settings = Module1.GetUserSettings();
        Module1.SetUserSettings(settings, manual ? 1 : RadioButton_ProxyNone.Checked ? 2 : 0,
            manual ? TextBox_ProxyName.Text.Trim() : "", port, Check_FileCmprRemind.Checked);
        try {
            Module1.SaveUserSettings(settings);
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) {
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            e.Cancel = true;
        }
    }
}

public partial class IntInputDialog
{
    /// <summary>On OK, the typed number must lie within the dialog's bounds.</summary>
    private void IntDialog_Closing(object sender, CancelEventArgs e)
    {
        int value;
        if (DialogResult == DialogResult.OK && !(int.TryParse(InputTextBox.Text, out value) && value >= CurrentNum && value <= MaxNum)) {
            e.Cancel = true;
        }
    }
}

public partial class KeyGenDialog
{
    /// <summary>A valid passcode shows its fingerprint and may be saved.</summary>
    private void tboxCode_TextChanged(object sender, EventArgs e)
    {
        bool valid = Module1.IsValidPasscode(tboxCode.Text);
        tboxFingerprint.Text = valid ? Module1.PasscodeFingerprint(tboxCode.Text) : "(Passcode is not valid)";
        buttonOK.Enabled = valid;
    }

    /// <summary>
    /// Standalone, Save writes a keystone file for the passcode: "keystone", a version and the
    /// passcode's fingerprint. In the modal dialog OK hands the passcode back.
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
        if (!ShowAdvanced) {
            return;
        }
        using (SaveFileDialog dialog = new SaveFileDialog()) {
            dialog.FileName = "keystone";
            if (dialog.ShowDialog(this) != DialogResult.OK) {
                return;
            }
            WriteKeystone(dialog.FileName, tboxCode.Text);
        }
    }

    public static void WriteKeystone(string path, string passcode)
    {
        using (BinaryWriter w = new BinaryWriter(File.Create(path))) {
            w.Write(Encoding.ASCII.GetBytes("keystone"));
            w.Write(1);
            w.Write(Encoding.ASCII.GetBytes(Module1.PasscodeFingerprint(passcode)));
        }
    }
}

public partial class MdidSettingDialog
{
    /// <summary>OK takes the typed master data ID: nine characters, or none.</summary>
    private void MdidSettingDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (DialogResult != DialogResult.OK) {
            return;
        }
        if (tboxMdid.Text.Length != 0 && tboxMdid.Text.Length != 9) {
            MessageBox.Show(this, "A master data ID has 9 characters.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            e.Cancel = true;
            return;
        }
        Modified = tboxMdid.Text != MdidValue;
        MdidValue = tboxMdid.Text;
    }
}
