/*
 * Static helpers for a Windows Forms tool: they read attributes of the entry assembly, build
 * edition and version strings from native flags, pick documentation by culture, format messages
 * from native resource strings and attach help buttons. RunSetupSequence opens a session, an
 * environment and a platform through native calls in a nested order, and unwinds them on failure;
 * after a success, RollbackSetup does the same teardown. MessageDialog is a resizable form whose
 * layout and buttons callers reshape before showing it, and ErrorRecord pairs an error code with a
 * detail value.
 */
using System;

using System.ComponentModel;

using System.Drawing;

using System.Globalization;

using System.IO;

using System.Reflection;



using System.Windows.Forms;



public partial class AppUtilities

{

	/// <summary>
	/// Takes the first product attribute declared directly on the entry assembly, or returns null
	/// when none is declared.
	/// </summary>
	public static string GetProductName()

	{

		Assembly entryAssembly = Assembly.GetEntryAssembly();

		object[] customAttributes = null;

		customAttributes = entryAssembly.GetCustomAttributes(Type.GetType("System.Reflection.AssemblyProductAttribute"), false);

		if (customAttributes != null && customAttributes.Length >= 1)

		{

			return ((AssemblyProductAttribute)customAttributes[0]).Product;

		}

		return null;

	}



	/// <summary>
	/// The two flags decide which label is used and the availability checks decide whether it gets
	/// the "unavailable" form. For example, nonGameFlag=1, ps2EmuFlag=0 and nonGameAvailable=false
	/// give " [Non-Game Version: unavailable]". When both flags are set, failing either check marks
	/// the combined label unavailable. When both flags are zero, the result is an empty string.
	/// </summary>
	public static string GetEditionSuffix()

	{

		uint nonGameFlag = NativeMethods.GetNonGameFlag();

		uint ps2EmuFlag = NativeMethods.GetPs2EmuFlag();

		bool nonGameAvailable = NativeMethods.IsNonGameAvailable();

		bool ps2EmuAvailable = NativeMethods.IsPs2EmuAvailable();

		string text = string.Empty;

		if (nonGameFlag != 0 && ps2EmuFlag != 0)

		{

			text = ((!nonGameAvailable || !ps2EmuAvailable) ? " [Non-Game/PS2 emu Version: unavailable]" : " [Non-Game/PS2 emu Version]");

		}

		else if (nonGameFlag != 0 && ps2EmuFlag == 0)

		{

			text = ((!nonGameAvailable) ? " [Non-Game Version: unavailable]" : " [Non-Game Version]");

		}

		else if (nonGameFlag == 0 && ps2EmuFlag != 0)

		{

			text = ((!ps2EmuAvailable) ? " [PS2 emu Version: unavailable]" : " [PS2 emu Version]");

		}

		else

		{

			text = "";

		}

		return text;

	}



	public static string GetCopyright()

	{

		Assembly entryAssembly = Assembly.GetEntryAssembly();

		object[] customAttributes = null;

		customAttributes = entryAssembly.GetCustomAttributes(Type.GetType("System.Reflection.AssemblyCopyrightAttribute"), false);

		if (customAttributes != null && customAttributes.Length >= 1)

		{

			return ((AssemblyCopyrightAttribute)customAttributes[0]).Copyright;

		}

		return null;

	}



	public static string GetTrademark()

	{

		Assembly entryAssembly = Assembly.GetEntryAssembly();

		object[] customAttributes = null;

		customAttributes = entryAssembly.GetCustomAttributes(Type.GetType("System.Reflection.AssemblyTrademarkAttribute"), false);

		if (customAttributes != null && customAttributes.Length >= 1)

		{

			return ((AssemblyTrademarkAttribute)customAttributes[0]).Trademark;

		}

		return null;

	}



	/// <summary>
	/// Appends "n" only when the attribute exists, the caller asks for the check and the non-game
	/// build is available, so "1.2.3" becomes "1.2.3n". A missing attribute returns null no matter
	/// what the flag is.
	/// </summary>
	public static string GetInformationalVersion(bool isNonGameChecking)

	{

		Assembly entryAssembly = Assembly.GetEntryAssembly();

		object[] customAttributes = null;

		string text = null;

		customAttributes = entryAssembly.GetCustomAttributes(Type.GetType("System.Reflection.AssemblyInformationalVersionAttribute"), false);

		if (customAttributes != null && customAttributes.Length >= 1)

		{

			text = ((AssemblyInformationalVersionAttribute)customAttributes[0]).InformationalVersion;

		}

		if (text != null && isNonGameChecking && NativeMethods.IsNonGameAvailable())

		{

			text += "n";

		}

		return text;

	}



	public static string GetVersion()

	{

		return Assembly.GetEntryAssembly().GetName().Version.ToString();

	}



	public static string GetExecutableDirectory()

	{

		return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

	}



	public static string GetExecutableFileName()

	{

		return Path.GetFileName(Assembly.GetEntryAssembly().Location);

	}



	/// <summary>
	/// Only an exact culture name of "ja-JP" selects the Japanese folder. Every other culture,
	/// including a neutral "ja", falls back to English, and the relative folder is combined under
	/// the base directory.
	/// </summary>
	public static string GetDocumentationPath()

	{

		string path = "ORBIS\\documentation\\chm\\en";

		if (string.Compare(CultureInfo.CurrentCulture.Name, "ja-JP") == 0)

		{

			path = "ORBIS\\documentation\\chm\\ja";

		}

		return Path.Combine(GetBaseDirectory(), path);

	}



	/// <summary>
	/// Uses the same culture test as GetDocumentationPath, so the file name always matches the
	/// language of its folder.
	/// </summary>
	public static string GetDocumentationFileName()

	{

		if (string.Compare(CultureInfo.CurrentCulture.Name, "ja-JP") == 0)

		{

			return "PS4_SDK_Document_j.chm";

		}

		return "PS4_SDK_Document_e.chm";

	}



	/// <summary>
	/// A null name selects a generic prompt. Otherwise a different resource string is used as a
	/// format with the file name inserted as its first argument.
	/// </summary>
	public static string GetSaveChangesMessage(string FileName)

	{

		if (FileName != null)

		{

			return string.Format(NativeMethods.LoadResourceString(536907778u), FileName);

		}

		return NativeMethods.LoadResourceString(536907777u);

	}



	public static string GetFileOpenFailedMessage(string FilePath)

	{

		return string.Format(NativeMethods.LoadResourceString(2147520513u), FilePath);

	}



	public static string GetFileSaveFailedMessage(string FilePath)

	{

		return string.Format(NativeMethods.LoadResourceString(2147520514u), FilePath);

	}



	public static string GetDefaultResourceString()

	{

		return NativeMethods.LoadResourceString(2052u);

	}



	/// <summary>
	/// The integer code is inserted into the resource format string through string.Format with the
	/// current culture.
	/// </summary>
	public static string GetFormattedErrorCode(int Code)

	{

		return string.Format(NativeMethods.LoadResourceString(2147520518u), Code);

	}



	/// <summary>
	/// Returns 0 once a button is added. It returns -1 when an argument is null, when the icon
	/// can't be loaded, or when the control is neither exactly a MenuStrip nor exactly a Panel. The
	/// type check uses equality, so subclasses of either type are rejected.
	/// </summary>
	public static int AddHelpButton(Control CtlCurMenustrip, EventHandler Handler)

	{

		if (CtlCurMenustrip == null || Handler == null)

		{

			return -1;

		}

		Image image = NativeMethods.LoadHelpIcon(CtlCurMenustrip.ClientSize.Width, CtlCurMenustrip.ClientSize.Height);

		if (image == null)

		{

			return -1;

		}

		ToolStripItemAlignment toolStripItemAlignment = ToolStripItemAlignment.Right;

		DockStyle dockStyle = DockStyle.Right;

		string toolTipText = "Help";

		if (CtlCurMenustrip.GetType() == typeof(MenuStrip))

		{

			MenuStrip menuStrip = (MenuStrip)CtlCurMenustrip;

			// On a menu strip, the button carries only an image and sits at the strip's right end
			// with a tooltip.
			ToolStripButton value = new ToolStripButton(null, image, Handler, "buttonHelp")

			{

				ImageAlign = ContentAlignment.MiddleCenter,

				Alignment = toolStripItemAlignment,

				Dock = dockStyle,

				ToolTipText = toolTipText

			};

			menuStrip.Items.Add(value);

		}

		else

		{

			if (CtlCurMenustrip.GetType() != typeof(Panel))

			{

				return -1;

			}

			Panel panel = (Panel)CtlCurMenustrip;

			// On a panel, a flat button as large as the panel shows the icon zoomed as its
			// background image.
			ToolTip toolTip = new ToolTip();

			Button button = new Button

			{

				Name = "buttonHelp",

				Size = panel.Size,

				FlatStyle = FlatStyle.Flat

			};

			// A flat button draws its border in the fore color by default, so matching the back
			// color hides the border.
			button.ForeColor = button.BackColor;

			button.Click += Handler;

			button.BackgroundImage = image;

			button.BackgroundImageLayout = ImageLayout.Zoom;

			toolTip.SetToolTip(button, toolTipText);

			panel.Controls.Add(button);

		}

		return 0;

	}



	/// <summary>
	/// Windows Forms shows the caption help button only when the maximize and minimize boxes are
	/// off, so a form with either box is refused. A form whose help button is already on is refused
	/// too, which keeps the handler from being attached twice.
	/// </summary>
	public static int EnableHelpButton(Form CurForm, CancelEventHandler Handler)

	{

		if (CurForm == null || Handler == null || CurForm.HelpButton || CurForm.MaximizeBox || CurForm.MinimizeBox)

		{

			return -1;

		}

		CurForm.HelpButton = true;

		CurForm.HelpButtonClicked += Handler;

		return 0;

	}



	public static string GetIsoSingleDiscLabel()

	{

		return "ISO Image (for single disc)";

	}



	/// <summary>
	/// The label mentions two discs only when the native settings report the configured state.
	/// </summary>
	public unsafe static string GetIsoMultiDiscLabel()

	{

		if (NativeMethods.CheckConfigured(NativeMethods.GetSettings()))

		{

			return "ISO Images (for multiple disc application, 2 BDs)";

		}

		return "ISO Images (for multiple disc application)";

	}



	public static string GetIsoMultiDisc3BdLabel()

	{

		return "ISO Images (for multiple disc application, 3 BDs)";

	}



	public static string GetIsoCompilationLabel()

	{

		return "ISO Image (for compilation disc)";

	}



	protected static bool CheckEnvironment()

	{

		return NativeMethods.OpenEnvironment();

	}



	protected static void ReleaseEnvironment()

	{

		NativeMethods.CloseEnvironment();

	}



	protected static bool CheckPlatform()

	{

		return NativeMethods.OpenPlatform();

	}



	protected static void ReleasePlatform()

	{

		NativeMethods.ClosePlatform();

	}



	/// <summary>
	/// When the tool is missing, shows an error box titled with the product name and returns false,
	/// so callers can stop their chain of checks.
	/// </summary>
	protected static bool VerifySdkTool()

	{

		if (!NativeMethods.IsSdkToolPresent())

		{

			MessageBox.Show(GetSdkToolMessage(), GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);

			return false;

		}

		return true;

	}



	/// <summary>
	/// Shares one resource format with GetDebugToolMessage; only the executable name inserted into
	/// it differs.
	/// </summary>
	protected static string GetSdkToolMessage()

	{

		return string.Format(NativeMethods.LoadResourceString(2147520576u), "sc.exe");

	}



	protected static bool VerifyDebugTool()

	{

		if (!NativeMethods.IsDebugToolPresent())

		{

			MessageBox.Show(GetDebugToolMessage(), GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);

			return false;

		}

		return true;

	}



	protected static string GetDebugToolMessage()

	{

		return string.Format(NativeMethods.LoadResourceString(2147520576u), "di.exe");

	}



	protected unsafe static void ResetDevice()

	{

		NativeMethods.ResetDevice(null);

	}



	protected static void CleanupSession()

	{

		NativeMethods.CleanupSession();

	}



	protected static void PrepareSession()

	{

		NativeMethods.PrepareSession();

	}



	protected static void FinishSession()

	{

		NativeMethods.FinishSession();

	}



	/// <summary>
	/// Returns 0 only when every check passes, and then leaves the session, environment and
	/// platform open; the caller must later call RollbackSetup to close them. On any failed check,
	/// the resources are released from the inside out, the platform first and the session last, and
	/// -1 is returned.
	/// </summary>
	public static int RunSetupSequence(ulong setupParameter)

	{

		PrepareSession();

		NativeMethods.BeginSetup();

		ResetDevice();

		if (InitializeSetup(setupParameter))

		{

			CheckEnvironment();

			if (VerifyPrerequisites())

			{

				CheckPlatform();

				if (VerifyPlatformState() && VerifySdkTool() && VerifyDebugTool())

				{

					return 0;

				}

				// Reached only when a check after CheckPlatform fails, so the platform is released
				// before the environment.
				ReleasePlatform();

			}

			ReleaseEnvironment();

		}

		// Every failure path reaches this shared teardown, including a failed InitializeSetup,
		// which never opened the environment.
		CleanupSession();

		NativeMethods.EndSetup();

		FinishSession();

		return -1;

	}



	/// <summary>
	/// Performs the same teardown as the failure path of RunSetupSequence and in the same order. It
	/// is meant for use after a successful run.
	/// </summary>
	public static void RollbackSetup()

	{

		ReleasePlatform();

		ReleaseEnvironment();

		CleanupSession();

		NativeMethods.EndSetup();

		FinishSession();

	}



	public unsafe static bool HasPrimaryFlag()

	{

		return NativeMethods.CheckPrimaryFlag(NativeMethods.GetSettings());

	}



	/// <summary>
	/// When the non-game build is unavailable, this returns false without reading the settings;
	/// HasTertiaryFlag works the same way.
	/// </summary>
	public unsafe static bool HasSecondaryFlag()

	{

		if (NativeMethods.IsNonGameAvailable())

		{

			return NativeMethods.CheckSecondaryFlag(NativeMethods.GetSettings());

		}

		return false;

	}



	public unsafe static bool HasTertiaryFlag()

	{

		if (NativeMethods.IsNonGameAvailable())

		{

			return NativeMethods.CheckTertiaryFlag(NativeMethods.GetSettings());

		}

		return false;

	}



	public unsafe static bool IsPrimaryEnabled()

	{

		return NativeMethods.CheckPrimaryEnabled(NativeMethods.GetSettings());

	}



	public unsafe static bool IsFeatureAvailable()

	{

		return NativeMethods.CheckFeatureAvailable(NativeMethods.GetSettings());

	}



	public unsafe static bool IsConfigured()

	{

		return NativeMethods.CheckConfigured(NativeMethods.GetSettings());

	}

}

public partial class MessageDialog : Form

{

	private Button buttonCancel;

	private PictureBox pboxIcon;

	private Button buttonOK;

	private Label labelTitle;

	private TextBox tboxErrMsg;

	private CheckBox chkDontRemindMe;

	private Container components = null;



	/// <summary>
	/// The local flag becomes true only after setup completes. If InitializeComponent throws, the
	/// finally block disposes the half-built form before the exception leaves the constructor.
	/// </summary>
	public MessageDialog()

	{

		bool disposing = false;

		try

		{

			InitializeComponent();

			base.Text = "Message Dialog";

			disposing = true;

		}

		finally

		{

			if (!disposing)

			{

				base.Dispose(disposing: true);

			}

		}

	}



	public void SetIcon(Icon Icon)

	{

		pboxIcon.Image = Icon.ToBitmap();

	}



	/// <summary>
	/// Hides the header row, then moves the text box up to the title's top and grows it by the same
	/// gap, so its bottom edge stays fixed. With the designer values, the gap is 50-12=38, so the
	/// box moves to Y=12 and its height grows from 224 to 262.
	/// </summary>
	public void AdjustMessageBoxLayout()

	{

		labelTitle.Visible = false;

		pboxIcon.Visible = false;

		int titleHeight = tboxErrMsg.Location.Y - labelTitle.Location.Y;

		tboxErrMsg.Location = new Point(tboxErrMsg.Location.X, labelTitle.Location.Y);

		tboxErrMsg.Height += titleHeight;

	}



	public void SetTitle(string Title)

	{

		base.Text = Title;

	}



	public void SetOverviewText(string MsgHeader)

	{

		labelTitle.Text = MsgHeader;

	}



	/// <summary>
	/// After this call, the Cancel button, which returns DialogResult.Cancel, is the only button
	/// left, and it reads "Close".
	/// </summary>
	public void ConvertToCloseOnly()

	{

		buttonOK.Visible = false;

		buttonCancel.Text = "Close";

	}



	public void DisableOkButton()

	{

		buttonOK.Enabled = false;

	}



	public void HideMessageBox()

	{

		tboxErrMsg.Visible = false;

	}



	public void SetRemindCheckVisible(bool Vis)

	{

		chkDontRemindMe.Visible = Vis;

	}



	public bool IsDontRemindChecked()

	{

		return chkDontRemindMe.Checked;

	}



	/// <summary>
	/// Prepares a close-only dialog with no header and a full-height message, but does not show it;
	/// the caller still has to display the form.
	/// </summary>
	public void ShowMessage(string Title, string ErrMsg)

	{

		AdjustMessageBoxLayout();

		ConvertToCloseOnly();

		SetTitle(Title);

		tboxErrMsg.Text = ErrMsg;

	}



	/// <summary>
	/// Disposes the designer container only on explicit disposal, and the finally block makes sure
	/// the base form is still disposed if that throws.
	/// </summary>
	protected override void Dispose(bool Disposing)

	{

		if (Disposing)

		{

			try

			{

				if (components != null)

				{

					((IDisposable)components)?.Dispose();

				}

			}

			finally

			{

				base.Dispose(disposing: true);

			}

		}

		else

		{

			base.Dispose(disposing: false);

		}

	}



	/// <summary>
	/// Designer layout: OK is the accept button, Cancel is the cancel button, and the "Don't remind
	/// me" box stays hidden until SetRemindCheckVisible is called. The text box is anchored on all
	/// sides, so it grows with the form.
	/// </summary>
	private void InitializeComponent()

	{

		buttonCancel = new Button();

		pboxIcon = new PictureBox();

		buttonOK = new Button();

		labelTitle = new Label();

		tboxErrMsg = new TextBox();

		chkDontRemindMe = new CheckBox();

		((ISupportInitialize)pboxIcon).BeginInit();

		SuspendLayout();

		buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

		buttonCancel.DialogResult = DialogResult.Cancel;

		buttonCancel.Location = new Point(547, 280);

		buttonCancel.Name = "buttonCancel";

		buttonCancel.Size = new Size(75, 23);

		buttonCancel.TabIndex = 1;

		buttonCancel.Text = "Cancel";

		buttonCancel.UseVisualStyleBackColor = true;

		pboxIcon.Location = new Point(12, 12);

		pboxIcon.Name = "pboxIcon";

		pboxIcon.Size = new Size(32, 32);

		pboxIcon.TabIndex = 1;

		pboxIcon.TabStop = false;

		buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

		buttonOK.DialogResult = DialogResult.OK;

		buttonOK.Location = new Point(457, 280);

		buttonOK.Name = "buttonOK";

		buttonOK.Size = new Size(75, 23);

		buttonOK.TabIndex = 0;

		buttonOK.Text = "OK";

		buttonOK.UseVisualStyleBackColor = true;

		labelTitle.AutoSize = true;

		labelTitle.Location = new Point(69, 12);

		labelTitle.Name = "labelTitle";

		labelTitle.Size = new Size(143, 12);

		labelTitle.TabIndex = 3;

		labelTitle.Text = "Overview of error message";

		tboxErrMsg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

		tboxErrMsg.Location = new Point(12, 50);

		tboxErrMsg.Multiline = true;

		tboxErrMsg.Name = "tboxErrMsg";

		tboxErrMsg.ReadOnly = true;

		tboxErrMsg.ScrollBars = ScrollBars.Both;

		tboxErrMsg.Size = new Size(610, 224);

		tboxErrMsg.TabIndex = 4;

		chkDontRemindMe.AutoSize = true;

		chkDontRemindMe.Location = new Point(12, 284);

		chkDontRemindMe.Name = "chkDontRemindMe";

		chkDontRemindMe.Size = new Size(107, 16);

		chkDontRemindMe.TabIndex = 5;

		chkDontRemindMe.Text = "Don't remind me";

		chkDontRemindMe.UseVisualStyleBackColor = true;

		chkDontRemindMe.Visible = false;

		AcceptButton = buttonOK;

		base.AutoScaleDimensions = new SizeF(6f, 12f);

		base.AutoScaleMode = AutoScaleMode.Font;

		CancelButton = buttonCancel;

		base.ClientSize = new Size(634, 315);

		base.Controls.Add(chkDontRemindMe);

		base.Controls.Add(tboxErrMsg);

		base.Controls.Add(labelTitle);

		base.Controls.Add(buttonOK);

		base.Controls.Add(pboxIcon);

		base.Controls.Add(buttonCancel);

		base.MaximizeBox = false;

		base.MinimizeBox = false;

		base.MinimumSize = new Size(640, 340);

		base.Name = "MsgDialog";

		base.ShowInTaskbar = false;

		base.StartPosition = FormStartPosition.CenterParent;

		Text = "MsgDialog";

		((ISupportInitialize)pboxIcon).EndInit();

		ResumeLayout(performLayout: false);

		PerformLayout();

	}

}

/// <summary>
/// A plain holder whose fields can be changed after construction; it pairs an integer code with a
/// ChunkMode detail.
/// </summary>
internal class ErrorRecord

{

	public int Code;

	public ChunkMode Detail;



	public ErrorRecord(int code, ChunkMode detail)

	{

		Code = code;

		Detail = detail;

	}

}
