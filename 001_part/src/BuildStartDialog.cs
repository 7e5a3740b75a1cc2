/*
 * Shows a modal form for choosing how to build an image, then lets the caller read back the output
 * format, the option flags and the output path. The constructor stores the image type, the profile
 * flags and the submission permission. ConfigureControls then uses them to enable only the
 * controls that fit that type, set the defaults and wire the event handlers. Most later changes to
 * options or text boxes reach UpdateOutputState, which re-applies the rules between options and
 * decides whether Build can be pressed. The region flag lives in OptionBits rather than in its
 * check box, so callers can set and read it with SetOptionBits and GetOptionBits. Hovering over or
 * clicking an option fills the information box.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

public partial class BuildStartDialog : System.Windows.Forms.Form
{
	/// <summary>
	/// The three inputs are stored before InitializeComponent and ConfigureControls run, because
	/// ConfigureControls and UpdateOutputState read them to decide what to enable. OutputPaths
	/// stays null until SetOutputPaths is called. OptionBits starts at 0, so the region box starts
	/// unchecked.
	/// </summary>
	public BuildStartDialog(int imageType, uint profileFlags, bool allowSubmission)
	{
		ImageType = imageType;
		ProfileFlags = profileFlags;
		AllowSubmission = allowSubmission;

		SourcePath = null;
		OutputPaths = null;
		ContentId = null;
		TargetDirectory = null;
		OptionBits = 0;

		InitializeComponent();
		ConfigureControls();
	}


	/// <summary>
	/// Releases the components container only on an explicit dispose, then lets the base Form
	/// release its controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.buttonOK = new System.Windows.Forms.Button();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.buttonOutPath = new System.Windows.Forms.Button();
		this.tboxOutPath = new System.Windows.Forms.TextBox();
		this.labelOutPath = new System.Windows.Forms.Label();
		this.chkMovePkg = new System.Windows.Forms.CheckBox();
		this.chkSkipDigest = new System.Windows.Forms.CheckBox();
		this.gboxGenOptions = new System.Windows.Forms.GroupBox();
		this.labelCompress = new System.Windows.Forms.Label();
		this.chkCompress = new System.Windows.Forms.CheckBox();
		this.labelDeleteRedundantFile = new System.Windows.Forms.Label();
		this.chkDeleteRedundantFile = new System.Windows.Forms.CheckBox();
		this.labelSparse = new System.Windows.Forms.Label();
		this.chkSparse = new System.Windows.Forms.CheckBox();
		this.labelRegionChina = new System.Windows.Forms.Label();
		this.chkRegionChina = new System.Windows.Forms.CheckBox();
		this.labelResvForLargePkg = new System.Windows.Forms.Label();
		this.chkResvForLargePkg = new System.Windows.Forms.CheckBox();
		this.labelModPkg = new System.Windows.Forms.Label();
		this.chkModPkg = new System.Windows.Forms.CheckBox();
		this.labelSubmission = new System.Windows.Forms.Label();
		this.chkSubmission = new System.Windows.Forms.CheckBox();
		this.labelSkipDigest = new System.Windows.Forms.Label();
		this.radioPkg = new System.Windows.Forms.RadioButton();
		this.radioIso = new System.Windows.Forms.RadioButton();
		this.radioPkgIso = new System.Windows.Forms.RadioButton();
		this.labelPkg = new System.Windows.Forms.Label();
		this.labelIso = new System.Windows.Forms.Label();
		this.labelPkgIso = new System.Windows.Forms.Label();
		this.labelOutPathDesc = new System.Windows.Forms.Label();
		this.labelBuildInfo = new System.Windows.Forms.Label();
		this.chkBuildInfo = new System.Windows.Forms.CheckBox();
		this.tboxBuildInfo = new System.Windows.Forms.TextBox();
		this.gboxSubOptions = new System.Windows.Forms.GroupBox();
		this.gboxDevOptions = new System.Windows.Forms.GroupBox();
		this.tboxInfo = new System.Windows.Forms.TextBox();
		this.labelInfo = new System.Windows.Forms.Label();
		this.gboxGenOptions.SuspendLayout();
		this.gboxSubOptions.SuspendLayout();
		this.gboxDevOptions.SuspendLayout();
		this.SuspendLayout();
		// 
		// buttonOK
		// 
		this.buttonOK.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
		this.buttonOK.DialogResult = DialogResult.OK;
		this.buttonOK.Location = new Point(454, 742);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new Size(75, 23);
		this.buttonOK.TabIndex = 0;
		this.buttonOK.Text = "Build";
		this.buttonOK.UseVisualStyleBackColor = true;
		// 
		// buttonCancel
		// 
		this.buttonCancel.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
		this.buttonCancel.DialogResult = DialogResult.Cancel;
		this.buttonCancel.Location = new Point(535, 742);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new Size(75, 23);
		this.buttonCancel.TabIndex = 1;
		this.buttonCancel.Text = "Cancel";
		this.buttonCancel.UseVisualStyleBackColor = true;
		// 
		// buttonOutPath
		// 
		this.buttonOutPath.Location = new Point(535, 607);
		this.buttonOutPath.Name = "buttonOutPath";
		this.buttonOutPath.Size = new Size(75, 23);
		this.buttonOutPath.TabIndex = 12;
		this.buttonOutPath.Text = "Select ...";
		this.buttonOutPath.UseVisualStyleBackColor = true;
		// 
		// tboxOutPath
		// 
		this.tboxOutPath.ImeMode = ImeMode.Off;
		this.tboxOutPath.Location = new Point(131, 609);
		this.tboxOutPath.MaxLength = 256;
		this.tboxOutPath.Name = "tboxOutPath";
		this.tboxOutPath.Size = new Size(398, 19);
		this.tboxOutPath.TabIndex = 11;
		// 
		// labelOutPath
		// 
		this.labelOutPath.AutoSize = true;
		this.labelOutPath.Location = new Point(14, 612);
		this.labelOutPath.Name = "labelOutPath";
		this.labelOutPath.Size = new Size(111, 12);
		this.labelOutPath.TabIndex = 7;
		this.labelOutPath.Text = "Output Path(XXXXX):";
		// 
		// chkMovePkg
		// 
		this.chkMovePkg.AutoSize = true;
		this.chkMovePkg.Location = new Point(12, 22);
		this.chkMovePkg.Name = "chkMovePkg";
		this.chkMovePkg.Size = new Size(487, 16);
		this.chkMovePkg.TabIndex = 0;
		this.chkMovePkg.Text = "Move the package file to the outer edge of Blu-ray Disc (option for BD25) [--move_outer]";
		this.chkMovePkg.UseVisualStyleBackColor = true;
		// 
		// chkSkipDigest
		// 
		this.chkSkipDigest.AutoSize = true;
		this.chkSkipDigest.Location = new Point(12, 23);
		this.chkSkipDigest.Name = "chkSkipDigest";
		this.chkSkipDigest.Size = new Size(240, 16);
		this.chkSkipDigest.TabIndex = 1;
		this.chkSkipDigest.Text = "Skip the digest calculation [--skip_digest]";
		this.chkSkipDigest.UseVisualStyleBackColor = true;
		// 
		// gboxGenOptions
		// 
		this.gboxGenOptions.Controls.Add(this.labelCompress);
		this.gboxGenOptions.Controls.Add(this.chkCompress);
		this.gboxGenOptions.Controls.Add(this.labelDeleteRedundantFile);
		this.gboxGenOptions.Controls.Add(this.chkDeleteRedundantFile);
		this.gboxGenOptions.Controls.Add(this.labelSparse);
		this.gboxGenOptions.Controls.Add(this.chkSparse);
		this.gboxGenOptions.Controls.Add(this.labelRegionChina);
		this.gboxGenOptions.Controls.Add(this.chkRegionChina);
		this.gboxGenOptions.Controls.Add(this.chkMovePkg);
		this.gboxGenOptions.Location = new Point(12, 128);
		this.gboxGenOptions.Name = "gboxGenOptions";
		this.gboxGenOptions.Size = new Size(598, 223);
		this.gboxGenOptions.TabIndex = 6;
		this.gboxGenOptions.TabStop = false;
		this.gboxGenOptions.Text = "General Options";
		// 
		// labelCompress
		// 
		this.labelCompress.AutoSize = true;
		this.labelCompress.Location = new Point(32, 195);
		this.labelCompress.Name = "labelCompress";
		this.labelCompress.Size = new Size(298, 12);
		this.labelCompress.TabIndex = 14;
		this.labelCompress.Text = "ISO Image File will be created as compressed iso format.";
		// 
		// chkCompress
		// 
		this.chkCompress.AutoSize = true;
		this.chkCompress.Location = new Point(12, 176);
		this.chkCompress.Name = "chkCompress";
		this.chkCompress.Size = new Size(253, 16);
		this.chkCompress.TabIndex = 13;
		this.chkCompress.Text = "Create as compressed [--compress [on|off]]";
		this.chkCompress.UseVisualStyleBackColor = true;
		// 
		// labelDeleteRedundantFile
		// 
		this.labelDeleteRedundantFile.AutoSize = true;
		this.labelDeleteRedundantFile.Location = new Point(32, 152);
		this.labelDeleteRedundantFile.Name = "labelDeleteRedundantFile";
		this.labelDeleteRedundantFile.Size = new Size(297, 12);
		this.labelDeleteRedundantFile.TabIndex = 12;
		this.labelDeleteRedundantFile.Text = "Delete redundant files of the patch project automatically.";
		// 
		// chkDeleteRedundantFile
		// 
		this.chkDeleteRedundantFile.AutoSize = true;
		this.chkDeleteRedundantFile.Location = new Point(12, 134);
		this.chkDeleteRedundantFile.Name = "chkDeleteRedundantFile";
		this.chkDeleteRedundantFile.Size = new Size(266, 16);
		this.chkDeleteRedundantFile.TabIndex = 11;
		this.chkDeleteRedundantFile.Text = "Delete redundunt files [--delete_redundant_file]";
		this.chkDeleteRedundantFile.UseVisualStyleBackColor = true;
		// 
		// labelSparse
		// 
		this.labelSparse.AutoSize = true;
		this.labelSparse.Location = new Point(32, 114);
		this.labelSparse.Name = "labelSparse";
		this.labelSparse.Size = new Size(494, 12);
		this.labelSparse.TabIndex = 10;
		this.labelSparse.Text = "ISO Image File will be created as sparse file if the file system supports sparse file (e.g. NTFS).";
		// 
		// chkSparse
		// 
		this.chkSparse.AutoSize = true;
		this.chkSparse.Location = new Point(12, 96);
		this.chkSparse.Name = "chkSparse";
		this.chkSparse.Size = new Size(231, 16);
		this.chkSparse.TabIndex = 9;
		this.chkSparse.Text = "Create as sparse file [--sparse [on|off]]";
		this.chkSparse.UseVisualStyleBackColor = true;
		// 
		// labelRegionChina
		// 
		this.labelRegionChina.AutoSize = true;
		this.labelRegionChina.Location = new Point(32, 76);
		this.labelRegionChina.Name = "labelRegionChina";
		this.labelRegionChina.Size = new Size(363, 12);
		this.labelRegionChina.TabIndex = 6;
		this.labelRegionChina.Text = "The created ISO image will run on PS4 for Normal Regions and China.";
		// 
		// chkRegionChina
		// 
		this.chkRegionChina.AutoSize = true;
		this.chkRegionChina.Location = new Point(12, 58);
		this.chkRegionChina.Name = "chkRegionChina";
		this.chkRegionChina.Size = new Size(378, 16);
		this.chkRegionChina.TabIndex = 5;
		this.chkRegionChina.Text = "Enable the Disc Region for China (option for BD25/BD50) [--sp_reg]";
		this.chkRegionChina.UseVisualStyleBackColor = true;
		// 
		// labelResvForLargePkg
		// 
		this.labelResvForLargePkg.AutoSize = true;
		this.labelResvForLargePkg.Location = new Point(32, 115);
		this.labelResvForLargePkg.Name = "labelResvForLargePkg";
		this.labelResvForLargePkg.Size = new Size(394, 12);
		this.labelResvForLargePkg.TabIndex = 12;
		this.labelResvForLargePkg.Text = "Check this option if the package creation fails due to lack of reserved area.";
		// 
		// chkResvForLargePkg
		// 
		this.chkResvForLargePkg.AutoSize = true;
		this.chkResvForLargePkg.Location = new Point(12, 97);
		this.chkResvForLargePkg.Name = "chkResvForLargePkg";
		this.chkResvForLargePkg.Size = new Size(397, 16);
		this.chkResvForLargePkg.TabIndex = 11;
		this.chkResvForLargePkg.Text = "Reserve the file system area for large package [--reserve_for_large_pkg]";
		this.chkResvForLargePkg.UseVisualStyleBackColor = true;
		// 
		// labelModPkg
		// 
		this.labelModPkg.AutoSize = true;
		this.labelModPkg.Location = new Point(32, 77);
		this.labelModPkg.Name = "labelModPkg";
		this.labelModPkg.Size = new Size(345, 12);
		this.labelModPkg.TabIndex = 8;
		this.labelModPkg.Text = "Files can be added/replaced/deleted after the package is created.";
		// 
		// chkModPkg
		// 
		this.chkModPkg.AutoSize = true;
		this.chkModPkg.Location = new Point(12, 59);
		this.chkModPkg.Name = "chkModPkg";
		this.chkModPkg.Size = new Size(209, 16);
		this.chkModPkg.TabIndex = 7;
		this.chkModPkg.Text = "Modifiable package file [--mod_pkg]";
		this.chkModPkg.UseVisualStyleBackColor = true;
		// 
		// labelSubmission
		// 
		this.labelSubmission.AutoSize = true;
		this.labelSubmission.Location = new Point(32, 41);
		this.labelSubmission.Name = "labelSubmission";
		this.labelSubmission.Size = new Size(552, 12);
		this.labelSubmission.TabIndex = 4;
		this.labelSubmission.Text = "Created Package File / ISO Image File will be verified, and Submission Materials will be created if passed.";
		// 
		// chkSubmission
		// 
		this.chkSubmission.AutoSize = true;
		this.chkSubmission.Location = new Point(12, 23);
		this.chkSubmission.Name = "chkSubmission";
		this.chkSubmission.Size = new Size(329, 16);
		this.chkSubmission.TabIndex = 3;
		this.chkSubmission.Text = "Build for Submission [--oformat [pkg|iso|pkg+iso]+subitem]";
		this.chkSubmission.UseVisualStyleBackColor = true;
		// 
		// labelSkipDigest
		// 
		this.labelSkipDigest.AutoSize = true;
		this.labelSkipDigest.Location = new Point(32, 41);
		this.labelSkipDigest.Name = "labelSkipDigest";
		this.labelSkipDigest.Size = new Size(318, 12);
		this.labelSkipDigest.TabIndex = 2;
		this.labelSkipDigest.Text = "Slightly faster creation, but not for GEMS import/submission.";
		// 
		// radioPkg
		// 
		this.radioPkg.AutoSize = true;
		this.radioPkg.Location = new Point(12, 12);
		this.radioPkg.Name = "radioPkg";
		this.radioPkg.Size = new Size(246, 16);
		this.radioPkg.TabIndex = 2;
		this.radioPkg.TabStop = true;
		this.radioPkg.Text = "Build Package File (*.pkg)  [--oformat pkg]";
		this.radioPkg.UseVisualStyleBackColor = true;
		// 
		// radioIso
		// 
		this.radioIso.AutoSize = true;
		this.radioIso.Location = new Point(12, 48);
		this.radioIso.Name = "radioIso";
		this.radioIso.Size = new Size(249, 16);
		this.radioIso.TabIndex = 3;
		this.radioIso.TabStop = true;
		this.radioIso.Text = "Build ISO Image File (*.iso)  [--oformat iso]";
		this.radioIso.UseVisualStyleBackColor = true;
		// 
		// radioPkgIso
		// 
		this.radioPkgIso.AutoSize = true;
		this.radioPkgIso.Location = new Point(12, 86);
		this.radioPkgIso.Name = "radioPkgIso";
		this.radioPkgIso.Size = new Size(326, 16);
		this.radioPkgIso.TabIndex = 5;
		this.radioPkgIso.TabStop = true;
		this.radioPkgIso.Text = "Build Package File and ISO Image File [--oformat pkg+iso]";
		this.radioPkgIso.UseVisualStyleBackColor = true;
		// 
		// labelPkg
		// 
		this.labelPkg.AutoSize = true;
		this.labelPkg.Location = new Point(32, 30);
		this.labelPkg.Name = "labelPkg";
		this.labelPkg.Size = new Size(168, 12);
		this.labelPkg.TabIndex = 11;
		this.labelPkg.Text = "This will build the Package File.";
		// 
		// labelIso
		// 
		this.labelIso.AutoSize = true;
		this.labelIso.Location = new Point(32, 66);
		this.labelIso.Name = "labelIso";
		this.labelIso.Size = new Size(338, 12);
		this.labelIso.TabIndex = 4;
		this.labelIso.Text = "This will build the ISO Image File that contains the Package File.";
		// 
		// labelPkgIso
		// 
		this.labelPkgIso.AutoSize = true;
		this.labelPkgIso.Location = new Point(32, 104);
		this.labelPkgIso.Name = "labelPkgIso";
		this.labelPkgIso.Size = new Size(504, 12);
		this.labelPkgIso.TabIndex = 12;
		this.labelPkgIso.Text = "This will build the Package File and then build the ISO Image File that contains the Package File.";
		// 
		// labelOutPathDesc
		// 
		this.labelOutPathDesc.AutoSize = true;
		this.labelOutPathDesc.Location = new Point(22, 633);
		this.labelOutPathDesc.Name = "labelOutPathDesc";
		this.labelOutPathDesc.Size = new Size(61, 12);
		this.labelOutPathDesc.TabIndex = 10;
		this.labelOutPathDesc.Text = "description";
		// 
		// labelBuildInfo
		// 
		this.labelBuildInfo.AutoSize = true;
		this.labelBuildInfo.Location = new Point(32, 153);
		this.labelBuildInfo.Name = "labelBuildInfo";
		this.labelBuildInfo.Size = new Size(83, 12);
		this.labelBuildInfo.TabIndex = 14;
		this.labelBuildInfo.Text = "Build Info Text:";
		// 
		// chkBuildInfo
		// 
		this.chkBuildInfo.AutoSize = true;
		this.chkBuildInfo.Location = new Point(12, 135);
		this.chkBuildInfo.Name = "chkBuildInfo";
		this.chkBuildInfo.Size = new Size(351, 16);
		this.chkBuildInfo.TabIndex = 13;
		this.chkBuildInfo.Text = "Embed Build Information to the package [--build_info build_info]";
		this.chkBuildInfo.UseVisualStyleBackColor = true;
		// 
		// tboxBuildInfo
		// 
		this.tboxBuildInfo.ImeMode = ImeMode.Off;
		this.tboxBuildInfo.Location = new Point(119, 151);
		this.tboxBuildInfo.MaxLength = 127;
		this.tboxBuildInfo.Name = "tboxBuildInfo";
		this.tboxBuildInfo.Size = new Size(465, 19);
		this.tboxBuildInfo.TabIndex = 15;
		// 
		// gboxSubOptions
		// 
		this.gboxSubOptions.Controls.Add(this.chkSubmission);
		this.gboxSubOptions.Controls.Add(this.labelSubmission);
		this.gboxSubOptions.Location = new Point(12, 357);
		this.gboxSubOptions.Name = "gboxSubOptions";
		this.gboxSubOptions.Size = new Size(598, 60);
		this.gboxSubOptions.TabIndex = 13;
		this.gboxSubOptions.TabStop = false;
		this.gboxSubOptions.Text = "Options for Submission";
		// 
		// gboxDevOptions
		// 
		this.gboxDevOptions.Controls.Add(this.tboxBuildInfo);
		this.gboxDevOptions.Controls.Add(this.chkSkipDigest);
		this.gboxDevOptions.Controls.Add(this.labelBuildInfo);
		this.gboxDevOptions.Controls.Add(this.labelSkipDigest);
		this.gboxDevOptions.Controls.Add(this.chkBuildInfo);
		this.gboxDevOptions.Controls.Add(this.chkModPkg);
		this.gboxDevOptions.Controls.Add(this.labelResvForLargePkg);
		this.gboxDevOptions.Controls.Add(this.labelModPkg);
		this.gboxDevOptions.Controls.Add(this.chkResvForLargePkg);
		this.gboxDevOptions.Location = new Point(12, 423);
		this.gboxDevOptions.Name = "gboxDevOptions";
		this.gboxDevOptions.Size = new Size(598, 176);
		this.gboxDevOptions.TabIndex = 14;
		this.gboxDevOptions.TabStop = false;
		this.gboxDevOptions.Text = "Options for Development";
		// 
		// tboxInfo
		// 
		this.tboxInfo.Location = new Point(12, 669);
		this.tboxInfo.Multiline = true;
		this.tboxInfo.Name = "tboxInfo";
		this.tboxInfo.ReadOnly = true;
		this.tboxInfo.ScrollBars = ScrollBars.Vertical;
		this.tboxInfo.Size = new Size(597, 64);
		this.tboxInfo.TabIndex = 0;
		// 
		// labelInfo
		// 
		this.labelInfo.AutoSize = true;
		this.labelInfo.Location = new Point(14, 654);
		this.labelInfo.Name = "labelInfo";
		this.labelInfo.Size = new Size(64, 12);
		this.labelInfo.TabIndex = 16;
		this.labelInfo.Text = "Information:";
		// 
		// BuildStartDialog
		// 
		this.AcceptButton = this.buttonOK;
		this.AutoScaleDimensions = new SizeF(6F, 12F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.AutoSize = true;
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new Size(618, 774);
		this.Controls.Add(this.labelOutPathDesc);
		this.Controls.Add(this.labelInfo);
		this.Controls.Add(this.tboxInfo);
		this.Controls.Add(this.gboxDevOptions);
		this.Controls.Add(this.gboxSubOptions);
		this.Controls.Add(this.labelPkg);
		this.Controls.Add(this.labelIso);
		this.Controls.Add(this.labelPkgIso);
		this.Controls.Add(this.radioPkgIso);
		this.Controls.Add(this.radioIso);
		this.Controls.Add(this.radioPkg);
		this.Controls.Add(this.gboxGenOptions);
		this.Controls.Add(this.buttonOutPath);
		this.Controls.Add(this.tboxOutPath);
		this.Controls.Add(this.labelOutPath);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.buttonOK);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.Location = new Point(22, 560);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "BuildStartDialog";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Build Image";
		this.FormClosing += new FormClosingEventHandler(BuildStartDialog_FormClosing);
		this.gboxGenOptions.ResumeLayout(false);
		this.gboxGenOptions.PerformLayout();
		this.gboxSubOptions.ResumeLayout(false);
		this.gboxSubOptions.PerformLayout();
		this.gboxDevOptions.ResumeLayout(false);
		this.gboxDevOptions.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion

	/// <summary>
	/// Designer-created controls. Most check boxes and radio buttons are paired with a label whose
	/// Enabled state is kept in step with them. UpdateInfoText copies that label's Text into
	/// tboxInfo.
	/// </summary>
	Button buttonOK;
	Button buttonCancel;
	Label labelOutPath;
	Button buttonOutPath;
	TextBox tboxOutPath;
	CheckBox chkSubmission;
	CheckBox chkMovePkg;
	CheckBox chkSkipDigest;
	GroupBox gboxGenOptions;
	RadioButton radioPkg;
	RadioButton radioIso;
	RadioButton radioPkgIso;
	Label labelPkg;
	Label labelIso;
	Label labelPkgIso;
	Label labelSkipDigest;
	Label labelSubmission;
	Label labelOutPathDesc;
	Label labelModPkg;
	CheckBox chkModPkg;
	Label labelRegionChina;
	CheckBox chkRegionChina;
	CheckBox chkSparse;
	Label labelSparse;
	CheckBox chkResvForLargePkg;
	Label labelResvForLargePkg;
	Label labelBuildInfo;
	CheckBox chkBuildInfo;
	TextBox tboxBuildInfo;
	GroupBox gboxSubOptions;
	GroupBox gboxDevOptions;
	Label labelInfo;
	TextBox tboxInfo;
	Label labelDeleteRedundantFile;
	CheckBox chkDeleteRedundantFile;
	Label labelCompress;
	CheckBox chkCompress;

	/// <summary>
	/// Picks which controls ConfigureControls enables and which rules UpdateOutputState applies.
	/// The same value lists appear in ConfigureControls, UpdateOutputState and ApplyMessageCode, so
	/// a new value must be added to each.
	/// </summary>
	protected int ImageType;
	/// <summary>
	/// Compared against 0x100 and 0x110 and passed to LicenseManager.IsSubitemID, but only for
	/// image types 9 and 11.
	/// </summary>
	protected uint ProfileFlags;
	/// <summary>
	/// When false, the submission box is never enabled, because every branch that enables it checks
	/// this first.
	/// </summary>
	protected bool AllowSubmission;
	protected string SourcePath;
	/// <summary>
	/// The compress handler rewrites each entry's extension inside the stored array, so the array
	/// passed to SetOutputPaths sees the change.
	/// </summary>
	protected string[] OutputPaths;
	protected string ContentId;
	protected string TargetDirectory;
	/// <summary>
	/// Bit 0x01 mirrors the region check box. UpdateOutputState writes the box from this bit, so
	/// the bit decides the box's state, not the other way round.
	/// </summary>
	protected uint OptionBits;

	private System.ComponentModel.Container components;

	public void SetSourcePath(string path)
	{
		SourcePath = path;
	}

	public void SetOutputPaths(string[] paths)
	{
		OutputPaths = paths;
	}

	public void SetContentId(string contentId)
	{
		ContentId = contentId;
	}

	public void SetTargetDirectory(string directory)
	{
		TargetDirectory = directory;
	}

	/// <summary>
	/// Replaces tboxInfo with the control's caption. For most options it then appends the
	/// description label and a resource string. That resource string goes through string.Format
	/// with no arguments, so a literal brace in it must be doubled or Format throws
	/// FormatException. GetType is compared exactly, so a subclass of RadioButton or CheckBox
	/// matches neither branch and leaves the box unchanged.
	/// </summary>
	protected void UpdateInfoText(object val)
	{
		if (val.GetType() == typeof(RadioButton)) {
			RadioButton rb = (RadioButton)val;
			tboxInfo.Text = rb.Text + "\r\n";
			if (rb == radioPkg) {
				tboxInfo.AppendText(labelPkg.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907799u), new object[0]));
			} else if (rb == radioIso) {
				tboxInfo.AppendText(labelIso.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907800u), new object[0]));
			} else if (rb == radioPkgIso) {
				tboxInfo.AppendText(labelPkgIso.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907801u), new object[0]));
			} else {
				// An unknown radio button clears the caption written just above.
				tboxInfo.Text = "";
			}
		} else if (val.GetType() == typeof(CheckBox)) {
			CheckBox cb = (CheckBox)val;
			tboxInfo.Text = cb.Text + "\r\n";
			// The move-package and build-info boxes add no label line, only the resource text.
			if (cb == chkMovePkg) {
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907802u), new object[0]));
			} else if (cb == chkRegionChina) {
				tboxInfo.AppendText(labelRegionChina.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907803u), new object[0]));
			} else if (cb == chkSparse) {
				tboxInfo.AppendText(labelSparse.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907804u), new object[0]));
			} else if (cb == chkDeleteRedundantFile) {
				tboxInfo.AppendText(labelDeleteRedundantFile.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907810u), new object[0]));
			} else if (cb == chkSubmission) {
				tboxInfo.AppendText(labelSubmission.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907805u), new object[0]));
			} else if (cb == chkSkipDigest) {
				tboxInfo.AppendText(labelSkipDigest.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907806u), new object[0]));
			} else if (cb == chkModPkg) {
				tboxInfo.AppendText(labelModPkg.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907807u), new object[0]));
			} else if (cb == chkResvForLargePkg) {
				tboxInfo.AppendText(labelResvForLargePkg.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907808u), new object[0]));
			} else if (cb == chkBuildInfo) {
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907809u), new object[0]));
			} else if (cb == chkCompress) {
				tboxInfo.AppendText(labelCompress.Text + "\r\n");
				tboxInfo.AppendText(string.Format(NativeMethods.LoadResourceString(536907811u), new object[0]));
			}
		}
	}


	void Option_MouseEnter(object sender, EventArgs e)
	{
		UpdateInfoText(sender);
	}

	void Option_MouseClick(object sender, MouseEventArgs e)
	{
		UpdateInfoText(sender);
	}

	/// <summary>
	/// Leaving any option clears the box, so text shows only while the pointer is over an option.
	/// </summary>
	void Option_MouseLeave(object sender, EventArgs e)
	{
		tboxInfo.Text = "";
	}

	/// <summary>
	/// Setting Cancel stops the form from entering its pointer-based context help mode; the help
	/// topic for the current image type opens instead.
	/// </summary>
	void BuildStartDialog_HelpButtonClicked(object sender, CancelEventArgs e)
	{
		e.Cancel = true;
		ApplyMessageCode();
	}

	/// <summary>
	/// tboxBuildInfo is wired here only for package image types, while tboxOutPath is wired for
	/// every type. Either change re-checks whether Build can be enabled.
	/// </summary>
	void BuildOption_TextChanged(object sender, EventArgs e)
	{
		TextBox tb = (TextBox)sender;
		if (tb == tboxOutPath || tb == tboxBuildInfo) {
			UpdateOutputState();
		}
	}

	/// <summary>
	/// Cancelling FileOk keeps the save dialog open, so a name that IsValidOutPath rejects cannot
	/// be accepted.
	/// </summary>
	void OutPathDialog_FileOk(object sender, CancelEventArgs e)
	{
		SaveFileDialog dlg = (SaveFileDialog)sender;
		if (!IsValidOutPath(dlg.FileName)) {
			e.Cancel = true;
		}
	}

	/// <summary>
	/// Runs both for the radio losing the check and for the one gaining it. Only "pkg now checked"
	/// disables sparse and compress; every other event enables and checks them. Example: moving
	/// from pkg to pkg+iso fires for radioPkg going unchecked and for radioPkgIso going checked,
	/// and both calls turn the boxes on. A change to chkCompress here also runs its rename branch.
	/// </summary>
	void OutputFormat_CheckedChanged(object sender, EventArgs e)
	{
		RadioButton rb = (RadioButton)sender;
		if (rb == radioPkg || rb == radioIso || rb == radioPkgIso) {
			if (rb == radioPkg && rb.Checked) {
				chkSparse.Enabled = false;
				labelSparse.Enabled = false;
				chkSparse.Checked = false;
				chkCompress.Enabled = false;
				labelCompress.Enabled = false;
				chkCompress.Checked = false;
			} else {
				chkSparse.Enabled = true;
				labelSparse.Enabled = true;
				chkSparse.Checked = true;
				chkCompress.Enabled = true;
				labelCompress.Enabled = true;
				chkCompress.Checked = true;
			}
			UpdateOutputState();
		}
	}

	/// <summary>
	/// The options with cross-rules go straight to UpdateOutputState. The region box first records
	/// its state in OptionBits. The compress box only renames paths.
	/// </summary>
	void BuildOption_CheckedChanged(object sender, EventArgs e)
	{
		CheckBox cb = (CheckBox)sender;
		if (cb == chkSkipDigest || cb == chkSubmission || cb == chkModPkg || cb == chkResvForLargePkg || cb == chkBuildInfo) {
			UpdateOutputState();
		} else if (cb == chkRegionChina) {
			if (cb.Checked) {
				// Example: OptionBits 0x06 becomes 0x07 when the box is checked and returns to
				// 0x06 when it is cleared; the other bits are kept.
				OptionBits = OptionBits | 0x01;
			} else {
				OptionBits = OptionBits & ~0x01u;
			}
			// UpdateOutputState writes the box from the bit just set, so the value already matches
			// and no further CheckedChanged is raised.
			UpdateOutputState();
		} else if (cb == chkCompress) {
			// Example: "a.iso" becomes "a.ciso" when checked and goes back to "a.iso" when
			// cleared. OutputPaths must already be set through SetOutputPaths before this box can
			// change.
			for (int i = 0; i < OutputPaths.Length; i++) {
				if (cb.Checked) {
					OutputPaths[i] = Path.ChangeExtension(OutputPaths[i], ".ciso");
				} else {
					OutputPaths[i] = Path.ChangeExtension(OutputPaths[i], ".iso");
				}
			}
			// The output path of an ISO image takes the same extension.
			if (IsIsoSelected()) {
				tboxOutPath.Text = Path.ChangeExtension(tboxOutPath.Text, cb.Checked ? ".ciso" : ".iso");
			}
		}
	}

	/// <summary>
	/// Starts with everything disabled, then enables only what the image type allows and sets the
	/// default checks. Handlers are attached after those defaults, so the initial Checked
	/// assignments do not run them. It ends with one UpdateOutputState call so the labels and the
	/// Build button match the starting state.
	/// </summary>
	protected void ConfigureControls()
	{
		// Build stays disabled until UpdateOutputState sees a non-empty output path.
		buttonOK.Enabled = false;
		radioPkg.Enabled = false;
		labelPkg.Enabled = false;
		radioIso.Enabled = false;
		labelIso.Enabled = false;
		radioPkgIso.Enabled = false;
		labelPkgIso.Enabled = false;
		gboxGenOptions.Enabled = false;
		gboxSubOptions.Enabled = false;
		gboxDevOptions.Enabled = false;
		chkMovePkg.Enabled = false;
		chkSkipDigest.Enabled = false;
		labelSkipDigest.Enabled = false;
		chkSubmission.Enabled = false;
		labelSubmission.Enabled = false;
		chkModPkg.Enabled = false;
		chkResvForLargePkg.Enabled = false;
		labelResvForLargePkg.Enabled = false;
		chkCompress.Enabled = false;
		labelCompress.Enabled = false;
		chkDeleteRedundantFile.Enabled = false;
		labelDeleteRedundantFile.Enabled = false;
		labelRegionChina.Enabled = false;
		chkSparse.Enabled = false;
		labelSparse.Enabled = false;
		chkRegionChina.Enabled = false;
		labelModPkg.Enabled = false;
		chkBuildInfo.Enabled = false;
		labelBuildInfo.Enabled = false;
		tboxBuildInfo.Enabled = false;

		AppUtilities.EnableHelpButton(this, new CancelEventHandler(BuildStartDialog_HelpButtonClicked));

		// Without a valid license the region option is hidden. Its CheckedChanged is also left
		// unwired further down, so OptionBits alone then decides its state.
		if (!(LicenseManager.LicenseStatus(LicenseManager.GetLicenseIDAtApplyingLicense()))) {
			chkRegionChina.Visible = false;
			labelRegionChina.Visible = false;
		}

		// For this group, iso is the fixed output format, and sparse and compress are on by
		// default.
		if (ImageType == 0 || ImageType == 1 || ImageType == 2 || ImageType == 3 || ImageType == 4 || ImageType == 21 || ImageType == 22 || ImageType == 23 || ImageType == 24) {
			radioIso.Enabled = true;
			labelIso.Enabled = true;
			radioIso.Checked = true;
			gboxGenOptions.Enabled = true;
			gboxSubOptions.Enabled = true;
			gboxDevOptions.Enabled = true;
			chkSparse.Enabled = true;
			labelSparse.Enabled = true;
			chkSparse.Checked = true;
			chkCompress.Enabled = true;
			labelCompress.Enabled = true;
			chkCompress.Checked = true;
			// Type 0 lets the user toggle move-package; the other types in this group force it on
			// and leave it disabled.
			if (ImageType == 0) {
				chkMovePkg.Enabled = true;
			} else {
				chkMovePkg.Checked = true;
			}
			chkSkipDigest.Enabled = true;
			labelSkipDigest.Enabled = true;
			if (AllowSubmission) {
				chkSubmission.Enabled = true;
				labelSubmission.Enabled = true;
			}
			chkRegionChina.Enabled = true;
			labelRegionChina.Enabled = true;
			chkSkipDigest.CheckedChanged += new EventHandler(BuildOption_CheckedChanged);
			chkSubmission.CheckedChanged += new EventHandler(BuildOption_CheckedChanged);
		} else if (ImageType == 9 || ImageType == 10 || ImageType == 11 || ImageType == 12 || ImageType == 13 || ImageType == 14 || ImageType == 15) {
			radioPkg.Enabled = true;
			labelPkg.Enabled = true;
			radioPkg.Checked = true;
			gboxGenOptions.Enabled = true;
			gboxSubOptions.Enabled = true;
			gboxDevOptions.Enabled = true;
			// For types 9 and 11 the extra formats depend on ProfileFlags. A value of 0x100 or
			// 0x110 offers pkg+iso, and also iso for type 9 only. A value accepted by
			// LicenseManager.IsSubitemID offers only pkg+iso. Example: type 11 with 0x110 gets pkg
			// and pkg+iso, with move-package checked and disabled.
			if (ImageType == 9 || ImageType == 11) {
				if (ProfileFlags == 0x100 || ProfileFlags == 0x110) {
					if (ImageType == 9) {
						radioIso.Enabled = true;
					} else {
						radioIso.Enabled = false;
					}
					if (ImageType == 9) {
						labelIso.Enabled = true;
					} else {
						labelIso.Enabled = false;
					}
					radioPkgIso.Enabled = true;
					labelPkgIso.Enabled = true;
					radioIso.CheckedChanged += new EventHandler(OutputFormat_CheckedChanged);
					radioPkgIso.CheckedChanged += new EventHandler(OutputFormat_CheckedChanged);
					chkRegionChina.Enabled = true;
					labelRegionChina.Enabled = true;
				} else if (LicenseManager.IsSubitemID(ProfileFlags)) {
					radioPkgIso.Enabled = true;
					labelPkgIso.Enabled = true;
					radioPkgIso.CheckedChanged += new EventHandler(OutputFormat_CheckedChanged);
					chkRegionChina.Enabled = true;
					labelRegionChina.Enabled = true;
				}
				if (ProfileFlags == 0x100) {
					chkMovePkg.Enabled = true;
					// With 0x100 the move-package box is editable, and its default comes from
					// LicenseManager.IsInitTitleID.
					chkMovePkg.Checked = LicenseManager.IsInitTitleID(LicenseManager.GetLicenseIDAtApplyingLicense());
				} else if (ProfileFlags == 0x110 || LicenseManager.IsSubitemID(ProfileFlags)) {
					chkMovePkg.Checked = true;
				}
			}
			if (ImageType == 10) {
				chkDeleteRedundantFile.Enabled = true;
				labelDeleteRedundantFile.Enabled = true;
			}
			chkSparse.Enabled = false;
			labelSparse.Enabled = false;
			chkSparse.Checked = false;
			chkSkipDigest.Enabled = true;
			labelSkipDigest.Enabled = true;
			if (AllowSubmission) {
				chkSubmission.Enabled = true;
				labelSubmission.Enabled = true;
			}
			chkModPkg.Enabled = true;
			labelModPkg.Enabled = true;
			chkResvForLargePkg.Enabled = true;
			labelResvForLargePkg.Enabled = true;
			chkBuildInfo.Enabled = true;
			// Attached only after radioPkg.Checked was set, so the default choice did not run
			// OutputFormat_CheckedChanged.
			radioPkg.CheckedChanged += new EventHandler(OutputFormat_CheckedChanged);
			chkSkipDigest.CheckedChanged += new EventHandler(BuildOption_CheckedChanged);
			chkSubmission.CheckedChanged += new EventHandler(BuildOption_CheckedChanged);
			chkModPkg.CheckedChanged += new EventHandler(BuildOption_CheckedChanged);
			chkResvForLargePkg.CheckedChanged += new EventHandler(BuildOption_CheckedChanged);
			chkBuildInfo.CheckedChanged += new EventHandler(BuildOption_CheckedChanged);
			tboxBuildInfo.TextChanged += new EventHandler(BuildOption_TextChanged);
		}
		// These hold for every image type. A type matched by no branch above leaves only the
		// output path controls and the buttons usable.
		tboxOutPath.TextChanged += new EventHandler(BuildOption_TextChanged);
		buttonOutPath.Click += new EventHandler(SelectOutPathDialog);

		if (LicenseManager.LicenseStatus(LicenseManager.GetLicenseIDAtApplyingLicense())) {
			chkRegionChina.CheckedChanged += new EventHandler(BuildOption_CheckedChanged);
		}

		radioPkg.MouseEnter += new EventHandler(Option_MouseEnter);
		radioPkg.MouseClick += new MouseEventHandler(Option_MouseClick);
		radioPkg.MouseLeave += new EventHandler(Option_MouseLeave);
		radioIso.MouseEnter += new EventHandler(Option_MouseEnter);
		radioIso.MouseClick += new MouseEventHandler(Option_MouseClick);
		radioIso.MouseLeave += new EventHandler(Option_MouseLeave);
		radioPkgIso.MouseEnter += new EventHandler(Option_MouseEnter);
		radioPkgIso.MouseClick += new MouseEventHandler(Option_MouseClick);
		radioPkgIso.MouseLeave += new EventHandler(Option_MouseLeave);
		chkMovePkg.MouseEnter += new EventHandler(Option_MouseEnter);
		chkMovePkg.MouseClick += new MouseEventHandler(Option_MouseClick);
		chkMovePkg.MouseLeave += new EventHandler(Option_MouseLeave);
		chkRegionChina.MouseEnter += new EventHandler(Option_MouseEnter);
		chkRegionChina.MouseClick += new MouseEventHandler(Option_MouseClick);
		chkRegionChina.MouseLeave += new EventHandler(Option_MouseLeave);
		chkSparse.MouseEnter += new EventHandler(Option_MouseEnter);
		chkSparse.MouseClick += new MouseEventHandler(Option_MouseClick);
		chkSparse.MouseLeave += new EventHandler(Option_MouseLeave);
		chkDeleteRedundantFile.MouseEnter += new EventHandler(Option_MouseEnter);
		chkDeleteRedundantFile.MouseClick += new MouseEventHandler(Option_MouseClick);
		chkDeleteRedundantFile.MouseLeave += new EventHandler(Option_MouseLeave);
		chkCompress.MouseEnter += new EventHandler(Option_MouseEnter);
		chkCompress.MouseClick += new MouseEventHandler(Option_MouseClick);
		chkCompress.MouseLeave += new EventHandler(Option_MouseLeave);
		chkCompress.CheckedChanged += new EventHandler(BuildOption_CheckedChanged);
		chkSubmission.MouseEnter += new EventHandler(Option_MouseEnter);
		chkSubmission.MouseClick += new MouseEventHandler(Option_MouseClick);
		chkSubmission.MouseLeave += new EventHandler(Option_MouseLeave);
		chkSkipDigest.MouseEnter += new EventHandler(Option_MouseEnter);
		chkSkipDigest.MouseClick += new MouseEventHandler(Option_MouseClick);
		chkSkipDigest.MouseLeave += new EventHandler(Option_MouseLeave);
		chkModPkg.MouseEnter += new EventHandler(Option_MouseEnter);
		chkModPkg.MouseClick += new MouseEventHandler(Option_MouseClick);
		chkModPkg.MouseLeave += new EventHandler(Option_MouseLeave);
		chkResvForLargePkg.MouseEnter += new EventHandler(Option_MouseEnter);
		chkResvForLargePkg.MouseClick += new MouseEventHandler(Option_MouseClick);
		chkResvForLargePkg.MouseLeave += new EventHandler(Option_MouseLeave);
		chkBuildInfo.MouseEnter += new EventHandler(Option_MouseEnter);
		chkBuildInfo.MouseClick += new MouseEventHandler(Option_MouseClick);
		chkBuildInfo.MouseLeave += new EventHandler(Option_MouseLeave);
		UpdateOutputState();
	}

	/// <summary>
	/// Re-applies the rules between options for the current image type, then sets the output-path
	/// label, the description under it and whether Build is enabled. Writing Checked here can raise
	/// BuildOption_CheckedChanged, which calls this method again, and that nested call re-applies
	/// the same rules to the updated boxes.
	/// </summary>
	protected void UpdateOutputState()
	{
		string type = null;
		string mes = null;

		if (ImageType == 0 || ImageType == 1 || ImageType == 2 || ImageType == 3 || ImageType == 4 || ImageType == 21 || ImageType == 22 || ImageType == 23 || ImageType == 24) {
			// for Blu-ray
			if (IsSubmission()) {
				// Submission and skip digest exclude each other. Checking submission clears and
				// locks skip digest; checking skip digest clears and locks submission.
				chkSkipDigest.Enabled = false;
				labelSkipDigest.Enabled = false;
				chkSkipDigest.Checked = false;
			} else {
				chkSkipDigest.Enabled = true;
				labelSkipDigest.Enabled = true;
			}
			if (IsSkipDigest()) {
				chkSubmission.Enabled = false;
				labelSubmission.Enabled = false;
				chkSubmission.Checked = false;
			} else if (AllowSubmission) {
				chkSubmission.Enabled = true;
				labelSubmission.Enabled = true;
			}
			chkRegionChina.Checked = (OptionBits & 0x01) != 0;
			type = "iso";
		} else if (ImageType == 5) {
			// for exFAT
			type = "exFAT";
		} else if (ImageType == 9 || ImageType == 10 || ImageType == 11 || ImageType == 12 || ImageType == 13 || ImageType == 14 || ImageType == 15) {
			// Submission or a modifiable package locks skip digest, and skip digest is set to
			// match mod_pkg. Example: checking mod_pkg checks skip digest, which then clears and
			// locks submission below.
			if (IsSubmission() || IsModPkg()) {
				chkSkipDigest.Enabled = false;
				labelSkipDigest.Enabled = false;
				chkSkipDigest.Checked = IsModPkg();
			} else {
				chkSkipDigest.Enabled = true;
				labelSkipDigest.Enabled = true;
			}
			// Submission is refused for iso alone and whenever any development option is on; pkg
			// and pkg+iso both allow it.
			if (IsIsoSelected() || IsSkipDigest() || IsModPkg() || IsResvForLargePkg() || IsBuildInfoEmbedded()) {
				chkSubmission.Enabled = false;
				labelSubmission.Enabled = false;
				chkSubmission.Checked = false;
			} else if (AllowSubmission) {
				chkSubmission.Enabled = true;
				labelSubmission.Enabled = true;
			}

			// Modifiable package file [--mod_pkg] and reserve area for large package [--reserve_for_large_pkg]
			if (!IsPkgSelected() || IsSubmission()) {
				// Both development options need plain pkg output without submission, so they are
				// cleared for iso, for pkg+iso and for submission.
				chkModPkg.Enabled = false;
				labelModPkg.Enabled = false;
				chkModPkg.Checked = false;
				chkResvForLargePkg.Enabled = false;
				labelResvForLargePkg.Enabled = false;
				chkResvForLargePkg.Checked = false;
			} else {
				chkModPkg.Enabled = true;
				labelModPkg.Enabled = true;
				chkResvForLargePkg.Enabled = true;
				labelResvForLargePkg.Enabled = true;
			}
			// Build info cannot be embedded in a submission build. The text box and its label then
			// follow this box in the next step.
			if (IsSubmission()) {
				chkBuildInfo.Enabled = false;
				chkBuildInfo.Checked = false;
			} else {
				chkBuildInfo.Enabled = true;
			}
			// Embed Build Information to the package [--build_info build_info]
			if (IsBuildInfoEmbedded()) {
				labelBuildInfo.Enabled = true;
				tboxBuildInfo.Enabled = true;
			} else {
				labelBuildInfo.Enabled = false;
				tboxBuildInfo.Enabled = false;
			}
			string p;
			// pkg+iso still labels the path as pkg, because the ISO is created in the same
			// directory, as the description line says.
			if (IsIsoSelected()) {
				p = "iso";
			} else {
				p = "pkg";
			}
			type = p;

			// Example: pkg+iso with submission gives "Iso image file and Submission materials will
			// be created in the same directory."; plain pkg without submission leaves the
			// description empty.
			if (IsPkgIsoSelected()) {
				string s;
				if (IsSubmission()) {
					s = "Iso image file and Submission materials";
				} else {
					s = "Iso image file";
				}
				mes = s;
			} else if (IsSubmission()) {
				mes = "Submission materials";
			}
		} else if (ImageType == 6 || ImageType == 7 || ImageType == 8) {
			// for PFS
			type = "pfs";
		}
		// Runs for every image type, so the region box always reflects bit 0x01 even when its own
		// handler is not wired.
		chkRegionChina.Checked = (OptionBits & 0x01) != 0;

		// Build needs a non-empty output path, and also non-empty build info text when that box is
		// checked. Example: path set, build info checked and text empty keeps Build disabled.
		bool hasOutPath = tboxOutPath.Text.Length > 0;
		bool hasBuildInfo = tboxBuildInfo.Text.Length > 0;

		buttonOK.Enabled = IsBuildInfoEmbedded() ? hasOutPath && hasBuildInfo : hasOutPath;
		// An image type matched by no branch leaves type null, which string.Format prints as
		// empty, giving "Output Path():".
		labelOutPath.Text = string.Format("Output Path({0}):", type);
		string tmp  = null;
		if (mes != null) {
			tmp = string.Format("{0} will be created in the same directory.", mes);
		} else {
			tmp = string.Empty;
		}
		labelOutPathDesc.Text = tmp;
	}

	/// <summary>
	/// Uses the same image type groups as ConfigureControls. Type 22 gives 14008, type 12 gives
	/// 14007, and type 5 or any unlisted type keeps 14001.
	/// </summary>
	protected void ApplyMessageCode()
	{
		int helpID = 14001;
		switch (ImageType) {
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 21:
			case 22:
			case 23:
			case 24:
				helpID = 14008;
				break;
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
				helpID = 14007;
				break;
		}
		AppUtilities.ShowHelp(helpID);
	}

	/// <summary>
	/// The three format radios share the form as their container, so at most one of these accessors
	/// returns true. For image types matched by no branch in ConfigureControls, all three are
	/// false.
	/// </summary>
	public bool IsPkgSelected()
	{
		return radioPkg.Checked;
	}

	public bool IsIsoSelected()
	{
		return radioIso.Checked;
	}

	public bool IsPkgIsoSelected()
	{
		return radioPkgIso.Checked;
	}

	/// <summary>
	/// Sets the box even while it is disabled. No CheckedChanged handler is attached to it, so the
	/// other options are not re-evaluated.
	/// </summary>
	public void SetMovePkg(bool state)
	{
		chkMovePkg.Checked = state;
	}

	public bool IsMovePkg()
	{
		return chkMovePkg.Checked;
	}

	public bool IsSkipDigest()
	{
		return chkSkipDigest.Checked;
	}

	public bool IsSubmission()
	{
		return chkSubmission.Checked;
	}

	public bool IsModPkg()
	{
		return chkModPkg.Checked;
	}

	public bool IsSparse()
	{
		return chkSparse.Checked;
	}

	public bool IsDeleteRedundant()
	{
		return chkDeleteRedundantFile.Checked;
	}

	public bool IsCompress()
	{
		return chkCompress.Checked;
	}

	/// <summary>
	/// Replaces every bit, then re-runs UpdateOutputState so the region box is redrawn from bit
	/// 0x01.
	/// </summary>
	public void SetOptionBits(uint bits)
	{
		OptionBits = bits;
		UpdateOutputState();
	}

	public uint GetOptionBits()
	{
		return OptionBits;
	}

	public bool IsResvForLargePkg()
	{
		return chkResvForLargePkg.Checked;
	}

	public bool IsBuildInfoEmbedded()
	{
		return chkBuildInfo.Checked;
	}

	/// <summary>
	/// Returns the raw text, at most 256 characters because of MaxLength; the compress box may
	/// already have changed its extension.
	/// </summary>
	public string GetOutPath()
	{
		return tboxOutPath.Text;
	}

	/// <summary>
	/// At most 127 characters. The text is returned even when build info is not checked, so callers
	/// test IsBuildInfoEmbedded first.
	/// </summary>
	public string GetBuildInfoText()
	{
		return tboxBuildInfo.Text;
	}
}
