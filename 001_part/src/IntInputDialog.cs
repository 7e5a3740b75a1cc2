/*
 * Defines a mutable pair of integers and a fixed-size modal dialog with a label, a text box of up
 * to 16 characters, and OK and Cancel buttons. The range constructor sets CurrentNum to the
 * minimum and MaxNum to the maximum, while the parameterless one keeps 0 and int.MaxValue. Enter
 * and Escape act as OK and Cancel, and every close goes through IntDialog_Closing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing;

class IntPair
{
	public int First;
	public int Second;
	public IntPair(int first, int second) {
		First = first;
		Second = second;
	}
}

public partial class IntInputDialog : Form
{
	public Label InputLabel;
	public TextBox InputTextBox;
	
	int CurrentNum=0;
	int MaxNum=int.MaxValue;
	
	private Button buttonOK;
	private Button buttonCancel;
	private System.ComponentModel.Container components;

	public IntInputDialog(int minInt, int maxInt){
		CurrentNum = minInt;
		MaxNum = maxInt;
		
		// If building the controls throws, the partly built form is disposed before the exception
		// is rethrown.
		try {
			InitializeComponent();
		} catch {
			Dispose(true);
			throw;
		}
	}
	
	public IntInputDialog(){
		try {
			InitializeComponent();
		} catch {
			Dispose(true);
			throw;
		}
	}

	private void DisposeComponents()
	{
	    if (this.components != null) {
	        IDisposable disposable = this.components;
	        if (disposable != null) {
	            disposable.Dispose();
	        }
	    }
	}

	void InitializeComponent(){
		InputLabel = new Label();
		this.InputTextBox = new TextBox();
		this.buttonOK = new Button();
		this.buttonCancel = new Button();
		SuspendLayout();
		InputLabel.Location = new Point(12, 12);
		InputLabel.Name = "labelInputInt";
		InputLabel.Size = new Size(260, 32);
		InputLabel.TabIndex = 0;
		InputLabel.Text = "Input a XXXX XXXX XXXXXX.";
		InputTextBox.Location = new Point(24, 48);
		InputTextBox.MaxLength = 16;
		InputTextBox.Name = "tboxInputInt";
		InputTextBox.Size = new Size(100, 23);
		InputTextBox.TabIndex = 1;
		this.buttonOK.DialogResult = DialogResult.OK;
		this.buttonOK.FlatStyle = FlatStyle.System;
		this.buttonOK.Location = new Point(100, 84);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new Size(75, 24);
		this.buttonOK.TabIndex = 2;
		this.buttonOK.Text = "OK";
		this.buttonCancel.DialogResult = DialogResult.Cancel;
		this.buttonCancel.FlatStyle = FlatStyle.System;
		this.buttonCancel.Location = new Point(192, 84);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new Size(75, 24);
		this.buttonCancel.TabIndex = 3;
		this.buttonCancel.Text = "Cancel";
		AcceptButton = this.buttonOK;
		AutoScaleDimensions = new SizeF(6f, 16f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = this.buttonCancel;
		ClientSize = new Size(278, 116);
		Controls.Add(this.buttonCancel);
		Controls.Add(this.buttonOK);
		Controls.Add(InputTextBox);
		Controls.Add(InputLabel);
		Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "IntDialog";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Generator Dialog";
		Closing += new CancelEventHandler(this.IntDialog_Closing);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// Only the disposing path releases the components container. In both paths the base Form is
	/// still disposed, even if that release throws.
	/// </summary>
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
