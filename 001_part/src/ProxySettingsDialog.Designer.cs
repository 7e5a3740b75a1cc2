using System;
using System.ComponentModel;
using System.Windows.Forms;

public partial class ProxySettingsDialog : Form
{
    protected bool isDirty = false;
    public ProxySettingsDialog()
    {
        bool frozen = false;
        try {
            InitializeComponent();
            LoadSettings();
            frozen = true;
        } finally {
            if (!frozen) {
                base.Dispose(true);
            }
        }
    }

    private void ReleaseControlUI()
    {
        if (components != null)
        {
            if (components != null && components is IDisposable) {
                ((IDisposable) components).Dispose();
            }
        }
    }

    protected void MarkDirty()
    {
        isDirty = true;
        if (!Text.EndsWith("*")) {
            Text = string.Concat(Text, " *");
        }
    }

    protected unsafe void LoadSettings()
    {
        TextBox_ProxyName.Enabled = false;
        Label_ProxyName.Enabled = false;
        TextBox_ProxyPort.Enabled = false;
        Label_ProxyPort.Enabled = false;

        int proxyMode = Module1.GetProxyMode(Module1.GetUserSettings());
        int val = 0;
        switch (proxyMode) {
            case 1:
                RadioButton_ProxyManual.Checked = true;
                TextBox_ProxyName.Enabled = true;
                Label_ProxyName.Enabled = true;
                TextBox_ProxyPort.Enabled = true;
                Label_ProxyPort.Enabled = true;

                string proxyName = new string(Module1.GetProxyAddress(Module1.GetUserSettings()));
                TextBox_ProxyName.Text = proxyName;

                val = Module1.GetProxyPort(Module1.GetUserSettings());
                if (val >= 0) {
                    ulong proxyPort = (uint) val;
                    TextBox_ProxyPort.Text = proxyPort.ToString();
                }
                break;
            case 2:
                RadioButton_ProxyNone.Checked = true;
                break;
            default:
                RadioButton_ProxyIE.Checked = true;
                break;
        }
        Check_FileCmprRemind.Checked = Module1.GetFileCompressionReminder(Module1.GetUserSettings());
        RadioButton_ProxyIE.CheckedChanged += new System.EventHandler(this.SetRadioValueChangedEvent);
        RadioButton_ProxyManual.CheckedChanged += new System.EventHandler(this.SetRadioValueChangedEvent);
        RadioButton_ProxyNone.CheckedChanged += new System.EventHandler(this.SetRadioValueChangedEvent);
        TextBox_ProxyName.TextChanged += new System.EventHandler(this.SetTextValueChangedEvent);
        TextBox_ProxyPort.TextChanged += new System.EventHandler(this.SetTextValueChangedEvent);

        CancelEventHandler cefh = new CancelEventHandler(this.HelpButton_Clicked);
        AppUtilities.EnableHelpButton(this, cefh);

        Check_FileCmprRemind.CheckedChanged += new System.EventHandler(this.SetControlValueChangedEvent);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.Button_OK = new System.Windows.Forms.Button();
        this.Button_Cancel = new System.Windows.Forms.Button();
        this.GroupBox_DefaultSetting = new System.Windows.Forms.GroupBox();
        this.GroupBox_Reminder = new System.Windows.Forms.GroupBox();
        this.GroupBox_Proxy = new System.Windows.Forms.GroupBox();
        this.Label_ProxyPort = new System.Windows.Forms.Label();
        this.Label_ProxyName = new System.Windows.Forms.Label();
        this.TextBox_ProxyPort = new System.Windows.Forms.TextBox();
        this.TextBox_ProxyName = new System.Windows.Forms.TextBox();
        this.RadioButton_ProxyNone = new System.Windows.Forms.RadioButton();
        this.RadioButton_ProxyManual = new System.Windows.Forms.RadioButton();
        this.RadioButton_ProxyIE = new System.Windows.Forms.RadioButton();
        this.Check_FileCmprRemind = new System.Windows.Forms.CheckBox();
        this.GroupBox_DefaultSetting.SuspendLayout();
        this.GroupBox_Reminder.SuspendLayout();
        this.GroupBox_Proxy.SuspendLayout();
        this.SuspendLayout();
        //
        // Button_OK
        //
        this.Button_OK.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.Button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.Button_OK.Location = new System.Drawing.Point(335, 272);
        this.Button_OK.Name = "buttonOK";
        this.Button_OK.Size = new System.Drawing.Size(75, 23);
        this.Button_OK.TabIndex = 0;
        this.Button_OK.Text = "OK";
        this.Button_OK.UseVisualStyleBackColor = true;
        //
        // Button_Cancel
        //
        this.Button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.Button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.Button_Cancel.Location = new System.Drawing.Point(416, 272);
        this.Button_Cancel.Name = "buttonCancel";
        this.Button_Cancel.Size = new System.Drawing.Size(75, 23);
        this.Button_Cancel.TabIndex = 1;
        this.Button_Cancel.Text = "Cancel";
        this.Button_Cancel.UseVisualStyleBackColor = true;
        //
        // GroupBox_DefaultSetting
        //
        this.GroupBox_DefaultSetting.Controls.Add(this.GroupBox_Reminder);
        this.GroupBox_DefaultSetting.Controls.Add(this.GroupBox_Proxy);
        this.GroupBox_DefaultSetting.Location = new System.Drawing.Point(12, 13);
        this.GroupBox_DefaultSetting.Name = "DefaultSetting";
        this.GroupBox_DefaultSetting.Size = new System.Drawing.Size(479, 253);
        this.GroupBox_DefaultSetting.TabIndex = 2;
        this.GroupBox_DefaultSetting.TabStop = false;
        this.GroupBox_DefaultSetting.Text = "Default Settings";
        //
        // GroupBox_Reminder
        //
        this.GroupBox_Reminder.Controls.Add(this.Check_FileCmprRemind);
        this.GroupBox_Reminder.Location = new System.Drawing.Point(19, 117);
        this.GroupBox_Reminder.Name = "gboxFileCmprReminder";
        this.GroupBox_Reminder.Size = new System.Drawing.Size(442, 51);
        this.GroupBox_Reminder.TabIndex = 7;
        this.GroupBox_Reminder.TabStop = false;
        this.GroupBox_Reminder.Text = "Reminder";
        //
        // GroupBox_Proxy
        //
        this.GroupBox_Proxy.Controls.Add(this.Label_ProxyPort);
        this.GroupBox_Proxy.Controls.Add(this.Label_ProxyName);
        this.GroupBox_Proxy.Controls.Add(this.TextBox_ProxyPort);
        this.GroupBox_Proxy.Controls.Add(this.TextBox_ProxyName);
        this.GroupBox_Proxy.Controls.Add(this.RadioButton_ProxyNone);
        this.GroupBox_Proxy.Controls.Add(this.RadioButton_ProxyManual);
        this.GroupBox_Proxy.Controls.Add(this.RadioButton_ProxyIE);
        this.GroupBox_Proxy.Location = new System.Drawing.Point(19, 19);
        this.GroupBox_Proxy.Name = "gboxProxy";
        this.GroupBox_Proxy.Size = new System.Drawing.Size(442, 93);
        this.GroupBox_Proxy.TabIndex = 0;
        this.GroupBox_Proxy.TabStop = false;
        this.GroupBox_Proxy.Text = "Proxy Server";
        //
        // Label_ProxyPort
        //
        this.Label_ProxyPort.AutoSize = true;
        this.Label_ProxyPort.Location = new System.Drawing.Point(338, 44);
        this.Label_ProxyPort.Name = "labelProxyPort";
        this.Label_ProxyPort.Size = new System.Drawing.Size(28, 12);
        this.Label_ProxyPort.TabIndex = 5;
        this.Label_ProxyPort.Text = "Port:";
        //
        // Label_ProxyName
        //
        this.Label_ProxyName.AutoSize = true;
        this.Label_ProxyName.Location = new System.Drawing.Point(155, 44);
        this.Label_ProxyName.Name = "labelProxyName";
        this.Label_ProxyName.Size = new System.Drawing.Size(49, 12);
        this.Label_ProxyName.TabIndex = 3;
        this.Label_ProxyName.Text = "Address:";
        //
        // TextBox_ProxyPort
        //
        this.TextBox_ProxyPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
        this.TextBox_ProxyPort.Location = new System.Drawing.Point(372, 41);
        this.TextBox_ProxyPort.MaxLength = 5;
        this.TextBox_ProxyPort.Name = "tboxProxyPort";
        this.TextBox_ProxyPort.Size = new System.Drawing.Size(52, 19);
        this.TextBox_ProxyPort.TabIndex = 6;
        //
        // TextBox_ProxyName
        //
        this.TextBox_ProxyName.ImeMode = System.Windows.Forms.ImeMode.Disable;
        this.TextBox_ProxyName.Location = new System.Drawing.Point(204, 41);
        this.TextBox_ProxyName.MaxLength = 255;
        this.TextBox_ProxyName.Name = "tboxProxyName";
        this.TextBox_ProxyName.Size = new System.Drawing.Size(128, 19);
        this.TextBox_ProxyName.TabIndex = 4;
        //
        // RadioButton_ProxyNone
        //
        this.RadioButton_ProxyNone.AutoSize = true;
        this.RadioButton_ProxyNone.Location = new System.Drawing.Point(7, 64);
        this.RadioButton_ProxyNone.Name = "radioProxyNone";
        this.RadioButton_ProxyNone.Size = new System.Drawing.Size(121, 16);
        this.RadioButton_ProxyNone.TabIndex = 2;
        this.RadioButton_ProxyNone.TabStop = true;
        this.RadioButton_ProxyNone.Text = "Do not use a proxy";
        this.RadioButton_ProxyNone.UseVisualStyleBackColor = true;
        //
        // RadioButton_ProxyManual
        //
        this.RadioButton_ProxyManual.AutoSize = true;
        this.RadioButton_ProxyManual.Location = new System.Drawing.Point(7, 42);
        this.RadioButton_ProxyManual.Name = "radioProxyManual";
        this.RadioButton_ProxyManual.Size = new System.Drawing.Size(128, 16);
        this.RadioButton_ProxyManual.TabIndex = 1;
        this.RadioButton_ProxyManual.TabStop = true;
        this.RadioButton_ProxyManual.Text = "Use manual settings";
        this.RadioButton_ProxyManual.UseVisualStyleBackColor = true;
        //
        // RadioButton_ProxyIE
        //
        this.RadioButton_ProxyIE.AutoSize = true;
        this.RadioButton_ProxyIE.Location = new System.Drawing.Point(7, 19);
        this.RadioButton_ProxyIE.Name = "radioProxyIE";
        this.RadioButton_ProxyIE.Size = new System.Drawing.Size(161, 16);
        this.RadioButton_ProxyIE.TabIndex = 0;
        this.RadioButton_ProxyIE.TabStop = true;
        this.RadioButton_ProxyIE.Text = "Use system proxy settings";
        this.RadioButton_ProxyIE.UseVisualStyleBackColor = true;
        //
        // Check_FileCmprRemind
        //
        this.Check_FileCmprRemind.AutoSize = true;
        this.Check_FileCmprRemind.Location = new System.Drawing.Point(7, 18);
        this.Check_FileCmprRemind.Name = "chkFileCmprReminder";
        this.Check_FileCmprRemind.Size = new System.Drawing.Size(113, 16);
        this.Check_FileCmprRemind.TabIndex = 2;
        this.Check_FileCmprRemind.Text = "File Compression";
        this.Check_FileCmprRemind.UseVisualStyleBackColor = true;
        //
        // ProxySettingsDialog
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.Button_Cancel;
        this.ClientSize = new System.Drawing.Size(503, 307);
        this.Controls.Add(this.GroupBox_DefaultSetting);
        this.Controls.Add(this.Button_Cancel);
        this.Controls.Add(this.Button_OK);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "UserConfDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Package Generator Setting";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
        this.GroupBox_DefaultSetting.ResumeLayout(false);
        this.GroupBox_Reminder.ResumeLayout(false);
        this.GroupBox_Reminder.PerformLayout();
        this.GroupBox_Proxy.ResumeLayout(false);
        this.GroupBox_Proxy.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Button Button_OK;
    private System.Windows.Forms.Button Button_Cancel;
    private System.Windows.Forms.GroupBox GroupBox_DefaultSetting;
    private System.Windows.Forms.GroupBox GroupBox_Proxy;
    private System.Windows.Forms.RadioButton RadioButton_ProxyIE;
    private System.Windows.Forms.RadioButton RadioButton_ProxyManual;
    private System.Windows.Forms.RadioButton RadioButton_ProxyNone;
    private System.Windows.Forms.TextBox TextBox_ProxyName;
    private System.Windows.Forms.TextBox TextBox_ProxyPort;
    private System.Windows.Forms.Label Label_ProxyName;
    private System.Windows.Forms.Label Label_ProxyPort;
    private System.Windows.Forms.GroupBox GroupBox_Reminder;
    private System.Windows.Forms.CheckBox Check_FileCmprRemind;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private void SetTextValueChangedEvent(object target, System.EventArgs e)
    {
        TextBox tmpCtl = null;
        tmpCtl = (TextBox) target;
        if ((tmpCtl) == (TextBox_ProxyName) || (tmpCtl) == (TextBox_ProxyPort)) {
            MarkDirty();
        }
    }

    private void SetRadioValueChangedEvent(object target, System.EventArgs e)
    {
        RadioButton rbtn = null;
        rbtn = (RadioButton) target;
        if ((rbtn) == (RadioButton_ProxyIE) || (rbtn) == (RadioButton_ProxyManual) || (rbtn) == (RadioButton_ProxyNone)) {
            MarkDirty();
            if (RadioButton_ProxyManual.Checked) {
                TextBox_ProxyName.Enabled = true;
                Label_ProxyName.Enabled = true;
                TextBox_ProxyPort.Enabled = true;
                Label_ProxyPort.Enabled = true;
            } else {
                TextBox_ProxyName.Enabled = false;
                Label_ProxyName.Enabled = false;
                TextBox_ProxyPort.Enabled = false;
                Label_ProxyPort.Enabled = false;
            }
        }
    }

    private void HelpButton_Clicked(object sender, CancelEventArgs e)
    {
        e.Cancel = true;
        AppUtilities.ShowHelp(14034);
    }

    private void SetControlValueChangedEvent(object sender, System.EventArgs e)
    {
        CheckBox tmpCtl = null;
        tmpCtl = (CheckBox) sender;
        if ((tmpCtl) == (Check_FileCmprRemind)) {
            MarkDirty();
        }
    }
}
