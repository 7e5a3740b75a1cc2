using System;
using System.Windows.Forms;
using dll_prx;

namespace exe_gen {
    partial class Form1 {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        private void disposeComponents() {
            finiForm();
            if (components != null) {
                components.Dispose();
            }
        }
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    disposeComponents();
                } finally {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.panelProj = new System.Windows.Forms.Panel();
            this.mainView = new MainView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mitemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProj = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPkgPs4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPkgPs4AppMultiDisc = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPkgPs4Patch = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPkgPs4Remaster = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPkgPs4RemaDigiXL = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPkgPs4RemaMultiDisc = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPkgPs4AcNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPkgPs4AcEntonly = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPkgPs4AcSfAddon = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPkgPs4AcTheme = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjExFat = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjPfsPlain = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemNewProjBd50 = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjBd50_50 = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjBd50_50_50 = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNewProjBd50CompilationDisc = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemOpenProj = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemSaveProj = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemSaveProjGp4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemSaveProjGp3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemSaveAsProj = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemImportChunkDef = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemExportChunkDef = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSeparatorDebug = new System.Windows.Forms.ToolStripSeparator();
            this.mitemDebug = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemUserConf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemVolume = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemEditPlayGoChunk = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemUpdateCapacity = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemMediaType = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemGenImg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemVerifyImg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemSortExtent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemBurnImg = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemCopyImg = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemContent = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemRelNote = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemUsrGuide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.panelProj.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panelProj);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(862, 437);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(862, 485);
            this.toolStripContainer1.TabIndex = 2;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(862, 22);
            this.statusStrip1.TabIndex = 0;
            // 
            // panelProj
            // 
            this.panelProj.Controls.Add(this.mainView);
            this.panelProj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelProj.Location = new System.Drawing.Point(0, 0);
            this.panelProj.Name = "panelProj";
            this.panelProj.Size = new System.Drawing.Size(862, 437);
            this.panelProj.TabIndex = 2;
            // 
            // mainView
            // 
            this.mainView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainView.Location = new System.Drawing.Point(0, 0);
            this.mainView.Name = "mainView";
            this.mainView.Size = new System.Drawing.Size(862, 437);
            this.mainView.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemFile,
            this.mitemEdit,
            this.mitemCommand,
            this.mitemHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.ShowItemToolTips = true;
            this.menuStrip1.Size = new System.Drawing.Size(862, 26);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mitemFile
            // 
            this.mitemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemNewProj,
            this.mitemOpenProj,
            this.toolStripSeparator6,
            this.mitemSaveProj,
            this.mitemSaveAsProj,
            this.toolStripSeparator13,
            this.mitemImportChunkDef,
            this.mitemExportChunkDef,
            this.toolStripSeparator7,
            this.mitemPrint,
            this.mitemPrintPreview,
            this.toolStripSeparator8,
            this.mitemExit});
            this.mitemFile.Name = "mitemFile";
            this.mitemFile.Size = new System.Drawing.Size(57, 22);
            this.mitemFile.Text = "File(&F)";
            // 
            // mitemNewProj
            // 
            this.mitemNewProj.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemNewProjPkgPs4,
            this.mitemNewProjPkgPs4AppMultiDisc,
            this.mitemNewProjPkgPs4Patch,
            this.mitemNewProjPkgPs4Remaster,
            this.mitemNewProjPkgPs4RemaDigiXL,
            this.mitemNewProjPkgPs4RemaMultiDisc,
            this.mitemNewProjPkgPs4AcNormal,
            this.mitemNewProjPkgPs4AcEntonly,
            this.mitemNewProjPkgPs4AcSfAddon,
            this.mitemNewProjPkgPs4AcTheme,
            this.mitemNewProjExFat,
            this.mitemNewProjPfsPlain,
            this.toolStripMenuItem2,
            this.mitemNewProjBd50,
            this.mitemNewProjBd50_50,
            this.mitemNewProjBd50_50_50,
            this.mitemNewProjBd50CompilationDisc});
            this.mitemNewProj.Image = ((System.Drawing.Image)(resources.GetObject("mitemNewProj.Image")));
            this.mitemNewProj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemNewProj.Name = "mitemNewProj";
            this.mitemNewProj.Size = new System.Drawing.Size(267, 22);
            this.mitemNewProj.Text = "New Project(&N)";
            // 
            // mitemNewProjPkgPs4
            // 
            this.mitemNewProjPkgPs4.Name = "mitemNewProjPkgPs4";
            this.mitemNewProjPkgPs4.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mitemNewProjPkgPs4.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPkgPs4.Text = "Application Package Project for ORBIS";
            this.mitemNewProjPkgPs4.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjPkgPs4AppMultiDisc
            // 
            this.mitemNewProjPkgPs4AppMultiDisc.Name = "mitemNewProjPkgPs4AppMultiDisc";
            this.mitemNewProjPkgPs4AppMultiDisc.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPkgPs4AppMultiDisc.Text = "Application Package Project for ORBIS(Multi Disc)";
            this.mitemNewProjPkgPs4AppMultiDisc.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjPkgPs4Patch
            // 
            this.mitemNewProjPkgPs4Patch.Name = "mitemNewProjPkgPs4Patch";
            this.mitemNewProjPkgPs4Patch.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPkgPs4Patch.Text = "Patch Package Project for ORBIS";
            this.mitemNewProjPkgPs4Patch.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjPkgPs4Remaster
            // 
            this.mitemNewProjPkgPs4Remaster.Name = "mitemNewProjPkgPs4Remaster";
            this.mitemNewProjPkgPs4Remaster.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPkgPs4Remaster.Text = "Remaster Package Project for ORBIS";
            this.mitemNewProjPkgPs4Remaster.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjPkgPs4RemaDigiXL
            // 
            this.mitemNewProjPkgPs4RemaDigiXL.Name = "mitemNewProjPkgPs4RemaDigiXL";
            this.mitemNewProjPkgPs4RemaDigiXL.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPkgPs4RemaDigiXL.Text = "Remaster Package Project for ORBIS(digixl)";
            this.mitemNewProjPkgPs4RemaDigiXL.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjPkgPs4RemaMultiDisc
            // 
            this.mitemNewProjPkgPs4RemaMultiDisc.Name = "mitemNewProjPkgPs4RemaMultiDisc";
            this.mitemNewProjPkgPs4RemaMultiDisc.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPkgPs4RemaMultiDisc.Text = "Remaster Package Project for ORBIS(Multi Disc)";
            this.mitemNewProjPkgPs4RemaMultiDisc.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjPkgPs4AcNormal
            // 
            this.mitemNewProjPkgPs4AcNormal.Name = "mitemNewProjPkgPs4AcNormal";
            this.mitemNewProjPkgPs4AcNormal.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPkgPs4AcNormal.Text = "Additional Content Package with extra data for ORBIS";
            this.mitemNewProjPkgPs4AcNormal.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjPkgPs4AcEntonly
            // 
            this.mitemNewProjPkgPs4AcEntonly.Name = "mitemNewProjPkgPs4AcEntonly";
            this.mitemNewProjPkgPs4AcEntonly.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPkgPs4AcEntonly.Text = "Additional Content Package without extra data for ORBIS";
            this.mitemNewProjPkgPs4AcEntonly.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjPkgPs4AcSfAddon
            // 
            this.mitemNewProjPkgPs4AcSfAddon.Name = "mitemNewProjPkgPs4AcSfAddon";
            this.mitemNewProjPkgPs4AcSfAddon.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPkgPs4AcSfAddon.Text = "SHARE factory addon";
            this.mitemNewProjPkgPs4AcSfAddon.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjPkgPs4AcTheme
            // 
            this.mitemNewProjPkgPs4AcTheme.Name = "mitemNewProjPkgPs4AcTheme";
            this.mitemNewProjPkgPs4AcTheme.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPkgPs4AcTheme.Text = "Custom Theme";
            this.mitemNewProjPkgPs4AcTheme.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjExFat
            // 
            this.mitemNewProjExFat.Name = "mitemNewProjExFat";
            this.mitemNewProjExFat.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjExFat.Text = "*exFAT Image Project";
            this.mitemNewProjExFat.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjPfsPlain
            // 
            this.mitemNewProjPfsPlain.Name = "mitemNewProjPfsPlain";
            this.mitemNewProjPfsPlain.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjPfsPlain.Text = "*PFS Image (plain) Project";
            this.mitemNewProjPfsPlain.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(407, 6);
            // 
            // mitemNewProjBd50
            // 
            this.mitemNewProjBd50.Name = "mitemNewProjBd50";
            this.mitemNewProjBd50.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjBd50.Text = "iso bd50";
            this.mitemNewProjBd50.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjBd50_50
            // 
            this.mitemNewProjBd50_50.Name = "mitemNewProjBd50_50";
            this.mitemNewProjBd50_50.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjBd50_50.Text = "iso bd50_50";
            this.mitemNewProjBd50_50.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjBd50_50_50
            // 
            this.mitemNewProjBd50_50_50.Name = "mitemNewProjBd50_50_50";
            this.mitemNewProjBd50_50_50.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjBd50_50_50.Text = "iso bd50_50_50";
            this.mitemNewProjBd50_50_50.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemNewProjBd50CompilationDisc
            // 
            this.mitemNewProjBd50CompilationDisc.Name = "mitemNewProjBd50CompilationDisc";
            this.mitemNewProjBd50CompilationDisc.Size = new System.Drawing.Size(410, 22);
            this.mitemNewProjBd50CompilationDisc.Text = "iso bd50_compilation_disc";
            this.mitemNewProjBd50CompilationDisc.Click += new System.EventHandler(this.mitemNewProj_Click);
            // 
            // mitemOpenProj
            // 
            this.mitemOpenProj.Image = ((System.Drawing.Image)(resources.GetObject("mitemOpenProj.Image")));
            this.mitemOpenProj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemOpenProj.Name = "mitemOpenProj";
            this.mitemOpenProj.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.mitemOpenProj.Size = new System.Drawing.Size(267, 22);
            this.mitemOpenProj.Text = "Open(&O)";
            this.mitemOpenProj.Click += new System.EventHandler(this.mitemOpenProj_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(264, 6);
            // 
            // mitemSaveProj
            // 
            this.mitemSaveProj.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemSaveProjGp4,
            this.mitemSaveProjGp3});
            this.mitemSaveProj.Image = ((System.Drawing.Image)(resources.GetObject("mitemSaveProj.Image")));
            this.mitemSaveProj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemSaveProj.Name = "mitemSaveProj";
            this.mitemSaveProj.Size = new System.Drawing.Size(267, 22);
            this.mitemSaveProj.Text = "Save(&S)";
            this.mitemSaveProj.Click += new System.EventHandler(this.mitemSaveProj_Click);
            // 
            // mitemSaveProjGp4
            // 
            this.mitemSaveProjGp4.Name = "mitemSaveProjGp4";
            this.mitemSaveProjGp4.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mitemSaveProjGp4.Size = new System.Drawing.Size(322, 22);
            this.mitemSaveProjGp4.Text = "Save as PS4 Generator Project(&N)";
            this.mitemSaveProjGp4.Click += new System.EventHandler(this.mitemSaveProj_Click);
            // 
            // mitemSaveProjGp3
            // 
            this.mitemSaveProjGp3.Name = "mitemSaveProjGp3";
            this.mitemSaveProjGp3.Size = new System.Drawing.Size(322, 22);
            this.mitemSaveProjGp3.Text = "*Save as PS3 Generator Project(&O)";
            this.mitemSaveProjGp3.Click += new System.EventHandler(this.mitemSaveProj_Click);
            // 
            // mitemSaveAsProj
            // 
            this.mitemSaveAsProj.Name = "mitemSaveAsProj";
            this.mitemSaveAsProj.Size = new System.Drawing.Size(267, 22);
            this.mitemSaveAsProj.Text = "Save as(&A)...";
            this.mitemSaveAsProj.Click += new System.EventHandler(this.mitemSaveProj_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(264, 6);
            // 
            // mitemImportChunkDef
            // 
            this.mitemImportChunkDef.Name = "mitemImportChunkDef";
            this.mitemImportChunkDef.Size = new System.Drawing.Size(267, 22);
            this.mitemImportChunkDef.Text = "Import Chunk Definition File(&I)...";
            this.mitemImportChunkDef.Click += new System.EventHandler(this.mitemImportChunkDef_Click);
            // 
            // mitemExportChunkDef
            // 
            this.mitemExportChunkDef.Name = "mitemExportChunkDef";
            this.mitemExportChunkDef.Size = new System.Drawing.Size(267, 22);
            this.mitemExportChunkDef.Text = "Export Chunk Definition File(&E)...";
            this.mitemExportChunkDef.Click += new System.EventHandler(this.mitemExportChunkDef_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(264, 6);
            this.toolStripSeparator7.Visible = false;
            // 
            // mitemPrint
            // 
            this.mitemPrint.Enabled = false;
            this.mitemPrint.Image = ((System.Drawing.Image)(resources.GetObject("mitemPrint.Image")));
            this.mitemPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemPrint.Name = "mitemPrint";
            this.mitemPrint.Size = new System.Drawing.Size(267, 22);
            this.mitemPrint.Text = "印刷(&P)";
            this.mitemPrint.Visible = false;
            // 
            // mitemPrintPreview
            // 
            this.mitemPrintPreview.Enabled = false;
            this.mitemPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("mitemPrintPreview.Image")));
            this.mitemPrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemPrintPreview.Name = "mitemPrintPreview";
            this.mitemPrintPreview.Size = new System.Drawing.Size(267, 22);
            this.mitemPrintPreview.Text = "印刷プレビュー(&V)";
            this.mitemPrintPreview.Visible = false;
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(264, 6);
            // 
            // mitemExit
            // 
            this.mitemExit.Name = "mitemExit";
            this.mitemExit.Size = new System.Drawing.Size(267, 22);
            this.mitemExit.Text = "Exit(&X)";
            this.mitemExit.Click += new System.EventHandler(this.mitemExit_Click);
            // 
            // mitemEdit
            // 
            this.mitemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemUndo,
            this.mitemRedo,
            this.toolStripSeparator9,
            this.mitemCut,
            this.mitemCopy,
            this.mitemPaste,
            this.mitemDelete,
            this.toolStripSeparator10,
            this.mitemRename,
            this.toolStripSeparator2,
            this.mitemSelectAll,
            this.tsSeparatorDebug,
            this.mitemDebug});
            this.mitemEdit.Name = "mitemEdit";
            this.mitemEdit.Size = new System.Drawing.Size(59, 22);
            this.mitemEdit.Text = "Edit(&E)";
            // 
            // mitemUndo
            // 
            this.mitemUndo.Enabled = false;
            this.mitemUndo.Name = "mitemUndo";
            this.mitemUndo.Size = new System.Drawing.Size(195, 22);
            this.mitemUndo.Text = "Undo(&U)";
            // 
            // mitemRedo
            // 
            this.mitemRedo.Enabled = false;
            this.mitemRedo.Name = "mitemRedo";
            this.mitemRedo.Size = new System.Drawing.Size(195, 22);
            this.mitemRedo.Text = "Redo(&R)";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(192, 6);
            // 
            // mitemCut
            // 
            this.mitemCut.Enabled = false;
            this.mitemCut.Image = ((System.Drawing.Image)(resources.GetObject("mitemCut.Image")));
            this.mitemCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemCut.Name = "mitemCut";
            this.mitemCut.Size = new System.Drawing.Size(195, 22);
            this.mitemCut.Text = "Cut(&T)";
            // 
            // mitemCopy
            // 
            this.mitemCopy.Enabled = false;
            this.mitemCopy.Image = ((System.Drawing.Image)(resources.GetObject("mitemCopy.Image")));
            this.mitemCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemCopy.Name = "mitemCopy";
            this.mitemCopy.Size = new System.Drawing.Size(195, 22);
            this.mitemCopy.Text = "Copy(&C)";
            // 
            // mitemPaste
            // 
            this.mitemPaste.Enabled = false;
            this.mitemPaste.Image = ((System.Drawing.Image)(resources.GetObject("mitemPaste.Image")));
            this.mitemPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemPaste.Name = "mitemPaste";
            this.mitemPaste.Size = new System.Drawing.Size(195, 22);
            this.mitemPaste.Text = "Paste(&P)";
            // 
            // mitemDelete
            // 
            this.mitemDelete.Enabled = false;
            this.mitemDelete.Name = "mitemDelete";
            this.mitemDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mitemDelete.Size = new System.Drawing.Size(195, 22);
            this.mitemDelete.Text = "Delete(&D)";
            this.mitemDelete.Click += new System.EventHandler(this.mitemDelete_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(192, 6);
            // 
            // mitemRename
            // 
            this.mitemRename.Enabled = false;
            this.mitemRename.Name = "mitemRename";
            this.mitemRename.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.mitemRename.Size = new System.Drawing.Size(195, 22);
            this.mitemRename.Text = "Rename(&R)";
            this.mitemRename.Click += new System.EventHandler(this.mitemRename_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(192, 6);
            // 
            // mitemSelectAll
            // 
            this.mitemSelectAll.Enabled = false;
            this.mitemSelectAll.Name = "mitemSelectAll";
            this.mitemSelectAll.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
            this.mitemSelectAll.Size = new System.Drawing.Size(195, 22);
            this.mitemSelectAll.Text = "Select All(&A)";
            this.mitemSelectAll.Click += new System.EventHandler(this.mitemSelectAll_Click);
            // 
            // tsSeparatorDebug
            // 
            this.tsSeparatorDebug.Name = "tsSeparatorDebug";
            this.tsSeparatorDebug.Size = new System.Drawing.Size(192, 6);
            this.tsSeparatorDebug.Visible = false;
            // 
            // mitemDebug
            // 
            this.mitemDebug.Name = "mitemDebug";
            this.mitemDebug.Size = new System.Drawing.Size(195, 22);
            this.mitemDebug.Text = "*Debug";
            this.mitemDebug.Visible = false;
            this.mitemDebug.Click += new System.EventHandler(this.mitemDebug_Click);
            // 
            // mitemCommand
            // 
            this.mitemCommand.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemUserConf,
            this.toolStripSeparator12,
            this.mitemVolume,
            this.mitemEditPlayGoChunk,
            this.mitemUpdateCapacity,
            this.mitemMediaType,
            this.mitemLayout,
            this.toolStripSeparator1,
            this.mitemGenImg,
            this.toolStripSeparator3,
            this.mitemVerifyImg,
            this.toolStripMenuItem1,
            this.mitemSortExtent,
            this.toolStripSeparator14,
            this.mitemBurnImg,
            this.mitemCopyImg});
            this.mitemCommand.Name = "mitemCommand";
            this.mitemCommand.Size = new System.Drawing.Size(98, 22);
            this.mitemCommand.Text = "Command(&C)";
            // 
            // mitemUserConf
            // 
            this.mitemUserConf.Name = "mitemUserConf";
            this.mitemUserConf.Size = new System.Drawing.Size(485, 22);
            this.mitemUserConf.Text = "Package Generator Setting(&G)...";
            this.mitemUserConf.Click += new System.EventHandler(this.mitemUserConf_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(482, 6);
            // 
            // mitemVolume
            // 
            this.mitemVolume.Image = ((System.Drawing.Image)(resources.GetObject("mitemVolume.Image")));
            this.mitemVolume.Name = "mitemVolume";
            this.mitemVolume.Size = new System.Drawing.Size(485, 22);
            this.mitemVolume.Text = "Project Setting(&P)...";
            this.mitemVolume.Click += new System.EventHandler(this.mitemVolume_Click);
            // 
            // mitemEditPlayGoChunk
            // 
            this.mitemEditPlayGoChunk.Name = "mitemEditPlayGoChunk";
            this.mitemEditPlayGoChunk.Size = new System.Drawing.Size(485, 22);
            this.mitemEditPlayGoChunk.Text = "PlayGo System Setting(&L)...";
            this.mitemEditPlayGoChunk.Click += new System.EventHandler(this.mitemEditPlayGoChunk_Click);
            // 
            // mitemUpdateCapacity
            // 
            this.mitemUpdateCapacity.Name = "mitemUpdateCapacity";
            this.mitemUpdateCapacity.Size = new System.Drawing.Size(485, 22);
            this.mitemUpdateCapacity.Text = "Update/Display the Estimated Image Size(&U)...";
            this.mitemUpdateCapacity.Click += new System.EventHandler(this.mitemUpdateCapacity_Click);
            // 
            // mitemMediaType
            // 
            this.mitemMediaType.Name = "mitemMediaType";
            this.mitemMediaType.Size = new System.Drawing.Size(485, 22);
            this.mitemMediaType.Text = "Media Type(&M)";
            // 
            // mitemLayout
            // 
            this.mitemLayout.Image = ((System.Drawing.Image)(resources.GetObject("mitemLayout.Image")));
            this.mitemLayout.Name = "mitemLayout";
            this.mitemLayout.Size = new System.Drawing.Size(485, 22);
            this.mitemLayout.Text = "Edit Layout Information(&L)...";
            this.mitemLayout.Click += new System.EventHandler(this.mitemLayout_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(482, 6);
            // 
            // mitemGenImg
            // 
            this.mitemGenImg.Image = ((System.Drawing.Image)(resources.GetObject("mitemGenImg.Image")));
            this.mitemGenImg.Name = "mitemGenImg";
            this.mitemGenImg.Size = new System.Drawing.Size(485, 22);
            this.mitemGenImg.Text = "Build Image(&B)...";
            this.mitemGenImg.Click += new System.EventHandler(this.mitemGenImg_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(482, 6);
            // 
            // mitemVerifyImg
            // 
            this.mitemVerifyImg.Image = ((System.Drawing.Image)(resources.GetObject("mitemVerifyImg.Image")));
            this.mitemVerifyImg.Name = "mitemVerifyImg";
            this.mitemVerifyImg.Size = new System.Drawing.Size(485, 22);
            this.mitemVerifyImg.Text = "Verify Package/ISO Image/Blu-ray Disc (Launch Image Checker)(&V)...";
            this.mitemVerifyImg.Click += new System.EventHandler(this.mitemVerifyImg_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(482, 6);
            // 
            // mitemSortExtent
            // 
            this.mitemSortExtent.Name = "mitemSortExtent";
            this.mitemSortExtent.Size = new System.Drawing.Size(485, 22);
            this.mitemSortExtent.Text = "Sort Files according to the Chunk Order(&S)...";
            this.mitemSortExtent.Click += new System.EventHandler(this.mitemSortExtent_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(482, 6);
            // 
            // mitemBurnImg
            // 
            this.mitemBurnImg.Name = "mitemBurnImg";
            this.mitemBurnImg.Size = new System.Drawing.Size(485, 22);
            this.mitemBurnImg.Text = "Burn ISO Image to Blu-ray Disc(&D)...";
            this.mitemBurnImg.Click += new System.EventHandler(this.mitemBurnImg_Click);
            // 
            // mitemCopyImg
            // 
            this.mitemCopyImg.Name = "mitemCopyImg";
            this.mitemCopyImg.Size = new System.Drawing.Size(485, 22);
            this.mitemCopyImg.Text = "Copy ISO Image from Blu-ray Disc(&F)...";
            this.mitemCopyImg.Click += new System.EventHandler(this.mitemCopyImg_Click);
            // 
            // mitemHelp
            // 
            this.mitemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemContent,
            this.mitemIndex,
            this.mitemSearch,
            this.toolStripSeparator11,
            this.mitemAbout,
            this.mitemRelNote,
            this.mitemUsrGuide});
            this.mitemHelp.Name = "mitemHelp";
            this.mitemHelp.Size = new System.Drawing.Size(65, 22);
            this.mitemHelp.Text = "Help(&H)";
            // 
            // mitemContent
            // 
            this.mitemContent.Name = "mitemContent";
            this.mitemContent.Size = new System.Drawing.Size(189, 22);
            this.mitemContent.Text = "内容(&C)";
            this.mitemContent.Visible = false;
            // 
            // mitemIndex
            // 
            this.mitemIndex.Name = "mitemIndex";
            this.mitemIndex.Size = new System.Drawing.Size(189, 22);
            this.mitemIndex.Text = "インデックス(&I)";
            this.mitemIndex.Visible = false;
            // 
            // mitemSearch
            // 
            this.mitemSearch.Name = "mitemSearch";
            this.mitemSearch.Size = new System.Drawing.Size(189, 22);
            this.mitemSearch.Text = "検索(&S)";
            this.mitemSearch.Visible = false;
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(186, 6);
            this.toolStripSeparator11.Visible = false;
            // 
            // mitemAbout
            // 
            this.mitemAbout.Name = "mitemAbout";
            this.mitemAbout.Size = new System.Drawing.Size(189, 22);
            this.mitemAbout.Text = "About(&A)...";
            this.mitemAbout.Click += new System.EventHandler(this.mitemAbout_Click);
            // 
            // mitemRelNote
            // 
            this.mitemRelNote.Name = "mitemRelNote";
            this.mitemRelNote.Size = new System.Drawing.Size(189, 22);
            this.mitemRelNote.Text = "Release Notes(&R)...";
            this.mitemRelNote.Click += new System.EventHandler(this.mitemRelNote_Click);
            // 
            // mitemUsrGuide
            // 
            this.mitemUsrGuide.Name = "mitemUsrGuide";
            this.mitemUsrGuide.Size = new System.Drawing.Size(189, 22);
            this.mitemUsrGuide.Text = "User\'s Guide(&U)...";
            this.mitemUsrGuide.Click += new System.EventHandler(this.mitemUsrGuide_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 485);
            this.Controls.Add(this.toolStripContainer1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.ResizeEnd += new System.EventHandler(this.Form1_ResizeEnd);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.panelProj.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private void mitemNewProj_Click(object sender, System.EventArgs e) {
            int projType = 9;
            System.Windows.Forms.ToolStripMenuItem mi = (System.Windows.Forms.ToolStripMenuItem)sender;
            uint projFlag = 0;
            if (mi == mitemNewProjBd50) {
                projType = 1;
            }
            else if (mi == mitemNewProjExFat) {
                projType = 5;
            }
            else if (mi == mitemNewProjPkgPs4) {
                projType = 9;
            }
            else if (mi == mitemNewProjPkgPs4Patch) {
                projType = 10;
            }
            else if (mi == mitemNewProjPkgPs4Remaster) {
                projType = 11;
            }
            else if (mi == mitemNewProjPkgPs4AcNormal) {
                projType = 12;
            }
            else if (mi == mitemNewProjPkgPs4AcEntonly) {
                projType = 13;
            }
            else if (mi == mitemNewProjPkgPs4AcSfAddon) {
                projType = 14;
            }
            else if (mi == mitemNewProjPkgPs4AcTheme) {
                projType = 15;
            }
            else if (mi == mitemNewProjPfsPlain) {
                projType = 6;
            }
            else if (mi == mitemNewProjPkgPs4AppMultiDisc) {
                projType = 9;
                projFlag |= 1;
            }
            else if (mi == mitemNewProjPkgPs4RemaMultiDisc) {
                projType = 11;
                projFlag |= 1;
            }
            else if (mi == mitemNewProjPkgPs4RemaDigiXL) {
                projType = 11;
                projFlag |= 4;
            }
            else if (mi == mitemNewProjBd50_50) {
                projType = 2;
                projFlag |= 1;
            }
            else if (mi == mitemNewProjBd50_50_50) {
                projType = 21;
                projFlag |= 1;
            }
            else if (mi == mitemNewProjBd50CompilationDisc) {
                projType = 1;
                projFlag |= 2;
            }

            doNewProj(projType, projFlag);
        }

        private void mitemOpenProj_Click(object sender, System.EventArgs e) {
            doOpenProj(null);
        }

        private void mitemSaveProj_Click(object sender, System.EventArgs e) {
            bool saveAs, saveAsGp3;
            ToolStripMenuItem miSaveProj = (ToolStripMenuItem)sender;

            if ( mitemSaveProjGp3 == miSaveProj ) {
                saveAsGp3 = true;
            }
            else {
                saveAsGp3 = false;
            }
            if (mitemSaveAsProj == miSaveProj) {
                saveAs = true;
            }
            else {
                saveAs = false;
            }

            doSaveProj(saveAs, saveAsGp3);
        }

        private void mitemImportChunkDef_Click(object sender, System.EventArgs e){
            // 保存して良いかどうか確認
            if(!askIfDirty()){
                return;
            }

            OpenFileDialog ofdProjFile = new OpenFileDialog();
            ofdProjFile.Filter = "Chunk Definition Files (*.xml)|*.xml|all files (*.*)|*.*";
            if( DialogResult.OK != ofdProjFile.ShowDialog() ){
                return;
            }
            string fname = ofdProjFile.FileName;
            int rc = mainView.LoadProject(fname , true);
            if( 0 != rc ){
                return;
            }

            mainView.SetFileName(null);
            clearDirty();
            mainView.RefreshContents(false);
        }

        private void mitemExportChunkDef_Click(object sender, System.EventArgs e) {
            SaveFileDialog sfdProjFile = new SaveFileDialog();
            sfdProjFile.Filter = "Chunk Definition Files (*.xml)|*.xml|all files (*.*)|*.*";
            if( DialogResult.OK != sfdProjFile.ShowDialog() ){
                return;
            }

            string fname = sfdProjFile.FileName;
            mainView.SaveProjectFile(fname, "playgo-chunks");
        }


        private void mitemExit_Click(object sender, System.EventArgs e) {
            Close();
        }

        private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e){
            if(!askIfDirty()){
                e.Cancel = true;
            }
        }

        private void mitemDelete_Click(object sender, System.EventArgs e) {
            mainView.DeleteSelectedItems();
        }

        private void mitemRename_Click(object sender, System.EventArgs e) {
            mainView.BeginRenameSelected();
        }

        private void mitemSelectAll_Click(object sender, System.EventArgs e) {
            mainView.SelectAll();
        }

        private void mitemDebug_Click(object sender, System.EventArgs e) {
            doDebug();
        }

        private void mitemUserConf_Click(object sender, System.EventArgs e) {
            mainView.OpenSettingsDialog();
        }

        private void mitemEditPlayGoChunk_Click(object sender, System.EventArgs e) {
            mainView.ShowPlayGoSettings();

        }

        private void mitemVolume_Click(object sender, System.EventArgs e) {
            mainView.ShowProjectSettings();
        }

        private void mitemLayout_Click(object sender, System.EventArgs e) {
            mainView.ShowLayoutInfo();
        }

        private void mitemGenImg_Click(object sender, System.EventArgs e) {
            mainView.BuildImage();
        }

        private void mitemVerifyImg_Click(object sender, System.EventArgs e) {
            mainView.RunChecker();
        }

        private void mitemAbout_Click(object sender, System.EventArgs e) {
            dll_prx.VersionDialog v = new VersionDialog();
            v.ShowDialog();
            v.Dispose();
        }
        private void mitemRelNote_Click(object sender, System.EventArgs e) {
            dll_prx.AppUtil.dispUsrGuide(15999);
        }

        private void mitemUsrGuide_Click(object sender, System.EventArgs e) {
            dll_prx.AppUtil.dispUsrGuide(14001);
        }

        private void mitemBurnImg_Click(object sender, System.EventArgs e) {
            mainView.BurnImage();
        }

        private void mitemCopyImg_Click(object sender, System.EventArgs e) {
            mainView.CopyImage();
        }

        private  void mitemSortExtent_Click(object sender, System.EventArgs e){
            mainView.SortByChunkOrder();
        }

        private void Form1_Load(object sender, EventArgs e) {
            Control c = sender as Control;
            mainView.SetPoint( c.Location.X, c.Location.Y);
            mainView.SetSize(  c.Size.Width, c.Size.Height );
        }

        private void Form1_ResizeEnd(object sender, EventArgs e) {
            Control c = sender as Control;
            mainView.SetPoint(c.Location.X, c.Location.Y);
            mainView.SetSize(c.Size.Width, c.Size.Height);
        }

        private void mitemUpdateCapacity_Click(object sender, EventArgs e) {
            mainView.UpdateCapacity();
        }

        private void buttonHelp_Click(object sender, System.EventArgs e) {
            mainView.ShowHelp();
        }

        #endregion Windows フォーム デザイナで生成されたコード

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mitemFile;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProj;
        private System.Windows.Forms.ToolStripMenuItem mitemOpenProj;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem mitemSaveProj;
        private System.Windows.Forms.ToolStripMenuItem mitemSaveAsProj;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem mitemPrint;
        private System.Windows.Forms.ToolStripMenuItem mitemPrintPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem mitemExit;
        private System.Windows.Forms.ToolStripMenuItem mitemEdit;
        private System.Windows.Forms.ToolStripMenuItem mitemUndo;
        private System.Windows.Forms.ToolStripMenuItem mitemRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem mitemCut;
        private System.Windows.Forms.ToolStripMenuItem mitemCopy;
        private System.Windows.Forms.ToolStripMenuItem mitemPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem mitemSelectAll;
        private System.Windows.Forms.ToolStripMenuItem mitemHelp;
        private System.Windows.Forms.ToolStripMenuItem mitemContent;
        private System.Windows.Forms.ToolStripMenuItem mitemIndex;
        private System.Windows.Forms.ToolStripMenuItem mitemSearch;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem mitemDelete;
        private System.Windows.Forms.ToolStripMenuItem mitemRename;
        private System.Windows.Forms.Panel panelProj;
        private MainView mainView;
        private System.Windows.Forms.ToolStripMenuItem mitemCommand;
        private System.Windows.Forms.ToolStripMenuItem mitemVolume;
        private System.Windows.Forms.ToolStripMenuItem mitemLayout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mitemUserConf;
        private System.Windows.Forms.ToolStripMenuItem mitemEditPlayGoChunk;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem mitemGenImg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mitemMediaType;
        private System.Windows.Forms.ToolStripSeparator tsSeparatorDebug;
        private System.Windows.Forms.ToolStripMenuItem mitemDebug;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjBd50;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjBd50_50;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjBd50CompilationDisc;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjExFat;
        private System.Windows.Forms.ToolStripMenuItem mitemAbout;
        private System.Windows.Forms.ToolStripMenuItem mitemRelNote;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPkgPs4;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPkgPs4Patch;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPkgPs4Remaster;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPkgPs4AcNormal;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPkgPs4AcEntonly;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPkgPs4AcSfAddon;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPkgPs4AcTheme;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPfsPlain;
        private System.Windows.Forms.ToolStripMenuItem mitemUsrGuide;
        protected bool mDirty = false;

        private System.Windows.Forms.ToolStripMenuItem mitemSaveProjGp4;
        private System.Windows.Forms.ToolStripMenuItem mitemSaveProjGp3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mitemBurnImg;
        private System.Windows.Forms.ToolStripMenuItem mitemCopyImg;
        private System.Windows.Forms.ToolStripMenuItem mitemImportChunkDef;
        private System.Windows.Forms.ToolStripMenuItem mitemExportChunkDef;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem mitemVerifyImg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mitemSortExtent;
        private System.Windows.Forms.ToolStripMenuItem mitemUpdateCapacity;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPkgPs4AppMultiDisc;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPkgPs4RemaMultiDisc;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjBd50_50_50;
        private System.Windows.Forms.ToolStripMenuItem mitemNewProjPkgPs4RemaDigiXL;
    }
}
