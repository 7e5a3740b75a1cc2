/*
 * Modal dialog that collects a package file path and a passcode for either a verify or an extract
 * operation, chosen by the mode value given to the constructor. The constructor builds the form,
 * then applies the mode: title, OK text, verify options and a help code. It ends with
 * UpdateControlStates. Each text edit, each option toggle and the form's closing route back into
 * UpdateControlStates, which enables OK only for complete input and keeps the skip-long-check and
 * integrity-check boxes mutually exclusive. After the dialog closes, callers read the results
 * through getters, including whether the passcode-free button was used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class PackageDialog : Form
{
    /// <summary>
    /// Set only by OnWithoutPasscodeClick; that button's DialogResult is OK, so both exits close
    /// the dialog with OK and this flag tells them apart.
    /// </summary>
    protected bool executeWithoutPasscode = false;
    /// <summary>
    /// Set in the constructor for verify mode; UpdateControlStates then also requires a check
    /// option before enabling OK.
    /// </summary>
    protected bool verifyMode = false;
    /// <summary>
    /// A non-zero value adds the form's help button and is passed to AppUtilities.ShowHelp; 0 means
    /// no help button.
    /// </summary>
    protected int resultCode = 0;

    // Controls
    private Button buttonOK;
    private Button buttonCancel;
    private Label label1;
    private TextBox tboxPkg;
    private Button buttonSelectPkg;
    private Label label2;
    private TextBox tboxPasscode;
    private CheckBox checkSkipLongChk;
    private Button buttonWithoutPasscode;
    private GroupBox groupVerifyOptions;
    private CheckBox checkIntegrityChk;
    private CheckBox checkFormatChk;
    private System.ComponentModel.Container components;

    //-------------------------------------------------------------------
    public PackageDialog(string packagePath, bool allowWithoutPasscode, uint mode)
    {
        System.ComponentModel.CancelEventHandler helpHandler = null;

        uint subOption;
        int helpId;
        
        // If any step throws before this becomes true, the finally block disposes the half-built
        // form before the exception propagates.
        bool initialized = false;
        try {
            this.InitializeComponent();
            
            // set Package path to text-box
            if ( packagePath != null )
            {
                // A preset path locks the selection: the Select button is disabled and the box is
                // read-only. Setting Text also runs UpdateControlStates through TextChanged.
                this.tboxPkg.Text = packagePath;
                this.buttonSelectPkg.Enabled = false;
            }
            
            // check option
            uint option = mode & 0xFu;
            // The low nibble picks the operation and the next nibble a variant. Mode 0x21 gives
            // option 1 (verify) and subOption 0x20, so resultCode becomes 14503. Mode 0x23 gives
            // extract with 14502, and 0x13 gives extract with 0.
            subOption = mode & 0xF0u;
            if ( option == 1 )
            {
                this.Text = "Verify package(s)";
                this.buttonOK.Text = "Verify";
                
                // Any other verify variant leaves resultCode at 0, so no help button is added.
                if ( subOption == 0x10 )
                {
                    this.resultCode = 14031;
                }
                else if ( subOption == 0x20 )
                {
                    this.resultCode = 14503;
                }
                
                this.verifyMode = true;
                this.groupVerifyOptions.Visible = true;
                // Verify starts with only the format check ticked, which already satisfies the
                // rule that OK needs at least one check.
                this.checkFormatChk.Checked = true;
                this.checkFormatChk.Visible = true;
                this.checkIntegrityChk.Checked = false;
                this.checkIntegrityChk.Visible = true;
                this.checkSkipLongChk.Checked = false;
            }
            else
            {
                // Any operation other than 1 or 3 reports an internal error but still finishes
                // construction with the default title and texts.
                if ( option != 3 )
                {
                    GlobalFunctions.ShowInternalError();
                }
                else
                {
                    this.Text = "Extract package";
                    this.buttonOK.Text = "Extract";
                
                    if ( subOption == 0x20 )
                    {
                        helpId = 14502;
                    }
                    else
                    {
                        helpId = 0;
                    }
                
                    this.resultCode = helpId;
                }
            }
            
            if ( this.resultCode != 0 )
            {
                helpHandler = new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
                AppUtilities.EnableHelpButton(this, helpHandler);
            }
            // Disabled here, then recomputed from the current inputs by UpdateControlStates below.
            this.buttonOK.Enabled = false;
            
            // Visibility is fixed by the caller; UpdateControlStates only toggles whether the
            // button is enabled.
            this.buttonWithoutPasscode.Visible = allowWithoutPasscode;
            
            this.UpdateControlStates();
            initialized = true;
        }
        finally {
            if (!initialized)
                base.Dispose(true);
        }
    }

    //-------------------------------------------------------------------
    public void SetOkButtonText(string text)
    {
        this.buttonOK.Text = text;
    }

    //-------------------------------------------------------------------
    public string GetPasscode()
    {
        return this.tboxPasscode.Text;
    }

    //-------------------------------------------------------------------
    public string GetPackagePath()
    {
        return this.tboxPkg.Text;
    }

    //-------------------------------------------------------------------
    public bool IsSkipLongCheckChecked()
    {
        return this.checkSkipLongChk.Checked;
    }

    //-------------------------------------------------------------------
    public bool IsFormatCheckChecked()
    {
        return this.checkFormatChk.Checked;
    }

    //-------------------------------------------------------------------
    public bool IsIntegrityCheckChecked()
    {
        return this.checkIntegrityChk.Checked;
    }

    //-------------------------------------------------------------------
    protected void UpdateControlStates()
    {
        // OK-Button
        byte inputValid;
        // Requires a non-empty package path and a passcode of exactly 32 characters; MaxLength
        // caps the box at 32. A 31-character passcode keeps OK disabled even with a path set.
        if ((this.tboxPkg.Text.Length > 0) && (this.tboxPasscode.Text.Length == 32))
        {
            inputValid = 1;
        }
        else
        {
            inputValid = 0;
        }
    
        byte canExecute = inputValid;
    
        // In verify mode, valid input also needs the format or integrity check ticked; unticking
        // both disables OK.
        if ( this.IsVerifyMode() && (canExecute != 0) )
        {
            byte anyCheck;
            if ( (this.checkFormatChk.Checked == false) && (this.checkIntegrityChk.Checked == false) ) 
            {
                anyCheck = 0;
            }
            else
            {
                anyCheck = 1;
            }
        
            canExecute = anyCheck;
        }
        
        this.buttonOK.Enabled = (canExecute != 0);
        
        // Without Passcode  Button
        byte passcodeEmpty;
        // The passcode-free button is enabled only while the passcode box is empty, so typing a
        // single character disables it.
        if ( this.tboxPasscode.Text.Length == 0 )
        {
            passcodeEmpty = 1;
        }
        else
        {
            passcodeEmpty = 0;
        }
        
        this.buttonWithoutPasscode.Enabled = (passcodeEmpty != 0);
        
        // Check-Button
        if ( this.IsSkipLongCheckChecked() )
        {
            // Inside this branch the skip box is ticked, so both flags below come out 0, which
            // clears and disables the integrity box.
            byte integrityChecked;
            if ( !this.IsSkipLongCheckChecked() )
            {
                integrityChecked = 1;
            }
            else
            {
                integrityChecked = 0;
            }
            
            // Changing Checked raises CheckedChanged and re-enters UpdateControlStates. WinForms
            // raises it only on an actual change, so the nested call finds a stable state and the
            // recursion stops.
            this.checkIntegrityChk.Checked = (integrityChecked != 0);
            
            byte integrityEnabled;
            if ( !this.IsSkipLongCheckChecked() )
            {
                integrityEnabled = 1;
            }
            else
            {
                integrityEnabled = 0;
            }
        
            this.checkIntegrityChk.Enabled = (integrityEnabled != 0);
        }
        else 
        {
            // With skip off and integrity ticked, the mirror rule applies: the skip box is
            // disabled and forced unticked.
            if ( this.IsIntegrityCheckChecked() )
            {
                byte skipEnabled;
                if ( !this.IsIntegrityCheckChecked() )
                {
                    skipEnabled = 1;
                }
                else
                {
                    skipEnabled = 0;
                }
            
                this.checkSkipLongChk.Enabled = (skipEnabled != 0);
            
                byte skipChecked;
                if ( !this.IsIntegrityCheckChecked() )
                {
                    skipChecked = 1;
                }
                else
                {
                    skipChecked = 0;
                }
            
                this.checkSkipLongChk.Checked = (skipChecked != 0);
            }
            else
            {
                // With neither box ticked, both are re-enabled so the user can pick either one
                // again.
                this.checkIntegrityChk.Checked = false;
                this.checkIntegrityChk.Enabled = true;
                this.checkSkipLongChk.Checked = false;
                this.checkSkipLongChk.Enabled = true;
            }
        }
    }

    //-------------------------------------------------------------------
    public bool IsExecutingWithoutPasscode()
    {
        // True only after the passcode-free button was clicked, which is enabled only while the
        // passcode box is empty.
        return this.executeWithoutPasscode;
    }

    //-------------------------------------------------------------------
    public bool IsVerifyMode()
    {
        return verifyMode;
    }

    //-------------------------------------------------------------------
    private void DisposeComponents()
    {
        if ( this.components != null )
        {
            System.IDisposable disposable = this.components;
                
            if ( disposable != null )
            {
                disposable.Dispose();
            }
        }
    }

    //-------------------------------------------------------------------
    private void InitializeComponent()
    {
        this.buttonOK = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.tboxPkg = new System.Windows.Forms.TextBox();
        this.buttonSelectPkg = new System.Windows.Forms.Button();
        this.label2 = new System.Windows.Forms.Label();
        this.tboxPasscode = new System.Windows.Forms.TextBox();
        this.checkSkipLongChk = new System.Windows.Forms.CheckBox();
        this.buttonWithoutPasscode = new System.Windows.Forms.Button();
        this.groupVerifyOptions = new System.Windows.Forms.GroupBox();
        this.checkIntegrityChk = new System.Windows.Forms.CheckBox();
        this.checkFormatChk = new System.Windows.Forms.CheckBox();
        this.groupVerifyOptions.SuspendLayout();
        this.SuspendLayout();

        this.buttonOK.Anchor = (
            (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
        );
        this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.buttonOK.Enabled = false;
        this.buttonOK.Location = new System.Drawing.Point(435, 167);
        this.buttonOK.Name = "buttonOK";
        this.buttonOK.Size = new System.Drawing.Size(75, 23);
        this.buttonOK.TabIndex = 0;
        this.buttonOK.Text = "OK";
        this.buttonOK.UseVisualStyleBackColor = true;
        
        this.buttonCancel.Anchor = (
            (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
        );
        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(516, 167);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(75, 23);
        this.buttonCancel.TabIndex = 1;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.UseVisualStyleBackColor = true;
        
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(12, 15);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(50, 12);
        this.label1.TabIndex = 2;
        this.label1.Text = "Package:";
        
        this.tboxPkg.BackColor = System.Drawing.SystemColors.Control;
        this.tboxPkg.Location = new System.Drawing.Point(74, 12);
        this.tboxPkg.Name = "tboxPkg";
        this.tboxPkg.ReadOnly = true;
        this.tboxPkg.Size = new System.Drawing.Size(436, 19);
        this.tboxPkg.TabIndex = 3;
        this.tboxPkg.TextChanged += this.OnTextChanged;
        
        this.buttonSelectPkg.Anchor = (
            (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)
        );
        this.buttonSelectPkg.Location = new System.Drawing.Point(516, 10);
        this.buttonSelectPkg.Name = "buttonSelectPkg";
        this.buttonSelectPkg.Size = new System.Drawing.Size(75, 23);
        this.buttonSelectPkg.TabIndex = 4;
        this.buttonSelectPkg.Text = "Select ...";
        this.buttonSelectPkg.UseVisualStyleBackColor = true;
        this.buttonSelectPkg.Click += this.OnSelectPackageClick;
        
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(12, 49);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(56, 12);
        this.label2.TabIndex = 5;
        this.label2.Text = "Passcode:";
        
        this.tboxPasscode.ImeMode = System.Windows.Forms.ImeMode.Disable;
        this.tboxPasscode.Location = new System.Drawing.Point(74, 46);
        this.tboxPasscode.MaxLength = 32;
        this.tboxPasscode.Name = "tboxPasscode";
        this.tboxPasscode.Size = new System.Drawing.Size(232, 19);
        this.tboxPasscode.TabIndex = 6;
        this.tboxPasscode.TextChanged += this.OnTextChanged;
        
        this.checkSkipLongChk.AutoSize = true;
        this.checkSkipLongChk.Location = new System.Drawing.Point(6, 61);
        this.checkSkipLongChk.Name = "checkSkipLongChk";
        this.checkSkipLongChk.Size = new System.Drawing.Size(110, 16);
        this.checkSkipLongChk.TabIndex = 7;
        this.checkSkipLongChk.Text = "Skip Long Check";
        this.checkSkipLongChk.UseVisualStyleBackColor = true;
        this.checkSkipLongChk.Visible = false;
        this.checkSkipLongChk.CheckedChanged += this.OnOptionChanged;
        
        this.buttonWithoutPasscode.Anchor = (
            (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
        );
        this.buttonWithoutPasscode.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.buttonWithoutPasscode.Location = new System.Drawing.Point(279, 167);
        this.buttonWithoutPasscode.Name = "buttonWithoutPasscode";
        this.buttonWithoutPasscode.Size = new System.Drawing.Size(150, 23);
        this.buttonWithoutPasscode.TabIndex = 8;
        this.buttonWithoutPasscode.Text = "Execute without passcode";
        this.buttonWithoutPasscode.UseVisualStyleBackColor = true;
        this.buttonWithoutPasscode.Visible = false;
        this.buttonWithoutPasscode.Click += this.OnWithoutPasscodeClick;
        
        this.groupVerifyOptions.Controls.Add(this.checkIntegrityChk);
        this.groupVerifyOptions.Controls.Add(this.checkFormatChk);
        this.groupVerifyOptions.Controls.Add(this.checkSkipLongChk);
        this.groupVerifyOptions.Location = new System.Drawing.Point(14, 71);
        this.groupVerifyOptions.Name = "groupVerifyOptions";
        this.groupVerifyOptions.Size = new System.Drawing.Size(577, 90);
        this.groupVerifyOptions.TabIndex = 9;
        this.groupVerifyOptions.TabStop = false;
        this.groupVerifyOptions.Text = "Verify Options";
        this.groupVerifyOptions.Visible = false;
        
        this.checkIntegrityChk.AutoSize = true;
        this.checkIntegrityChk.Location = new System.Drawing.Point(6, 39);
        this.checkIntegrityChk.Name = "checkIntegrityChk";
        this.checkIntegrityChk.Size = new System.Drawing.Size(102, 16);
        this.checkIntegrityChk.TabIndex = 1;
        this.checkIntegrityChk.Text = "Integrity Check";
        this.checkIntegrityChk.UseVisualStyleBackColor = true;
        this.checkIntegrityChk.Visible = false;
        this.checkIntegrityChk.CheckedChanged += this.OnOptionChanged;
        
        this.checkFormatChk.AutoSize = true;
        this.checkFormatChk.Location = new System.Drawing.Point(6, 18);
        this.checkFormatChk.Name = "checkFormatChk";
        this.checkFormatChk.Size = new System.Drawing.Size(96, 16);
        this.checkFormatChk.TabIndex = 0;
        this.checkFormatChk.Text = "Format Check";
        this.checkFormatChk.UseVisualStyleBackColor = true;
        this.checkFormatChk.Visible = false;
        this.checkFormatChk.CheckedChanged += this.OnOptionChanged;

        this.AcceptButton = this.buttonOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(603, 202);
        this.Controls.Add(this.groupVerifyOptions);
        this.Controls.Add(this.buttonWithoutPasscode);
        this.Controls.Add(this.tboxPasscode);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.buttonSelectPkg);
        this.Controls.Add(this.tboxPkg);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.buttonOK);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SelectPkgDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Select Package";
        this.FormClosing += this.OnOptionChanged;
        this.groupVerifyOptions.ResumeLayout(false);
        this.groupVerifyOptions.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    //-------------------------------------------------------------------
    private void OnSelectPackageClick(object sender, EventArgs e)
    {
        OpenFileDialog dialog = null;
        
        dialog = new System.Windows.Forms.OpenFileDialog();
        // The first filter shows .pkg files, the second all files; cancel keeps the current path.
        dialog.Filter = "Package Files (*.pkg)|*.pkg|all files (*.*)|*.*";
        DialogResult dialogResult = dialog.ShowDialog();
        
        if ( DialogResult.OK != dialogResult )
        {
        }
        else
        {
            // Setting Text raises TextChanged, which reruns UpdateControlStates.
            this.tboxPkg.Text = dialog.FileName;
        }
        dialog.Dispose();
    }

    //-------------------------------------------------------------------
    private void OnTextChanged(object sender, EventArgs e) 
    {
        this.UpdateControlStates();
    }

    //-------------------------------------------------------------------
    private void OnWithoutPasscodeClick(object sender, EventArgs e)
    {
        // Nothing else changes here; the button's DialogResult of OK closes the dialog.
        this.executeWithoutPasscode = true;
    }

    //-------------------------------------------------------------------
    private void OnOptionChanged(object sender, EventArgs e) 
    {
        this.UpdateControlStates();
    }

    //-------------------------------------------------------------------
    private void OnHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e) 
    {
        // Cancel suppresses the default context-help mode, and AppUtilities.ShowHelp receives the
        // mode's resultCode instead.
        e.Cancel = true;
        AppUtilities.ShowHelp(this.resultCode);
    }

    //-------------------------------------------------------------------
    protected override void Dispose(bool disposing)
    {
        // Managed components are disposed only on the explicit path, and the finally block makes
        // base.Dispose run even if that throws.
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
            base.Dispose(false);
        }
    }
}
