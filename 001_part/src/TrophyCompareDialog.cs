/*
 * Windows Forms dialog that gathers an ordered list of trophy pack files and an output destination
 * before a comparison runs. Rows come from the Add button or from files dropped from outside, and
 * each row gets a status from IsValidTrophyFile. Rows are reordered by the Up/Down buttons, the
 * context menu, or by dragging rows within the list. After each change, the handlers call the
 * Update methods again so that the Compare button and the move controls match the list and the
 * chosen output mode.
 */
using System.ComponentModel;
using System.Windows.Forms;

public partial class TrophyCompareDialog : System.Windows.Forms.Form
{
	private System.Windows.Forms.Label labelFileList;

	private System.Windows.Forms.Label labelOutputPath;

	private System.Windows.Forms.Label labelTempPath;

	private System.Windows.Forms.ListView lviewList;

	private System.Windows.Forms.Button buttonUp;

	private System.Windows.Forms.Button buttonDown;

	private System.Windows.Forms.Button buttonCompare;

	private System.Windows.Forms.Button buttonCancel;

	private System.Windows.Forms.Button buttonSelectFile;

	private System.Windows.Forms.Button buttonAdd;

	private System.Windows.Forms.Button buttonDelete;

	private System.Windows.Forms.Button buttonClearDir;

	private System.Windows.Forms.RadioButton radioSaveFile;

	private System.Windows.Forms.RadioButton radioSaveTemp;

	private System.Windows.Forms.TextBox tboxOutPath;

	private System.Windows.Forms.ColumnHeader columnFilePath;

	private System.Windows.Forms.ColumnHeader columnStatus;

	private System.Windows.Forms.ContextMenuStrip cmenuList;

	private System.Windows.Forms.ToolStripMenuItem mitemUp;

	private System.Windows.Forms.ToolStripMenuItem mitemDown;

	private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

	private System.Windows.Forms.ToolStripMenuItem mitemDelete;

	private System.Windows.Forms.Panel panelTempPath;

	private System.ComponentModel.IContainer components;

	protected string GetOutputPath()
	{
		// If the file radio is not checked, the temporary-directory label text is returned, even
		// when neither radio is checked.
		return radioSaveFile.Checked ? tboxOutPath.Text : labelTempPath.Text;
	}

	protected void UpdateMoveButtons()
	{
		bool hasSelection = 0 < lviewList.SelectedItems.Count;
		int count = lviewList.Items.Count;
		// The short-circuit protects the indexing: hasSelection implies at least one row, so
		// Items[0] and Items[count-1] exist. For example, with 3 rows and the last one selected,
		// Up is enabled and Down is disabled.
		buttonUp.Enabled = hasSelection && !lviewList.Items[0].Selected;
		buttonDown.Enabled = hasSelection && !lviewList.Items[count - 1].Selected;
		buttonAdd.Enabled = true;
		buttonDelete.Enabled = hasSelection;
	}

	protected void UpdateCompareState()
	{
		bool isChecked = radioSaveFile.Checked;
		int count = lviewList.Items.Count;
		// Compare needs at least one row, and in save-to-file mode it also needs a non-empty path.
		// For example, 2 rows with file mode on and an empty text box leave Compare disabled.
		if ((0 < count && !isChecked) || (0 < count && isChecked && 0 < tboxOutPath.Text.Length))
		{
			buttonCompare.Enabled = true;
		}
		else
		{
			buttonCompare.Enabled = false;
		}
	}

	protected void UpdateOutputControls()
	{
		bool isChecked = radioSaveFile.Checked;
		tboxOutPath.Enabled = isChecked;
		buttonSelectFile.Enabled = isChecked;
	}

	protected void AddFileEntry(string path, bool select)
	{
		if (path == null)
		{
			return;
		}
		ListViewItem listViewItem = new ListViewItem();
		listViewItem.Text = path;
		// The status text fills the second column, "Status".
		listViewItem.SubItems.Add((!this.IsValidTrophyFile(path)) ? "Invalid trp file" : "Valid trp file");
		lviewList.Items.Add(listViewItem);
		// Clearing the earlier selection first leaves the new row as the only selected one.
		if (select)
		{
			foreach (ListViewItem selectedItem in lviewList.SelectedItems)
			{
				selectedItem.Selected = false;
			}
			listViewItem.Selected = true;
		}
	}

	protected void RemoveSelectedFiles()
	{
		// BeginUpdate/EndUpdate stop the list from redrawing after each single removal.
		lviewList.BeginUpdate();
		foreach (ListViewItem selectedItem in lviewList.SelectedItems)
		{
			lviewList.Items.Remove(selectedItem);
		}
		lviewList.EndUpdate();
	}

	protected void MoveSelectedFiles(bool up)
	{
		if (up)
		{
			// Rows move one step up in selection order. This path has no index-0 check, so it
			// depends on Up being disabled while the first row is selected.
			foreach (ListViewItem selectedItem in lviewList.SelectedItems)
			{
				if (selectedItem == null)
				{
					return;
				}
				int newIndex = selectedItem.Index - 1;
				lviewList.Items.Remove(selectedItem);
				lviewList.Items.Insert(newIndex, selectedItem);
			}
		}
		else
		{
			// This walks the selection from the last row back so that lower rows move first. For
			// example, with rows 1 and 2 of 4 selected, row 2 goes to 3, then row 1 goes to 2.
			for (int i = lviewList.SelectedItems.Count - 1; i >= 0; i--)
			{
				ListViewItem listViewItem = lviewList.SelectedItems[i];
				// Stops as soon as a selected row is already at the bottom.
				if (listViewItem == null || listViewItem.Index >= lviewList.Items.Count - 1)
				{
					return;
				}
				int newIndex = listViewItem.Index + 1;
				lviewList.Items.Remove(listViewItem);
				lviewList.Items.Insert(newIndex, listViewItem);
			}
		}
		// Clearing focus removes the focus rectangle left behind by the moved rows.
		ListViewItem focusedItem = lviewList.FocusedItem;
		if (focusedItem != null)
		{
			focusedItem.Focused = false;
		}
	}

	private void DisposeComponents()
	{
		if (components != null)
		{
			System.IDisposable disposable = components;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}

	private void InitializeComponent()
	{
		System.Windows.Forms.ColumnHeader[] items = null;
		System.Windows.Forms.ToolStripItem[] items2 = null;
		components = new System.ComponentModel.Container();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.buttonCompare = new System.Windows.Forms.Button();
		this.labelFileList = new System.Windows.Forms.Label();
		this.lviewList = new System.Windows.Forms.ListView();
		this.columnFilePath = new System.Windows.Forms.ColumnHeader();
		this.columnStatus = new System.Windows.Forms.ColumnHeader();
		this.cmenuList = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mitemUp = new System.Windows.Forms.ToolStripMenuItem();
		this.mitemDown = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this.mitemDelete = new System.Windows.Forms.ToolStripMenuItem();
		this.buttonUp = new System.Windows.Forms.Button();
		this.buttonDown = new System.Windows.Forms.Button();
		this.labelOutputPath = new System.Windows.Forms.Label();
		this.radioSaveFile = new System.Windows.Forms.RadioButton();
		this.radioSaveTemp = new System.Windows.Forms.RadioButton();
		this.tboxOutPath = new System.Windows.Forms.TextBox();
		this.buttonSelectFile = new System.Windows.Forms.Button();
		this.buttonAdd = new System.Windows.Forms.Button();
		this.buttonDelete = new System.Windows.Forms.Button();
		this.labelTempPath = new System.Windows.Forms.Label();
		this.panelTempPath = new System.Windows.Forms.Panel();
		this.buttonClearDir = new System.Windows.Forms.Button();
		this.cmenuList.SuspendLayout();
		this.panelTempPath.SuspendLayout();
		this.SuspendLayout();
		this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.buttonCancel.Location = new System.Drawing.Point(574, 326);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new System.Drawing.Size(98, 24);
		this.buttonCancel.TabIndex = 1;
		this.buttonCancel.Text = "Cancel";
		this.buttonCancel.UseVisualStyleBackColor = true;
		this.buttonCompare.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.buttonCompare.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.buttonCompare.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.buttonCompare.Location = new System.Drawing.Point(470, 326);
		this.buttonCompare.Name = "buttonCompare";
		this.buttonCompare.Size = new System.Drawing.Size(98, 24);
		this.buttonCompare.TabIndex = 0;
		this.buttonCompare.Text = "Compare";
		this.buttonCompare.UseVisualStyleBackColor = true;
		this.labelFileList.AutoSize = true;
		this.labelFileList.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.labelFileList.Location = new System.Drawing.Point(12, 9);
		this.labelFileList.Name = "label1";
		this.labelFileList.Size = new System.Drawing.Size(130, 16);
		this.labelFileList.TabIndex = 2;
		this.labelFileList.Text = "Trophy Pack File List:";
		this.lviewList.AllowDrop = true;
		this.lviewList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		items = new System.Windows.Forms.ColumnHeader[2] { this.columnFilePath, this.columnStatus };
		this.lviewList.Columns.AddRange(items);
		this.lviewList.ContextMenuStrip = this.cmenuList;
		this.lviewList.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.lviewList.FullRowSelect = true;
		this.lviewList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lviewList.HideSelection = false;
		this.lviewList.Location = new System.Drawing.Point(14, 31);
		this.lviewList.MinimumSize = new System.Drawing.Size(603, 148);
		this.lviewList.Name = "lviewList";
		this.lviewList.Size = new System.Drawing.Size(658, 148);
		this.lviewList.TabIndex = 3;
		this.lviewList.UseCompatibleStateImageBehavior = false;
		this.lviewList.View = System.Windows.Forms.View.Details;
		this.lviewList.SelectedIndexChanged += this.OnListSelectedIndexChanged;
		this.lviewList.DragDrop += this.OnListDragDrop;
		this.lviewList.ItemDrag += this.OnListItemDrag;
		this.lviewList.DragOver += this.OnListDragOver;
		this.columnFilePath.Text = "Trophy Pack File Path";
		this.columnFilePath.Width = 480;
		this.columnStatus.Text = "Status";
		this.columnStatus.Width = 146;
		items2 = new System.Windows.Forms.ToolStripItem[4] { this.mitemUp, this.mitemDown, this.toolStripSeparator1, this.mitemDelete };
		this.cmenuList.Items.AddRange(items2);
		this.cmenuList.Name = "cmenuList";
		this.cmenuList.ShowImageMargin = false;
		this.cmenuList.Size = new System.Drawing.Size(90, 76);
		this.cmenuList.Opening += this.OnContextMenuOpening;
		this.mitemUp.Name = "mitemUp";
		this.mitemUp.Size = new System.Drawing.Size(89, 22);
		this.mitemUp.Text = "Up";
		this.mitemUp.Click += this.OnMenuItemClick;
		this.mitemDown.Name = "mitemDown";
		this.mitemDown.Size = new System.Drawing.Size(89, 22);
		this.mitemDown.Text = "Down";
		this.mitemDown.Click += this.OnMenuItemClick;
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new System.Drawing.Size(86, 6);
		this.mitemDelete.Name = "mitemDelete";
		this.mitemDelete.Size = new System.Drawing.Size(89, 22);
		this.mitemDelete.Text = "Delete";
		this.mitemDelete.Click += this.OnMenuItemClick;
		this.buttonUp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.buttonUp.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.buttonUp.Location = new System.Drawing.Point(390, 185);
		this.buttonUp.Name = "buttonUp";
		this.buttonUp.Size = new System.Drawing.Size(49, 24);
		this.buttonUp.TabIndex = 4;
		this.buttonUp.Text = "Up";
		this.buttonUp.UseVisualStyleBackColor = true;
		this.buttonUp.Click += this.OnButtonClick;
		this.buttonDown.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.buttonDown.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.buttonDown.Location = new System.Drawing.Point(445, 185);
		this.buttonDown.Name = "buttonDown";
		this.buttonDown.Size = new System.Drawing.Size(49, 24);
		this.buttonDown.TabIndex = 5;
		this.buttonDown.Text = "Down";
		this.buttonDown.UseVisualStyleBackColor = true;
		this.buttonDown.Click += this.OnButtonClick;
		this.labelOutputPath.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.labelOutputPath.AutoSize = true;
		this.labelOutputPath.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.labelOutputPath.Location = new System.Drawing.Point(12, 210);
		this.labelOutputPath.Name = "label2";
		this.labelOutputPath.Size = new System.Drawing.Size(80, 16);
		this.labelOutputPath.TabIndex = 8;
		this.labelOutputPath.Text = "Output path:";
		this.radioSaveFile.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.radioSaveFile.AutoSize = true;
		this.radioSaveFile.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.radioSaveFile.Location = new System.Drawing.Point(30, 265);
		this.radioSaveFile.Name = "radioSaveFile";
		this.radioSaveFile.Size = new System.Drawing.Size(188, 20);
		this.radioSaveFile.TabIndex = 11;
		this.radioSaveFile.Text = "Save result as following file:";
		this.radioSaveFile.UseVisualStyleBackColor = true;
		this.radioSaveFile.CheckedChanged += this.OnOutputOptionChanged;
		this.radioSaveTemp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.radioSaveTemp.AutoSize = true;
		this.radioSaveTemp.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.radioSaveTemp.Location = new System.Drawing.Point(30, 225);
		this.radioSaveTemp.Name = "radioSaveTemp";
		this.radioSaveTemp.Size = new System.Drawing.Size(231, 20);
		this.radioSaveTemp.TabIndex = 9;
		this.radioSaveTemp.Text = "Save result at Temporary directory:";
		this.radioSaveTemp.UseVisualStyleBackColor = true;
		this.radioSaveTemp.CheckedChanged += this.OnOutputOptionChanged;
		this.tboxOutPath.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.tboxOutPath.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.tboxOutPath.Location = new System.Drawing.Point(48, 288);
		this.tboxOutPath.Name = "tboxOutPath";
		this.tboxOutPath.Size = new System.Drawing.Size(483, 23);
		this.tboxOutPath.TabIndex = 12;
		this.tboxOutPath.TextChanged += this.OnOutputPathTextChanged;
		this.buttonSelectFile.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.buttonSelectFile.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.buttonSelectFile.Location = new System.Drawing.Point(537, 287);
		this.buttonSelectFile.Name = "buttonSelectFile";
		this.buttonSelectFile.Size = new System.Drawing.Size(135, 24);
		this.buttonSelectFile.TabIndex = 13;
		this.buttonSelectFile.Text = "Select HTML File...";
		this.buttonSelectFile.UseVisualStyleBackColor = true;
		this.buttonSelectFile.Click += this.OnButtonClick;
		this.buttonAdd.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.buttonAdd.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.buttonAdd.Location = new System.Drawing.Point(500, 185);
		this.buttonAdd.Name = "buttonAdd";
		this.buttonAdd.Size = new System.Drawing.Size(83, 24);
		this.buttonAdd.TabIndex = 6;
		this.buttonAdd.Text = "Add File...";
		this.buttonAdd.UseVisualStyleBackColor = true;
		this.buttonAdd.Click += this.OnButtonClick;
		this.buttonDelete.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.buttonDelete.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.buttonDelete.Location = new System.Drawing.Point(589, 185);
		this.buttonDelete.Name = "buttonDelete";
		this.buttonDelete.Size = new System.Drawing.Size(83, 24);
		this.buttonDelete.TabIndex = 7;
		this.buttonDelete.Text = "Delete File";
		this.buttonDelete.UseVisualStyleBackColor = true;
		this.buttonDelete.Click += this.OnButtonClick;
		this.labelTempPath.AutoSize = true;
		this.labelTempPath.Dock = System.Windows.Forms.DockStyle.Fill;
		this.labelTempPath.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.labelTempPath.Location = new System.Drawing.Point(0, 0);
		this.labelTempPath.Name = "labelTempPath";
		this.labelTempPath.Size = new System.Drawing.Size(32, 16);
		this.labelTempPath.TabIndex = 0;
		this.labelTempPath.Text = "XXX";
		this.panelTempPath.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.panelTempPath.Controls.Add(this.labelTempPath);
		this.panelTempPath.Location = new System.Drawing.Point(49, 246);
		this.panelTempPath.Name = "panel1";
		this.panelTempPath.Size = new System.Drawing.Size(623, 18);
		this.panelTempPath.TabIndex = 14;
		this.buttonClearDir.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.buttonClearDir.Font = new System.Drawing.Font("Tahoma", 9.75f);
		this.buttonClearDir.Location = new System.Drawing.Point(15, 326);
		this.buttonClearDir.Name = "buttonClearDir";
		this.buttonClearDir.Size = new System.Drawing.Size(175, 24);
		this.buttonClearDir.TabIndex = 14;
		this.buttonClearDir.Text = "Erase Temporary Files...";
		this.buttonClearDir.UseVisualStyleBackColor = true;
		this.buttonClearDir.Click += this.OnButtonClick;
		this.AcceptButton = this.buttonCompare;
		this.AllowDrop = true;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		CancelButton = this.buttonCancel;
		ClientSize = new System.Drawing.Size(684, 362);
		Controls.Add(this.panelTempPath);
		Controls.Add(this.radioSaveTemp);
		Controls.Add(this.tboxOutPath);
		Controls.Add(this.buttonDelete);
		Controls.Add(this.buttonClearDir);
		Controls.Add(this.buttonSelectFile);
		Controls.Add(this.labelOutputPath);
		Controls.Add(this.labelFileList);
		Controls.Add(this.radioSaveFile);
		Controls.Add(this.buttonAdd);
		Controls.Add(this.lviewList);
		Controls.Add(this.buttonDown);
		Controls.Add(this.buttonCancel);
		Controls.Add(this.buttonUp);
		Controls.Add(this.buttonCompare);
		MaximizeBox = false;
		MinimizeBox = false;
		MinimumSize = new System.Drawing.Size(700, 400);
		base.Name = "TrophyCompareDialog";
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		base.Text = "Trophy Compare Dialog";
		base.FormClosing += this.OnCompareClosing;
		this.cmenuList.ResumeLayout(false);
		this.panelTempPath.ResumeLayout(false);
		this.panelTempPath.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// Dispatches on which button raised the event. Add and Delete call UpdateCompareState
	/// afterwards because they change the row count.
	/// </summary>
	private void OnButtonClick(object sender, System.EventArgs e)
	{
		Button button = null;
		System.Windows.Forms.OpenFileDialog openDialog = null;
		button = (Button)sender;
		if (button == buttonUp)
		{
			this.MoveSelectedFiles(true);
			return;
		}
		if (button == buttonDown)
		{
			this.MoveSelectedFiles(false);
			return;
		}
		if (button == buttonAdd)
		{
			openDialog = new System.Windows.Forms.OpenFileDialog();
			openDialog.Filter = "Trophy Pack Files (*.trp)|*.trp|all files (*.*)|*.*";
			if (DialogResult.OK != openDialog.ShowDialog())
			{
				return;
			}
			this.AddFileEntry(openDialog.FileName, true);
			this.UpdateCompareState();
			return;
		}
		if (button == buttonDelete)
		{
			this.RemoveSelectedFiles();
			this.UpdateCompareState();
			return;
		}
		if (button == buttonClearDir)
		{
			this.EraseTemporaryFiles();
			return;
		}
		if (button == buttonSelectFile)
		{
			// Setting the text fires TextChanged, which refreshes Compare through
			// OnOutputPathTextChanged.
			tboxOutPath.Text = this.SelectOutputFile();
		}
	}

	private void OnMenuItemClick(object sender, System.EventArgs e)
	{
		System.Windows.Forms.ToolStripMenuItem item = null;
		item = (System.Windows.Forms.ToolStripMenuItem)sender;
		if (item == null)
		{
			return;
		}
		if (item == mitemUp)
		{
			this.MoveSelectedFiles(true);
		}
		else if (item == mitemDown)
		{
			this.MoveSelectedFiles(false);
		}
		else if (item == mitemDelete)
		{
			this.RemoveSelectedFiles();
			this.UpdateCompareState();
		}
	}

	private void OnOutputOptionChanged(object sender, System.EventArgs e)
	{
		this.UpdateOutputControls();
		this.UpdateCompareState();
	}

	private void OnOutputPathTextChanged(object sender, System.EventArgs e)
	{
		this.UpdateCompareState();
	}

	private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Applies the same rules as UpdateMoveButtons, checked each time the menu opens so it
		// matches the current selection.
		bool hasSelection = 0 < lviewList.SelectedItems.Count;
		int count = lviewList.Items.Count;
		mitemUp.Enabled = hasSelection && !lviewList.Items[0].Selected;
		mitemDown.Enabled = hasSelection && !lviewList.Items[count - 1].Selected;
		mitemDelete.Enabled = hasSelection;
	}

	private void OnListSelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.UpdateMoveButtons();
	}

	private void OnListDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
	{
		ListViewItem targetItem = null;
		string[] files = null;
		// Files dropped from outside are added. A row is selected only when exactly one file was
		// dropped.
		if (e.Data.GetDataPresent(DataFormats.FileDrop))
		{
			files = (string[])e.Data.GetData(DataFormats.FileDrop);
			int length = files.Length;
			for (int i = 0; i < length; i++)
			{
				this.AddFileEntry(files[i], length == 1);
			}
			this.UpdateCompareState();
		}
		else if (e.Data.GetDataPresent(typeof(ListView.SelectedIndexCollection)))
		{
			// Rows are moved only when the drag started inside this list, which has focus at that
			// point.
			if (!lviewList.Focused)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
			System.Drawing.Point point = lviewList.PointToClient(pt);
			targetItem = lviewList.GetItemAt(point.X, point.Y);
			if (targetItem == null)
			{
				return;
			}
			int targetIndex = targetItem.Index;
			foreach (ListViewItem selectedItem in lviewList.SelectedItems)
			{
				if (selectedItem == null)
				{
					continue;
				}
				int index = selectedItem.Index;
				lviewList.Items.Remove(selectedItem);
				// Rows taken from below the target go in at the target and push it down, so
				// targetIndex advances to keep later rows in order. For example, with A,B,C,D,
				// dropping D onto B gives A,D,B,C. Rows from above go in at targetIndex-1:
				// dropping A onto C gives B,A,C,D.
				if (index > targetIndex)
				{
					lviewList.Items.Insert(targetIndex, selectedItem);
					targetIndex++;
				}
				else
				{
					lviewList.Items.Insert(targetIndex - 1, selectedItem);
				}
			}
		}
	}

	private void OnListDragOver(object sender, System.Windows.Forms.DragEventArgs e)
	{
		ListViewItem listViewItem = null;
		// When rows are dragged inside the list, dropping on empty space or on a selected row is
		// refused. Focusing the target row marks where the drop will land. Any other data gets the
		// Move effect.
		if (e.Data.GetDataPresent(typeof(ListView.SelectedIndexCollection)))
		{
			System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
			System.Drawing.Point point = lviewList.PointToClient(pt);
			listViewItem = lviewList.GetItemAt(point.X, point.Y);
			if (listViewItem == null || listViewItem.Selected)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			e.Effect = DragDropEffects.Move;
			listViewItem.Focused = true;
		}
		else
		{
			e.Effect = DragDropEffects.Move;
		}
	}

	private void OnListItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
	{
		if (lviewList.SelectedItems.Count > 0)
		{
			// The payload is SelectedIndices, which is the type that OnListDragOver and
			// OnListDragDrop check for.
			lviewList.DoDragDrop(lviewList.SelectedIndices, DragDropEffects.Move);
		}
	}

	private void OnSaveFileDialogFileOk(object sender, System.ComponentModel.CancelEventArgs e)
	{
		System.Windows.Forms.SaveFileDialog saveDialog = null;
		saveDialog = (System.Windows.Forms.SaveFileDialog)sender;
		// Cancelling FileOk keeps the save dialog open when IsValidOutputPath rejects the chosen
		// name.
		if (!this.IsValidOutputPath(saveDialog.FileName))
		{
			e.Cancel = true;
		}
	}

	private void OnHelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Cancelling stops the default help behaviour, and the application help is shown instead.
		e.Cancel = true;
		AppUtilities.ShowHelp(15505);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			// The try/finally makes sure base.Dispose runs even if disposing the components
			// throws.
			try
			{
				this.DisposeComponents();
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
