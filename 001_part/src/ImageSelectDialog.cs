/*
 * Modal picker that lets the user choose either a disc drive from a drop-down list or an ISO image
 * file, along with two option check boxes, and exposes each choice through a getter read after the
 * dialog closes. The two radio buttons feed OnSourceChanged, which enables only the controls that
 * belong to the chosen source. Changes to the source, the drive selection or the file path all end
 * in UpdateOkButtonState, so OK becomes usable only once the chosen source has a value. Disposal
 * releases the component container and calls ReleaseUnmanagedResources on both the explicit and
 * the finalizer path.
 */
using System;
using System.Windows.Forms;

//-------------------------------------------------------------------
public partial class ImageSelectDialog : Form
{
    // Controls
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.RadioButton radioDrive;
    private System.Windows.Forms.RadioButton radioFile;
    private System.Windows.Forms.ComboBox comboDrive;
    private System.Windows.Forms.Button buttonRescan;
    private System.Windows.Forms.TextBox tboxFile;
    private System.Windows.Forms.CheckBox chkSkipLongChk;
    private System.Windows.Forms.CheckBox chkCompressed;
    private System.Windows.Forms.Button buttonSelect;
    protected unsafe BurnContext* sectorBuffer;
    protected unsafe int* entryCountPointer;
    /// <summary>
    /// Handed to AppUtilities.ShowHelp when the form's help button is pressed.
    /// </summary>
    protected int exitCode;

    /// <summary>
    /// Stays null unless components are registered with it, so DisposeComponents checks it before
    /// disposing.
    /// </summary>
    private System.ComponentModel.Container components;

    //-------------------------------------------------------------------
    private void DisposeComponents()
    {
        // Disposes the container first, then calls ReleaseUnmanagedResources even when no
        // container exists.
        if ( this.components != null )
        {
            System.IDisposable disposable = this.components;
            
            if ( disposable != null )
            {
                disposable.Dispose();
            }
        }
        
        this.ReleaseUnmanagedResources();
    }

    //-------------------------------------------------------------------
    public bool IsDriveSelected()
    {
        return this.radioDrive.Checked;
    }

    //-------------------------------------------------------------------
    public bool IsIsoFileSelected()
    {
        return this.radioFile.Checked;
    }

    //-------------------------------------------------------------------
    public bool IsSkipLongCheckChecked()
    {
        return this.chkSkipLongChk.Checked;
    }

    //-------------------------------------------------------------------
    public bool IsCompressedChecked()
    {
        return this.chkCompressed.Checked;
    }

    //-------------------------------------------------------------------
    public string GetSelectedDrive()
    {
        string item = null;
        int colonIndex;
        string drive;

        // SelectedIndex is -1 when nothing is chosen; the combo box is a DropDownList, so any
        // selected item comes from the list itself.
        if ( this.comboDrive.SelectedIndex < 0 )
        {
            drive = null;
        }
        else
        {
            item = this.comboDrive.SelectedItem.ToString();
            // Keeps the text up to and including the first colon, e.g. "D: (DVD)" has its colon at
            // index 1 and returns "D:". An item with no colon (index -1) or one that starts with a
            // colon (index 0) yields null, so callers get null both for no selection and for an
            // item that cannot be parsed.
            colonIndex = item.IndexOf( ':' );
            // Trim letters after the ":"
            string trimmed;
            if (colonIndex > 0)
            {
                trimmed = item.Substring( 0, colonIndex + 1 );
            }
            else
            {
                trimmed = null;
            }
            drive = trimmed;
        }
        
        return drive;
    }

    //-------------------------------------------------------------------
    public string GetIsoPath()
    {
        return this.tboxFile.Text;
    }
    
    //-------------------------------------------------------------------
    protected void UpdateOkButtonState()
    {
        // OK-Button
        if ( this.IsDriveSelected() )
        {
            // In drive mode OK needs a selected list entry; if neither radio button is checked
            // yet, the file branch below decides instead.
            byte driveSelected;
            if ( 0 <= this.comboDrive.SelectedIndex )
            {
                driveSelected = 1;
            }
            else
            {
                driveSelected = 0;
            }
            
            this.buttonOK.Enabled = (driveSelected != 0);
        }
        else
        {
            byte fileSelected;
            // In file mode any non-empty path enables OK, and the path is not checked for
            // existence here; the box is read-only, so the path normally arrives through
            // OnSelectFileClick.
            if ( 0 < this.tboxFile.Text.Length )
            {
                fileSelected = 1;
            }
            else
            {
                fileSelected = 0;
            }
            
            this.buttonOK.Enabled = (fileSelected != 0);
        }
    }
    
    //-------------------------------------------------------------------
    private void InitializeComponent()
    {
        this.buttonOK = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.radioDrive = new System.Windows.Forms.RadioButton();
        this.radioFile = new System.Windows.Forms.RadioButton();
        this.comboDrive = new System.Windows.Forms.ComboBox();
        this.buttonRescan = new System.Windows.Forms.Button();
        this.tboxFile = new System.Windows.Forms.TextBox();
        this.buttonSelect = new System.Windows.Forms.Button();
        this.chkSkipLongChk = new System.Windows.Forms.CheckBox();
        this.chkCompressed = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();

        this.buttonOK.Anchor = (
        (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
        );
        
        this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.buttonOK.Enabled = false;
        this.buttonOK.Location = new System.Drawing.Point(435, 86);
        this.buttonOK.Name = "buttonOK";
        this.buttonOK.Size = new System.Drawing.Size(75, 23);
        this.buttonOK.TabIndex = 0;
        this.buttonOK.Text = "OK";
        this.buttonOK.UseVisualStyleBackColor = true;
        
        this.buttonCancel.Anchor = (
        (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
        );
        
        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(516, 86);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(75, 23);
        this.buttonCancel.TabIndex = 1;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.UseVisualStyleBackColor = true;
        
        this.radioDrive.AutoSize = true;
        this.radioDrive.Location = new System.Drawing.Point(12, 12);
        this.radioDrive.Name = "radioDrive";
        this.radioDrive.Size = new System.Drawing.Size(77, 16);
        this.radioDrive.TabIndex = 2;
        this.radioDrive.TabStop = true;
        this.radioDrive.Text = "Disc Drive";
        this.radioDrive.UseVisualStyleBackColor = true;
        this.radioDrive.CheckedChanged += this.OnSourceChanged;
        
        this.radioFile.AutoSize = true;
        this.radioFile.Location = new System.Drawing.Point(12, 37);
        this.radioFile.Name = "radioFile";
        this.radioFile.Size = new System.Drawing.Size(98, 16);
        this.radioFile.TabIndex = 3;
        this.radioFile.TabStop = true;
        this.radioFile.Text = "ISO Image File";
        this.radioFile.UseVisualStyleBackColor = true;
        this.radioFile.CheckedChanged += this.OnSourceChanged;
        
        this.comboDrive.Anchor = (
        (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
        );
        this.comboDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboDrive.Enabled = false;
        this.comboDrive.FormattingEnabled = true;
        this.comboDrive.Location = new System.Drawing.Point(121, 11);
        this.comboDrive.Name = "comboDrive";
        this.comboDrive.Size = new System.Drawing.Size(389, 20);
        this.comboDrive.TabIndex = 4;
        this.comboDrive.SelectedIndexChanged += this.OnDriveSelectionChanged;
        
        this.buttonRescan.Anchor = (
        (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
        );
        this.buttonRescan.Enabled = false;
        this.buttonRescan.Location = new System.Drawing.Point(516, 9);
        this.buttonRescan.Name = "buttonRescan";
        this.buttonRescan.Size = new System.Drawing.Size(75, 23);
        this.buttonRescan.TabIndex = 5;
        this.buttonRescan.Text = "Rescan";
        this.buttonRescan.UseVisualStyleBackColor = true;
        this.buttonRescan.Click += this.OnRescanClick;
        
        this.tboxFile.Anchor = (
        (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
        );
        this.tboxFile.Enabled = false;
        this.tboxFile.Location = new System.Drawing.Point(121, 36);
        this.tboxFile.Name = "tboxFile";
        this.tboxFile.ReadOnly = true;
        this.tboxFile.Size = new System.Drawing.Size(389, 19);
        this.tboxFile.TabIndex = 6;
        this.tboxFile.TextChanged += this.OnFileTextChanged;
        
        this.buttonSelect.Anchor = (
        (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
        );
        this.buttonSelect.Enabled = false;
        this.buttonSelect.Location = new System.Drawing.Point(516, 34);
        this.buttonSelect.Name = "buttonSelect";
        this.buttonSelect.Size = new System.Drawing.Size(75, 23);
        this.buttonSelect.TabIndex = 7;
        this.buttonSelect.Text = "Select...";
        this.buttonSelect.UseVisualStyleBackColor = true;
        this.buttonSelect.Click += this.OnSelectFileClick;
        
        this.chkSkipLongChk.AutoSize = true;
        this.chkSkipLongChk.Location = new System.Drawing.Point(12, 64);
        this.chkSkipLongChk.Name = "chkSkipLongChk";
        this.chkSkipLongChk.Size = new System.Drawing.Size(110, 16);
        this.chkSkipLongChk.TabIndex = 8;
        this.chkSkipLongChk.Text = "Skip Long Check";
        this.chkSkipLongChk.UseVisualStyleBackColor = true;
        this.chkSkipLongChk.Visible = false;
        
        this.chkCompressed.AutoSize = true;
        this.chkCompressed.Enabled = false;
        this.chkCompressed.Location = new System.Drawing.Point(12, 87);
        this.chkCompressed.Name = "chkCompressed";
        this.chkCompressed.Size = new System.Drawing.Size(131, 16);
        this.chkCompressed.TabIndex = 9;
        this.chkCompressed.Text = "Copy as compressed";
        this.chkCompressed.UseVisualStyleBackColor = true;
        this.chkCompressed.Visible = false;

        this.AcceptButton = this.buttonOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(603, 121);
        this.Controls.Add(this.chkCompressed);
        this.Controls.Add(this.chkSkipLongChk);
        this.Controls.Add(this.comboDrive);
        this.Controls.Add(this.buttonSelect);
        this.Controls.Add(this.radioDrive);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.tboxFile);
        this.Controls.Add(this.buttonOK);
        this.Controls.Add(this.radioFile);
        this.Controls.Add(this.buttonRescan);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SelectImgDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Select Image";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    //-------------------------------------------------------------------
    private void OnSourceChanged(object sender, EventArgs e)
    {
        // Switching source raises CheckedChanged on both radio buttons, one unchecking and one
        // checking, so this runs twice; it reads only the current state, so the second call gives
        // the same result.
        bool radioDrive = this.IsDriveSelected();
        this.comboDrive.Enabled = radioDrive;
        this.buttonRescan.Enabled = radioDrive;
        
        byte fileEnabled;
        if ( !radioDrive )
        {
            fileEnabled = 1;
        }
        else
        {
            fileEnabled = 0;
        }
        // The file box and Select button are enabled exactly when drive mode is off, the opposite
        // of the combo box and Rescan button.
        this.tboxFile.Enabled = (fileEnabled != 0);
        

        byte selectEnabled;
        if ( !radioDrive )
        {
            selectEnabled = 1;
        }
        else
        {
            selectEnabled = 0;
        }
        
        this.buttonSelect.Enabled = (selectEnabled != 0);
        // Recomputed last because the source just changed, and the previous OK state may belong to
        // the other source.
        this.UpdateOkButtonState();
    }

    //-------------------------------------------------------------------
    private void OnSelectFileClick(object sender, EventArgs e) 
    {
        OpenFileDialog openFileDialog = null;
        // Dialog object for Open-File
        openFileDialog = new System.Windows.Forms.OpenFileDialog();
        // The first filter pair shows .iso and .ciso files, the second shows everything.
        openFileDialog.Filter = "ISO Image Files (*.iso,*.ciso)|*.iso;*.ciso|all files (*.*)|*.*";
        // On cancel the path stays unchanged; a chosen file sets Text, which raises TextChanged
        // and re-evaluates OK through OnFileTextChanged.
        DialogResult dialogResult = openFileDialog.ShowDialog();
        
        //  If return is not "OK"
        if ( DialogResult.OK != dialogResult ) 
        {
        } else  {
            // Set file name to control
            this.tboxFile.Text = openFileDialog.FileName;
        }
        openFileDialog.Dispose();
    }
    
    //-------------------------------------------------------------------
    private void OnFileTextChanged(object sender, EventArgs e) 
    {
        this.UpdateOkButtonState();
    }

    //-------------------------------------------------------------------
    private void OnDriveSelectionChanged(object sender, EventArgs e)
    {
        this.UpdateOkButtonState();
    }

    //-------------------------------------------------------------------
    private void OnRescanClick(object sender, EventArgs e) 
    {
        // Reachable only in drive mode, because OnSourceChanged enables the Rescan button just
        // then.
        this.RescanDrives();
    }
    
    //-------------------------------------------------------------------
    private void OnHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e) 
    {
        // Setting Cancel suppresses the form's default context-help behaviour, so the request goes
        // only to AppUtilities.ShowHelp with exitCode.
        e.Cancel = true;
        AppUtilities.ShowHelp(this.exitCode);
    }
    
    //-------------------------------------------------------------------
    protected override void Dispose(bool disposing)
    {
        // Both paths call ReleaseUnmanagedResources (through DisposeComponents when disposing),
        // and the finally blocks make base.Dispose run even if that release throws. The finalizer
        // path leaves the component container alone, because managed objects may already be
        // finalized then.
        if ( disposing )
        {
            try {
                this.DisposeComponents();
            }
            finally {
                base.Dispose(true);
            }
        }
        else
        {
            try {
                this.ReleaseUnmanagedResources();
            }
            finally {
                base.Dispose(false);
            }
        }
    }
}
