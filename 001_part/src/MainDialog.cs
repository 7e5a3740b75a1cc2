/*
 * A Windows Forms dialog that keeps a three-column list (Content ID, Type, Path) of image files
 * and disc drives, with an info box under it and a column of action buttons beside it. Rows come
 * from the file browser, from files dragged onto the form, or from the drive context menu; the
 * first two pass each path to AddItem. The list's selection drives deletion and single-path
 * lookups, and the button handlers pass their work to OnVerifyBtn, OnExtractBtn and OnCopyBtn.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

public partial class MainDialog : Form
{
  private System.Windows.Forms.Label label1;
  private System.Windows.Forms.ListView lviewList;
  private System.Windows.Forms.ColumnHeader columnContentId;
  private System.Windows.Forms.ColumnHeader columnType;
  private System.Windows.Forms.ColumnHeader columnPath;
  private System.Windows.Forms.Button buttonAddItem;
  private System.Windows.Forms.Button buttonDelItem;
  private System.Windows.Forms.GroupBox gboxInfo;
  private System.Windows.Forms.TextBox tboxInfo;
  private System.Windows.Forms.Button buttonAbout;
  private System.Windows.Forms.Button buttonVerify;
  private System.Windows.Forms.Button buttonExtract;
  private System.Windows.Forms.Button buttonCancel;
  private System.Windows.Forms.Button buttonCompare;
  private System.Windows.Forms.Panel panelButtons;
  private System.Windows.Forms.Button buttonAddDrive;
  private System.Windows.Forms.ContextMenuStrip cmenuList;
  private System.Windows.Forms.ToolStripMenuItem mitemDelete;
  private System.Windows.Forms.Panel panel1;
  private System.Windows.Forms.Panel panel2;
  private System.Windows.Forms.Splitter splitter1;
  private System.Windows.Forms.Button buttonDebug;
  private System.Windows.Forms.Button buttonCopyImg;
  private System.Windows.Forms.ContextMenuStrip cmenuDrive;
  private System.ComponentModel.IContainer components;
  
  // [X] Helper funcs
  protected void BrowseImage()
  {
    OpenFileDialog dlog = null;
    
    dlog = new OpenFileDialog();
    dlog.Filter = "Image Files (*.pkg,*.img,*.iso,*.ciso)|*.pkg;*.img;*.iso;*.ciso|all files (*.*)|*.*";
    
    if( DialogResult.OK != dlog.ShowDialog() )
      return;
    
    // A single browsed file is passed with true, the same flag OnDropData uses when exactly one
    // file is dropped.
    AddItem(dlog.FileName, true);
  }
  
  protected void RemoveSelectedItems()
  {
    IEnumerator li = null;
    
    // BeginUpdate and EndUpdate hold back redraws until every selected row is removed.
    lviewList.BeginUpdate();
    li = lviewList.SelectedItems.GetEnumerator();
    while( li.MoveNext() )
      lviewList.Items.Remove( (ListViewItem)li.Current );
    lviewList.EndUpdate();
  }
  
  protected string GetSelectedPath()
  {
    // Returns null unless exactly one row is selected, so zero or several selections both yield
    // null.
    if(1 != lviewList.SelectedItems.Count)
      return null;
    
    // Index 2 is the Path column, because InitializeComponent adds the columns in the order
    // Content ID, Type, Path.
    return lviewList.SelectedItems[0].SubItems[2].Text;
  }
  
  protected bool IsDiscDrive(ListViewItem li)
  {
    int idx;
    if(li != null)
    {
      // IndexOf returns -1 when the Type column is absent, and the 0 >= idx test turns that into
      // false instead of a bad subitem index.
      idx = lviewList.Columns.IndexOf(columnType);
      if(0 >= idx)
        return false;
      // Case-sensitive exact match against the "Disc Drive" text that OnDiscMenuClick writes into
      // drive rows.
      if(0 == string.Compare(li.SubItems[idx].Text, "Disc Drive"))
        return true;
    }
    return false;
  }
  
  // [-] Main
  
  /* Clean up any resources being used */
  private void DisposeComponents()
  {
    // The container owns both context menus, which were created with it.
    if (components != null)
    {
      ((IDisposable) (components)).Dispose();
    }
  }//End of DisposeComponents()
  
  /* Component/Form designer support code  DO NOT ALTER GENERATED CODE BELOW !! */
  private void InitializeComponent()
  {
    components = (new System.ComponentModel.Container());
    label1 = (new System.Windows.Forms.Label());
    lviewList = (new System.Windows.Forms.ListView());
    columnContentId = new System.Windows.Forms.ColumnHeader();
    columnType = new System.Windows.Forms.ColumnHeader();
    columnPath = new System.Windows.Forms.ColumnHeader();
    cmenuList = new System.Windows.Forms.ContextMenuStrip(components);
    mitemDelete = new System.Windows.Forms.ToolStripMenuItem();
    buttonAddItem = (new System.Windows.Forms.Button());
    buttonDelItem = (new System.Windows.Forms.Button());
    gboxInfo = (new System.Windows.Forms.GroupBox());
    tboxInfo = (new System.Windows.Forms.TextBox());
    buttonAbout = (new System.Windows.Forms.Button());
    buttonVerify = (new System.Windows.Forms.Button());
    buttonExtract = (new System.Windows.Forms.Button());
    buttonCancel = (new System.Windows.Forms.Button());
    panelButtons = (new System.Windows.Forms.Panel());
    buttonCopyImg = (new System.Windows.Forms.Button());
    buttonAddDrive = (new System.Windows.Forms.Button());
    buttonDebug = (new System.Windows.Forms.Button());
    buttonCompare = (new System.Windows.Forms.Button());
    panel1 = (new System.Windows.Forms.Panel());
    panel2 = (new System.Windows.Forms.Panel());
    splitter1 = (new System.Windows.Forms.Splitter());
    cmenuDrive = new System.Windows.Forms.ContextMenuStrip(components);
    
    cmenuList.SuspendLayout();
    gboxInfo.SuspendLayout();
    panelButtons.SuspendLayout();
    panel1.SuspendLayout();
    panel2.SuspendLayout();
    SuspendLayout();
    
    label1.AutoSize = true;
    label1.Location = (new System.Drawing.Point(12, 9));
    label1.Name = "label1";
    label1.Size = (new System.Drawing.Size(60, 12));
    label1.TabIndex = 0;
    label1.Text = "Image List:";
    
    lviewList.Columns.AddRange( (new System.Windows.Forms.ColumnHeader[ 3 ] {columnContentId, columnType, columnPath}) );
    lviewList.ContextMenuStrip = cmenuList;
    lviewList.Dock = System.Windows.Forms.DockStyle.Top;
    lviewList.FullRowSelect = true;
    lviewList.GridLines = true;
    lviewList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
    lviewList.HideSelection = false;
    lviewList.Location = (new System.Drawing.Point(0, 0));
    lviewList.MinimumSize = (new System.Drawing.Size(4, 60));
    lviewList.Name = "lviewList";
    lviewList.Size = (new System.Drawing.Size(616, 103));
    lviewList.TabIndex = 0;
    lviewList.UseCompatibleStateImageBehavior = false;
    lviewList.View = System.Windows.Forms.View.Details;
    lviewList.SelectedIndexChanged += (new System.EventHandler(this.OnListSelChanged));
    
    columnContentId.Text = "Content ID";
    columnContentId.Width = 280;
    columnType.Text = "Type";
    columnPath.Text = "Path";
    columnPath.Width = 250;
    
    cmenuList.Items.AddRange( (new System.Windows.Forms.ToolStripItem[ 1 ] {mitemDelete}) );
    cmenuList.Name = "cmenuList";
    cmenuList.ShowImageMargin = false;
    cmenuList.Size = (new System.Drawing.Size(90, 26));
    cmenuList.Opening += (new System.ComponentModel.CancelEventHandler(this.OnCMenuListOpening));
    mitemDelete.Name = "mitemDelete";
    mitemDelete.Size = (new System.Drawing.Size(89, 22));
    mitemDelete.Text = "Delete";
    mitemDelete.Click += (new System.EventHandler(this.OnMenuDeleteClick));
    
    buttonAddItem.Location = (new System.Drawing.Point(0, 0));
    buttonAddItem.Name = "buttonAddItem";
    buttonAddItem.Size = (new System.Drawing.Size(134, 23));
    buttonAddItem.TabIndex = 0;
    buttonAddItem.Text = "Add Image ...";
    buttonAddItem.UseVisualStyleBackColor = true;
    buttonAddItem.Click += (new System.EventHandler(this.OnButtonAddClick));
    
    buttonDelItem.Location = (new System.Drawing.Point(0, 64));
    buttonDelItem.Name = "buttonDelItem";
    buttonDelItem.Size = (new System.Drawing.Size(134, 23));
    buttonDelItem.TabIndex = 2;
    buttonDelItem.Text = "Delete Image";
    buttonDelItem.UseVisualStyleBackColor = true;
    buttonDelItem.Click += (new System.EventHandler(this.OnButtonDelClick));
    
    gboxInfo.Controls.Add(tboxInfo);
    gboxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
    gboxInfo.Location = (new System.Drawing.Point(0, 10));
    gboxInfo.Name = "gboxInfo";
    gboxInfo.Padding = (new System.Windows.Forms.Padding(8));
    gboxInfo.Size = (new System.Drawing.Size(616, 314));
    gboxInfo.TabIndex = 0;
    gboxInfo.TabStop = false;
    gboxInfo.Text = "Image Information";
    
    tboxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
    tboxInfo.Location = (new System.Drawing.Point(8, 20));
    tboxInfo.Multiline = true;
    tboxInfo.Name = "tboxInfo";
    tboxInfo.ReadOnly = true;
    tboxInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
    tboxInfo.Size = (new System.Drawing.Size(600, 286));
    tboxInfo.TabIndex = 0;
    
    buttonAbout.Anchor =  (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
    buttonAbout.Location = (new System.Drawing.Point(0, 368));
    buttonAbout.Name = "buttonAbout";
    buttonAbout.Size = (new System.Drawing.Size(134, 23));
    buttonAbout.TabIndex = 8;
    buttonAbout.Text = "About ...";
    buttonAbout.UseVisualStyleBackColor = true;
    buttonAbout.Click += (new System.EventHandler(this.OnButtonAboutClick));
    
    buttonVerify.Location = (new System.Drawing.Point(0, 128));
    buttonVerify.Name = "buttonVerify";
    buttonVerify.Size = (new System.Drawing.Size(134, 23));
    buttonVerify.TabIndex = 3;
    buttonVerify.Text = "Verify Image";
    buttonVerify.UseVisualStyleBackColor = true;
    buttonVerify.Click += (new System.EventHandler(this.OnButtonVerifyClick));
    
    buttonExtract.Location = (new System.Drawing.Point(0, 179));
    buttonExtract.Name = "buttonExtract";
    buttonExtract.Size = (new System.Drawing.Size(134, 23));
    buttonExtract.TabIndex = 4;
    buttonExtract.Text = "Extract files ...";
    buttonExtract.UseVisualStyleBackColor = true;
    buttonExtract.Click += (new System.EventHandler(this.OnButtonExtractClick));
    
    buttonCancel.Anchor =  (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
    buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    buttonCancel.Location = (new System.Drawing.Point(0, 400));
    buttonCancel.Name = "buttonCancel";
    buttonCancel.Size = (new System.Drawing.Size(134, 23));
    buttonCancel.TabIndex = 9;
    buttonCancel.Text = "Close";
    buttonCancel.UseVisualStyleBackColor = true;
    buttonCancel.Click += (new System.EventHandler(this.OnButtonCancelClick));
    
    panelButtons.Anchor =  (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
    panelButtons.Controls.Add(buttonCopyImg);
    panelButtons.Controls.Add(buttonAddDrive);
    panelButtons.Controls.Add(buttonDebug);
    panelButtons.Controls.Add(buttonCompare);
    panelButtons.Controls.Add(buttonAbout);
    panelButtons.Controls.Add(buttonCancel);
    panelButtons.Controls.Add(buttonAddItem);
    panelButtons.Controls.Add(buttonDelItem);
    panelButtons.Controls.Add(buttonExtract);
    panelButtons.Controls.Add(buttonVerify);
    panelButtons.Location = (new System.Drawing.Point(634, 24));
    panelButtons.Name = "panelButtons";
    panelButtons.Size = (new System.Drawing.Size(134, 430));
    panelButtons.TabIndex = 2;
    
    buttonCopyImg.Location = (new System.Drawing.Point(0, 211));
    buttonCopyImg.Name = "buttonCopyImg";
    buttonCopyImg.Size = (new System.Drawing.Size(134, 23));
    buttonCopyImg.TabIndex = 5;
    buttonCopyImg.Text = "Copy Image from Drive";
    buttonCopyImg.UseVisualStyleBackColor = true;
    buttonCopyImg.Click += (new System.EventHandler(this.OnButtonCopyClick));
    
    buttonAddDrive.Location = (new System.Drawing.Point(0, 32));
    buttonAddDrive.Name = "buttonAddDrive";
    buttonAddDrive.Size = (new System.Drawing.Size(134, 23));
    buttonAddDrive.TabIndex = 1;
    buttonAddDrive.Text = "Add Drive ...";
    buttonAddDrive.UseVisualStyleBackColor = true;
    buttonAddDrive.Click += (new System.EventHandler(this.OnButtonAddDriveClick));
    
    buttonDebug.Anchor =  (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
    buttonDebug.Location = (new System.Drawing.Point(0, 336));
    buttonDebug.Name = "buttonDebug";
    buttonDebug.Size = (new System.Drawing.Size(134, 23));
    buttonDebug.TabIndex = 7;
    buttonDebug.Text = "Debug";
    buttonDebug.UseVisualStyleBackColor = true;
    buttonDebug.Click += (new System.EventHandler(this.OnButtonDebugClick));
    
    buttonCompare.Location = (new System.Drawing.Point(0, 242));
    buttonCompare.Name = "buttonCompare";
    buttonCompare.Size = (new System.Drawing.Size(134, 23));
    buttonCompare.TabIndex = 6;
    buttonCompare.Text = "Compare digest...";
    buttonCompare.UseVisualStyleBackColor = true;
    buttonCompare.Click += (new System.EventHandler(this.OnButtonCompareClick));
    
    panel1.Anchor =  (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
    panel1.Controls.Add(panel2);
    panel1.Controls.Add(splitter1);
    panel1.Controls.Add(lviewList);
    panel1.Location = (new System.Drawing.Point(12, 24));
    panel1.Name = "panel1";
    panel1.Size = (new System.Drawing.Size(616, 430));
    panel1.TabIndex = 1;
    
    panel2.Controls.Add(gboxInfo);
    panel2.Dock = System.Windows.Forms.DockStyle.Fill;
    panel2.Location = (new System.Drawing.Point(0, 106));
    panel2.MinimumSize = (new System.Drawing.Size(0, 100));
    panel2.Name = "panel2";
    panel2.Padding = (new System.Windows.Forms.Padding(0, 10, 0, 0));
    panel2.Size = (new System.Drawing.Size(616, 324));
    panel2.TabIndex = 2;
    
    splitter1.Dock = System.Windows.Forms.DockStyle.Top;
    splitter1.Location = (new System.Drawing.Point(0, 103));
    splitter1.Name = "splitter1";
    splitter1.Size = (new System.Drawing.Size(616, 3));
    splitter1.TabIndex = 1;
    splitter1.TabStop = false;
    
    cmenuDrive.Name = "cmenuDrive";
    cmenuDrive.ShowImageMargin = false;
    cmenuDrive.ShowItemToolTips = false;
    cmenuDrive.Size = (new System.Drawing.Size(36, 4));
    cmenuDrive.Opening += (new System.ComponentModel.CancelEventHandler(this.OnCMenuDriveOpening));
    
    AllowDrop = true;
    System.Drawing.SizeF temp_SizeF1;
    temp_SizeF1 = new System.Drawing.SizeF(6F, 12F);
    AutoScaleDimensions = temp_SizeF1;
    AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    CancelButton = buttonCancel;
    System.Drawing.Size temp_Size;
    temp_Size = new System.Drawing.Size(780, 477);
    ClientSize = temp_Size;
    Controls.Add(panel1);
    Controls.Add(panelButtons);
    Controls.Add(label1);
    MaximizeBox = false;
    MinimizeBox = false;
    System.Drawing.Size temp_Size2;
    temp_Size2 = new System.Drawing.Size(788, 504);
    MinimumSize = temp_Size2;
    Name = "ChkMainDialog";
    ShowInTaskbar = false;
    StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    Text = "Image Checker for ORBIS";
    DragDrop += (new System.Windows.Forms.DragEventHandler(this.OnDropData));
    DragEnter += (new System.Windows.Forms.DragEventHandler(this.OnDragEnter));
    DragOver += (new System.Windows.Forms.DragEventHandler(this.OnDragOver));
    
    cmenuList.ResumeLayout(false);
    gboxInfo.ResumeLayout(false);
    gboxInfo.PerformLayout();
    panelButtons.ResumeLayout(false);
    panelButtons.PerformLayout();
    panel1.ResumeLayout(false);
    panel2.ResumeLayout(false);
    ResumeLayout(false);
    PerformLayout();
  }//End of InitializeComponent()
  /* End of the Form Designer code.  It is now safe to make large changes to the file below */
  
  //-------------------------------------------------------------------------
  
  // [X] Event handler
  
  private void OnButtonDebugClick(object sender, EventArgs e)
  {
  }//End of OnButtonDebugClick()
  
  private void OnButtonAboutClick(object sender, EventArgs e)
  {
    // The using block disposes the modal dialog once ShowDialog returns.
    using (VersionDialog dialog = new VersionDialog()) dialog.ShowDialog();
  }//End of OnButtonAboutClick()
  
  private void OnButtonCancelClick(object sender, EventArgs e)
  {
    Close();
  }//End of OnButtonCancelClick()
  
  private void OnButtonAddClick(object sender, EventArgs e)
  {
    BrowseImage();
  }
  
  private void OnButtonDelClick(object sender, EventArgs e)
  {
    RemoveSelectedItems();
  }
  
  private void OnButtonVerifyClick(object sender, EventArgs e)
  {
    OnVerifyBtn();
  }
  
  private void OnButtonExtractClick(object sender, EventArgs e)
  {
    OnExtractBtn();
  }
  
  private void OnButtonCopyClick(object sender, EventArgs e)
  {
    OnCopyBtn();
  }
  
  private void OnButtonCompareClick(object sender, EventArgs e)
  {
  }
  
  private void OnDropData(object sender, DragEventArgs e)
  {
    int i;
    bool isOne;
    string[] files = null;
    
    // Drops that carry no file list are ignored.
    if(!e.Data.GetDataPresent(DataFormats.FileDrop))
      return ;
    
    files = (string[])e.Data.GetData(DataFormats.FileDrop);
    for(i = 0; i < files.Length; i++)
    {
      // isOne is true only for a one-file drop; for example, dropping three files calls AddItem
      // three times with false.
      if(1 == files.Length)
        isOne = true;
      else
        isOne = false;
      AddItem(files[i], isOne);
    }
  }//End of OnDropData
  
  private void OnDragEnter(object sender, DragEventArgs e)
  {
    // Without a non-None effect here the form refuses the drop and DragDrop never fires.
    e.Effect = DragDropEffects.Move;
  }
  
  private void OnDragOver(object sender, DragEventArgs e)
  {
  }
  
  private void OnListSelChanged(object sender, EventArgs e)
  {
    OnListSelChanged();
  }
  
  private void OnMenuDeleteClick(object sender, EventArgs e)
  {
    RemoveSelectedItems();
  }
  
  private void OnCMenuListOpening(object sender, System.ComponentModel.CancelEventArgs e)
  {
    int cnt = lviewList.SelectedItems.Count;
    // Cancelling when nothing is selected keeps the Delete menu from opening with nothing to
    // delete.
    if(0 == cnt)
      e.Cancel = true;
  }
  
  private void OnButtonAddDriveClick(object sender, EventArgs e)
  {
    
    Point p;
    Size bSiz;
    
    bSiz = buttonAddDrive.Size;
    
    // The point is in the button's own coordinates, so the menu opens at the button's centre, e.g.
    // (67, 11) for a 134x23 button.
    p = new Point( bSiz.Width / 2, bSiz.Height / 2 );
    
    cmenuDrive.Show( buttonAddDrive, p );
  }
  
  private void OnCMenuDriveOpening(object sender, CancelEventArgs e)
  {
    // Runs every time the drive menu is about to open.
    OnAddDiscMenu();
  }
  
  private void OnDiscMenuClick(object sender, EventArgs e)
  {
    ListViewItem li;
    string[] si;
    ToolStripMenuItem senderMi = null;
    
    si = null;
    li = null;
    
    senderMi = (ToolStripMenuItem)sender;
    // One empty string per column makes every column index valid in SubItems; the first string is
    // the item's Text.
    si = new string[lviewList.Columns.Count];
    li = new ListViewItem( si );
    li.Text = "--";
    // Column positions come from IndexOf, so the row stays correct if the column order changes.
    li.SubItems[ lviewList.Columns.IndexOf(columnType) ].Text = "Disc Drive";
    li.SubItems[ lviewList.Columns.IndexOf(columnPath) ].Text = senderMi.Text;
    li.Selected = true;
    
    // The old selection is cleared before the new row, already marked Selected, is added.
    lviewList.SelectedItems.Clear();
    lviewList.Items.Add(li);
  }
  
  private void OnHelpButtonClicked(object sender, CancelEventArgs e)
  {
    // Cancel stops the default help-button handling before the help topic is shown.
    e.Cancel = true;
    AppUtilities.ShowHelp(14504);
  }
  
  protected override void Dispose(bool disposing)
  {
    if(disposing)
    {
      // The finally block makes sure base disposal still runs if disposing the components throws.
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
}//End of class MainDialog
