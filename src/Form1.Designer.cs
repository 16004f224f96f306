using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priverix;

public partial class Form1 : Form
{

    /// <summary>
    /// Builds the main window's menus, toolbar, status bar and board; wires every handler.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
        menuStrip1 = new MenuStrip();
        toolStripMenuItem1 = new ToolStripMenuItem();
        mnu_new = new ToolStripMenuItem();
        mnu_open = new ToolStripMenuItem();
        mnu_save = new ToolStripMenuItem();
        mnu_saveas = new ToolStripMenuItem();
        toolStripSeparatorM11 = new ToolStripSeparator();
        mnu_print = new ToolStripMenuItem();
        mnu_printpreview = new ToolStripMenuItem();
        mnu_printconfig = new ToolStripMenuItem();
        toolStripSeparatorM12 = new ToolStripSeparator();
        mnu_merge = new ToolStripMenuItem();
        mnu_history = new ToolStripMenuItem();
        mnu_history_clear = new ToolStripMenuItem();
        toolStripSeparatorM13 = new ToolStripSeparator();
        mnu_exit = new ToolStripMenuItem();
        mnu_allexit = new ToolStripMenuItem();
        toolStripMenuItem2 = new ToolStripMenuItem();
        mnu_itemedit = new ToolStripMenuItem();
        toolStripSeparator_M21 = new ToolStripSeparator();
        mnu_itemadd = new ToolStripMenuItem();
        mnu_itemdelete = new ToolStripMenuItem();
        mnu_itemcopy = new ToolStripMenuItem();
        mnu_itempaste = new ToolStripMenuItem();
        toolStripSeparator_M22 = new ToolStripSeparator();
        mnu_itemsort = new ToolStripMenuItem();
        mnu_sort_byname = new ToolStripMenuItem();
        mnu_sort_byext = new ToolStripMenuItem();
        mnu_sort_bycomment = new ToolStripMenuItem();
        mnu_sort_bysavedindex = new ToolStripMenuItem();
        mnu_itemmark = new ToolStripMenuItem();
        mnu_markallon = new ToolStripMenuItem();
        mnu_markalloff = new ToolStripMenuItem();
        toolStripSeparator_M2S1 = new ToolStripSeparator();
        mnu_delmarkeditem = new ToolStripMenuItem();
        mnu_copymarkeditem = new ToolStripMenuItem();
        mnu_movemarkeditem = new ToolStripMenuItem();
        mnu_markplane = new ToolStripMenuItem();
        mnu_markplane_1 = new ToolStripMenuItem();
        mnu_markplane_2 = new ToolStripMenuItem();
        mnu_markplane_3 = new ToolStripMenuItem();
        mnu_markplane_x = new ToolStripMenuItem();
        toolStripSeparator_M23 = new ToolStripSeparator();
        mnu_saveindex = new ToolStripMenuItem();
        toolStripMenuItem3 = new ToolStripMenuItem();
        mnu_comment_export = new ToolStripMenuItem();
        mnu_comment_import = new ToolStripMenuItem();
        mnu_comment_copy = new ToolStripMenuItem();
        toolStripSeparator2 = new ToolStripSeparator();
        mnu_find = new ToolStripMenuItem();
        toolStripSeparator3 = new ToolStripSeparator();
        mnu_orgfile_exist = new ToolStripMenuItem();
        mnu_rebuild_thumb = new ToolStripMenuItem();
        toolStripMenuItem4 = new ToolStripMenuItem();
        mnu_prevpage = new ToolStripMenuItem();
        mnu_nextpage = new ToolStripMenuItem();
        mnu_toppage = new ToolStripMenuItem();
        mnu_lastpage = new ToolStripMenuItem();
        toolStripSeparator_M41 = new ToolStripSeparator();
        mnu_view = new ToolStripMenuItem();
        mnu_viewext = new ToolStripMenuItem();
        mnu_startslide = new ToolStripMenuItem();
        toolStripMenuItem5 = new ToolStripMenuItem();
        mnu_option = new ToolStripMenuItem();
        mnu_shellopen = new ToolStripMenuItem();
        mnu_volcopen = new ToolStripMenuItem();
        toolStripSeparator_M51 = new ToolStripSeparator();
        mnu_about = new ToolStripMenuItem();
        toolStrip1 = new ToolStrip();
        toolStripButton_New = new ToolStripButton();
        toolStripButton_Open = new ToolStripButton();
        toolStripButton_Save = new ToolStripButton();
        toolStripButton_Exit = new ToolStripButton();
        toolStripButton_Option = new ToolStripButton();
        toolStripButton_Print = new ToolStripButton();
        toolStripSeparatorB1 = new ToolStripSeparator();
        toolStripButton_Sort1 = new ToolStripButton();
        toolStripButton_Sort2 = new ToolStripButton();
        toolStripSplitButton_SortOrder = new ToolStripSplitButton();
        btnmnu_ascending = new ToolStripMenuItem();
        btnmnu_descending = new ToolStripMenuItem();
        toolStripSeparatorB2 = new ToolStripSeparator();
        toolStripButton_PrevPage = new ToolStripButton();
        toolStripButton_NextPage = new ToolStripButton();
        toolStripSeparatorB3 = new ToolStripSeparator();
        toolStripButton_View = new ToolStripButton();
        toolStripSplitButton_Play = new ToolStripSplitButton();
        btnmnu_effect_nop = new ToolStripMenuItem();
        btnmnu_effect_overwrap = new ToolStripMenuItem();
        btnmnu_effect_fadein = new ToolStripMenuItem();
        btnmnu_effect_fadeout = new ToolStripMenuItem();
        btnmnu_effect_fadeinout = new ToolStripMenuItem();
        btnmnu_effect_mosaic = new ToolStripMenuItem();
        toolStripSeparator1 = new ToolStripSeparator();
        btnmnu_play_all = new ToolStripMenuItem();
        btnmnu_play_marked = new ToolStripMenuItem();
        btnmnu_play_nomarked = new ToolStripMenuItem();
        statusStrip1 = new StatusStrip();
        toolStripStatusLabel_Size = new ToolStripStatusLabel();
        toolStripStatusLabel_Bpp = new ToolStripStatusLabel();
        toolStripStatusLabel_State = new ToolStripStatusLabel();
        imageList_button_sort = new ImageList(components);
        backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
        backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
        CpBoard = new CPanelBoard();
        backgroundWorker3 = new System.ComponentModel.BackgroundWorker();
        backgroundWorker4 = new System.ComponentModel.BackgroundWorker();
        menuStrip1.SuspendLayout();
        toolStrip1.SuspendLayout();
        statusStrip1.SuspendLayout();
        SuspendLayout();
        // 
        // menuStrip1
        // 
        menuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItem1, toolStripMenuItem2, toolStripMenuItem3, toolStripMenuItem4, toolStripMenuItem5 });
        menuStrip1.Location = new Point(0, 0);
        menuStrip1.Name = "menuStrip1";
        menuStrip1.Size = new Size(500, 26);
        menuStrip1.TabIndex = 0;
        menuStrip1.Text = "menuStrip1";
        // 
        // toolStripMenuItem1
        // 
        toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { mnu_new, mnu_open, mnu_save, mnu_saveas, toolStripSeparatorM11, mnu_print, mnu_printpreview, mnu_printconfig, toolStripSeparatorM12, mnu_merge, mnu_history, toolStripSeparatorM13, mnu_exit, mnu_allexit });
        toolStripMenuItem1.Name = "toolStripMenuItem1";
        toolStripMenuItem1.Size = new Size(85, 22);
        toolStripMenuItem1.Text = "ファイル(&F)";
        // 
        // mnu_new
        // 
        mnu_new.Image = (Image)resources.GetObject("mnu_new.Image");
        mnu_new.ImageScaling = ToolStripItemImageScaling.None;
        mnu_new.Name = "mnu_new";
        mnu_new.ShortcutKeys = Keys.Control | Keys.N;
        mnu_new.Size = new Size(277, 24);
        mnu_new.Text = "新規作成(&N)";
        mnu_new.Click += new EventHandler(mnu_new_Click);
        // 
        // mnu_open
        // 
        mnu_open.Image = (Image)resources.GetObject("mnu_open.Image");
        mnu_open.ImageScaling = ToolStripItemImageScaling.None;
        mnu_open.Name = "mnu_open";
        mnu_open.ShortcutKeys = Keys.Control | Keys.O;
        mnu_open.Size = new Size(277, 24);
        mnu_open.Text = "開く(&O)...";
        mnu_open.Click += new EventHandler(mnu_open_Click);
        // 
        // mnu_save
        // 
        mnu_save.Image = (Image)resources.GetObject("mnu_save.Image");
        mnu_save.ImageScaling = ToolStripItemImageScaling.None;
        mnu_save.Name = "mnu_save";
        mnu_save.Size = new Size(277, 24);
        mnu_save.Text = "上書き保存(&S)";
        mnu_save.Click += new EventHandler(mnu_save_Click);
        // 
        // mnu_saveas
        // 
        mnu_saveas.Name = "mnu_saveas";
        mnu_saveas.ShortcutKeys = Keys.Control | Keys.A;
        mnu_saveas.Size = new Size(277, 24);
        mnu_saveas.Text = "名前を付けて保存(&A)...";
        mnu_saveas.Click += new EventHandler(mnu_saveas_Click);
        // 
        // toolStripSeparatorM11
        // 
        toolStripSeparatorM11.Name = "toolStripSeparatorM11";
        toolStripSeparatorM11.Size = new Size(274, 6);
        // 
        // mnu_print
        // 
        mnu_print.Image = (Image)resources.GetObject("mnu_print.Image");
        mnu_print.ImageScaling = ToolStripItemImageScaling.None;
        mnu_print.Name = "mnu_print";
        mnu_print.ShortcutKeys = Keys.Control | Keys.P;
        mnu_print.Size = new Size(277, 24);
        mnu_print.Text = "印刷(&P)...";
        mnu_print.Click += new EventHandler(mnu_print_Click);
        // 
        // mnu_printpreview
        // 
        mnu_printpreview.Name = "mnu_printpreview";
        mnu_printpreview.Size = new Size(277, 24);
        mnu_printpreview.Text = "印刷プレビュー(&V)";
        mnu_printpreview.Click += new EventHandler(mnu_printpreview_Click);
        // 
        // mnu_printconfig
        // 
        mnu_printconfig.Name = "mnu_printconfig";
        mnu_printconfig.Size = new Size(277, 24);
        mnu_printconfig.Text = "プリンタの設定(&R)...";
        mnu_printconfig.Click += new EventHandler(mnu_printconfig_Click);
        // 
        // toolStripSeparatorM12
        // 
        toolStripSeparatorM12.Name = "toolStripSeparatorM12";
        toolStripSeparatorM12.Size = new Size(274, 6);
        // 
        // mnu_merge
        // 
        mnu_merge.Name = "mnu_merge";
        mnu_merge.Size = new Size(277, 24);
        mnu_merge.Text = "カタログの結合(&L)...";
        mnu_merge.Click += new EventHandler(mnu_merge_Click);
        // 
        // mnu_history
        // 
        mnu_history.DropDownItems.AddRange(new ToolStripItem[] { mnu_history_clear });
        mnu_history.Name = "mnu_history";
        mnu_history.Size = new Size(277, 24);
        mnu_history.Text = "最近使ったカタログ(&F)";
        // 
        // mnu_history_clear
        // 
        mnu_history_clear.Name = "mnu_history_clear";
        mnu_history_clear.Size = new Size(250, 22);
        mnu_history_clear.Text = "最近使ったカタログのクリア(&C)";
        mnu_history_clear.Click += new EventHandler(mnu_history_clear_Click);
        // 
        // toolStripSeparatorM13
        // 
        toolStripSeparatorM13.Name = "toolStripSeparatorM13";
        toolStripSeparatorM13.Size = new Size(274, 6);
        // 
        // mnu_exit
        // 
        mnu_exit.Image = (Image)resources.GetObject("mnu_exit.Image");
        mnu_exit.ImageScaling = ToolStripItemImageScaling.None;
        mnu_exit.Name = "mnu_exit";
        mnu_exit.Size = new Size(277, 24);
        mnu_exit.Text = "カタログマネージャの終了(&X)";
        mnu_exit.Click += new EventHandler(mnu_exit_Click);
        // 
        // mnu_allexit
        // 
        mnu_allexit.Name = "mnu_allexit";
        mnu_allexit.Size = new Size(277, 24);
        mnu_allexit.Text = "全てのカタログマネージャの終了(&Q)";
        mnu_allexit.Click += new EventHandler(mnu_allexit_Click);
        // 
        // toolStripMenuItem2
        // 
        toolStripMenuItem2.DropDownItems.AddRange(new ToolStripItem[] { mnu_itemedit, toolStripSeparator_M21, mnu_itemadd, mnu_itemdelete, mnu_itemcopy, mnu_itempaste, toolStripSeparator_M22, mnu_itemsort, mnu_itemmark, mnu_markplane, mnu_markplane_x, toolStripSeparator_M23, mnu_saveindex });
        toolStripMenuItem2.Name = "toolStripMenuItem2";
        toolStripMenuItem2.Size = new Size(61, 22);
        toolStripMenuItem2.Text = "編集(&E)";
        toolStripMenuItem2.DropDownOpening += new EventHandler(toolStripMenuItem2_DropDownOpening);
        // 
        // mnu_itemedit
        // 
        mnu_itemedit.Name = "mnu_itemedit";
        mnu_itemedit.ShortcutKeys = Keys.Alt | Keys.Return;
        mnu_itemedit.Size = new Size(254, 22);
        mnu_itemedit.Text = "項目内容の編集(&E)...";
        mnu_itemedit.Click += new EventHandler(mnu_itemedit_Click);
        // 
        // toolStripSeparator_M21
        // 
        toolStripSeparator_M21.Name = "toolStripSeparator_M21";
        toolStripSeparator_M21.Size = new Size(251, 6);
        // 
        // mnu_itemadd
        // 
        mnu_itemadd.Name = "mnu_itemadd";
        mnu_itemadd.ShortcutKeys = Keys.Insert;
        mnu_itemadd.Size = new Size(254, 22);
        mnu_itemadd.Text = "項目の追加(&A)...";
        mnu_itemadd.Click += new EventHandler(mnu_itemadd_Click);
        // 
        // mnu_itemdelete
        // 
        mnu_itemdelete.Name = "mnu_itemdelete";
        mnu_itemdelete.ShortcutKeyDisplayString = "Del";
        mnu_itemdelete.Size = new Size(254, 22);
        mnu_itemdelete.Text = "項目の削除(&D)";
        mnu_itemdelete.Click += new EventHandler(mnu_itemdelete_Click);
        // 
        // mnu_itemcopy
        // 
        mnu_itemcopy.Name = "mnu_itemcopy";
        mnu_itemcopy.ShortcutKeys = Keys.Control | Keys.C;
        mnu_itemcopy.Size = new Size(254, 22);
        mnu_itemcopy.Text = "項目のコピー(&C)";
        mnu_itemcopy.Click += new EventHandler(mnu_itemcopy_Click);
        // 
        // mnu_itempaste
        // 
        mnu_itempaste.Name = "mnu_itempaste";
        mnu_itempaste.ShortcutKeys = Keys.Control | Keys.V;
        mnu_itempaste.Size = new Size(254, 22);
        mnu_itempaste.Text = "項目の貼り付け(&P)";
        mnu_itempaste.Click += new EventHandler(mnu_itempaste_Click);
        // 
        // toolStripSeparator_M22
        // 
        toolStripSeparator_M22.Name = "toolStripSeparator_M22";
        toolStripSeparator_M22.Size = new Size(251, 6);
        // 
        // mnu_itemsort
        // 
        mnu_itemsort.DropDownItems.AddRange(new ToolStripItem[] { mnu_sort_byname, mnu_sort_byext, mnu_sort_bycomment, mnu_sort_bysavedindex });
        mnu_itemsort.Name = "mnu_itemsort";
        mnu_itemsort.Size = new Size(254, 22);
        mnu_itemsort.Text = "項目のソート(&S)";
        // 
        // mnu_sort_byname
        // 
        mnu_sort_byname.Image = (Image)resources.GetObject("mnu_sort_byname.Image");
        mnu_sort_byname.ImageScaling = ToolStripItemImageScaling.None;
        mnu_sort_byname.Name = "mnu_sort_byname";
        mnu_sort_byname.Size = new Size(216, 24);
        mnu_sort_byname.Text = "名前順でソート(&F)";
        mnu_sort_byname.Click += new EventHandler(mnu_sort_byname_Click);
        // 
        // mnu_sort_byext
        // 
        mnu_sort_byext.Image = (Image)resources.GetObject("mnu_sort_byext.Image");
        mnu_sort_byext.ImageScaling = ToolStripItemImageScaling.None;
        mnu_sort_byext.Name = "mnu_sort_byext";
        mnu_sort_byext.Size = new Size(216, 24);
        mnu_sort_byext.Text = "拡張子順でソート(&E)";
        mnu_sort_byext.Click += new EventHandler(mnu_sort_byext_Click);
        // 
        // mnu_sort_bycomment
        // 
        mnu_sort_bycomment.Name = "mnu_sort_bycomment";
        mnu_sort_bycomment.Size = new Size(216, 24);
        mnu_sort_bycomment.Text = "コメント内容でソート(&C)";
        mnu_sort_bycomment.Click += new EventHandler(mnu_sort_bycomment_Click);
        // 
        // mnu_sort_bysavedindex
        // 
        mnu_sort_bysavedindex.Name = "mnu_sort_bysavedindex";
        mnu_sort_bysavedindex.Size = new Size(216, 24);
        mnu_sort_bysavedindex.Text = "項目の記憶順でソート(&I)";
        mnu_sort_bysavedindex.Click += new EventHandler(mnu_sort_bysavedindex_Click);
        // 
        // mnu_itemmark
        // 
        mnu_itemmark.DropDownItems.AddRange(new ToolStripItem[] { mnu_markallon, mnu_markalloff, toolStripSeparator_M2S1, mnu_delmarkeditem, mnu_copymarkeditem, mnu_movemarkeditem });
        mnu_itemmark.Name = "mnu_itemmark";
        mnu_itemmark.Size = new Size(254, 22);
        mnu_itemmark.Text = "項目のマーク(&M)";
        mnu_itemmark.DropDownOpening += new EventHandler(mnu_itemmark_DropDownOpening);
        // 
        // mnu_markallon
        // 
        mnu_markallon.Name = "mnu_markallon";
        mnu_markallon.ShortcutKeyDisplayString = "Shift+N";
        mnu_markallon.Size = new Size(334, 22);
        mnu_markallon.Text = "全項目にマーク付加(&N)";
        mnu_markallon.Click += new EventHandler(mnu_markallon_Click);
        // 
        // mnu_markalloff
        // 
        mnu_markalloff.Name = "mnu_markalloff";
        mnu_markalloff.ShortcutKeyDisplayString = "Shift+F";
        mnu_markalloff.Size = new Size(334, 22);
        mnu_markalloff.Text = "全項目のマーク解除(&F)";
        mnu_markalloff.Click += new EventHandler(mnu_markalloff_Click);
        // 
        // toolStripSeparator_M2S1
        // 
        toolStripSeparator_M2S1.Name = "toolStripSeparator_M2S1";
        toolStripSeparator_M2S1.Size = new Size(331, 6);
        // 
        // mnu_delmarkeditem
        // 
        mnu_delmarkeditem.Name = "mnu_delmarkeditem";
        mnu_delmarkeditem.ShortcutKeyDisplayString = "Shift+Del";
        mnu_delmarkeditem.Size = new Size(334, 22);
        mnu_delmarkeditem.Text = "マーク項目を削除(&D)";
        mnu_delmarkeditem.Click += new EventHandler(mnu_delmarkeditem_Click);
        // 
        // mnu_copymarkeditem
        // 
        mnu_copymarkeditem.Name = "mnu_copymarkeditem";
        mnu_copymarkeditem.Size = new Size(334, 22);
        mnu_copymarkeditem.Text = "マーク項目のオリジナルファイルをコピー(&C)...";
        mnu_copymarkeditem.Click += new EventHandler(mnu_copymarkeditem_Click);
        // 
        // mnu_movemarkeditem
        // 
        mnu_movemarkeditem.Name = "mnu_movemarkeditem";
        mnu_movemarkeditem.Size = new Size(334, 22);
        mnu_movemarkeditem.Text = "マーク項目のオリジナルファイルを移動(&M)...";
        mnu_movemarkeditem.Click += new EventHandler(mnu_movemarkeditem_Click);
        // 
        // mnu_markplane
        // 
        mnu_markplane.DropDownItems.AddRange(new ToolStripItem[] { mnu_markplane_1, mnu_markplane_2, mnu_markplane_3 });
        mnu_markplane.Name = "mnu_markplane";
        mnu_markplane.Size = new Size(254, 22);
        mnu_markplane.Text = "マークページの切り替え(&X)";
        // 
        // mnu_markplane_1
        // 
        mnu_markplane_1.Name = "mnu_markplane_1";
        mnu_markplane_1.ShortcutKeyDisplayString = "Ctrl+M";
        mnu_markplane_1.Size = new Size(185, 22);
        mnu_markplane_1.Tag = "0";
        mnu_markplane_1.Text = "ページ1(&1)";
        mnu_markplane_1.Click += new EventHandler(mnu_markplane_n_Click);
        // 
        // mnu_markplane_2
        // 
        mnu_markplane_2.Name = "mnu_markplane_2";
        mnu_markplane_2.ShortcutKeyDisplayString = "Ctrl+M";
        mnu_markplane_2.Size = new Size(185, 22);
        mnu_markplane_2.Tag = "1";
        mnu_markplane_2.Text = "ページ2(&2)";
        mnu_markplane_2.Click += new EventHandler(mnu_markplane_n_Click);
        // 
        // mnu_markplane_3
        // 
        mnu_markplane_3.Name = "mnu_markplane_3";
        mnu_markplane_3.ShortcutKeyDisplayString = "Ctrl+M";
        mnu_markplane_3.Size = new Size(185, 22);
        mnu_markplane_3.Tag = "2";
        mnu_markplane_3.Text = "ページ3(&3)";
        mnu_markplane_3.Click += new EventHandler(mnu_markplane_n_Click);
        // 
        // mnu_markplane_x
        // 
        mnu_markplane_x.Name = "mnu_markplane_x";
        mnu_markplane_x.ShortcutKeys = Keys.Control | Keys.M;
        mnu_markplane_x.Size = new Size(254, 22);
        mnu_markplane_x.Text = "非表示Ctrl+M";
        mnu_markplane_x.Visible = false;
        mnu_markplane_x.Click += new EventHandler(mnu_markplane_x_Click);
        // 
        // toolStripSeparator_M23
        // 
        toolStripSeparator_M23.Name = "toolStripSeparator_M23";
        toolStripSeparator_M23.Size = new Size(251, 6);
        // 
        // mnu_saveindex
        // 
        mnu_saveindex.Name = "mnu_saveindex";
        mnu_saveindex.Size = new Size(254, 22);
        mnu_saveindex.Text = "現在の項目順序を記憶(&I)";
        mnu_saveindex.Click += new EventHandler(mnu_saveindex_Click);
        // 
        // toolStripMenuItem3
        // 
        toolStripMenuItem3.DropDownItems.AddRange(new ToolStripItem[] { mnu_comment_export, mnu_comment_import, mnu_comment_copy, toolStripSeparator2, mnu_find, toolStripSeparator3, mnu_orgfile_exist, mnu_rebuild_thumb });
        toolStripMenuItem3.Name = "toolStripMenuItem3";
        toolStripMenuItem3.Size = new Size(62, 22);
        toolStripMenuItem3.Text = "拡張(&X)";
        toolStripMenuItem3.DropDownOpening += new EventHandler(toolStripMenuItem3_DropDownOpening);
        // 
        // mnu_comment_export
        // 
        mnu_comment_export.Name = "mnu_comment_export";
        mnu_comment_export.Size = new Size(322, 22);
        mnu_comment_export.Text = "コメント内容のエクスポート(&E)...";
        mnu_comment_export.Click += new EventHandler(mnu_comment_export_Click);
        // 
        // mnu_comment_import
        // 
        mnu_comment_import.Name = "mnu_comment_import";
        mnu_comment_import.Size = new Size(322, 22);
        mnu_comment_import.Text = "コメント内容のインポート(&I)...";
        mnu_comment_import.Click += new EventHandler(mnu_comment_import_Click);
        // 
        // mnu_comment_copy
        // 
        mnu_comment_copy.Name = "mnu_comment_copy";
        mnu_comment_copy.Size = new Size(322, 22);
        mnu_comment_copy.Text = "選択項目のコメントをマーク項目へコピー(&C)";
        mnu_comment_copy.Click += new EventHandler(mnu_comment_copy_Click);
        // 
        // toolStripSeparator2
        // 
        toolStripSeparator2.Name = "toolStripSeparator2";
        toolStripSeparator2.Size = new Size(319, 6);
        // 
        // mnu_find
        // 
        mnu_find.Name = "mnu_find";
        mnu_find.ShortcutKeys = Keys.Control | Keys.F;
        mnu_find.Size = new Size(322, 22);
        mnu_find.Text = "検索(&F)...";
        mnu_find.Click += new EventHandler(mnu_find_Click);
        // 
        // toolStripSeparator3
        // 
        toolStripSeparator3.Name = "toolStripSeparator3";
        toolStripSeparator3.Size = new Size(319, 6);
        // 
        // mnu_orgfile_exist
        // 
        mnu_orgfile_exist.Name = "mnu_orgfile_exist";
        mnu_orgfile_exist.Size = new Size(322, 22);
        mnu_orgfile_exist.Text = "オリジナルファイルの存在チェック(&X)";
        mnu_orgfile_exist.Click += new EventHandler(mnu_orgfile_exist_Click);
        // 
        // mnu_rebuild_thumb
        // 
        mnu_rebuild_thumb.Name = "mnu_rebuild_thumb";
        mnu_rebuild_thumb.Size = new Size(322, 22);
        mnu_rebuild_thumb.Text = "項目サムネイルの再構築(&R)";
        mnu_rebuild_thumb.Click += new EventHandler(mnu_rebuild_thumb_Click);
        // 
        // toolStripMenuItem4
        // 
        toolStripMenuItem4.DropDownItems.AddRange(new ToolStripItem[] { mnu_prevpage, mnu_nextpage, mnu_toppage, mnu_lastpage, toolStripSeparator_M41, mnu_view, mnu_viewext, mnu_startslide });
        toolStripMenuItem4.Name = "toolStripMenuItem4";
        toolStripMenuItem4.Size = new Size(62, 22);
        toolStripMenuItem4.Text = "表示(&V)";
        // 
        // mnu_prevpage
        // 
        mnu_prevpage.Name = "mnu_prevpage";
        mnu_prevpage.ShortcutKeyDisplayString = "PageUp";
        mnu_prevpage.Size = new Size(280, 24);
        mnu_prevpage.Text = "前ページ(&P)";
        mnu_prevpage.Click += new EventHandler(mnu_prevpage_Click);
        // 
        // mnu_nextpage
        // 
        mnu_nextpage.Name = "mnu_nextpage";
        mnu_nextpage.ShortcutKeyDisplayString = "PageDown";
        mnu_nextpage.Size = new Size(280, 24);
        mnu_nextpage.Text = "次ページ(&N)";
        mnu_nextpage.Click += new EventHandler(mnu_nextpage_Click);
        // 
        // mnu_toppage
        // 
        mnu_toppage.Name = "mnu_toppage";
        mnu_toppage.ShortcutKeyDisplayString = "Ctrl+PageUp";
        mnu_toppage.Size = new Size(280, 24);
        mnu_toppage.Text = "先頭ページ(&T)";
        mnu_toppage.Click += new EventHandler(mnu_toppage_Click);
        // 
        // mnu_lastpage
        // 
        mnu_lastpage.Name = "mnu_lastpage";
        mnu_lastpage.ShortcutKeyDisplayString = "Ctrl+PageDown";
        mnu_lastpage.Size = new Size(280, 24);
        mnu_lastpage.Text = "最終ページ(&E)";
        mnu_lastpage.Click += new EventHandler(mnu_lastpage_Click);
        // 
        // toolStripSeparator_M41
        // 
        toolStripSeparator_M41.Name = "toolStripSeparator_M41";
        toolStripSeparator_M41.Size = new Size(277, 6);
        // 
        // mnu_view
        // 
        mnu_view.Image = (Image)resources.GetObject("mnu_view.Image");
        mnu_view.ImageScaling = ToolStripItemImageScaling.None;
        mnu_view.Name = "mnu_view";
        mnu_view.ShortcutKeyDisplayString = "Enter";
        mnu_view.Size = new Size(280, 24);
        mnu_view.Text = "内部ビューアで表示(&V)";
        mnu_view.Click += new EventHandler(mnu_view_Click);
        // 
        // mnu_viewext
        // 
        mnu_viewext.Name = "mnu_viewext";
        mnu_viewext.ShortcutKeyDisplayString = "Shift+Enter";
        mnu_viewext.Size = new Size(280, 24);
        mnu_viewext.Text = "外部ビューアで表示(&X)";
        mnu_viewext.Click += new EventHandler(mnu_viewext_Click);
        // 
        // mnu_startslide
        // 
        mnu_startslide.Image = (Image)resources.GetObject("mnu_startslide.Image");
        mnu_startslide.ImageScaling = ToolStripItemImageScaling.None;
        mnu_startslide.Name = "mnu_startslide";
        mnu_startslide.ShortcutKeys = Keys.Control | Keys.S;
        mnu_startslide.Size = new Size(280, 24);
        mnu_startslide.Text = "スライド表示の開始(&S)";
        mnu_startslide.Click += new EventHandler(mnu_startslide_Click);
        // 
        // toolStripMenuItem5
        // 
        toolStripMenuItem5.DropDownItems.AddRange(new ToolStripItem[] { mnu_option, mnu_shellopen, mnu_volcopen, toolStripSeparator_M51, mnu_about });
        toolStripMenuItem5.Name = "toolStripMenuItem5";
        toolStripMenuItem5.Size = new Size(75, 22);
        toolStripMenuItem5.Text = "ヘルプ(&H)";
        // 
        // mnu_option
        // 
        mnu_option.Image = (Image)resources.GetObject("mnu_option.Image");
        mnu_option.ImageScaling = ToolStripItemImageScaling.None;
        mnu_option.Name = "mnu_option";
        mnu_option.Size = new Size(263, 24);
        mnu_option.Text = "環境設定(&O)...";
        mnu_option.Click += new EventHandler(mnu_option_Click);
        // 
        // mnu_shellopen
        // 
        mnu_shellopen.Name = "mnu_shellopen";
        mnu_shellopen.Size = new Size(263, 24);
        mnu_shellopen.Text = "拡張子の関連付け(&E)";
        mnu_shellopen.Click += new EventHandler(mnu_shellopen_Click);
        // 
        // mnu_volcopen
        // 
        mnu_volcopen.Name = "mnu_volcopen";
        mnu_volcopen.Size = new Size(263, 24);
        mnu_volcopen.Text = "ボリュームコントロールの起動(&L)";
        mnu_volcopen.Click += new EventHandler(mnu_volcopen_Click);
        // 
        // toolStripSeparator_M51
        // 
        toolStripSeparator_M51.Name = "toolStripSeparator_M51";
        toolStripSeparator_M51.Size = new Size(260, 6);
        // 
        // mnu_about
        // 
        mnu_about.Name = "mnu_about";
        mnu_about.Size = new Size(263, 24);
        mnu_about.Text = "バージョン情報(&A)...";
        mnu_about.Click += new EventHandler(mnu_about_Click);
        // 
        // toolStrip1
        // 
        toolStrip1.Font = new Font("ＭＳ Ｐゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
        toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
        toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButton_New, toolStripButton_Open, toolStripButton_Save, toolStripButton_Exit, toolStripButton_Option, toolStripButton_Print, toolStripSeparatorB1, toolStripButton_Sort1, toolStripButton_Sort2, toolStripSplitButton_SortOrder, toolStripSeparatorB2, toolStripButton_PrevPage, toolStripButton_NextPage, toolStripSeparatorB3, toolStripButton_View, toolStripSplitButton_Play });
        toolStrip1.Location = new Point(0, 26);
        toolStrip1.Name = "toolStrip1";
        toolStrip1.Size = new Size(500, 25);
        toolStrip1.TabIndex = 1;
        toolStrip1.Text = "ツールバーボタン";
        // 
        // toolStripButton_New
        // 
        toolStripButton_New.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_New.Image = (Image)resources.GetObject("toolStripButton_New.Image");
        toolStripButton_New.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_New.ImageTransparentColor = Color.Magenta;
        toolStripButton_New.Name = "toolStripButton_New";
        toolStripButton_New.Size = new Size(23, 22);
        toolStripButton_New.Text = "新規";
        toolStripButton_New.Click += new EventHandler(toolStripButton_New_Click);
        // 
        // toolStripButton_Open
        // 
        toolStripButton_Open.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_Open.Image = (Image)resources.GetObject("toolStripButton_Open.Image");
        toolStripButton_Open.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_Open.ImageTransparentColor = Color.Magenta;
        toolStripButton_Open.Name = "toolStripButton_Open";
        toolStripButton_Open.Size = new Size(23, 22);
        toolStripButton_Open.Text = "開く";
        toolStripButton_Open.Click += new EventHandler(toolStripButton_Open_Click);
        // 
        // toolStripButton_Save
        // 
        toolStripButton_Save.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_Save.Image = (Image)resources.GetObject("toolStripButton_Save.Image");
        toolStripButton_Save.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_Save.ImageTransparentColor = Color.Magenta;
        toolStripButton_Save.Name = "toolStripButton_Save";
        toolStripButton_Save.Size = new Size(23, 22);
        toolStripButton_Save.Text = "保存";
        toolStripButton_Save.Click += new EventHandler(toolStripButton_Save_Click);
        // 
        // toolStripButton_Exit
        // 
        toolStripButton_Exit.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_Exit.Image = (Image)resources.GetObject("toolStripButton_Exit.Image");
        toolStripButton_Exit.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_Exit.ImageTransparentColor = Color.Magenta;
        toolStripButton_Exit.Name = "toolStripButton_Exit";
        toolStripButton_Exit.Size = new Size(23, 22);
        toolStripButton_Exit.Text = "終了";
        toolStripButton_Exit.Click += new EventHandler(toolStripButton_Exit_Click);
        // 
        // toolStripButton_Option
        // 
        toolStripButton_Option.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_Option.Image = (Image)resources.GetObject("toolStripButton_Option.Image");
        toolStripButton_Option.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_Option.ImageTransparentColor = Color.Magenta;
        toolStripButton_Option.Name = "toolStripButton_Option";
        toolStripButton_Option.Size = new Size(23, 22);
        toolStripButton_Option.Text = "環境設定";
        toolStripButton_Option.Click += new EventHandler(toolStripButton_Option_Click);
        // 
        // toolStripButton_Print
        // 
        toolStripButton_Print.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_Print.Image = (Image)resources.GetObject("toolStripButton_Print.Image");
        toolStripButton_Print.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_Print.ImageTransparentColor = Color.Magenta;
        toolStripButton_Print.Name = "toolStripButton_Print";
        toolStripButton_Print.Size = new Size(23, 22);
        toolStripButton_Print.Text = "印刷";
        toolStripButton_Print.Click += new EventHandler(toolStripButton_Print_Click);
        // 
        // toolStripSeparatorB1
        // 
        toolStripSeparatorB1.Name = "toolStripSeparatorB1";
        toolStripSeparatorB1.Size = new Size(6, 25);
        // 
        // toolStripButton_Sort1
        // 
        toolStripButton_Sort1.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_Sort1.Image = (Image)resources.GetObject("toolStripButton_Sort1.Image");
        toolStripButton_Sort1.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_Sort1.ImageTransparentColor = Color.Magenta;
        toolStripButton_Sort1.Name = "toolStripButton_Sort1";
        toolStripButton_Sort1.Size = new Size(23, 22);
        toolStripButton_Sort1.Text = "ファイル名でソート";
        toolStripButton_Sort1.Click += new EventHandler(toolStripButton_Sort1_Click);
        // 
        // toolStripButton_Sort2
        // 
        toolStripButton_Sort2.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_Sort2.Image = (Image)resources.GetObject("toolStripButton_Sort2.Image");
        toolStripButton_Sort2.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_Sort2.ImageTransparentColor = Color.Magenta;
        toolStripButton_Sort2.Name = "toolStripButton_Sort2";
        toolStripButton_Sort2.Size = new Size(23, 22);
        toolStripButton_Sort2.Text = "拡張子でソート";
        toolStripButton_Sort2.Click += new EventHandler(toolStripButton_Sort2_Click);
        // 
        // toolStripSplitButton_SortOrder
        // 
        toolStripSplitButton_SortOrder.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripSplitButton_SortOrder.DropDownItems.AddRange(new ToolStripItem[] { btnmnu_ascending, btnmnu_descending });
        toolStripSplitButton_SortOrder.Image = (Image)resources.GetObject("toolStripSplitButton_SortOrder.Image");
        toolStripSplitButton_SortOrder.ImageScaling = ToolStripItemImageScaling.None;
        toolStripSplitButton_SortOrder.ImageTransparentColor = Color.Magenta;
        toolStripSplitButton_SortOrder.Name = "toolStripSplitButton_SortOrder";
        toolStripSplitButton_SortOrder.Size = new Size(34, 22);
        toolStripSplitButton_SortOrder.Text = "ソート順序の変更";
        toolStripSplitButton_SortOrder.ButtonClick += new EventHandler(toolStripSplitButton_SortOrder_ButtonClick);
        // 
        // btnmnu_ascending
        // 
        btnmnu_ascending.Checked = true;
        btnmnu_ascending.CheckState = CheckState.Checked;
        btnmnu_ascending.Name = "btnmnu_ascending";
        btnmnu_ascending.Size = new Size(94, 22);
        btnmnu_ascending.Text = "昇順";
        btnmnu_ascending.Click += new EventHandler(btnmnu_ascending_Click);
        // 
        // btnmnu_descending
        // 
        btnmnu_descending.Name = "btnmnu_descending";
        btnmnu_descending.Size = new Size(94, 22);
        btnmnu_descending.Text = "降順";
        btnmnu_descending.Click += new EventHandler(btnmnu_descending_Click);
        // 
        // toolStripSeparatorB2
        // 
        toolStripSeparatorB2.Name = "toolStripSeparatorB2";
        toolStripSeparatorB2.Size = new Size(6, 25);
        // 
        // toolStripButton_PrevPage
        // 
        toolStripButton_PrevPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_PrevPage.Image = (Image)resources.GetObject("toolStripButton_PrevPage.Image");
        toolStripButton_PrevPage.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_PrevPage.ImageTransparentColor = Color.Magenta;
        toolStripButton_PrevPage.Name = "toolStripButton_PrevPage";
        toolStripButton_PrevPage.Size = new Size(23, 22);
        toolStripButton_PrevPage.Text = "前ページ";
        toolStripButton_PrevPage.Click += new EventHandler(toolStripButton_PrevPage_Click);
        // 
        // toolStripButton_NextPage
        // 
        toolStripButton_NextPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_NextPage.Image = (Image)resources.GetObject("toolStripButton_NextPage.Image");
        toolStripButton_NextPage.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_NextPage.ImageTransparentColor = Color.Magenta;
        toolStripButton_NextPage.Name = "toolStripButton_NextPage";
        toolStripButton_NextPage.Size = new Size(23, 22);
        toolStripButton_NextPage.Text = "次ページ";
        toolStripButton_NextPage.Click += new EventHandler(toolStripButton_NextPage_Click);
        // 
        // toolStripSeparatorB3
        // 
        toolStripSeparatorB3.Name = "toolStripSeparatorB3";
        toolStripSeparatorB3.Size = new Size(6, 25);
        // 
        // toolStripButton_View
        // 
        toolStripButton_View.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripButton_View.Image = (Image)resources.GetObject("toolStripButton_View.Image");
        toolStripButton_View.ImageScaling = ToolStripItemImageScaling.None;
        toolStripButton_View.ImageTransparentColor = Color.Magenta;
        toolStripButton_View.Name = "toolStripButton_View";
        toolStripButton_View.Size = new Size(23, 22);
        toolStripButton_View.Text = "ビューアで表示";
        toolStripButton_View.Click += new EventHandler(toolStripButton_View_Click);
        // 
        // toolStripSplitButton_Play
        // 
        toolStripSplitButton_Play.DisplayStyle = ToolStripItemDisplayStyle.Image;
        toolStripSplitButton_Play.DropDownItems.AddRange(new ToolStripItem[] { btnmnu_effect_nop, btnmnu_effect_overwrap, btnmnu_effect_fadein, btnmnu_effect_fadeout, btnmnu_effect_fadeinout, btnmnu_effect_mosaic, toolStripSeparator1, btnmnu_play_all, btnmnu_play_marked, btnmnu_play_nomarked });
        toolStripSplitButton_Play.Image = (Image)resources.GetObject("toolStripSplitButton_Play.Image");
        toolStripSplitButton_Play.ImageScaling = ToolStripItemImageScaling.None;
        toolStripSplitButton_Play.ImageTransparentColor = Color.Magenta;
        toolStripSplitButton_Play.Name = "toolStripSplitButton_Play";
        toolStripSplitButton_Play.Size = new Size(34, 22);
        toolStripSplitButton_Play.Text = "スライド表示の開始";
        toolStripSplitButton_Play.ButtonClick += new EventHandler(toolStripSplitButton_Play_ButtonClick);
        // 
        // btnmnu_effect_nop
        // 
        btnmnu_effect_nop.Checked = true;
        btnmnu_effect_nop.CheckState = CheckState.Checked;
        btnmnu_effect_nop.Name = "btnmnu_effect_nop";
        btnmnu_effect_nop.Size = new Size(204, 22);
        btnmnu_effect_nop.Tag = "0";
        btnmnu_effect_nop.Text = "エフェクトなし";
        btnmnu_effect_nop.Click += new EventHandler(btnmnu_effect_xxx_Click);
        // 
        // btnmnu_effect_overwrap
        // 
        btnmnu_effect_overwrap.Name = "btnmnu_effect_overwrap";
        btnmnu_effect_overwrap.Size = new Size(204, 22);
        btnmnu_effect_overwrap.Tag = "1";
        btnmnu_effect_overwrap.Text = "オーバーラップ";
        btnmnu_effect_overwrap.Click += new EventHandler(btnmnu_effect_xxx_Click);
        // 
        // btnmnu_effect_fadein
        // 
        btnmnu_effect_fadein.Name = "btnmnu_effect_fadein";
        btnmnu_effect_fadein.Size = new Size(204, 22);
        btnmnu_effect_fadein.Tag = "2";
        btnmnu_effect_fadein.Text = "フェードイン";
        btnmnu_effect_fadein.Click += new EventHandler(btnmnu_effect_xxx_Click);
        // 
        // btnmnu_effect_fadeout
        // 
        btnmnu_effect_fadeout.Name = "btnmnu_effect_fadeout";
        btnmnu_effect_fadeout.Size = new Size(204, 22);
        btnmnu_effect_fadeout.Tag = "3";
        btnmnu_effect_fadeout.Text = "フェードアウト";
        btnmnu_effect_fadeout.Click += new EventHandler(btnmnu_effect_xxx_Click);
        // 
        // btnmnu_effect_fadeinout
        // 
        btnmnu_effect_fadeinout.Name = "btnmnu_effect_fadeinout";
        btnmnu_effect_fadeinout.Size = new Size(204, 22);
        btnmnu_effect_fadeinout.Tag = "4";
        btnmnu_effect_fadeinout.Text = "フェードイン・フェードアウト";
        btnmnu_effect_fadeinout.Click += new EventHandler(btnmnu_effect_xxx_Click);
        // 
        // btnmnu_effect_mosaic
        // 
        btnmnu_effect_mosaic.Name = "btnmnu_effect_mosaic";
        btnmnu_effect_mosaic.Size = new Size(204, 22);
        btnmnu_effect_mosaic.Tag = "5";
        btnmnu_effect_mosaic.Text = "モザイク";
        btnmnu_effect_mosaic.Click += new EventHandler(btnmnu_effect_xxx_Click);
        // 
        // toolStripSeparator1
        // 
        toolStripSeparator1.Name = "toolStripSeparator1";
        toolStripSeparator1.Size = new Size(201, 6);
        // 
        // btnmnu_play_all
        // 
        btnmnu_play_all.Checked = true;
        btnmnu_play_all.CheckState = CheckState.Checked;
        btnmnu_play_all.Name = "btnmnu_play_all";
        btnmnu_play_all.Size = new Size(204, 22);
        btnmnu_play_all.Tag = "0";
        btnmnu_play_all.Text = "マーク項目を無視";
        btnmnu_play_all.Click += new EventHandler(btnmnu_play_xxx_Click);
        // 
        // btnmnu_play_marked
        // 
        btnmnu_play_marked.Name = "btnmnu_play_marked";
        btnmnu_play_marked.Size = new Size(204, 22);
        btnmnu_play_marked.Tag = "1";
        btnmnu_play_marked.Text = "マーク項目のみを対象";
        btnmnu_play_marked.Click += new EventHandler(btnmnu_play_xxx_Click);
        // 
        // btnmnu_play_nomarked
        // 
        btnmnu_play_nomarked.Name = "btnmnu_play_nomarked";
        btnmnu_play_nomarked.Size = new Size(204, 22);
        btnmnu_play_nomarked.Tag = "2";
        btnmnu_play_nomarked.Text = "マーク項目を非対象";
        btnmnu_play_nomarked.Click += new EventHandler(btnmnu_play_xxx_Click);
        // 
        // statusStrip1
        // 
        statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel_Size, toolStripStatusLabel_Bpp, toolStripStatusLabel_State });
        statusStrip1.Location = new Point(0, 256);
        statusStrip1.Name = "statusStrip1";
        statusStrip1.RenderMode = ToolStripRenderMode.ManagerRenderMode;
        statusStrip1.Size = new Size(500, 22);
        statusStrip1.TabIndex = 2;
        statusStrip1.Text = "statusStrip1";
        // 
        // toolStripStatusLabel_Size
        // 
        toolStripStatusLabel_Size.AutoSize = false;
        toolStripStatusLabel_Size.BorderSides = ToolStripStatusLabelBorderSides.All;
        toolStripStatusLabel_Size.BorderStyle = Border3DStyle.SunkenOuter;
        toolStripStatusLabel_Size.DisplayStyle = ToolStripItemDisplayStyle.Text;
        toolStripStatusLabel_Size.Font = new Font("ＭＳ Ｐゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
        toolStripStatusLabel_Size.Name = "toolStripStatusLabel_Size";
        toolStripStatusLabel_Size.Size = new Size(68, 17);
        // 
        // toolStripStatusLabel_Bpp
        // 
        toolStripStatusLabel_Bpp.AutoSize = false;
        toolStripStatusLabel_Bpp.BorderSides = ToolStripStatusLabelBorderSides.All;
        toolStripStatusLabel_Bpp.BorderStyle = Border3DStyle.SunkenOuter;
        toolStripStatusLabel_Bpp.DisplayStyle = ToolStripItemDisplayStyle.Text;
        toolStripStatusLabel_Bpp.Font = new Font("ＭＳ Ｐゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
        toolStripStatusLabel_Bpp.Name = "toolStripStatusLabel_Bpp";
        toolStripStatusLabel_Bpp.Size = new Size(42, 17);
        // 
        // toolStripStatusLabel_State
        // 
        toolStripStatusLabel_State.BorderSides = ToolStripStatusLabelBorderSides.All;
        toolStripStatusLabel_State.BorderStyle = Border3DStyle.SunkenOuter;
        toolStripStatusLabel_State.DisplayStyle = ToolStripItemDisplayStyle.Text;
        toolStripStatusLabel_State.Font = new Font("ＭＳ Ｐゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
        toolStripStatusLabel_State.Name = "toolStripStatusLabel_State";
        toolStripStatusLabel_State.Size = new Size(375, 17);
        toolStripStatusLabel_State.Spring = true;
        toolStripStatusLabel_State.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // imageList_button_sort
        // 
        imageList_button_sort.ImageStream = (ImageListStreamer)resources.GetObject("imageList_button_sort.ImageStream");
        imageList_button_sort.TransparentColor = Color.Transparent;
        imageList_button_sort.Images.SetKeyName(0, "tb4_ascending.gif");
        imageList_button_sort.Images.SetKeyName(1, "tb4_descending.gif");
        // 
        // backgroundWorker1
        // 
        backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker1_DoWork);
        backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
        // 
        // backgroundWorker2
        // 
        backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker2_DoWork);
        backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker2_RunWorkerCompleted);
        backgroundWorker2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker2_ProgressChanged);
        // 
        // CpBoard
        // 
        CpBoard.Dock = DockStyle.Fill;
        CpBoard.Location = new Point(0, 51);
        CpBoard.MarkPlane = 0;
        CpBoard.Name = "CpBoard";
        CpBoard.SelectedLeftIndex = -1;
        CpBoard.SelectedRightIndex = -1;
        CpBoard.Size = new Size(500, 205);
        CpBoard.TabIndex = 3;
        CpBoard.ItemRequestNotify += new CPanelBoard.ItemRequestNotifyEventHandler(CpBoard_ItemRequestNotify);
        CpBoard.PageChanged += new CPanelBoard.PageChangedEventHandler(CpBoard_PageChanged);
        // 
        // backgroundWorker3
        // 
        backgroundWorker3.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker3_DoWork);
        backgroundWorker3.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker3_RunWorkerCompleted);
        backgroundWorker3.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker3_ProgressChanged);
        // 
        // backgroundWorker4
        // 
        backgroundWorker4.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker4_DoWork);
        backgroundWorker4.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker4_RunWorkerCompleted);
        backgroundWorker4.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker4_ProgressChanged);
        // 
        // Form1
        // 
        AllowDrop = true;
        AutoScaleMode = AutoScaleMode.None;
        ClientSize = new Size(500, 278);
        Controls.Add(CpBoard);
        Controls.Add(statusStrip1);
        Controls.Add(toolStrip1);
        Controls.Add(menuStrip1);
        Icon = (Icon)resources.GetObject("$this.Icon");
        MaximizeBox = false;
        Name = "Form1";
        SizeGripStyle = SizeGripStyle.Hide;
        Text = "カタログマネージャ5";
        Load += new EventHandler(Form1_Load);
        Shown += new EventHandler(Form1_Shown);
        DragDrop += new DragEventHandler(Form1_DragDrop);
        FormClosed += new FormClosedEventHandler(Form1_FormClosed);
        Move += new EventHandler(Form1_Move);
        FormClosing += new FormClosingEventHandler(Form1_FormClosing);
        Resize += new EventHandler(Form1_Resize);
        DragOver += new DragEventHandler(Form1_DragOver);
        menuStrip1.ResumeLayout(false);
        menuStrip1.PerformLayout();
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        statusStrip1.ResumeLayout(false);
        statusStrip1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
