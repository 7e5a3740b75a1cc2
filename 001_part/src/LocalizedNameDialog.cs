/*
 * A fixed-size form for editing one localized name: the caller supplies the starting text, title,
 * labels and maximum length, then reads back the edited text and a modified flag. Any edit that
 * differs from the starting text marks the dialog modified and appends an asterisk to its title.
 * Closing by any route other than OK while modified asks whether to discard the changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


public class LocalizedNameDialog : System.Windows.Forms.Form
{
	protected bool Modified = false;
	string originalName;

public LocalizedNameDialog(string name, string title, string nameLabel, string languageName, int maxLength)
{
	originalName = name;
	
	bool initialized = false;
try
{
	this.InitializeComponent();
	
	this.Text = title;
	this.labelLangName.Text = languageName;
	this.labelName.Text = nameLabel;
	
	this.tboxName.MaxLength = maxLength;
	this.tboxName.Text = originalName;
	this.tboxName.Select();
	initialized = true;
}
finally 
{
	if (initialized == false) 
	{
		base.Dispose(true);
	}
}
return;
}
	
	private void DisposeComponents()
	{
		if (components != null)
		{
			components.Dispose();
		}
		return;
	}
	
	public bool IsModified()
	{
		return Modified;
	}
	
	public string GetLocalizedName()
	{
		return this.tboxName.Text;
	}
	protected void MarkModified() 
	{
		Modified = true;
		// The suffix check keeps later edits from adding a second asterisk.
		if (!this.Text.EndsWith("*")) 
		{
			this.Text = (this.Text + " " + ("*"));
		}
		return;
	}
	private void InitializeComponent() 
	{
		this.buttonCancel = new System.Windows.Forms.Button();
		this.buttonOK = new System.Windows.Forms.Button();
		this.labelName = new System.Windows.Forms.Label();
		this.tboxName = new System.Windows.Forms.TextBox();
		this.labelLang = new System.Windows.Forms.Label();
		this.labelLangName = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// buttonCancel
		// 
		this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Location = new System.Drawing.Point(434, 90);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new System.Drawing.Size(75, 23);
		this.buttonCancel.TabIndex = 1;
		this.buttonCancel.Text = ("Cancel");
		this.buttonCancel.UseVisualStyleBackColor = true;
		// 
		// buttonOK
		// 
		this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buttonOK.Location = new System.Drawing.Point(353, 90);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new System.Drawing.Size(75, 23);
		this.buttonOK.TabIndex = 0;
		this.buttonOK.Text = ("OK");
		this.buttonOK.UseVisualStyleBackColor = true;
		// 
		// labelName
		// 
		this.labelName.Location = new System.Drawing.Point(9, 55);
		this.labelName.Name = "label1";
		this.labelName.Size = new System.Drawing.Size(95, 22);
		this.labelName.TabIndex = 4;
		this.labelName.Text = ("Localized Name :");
		this.labelName.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// tboxName
		// 
		this.tboxName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
		this.tboxName.Location = new System.Drawing.Point(113, 52);
		this.tboxName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
		this.tboxName.MaxLength = 128;
		this.tboxName.Name = "tboxName";
		this.tboxName.Size = new System.Drawing.Size(390, 19);
		this.tboxName.TabIndex = 5;
		this.tboxName.TextChanged += new System.EventHandler(this.tboxName_TextChanged);
		// 
		// labelLang
		// 
		this.labelLang.Location = new System.Drawing.Point(43, 20);
		this.labelLang.Name = "label2";
		this.labelLang.Size = new System.Drawing.Size(61, 22);
		this.labelLang.TabIndex = 2;
		this.labelLang.Text = ("Language :");
		this.labelLang.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// labelLangName
		// 
		this.labelLangName.Location = new System.Drawing.Point(111, 20);
		this.labelLangName.Name = "labelLangName";
		this.labelLangName.Size = new System.Drawing.Size(135, 22);
		this.labelLangName.TabIndex = 3;
		// 
		// LocalizedNameSettingDialog
		// 
		this.AcceptButton = this.buttonOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.labelLangName);
		this.Controls.Add(this.labelLang);
		this.Controls.Add(this.tboxName);
		this.Controls.Add(this.labelName);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.buttonOK);
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new System.Drawing.Size(521, 125);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "LocalizedNameSettingDialog";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = ("Localized Name Setting");
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LocalizedNameSettingDialog_FormClosing);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	
	private void tboxName_TextChanged(object sender, EventArgs e) 
	{
		TextBox box = (TextBox) sender;
		if (box == null) 
		{
			return;
		}
		
		// Typing the starting text back does not clear the flag; once set, Modified stays true.
		if ((box == this.tboxName) && (originalName != box.Text)) 
		{
			MarkModified();
		}
	}
	
	private void LocalizedNameSettingDialog_FormClosing(object sender, FormClosingEventArgs e) 
	{
		// Closing with OK skips the prompt, even when the name has been modified.
		if ((this.DialogResult != System.Windows.Forms.DialogResult.OK) && Modified) 
		{
			if (System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show(this, "Do you want to discard changes?", ("PlayGo System Setting"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1))
			{
				// Any answer other than Yes cancels the close, so the dialog stays open.
				e.Cancel = true;
			}
		}

		return;
	}
	protected override void Dispose(bool disposing) 
	{
		if (disposing) 
		{
			try 
			{
				DisposeComponents();
			}
			finally 
			{
				base.Dispose(true);
			}
		}
		else {
			base.Dispose(false);
		}
		return;
	}
	
	private Button buttonCancel;
	private Button buttonOK;
	private TextBox tboxName;
	private Label labelName;
	private Label labelLang;
	private Label labelLangName;
	private System.ComponentModel.Container components;
	
}
