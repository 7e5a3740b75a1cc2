using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public partial class ExtractStartDialog : Form {

    /// <summary>
    /// If InitializeComponent or the help-button setup throws, the finally block disposes the
    /// half-built form before the exception leaves the constructor.
    /// </summary>
    public ExtractStartDialog() {
        bool initialized = false;
        try {
            this.InitializeComponent();
            AppUtilities.EnableHelpButton(this, new CancelEventHandler(this.OnHelpButtonClicked));
            initialized = true;
        } finally {
            if (!initialized) {
                base.Dispose(true);
            }
        }
    }

    /// <summary>
    /// Valid indexes for GetCheckedItemPath run from 0 to this count minus one.
    /// </summary>
    public int GetCheckedCount() {
        return this.lviewFileList.CheckedItems.Count;
    }

    public string GetCheckedItemPath(int index) {
        // Leading slashes are stripped, so "/DIR/A.BIN" becomes "DIR/A.BIN"; an index outside the
        // checked range throws.
        return this.lviewFileList.CheckedItems[index].Text.TrimStart('/');
    }

    public string GetOutputDir() {
        return this.tboxOutputDir.Text;
    }

    private void DisposeComponents() {
        if (this.components != null) {
            IDisposable disposable = this.components;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
    }

    private void InitializeComponent() {
        var columns = new ColumnHeader[4];
        groupBox1 = new GroupBox();
        this.tboxOutputDir = new TextBox();
        this.buttonOutputDir = new Button();
        groupBox2 = new GroupBox();
        this.lviewFileList = new ListView();
        this.colFileName = (new ColumnHeader());
        this.colStartLsn = (new ColumnHeader());
        this.colLength = (new ColumnHeader());
        this.colLastModified = (new ColumnHeader());
        this.checkSelectAll = new CheckBox();
        this.buttonSaveProj = new Button();
        this.buttonOK = new Button();
        this.buttonCancel = new Button();
        label1 = new Label();
        groupBox1.SuspendLayout();
        groupBox2.SuspendLayout();
        this.SuspendLayout();
        //
        // groupBox1
        //
        groupBox1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        groupBox1.Controls.Add(this.tboxOutputDir);
        groupBox1.Controls.Add(this.buttonOutputDir);
        groupBox1.Location = new Point(12, 9);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new Size(609, 47);
        groupBox1.TabIndex = 0;
        groupBox1.TabStop = false;
        groupBox1.Text = "Output Directory";
        //
        // tboxOutputDir
        //
        this.tboxOutputDir.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
        this.tboxOutputDir.ImeMode = ImeMode.Off;
        this.tboxOutputDir.Location = new Point(11, 18);
        this.tboxOutputDir.MaxLength = 256;
        this.tboxOutputDir.Name = "tboxOutputDir";
        this.tboxOutputDir.Size = new Size(501, 19);
        this.tboxOutputDir.TabIndex = 0;
        this.tboxOutputDir.TextChanged += new EventHandler(this.tboxOutputDir_TextChanged);
        //
        // buttonOutputDir
        //
        this.buttonOutputDir.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this.buttonOutputDir.Location = new Point(517, 15);
        this.buttonOutputDir.Name = "buttonOutputDir";
        this.buttonOutputDir.Size = new Size(80, 24);
        this.buttonOutputDir.TabIndex = 1;
        this.buttonOutputDir.Text = "Select ...";
        this.buttonOutputDir.UseVisualStyleBackColor = true;
        this.buttonOutputDir.Click += new EventHandler(this.buttonOutputDir_Click);
        //
        // groupBox2
        //
        groupBox2.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        groupBox2.Controls.Add(this.lviewFileList);
        groupBox2.Controls.Add(this.checkSelectAll);
        groupBox2.Location = new Point(12, 62);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new Size(609, 353);
        groupBox2.TabIndex = 1;
        groupBox2.TabStop = false;
        groupBox2.Text = "Files to be extracted/saved";
        //
        // lviewFileList
        //
        this.lviewFileList.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        this.lviewFileList.CheckBoxes = true;
        columns[0] = this.colFileName;
        columns[1] = this.colStartLsn;
        columns[2] = this.colLength;
        columns[3] = this.colLastModified;
        this.lviewFileList.Columns.AddRange(columns);
        this.lviewFileList.Location = new Point(11, 44);
        this.lviewFileList.Name = "lviewFileList";
        this.lviewFileList.Size = new Size(586, 296);
        this.lviewFileList.TabIndex = 1;
        this.lviewFileList.UseCompatibleStateImageBehavior = false;
        this.lviewFileList.View = View.Details;
        this.lviewFileList.ItemCheck += new ItemCheckEventHandler(this.lviewFileList_ItemCheck);
        //
        // colFileName
        //
        this.colFileName.Text = "File Name";
        this.colFileName.Width = 280;
        //
        // colStartLsn
        //
        this.colStartLsn.Text = "Start LSN";
        this.colStartLsn.TextAlign = HorizontalAlignment.Right;
        this.colStartLsn.Width = 80;
        //
        // colLength
        //
        this.colLength.Text = "Length";
        this.colLength.TextAlign = HorizontalAlignment.Right;
        this.colLength.Width = 80;
        //
        // colLastModified
        //
        this.colLastModified.Text = "Last Modified";
        this.colLastModified.Width = 140;
        //
        // checkSelectAll
        //
        this.checkSelectAll.AutoSize = true;
        this.checkSelectAll.Location = new Point(22, 20);
        this.checkSelectAll.Name = "checkSelectAll";
        this.checkSelectAll.Size = new Size(190, 16);
        this.checkSelectAll.TabIndex = 0;
        this.checkSelectAll.Text = "Selected all files and directories";
        this.checkSelectAll.UseVisualStyleBackColor = true;
        this.checkSelectAll.CheckedChanged += new EventHandler(this.checkSelectAll_CheckedChanged);
        //
        // buttonSaveProj
        //
        this.buttonSaveProj.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.buttonSaveProj.Enabled = false;
        this.buttonSaveProj.Location = new Point(330, 424);
        this.buttonSaveProj.Name = "buttonSaveProj";
        this.buttonSaveProj.Size = new Size(108, 24);
        this.buttonSaveProj.TabIndex = 2;
        this.buttonSaveProj.Text = "Save Project ...";
        this.buttonSaveProj.UseVisualStyleBackColor = true;
        this.buttonSaveProj.Visible = false;
        //
        // buttonOK
        //
        this.buttonOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.buttonOK.DialogResult = DialogResult.OK;
        this.buttonOK.Enabled = false;
        this.buttonOK.Location = new Point(448, 424);
        this.buttonOK.Name = "buttonOK";
        this.buttonOK.Size = new Size(76, 24);
        this.buttonOK.TabIndex = 3;
        this.buttonOK.Text = "Start";
        this.buttonOK.UseVisualStyleBackColor = true;
        //
        // buttonCancel
        //
        this.buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
        this.buttonCancel.DialogResult = DialogResult.Cancel;
        this.buttonCancel.Location = new Point(533, 424);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(76, 24);
        this.buttonCancel.TabIndex = 4;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.UseVisualStyleBackColor = true;
        //
        // label1
        //
        label1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
        label1.AutoSize = true;
        label1.Location = new Point(12, 430);
        label1.Name = "label1";
        label1.Size = new Size(273, 12);
        label1.TabIndex = 5;
        label1.Text = "Note: Final ROM disc cannot be decrypted correctly.";
        //
        // ExtractStartDialog
        //
        AcceptButton = this.buttonOK;
        AutoScaleDimensions = new SizeF(6f, 12f);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = this.buttonCancel;
        ClientSize = new Size(631, 460);
        Controls.Add(label1);
        Controls.Add(this.buttonCancel);
        Controls.Add(this.buttonOK);
        Controls.Add(this.buttonSaveProj);
        Controls.Add(groupBox2);
        Controls.Add(groupBox1);
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new Size(647, 498);
        Name = "ExtractStartDialog";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Extract/Save Files Setting";
        FormClosing += new FormClosingEventHandler(this.ExtractStartDialog_FormClosing);
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        groupBox2.ResumeLayout(false);
        groupBox2.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    void tboxOutputDir_TextChanged(object sender, EventArgs e) {
        // Start stays disabled until the output directory box holds at least one character.
        if (this.tboxOutputDir.Text.Length > 0) {
            this.buttonOK.Enabled = true;
        }
    }

    void buttonOutputDir_Click(object sender, EventArgs e) {
        string selectedDir = null;

        selectedDir = Module1.BrowseForFolder("Select an output directory of files/directories to be extracted.", this.tboxOutputDir.Text);
        // A null result leaves the current text and the Start button unchanged.
        if (selectedDir == null) {
            return;
        }

        this.tboxOutputDir.Text = selectedDir;
    }

    void checkSelectAll_CheckedChanged(object sender, EventArgs e) {
        IEnumerator items = null;

        // Setting each item's Checked below raises ItemCheck; the shared flag stops that handler
        // from overwriting this box's state mid-loop.
        if (isUpdatingChecks) {
            return;
        }

        isUpdatingChecks = true;
        items = this.lviewFileList.Items.GetEnumerator();
        while (items.MoveNext()) {
            ((ListViewItem)items.Current).Checked = this.checkSelectAll.Checked;
        }
        isUpdatingChecks = false;
    }

    /// <summary>
    /// Refreshes the tri-state select-all box whenever a single item's check changes.
    /// </summary>
    void lviewFileList_ItemCheck(object sender, ItemCheckEventArgs e) {
        int checkedCount;
        int totalCount;

        if (isUpdatingChecks) {
            return;
        }

        isUpdatingChecks = true;
        checkedCount = this.lviewFileList.CheckedItems.Count;
        totalCount = this.lviewFileList.Items.Count;
        // ItemCheck fires before the change lands, so the count excludes it. With 5 items and 1
        // checked, unchecking it gives Unchecked. With 4 checked, checking the last gives Checked.
        // Anything else gives Indeterminate.
        if ((checkedCount == 1) && (e.CurrentValue == CheckState.Checked)) {
            // The flag is still set here, so the CheckedChanged this raises returns early instead
            // of re-checking every item.
            this.checkSelectAll.CheckState = CheckState.Unchecked;
        } else if ((checkedCount == (totalCount - 1)) && (e.CurrentValue == CheckState.Unchecked)) {
            this.checkSelectAll.CheckState = CheckState.Checked;
        } else {
            this.checkSelectAll.CheckState = CheckState.Indeterminate;
        }
        isUpdatingChecks = false;
    }

    void OnHelpButtonClicked(object sender, CancelEventArgs e) {
        e.Cancel = true;
        AppUtilities.ShowHelp(14505);
    }

    override protected void Dispose(bool disposing) {
        // Owned components are released first. The finally block still runs base disposal if that
        // throws.
        if (disposing) {
            try {
                this.DisposeComponents();
            } finally {
                base.Dispose(true);
            }
        } else {
            base.Dispose(false);
        }
    }

    /// <summary>
    /// Shared re-entrancy guard between the select-all box and the list's ItemCheck handler.
    /// </summary>
    private bool isUpdatingChecks;
    private Label label1;
    private GroupBox groupBox1;
    private GroupBox groupBox2;
    private Button buttonOutputDir;
    private Button buttonSaveProj;
    private Button buttonOK;
    private Button buttonCancel;
    private TextBox tboxOutputDir;
    private ListView lviewFileList;
    private CheckBox checkSelectAll;
    private ColumnHeader colFileName;
    private ColumnHeader colStartLsn;
    private ColumnHeader colLength;
    private ColumnHeader colLastModified;
    private System.ComponentModel.Container components;
}
