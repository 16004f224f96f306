/*
 * Main window of a catalog manager, built around a grid of thumbnail panels (CpBoard) that shows a
 * CiData catalog. The constructor reads settings from an INI-style profile under the user's
 * application-data folder into fields, creates the catalog object, attaches it to the board and
 * sizes the window to the saved panel grid. Load resets the menu and find state and takes a
 * catalog path from the command line, which Shown then opens once the window is on screen.
 * FormClosing refuses to close while the worker window is open and asks about unsaved changes;
 * FormClosed writes the cached settings back to the profile. Resize snaps the window to whole
 * panels, drag and drop adds files or copies and moves items, and ProcessCmdKey maps keys to menu
 * clicks and board navigation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Win32 = Factory7.Win32;
using System.ComponentModel;
using System.Linq;

namespace Priverix
{
    public partial class Form1 : Form
    {
        private System.ComponentModel.IContainer components;
        /* *****************************************
         * const
         ******************************************* */
        const int	MAX_HISTORY = 10;
        /// <summary>
        /// Removal flags are bits meant to be ORed: REMOVE_ORIGINALFILE (4096) joins one selection
        /// flag, so Ctrl+Delete passes 4096|1 = 4097 and Ctrl+Shift+Delete passes 4096|2 = 4098.
        /// </summary>
        const int	REMOVE_LEFTSELITEM = 1;
        const int	REMOVE_MARKEDITEM  = 2;
        const int	REMOVE_ORIGINALFILE = 4096;
        const int	WORKID_ADDITEM          = 1;
        const int	WORKID_FOLDERSEARCH     = 2;
        const int	WORKID_REBUILDTHUMB     = 3;
        const int	WORKID_EXISTCHECK       = 4;
        const int	WORKID_ORGFILECPMV      = 5;
        /* *****************************************
         * フィールド群
         ******************************************* */
        string		m_appModnm = "";
        /// <summary>
        /// Combined with m_cmntitle into the window caption as "{0} [ {1} ]", so a fresh window
        /// reads "カタログマネージャ5 [ 無題 ]".
        /// </summary>
        string		m_appTitle = "カタログマネージャ5";
        /// <summary>
        /// Catalog path taken from the first command-line argument in Form1_Load; Form1_Shown opens
        /// it only when it is not empty.
        /// </summary>
        string		m_cmnfile = "";
        string		m_cmntitle = "無題";
        string		m_cmnfile_candidate = "";	// をメニューバーの履歴登録候補として保持する
        /// <summary>
        /// Full path of the profile file, fixed in the constructor before any setting is read.
        /// </summary>
        string		m_profile = "";
        string      m_path_appdata;
        FileSystemWatcher m_allexit_watcher;
        string		m_path_opencmn;
        string		m_path_savecmn;
        string		m_path_addfile;
        string		m_path_xcgfile;
        string		m_path_orgcpmv;
        int			m_sort_order = 0;
        int			m_backcolor_mode = 0;
        bool		m_upper_cmnext;
        /// <summary>
        /// Panel columns and rows from the profile (defaults 6 and 3), used to size the board at
        /// startup and written back in Form1_FormClosed.
        /// </summary>
        int         m_pnlx;
        int         m_pnly;
        /// <summary>
        /// Catalog data shared with the board through CpBoard.AttachedCiData; its Touched flag
        /// decides whether closing asks about saving.
        /// </summary>
        CiData		m_cidata = null;
		FormFind	m_formfind = null;
		Point       m_formfind_location = new Point();
		/// <summary>
		/// Non-null while the worker window is open; closing is then refused and Form1_Move keeps
		/// that window following this one.
		/// </summary>
		FormWorker  m_formworker;
		// ToolStripItem関係
		ToolStripSeparator mnu_history_separator = new ToolStripSeparator();
		/// <summary>
		/// Holds MAX_HISTORY (10) menu items built once in the constructor, each routed to
		/// mnu_history_n_Click.
		/// </summary>
		List<ToolStripMenuItem>	mnu_history_list = new List<ToolStripMenuItem>();
		List<string>            m_history_cmnlist = new List<string>();
		List<string>            m_find_textlist = new List<string>();
		FindCondition           m_find_condition;
		/// <summary>
		/// Set to -1 in Form1_Load, before any find has run.
		/// </summary>
		int                     m_lastfind_index;
		// 図形追加・検索問い合わせ仲介用
		List<AddSpec>           m_list_addspec = new List<AddSpec>();
		List<ResultNotify>		m_list_notify = new List<ResultNotify>();
		string                  m_errmsg = "";
        /* 動的プロパティ等々 */
        Point       m_audio_location;
        int         m_audio_volume;
        Point       m_video_location;
        int         m_video_volume;
        Size        m_video_panelsize;
        int         m_video_viewtype;    /* 0:NORMAL 1:MAXIMIZE */
        int			m_mainform_hide;
		/* screen saver suppressor */
		bool									m_inhibitss_sld;
		bool									m_inhibitss_vdo;
		/*  */
		CiHeader.SlideParamStruct				m_default_slideparam;
		System.Drawing.Printing.PrinterSettings m_printersettings;
		bool                    m_print_cmnname;
		bool                    m_print_title;
		bool                    m_print_datetime;
		bool                    m_print_pageno;
		/// <summary>
		/// Both reset to 0 in the constructor.
		/// </summary>
		int						m_printnow_index;
		int						m_printnow_page;
		/* *****************************************
         * コントロール群
         ******************************************* */
		private MenuStrip menuStrip1;
		private ToolStrip toolStrip1;
		private StatusStrip statusStrip1;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem mnu_exit;
		private ToolStripButton toolStripButton_New;
		private ToolStripButton toolStripButton_Open;
		private ToolStripStatusLabel toolStripStatusLabel_Size;
		private ToolStripStatusLabel toolStripStatusLabel_Bpp;
		private ToolStripStatusLabel toolStripStatusLabel_State;
		private ToolStripSeparator toolStripSeparatorB1;
		private ToolStripMenuItem mnu_open;
		private ToolStripSeparator toolStripSeparatorM11;
		private ToolStripMenuItem mnu_allexit;
		private CPanelBoard CpBoard;
		private ToolStripButton toolStripButton_Save;
		private ToolStripButton toolStripButton_Exit;
		private ToolStripButton toolStripButton_Option;
		private ToolStripButton toolStripButton_Print;
		private ToolStripButton toolStripButton_Sort1;
		private ToolStripButton toolStripButton_Sort2;
		private ToolStripSplitButton toolStripSplitButton_SortOrder;
		private ToolStripSeparator toolStripSeparatorB2;
		private ToolStripButton toolStripButton_PrevPage;
		private ToolStripButton toolStripButton_NextPage;
		private ToolStripSeparator toolStripSeparatorB3;
		private ToolStripButton toolStripButton_View;
		private ToolStripSplitButton toolStripSplitButton_Play;
		private ToolStripMenuItem mnu_new;
		private ToolStripMenuItem mnu_saveas;
		private ToolStripMenuItem mnu_save;
		private ToolStripMenuItem mnu_print;
		private ToolStripSeparator toolStripSeparatorM12;
		private ToolStripMenuItem mnu_merge;
		private ToolStripMenuItem mnu_history;
		private ToolStripSeparator toolStripSeparatorM13;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripMenuItem toolStripMenuItem4;
		private ToolStripMenuItem toolStripMenuItem5;
		private ToolStripMenuItem btnmnu_ascending;
		private ToolStripMenuItem btnmnu_descending;
		private ImageList imageList_button_sort;
		private ToolStripMenuItem mnu_printpreview;
		private ToolStripMenuItem mnu_printconfig;
		private ToolStripMenuItem mnu_itemedit;
		private ToolStripSeparator toolStripSeparator_M21;
		private ToolStripMenuItem mnu_itemadd;
		private ToolStripMenuItem mnu_itemdelete;
		private ToolStripMenuItem mnu_itemcopy;
		private ToolStripMenuItem mnu_itempaste;
		private ToolStripSeparator toolStripSeparator_M22;
		private ToolStripMenuItem mnu_itemsort;
		private ToolStripMenuItem mnu_itemmark;
		private ToolStripMenuItem mnu_markplane;
		private ToolStripSeparator toolStripSeparator_M23;
		private ToolStripMenuItem mnu_saveindex;
		private ToolStripMenuItem mnu_markplane_1;
		private ToolStripMenuItem mnu_markplane_2;
		private ToolStripMenuItem mnu_markplane_3;
		private ToolStripMenuItem mnu_markplane_x;
		private ToolStripMenuItem mnu_prevpage;
		private ToolStripMenuItem mnu_nextpage;
		private ToolStripMenuItem mnu_toppage;
		private ToolStripMenuItem mnu_lastpage;
		private ToolStripSeparator toolStripSeparator_M41;
		private ToolStripMenuItem mnu_view;
		private ToolStripMenuItem mnu_viewext;
		private ToolStripMenuItem mnu_startslide;
		private ToolStripMenuItem mnu_sort_byname;
		private ToolStripMenuItem mnu_sort_byext;
		private ToolStripMenuItem mnu_sort_bycomment;
		private ToolStripMenuItem mnu_sort_bysavedindex;
		private ToolStripMenuItem mnu_markallon;
		private ToolStripMenuItem mnu_markalloff;
		private ToolStripSeparator toolStripSeparator_M2S1;
		private ToolStripMenuItem mnu_delmarkeditem;
		private ToolStripMenuItem mnu_copymarkeditem;
		private ToolStripMenuItem mnu_movemarkeditem;
		private ToolStripMenuItem btnmnu_effect_overwrap;
		private ToolStripMenuItem btnmnu_effect_fadein;
		private ToolStripMenuItem btnmnu_effect_fadeout;
		private ToolStripMenuItem btnmnu_effect_fadeinout;
		private ToolStripMenuItem btnmnu_effect_mosaic;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem btnmnu_play_all;
		private ToolStripMenuItem btnmnu_play_marked;
		private ToolStripMenuItem btnmnu_play_nomarked;
		private ToolStripMenuItem btnmnu_effect_nop;
		private ToolStripMenuItem mnu_about;
		private ToolStripSeparator toolStripSeparator_M51;
		private ToolStripMenuItem mnu_volcopen;
		private ToolStripMenuItem mnu_option;
		private ToolStripMenuItem mnu_history_clear;
		private ToolStripMenuItem mnu_comment_export;
		private ToolStripMenuItem mnu_comment_import;
		private ToolStripMenuItem mnu_comment_copy;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem mnu_find;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem mnu_orgfile_exist;
		private ToolStripMenuItem mnu_rebuild_thumb;
		private BackgroundWorker backgroundWorker1;
		private BackgroundWorker backgroundWorker2;
		private BackgroundWorker backgroundWorker3;
		private ToolStripMenuItem mnu_shellopen;
		private BackgroundWorker backgroundWorker4;
		/* *****************************************
         * コンストラクタ
         ******************************************* */
		public Form1()
        {
            // このメソッドは Windows フォーム デザイナで必要です。
            this.InitializeComponent();

            // The settings folder sits under the roaming ApplicationData folder, and the profile
            // file Priverix.ini sits inside it.
            m_path_appdata = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                @"SampleWorks\Priverix");
            m_profile = Path.Combine(m_path_appdata, "Priverix.ini");

            // The folder must exist before any profile read or write; CreateDirectory also creates
            // any missing parent folders.
            if( ! Directory.Exists( m_path_appdata ) ){
                Directory.CreateDirectory( m_path_appdata );
            }
            /* profileから読み込む値は逐次変数にキャッシュ */
            m_pnlx    = Win32.CsWin32.CsGetProfile("Panel", "DefSizeX", 6, m_profile);
            m_pnly    = Win32.CsWin32.CsGetProfile("Panel", "DefSizeY", 3, m_profile);
            m_path_opencmn = Win32.CsWin32.CsGetProfile("InitialPath", "OpenCmn", "", m_profile);
            m_path_savecmn = Win32.CsWin32.CsGetProfile("InitialPath", "SaveCmn", "", m_profile);
            m_path_addfile = Win32.CsWin32.CsGetProfile("InitialPath", "AddFile", "", m_profile);
            m_path_xcgfile = Win32.CsWin32.CsGetProfile("InitialPath", "XcgFile", "", m_profile);
            // The literal given as the third argument has the same type as the field being filled:
            // int for sizes and modes, string for paths, bool for options.
            m_upper_cmnext = Win32.CsWin32.CsGetProfile("Option", "SaveCmnIsUpperExt", true, m_profile);
            m_backcolor_mode = Win32.CsWin32.CsGetProfile("Option", "ThumbBackColorMode", 0, m_profile);
            m_inhibitss_sld = Win32.CsWin32.CsGetProfile("Option", "InhibitScreenSaverSlideOn", false, m_profile);
            m_inhibitss_vdo = Win32.CsWin32.CsGetProfile("Option", "InhibitScreenSaverVdoPlay", false, m_profile);
            /* 動的プロパティ等の復旧 */
            int tmpX;
            int tmpY;
            tmpX = Win32.CsWin32.CsGetProfile("AudioPlayer", "Left", 0, m_profile);
            tmpY = Win32.CsWin32.CsGetProfile("AudioPlayer", "Top", 0, m_profile);
            m_audio_location = new Point(tmpX, tmpY);
            m_audio_volume = Win32.CsWin32.CsGetProfile("AudioPlayer", "Volume", 0, m_profile);
            tmpX = Win32.CsWin32.CsGetProfile("VideoPlayer", "Left", 0, m_profile);
            tmpY = Win32.CsWin32.CsGetProfile("VideoPlayer", "Top", 0, m_profile);
            m_video_location = new Point(tmpX, tmpY);
            int video_width = Win32.CsWin32.CsGetProfile("VideoPlayer", "Width", 640, m_profile);
            int video_height = Win32.CsWin32.CsGetProfile("VideoPlayer", "Height", 480, m_profile);
            m_video_panelsize = new Size(video_width, video_height);
            // The video view type always starts at 0 (NORMAL); it is neither read from the profile
            // nor saved.
            m_video_viewtype = 0;
            m_video_volume = Win32.CsWin32.CsGetProfile("VideoPlayer", "Volume", 0, m_profile);
			/* 印刷設定取得 */
            m_print_cmnname   = Win32.CsWin32.CsGetProfile("Print", "PrintCmnName", true, m_profile);
            m_print_title     = Win32.CsWin32.CsGetProfile("Print", "PrintPanelTitle", true, m_profile);
            m_print_datetime  = Win32.CsWin32.CsGetProfile("Print", "PrintDateTime", false, m_profile);
            m_print_pageno    = Win32.CsWin32.CsGetProfile("Print", "PrintpageNumber", false, m_profile);
			m_printnow_index = 0;
			m_printnow_page = 0;
			/* スライド指定のデフォルト値取得 */
			m_default_slideparam.SlideAuto    = Win32.CsWin32.CsGetProfile("DefaultSlideParam", "SlideAuto", 1, m_profile);
			m_default_slideparam.SlideLoop    = Win32.CsWin32.CsGetProfile("DefaultSlideParam", "SlideLoop", 0, m_profile);
			m_default_slideparam.SlideCursor  = Win32.CsWin32.CsGetProfile("DefaultSlideParam", "SlideCursor", 1, m_profile);
			// Read as an int with a default of 300 and cast to uint; Form1_FormClosed casts it
			// back to int when saving.
			m_default_slideparam.SlideHoldmsec= (uint)Win32.CsWin32.CsGetProfile("DefaultSlideParam", "SlideHoldmsec", 300, m_profile);
			m_default_slideparam.SlideCenter  = Win32.CsWin32.CsGetProfile("DefaultSlideParam", "SlideCenter", 1, m_profile);
			m_default_slideparam.SlideClear   = Win32.CsWin32.CsGetProfile("DefaultSlideParam", "SlideClear", 1, m_profile);
			m_default_slideparam.SlideZoom    = Win32.CsWin32.CsGetProfile("DefaultSlideParam", "SlideZoom", 1, m_profile);
			m_default_slideparam.SlideTopMost = Win32.CsWin32.CsGetProfile("DefaultSlideParam", "SlideTopMost", 0, m_profile);
			// Gamma is set to 1.0 first, so it stays 1.0 if reading or parsing the profile string
			// throws; the empty catch swallows that exception, including the FormatException from
			// bad text.
			m_default_slideparam.SlideGamma   = 1.0;
			try {
				string defsldparam;
				defsldparam = Win32.CsWin32.CsGetProfile("DefaultSlideParam", "SlideGamma", "1.0", m_profile);
				// double.Parse uses the current culture, while the value is saved with the "R"
				// round-trip format.
				m_default_slideparam.SlideGamma = double.Parse(defsldparam);
			}
			catch {
			}
			/* ここからカタログ用のデータ、および制御用変数の初期化 */
            m_cidata = new CiData( m_default_slideparam );
            CpBoard.AttachedCiData = m_cidata;
            /* プロファイルパラメータのパネル寸法で窓の寸法を初期設定する */
            Size boardsz = CPanelBoard.GetBoardSize(m_pnlx, m_pnly);
            int subw = boardsz.Width - CpBoard.Width;
            int subh = boardsz.Height - CpBoard.Height;
            this.Size = new Size( (this.Width + subw), (this.Height + subh) );
            /* CPanelBoard寸法をプロファイルパラメータに従って初期化する */
            CpBoard.ResetBoardPanel(true, m_pnlx, m_pnly);
            /* menustrip上の動的メニュー項目をリストの要素数分だけ生成する */
            for (int i=0; i<MAX_HISTORY; i++)
            {
                /* 形はコンストラクタでこしらえておく。設定は必要に応じて適時にー */
                ToolStripMenuItem itm = new ToolStripMenuItem("");
                itm.Click += new EventHandler(mnu_history_n_Click);
                mnu_history_list.Add(itm);
            }
            /* 初期化完了 */
            this.Text = string.Format("{0} [ {1} ]", m_appTitle, m_cmntitle);
            m_path_orgcpmv = "";
            m_mainform_hide = 0;
            // Passes the saved background-colour mode to the static CiImaging setting used for
            // thumbnails.
            CiImaging.ThumbBackColorMode = m_backcolor_mode;
        }
        /* *****************************************
         * イベントハンドラ
         ******************************************* */
        private void Form1_Load(object sender, EventArgs e)
        {
            /* responding [menu-bar history] and [button state] */
            _InitMenuOpenHistory();
            _SetMenuButtonState();
			/* FindのOption初期化 */
			m_find_textlist = new List<string>();
			m_find_condition = FindCondition.FC_DEFAULT;
			m_formfind_location = Point.Empty;
			m_lastfind_index = -1;
            /* 動的に親プロセスフルパスを取得する */
            m_appModnm = Application.ExecutablePath;
            _WatchAllExit();
            /* コマンドラインにカタログファイルパスが指定されていたら初期オープンする */
            string[] args = System.Environment.GetCommandLineArgs();
            if( args.Length > 1 ){
                m_cmnfile = args[1];
            }
        }
        private void Form1_Shown(object sender, System.EventArgs e)
        {
            // Lets pending paint messages draw the window before a possibly long catalog open
            // starts.
            Application.DoEvents();    // to show various monitors
            // 初期オープンが必要になったら、ここに記述する
            if( m_cmnfile != "" ){
                _OpenCMN(m_cmnfile);
            }
        }
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            /* ワーカー窓が開状態の場合は終了要求を引っ込めてビープする。 */
            if (m_formworker != null){
                Win32.CsWin32.CsBeep(Factory7.MbSounds.MB_ICONEXCLAMATION);
                e.Cancel = true;
                return;
            }
            /* カタログが無変更でも余分な確認は行わず、変更状態の場合のみ内容の保存を問う */
            if (m_cidata.Touched == true && e.CloseReason == CloseReason.UserClosing)
            {
                // The question asks whether to exit without saving: Yes closes and discards
                // changes, No saves first, Cancel keeps the window open.
                string message = "カタログの内容が変更されています。変更を保存せずに終了してもよろしいですか？　";
                string cap = "カタログマネージャの終了";
                DialogResult dlgrslt;

                // Button1 (Yes) is the default, so pressing Enter exits without saving.
                dlgrslt = MessageBox.Show(
                        this,
                        message,
                        cap,
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1
                    );
                if (dlgrslt == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (dlgrslt == DialogResult.No )
                {
                    /* 保存できなかった場合は終了を取りやめる */
                    this.mnu_save.PerformClick();
                    if (m_cidata.Touched == true)
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    /* Yes：なにもしない */
                }
            }
        }
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Writes every cached setting back to the profile in one pass; the InitialPath entries
            // read in the constructor are not written here.
            Win32.CsWin32.CsWriteProfile("Option", "SaveCmnIsUpperExt", m_upper_cmnext, m_profile);
            Win32.CsWin32.CsWriteProfile("Option", "ThumbBackColorMode", m_backcolor_mode, m_profile);
            Win32.CsWin32.CsWriteProfile("Option", "InhibitScreenSaverSlideOn", m_inhibitss_sld, m_profile);
            Win32.CsWin32.CsWriteProfile("Option", "InhibitScreenSaverVdoPlay", m_inhibitss_vdo, m_profile);
            /* 動的プロパティ等 */
            Win32.CsWin32.CsWriteProfile("AudioPlayer", "Volume", m_audio_volume, m_profile);
            Win32.CsWin32.CsWriteProfile("AudioPlayer", "Left", m_audio_location.X, m_profile);
            Win32.CsWin32.CsWriteProfile("AudioPlayer", "Top", m_audio_location.Y, m_profile);
            Win32.CsWin32.CsWriteProfile("VideoPlayer", "Volume", m_video_volume, m_profile);
            Win32.CsWin32.CsWriteProfile("VideoPlayer", "Left", m_video_location.X, m_profile);
            Win32.CsWin32.CsWriteProfile("VideoPlayer", "Top", m_video_location.Y, m_profile);
            Win32.CsWin32.CsWriteProfile("VideoPlayer", "Width", m_video_panelsize.Width, m_profile);
            Win32.CsWin32.CsWriteProfile("VideoPlayer", "Height", m_video_panelsize.Height, m_profile);
			/* 印刷設定 */
            Win32.CsWin32.CsWriteProfile("Print", "PrintCmnName", m_print_cmnname, m_profile);
            Win32.CsWin32.CsWriteProfile("Print", "PrintPanelTitle", m_print_title, m_profile);
            Win32.CsWin32.CsWriteProfile("Print", "PrintDateTime", m_print_datetime, m_profile);
            // The value is written under "PrintPageNumber".
            Win32.CsWin32.CsWriteProfile("Print", "PrintPageNumber", m_print_pageno, m_profile);
			/* プロファイル化しているパラメータはここでセーブしておくのも確実性向上かも */
            Win32.CsWin32.CsWriteProfile("Panel", "DefSizeX", m_pnlx, m_profile);
            Win32.CsWin32.CsWriteProfile("Panel", "DefSizeY", m_pnly, m_profile);
			/* スライド指定のデフォルト値セーブ */
			Win32.CsWin32.CsWriteProfile("DefaultSlideParam", "SlideAuto", m_default_slideparam.SlideAuto, m_profile);
			Win32.CsWin32.CsWriteProfile("DefaultSlideParam", "SlideLoop", m_default_slideparam.SlideLoop, m_profile);
			Win32.CsWin32.CsWriteProfile("DefaultSlideParam", "SlideCursor", m_default_slideparam.SlideCursor, m_profile);
			Win32.CsWin32.CsWriteProfile("DefaultSlideParam", "SlideHoldmsec", (int)m_default_slideparam.SlideHoldmsec, m_profile);
			Win32.CsWin32.CsWriteProfile("DefaultSlideParam", "SlideCenter", m_default_slideparam.SlideCenter, m_profile);
			Win32.CsWin32.CsWriteProfile("DefaultSlideParam", "SlideClear", m_default_slideparam.SlideClear, m_profile);
			Win32.CsWin32.CsWriteProfile("DefaultSlideParam", "SlideZoom", m_default_slideparam.SlideZoom, m_profile);
			Win32.CsWin32.CsWriteProfile("DefaultSlideParam", "SlideTopMost", m_default_slideparam.SlideTopMost, m_profile);
			// The "R" format writes a string that parses back to the same double.
			Win32.CsWin32.CsWriteProfile("DefaultSlideParam", "SlideGamma", m_default_slideparam.SlideGamma.ToString("R"), m_profile);
        }
        private void Form1_Resize(object sender, EventArgs e)
        {
            // Only a normal window is snapped to the panel grid; minimized and maximized states
            // are left alone.
            if (WindowState != FormWindowState.Normal)
            {
                return;
            }
            // Integer division drops partial panels, and Math.Max keeps at least one column and
            // row. For example, a board 700 wide with PanelWidth 120 gives 5 columns, and the form
            // is then shrunk so the board is exactly 5 panels wide.
            int cols = Math.Max((CpBoard.Width / CPanelBoard.PanelWidth), 1);
            int rows = Math.Max((CpBoard.Height / CPanelBoard.PanelHeight), 1);
            Size boardsz = CPanelBoard.GetBoardSize(cols, rows);
            int subw = boardsz.Width - CpBoard.Width;
            int subh = boardsz.Height - CpBoard.Height;
            // Setting this.Size can raise Resize again, and that second pass sees a board that
            // already fits.
            this.Size = new Size( (this.Width + subw), (this.Height + subh) );
            CpBoard.ResetBoardPanel(false, cols, rows);
        }
		private void Form1_Move(object sender, EventArgs e) {
			// Keeps the worker window placed relative to this form while it moves.
			if (m_formworker != null) {
				m_formworker.ChaseParent();
			}
		}
        private void Form1_DragOver(object sender, DragEventArgs e)
        {
            // No drop is accepted while backgroundWorker1 is busy.
            if ( backgroundWorker1.IsBusy )	{
                e.Effect = DragDropEffects.None;
                return;
            }
            /* 外部リソースを引き込み */
            if( e.Data.GetDataPresent(DataFormats.FileDrop) ) {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            /* 内部リソース */
            if( e.Data.GetDataPresent( "Priverix.CiItem[]" ) ) 
            {
                if (CpBoard.IsDragOwner)	{
                    /* 自窓からのドラッグは移動する */
                    e.Effect = DragDropEffects.Move;
                    return;
                }
                // Bit 4 of KeyState is the SHIFT key state; without SHIFT, items dragged from
                // another window are copied.
                if ((e.KeyState & 4) != 0) {	/* SHIFTキー */
                    e.Effect = DragDropEffects.Move;
                    return;
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }
            // Any other data format is refused.
            e.Effect = DragDropEffects.None;
        }
        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            /* 外部リソースを引き込み */
            if( e.Data.GetDataPresent(DataFormats.FileDrop) )
            {
                // A null or empty file list is ignored; otherwise all the paths go to _CiItemAdd.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                if( files == null || files.Length <= 0 ){
                    return;
                }
                _CiItemAdd(files);
                return;
            }
            /* 内部リソース */
            if( e.Data.GetDataPresent("Priverix.CiItem[]") )
            {
                // The payload packs the start index in the upper 16 bits and the item count in the
                // lower 16. For example, 0x00030002 gives stindex 3 and length 2; the cast to
                // short makes counts of 0x8000 or more negative.
                uint dragRect = (uint)e.Data.GetData( "Priverix.CiItem[]" );
                int stindex = (int)(dragRect >> 16);
                int length = (short)(dragRect & 0xffff);
                // The items themselves come from the board's clipboard under the
                // "Factory7.CiItemDrag" name, not from the drag data.
                CiItem[] itm = CpBoard.ClipboardGet("Factory7.CiItemDrag");
                /* 自窓からのドラッグでなければ貼り付ける */
                if (!CpBoard.IsDragOwner)
                {
                    // Items from another window are pasted, not moved, whatever effect DragOver
                    // showed.
                    _CiItemPaste(itm, true);
                    return;
                }
                // e.X and e.Y are screen coordinates and are passed to CalcDropIndex as they are;
                // the result is the index the moved block is inserted at.
                int stpos = CpBoard.CalcDropIndex(e.X, e.Y);
                _CiItemMove(stindex, length, stpos, itm);
                // The effect is set to None once the move within this window is done.
                e.Effect = DragDropEffects.None;
            }
        }
        /*
         * ウィンドウの機能拡張
         */
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only WM_KEYDOWN (0x0100) is handled here. Returning true consumes the key, so the
            // focused control never sees it; every other message or key falls through to the base
            // class.
            if( msg.Msg == 0x0100 ) {   /* WM_KEYDOWN */
                switch( keyData ) {
                    // Return, V and Ctrl+Return all open the view, while Shift+Return opens the
                    // external view.
                    case Keys.Return:
                    case Keys.V:
                    case Keys.Return | Keys.Control:
                        mnu_view.PerformClick();
                        return true;
                    case Keys.Return | Keys.Shift:
                        mnu_viewext.PerformClick();
                        return true;
                    case Keys.E:
                        mnu_itemedit.PerformClick();
                        return true;
                    case Keys.PageUp:
                        CpBoard.ShowPrevPage();
                        return true;
                    // Ctrl+PageUp jumps to page 1, and Ctrl+PageDown jumps to the last page.
                    case Keys.PageUp | Keys.Control:
                        CpBoard.ShowPage(1);
                        return true;
                    case Keys.PageDown:
                        CpBoard.ShowNextPage();
                        return true;
                    case Keys.PageDown | Keys.Control:
                        CpBoard.ShowLastPage();
                        return true;
                    case Keys.Home:
                        CpBoard.SelectTopItem();
                        return true;
                    case Keys.End:
                        CpBoard.SelectEndItem();
                        return true;
                    case Keys.Left:
                        CpBoard.SelectLeftItem();
                        return true;
                    case Keys.Right:
                        CpBoard.SelectRightItem();
                        return true;
                    case Keys.Up:
                        CpBoard.SelectUpperItem();
                        return true;
                    case Keys.Down:
                        CpBoard.SelectLowerItem();
                        return true;
                    // With Shift, the mark of the current item is flipped before the cursor moves,
                    // so holding Shift while moving marks or unmarks a run of items.
                    case Keys.Left | Keys.Shift:
                        CpBoard.MarkFlip();
                        CpBoard.SelectLeftItem();
                        return true;
                    case Keys.Right | Keys.Shift:
                        CpBoard.MarkFlip();
                        CpBoard.SelectRightItem();
                        return true;
                    case Keys.Up | Keys.Shift:
                        CpBoard.MarkFlip();
                        CpBoard.SelectUpperItem();
                        return true;
                    case Keys.Down | Keys.Shift:
                        CpBoard.MarkFlip();
                        CpBoard.SelectLowerItem();
                        return true;
                    case Keys.Space:
                        CpBoard.MarkFlip();
                        return true;
                    // Shift+N sets every mark to 1 and Shift+F sets every mark to 0.
                    case Keys.Shift | Keys.N:
                        CpBoard.SetMarkAll(1);
                        return true;
                    case Keys.Shift | Keys.F:
                        CpBoard.SetMarkAll(0);
                        return true;
                    // The removal keys are consumed even when their guard fails, so nothing is
                    // deleted and the key does not reach any control.
                    case Keys.Delete:
                        if (CpBoard.IsVisibleLeftSelectedItem())	{
                            _CiItemRemove(REMOVE_LEFTSELITEM);
                        }
                        return true;
                    case Keys.Control | Keys.Delete:
                        if (CpBoard.IsVisibleLeftSelectedItem())	{
                            _CiItemRemove(REMOVE_ORIGINALFILE | REMOVE_LEFTSELITEM );
                        }
						return true;
                    case Keys.Shift | Keys.Delete:
                        // Marks are counted on the board's current mark plane; with none marked,
                        // no removal is attempted.
                        if (m_cidata.GetCountAtMarked(CpBoard.MarkPlane) > 0)	{
							_CiItemRemove(REMOVE_MARKEDITEM);
						}
						return true;
					case Keys.Control | Keys.Shift | Keys.Delete:
                        if (m_cidata.GetCountAtMarked(CpBoard.MarkPlane) > 0)	{
							_CiItemRemove(REMOVE_ORIGINALFILE | REMOVE_MARKEDITEM);
						}
						return true;
                    // The context-menu key only opens the popup when the selected item is visible.
                    case Keys.Apps:
                        if (CpBoard.IsVisibleLeftSelectedItem())	{
                            CpBoard.PopupContextMenu();
                        }
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
