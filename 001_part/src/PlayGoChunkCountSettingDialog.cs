/*
 * Modal dialog for changing a title's chunk count, prefilled with the current count. Each edit
 * re-parses the box through GetChunkCount and enables OK and the used/unused radio choices.
 * Closing with OK checks the new count against the title's file count and asks for confirmation
 * before a reduction; either check can cancel the close. Afterwards the caller reads the count and
 * IsCreateUnusedChecked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing;

public partial class PlayGoChunkCountSettingDialog : Form
{
	/// <summary>
	/// _titleId selects the file-count limit, and _chunkCount keeps the original count for the
	/// growth and shrink comparisons.
	/// </summary>
	uint _titleId;
	int _chunkCount;
	public Label NumChunksLabel;
	public TextBox NumChunksBox;
	
	private Button buttonOK;
	private Button buttonCancel;
	private RadioButton radioCreateUsed;
	private RadioButton radioCreateUnused;
	private System.ComponentModel.Container components;

	public PlayGoChunkCountSettingDialog(uint titleId, int chunkCount) {
		_titleId = titleId;
		_chunkCount = chunkCount;
		try {
			InitializeComponent();
			NumChunksBox.Text = chunkCount.ToString();
		} catch {
			Dispose(true);
			throw;
		}
	}

	private void DisposeComponents() {
	    if (this.components != null) {
	        this.components.Dispose();
	    }
	}

	private void InitializeComponent() {
		this.buttonCancel = new Button();
		this.buttonOK = new Button();
		NumChunksBox = new TextBox();
		NumChunksLabel = new Label();
		this.radioCreateUsed = new RadioButton();
		this.radioCreateUnused = new RadioButton();
		SuspendLayout();
		this.buttonCancel.Anchor = AnchorStyles.None;
		this.buttonCancel.DialogResult = DialogResult.Cancel;
		this.buttonCancel.FlatStyle = FlatStyle.System;
		this.buttonCancel.Location = new Point(173, 83);
		this.buttonCancel.Margin = new Padding(3, 2, 3, 2);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new Size(75, 23);
		this.buttonCancel.TabIndex = 5;
		this.buttonCancel.Text = "Cancel";
		this.buttonOK.Anchor = AnchorStyles.None;
		this.buttonOK.DialogResult = DialogResult.OK;
		this.buttonOK.FlatStyle = FlatStyle.System;
		this.buttonOK.Location = new Point(90, 83);
		this.buttonOK.Margin = new Padding(3, 2, 3, 2);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new Size(75, 23);
		this.buttonOK.TabIndex = 4;
		this.buttonOK.Text = "OK";
		NumChunksBox.ImeMode = ImeMode.NoControl;
		NumChunksBox.Location = new Point(154, 10);
		NumChunksBox.Margin = new Padding(3, 2, 3, 2);
		NumChunksBox.MaxLength = 3;
		NumChunksBox.Name = "tboxNumChunks";
		NumChunksBox.Size = new Size(82, 19);
		NumChunksBox.TabIndex = 1;
		NumChunksBox.TextChanged += new EventHandler(this.tboxNumChunks_TextChanged);
		NumChunksLabel.Location = new Point(13, 13);
		NumChunksLabel.Name = "labelNumChunks";
		NumChunksLabel.Size = new Size(194, 16);
		NumChunksLabel.TabIndex = 0;
		NumChunksLabel.Text = "Total Number of Chunks : ";
		this.radioCreateUsed.AutoSize = true;
		this.radioCreateUsed.Checked = true;
		this.radioCreateUsed.Enabled = false;
		this.radioCreateUsed.Location = new Point(15, 35);
		this.radioCreateUsed.Margin = new Padding(3, 2, 3, 2);
		this.radioCreateUsed.Name = "radioCreateUsed";
		this.radioCreateUsed.Size = new Size(125, 16);
		this.radioCreateUsed.TabIndex = 2;
		this.radioCreateUsed.TabStop = true;
		this.radioCreateUsed.Text = "Create used chunks";
		this.radioCreateUsed.UseVisualStyleBackColor = true;
		this.radioCreateUnused.AutoSize = true;
		this.radioCreateUnused.Enabled = false;
		this.radioCreateUnused.Location = new Point(15, 54);
		this.radioCreateUnused.Margin = new Padding(3, 2, 3, 2);
		this.radioCreateUnused.Name = "radioCreateUnused";
		this.radioCreateUnused.Size = new Size(137, 16);
		this.radioCreateUnused.TabIndex = 3;
		this.radioCreateUnused.TabStop = true;
		this.radioCreateUnused.Text = "Create unused chunks";
		this.radioCreateUnused.UseVisualStyleBackColor = true;
		AcceptButton = this.buttonOK;
		AutoScaleDimensions = new SizeF(6f, 12f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = this.buttonCancel;
		ClientSize = new Size(262, 117);
		Controls.Add(this.radioCreateUnused);
		Controls.Add(this.radioCreateUsed);
		Controls.Add(this.buttonCancel);
		Controls.Add(this.buttonOK);
		Controls.Add(NumChunksBox);
		Controls.Add(NumChunksLabel);
		Font = new Font("MS UI Gothic", 9f);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "PlayGoChunkCountSettingDialog";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Changing the number of Chunks";
		FormClosing += new FormClosingEventHandler(this.PlayGoChunkCountSettingDialog_FormClosing);
		this.ResumeLayout(false);
		this.PerformLayout();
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

	private void PlayGoChunkCountSettingDialog_FormClosing(object sender, FormClosingEventArgs e) {
		if (DialogResult == DialogResult.OK) {
			int newCount = GetChunkCount();
			// With a file count of 10, entering 0 or 12 shows the error and keeps the dialog open,
			// while entering 10 passes.
			if (newCount <= 0 || Module1.get_file_count(_titleId) < newCount) {
				MessageBox.Show(string.Format(NativeMethods.LoadResourceString(2147520545u), Module1.get_file_count(_titleId)), Text, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
				NumChunksBox.Focus();
				NumChunksBox.SelectAll();
				e.Cancel = true;
			} else if (_chunkCount > newCount && DialogResult.Yes != MessageBox.Show(this, NativeMethods.LoadResourceString(536907792u), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) {
				e.Cancel = true;
			}
		}
	}

	private void tboxNumChunks_TextChanged(object sender, EventArgs e) {
		int newCount = GetChunkCount();
		bool enable;
		// The radio choices only matter when the count grows. With _chunkCount 4, typing 6 enables
		// them, and typing 4 or 3 disables them.
		if (newCount != -1 && _chunkCount < newCount) {
			enable = true;
		} else {
			enable = false;
		}
		SetChunkModeEnabled(enable);
		// A value of -1 from GetChunkCount disables OK. Zero enables it, but the closing check
		// rejects zero.
		if (newCount != -1 && 0 <= newCount) {
			enable = true;
		} else {
			enable = false;
		}
		SetOkEnabled(enable);
	}

	private void SetChunkModeEnabled(bool enable) {
		radioCreateUsed.Enabled = enable;
		radioCreateUnused.Enabled = enable;
	}

	private void SetOkEnabled(bool enable) {
		buttonOK.Enabled = enable;
	}

	/// <summary>
	/// radioCreateUsed starts checked, so this stays false unless the user picks the unused option.
	/// </summary>
	public bool IsCreateUnusedChecked() {
		return radioCreateUnused.Checked;
	}
}
