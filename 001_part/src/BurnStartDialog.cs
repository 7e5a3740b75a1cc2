public partial class BurnStartDialog : AbstractForm
{
	/// <summary>
	/// Native array of drive contexts that Module1 uses to query, load and eject drives. It is null
	/// from the constructor until it is filled, and it is released through FreeDriveList when the
	/// form is disposed.
	/// </summary>
	private unsafe BurnContext* driveArray;

	private unsafe int* drvNoList;

	/// <summary>
	/// Set to true only while jdGetConnect is querying the selected drive, and cleared when that
	/// query returns.
	/// </summary>
	private bool jdAcOk;

	private System.Windows.Forms.Button buttonCancel;

	private System.Windows.Forms.Button buttonBurn;

	private System.Windows.Forms.Button buttonSelectFile;

	private System.Windows.Forms.Button buttonRescan;

	private System.Windows.Forms.Button buttonEject;

	private System.Windows.Forms.Button buttonLoad;

	private System.Windows.Forms.CheckBox checkVerify;

	private System.Windows.Forms.CheckBox checkDontFormat;

	private System.Windows.Forms.ComboBox comboTargetDrive;

	private System.Windows.Forms.GroupBox gboxSourceIamge;

	private System.Windows.Forms.GroupBox gboxDriveDrive;

	private System.Windows.Forms.TextBox tboxStrFlag;

	private System.Windows.Forms.TextBox tboxFileName;

	private System.Windows.Forms.TextBox tBoxInfo;

	private System.Windows.Forms.Label label6;

	private System.Windows.Forms.Label label7;

	private System.Windows.Forms.Label labelReqMediaType;

	private System.Windows.Forms.Label labelInsMediaType;

	private System.Windows.Forms.Label labelStrFlag;

	private System.Windows.Forms.Timer jdTimer;

	private System.ComponentModel.IContainer components;

	public unsafe BurnStartDialog()
	{
		this.driveArray = null;
		this.drvNoList = null;
		this.jdAcOk = false;
		// If InitializeComponent or InitializeValue throws, this flag stays false, so the finally
		// block disposes the partly built form before the exception propagates.
		bool initialized = false;
		try
		{
			this.InitializeComponent();
			this.InitializeValue();
			initialized = true;
		}
		finally
		{
			if (!initialized)
			{
				base.Dispose(true);
			}
		}
	}

	public string GetSelectedDrive()
	{
		// A drive must be selected here. The result is the text up to and including the first
		// colon: "E: BD-RE" gives "E:". It is null when the colon is missing or is the first
		// character.
		string item = this.comboTargetDrive.SelectedItem.ToString();
		int colon = item.IndexOf(':');
		string drive;
		if (colon > 0)
		{
			drive = item.Substring(0, colon + 1);
		}
		else
		{
			drive = null;
		}
		return drive;
	}

	public string GetFileName()
	{
		return this.tboxFileName.Text;
	}

	public bool IsVerifyEnabled()
	{
		return this.checkVerify.Checked;
	}

	public bool IsDontFormatEnabled()
	{
		return this.checkDontFormat.Checked;
	}

	private void UpdateDriveState()
	{
		// The timer ticks every 1000 ms, so the media type is polled once per second and only
		// while a drive is selected.
		if (this.comboTargetDrive.SelectedIndex < 0)
		{
			this.jdTimer.Stop();
			this.buttonEject.Enabled = false;
			this.buttonLoad.Enabled = false;
		}
		else
		{
			this.jdTimer.Start();
			this.buttonEject.Enabled = true;
			this.buttonLoad.Enabled = true;
		}
		this.SetEnableForButtonBurn();
	}

	private unsafe void jdGetConnect()
	{
		// jdAcOk brackets the native query that reads the inserted media type into
		// labelInsMediaType.
		this.jdAcOk = true;
		int index = this.comboTargetDrive.SelectedIndex;
		if (index >= 0)
		{
			// drvNoList holds the drive numbers parallel to the combo items; the list must stay in
			// step with the combo or this reads the wrong drive.
			int driveNumber = this.drvNoList[index];
			Module1.GetDriveName(this.driveArray, driveNumber, this.labelInsMediaType);
		}
		else
		{
			this.labelInsMediaType.Text = "--";
		}
		this.jdAcOk = false;
	}

	private void SetEnableForButtonBurn()
	{
		// Burn is allowed only when a file name is entered and a drive is selected. The selection
		// handler and, presumably, UpdateImageInfo call this to keep the button in step.
		if (this.tboxFileName.Text.Length > 0 && this.comboTargetDrive.SelectedIndex >= 0)
		{
			this.buttonBurn.Enabled = true;
			return;
		}
		this.buttonBurn.Enabled = false;
	}

	/// <summary>
	/// True loads the disc (Load button) and false ejects it (Eject button). Nothing happens when
	/// no drive is selected.
	/// </summary>
	private unsafe void jdDiscLoad(bool jdLoadOrEjectbool)
	{
		int index = this.comboTargetDrive.SelectedIndex;
		if (index >= 0)
		{
			int driveNumber = this.drvNoList[index];
			Module1.jdDriveLoadEject(this.driveArray, driveNumber, true, jdLoadOrEjectbool);
		}
	}

	private void jdDispose()
	{
		// The managed dispose path also disposes components, which stops and releases jdTimer.
		// jdDisposeImpl alone frees only the native drive list.
		this.jdDisposeImpl();
		if (this.components != null)
		{
			this.components.Dispose();
		}
	}

	private void jdDisposeImpl()
	{
		this.FreeDriveList();
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.buttonBurn = new System.Windows.Forms.Button();
		this.tboxFileName = new System.Windows.Forms.TextBox();
		this.buttonSelectFile = new System.Windows.Forms.Button();
		this.buttonRescan = new System.Windows.Forms.Button();
		this.buttonEject = new System.Windows.Forms.Button();
		this.buttonLoad = new System.Windows.Forms.Button();
		this.comboTargetDrive = new System.Windows.Forms.ComboBox();
		this.gboxSourceIamge = new System.Windows.Forms.GroupBox();
		this.tBoxInfo = new System.Windows.Forms.TextBox();
		this.gboxDriveDrive = new System.Windows.Forms.GroupBox();
		this.labelInsMediaType = new System.Windows.Forms.Label();
		this.labelReqMediaType = new System.Windows.Forms.Label();
		this.checkVerify = new System.Windows.Forms.CheckBox();
		this.label7 = new System.Windows.Forms.Label();
		this.label6 = new System.Windows.Forms.Label();
		this.tboxStrFlag = new System.Windows.Forms.TextBox();
		this.checkDontFormat = new System.Windows.Forms.CheckBox();
		this.labelStrFlag = new System.Windows.Forms.Label();
		this.jdTimer = new System.Windows.Forms.Timer(this.components);
		this.gboxSourceIamge.SuspendLayout();
		this.gboxDriveDrive.SuspendLayout();
		this.SuspendLayout();
		this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Location = new System.Drawing.Point(497, 393);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new System.Drawing.Size(75, 23);
		this.buttonCancel.TabIndex = 1;
		this.buttonCancel.Text = "Cancel";
		this.buttonCancel.UseVisualStyleBackColor = true;
		this.buttonBurn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.buttonBurn.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buttonBurn.Location = new System.Drawing.Point(415, 393);
		this.buttonBurn.Name = "buttonBurn";
		this.buttonBurn.Size = new System.Drawing.Size(75, 23);
		this.buttonBurn.TabIndex = 0;
		this.buttonBurn.Text = "Burn";
		this.buttonBurn.UseVisualStyleBackColor = true;
		this.tboxFileName.Location = new System.Drawing.Point(15, 22);
		this.tboxFileName.Name = "tboxFileName";
		this.tboxFileName.Size = new System.Drawing.Size(451, 19);
		this.tboxFileName.TabIndex = 0;
		this.tboxFileName.TextChanged += new System.EventHandler(this.tboxFileName_TextChanged);
		this.buttonSelectFile.Location = new System.Drawing.Point(472, 20);
		this.buttonSelectFile.Name = "buttonSelectFile";
		this.buttonSelectFile.Size = new System.Drawing.Size(88, 23);
		this.buttonSelectFile.TabIndex = 1;
		this.buttonSelectFile.Text = "Select File...";
		this.buttonSelectFile.UseVisualStyleBackColor = true;
		this.buttonSelectFile.Click += new System.EventHandler(this.buttonSelectFile_Click);
		this.buttonRescan.Location = new System.Drawing.Point(505, 20);
		this.buttonRescan.Name = "buttonRescan";
		this.buttonRescan.Size = new System.Drawing.Size(55, 23);
		this.buttonRescan.TabIndex = 3;
		this.buttonRescan.Text = "Rescan";
		this.buttonRescan.UseVisualStyleBackColor = true;
		this.buttonRescan.Click += new System.EventHandler(this.buttonRescan_Click);
		this.buttonEject.Location = new System.Drawing.Point(447, 20);
		this.buttonEject.Name = "buttonEject";
		this.buttonEject.Size = new System.Drawing.Size(55, 23);
		this.buttonEject.TabIndex = 2;
		this.buttonEject.Text = "Eject";
		this.buttonEject.UseVisualStyleBackColor = true;
		this.buttonEject.Click += new System.EventHandler(this.buttonEject_Click);
		this.buttonLoad.Location = new System.Drawing.Point(388, 20);
		this.buttonLoad.Name = "buttonLoad";
		this.buttonLoad.Size = new System.Drawing.Size(55, 23);
		this.buttonLoad.TabIndex = 1;
		this.buttonLoad.Text = "Load";
		this.buttonLoad.UseVisualStyleBackColor = true;
		this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
		this.comboTargetDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboTargetDrive.FormattingEnabled = true;
		this.comboTargetDrive.Location = new System.Drawing.Point(14, 22);
		this.comboTargetDrive.Name = "comboTargetDrive";
		this.comboTargetDrive.Size = new System.Drawing.Size(368, 20);
		this.comboTargetDrive.TabIndex = 0;
		this.comboTargetDrive.SelectedIndexChanged += new System.EventHandler(this.comboTargetDrive_SelectedIndexChanged);
		this.gboxSourceIamge.Controls.Add(this.tBoxInfo);
		this.gboxSourceIamge.Controls.Add(this.buttonSelectFile);
		this.gboxSourceIamge.Controls.Add(this.tboxFileName);
		this.gboxSourceIamge.Location = new System.Drawing.Point(6, 8);
		this.gboxSourceIamge.Name = "gboxSourceIamge";
		this.gboxSourceIamge.Size = new System.Drawing.Size(568, 224);
		this.gboxSourceIamge.TabIndex = 2;
		this.gboxSourceIamge.TabStop = false;
		this.gboxSourceIamge.Text = "Source ISO Image File";
		this.tBoxInfo.BackColor = System.Drawing.SystemColors.Control;
		this.tBoxInfo.Location = new System.Drawing.Point(17, 51);
		this.tBoxInfo.Multiline = true;
		this.tBoxInfo.Name = "tBoxInfo";
		this.tBoxInfo.ReadOnly = true;
		this.tBoxInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.tBoxInfo.Size = new System.Drawing.Size(542, 167);
		this.tBoxInfo.TabIndex = 2;
		this.gboxDriveDrive.Controls.Add(this.labelInsMediaType);
		this.gboxDriveDrive.Controls.Add(this.labelReqMediaType);
		this.gboxDriveDrive.Controls.Add(this.checkVerify);
		this.gboxDriveDrive.Controls.Add(this.label7);
		this.gboxDriveDrive.Controls.Add(this.label6);
		this.gboxDriveDrive.Controls.Add(this.buttonLoad);
		this.gboxDriveDrive.Controls.Add(this.buttonEject);
		this.gboxDriveDrive.Controls.Add(this.buttonRescan);
		this.gboxDriveDrive.Controls.Add(this.comboTargetDrive);
		this.gboxDriveDrive.Location = new System.Drawing.Point(6, 238);
		this.gboxDriveDrive.Name = "gboxDriveDrive";
		this.gboxDriveDrive.Size = new System.Drawing.Size(568, 136);
		this.gboxDriveDrive.TabIndex = 3;
		this.gboxDriveDrive.TabStop = false;
		this.gboxDriveDrive.Text = "Target Disc Drive";
		this.labelInsMediaType.AutoSize = true;
		this.labelInsMediaType.Location = new System.Drawing.Point(142, 82);
		this.labelInsMediaType.MaximumSize = new System.Drawing.Size(0, 12);
		this.labelInsMediaType.MinimumSize = new System.Drawing.Size(410, 12);
		this.labelInsMediaType.Name = "labelInsMediaType";
		this.labelInsMediaType.Size = new System.Drawing.Size(410, 12);
		this.labelInsMediaType.TabIndex = 7;
		this.labelInsMediaType.Text = "DVD+R DL, Erasable, Not Blank";
		this.labelReqMediaType.AutoSize = true;
		this.labelReqMediaType.Location = new System.Drawing.Point(142, 55);
		this.labelReqMediaType.MaximumSize = new System.Drawing.Size(0, 12);
		this.labelReqMediaType.MinimumSize = new System.Drawing.Size(410, 12);
		this.labelReqMediaType.Name = "labelReqMediaType";
		this.labelReqMediaType.Size = new System.Drawing.Size(410, 12);
		this.labelReqMediaType.TabIndex = 5;
		this.labelReqMediaType.Text = "DVD-R SL / DVD+R SL / BD-R SL / BD-RE SL";
		this.checkVerify.AutoSize = true;
		this.checkVerify.Checked = true;
		this.checkVerify.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkVerify.Location = new System.Drawing.Point(27, 109);
		this.checkVerify.Name = "checkVerify";
		this.checkVerify.Size = new System.Drawing.Size(384, 16);
		this.checkVerify.TabIndex = 8;
		this.checkVerify.Text = "Verify after Burn (This option is strongly recommended for BD media)";
		this.checkVerify.UseVisualStyleBackColor = true;
		this.label7.AutoSize = true;
		this.label7.Location = new System.Drawing.Point(25, 82);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(115, 12);
		this.label7.TabIndex = 6;
		this.label7.Text = "Inserted Media Type :";
		this.label6.AutoSize = true;
		this.label6.Location = new System.Drawing.Point(21, 55);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(119, 12);
		this.label6.TabIndex = 4;
		this.label6.Text = "Required Media Type :";
		this.tboxStrFlag.Location = new System.Drawing.Point(318, 380);
		this.tboxStrFlag.MaxLength = 16;
		this.tboxStrFlag.Name = "tboxStrFlag";
		this.tboxStrFlag.Size = new System.Drawing.Size(84, 19);
		this.tboxStrFlag.TabIndex = 6;
		this.tboxStrFlag.Text = "0x00000000";
		this.tboxStrFlag.Visible = false;
		this.checkDontFormat.AutoSize = true;
		this.checkDontFormat.Location = new System.Drawing.Point(33, 382);
		this.checkDontFormat.Name = "checkDontFormat";
		this.checkDontFormat.Size = new System.Drawing.Size(231, 16);
		this.checkDontFormat.TabIndex = 4;
		this.checkDontFormat.Text = "Do not format media (not recommended)";
		this.checkDontFormat.UseVisualStyleBackColor = true;
		this.checkDontFormat.Visible = false;
		this.labelStrFlag.AutoSize = true;
		this.labelStrFlag.Location = new System.Drawing.Point(272, 383);
		this.labelStrFlag.Name = "labelStrFlag";
		this.labelStrFlag.Size = new System.Drawing.Size(46, 12);
		this.labelStrFlag.TabIndex = 5;
		this.labelStrFlag.Text = "Str_Flag";
		this.labelStrFlag.Visible = false;
		this.jdTimer.Interval = 1000;
		this.jdTimer.Tick += new System.EventHandler(this.jdTimer_Tick);
		this.AcceptButton = this.buttonBurn;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new System.Drawing.Size(581, 424);
		this.Controls.Add(this.labelStrFlag);
		this.Controls.Add(this.tboxStrFlag);
		this.Controls.Add(this.checkDontFormat);
		this.Controls.Add(this.gboxDriveDrive);
		this.Controls.Add(this.gboxSourceIamge);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.buttonBurn);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "BurnStartDialog";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Burn ISO Image to Blu-ray Disc";
		this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BurnStartDialog_FormClosed);
		this.gboxSourceIamge.ResumeLayout(false);
		this.gboxSourceIamge.PerformLayout();
		this.gboxDriveDrive.ResumeLayout(false);
		this.gboxDriveDrive.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private void buttonSelectFile_Click(object sender, System.EventArgs e)
	{
		System.Windows.Forms.OpenFileDialog openFileDialog = null;
		openFileDialog = new System.Windows.Forms.OpenFileDialog();
		openFileDialog.Filter = "ISO Image Files (*.iso,*.ciso)|*.iso;*.ciso|all files (*.*)|*.*";
		if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
		{
			// The dialog is disposed on both the cancel and OK paths. Setting the text raises
			// TextChanged, which refreshes the image info.
			openFileDialog.Dispose();
			return;
		}
		this.tboxFileName.Text = openFileDialog.FileName;
		openFileDialog.Dispose();
	}

	private void buttonLoad_Click(object sender, System.EventArgs e)
	{
		this.jdDiscLoad(true);
	}

	private void buttonEject_Click(object sender, System.EventArgs e)
	{
		this.jdDiscLoad(false);
	}

	private void buttonRescan_Click(object sender, System.EventArgs e)
	{
		this.ScanDrives();
	}

	private void tboxFileName_TextChanged(object sender, System.EventArgs e)
	{
		this.UpdateImageInfo();
	}

	private void comboTargetDrive_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.UpdateDriveState();
	}

	private void jdTimer_Tick(object sender, System.EventArgs e)
	{
		this.jdGetConnect();
	}

	private void BurnStartDialog_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
	{
	}

	private void BurnStartDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Cancel stops the default help-button handling, so only the help topic opened here is
		// shown.
		e.Cancel = true;
		AppUtilities.ShowHelp(14030);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			// The return inside this try still runs the finally block, so the disposing path calls
			// base.Dispose(true) and never reaches the code below. That code runs only when
			// disposing is false and frees native memory alone.
			try
			{
				this.jdDispose();
				return;
			}
			finally
			{
				base.Dispose(true);
			}
		}
		try
		{
			this.jdDisposeImpl();
		}
		finally
		{
			base.Dispose(false);
		}
	}
}
