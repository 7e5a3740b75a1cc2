/*
 * A Windows Forms editor window for parameter (.sfo) files. It hands loading, editing, validating,
 * saving and checking to an SfoMainView control, and keeps only the current file path and an
 * unsaved-changes flag itself. The constructor builds the designer layout, removes unused menu
 * items and hooks the view's Changed and FileDropped events. It then starts a blank document and
 * optionally opens a file. Menu, drag-drop and form-closing paths that would replace or discard
 * the document go through askIfDirty first, and the title bar is rebuilt whenever the path or the
 * flag changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using dll_prx;


namespace exe_sfo
{
	/// <summary>
	/// SFO エディタ GUI クラス
	/// </summary>
	public class SfoWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Path of the document being edited; null for a new, never-saved document, which makes any
		/// save show a file dialog.
		/// </summary>
		protected   string     mFileName;
		/// <summary>
		/// Set when the view raises Changed and cleared after new, a successful open or a
		/// successful sfo save; change it only through setDirty/clearDirty so the title stays in
		/// step.
		/// </summary>
		protected   bool       mDirty;

		private SfoMainView     mainView;
		private ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.Panel panel;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem mitemFile;
		private System.Windows.Forms.ToolStripMenuItem mitemNew;
		private System.Windows.Forms.ToolStripMenuItem mitemOpen;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
		private System.Windows.Forms.ToolStripMenuItem mitemSave;
		private System.Windows.Forms.ToolStripMenuItem mitemSaveAs;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mitemPrint;
		private System.Windows.Forms.ToolStripMenuItem mitemPrintPreview;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mitemExit;
		private System.Windows.Forms.ToolStripMenuItem mitemEdit;
		private System.Windows.Forms.ToolStripMenuItem mitemUndo;
		private System.Windows.Forms.ToolStripMenuItem mitemRedo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem mitemCut;
		private System.Windows.Forms.ToolStripMenuItem mitemCopy;
		private System.Windows.Forms.ToolStripMenuItem mitemPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem mitemSelectAll;
		private System.Windows.Forms.ToolStripMenuItem mitemTool;
		private System.Windows.Forms.ToolStripMenuItem mitemCheck;
		private System.Windows.Forms.ToolStripMenuItem mitemHelp;
		private System.Windows.Forms.ToolStripMenuItem mitemContent;
		private System.Windows.Forms.ToolStripMenuItem mitemIndex;
		private System.Windows.Forms.ToolStripMenuItem mitemSearch;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem mitemAbout;
		private System.Windows.Forms.ToolStripMenuItem mitemCommand;
		private System.Windows.Forms.ToolStripMenuItem mitemRelNote;
		private System.Windows.Forms.ToolStripMenuItem mitemSaveAsFssfo;
		private System.Windows.Forms.ToolStripMenuItem mitemUsrGuide;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripMenuItem mitemSaveAsSfx;
		private System.Windows.Forms.ToolStripMenuItem mitemSaveAsFssfo4;

		/// <summary>
		/// SfoWindow
		/// </summary>
		public SfoWindow(string fname)
		{
			mDirty = false;
			// Becomes true only after every constructor step succeeds; if any step throws, the
			// finally block disposes the half-built form before the exception propagates.
			bool no_throw = false;
			try
			{
				InitializeComponent();

				// 2 つ目のツールバーの位置を調整
				toolStrip2.Location = new Point(128*2+44, 0);

				// If icon extraction throws, the form keeps its default icon and construction
				// continues.
				try
				{
					// アイコンを読む
					this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location);
				}
				catch (System.SystemException) { }
				// Runs after the icon attempt, so the About item shows whichever icon the form
				// ended up with.
				mitemAbout.Image = Icon.ToBitmap();	// About でも同じアイコンを使う

				// mainView 初期化
				mainView.BindDropTargets(panel, mitemCommand, toolStrip1, toolStrip2, menuStrip1);
				// Hooked before doNewSfo and doOpenSfo run below; both call clearDirty after a
				// successful load, so Changed events raised while loading do not leave the flag
				// set.
				mainView.Changed += new EventHandler(onModified);
				mainView.FileDropped += new System.Windows.Forms.DragEventHandler(dragAndDropped);

				// フォームを調整
				mitemFile.DropDownItems.Remove(toolStripSeparator1);	// 区切りの横棒
				// The designer already hides these items; removing them detaches them from the
				// File and Help menus entirely.
				mitemFile.DropDownItems.Remove(mitemPrint);
				mitemFile.DropDownItems.Remove(mitemPrintPreview);
				mitemHelp.DropDownItems.Remove(mitemContent);
				mitemHelp.DropDownItems.Remove(mitemIndex);
				mitemHelp.DropDownItems.Remove(mitemSearch);
				mitemHelp.DropDownItems.Remove(toolStripSeparator5);	// 区切りの横棒

				// 基本的に SFO のみ出力すればいいので、今更 fssfo なんて
				// 出力する必要なくなったので、関連する項目を非表示にしておく
				mitemFile.DropDownItems.Remove(mitemSaveAsSfx);
				mitemFile.DropDownItems.Remove(mitemSaveAsFssfo);
				mitemFile.DropDownItems.Remove(mitemSaveAsFssfo4);

				// ヘルプボタン
				AppUtil.addHelpButton(menuStrip1, this.buttonHelp_Click);

				// 編集済みフラグをクリア
				this.clearDirty();

				// 画面初期化
				this.doNewSfo();
				// The flag was just cleared, so neither doNewSfo nor this doOpenSfo shows the save
				// prompt at startup.
				if (fname != null)
				{
					// Sfo ファイルを開く処理
					this.doOpenSfo(fname);
				}
				no_throw = true;
			}
			finally
			{
				if (!no_throw)
				{
					// Calls the base Dispose directly, so the override below and its
					// disposeComponents step are not run on this path.
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// "ファイルの内容に変更があったことを示すイベント"ハンドラ
		/// </summary>
		protected void onModified(object sender, EventArgs e)
		{
			this.setDirty();
		}

		/// <summary>
		/// ファイルの内容に変更があったかどうかを返す
		/// </summary>
		protected bool isDirty()
		{
			return mDirty;
		}

		/// <summary>
		/// ファイルの内容に変更があったことを記録する
		/// </summary>
		protected void setDirty()
		{
			mDirty = true;
			// Title is program name plus suffix, then " - name" when a path is set, then " *";
			// editing C:\x\a.sfo gives "<name><suffix> - a.sfo *".
			this.Text = AppUtil.progName() + AppUtil.progNameSuffix();
			if (mFileName != null)
			{
				this.Text += String.Format(" - {0}", Path.GetFileName(mFileName));
			}
			this.Text += " *";
		}

		/// <summary>
		/// ファイルの内容に変更がないことを記録する
		/// </summary>
		protected void clearDirty()
		{
			// Same title as setDirty without the trailing " *".
			mDirty = false;
			this.Text = AppUtil.progName() + AppUtil.progNameSuffix();
			if (mFileName != null)
			{
				this.Text += String.Format(" - {0}", Path.GetFileName(mFileName));
			}
		}

		/// <summary>
		/// ファイルの内容に変更があるかどうかを調べ、
		/// 変更があれば save するかどうかをきいたり、実際に save したりする。
		/// 
		/// ファイルの内容に変更がなければ何もせず true を返す。
		/// ファイルの内容に変更があって save をユーザが望んで実際に save し
		/// 正常に終了した場合も true を返す。
		/// ファイルの内容に変更があって save をユーザが望まなかった場合 true を返す。
		/// キャンセルされた場合 false を返す。
		/// ファイルの内容に変更があって save をユーザが望んで実際に save しようとしたが
		/// 正常に終了しなかった場合 false を返す。
		/// 
		/// SfoWindow を閉じようとしたときや、別のファイルを開こうとしたときに呼ばれる。
		/// 呼んだ側は、true が返ってきたら本来の操作を続行するが、
		/// false が返ってきたら本来の操作を中断する。
		/// 
		/// </summary>
		protected bool askIfDirty()
		{
			if (!isDirty()) return true;

			// A new, unsaved document passes null as the name to the message builder.
			string basename = (mFileName != null)?
				Path.GetFileName(mFileName) : null;

			// Button3 is Cancel, so pressing Enter neither saves nor discards.
			DialogResult r = MessageBox.Show(
				AppUtil.saveChangesMsgString(basename),
				AppUtil.progName(),
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button3);

			if (r == DialogResult.Cancel)
			{
				return false;
			}
			else if (r == DialogResult.No)
			{
				return true;
			}
			else /* r == DialogResult.Yes */
			{
				// Saves in place as sfo, showing a dialog only when there is no path yet; a
				// cancelled dialog, failed validation or failed write returns false so the caller
				// aborts.
				return doSaveSfo(false, "sfo");
			}
		}

		/// <summary>
		/// "新規作成"
		/// </summary>
		protected void doNewSfo()
		{
			if (!askIfDirty()) return;
			// Reloads the view through LoadParams(1024), then drops the path so the next save asks
			// for a file name.
			mainView.LoadParams(1024);
			mFileName = null;
			this.clearDirty();
		}

		/// <summary>
		/// "ファイルを開く"
		/// </summary>
		protected void doOpenSfo(string fname)
		{
			if (!askIfDirty()) return;

			if (fname == null)
			{
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Filter = "Param Files (*.sfo)|*.sfo|all files (*.*)|*.*";
				// Cancelling the dialog leaves the current document untouched.
				if (DialogResult.OK != ofd.ShowDialog()) return;
				fname = ofd.FileName;
			}
			// 0 means success; any other value shows an error and leaves mFileName and the dirty
			// flag as they were.
			switch (mainView.LoadSfo(fname))
			{
				case 0:
					mFileName = fname;
					// Text の更新
					this.clearDirty();
					break;
				default:
					MessageBox.Show(AppUtil.fileOpenFailedMsgString(fname),
						AppUtil.progName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					break;
			}
		}

		/// <summary>
		/// "上書き保存"/"別名保存"
		/// </summary>
		/// <remarks> Succeed なら true, Failed なら false </remarks>
		protected bool doSaveSfo(bool save_as, string fmt)
		{
			string fname = mFileName;
			// The dialog is pre-filled with the current path, or empty for a new document.
			if (save_as || fname == null)
			{
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.Filter = "Param Files (*.sfo)|*.sfo|all files (*.*)|*.*";
				sfd.FileName = fname;

				if (DialogResult.OK != sfd.ShowDialog()) return false;
				fname = sfd.FileName;
			}

			// GUI から GuiData へ読み取る
			if (!mainView.ValidateParams()) return false;
			if (0 != mainView.SaveSfo(fname, fmt))
			{
				MessageBox.Show(AppUtil.fileSaveFailedMsgString(fname),
				AppUtil.progName(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}

			// Only sfo saves adopt the new path and clear the flag; other formats write a file
			// without changing the current path or flag.
			if (String.Compare(fmt, "sfo") == 0)
			{
				mFileName = fname;
				// Text の更新
				this.clearDirty();
				// Succeed なら, 保存した *.sfo ファイルをオープンしてチェックする
				this.doCheckSfo(fname);
			}
			return true;
		}

		/// <summary>
		/// "Check *.sfo"
		/// </summary>
		protected void doCheckSfo(string fname)
		{
			// The menu check (fname null) checks all fields; the automatic check after a save
			// passes the saved path and leaves this false.
			bool doAllFields = false;
			if (fname == null)
			{
				OpenFileDialog ofd = new OpenFileDialog();
				ofd.Filter = "Param Files (*.sfo)|*.sfo|all files (*.*)|*.*";
				if (DialogResult.OK != ofd.ShowDialog()) return;
				fname = ofd.FileName;
				doAllFields = true;
			}
			mainView.CheckSfo(fname, doAllFields);
		}

		/// <summary>
		/// DragAndDrop イベントハンドラ
		/// </summary>
		protected void dragAndDropped(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only the first dropped file is used, and it goes through doOpenSfo so the
			// unsaved-changes prompt still applies.
			string[] fnames = (string[])e.Data.GetData(DataFormats.FileDrop);
			this.doOpenSfo(fnames[0]);
		}

		// Visual Studio 用データ (.NET)
		#region Windows Form Designer generated code

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		// 使用されているリソースに後処理を実行します。
		private void disposeComponents()
		{
			// Stays null unless designer code assigns a container.
			if (components != null)
			{
				components.Dispose();
			}
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SfoWindow));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.mainView = new SfoMainView();
            this.panel = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mitemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.mitemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemSaveAsFssfo = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemSaveAsFssfo4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemSaveAsSfx = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemTool = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemContent = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mitemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemRelNote = new System.Windows.Forms.ToolStripMenuItem();
            this.mitemUsrGuide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.LeftToolStripPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitter1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.mainView);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panel);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(656, 626);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // toolStripContainer1.LeftToolStripPanel
            // 
            this.toolStripContainer1.LeftToolStripPanel.Controls.Add(this.toolStrip1);
            this.toolStripContainer1.LeftToolStripPanel.Controls.Add(this.toolStrip2);
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(912, 652);
            this.toolStripContainer1.TabIndex = 1;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 502);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(656, 3);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // mainView
            // 
            this.mainView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainView.Location = new System.Drawing.Point(0, 502);
            this.mainView.Name = "mainView";
            this.mainView.Size = new System.Drawing.Size(656, 124);
            this.mainView.TabIndex = 0;
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.MinimumSize = new System.Drawing.Size(200, 200);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(656, 502);
            this.panel.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.MinimumSize = new System.Drawing.Size(128, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(128, 626);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Location = new System.Drawing.Point(128, 0);
            this.toolStrip2.MinimumSize = new System.Drawing.Size(128, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(128, 626);
            this.toolStrip2.Stretch = true;
            this.toolStrip2.TabIndex = 1;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemFile,
            this.mitemEdit,
            this.mitemCommand,
            this.mitemTool,
            this.mitemHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.ShowItemToolTips = true;
            this.menuStrip1.Size = new System.Drawing.Size(912, 26);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mitemFile
            // 
            this.mitemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemNew,
            this.mitemOpen,
            this.toolStripSeparator,
            this.mitemSave,
            this.mitemSaveAs,
            this.mitemSaveAsFssfo,
            this.mitemSaveAsFssfo4,
            this.mitemSaveAsSfx,
            this.toolStripSeparator1,
            this.mitemPrint,
            this.mitemPrintPreview,
            this.toolStripSeparator2,
            this.mitemExit});
            this.mitemFile.Name = "mitemFile";
            this.mitemFile.Size = new System.Drawing.Size(57, 22);
            this.mitemFile.Text = "File(&F)";
            // 
            // mitemNew
            // 
            this.mitemNew.Image = ((System.Drawing.Image)(resources.GetObject("mitemNew.Image")));
            this.mitemNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemNew.Name = "mitemNew";
            this.mitemNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mitemNew.Size = new System.Drawing.Size(232, 22);
            this.mitemNew.Text = "New Param file(&N)";
            this.mitemNew.Click += new System.EventHandler(this.mitemNew_Click);
            // 
            // mitemOpen
            // 
            this.mitemOpen.Image = ((System.Drawing.Image)(resources.GetObject("mitemOpen.Image")));
            this.mitemOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemOpen.Name = "mitemOpen";
            this.mitemOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mitemOpen.Size = new System.Drawing.Size(232, 22);
            this.mitemOpen.Text = "Open(&O)";
            this.mitemOpen.Click += new System.EventHandler(this.mitemOpen_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(229, 6);
            // 
            // mitemSave
            // 
            this.mitemSave.Image = ((System.Drawing.Image)(resources.GetObject("mitemSave.Image")));
            this.mitemSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemSave.Name = "mitemSave";
            this.mitemSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mitemSave.Size = new System.Drawing.Size(232, 22);
            this.mitemSave.Text = "Save(&S)";
            this.mitemSave.Click += new System.EventHandler(this.mitemSave_Click);
            // 
            // mitemSaveAs
            // 
            this.mitemSaveAs.Name = "mitemSaveAs";
            this.mitemSaveAs.Size = new System.Drawing.Size(232, 22);
            this.mitemSaveAs.Text = "Save as(&A) ...";
            this.mitemSaveAs.Click += new System.EventHandler(this.mitemSave_Click);
            // 
            // mitemSaveAsFssfo
            // 
            this.mitemSaveAsFssfo.Name = "mitemSaveAsFssfo";
            this.mitemSaveAsFssfo.Size = new System.Drawing.Size(232, 22);
            this.mitemSaveAsFssfo.Text = "*Save as fssfo ...";
            this.mitemSaveAsFssfo.Visible = false;
            this.mitemSaveAsFssfo.Click += new System.EventHandler(this.mitemSave_Click);
            // 
            // mitemSaveAsFssfo4
            // 
            this.mitemSaveAsFssfo4.Name = "mitemSaveAsFssfo4";
            this.mitemSaveAsFssfo4.Size = new System.Drawing.Size(232, 22);
            this.mitemSaveAsFssfo4.Text = "*Save as fssfo4 ...";
            this.mitemSaveAsFssfo4.Visible = false;
            this.mitemSaveAsFssfo4.Click += new System.EventHandler(this.mitemSave_Click);
            // 
            // mitemSaveAsSfx
            // 
            this.mitemSaveAsSfx.Name = "mitemSaveAsSfx";
            this.mitemSaveAsSfx.Size = new System.Drawing.Size(232, 22);
            this.mitemSaveAsSfx.Text = "*Save as sfx ...";
            this.mitemSaveAsSfx.Visible = false;
            this.mitemSaveAsSfx.Click += new System.EventHandler(this.mitemSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(229, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // mitemPrint
            // 
            this.mitemPrint.Image = ((System.Drawing.Image)(resources.GetObject("mitemPrint.Image")));
            this.mitemPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemPrint.Name = "mitemPrint";
            this.mitemPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.mitemPrint.Size = new System.Drawing.Size(232, 22);
            this.mitemPrint.Text = "印刷(&P)";
            this.mitemPrint.Visible = false;
            // 
            // mitemPrintPreview
            // 
            this.mitemPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("mitemPrintPreview.Image")));
            this.mitemPrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemPrintPreview.Name = "mitemPrintPreview";
            this.mitemPrintPreview.Size = new System.Drawing.Size(232, 22);
            this.mitemPrintPreview.Text = "印刷プレビュー(&V)";
            this.mitemPrintPreview.Visible = false;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(229, 6);
            // 
            // mitemExit
            // 
            this.mitemExit.Name = "mitemExit";
            this.mitemExit.Size = new System.Drawing.Size(232, 22);
            this.mitemExit.Text = "Exit(&X)";
            this.mitemExit.Click += new System.EventHandler(this.mitemExit_Click);
            // 
            // mitemEdit
            // 
            this.mitemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemUndo,
            this.mitemRedo,
            this.toolStripSeparator3,
            this.mitemCut,
            this.mitemCopy,
            this.mitemPaste,
            this.toolStripSeparator4,
            this.mitemSelectAll});
            this.mitemEdit.Name = "mitemEdit";
            this.mitemEdit.Size = new System.Drawing.Size(59, 22);
            this.mitemEdit.Text = "Edit(&E)";
            // 
            // mitemUndo
            // 
            this.mitemUndo.Enabled = false;
            this.mitemUndo.Name = "mitemUndo";
            this.mitemUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.mitemUndo.Size = new System.Drawing.Size(172, 22);
            this.mitemUndo.Text = "Undo(&U)";
            // 
            // mitemRedo
            // 
            this.mitemRedo.Enabled = false;
            this.mitemRedo.Name = "mitemRedo";
            this.mitemRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.mitemRedo.Size = new System.Drawing.Size(172, 22);
            this.mitemRedo.Text = "Redo(&R)";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(169, 6);
            // 
            // mitemCut
            // 
            this.mitemCut.Enabled = false;
            this.mitemCut.Image = ((System.Drawing.Image)(resources.GetObject("mitemCut.Image")));
            this.mitemCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemCut.Name = "mitemCut";
            this.mitemCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.mitemCut.Size = new System.Drawing.Size(172, 22);
            this.mitemCut.Text = "Cut(&T)";
            // 
            // mitemCopy
            // 
            this.mitemCopy.Enabled = false;
            this.mitemCopy.Image = ((System.Drawing.Image)(resources.GetObject("mitemCopy.Image")));
            this.mitemCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemCopy.Name = "mitemCopy";
            this.mitemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.mitemCopy.Size = new System.Drawing.Size(172, 22);
            this.mitemCopy.Text = "Copy(&C)";
            // 
            // mitemPaste
            // 
            this.mitemPaste.Enabled = false;
            this.mitemPaste.Image = ((System.Drawing.Image)(resources.GetObject("mitemPaste.Image")));
            this.mitemPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mitemPaste.Name = "mitemPaste";
            this.mitemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.mitemPaste.Size = new System.Drawing.Size(172, 22);
            this.mitemPaste.Text = "Paste(&P)";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(169, 6);
            // 
            // mitemSelectAll
            // 
            this.mitemSelectAll.Enabled = false;
            this.mitemSelectAll.Name = "mitemSelectAll";
            this.mitemSelectAll.Size = new System.Drawing.Size(172, 22);
            this.mitemSelectAll.Text = "Select All(&A)";
            // 
            // mitemCommand
            // 
            this.mitemCommand.Name = "mitemCommand";
            this.mitemCommand.Size = new System.Drawing.Size(98, 22);
            this.mitemCommand.Text = "Command(&C)";
            // 
            // mitemTool
            // 
            this.mitemTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemCheck});
            this.mitemTool.Name = "mitemTool";
            this.mitemTool.Size = new System.Drawing.Size(62, 22);
            this.mitemTool.Text = "Tool(&T)";
            // 
            // mitemCheck
            // 
            this.mitemCheck.Name = "mitemCheck";
            this.mitemCheck.Size = new System.Drawing.Size(197, 22);
            this.mitemCheck.Text = "Check Param File ... ";
            this.mitemCheck.Click += new System.EventHandler(this.mitemCheck_Click);
            // 
            // mitemHelp
            // 
            this.mitemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitemContent,
            this.mitemIndex,
            this.mitemSearch,
            this.toolStripSeparator5,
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
            this.mitemContent.Size = new System.Drawing.Size(217, 22);
            this.mitemContent.Text = "内容(&C)";
            this.mitemContent.Visible = false;
            // 
            // mitemIndex
            // 
            this.mitemIndex.Name = "mitemIndex";
            this.mitemIndex.Size = new System.Drawing.Size(217, 22);
            this.mitemIndex.Text = "インデックス(&I)";
            this.mitemIndex.Visible = false;
            // 
            // mitemSearch
            // 
            this.mitemSearch.Name = "mitemSearch";
            this.mitemSearch.Size = new System.Drawing.Size(217, 22);
            this.mitemSearch.Text = "検索(&S)";
            this.mitemSearch.Visible = false;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(214, 6);
            this.toolStripSeparator5.Visible = false;
            // 
            // mitemAbout
            // 
            this.mitemAbout.Name = "mitemAbout";
            this.mitemAbout.Size = new System.Drawing.Size(217, 22);
            this.mitemAbout.Text = "About(&A)...";
            this.mitemAbout.Click += new System.EventHandler(this.mitemAbout_Click);
            // 
            // mitemRelNote
            // 
            this.mitemRelNote.Name = "mitemRelNote";
            this.mitemRelNote.Size = new System.Drawing.Size(217, 22);
            this.mitemRelNote.Text = "Release Notes(&R)...";
            this.mitemRelNote.Click += new System.EventHandler(this.mitemRelNote_Click);
            // 
            // mitemUsrGuide
            // 
            this.mitemUsrGuide.Name = "mitemUsrGuide";
            this.mitemUsrGuide.Size = new System.Drawing.Size(217, 22);
            this.mitemUsrGuide.Text = "User\'s Guide(&U)...";
            this.mitemUsrGuide.Click += new System.EventHandler(this.mitemUsrGuide_Click);
            // 
            // SfoWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(912, 652);
            this.Controls.Add(this.toolStripContainer1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "SfoWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SfoWindow_FormClosing);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		private void mitemNew_Click(object sender, System.EventArgs e)
		{
			this.doNewSfo();
		}

		private void mitemOpen_Click(object sender, System.EventArgs e)
		{
			this.doOpenSfo(null);
		}

		private void mitemSave_Click(object sender, System.EventArgs e)
		{
			// Several menu items share this handler; sender selects the format, and any other
			// sender, such as Save, does an in-place sfo save.
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			if (mitemSaveAs == mi)
			{
				doSaveSfo(true, "sfo");
			}
			else if (mitemSaveAsFssfo == mi)
			{
				doSaveSfo(true, "fssfo");
			}
			else if (mitemSaveAsFssfo4 == mi)
			{
				doSaveSfo(true, "fssfo4");
			}
			else if (mitemSaveAsSfx == mi)
			{
				doSaveSfo(true, "sfx");
			}
			else
			{
				doSaveSfo(false, "sfo");
			}
		}

		private void mitemExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void mitemCheck_Click(object sender, System.EventArgs e)
		{
			doCheckSfo(null);
		}

		private void mitemAbout_Click(object sender, System.EventArgs e)
		{
            VersionDialog dlg = new VersionDialog();
			dlg.ShowDialog();
			// ShowDialog does not dispose a modal form, so it is disposed explicitly after it
			// closes.
			dlg.Dispose();
		}

		private void mitemRelNote_Click(object sender, System.EventArgs e)
		{
            AppUtil.dispUsrGuide(15999);
		}

		private void mitemUsrGuide_Click(object sender, System.EventArgs e)
		{
            AppUtil.dispUsrGuide(15001);
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			mainView.ShowCategoryHelp();
		}

		private void SfoWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Cancel in the prompt, a cancelled save dialog or a failed save keeps the window
			// open.
			if (!askIfDirty()) e.Cancel = true;
		}

		/// <summary>
		/// When disposing, designer components are released first and the base Dispose still runs
		/// if that throws; the finalizer path only calls the base.
		/// </summary>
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
	}
}
