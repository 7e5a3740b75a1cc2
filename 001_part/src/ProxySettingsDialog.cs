/*
 * On explicit disposal, releases the designer components first, and the finally block still runs
 * the base Form disposal.
 */
using System.Windows.Forms;

public partial class ProxySettingsDialog : Form
{
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                ReleaseControlUI();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }
}
