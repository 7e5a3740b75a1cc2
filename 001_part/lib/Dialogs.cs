using System.ComponentModel;
using System.Windows.Forms;

public partial class ProxySettingsDialog
{
    private void Form_Closing(object sender, FormClosingEventArgs e) { }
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
