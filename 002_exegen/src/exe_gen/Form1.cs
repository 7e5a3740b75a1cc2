/*
 * Builds and drives the main window of a project editor around one MainView control that holds the
 * project. The constructor lays out the designer menus, then initForm relabels and prunes them,
 * wires MainView events to menu enable flags and the dirty mark, creates a default project, and
 * opens a file passed in if there is one. The mDirty flag and the window title always change
 * together through setDirty and clearDirty. New, open, import and closing each pass through
 * askIfDirty first, which may save via doSaveProj, and only a zero result from MainView's load or
 * save calls updates the file name and clears the dirty mark.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using dll_prx;
using System.IO;

namespace exe_gen {
    public partial class Form1 : Form {
        // コンストラクタ
        public Form1(string fname)
        {
            // initialized turns true only after both setup steps return. If either throws, the
            // finally block disposes the half-built form through base.Dispose(true), which skips
            // this class's Dispose override and so never runs finiForm, and the exception still
            // reaches the caller.
            bool initialized = false;
            try {
                this.InitializeComponent();

                initForm( fname );
                initialized = true;
            }
            finally {
                if (!initialized) {
                    base.Dispose(true);
                }
            }
        }//Form1

        protected void initForm(string fname) {
            // Runs first so mDirty starts false and the title is set, which lets the startup
            // doNewProj and doOpenProj calls below pass askIfDirty without a prompt.
            clearDirty();

            // title-bar icon
            try {
                // A SystemException while extracting the icon is swallowed, leaving the form's
                // default icon, which the About item then reuses.
                Icon = Icon.ExtractAssociatedIcon(System.Reflection.Assembly.GetEntryAssembly().Location);
            } catch (System.SystemException) {
            }

            // menu icon
            mitemAbout.Image = Icon.ToBitmap();
            mitemEditPlayGoChunk.Image = mitemVolume.Image;

            // Labels come from GenProjSetting using the same type and flag pairs that
            // mitemNewProj_Click passes to doNewProj, e.g. Patch is type 10 flag 0 and the multi
            // disc application item is type 9 flag 1, so a pair changed in one place must change
            // in the other.
            mitemNewProjPkgPs4.Text = GenProjSetting.projTypeToInfoStr(9 ,0) + "(&A)";
            mitemNewProjPkgPs4Patch.Text = GenProjSetting.projTypeToInfoStr(10 ,0) + "(&P)";
            mitemNewProjPkgPs4Remaster.Text = GenProjSetting.projTypeToInfoStr(11 ,0) + "(&R)";
            mitemNewProjPkgPs4AcNormal.Text = GenProjSetting.projTypeToInfoStr(12 ,0) + "(&W)";
            mitemNewProjPkgPs4AcEntonly.Text = GenProjSetting.projTypeToInfoStr(13 ,0) + "(&O)";
            mitemNewProjPkgPs4AcSfAddon.Text = GenProjSetting.projTypeToInfoStr(14 ,0) + "(&F)";
            mitemNewProjPkgPs4AcTheme.Text = GenProjSetting.projTypeToInfoStr(15 ,0) + "(&T)";
            mitemNewProjPkgPs4AppMultiDisc.Text = GenProjSetting.projTypeToInfoStr(9, 1) + "(&M)";
            mitemNewProjPkgPs4RemaMultiDisc.Text = GenProjSetting.projTypeToInfoStr(11, 1) + "(&U)";
            mitemNewProjPkgPs4RemaDigiXL.Text = GenProjSetting.projTypeToInfoStr(11 ,4) + "(&D)";

            // These two items are removed from the menu below, so this text is never shown.
            mitemNewProjExFat.Text = "";
            mitemNewProjPfsPlain.Text = "";

            mitemNewProjBd50.Text = AppUtil.isoImageNameBd50() + "(&I)";
            mitemNewProjBd50_50.Text = AppUtil.isoImageNameBd5050() + "(&L)";
            // The same enable3Iso test guards the label here and the removal below, so the item is
            // either relabelled or dropped.
            if (AppUtil.enable3Iso()) {
                mitemNewProjBd50_50_50.Text = AppUtil.isoImageNameBd505050() + "(&B)";
            }
            mitemNewProjBd50CompilationDisc.Text = AppUtil.isoImageNameBd50CompilationDisc() + "(&C)";

            // buttonHelp_Click is handed to AppUtil here; InitializeComponent does not hook it up.
            AppUtil.addHelpButton(this.menuStrip1, buttonHelp_Click);

            // disable
            mitemNewProj.DropDownItems.Remove(mitemNewProjExFat);
            mitemNewProj.DropDownItems.Remove(mitemNewProjPfsPlain);
            if (!AppUtil.enable3Iso()) {
                mitemNewProj.DropDownItems.Remove(mitemNewProjBd50_50_50);
            }
            // The remaster multi disc and digixl items stay in the menu only when their AppUtil
            // switches are on.
            if (!AppUtil.enableBd50XxRema()) {
            mitemNewProj.DropDownItems.Remove(mitemNewProjPkgPs4RemaMultiDisc);
            }
            if (!AppUtil.enableDigiXL()) {
            mitemNewProj.DropDownItems.Remove(mitemNewProjPkgPs4RemaDigiXL);
            }

            // Removed items keep their Click handlers from InitializeComponent but can no longer
            // be picked from the menus.
            mitemFile.DropDownItems.Remove(toolStripSeparator7);
            mitemFile.DropDownItems.Remove(mitemPrint);
            mitemFile.DropDownItems.Remove(mitemPrintPreview);
            // This empties the Save submenu, including the Gp4 item that held Ctrl+S, so Ctrl+S
            // moves to mitemSaveProj next; its handler sees neither the Gp3 nor the Save As item
            // as sender and calls doSaveProj(false, false).
            mitemSaveProj.DropDownItems.Remove(mitemSaveProjGp4);
            mitemSaveProj.DropDownItems.Remove(mitemSaveProjGp3);
            
            // Ctrl+S approve
            mitemSaveProj.ShortcutKeys = Keys.S | Keys.Control;

            mitemEdit.DropDownItems.Remove(mitemUndo);
            mitemEdit.DropDownItems.Remove(mitemRedo);
            mitemEdit.DropDownItems.Remove(toolStripSeparator9);
            mitemEdit.DropDownItems.Remove(mitemCut);
            mitemEdit.DropDownItems.Remove(mitemCopy);
            mitemEdit.DropDownItems.Remove(mitemPaste);
            mitemEdit.DropDownItems.Remove(tsSeparatorDebug);
            mitemEdit.DropDownItems.Remove(mitemDebug);

            mitemCommand.DropDownItems.Remove(mitemMediaType);
            mitemCommand.DropDownItems.Remove(mitemLayout);

            mitemHelp.DropDownItems.Remove(mitemContent);
            mitemHelp.DropDownItems.Remove(mitemIndex);
            mitemHelp.DropDownItems.Remove(mitemSearch);
            mitemHelp.DropDownItems.Remove(toolStripSeparator11);

            // 操作の有効状態管理用ハンドラ

            mainView.EvModified
                +=  new EventHandler(onModified);
            // EvUpdated only refreshes the view, EvModified and EvSaved drive the dirty mark, and
            // each Enable/Disable pair below just flips Enabled on one menu item.
            mainView.EvUpdated
                    += new EventHandler(onUpdated);
            mainView.EvEnableDel
                    += new EventHandler(onEnableDel);
            mainView.EvDisableDel
                    += new EventHandler(onDisableDel);
            mainView.EvEnableRename
                    += new EventHandler(onEnableRename);
            mainView.EvDisableRename
                    += new EventHandler(onDisableRename);
            mainView.EvEnableSelectAll
                    += new EventHandler(onEnableSelectAll);
            mainView.EvDisableSelectAll
                    += new EventHandler(onDisableSelectAll);
            mainView.EvEnablePlayGoChunk
                    += new EventHandler(onEnablePlayGoChunk);
            mainView.EvDisablePlayGoChunk
                    += new EventHandler(onDisablePlayGoChunk);
            mainView.EvSaved
                    += new EventHandler(onSaved);
            mainView.EvEnableImportChunkDef
                    += new EventHandler(onEnableImportChunkDef);
            mainView.EvDisableImportChunkDef
                    += new EventHandler(onDisableImportChunkDef);
            mainView.EvEnableExportChunkDef
                    += new EventHandler(onEnableExportChunkDef);
            mainView.EvDisableExportChunkDef
                    += new EventHandler(onDisableExportChunkDef);
            mainView.EvEnableSortExtent
                    += new EventHandler(onEnableSortExtent);
            mainView.EvDisableSortExtent
                    += new EventHandler(onDisableSortExtent);
            mainView.EvEnableUpdateCapacity
                    += new EventHandler(onEnableUpdateCapacity);
            mainView.EvDisableUpdateCapacity
                    += new EventHandler(onDisableUpdateCapacity);

            // 指定タイプのプロジェクトを生成する
            doNewProj(9, 0 );

            // 引数にファイルが指定されていた場合は初期状態でファイルを読み込む
            if (fname != null) {
                // The handlers are attached before this point, so events raised while creating or
                // loading the project already reach the menu. If LoadProject returns nonzero, the
                // file name stays null as doNewProj left it.
                doOpenProj(fname);
            }
        }

        protected void finiForm() {
            // Called from disposeComponents during Dispose(true), before the components container
            // is disposed.
            mainView.ClearTree();
        }
        /// <summary>
        /// Any modification MainView reports marks the project dirty, which askIfDirty then checks.
        /// </summary>
        protected void onModified(object sender, EventArgs e) {
            setDirty();
        }
        protected void onUpdated(object sender, EventArgs e) {
            mainView.RefreshContents(false);
        }
        protected bool isDirty() {
            return mDirty;
        }
        protected void setDirty()
        {
            mDirty = true;

            // タイトルに修正を反映する
            this.Text = AppUtil.progName();
            // The title is rebuilt from scratch each time, so repeated calls never stack marks;
            // for C:\work\game.gp4 it reads program name, suffix, " - game.gp4 *".
            this.Text += AppUtil.progNameSuffix();
            if (mainView.GetFileName() != null) {
                this.Text += string.Format(" - {0}", Path.GetFileName(mainView.GetFileName()));
            }
            this.Text += " *";
        }
        protected void clearDirty()
        {
            mDirty = false;

            // タイトルから修正を外す
            this.Text = AppUtil.progName();
            this.Text += AppUtil.progNameSuffix();
            // Same title as setDirty without the trailing " *". Callers that change the file name
            // set it in MainView first, so the title shows the new name.
            if (mainView.GetFileName() != null) {
                this.Text += string.Format(" - {0}", Path.GetFileName(mainView.GetFileName()));
            }
        }
        protected void onEnableDel(object sender, EventArgs e) {
            mitemDelete.Enabled = true;
        }
        protected void onDisableDel(object sender, EventArgs e) {
            mitemDelete.Enabled = false;
        }
        protected void onEnableRename(object sender, EventArgs e) {
            mitemRename.Enabled = true;
        }
        protected void onDisableRename(object sender, EventArgs e) {
            mitemRename.Enabled = false;
        }
        protected void onEnableSelectAll(object sender, EventArgs e) {
            mitemSelectAll.Enabled = true;
        }
        protected void onDisableSelectAll(object sender, EventArgs e) {
            mitemSelectAll.Enabled = false;
        }
        protected void onEnablePlayGoChunk(object sender, EventArgs e) {
            mitemEditPlayGoChunk.Enabled = true;
        }
        protected void onDisablePlayGoChunk(object sender, EventArgs e) {
            mitemEditPlayGoChunk.Enabled = false;
        }
        /// <summary>
        /// A save reported by MainView clears the dirty mark and the title star.
        /// </summary>
        protected void onSaved(object sender, EventArgs e) {
            clearDirty();
        }
        protected void onEnableImportChunkDef(object sender, EventArgs e)
        {
            mitemImportChunkDef.Enabled = true;
        }
        protected void onDisableImportChunkDef(object sender, EventArgs e)
        {
            mitemImportChunkDef.Enabled = false;
        }
        protected void onEnableExportChunkDef(object sender, EventArgs e)
        {
            mitemExportChunkDef.Enabled = true;
        }
        protected void onDisableExportChunkDef(object sender, EventArgs e)
        {
            mitemExportChunkDef.Enabled = false;
        }
        protected void onEnableSortExtent(object sender, EventArgs e)
        {
            mitemSortExtent.Enabled = true;
        }
        protected void onDisableSortExtent(object sender, EventArgs e)
        {
            mitemSortExtent.Enabled = false;
        }
        protected void onEnableUpdateCapacity(object sender, EventArgs e)
        {
            mitemUpdateCapacity.Enabled = true;
        }
        protected void onDisableUpdateCapacity(object sender, EventArgs e)
        {
            mitemUpdateCapacity.Enabled = false;
        }

        protected bool askIfDirty()
        {
            bool proceed;
            // The result says whether the caller may go on and discard or close the current
            // project; a clean project passes without a prompt.
            if (!isDirty()) {
                proceed = true;
            }
            else {
                string str = null;
                if (mainView.GetFileName() != null) {
                    str = Path.GetFileName(mainView.GetFileName());
                }
                string messageBoxString = AppUtil.saveChangesMsgString(str);
                // Button3, Cancel, is the default, so pressing Enter keeps the project open.
                DialogResult result = MessageBox.Show(messageBoxString, AppUtil.progName(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
                if (result == DialogResult.Cancel) {
                    proceed = false;
                }
                else if (result == DialogResult.No) {
                    // No discards the changes and lets the caller go on.
                    proceed = true;
                }
                else {
                    // Yes saves through the plain Save path, which asks for a name when there is
                    // none. A cancelled dialog or a nonzero save result returns false and stops
                    // the caller, e.g. Form1_FormClosing then cancels the close.
                    proceed = doSaveProj(false, false);
                }
            }
            return proceed;
        }

        /// <summary>
        /// 新規プロジェクトを生成する
        /// </summary>
        /// <param name="proj_type">プロジェクトの種類</param>
        /// <param name="proj_flag">プロジェクトのオプション</param>
        protected void doNewProj(int proj_type, uint proj_flag)
        {
            // The new project gets no file name, so its first Save opens the Save dialog.
            if (askIfDirty()) {
                mainView.NewProject(proj_type, proj_flag);
                mainView.SetFileName(null);
                clearDirty();
                mainView.RefreshContents(false);
            }
        }

        /// <summary>
        /// 指定したファイルを開く
        /// </summary>
        /// <param name="fname">開くファイルの情報</param>
        protected void doOpenProj(string fname)
        {
            // The save prompt comes before the Open dialog, so cancelling the prompt never shows
            // the dialog.
            if (askIfDirty()) {
                if (fname == null)
                {
                    // プロジェクホファイルを開くのダイアログを表示する
                    OpenFileDialog ofdProjFile = new OpenFileDialog();
                    ofdProjFile.Filter = "Project Files (*.gp4)|*.gp4|all files (*.*)|*.*";
                    if (DialogResult.OK != ofdProjFile.ShowDialog())
                    {
                        return;
                    }
                    fname = ofdProjFile.FileName;
                }
                // Chunk definition import calls this method with true and then clears the file
                // name. Here false is passed, and on a zero result the opened path becomes the
                // save target.
                int rc = mainView.LoadProject(fname, false);
                if (rc == 0)
                {
                    mainView.SetFileName(fname);
                    clearDirty();
                    mainView.RefreshContents(false);
                }
            }
        }

        /// <summary>
        /// プロジェクトファイルを保存するを実行する
        /// </summary>
        /// <param name="save_as">「サブ名をつけて保存」をするかどうか</param>
        /// <param name="save_as_gp3">「サブ名をつけて保存」をする場合、プロジェクトファイルの拡張子を.gp4に固定するか.gp3に固定するか。</param>
        protected bool doSaveProj(bool save_as, bool save_as_gp3)
        {
            bool saved;
            SaveFileDialog dialog;
            string fileName = mainView.GetFileName();
            string projType = "gp4";
            if (save_as_gp3) {
                projType = "gp3";
            }
            // A dialog is needed for Save As or when the project has no file name yet; plain Save
            // of a named project writes straight to that path.
            if (save_as || (fileName == null)) {
                dialog = new SaveFileDialog();
                dialog.Filter = "Project Files (*.gp4)|*.gp4|all files (*.*)|*.*";
                if (save_as_gp3) {
                    // Only the visible filter text changes. The "gp3" format itself reaches
                    // SaveProjectFile through projType.
                    dialog.Filter = dialog.Filter.Replace("gp4", "gp3");
                }

                // Presets the dialog with the current name, which is null for an unnamed project.
                dialog.FileName = fileName;
                if (DialogResult.OK != dialog.ShowDialog()) {
                    // Cancelling returns false without saving, which askIfDirty passes on to stop
                    // its caller.
                    return false;
                }
                fileName = dialog.FileName;
            }
            int result = mainView.SaveProjectFile(fileName, projType);
            // Any nonzero result from SaveProjectFile is a failure. The file name and dirty mark are then
            // left as they were, so the data is not shown as saved.
            if (result != 0) {
                saved = false;
            }
            else {
                mainView.SetFileName(fileName);
                clearDirty();
                saved = true;
            }
            return saved;
        }

        protected  void doDebug()
        {
            // In this code it is called only from mitemDebug_Click, whose menu item initForm
            // removes from the Edit menu.
            mainView.NotifyCaption(null);
        }
    }
}
