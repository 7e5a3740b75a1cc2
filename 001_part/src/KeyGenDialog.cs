/*
 * Modal dialog for typing or generating a 32-character passcode, which the caller reads back
 * through GetPasscode after the dialog closes. Generate fills the box from cryptographic random
 * bytes. Every change to the box, including the constructor's initial value, goes through
 * tboxCode_TextChanged, and Save starts disabled. When the constructor flag is set, the dialog
 * takes the entry assembly's icon, shows in the taskbar and uses the product name plus the edition
 * suffix as its title.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using System.Drawing;
using System.Reflection;

public partial class KeyGenDialog : Form
{
	private Button buttonAbout;
	private Button buttonNewCode;
	private Button buttonOK;
	private Button buttonCancel;
	private Label labelKey;
	private TextBox tboxCode;
	protected bool ShowAdvanced = false;
	private TextBox tboxFingerprint;
	private Label labelFingerprint;
	private System.ComponentModel.Container components;

	public KeyGenDialog(bool isCompressed, string s) {
		ShowAdvanced = isCompressed;
		SystemException someerror = null;
		try {
			InitializeComponent();
			if (ShowAdvanced) {
				// A failure to extract the icon is caught, so the dialog still opens with its
				// default icon.
				try {
					Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Reflection.Assembly.GetEntryAssembly().Location);
				} catch (SystemException ex20) {
					someerror = ex20;
				}
				ShowInTaskbar = true;
				Text = AppUtilities.GetProductName();
				Text += AppUtilities.GetEditionSuffix();
			}
			// This is assigned after InitializeComponent has wired TextChanged, so a non-empty
			// initial passcode runs the same handler as typed input.
			tboxCode.Text = s;
		} catch {
			Dispose(true);
			throw;
		}
	
	}

	public string GetPasscode() {
		return this.tboxCode.Text;
	}

	private void DisposeComponents() {
	    if (this.components != null) {
	        IDisposable disposable = this.components;
	        if (disposable != null) {
	            disposable.Dispose();
	        }
	    }
	}

	private void InitializeComponent(){
		buttonAbout = new Button();
		buttonNewCode = new Button();
		buttonOK = new Button();
		buttonCancel = new Button();
		labelKey = new Label();
		this.tboxCode = new TextBox();
		this.tboxFingerprint = new TextBox();
		labelFingerprint = new Label();
		SuspendLayout();
		buttonNewCode.Location = new Point(461, 11);
		buttonNewCode.Name = "buttonNewCode";
		buttonNewCode.Size = new Size(75, 23);
		buttonNewCode.TabIndex = 2;
		buttonNewCode.Text = "Generate";
		buttonNewCode.UseVisualStyleBackColor = true;
		buttonNewCode.Click += new EventHandler(this.buttonNewCode_Click);
		this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.buttonOK.DialogResult = DialogResult.OK;
		buttonOK.Enabled = false;
		buttonOK.Location = new Point(376, 78);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new Size(75, 23);
		this.buttonOK.TabIndex = 6;
		this.buttonOK.Text = "Save";
		this.buttonOK.UseVisualStyleBackColor = true;
		this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
		this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.buttonCancel.DialogResult = DialogResult.Cancel;
		this.buttonCancel.Location = new Point(457, 78);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new Size(75, 23);
		this.buttonCancel.TabIndex = 7;
		this.buttonCancel.Text = "Close";
		this.buttonCancel.UseVisualStyleBackColor = true;
		this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
		labelKey.AutoSize = true;
		labelKey.Location = new Point(13, 17);
		labelKey.Name = "label1";
		labelKey.Size = new Size(112, 12);
		labelKey.TabIndex = 0;
		labelKey.Text = "Passcode (32 chars):";
		this.tboxCode.ImeMode = ImeMode.Disable;
		this.tboxCode.Location = new Point(141, 13);
		this.tboxCode.MaxLength = 32;
		this.tboxCode.Name = "tboxCode";
		this.tboxCode.Size = new Size(314, 19);
		this.tboxCode.TabIndex = 1;
		this.tboxCode.TextChanged += new EventHandler(this.tboxCode_TextChanged);
		this.tboxFingerprint.ImeMode = ImeMode.Disable;
		this.tboxFingerprint.Location = new Point(141, 48);
		this.tboxFingerprint.MaxLength = 32;
		this.tboxFingerprint.Name = "tboxFingerprint";
		this.tboxFingerprint.ReadOnly = true;
		this.tboxFingerprint.Size = new Size(395, 19);
		this.tboxFingerprint.TabIndex = 4;
		this.tboxFingerprint.Text = "(Passcode is not valid)";
		labelFingerprint.AutoSize = true;
		labelFingerprint.Location = new Point(13, 52);
		labelFingerprint.Name = "labelFingerprint";
		labelFingerprint.Size = new Size(115, 12);
		labelFingerprint.TabIndex = 3;
		labelFingerprint.Text = "Passcode Fingerprint:";
		buttonAbout.Location = new Point(12, 78);
		buttonAbout.Name = "buttonAbout";
		buttonAbout.Size = new Size(58, 23);
		buttonAbout.TabIndex = 5;
		buttonAbout.Text = "About ...";
		buttonAbout.UseVisualStyleBackColor = true;
		buttonAbout.Click += new EventHandler(this.buttonAbout_Click);
		AcceptButton = this.buttonOK;
		AutoScaleDimensions = new SizeF(6f, 12f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(544, 113);
		Controls.Add(this.tboxFingerprint);
		Controls.Add(labelFingerprint);
		Controls.Add(buttonAbout);
		Controls.Add(this.tboxCode);
		Controls.Add(labelKey);
		Controls.Add(this.buttonCancel);
		Controls.Add(this.buttonOK);
		Controls.Add(buttonNewCode);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "KeyGenDialog";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Keystone Generator";
		ResumeLayout(false);
		PerformLayout();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing) {
			try {
				DisposeComponents();
			} finally {
				base.Dispose(disposing);
			}
		} else {
			base.Dispose(disposing);
		}
	}

	private void buttonNewCode_Click(object sender, EventArgs e) {
		int counter;
		StringBuilder newstr;
		byte[] randombytes = null;
		newstr = null;
		randombytes = new byte[32];
		RNGCryptoServiceProvider rc = new RNGCryptoServiceProvider();
		rc.GetBytes(randombytes);
		rc.Dispose();
		newstr = new StringBuilder();
		counter = 0;
		while (counter < 32) {
			// Each byte is reduced mod 64, so allowed_chars needs at least 64 entries. For
			// example, byte 200 picks index 8. Because 256 is a multiple of 64, every index is
			// equally likely.
			var code = Module1.allowed_chars[Convert.ToUInt16(randombytes[counter]) % 64];
			newstr.Append(new string(code, 1));
			counter = counter + 1;
		}
		this.tboxCode.Text = newstr.ToString();
	}

	private void buttonCancel_Click(object sender, EventArgs e) {
		// Clearing the box first means GetPasscode returns an empty string after Close is pressed.
		// WinForms turns null Text into "".
		tboxCode.Text = null;
		Close();
	}

	private void buttonAbout_Click(object sender, EventArgs e) {
		using (VersionDialog dialog = new VersionDialog()) dialog.ShowDialog();
	}
}
