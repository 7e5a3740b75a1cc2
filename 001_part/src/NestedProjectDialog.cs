/*
 * Hosts a MainView in a window for editing a nested project loaded from an item handle. It maps
 * the view's enable and disable events onto menu items, forwards menu clicks to the view, and
 * saves through the view. The constructor must run InitializeComponent before Initialize, because
 * Initialize removes and restyles the menu items the designer code creates. The title is rebuilt
 * from titleBase, rootName and the view's file name. The modified and hasSavedFile flags are
 * updated by saving and by view events, and are read back through IsModified and IsSaved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

public partial class NestedProjectDialog : System.Windows.Forms.Form
{
	private MainView mainView;
	private MenuStrip menuStrip1;
	private ToolStripMenuItem mitemFile;
	private ToolStripMenuItem mitemClose;
	private ToolStripMenuItem mitemEdit;
	private ToolStripMenuItem mitemCommand;
	private ToolStripMenuItem mitemUndo;
	private ToolStripMenuItem mitemRedo;
	private ToolStripSeparator toolStripMenuItem1;
	private ToolStripMenuItem mitemCut;
	private ToolStripMenuItem mitemCopy;
	private ToolStripMenuItem mitemPaste;
	private ToolStripMenuItem mitemDelete;
	private ToolStripSeparator toolStripMenuItem2;
	private ToolStripMenuItem mitemRename;
	private ToolStripSeparator toolStripMenuItem3;
	private ToolStripMenuItem mitemSelectAll;
	private ToolStripSeparator tsSeparatorDebug;
	private ToolStripMenuItem mitemDebug;
	private ToolStripMenuItem mitemVolume;
	private ToolStripMenuItem mitemEditPlayGoChunk;
	private ToolStripSeparator toolStripMenuItem5;
	private ToolStripMenuItem mitemGenImg;
	private ToolStripSeparator toolStripMenuItem4;
	private ToolStripMenuItem mitemSaveProj;
	private ToolStripMenuItem mitemSortExtent;
	private ToolStripSeparator toolStripMenuItem6;
	private ToolStripMenuItem mitemUpdateCapacity;

	private System.ComponentModel.Container components = null;

	protected string titleBase = null;
	protected string rootName = null;
	protected bool modified = false;
	protected bool hasSavedFile = false;

	/// <summary>
	/// If either setup step throws, succeeded stays false and the finally block disposes the form
	/// before the exception propagates, so controls that were partly built are released.
	/// </summary>
	public unsafe NestedProjectDialog(string projectPath, string root, ItemHandle* handle)
	{
		bool succeeded = false;
		try
		{
			InitializeComponent();
			Initialize(projectPath, root, handle);
			succeeded = true;
		}
		finally
		{
			if (!succeeded)
			{
				base.Dispose(true);
			}
		}
	}

	protected unsafe void Initialize(string projectPath, string root, ItemHandle* handle)
	{
		EventHandler helpHandler = null;
		// With a null handle nothing beyond the designer layout is applied: no events are wired
		// and the title stays at its designer default.
		if (handle == null)
		{
		}
		else
		{
			try
			{
				// A failure to extract the icon is ignored, and the form keeps its default icon.
				Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
			}
			catch (SystemException)
			{
			}
			// The PlayGo item takes the settings item's image here, because the settings item is
			// removed from the menu further down.
			mitemEditPlayGoChunk.Image = mitemVolume.Image;
			mitemEdit.DropDownItems.Remove(mitemUndo);
			mitemEdit.DropDownItems.Remove(mitemRedo);
			mitemEdit.DropDownItems.Remove(toolStripMenuItem1);
			mitemEdit.DropDownItems.Remove(mitemCut);
			mitemEdit.DropDownItems.Remove(mitemCopy);
			mitemEdit.DropDownItems.Remove(mitemPaste);
			// The help button's click is routed to OnHelpClick, which forwards to the view.
			helpHandler = OnHelpClick;
			AppUtilities.AddHelpButton(menuStrip1, helpHandler);
			mitemEdit.DropDownItems.Remove(tsSeparatorDebug);
			mitemEdit.DropDownItems.Remove(mitemDebug);
			mitemCommand.DropDownItems.Remove(mitemVolume);
			mainView.HideSettingButton();
			mitemCommand.DropDownItems.Remove(toolStripMenuItem5);
			mitemCommand.DropDownItems.Remove(mitemGenImg);
			mainView.HideBuildButton();
			mainView.AppText();
			// event handler
			mainView.EvModified += OnViewChanged;
			mainView.EvUpdated += OnViewReset;
			mainView.EvEnableDel += OnDeleteEnabled;
			mainView.EvDisableDel += OnDeleteDisabled;
			mainView.EvEnableRename += OnRenameEnabled;
			mainView.EvDisableRename += OnRenameDisabled;
			mainView.EvEnableSelectAll += OnSelectAllEnabled;
			mainView.EvDisableSelectAll += OnSelectAllDisabled;
			mainView.EvEnablePlayGoChunk += OnPlayGoEnabled;
			mainView.EvDisablePlayGoChunk += OnPlayGoDisabled;
			mainView.EvSaved += OnViewSaved;
			mainView.EvEnableSortExtent += OnSortEnabled;
			mainView.EvDisableSortExtent += OnSortDisabled;
			mainView.EvEnableUpdateCapacity += OnCapacityEnabled;
			mainView.EvDisableUpdateCapacity += OnCapacityDisabled;
			if (root != null)
			{
				rootName = root;
				// For example, a root of "X" sets the view's current path to "X Root".
				mainView.SetCurrentPath(root + " " + "Root");
			}
			mainView.SetViewMode(9, false, false);
			mainView.LoadItems(handle);
			mainView.SetFileName(projectPath);
			// RefreshTitle needs titleBase and the file name set just above, so these calls must
			// stay last.
			titleBase = BuildTitleBase(handle);
			RefreshTitle();
		}
	}

	/// <summary>
	/// Disposes the designer container if one was assigned; it is called only from Dispose(true).
	/// </summary>
	private void DisposeComponents()
	{
		if (components != null)
		{
			IDisposable disposable = components;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}

	/// <summary>
	/// Example: titleBase "T", file "C:\a\p.gp4" and rootName "R" give "T - p.gp4/R". With no file
	/// name the title is "T - R", and with rootName null it is just "T".
	/// </summary>
	protected void RefreshTitle()
	{
		string caption = null;
		string path = null;
		if (rootName != null)
		{
			path = mainView.GetFileName();
			if (path != null)
			{
				caption = Path.GetFileName(path) + "/" + rootName;
			}
			else
			{
				caption = rootName;
			}
			Text = titleBase + " - " + caption;
		}
		else
		{
			Text = titleBase;
		}
	}

	/// <summary>
	/// The mark is appended after a full rebuild, so repeated calls leave a single " *" rather than
	/// stacking marks.
	/// </summary>
	protected void MarkModified()
	{
		modified = true;
		RefreshTitle();
		Text += " *";
	}

	protected void ClearModified()
	{
		modified = false;
		RefreshTitle();
	}

	protected void ClearFileName()
	{
		string path = null;
		mainView.NotifyCaption(path);
	}

	/// <summary>
	/// Asks for a path when saveAs is set or the view has no file name yet. Cancelling the dialog,
	/// or a nonzero error code from SaveProjectFile, returns false and leaves the modified state as
	/// it was. On success the path is stored, the title mark is cleared and hasSavedFile is set.
	/// </summary>
	protected bool SaveProject(bool saveAs, bool legacyFormat)
	{
		bool result = false;
		SaveFileDialog dialog = null;
		string path = null;
		string extension = null;
		path = mainView.GetFileName();
		extension = "gp4";
		if (legacyFormat)
		{
			extension = "gp3";
		}
		if (saveAs || path == null)
		{
			dialog = new SaveFileDialog();
			dialog.Filter = "Project Files (*.gp4)|*.gp4|all files (*.*)|*.*";
			if (legacyFormat)
			{
				// Replace changes every "gp4" in the filter, giving "Project Files
				// (*.gp3)|*.gp3|all files (*.*)|*.*".
				dialog.Filter = dialog.Filter.Replace("gp4", "gp3");
			}
			dialog.FileName = path;
			if (DialogResult.OK != dialog.ShowDialog())
			{
				dialog.Dispose();
				return false;
			}
			path = dialog.FileName;
			dialog.Dispose();
		}
		int error;
		if ((error = mainView.SaveProjectFile(path, extension)) != 0)
		{
			result = false;
		}
		else
		{
			mainView.SetFileName(path);
			ClearModified();
			hasSavedFile = true;
			result = true;
		}
		return result;
	}

	public bool IsModified()
	{
		bool result = false;
		result = modified;
		return result;
	}

	/// <summary>
	/// Once hasSavedFile is set to true, nothing in this class sets it back to false.
	/// </summary>
	public bool IsSaved()
	{
		bool result = false;
		result = hasSavedFile;
		return result;
	}

	public string GetProjectPath()
	{
		string result = null;
		result = mainView.GetFileName();
		return result;
	}

	protected void OnViewChanged(object sender, EventArgs e)
	{
		MarkModified();
	}

	/// <summary>
	/// The view reports an update, and the dialog answers by asking the view to refresh its
	/// contents with false.
	/// </summary>
	protected void OnViewReset(object sender, EventArgs e)
	{
		mainView.RefreshContents(false);
	}

	/// <summary>
	/// Each Enabled and Disabled pair only mirrors the view's current state onto one menu item. The
	/// items start disabled in InitializeComponent.
	/// </summary>
	protected void OnDeleteEnabled(object sender, EventArgs e)
	{
		mitemDelete.Enabled = true;
	}

	protected void OnDeleteDisabled(object sender, EventArgs e)
	{
		mitemDelete.Enabled = false;
	}

	protected void OnRenameEnabled(object sender, EventArgs e)
	{
		mitemRename.Enabled = true;
	}

	protected void OnRenameDisabled(object sender, EventArgs e)
	{
		mitemRename.Enabled = false;
	}

	protected void OnSelectAllEnabled(object sender, EventArgs e)
	{
		mitemSelectAll.Enabled = true;
	}

	protected void OnSelectAllDisabled(object sender, EventArgs e)
	{
		mitemSelectAll.Enabled = false;
	}

	protected void OnPlayGoEnabled(object sender, EventArgs e)
	{
		mitemEditPlayGoChunk.Enabled = true;
	}

	protected void OnPlayGoDisabled(object sender, EventArgs e)
	{
		mitemEditPlayGoChunk.Enabled = false;
	}

	/// <summary>
	/// Used when the view saves by itself. It updates the same state as a successful SaveProject
	/// but does not change the file name.
	/// </summary>
	protected void OnViewSaved(object sender, EventArgs e)
	{
		hasSavedFile = true;
		ClearModified();
	}

	protected void OnSortEnabled(object sender, EventArgs e)
	{
		mitemSortExtent.Enabled = true;
	}

	protected void OnSortDisabled(object sender, EventArgs e)
	{
		mitemSortExtent.Enabled = false;
	}

	protected void OnCapacityEnabled(object sender, EventArgs e)
	{
		mitemUpdateCapacity.Enabled = true;
	}

	protected void OnCapacityDisabled(object sender, EventArgs e)
	{
		mitemUpdateCapacity.Enabled = false;
	}

	/// <summary>
	/// Builds the menus in display order; Delete, Rename and Select All start disabled until the
	/// view enables them. The debug item and its separator start hidden.
	/// </summary>
	private void InitializeComponent()
	{
		ToolStripItem[] array = null;
		ToolStripItem[] array2 = null;
		ToolStripItem[] array3 = null;
		System.ComponentModel.ComponentResourceManager componentResourceManager = null;

		menuStrip1 = new System.Windows.Forms.MenuStrip();
		mitemFile = new System.Windows.Forms.ToolStripMenuItem();
		mitemSaveProj = new System.Windows.Forms.ToolStripMenuItem();
		toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
		mitemClose = new System.Windows.Forms.ToolStripMenuItem();
		mitemEdit = new System.Windows.Forms.ToolStripMenuItem();
		mitemUndo = new System.Windows.Forms.ToolStripMenuItem();
		mitemRedo = new System.Windows.Forms.ToolStripMenuItem();
		toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
		mitemCut = new System.Windows.Forms.ToolStripMenuItem();
		mitemCopy = new System.Windows.Forms.ToolStripMenuItem();
		mitemPaste = new System.Windows.Forms.ToolStripMenuItem();
		mitemDelete = new System.Windows.Forms.ToolStripMenuItem();
		toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
		mitemRename = new System.Windows.Forms.ToolStripMenuItem();
		toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
		mitemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
		tsSeparatorDebug = new System.Windows.Forms.ToolStripSeparator();
		mitemDebug = new System.Windows.Forms.ToolStripMenuItem();
		mitemCommand = new System.Windows.Forms.ToolStripMenuItem();
		mitemVolume = new System.Windows.Forms.ToolStripMenuItem();
		mitemEditPlayGoChunk = new System.Windows.Forms.ToolStripMenuItem();
		mitemUpdateCapacity = new System.Windows.Forms.ToolStripMenuItem();
		toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
		mitemSortExtent = new System.Windows.Forms.ToolStripMenuItem();
		toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
		mitemGenImg = new System.Windows.Forms.ToolStripMenuItem();
		mainView = new MainView();
		menuStrip1.SuspendLayout();
		SuspendLayout();
		// 
		// menuStrip1
		// 
		array = new ToolStripItem[3] { mitemFile, mitemEdit, mitemCommand };
		menuStrip1.Items.AddRange(array);
		menuStrip1.Location = new System.Drawing.Point(0, 0);
		menuStrip1.Name = "menuStrip1";
		menuStrip1.ShowItemToolTips = true;
		menuStrip1.Size = new System.Drawing.Size(725, 26);
		menuStrip1.TabIndex = 1;
		menuStrip1.Text = "menuStrip1";
		// 
		// mitemFile
		// 
		array2 = new ToolStripItem[3] { mitemSaveProj, toolStripMenuItem4, mitemClose };
		mitemFile.DropDownItems.AddRange(array2);
		mitemFile.Name = "mitemFile";
		mitemFile.Size = new System.Drawing.Size(57, 22);
		mitemFile.Text = "File(&F)";
		// 
		// mitemSaveProj
		// 
		componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(NestedProjectDialog));
		mitemSaveProj.Image = (System.Drawing.Image)componentResourceManager.GetObject("mitemSaveProj.Image");
		mitemSaveProj.ImageTransparentColor = System.Drawing.Color.Magenta;
		mitemSaveProj.Name = "mitemSaveProj";
		mitemSaveProj.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
		mitemSaveProj.Size = new System.Drawing.Size(170, 22);
		mitemSaveProj.Text = "Save(&S)";
		mitemSaveProj.Click += OnSaveClick;
		// 
		// toolStripMenuItem4
		// 
		toolStripMenuItem4.Name = "toolStripMenuItem4";
		toolStripMenuItem4.Size = new System.Drawing.Size(167, 6);
		// 
		// mitemClose
		// 
		mitemClose.Name = "mitemClose";
		mitemClose.Size = new System.Drawing.Size(170, 22);
		mitemClose.Text = "Close(&C)";
		mitemClose.Click += OnCloseClick;
		// 
		// mitemEdit
		// 
		array3 = new ToolStripItem[13]
		{
			mitemUndo, mitemRedo, toolStripMenuItem1, mitemCut, mitemCopy, mitemPaste, mitemDelete, toolStripMenuItem2, mitemRename, toolStripMenuItem3,
			mitemSelectAll, tsSeparatorDebug, mitemDebug
		};
		mitemEdit.DropDownItems.AddRange(array3);
		mitemEdit.Name = "mitemEdit";
		mitemEdit.Size = new System.Drawing.Size(59, 22);
		mitemEdit.Text = "Edit(&E)";
		// 
		// mitemUndo
		// 
		mitemUndo.Enabled = false;
		mitemUndo.Name = "mitemUndo";
		mitemUndo.Size = new System.Drawing.Size(195, 22);
		mitemUndo.Text = "Undo(&U)";
		// 
		// mitemRedo
		// 
		mitemRedo.Enabled = false;
		mitemRedo.Name = "mitemRedo";
		mitemRedo.Size = new System.Drawing.Size(195, 22);
		mitemRedo.Text = "Redo(&R)";
		// 
		// toolStripMenuItem1
		// 
		toolStripMenuItem1.Name = "toolStripMenuItem1";
		toolStripMenuItem1.Size = new System.Drawing.Size(192, 6);
		// 
		// mitemCut
		// 
		mitemCut.Enabled = false;
		mitemCut.Image = (System.Drawing.Image)componentResourceManager.GetObject("mitemCut.Image");
		mitemCut.Name = "mitemCut";
		mitemCut.Size = new System.Drawing.Size(195, 22);
		mitemCut.Text = "Cut(&T)";
		// 
		// mitemCopy
		// 
		mitemCopy.Enabled = false;
		mitemCopy.Image = (System.Drawing.Image)componentResourceManager.GetObject("mitemCopy.Image");
		mitemCopy.Name = "mitemCopy";
		mitemCopy.Size = new System.Drawing.Size(195, 22);
		mitemCopy.Text = "Copy(&C)";
		// 
		// mitemPaste
		// 
		mitemPaste.Enabled = false;
		mitemPaste.Image = (System.Drawing.Image)componentResourceManager.GetObject("mitemPaste.Image");
		mitemPaste.Name = "mitemPaste";
		mitemPaste.Size = new System.Drawing.Size(195, 22);
		mitemPaste.Text = "Paste(&P)";
		// 
		// mitemDelete
		// 
		mitemDelete.Enabled = false;
		mitemDelete.Name = "mitemDelete";
		mitemDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
		mitemDelete.Size = new System.Drawing.Size(195, 22);
		mitemDelete.Text = "Delete(&D)";
		mitemDelete.Click += OnDeleteClick;
		// 
		// toolStripMenuItem2
		// 
		toolStripMenuItem2.Name = "toolStripMenuItem2";
		toolStripMenuItem2.Size = new System.Drawing.Size(192, 6);
		// 
		// mitemRename
		// 
		mitemRename.Enabled = false;
		mitemRename.Name = "mitemRename";
		mitemRename.ShortcutKeys = System.Windows.Forms.Keys.F2;
		mitemRename.Size = new System.Drawing.Size(195, 22);
		mitemRename.Text = "Rename(&R)";
		mitemRename.Click += OnRenameClick;
		// 
		// toolStripMenuItem3
		// 
		toolStripMenuItem3.Name = "toolStripMenuItem3";
		toolStripMenuItem3.Size = new System.Drawing.Size(192, 6);
		// 
		// mitemSelectAll
		// 
		mitemSelectAll.Enabled = false;
		mitemSelectAll.Name = "mitemSelectAll";
		mitemSelectAll.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
		mitemSelectAll.Size = new System.Drawing.Size(195, 22);
		mitemSelectAll.Text = "Select All(&A)";
		mitemSelectAll.Click += OnSelectAllClick;
		// 
		// tsSeparatorDebug
		// 
		tsSeparatorDebug.Name = "tsSeparatorDebug";
		tsSeparatorDebug.Size = new System.Drawing.Size(192, 6);
		tsSeparatorDebug.Visible = false;
		// 
		// mitemDebug
		// 
		mitemDebug.Name = "mitemDebug";
		mitemDebug.Size = new System.Drawing.Size(195, 22);
		mitemDebug.Text = "*Debug";
		mitemDebug.Visible = false;
		mitemDebug.Click += OnDebugClick;
		// 
		// mitemCommand
		// 
		array = new ToolStripItem[7] { mitemVolume, mitemEditPlayGoChunk, mitemUpdateCapacity, toolStripMenuItem6, mitemSortExtent, toolStripMenuItem5, mitemGenImg };
		mitemCommand.DropDownItems.AddRange(array);
		mitemCommand.Name = "mitemCommand";
		mitemCommand.Size = new System.Drawing.Size(98, 22);
		mitemCommand.Text = "Command(&C)";
		// 
		// mitemVolume
		// 
		mitemVolume.Image = (System.Drawing.Image)componentResourceManager.GetObject("mitemVolume.Image");
		mitemVolume.Name = "mitemVolume";
		mitemVolume.Size = new System.Drawing.Size(353, 22);
		mitemVolume.Text = "Project Setting(&P)...";
		mitemVolume.Click += OnProjectSettingClick;
		// 
		// mitemEditPlayGoChunk
		// 
		mitemEditPlayGoChunk.Name = "mitemEditPlayGoChunk";
		mitemEditPlayGoChunk.Size = new System.Drawing.Size(353, 22);
		mitemEditPlayGoChunk.Text = "PlayGo System Setting(&L)...";
		mitemEditPlayGoChunk.Click += OnPlayGoSettingClick;
		// 
		// mitemUpdateCapacity
		// 
		mitemUpdateCapacity.Name = "mitemUpdateCapacity";
		mitemUpdateCapacity.Size = new System.Drawing.Size(353, 22);
		mitemUpdateCapacity.Text = "Update/Display the Estimated Image Size(&U)...";
		mitemUpdateCapacity.Click += OnUpdateCapacityClick;
		// 
		// toolStripMenuItem6
		// 
		toolStripMenuItem6.Name = "toolStripMenuItem6";
		toolStripMenuItem6.Size = new System.Drawing.Size(350, 6);
		// 
		// mitemSortExtent
		// 
		mitemSortExtent.Name = "mitemSortExtent";
		mitemSortExtent.Size = new System.Drawing.Size(353, 22);
		mitemSortExtent.Text = "Sort Files according to the Chunk Order(&S)...";
		mitemSortExtent.Click += OnSortClick;
		// 
		// toolStripMenuItem5
		// 
		toolStripMenuItem5.Name = "toolStripMenuItem5";
		toolStripMenuItem5.Size = new System.Drawing.Size(350, 6);
		// 
		// mitemGenImg
		// 
		mitemGenImg.Image = (System.Drawing.Image)componentResourceManager.GetObject("mitemGenImg.Image");
		mitemGenImg.Name = "mitemGenImg";
		mitemGenImg.Size = new System.Drawing.Size(353, 22);
		mitemGenImg.Text = "Build Image(&B)...";
		mitemGenImg.Click += OnBuildImageClick;
		// 
		// mainView
		// 
		mainView.Dock = System.Windows.Forms.DockStyle.Fill;
		mainView.Location = new System.Drawing.Point(0, 26);
		mainView.Name = "mainView";
		mainView.Size = new System.Drawing.Size(725, 459);
		mainView.TabIndex = 0;
		// 
		// GenNestedProjDialog
		// 
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		ClientSize = new System.Drawing.Size(725, 485);
		Controls.Add(mainView);
		Controls.Add(menuStrip1);
		MainMenuStrip = menuStrip1;
		Name = "GenNestedProjDialog";
		StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		Text = "GenNestedProjDialog";
		menuStrip1.ResumeLayout(false);
		menuStrip1.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}

	private void OnCloseClick(object sender, EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Bound to Ctrl+S; the success result of SaveProject is not used here.
	/// </summary>
	private void OnSaveClick(object sender, EventArgs e)
	{
		SaveProject(saveAs: false, legacyFormat: false);
	}

	private void OnDeleteClick(object sender, EventArgs e)
	{
		mainView.DeleteSelectedItems();
	}

	private void OnRenameClick(object sender, EventArgs e)
	{
		mainView.BeginRenameSelected();
	}

	private void OnSelectAllClick(object sender, EventArgs e)
	{
		mainView.SelectAll();
	}

	/// <summary>
	/// Passes a null caption to the view. Initialize removes this item from the menu whenever a
	/// handle is given.
	/// </summary>
	private void OnDebugClick(object sender, EventArgs e)
	{
		ClearFileName();
	}

	private void OnProjectSettingClick(object sender, EventArgs e)
	{
		mainView.ShowProjectSettings();
	}

	private void OnBuildImageClick(object sender, EventArgs e)
	{
		mainView.BuildImage();
	}

	private void OnPlayGoSettingClick(object sender, EventArgs e)
	{
		mainView.ShowPlayGoSettings();
	}

	private void OnSortClick(object sender, EventArgs e)
	{
		mainView.SortByChunkOrder();
	}

	private void OnUpdateCapacityClick(object sender, EventArgs e)
	{
		mainView.UpdateCapacity();
	}

	private void OnHelpClick(object sender, EventArgs e)
	{
		mainView.ShowHelp();
	}

	/// <summary>
	/// The finally block makes sure the base form is disposed even if disposing the container
	/// throws.
	/// </summary>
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
		else
		{
			base.Dispose(false);
		}
	}
}
