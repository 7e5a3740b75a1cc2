/*
 * Modal dialog for editing one disc's master data ID. The label shows "Disc" plus the disc number,
 * and the box, limited to 9 characters, starts with the string passed in. After the dialog closes,
 * the caller reads the text through GetMdidText and the Modified flag through IsModified. Every
 * close first passes through MdidSettingDialog_FormClosing.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing;

public partial class MdidSettingDialog : Form
{

	private Label labelMdid;
	private TextBox tboxMdid;
	private Label labelDisc;
	private Button buttonOK;
	private Button buttonCancel;
	private Label labelDiscNo;
	protected string MdidValue;
	protected bool Modified;
	private System.ComponentModel.Container components;

	public MdidSettingDialog(int disc_num, string my_mdid_string) {
		// MdidValue keeps the original string, and Modified starts false before any editing.
		MdidValue = my_mdid_string;
		Modified = false;
		try {
			InitializeComponent();
			// For example, disc_num 2 gives "Disc2", which replaces the "Disc X" placeholder set
			// by InitializeComponent.
			labelDiscNo.Text = string.Format("Disc{0}", disc_num);
			tboxMdid.Text = MdidValue;
		} catch {
			Dispose(true);
			throw;
		}
	}

	private void DisposeComponents() {
	    if (this.components != null) {
	        IDisposable disposable = this.components;
	        if (disposable != null) {
	            disposable.Dispose();
	        }
	    }
	}

	public string GetMdidText() {
		return tboxMdid.Text;
	}

	public bool IsModified() {
		return Modified;
	}

	private void InitializeComponent() {
		labelMdid = new Label();
		tboxMdid = new TextBox();
		labelDisc = new Label();
		buttonOK = new Button();
		buttonCancel = new Button();
		this.labelDiscNo = new Label();
		SuspendLayout();
		labelMdid.AutoSize = true;
		labelMdid.Location = new Point(14, 47);
		labelMdid.Name = "labelMdid";
		labelMdid.Size = new Size(89, 12);
		labelMdid.TabIndex = 4;
		labelMdid.Text = "Master Data ID :";
		tboxMdid.Location = new Point(105, 44);
		tboxMdid.MaxLength = 9;
		tboxMdid.Name = "tboxMdid";
		tboxMdid.Size = new Size(66, 19);
		tboxMdid.TabIndex = 5;
		labelDisc.AutoSize = true;
		labelDisc.Location = new Point(14, 21);
		labelDisc.Name = "labelDisc";
		labelDisc.Size = new Size(34, 12);
		labelDisc.TabIndex = 2;
		labelDisc.Text = "Disc :";
		buttonOK.DialogResult = DialogResult.OK;
		buttonOK.Location = new Point(105, 79);
		buttonOK.Name = "buttonOK";
		buttonOK.Size = new Size(75, 23);
		buttonOK.TabIndex = 0;
		buttonOK.Text = "OK";
		buttonOK.UseVisualStyleBackColor = true;
		buttonCancel.DialogResult = DialogResult.Cancel;
		buttonCancel.Location = new Point(186, 79);
		buttonCancel.Name = "buttonCancel";
		buttonCancel.Size = new Size(75, 23);
		buttonCancel.TabIndex = 1;
		buttonCancel.Text = "Cancel";
		buttonCancel.UseVisualStyleBackColor = true;
		labelDiscNo.AutoSize = true;
		labelDiscNo.Location = new Point(103, 21);
		labelDiscNo.Name = "labelDiscNo";
		labelDiscNo.Size = new Size(39, 12);
		labelDiscNo.TabIndex = 3;
		labelDiscNo.Text = "Disc X";
		AcceptButton = buttonOK;
		AutoScaleDimensions = new SizeF(6f, 12f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = buttonCancel;
		ClientSize = new Size(269, 114);
		Controls.Add(labelDiscNo);
		Controls.Add(buttonCancel);
		Controls.Add(buttonOK);
		Controls.Add(labelDisc);
		Controls.Add(tboxMdid);
		Controls.Add(labelMdid);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "MdidSettingDialog";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Master Data ID Setting";
		FormClosing +=  new FormClosingEventHandler(this.MdidSettingDialog_FormClosing);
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
	
}
