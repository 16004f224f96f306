/*
 * Handles the main window's menu, toolbar and board commands for a catalogue of files. These cover
 * opening, saving, merging and printing CMN catalogue files, opening items in built-in viewers and
 * players or through the shell, running slideshows, searching, and moving item comments in and
 * out. Most commands act on m_cidata, the current catalogue, and on the selection and page of
 * CpBoard; toolbar buttons only click the matching menu items. Players and slideshows hide the
 * main window through a shared counter, and their FormClosed handlers save settings and release
 * it. Printing keeps one item index across pages, and recent files and dialog folders are written
 * to the profile.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Factory7;
using Factory7.Win32;

namespace Priverix
{
  public partial class Form1 : Form
  {
    // 表示中の画面の左上位置
    private Point _GetThisScreenLeftTop()
    {
      // Screen.GetBounds with a control returns the bounds of the display holding most of it, so
      // viewers open on the same monitor as the main window.
      return Screen.GetBounds(this).Location;
    }

    // 項目を開く
    private void mnu_view_Click(object sender, EventArgs e)
    {
      // An empty catalogue has no selection to index, so the command does nothing.
      if (m_cidata.Items.Count == 0) {
        return;
      }

      CiItem ciitem = m_cidata.Items[CpBoard.SelectedLeftIndex];
      CiTypes citype = ciitem.CiType;
      
      string fname = ciitem.OriginalFilename;
      // The item stores only a path to its original; if that file has moved or been deleted, the
      // user is told and nothing opens.
      if (!File.Exists(fname)) {
        string s, t;
        s = string.Format("項目のオリジナルファイル　\r\n{0}　\r\nが見つかりません。", fname);
        t = "カタログ項目の表示";
        MessageBox.Show(this, s, t, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }

      // Order of dispatch: catalogue items first, then images, then audio or video only when the
      // header enables the internal player (flag equal to 1); anything else falls through to the
      // shell association.
      if (citype == CiTypes.FF_CAT) {
        // A catalogue item is opened by starting a new process of m_appModnm with the quoted path,
        // so it gets its own window instead of replacing the current catalogue.
        _StartTalnelinWithCMN(fname);

      } else if (CiData.IsImageCiType(citype)) {
        int bpp;
        // The Control key state at click time is passed to FormView as its second argument.
        bool origin = CsWin32.CsGetAsyncKeyState(Keys.ControlKey);
        Bitmap bmp = CiImaging.LoadImageFile(citype, fname, out bpp);
        // A null bitmap means the load failed; no viewer opens and no message is shown.
        if (bmp != null) {
          FormView form = new FormView(bmp, origin);
          form.StartPosition = FormStartPosition.Manual;
          form.Location = _GetThisScreenLeftTop();
          form.WindowState = FormWindowState.Maximized;
          form.Show(this);
        }

      } else if (m_cidata.Header.InternalAudio == 1 && CiData.IsPlayableAudioCiType(citype)) {
        // The main window hides while the player runs; FormPlayAudio_FormClosed releases it
        // through the same counter.
        _VisibleMainForm(false);
        FormPlayAudio form = new FormPlayAudio();
        form.Location = m_audio_location;
        form.PlayItems = new CiItem[] { ciitem };
        // A single item plays with loop value 0, whereas the slideshow passes the header's loop
        // setting.
        form.PlayLoop = 0;
        form.Volume = m_audio_volume;
        form.FormClosed += new FormClosedEventHandler(FormPlayAudio_FormClosed);
        form.Show(this);
        
      } else if (m_cidata.Header.InternalVideo == 1 && CiData.IsPlayableVideoCiType(citype)) {
        // Hidden for the player's lifetime; FormPlayVideo_FormClosed brings it back and keeps the
        // player's position, panel size, view type and volume for next time.
        _VisibleMainForm(false);
        FormPlayVideo form = new FormPlayVideo();
        form.Location = m_video_location;
        form.VideoPanelSize = m_video_panelsize;
        form.VideoViewType = m_video_viewtype;
        form.PlayItems = new CiItem[] { ciitem };
        form.PlayLoop = 0;
        form.Volume = m_video_volume;
        form.InhibitScreenSaver = m_inhibitss_vdo;
        form.FormClosed += new FormClosedEventHandler(FormPlayVideo_FormClosed);
        form.Show(this);
        
      } else {
        // Fallback for all other types, and for audio or video when the internal player is
        // switched off.
        _StartProcess(fname);
      }
    }

    // 関連付けされたアプリケーションで項目を開く
    private void mnu_viewext_Click(object sender, EventArgs e)
    {
      if (m_cidata.Items.Count == 0) {
        return;
      }
      
      // Unlike mnu_view, there is no existence check here; a failure inside _StartProcess is only
      // recorded in m_errmsg.
      string fname = m_cidata.Items[CpBoard.SelectedLeftIndex].OriginalFilename;
      _StartProcess(fname);
    }

    // スライドの開始
    private void mnu_startslide_Click(object sender, EventArgs e)
    {
      // メニューが閉じるのを待つ
      Application.DoEvents();
      
      CiItem[] orglist;
      CiItem[] audios;
      CiItem[] videos;
      // _CiItemPlayLineup splits the playable items into images (orglist), audio and video and
      // returns the total; zero means nothing to play, which only beeps.
      int playcnt = _CiItemPlayLineup(out orglist, out audios, out videos);
      if (playcnt == 0) {
        CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
        return;
      }

      // Audio goes either to an external player through a generated .m3u playlist in the app data
      // folder, or to the internal FormPlayAudio with the whole list.
      if (audios.Length > 0) {
        if (m_cidata.Header.InternalAudio == 0) {
          // The playlist name is fixed, so each start overwrites the previous list.
          string m3uname = Path.Combine(m_path_appdata, "Priverix.m3u");
          if (_GenerateAudioPlayList(m3uname, audios)) {
            _StartProcess(m3uname);
          }
        } else {
          _VisibleMainForm(false);
          FormPlayAudio form = new FormPlayAudio();
          form.Location = m_audio_location;
          form.PlayItems = audios;
          form.PlayLoop = m_cidata.Header.SlideParam.SlideLoop;
          form.Volume = m_audio_volume;
          form.FormClosed += new FormClosedEventHandler(FormPlayAudio_FormClosed);
          form.Show(this);
        }
      }

      // Video plays only when the lineup has no images and no audio, so it never runs alongside a
      // slideshow or an audio player; e.g. 3 images and 2 videos start only the image slideshow.
      if (videos.Length > 0 && orglist.Length == 0 && audios.Length == 0) {
        if (m_cidata.Header.InternalVideo == 0) {
          // The external route writes a .wpl playlist and opens it through its association.
          string wplname = Path.Combine(m_path_appdata, "Priverix.wpl");
          if (_GenerateVideoPlayList(wplname, videos)) {
            _StartProcess(wplname);
          }
        } else {
          _VisibleMainForm(false);
          FormPlayVideo form = new FormPlayVideo();
          form.Location = m_video_location;
          form.VideoPanelSize = m_video_panelsize;
          form.VideoViewType = m_video_viewtype;
          form.PlayItems = videos;
          form.PlayLoop = m_cidata.Header.SlideParam.SlideLoop;
          form.Volume = m_video_volume;
          form.InhibitScreenSaver = m_inhibitss_vdo;
          form.FormClosed += new FormClosedEventHandler(FormPlayVideo_FormClosed);
          form.Show(this);
        }
      }

      // Images may run together with the internal audio player; each form hides the main window
      // once, and the counter in _VisibleMainForm keeps it hidden until both have closed.
      if (orglist.Length > 0) {
        _VisibleMainForm(false);

        CiHeader.SlideParamStruct sldparam = m_cidata.Header.SlideParam;
        // With manual slides, the cursor, loop, hold time and effect values passed to the form are
        // all zero.
        if (sldparam.SlideAuto == 0) {
          sldparam.SlideCursor = 0;
          sldparam.SlideLoop = 0;
          sldparam.SlideHoldmsec = 0;
          sldparam.SlideEffect = 0;
        }
        
        FormPlayImage form = new FormPlayImage();
        form.SlideList = orglist;
        form.SlideParam = sldparam;
        form.InhibitScreenSaver = m_inhibitss_sld;
        // An empty window size in the header means full screen without a border; otherwise the
        // saved client size, position and top-most flag are used.
        if (m_cidata.Header.SlideParam.SlideWinsize == Size.Empty) {
          form.FormBorderStyle = FormBorderStyle.None;
          form.WindowState = FormWindowState.Maximized;
        } else {
          form.ClientSize = m_cidata.Header.SlideParam.SlideWinsize;
          form.StartPosition = FormStartPosition.Manual;
          form.Location = m_cidata.Header.SlideParam.SlideWinpos;
          form.TopMost = m_cidata.Header.SlideParam.SlideTopMost > 0 ? true : false;
        }
        form.FormClosed += new FormClosedEventHandler(FormPlayImage_FormClosed);
        form.Show(this);
      }
    }

    // オプション
    private void mnu_option_Click(object sender, EventArgs e)
    {
      // The dialog receives the live catalogue and the current value of each setting; nothing is
      // written back unless it closes with a result other than Cancel.
      FormDlg_Option dlg = new FormDlg_Option();
      dlg.Cidata = m_cidata;
      dlg.SelectedLeftIndex = CpBoard.SelectedLeftIndex;
      dlg.SelectedRightIndex = CpBoard.SelectedRightIndex;
      dlg.PrintCmnName = m_print_cmnname;
      dlg.PrintDateTime = m_print_datetime;
      dlg.PrintThumbTitle = m_print_title;
      dlg.PrintPageNumber = m_print_pageno;
      dlg.SaveCmnIsUpperExt = m_upper_cmnext;
      dlg.ThumbBackColorMode = m_backcolor_mode;
      dlg.InhibitScreenSaverSlideOn = m_inhibitss_sld;
      dlg.InhibitScreenSaverVdoPlay = m_inhibitss_vdo;
      dlg.PanelSizeX = m_pnlx;
      dlg.PanelSizeY = m_pnly;
      // On Cancel every field keeps its old value.
      if (dlg.ShowDialog(this) == DialogResult.Cancel) {
        dlg.Dispose();
        return;
      }
      m_cidata.Header.SlideParam = dlg.SlideParam;
      m_cidata.Header.InternalAudio = dlg.InternalAudio;
      m_cidata.Header.InternalVideo = dlg.InternalVideo;
      m_print_cmnname = dlg.PrintCmnName;
      m_print_datetime = dlg.PrintDateTime;
      m_print_title = dlg.PrintThumbTitle;
      m_print_pageno = dlg.PrintPageNumber;
      m_upper_cmnext = dlg.SaveCmnIsUpperExt;
      m_backcolor_mode = dlg.ThumbBackColorMode;
      m_inhibitss_sld = dlg.InhibitScreenSaverSlideOn;
      m_inhibitss_vdo = dlg.InhibitScreenSaverVdoPlay;
      m_pnlx = dlg.PanelSizeX;
      m_pnly = dlg.PanelSizeY; 
      // The chosen slide parameters also become the defaults for catalogues created later by
      // mnu_new.
      m_default_slideparam = dlg.SlideParam;
      dlg.Dispose(); 
      // Only a non-empty catalogue is marked changed, so options alone never cause a save prompt
      // for an empty one.
      if (m_cidata.Items.Count > 0) { m_cidata.Touched = true; }
      CpBoard.ShowCurrentPage();
      CiImaging.ThumbBackColorMode = m_backcolor_mode;
    }

    // 拡張子を関連付ける
    private void mnu_shellopen_Click(object sender, EventArgs e)
    {
      // The helper program is looked up beside this executable; if it cannot start, the exception
      // message is shown.
      string cs = Path.Combine(Application.StartupPath, "Talnelin5Setup.exe");
      try {
        Process.Start(cs);
      } catch (Exception ex) {
        string s = ex.Message;
        string t = "拡張子の関連付け";
        MessageBox.Show (this, s, t, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      } 
    }

    // ボリューム調整ミキサーを起動する
    private void mnu_volcopen_Click(object sender, EventArgs e)
    {
      try {
        // The mixer is tried first as sndvol.exe and then as sndvol32.exe; if both fail, the
        // message is only recorded in m_errmsg and the user sees nothing.
        Process.Start("sndvol.exe");
      } catch (Exception ex) {
        m_errmsg = ex.Message;
        try {
          Process.Start("sndvol32.exe");
        } catch (Exception exx) {
          m_errmsg = exx.Message;
        }
      }
    }

    // ソフトウエア情報
    private void mnu_about_Click(object sender, EventArgs e)
    {
      FormDlg_About form = new FormDlg_About();
      form.ShowDialog(this);
      form.Dispose();
    }

    // [新規作成]
    private void toolStripButton_New_Click(object sender, EventArgs e)
    {
      // Each toolbar button below only clicks the matching menu item, so the menu handler is the
      // one place that implements the command.
      mnu_new.PerformClick();
    }

    // [開く]
    private void toolStripButton_Open_Click(object sender, EventArgs e)
    {
      mnu_open.PerformClick();
    }

    // [保存]
    private void toolStripButton_Save_Click(object sender, EventArgs e)
    {
      mnu_save.PerformClick();
    }

    // [終了]
    private void toolStripButton_Exit_Click(object sender, EventArgs e)
    {
      mnu_exit.PerformClick();
    }

    // [オプション]
    private void toolStripButton_Option_Click(object sender, EventArgs e)
    {
      mnu_option.PerformClick();
    }

    // [印刷]
    private void toolStripButton_Print_Click(object sender, EventArgs e)
    {
      mnu_print.PerformClick();
    }

    // [ソート１]
    private void toolStripButton_Sort1_Click(object sender, EventArgs e)
    {
      mnu_sort_byname.PerformClick();
    }

    // [ソート２]
    private void toolStripButton_Sort2_Click(object sender, EventArgs e)
    {
      mnu_sort_byext.PerformClick();
    }

    // ソート順序ボタン
    private void toolStripSplitButton_SortOrder_ButtonClick(object sender, EventArgs e)
    {
      // XOR with 1 flips between 0 (ascending) and 1 (descending); the image and both check marks
      // are then set to match the new value.
      m_sort_order ^= 1;
      if (m_sort_order == 0) {
        toolStripSplitButton_SortOrder.Image = imageList_button_sort.Images[0];
        btnmnu_ascending.Checked = true;
        btnmnu_descending.Checked = false;
      } else {
        toolStripSplitButton_SortOrder.Image = imageList_button_sort.Images[1];
        btnmnu_ascending.Checked = false;
        btnmnu_descending.Checked = true;
      }
    }

    // 昇順
    private void btnmnu_ascending_Click(object sender, EventArgs e)
    {
      // Sets the order explicitly, using the same image index and check mark pairing as the toggle
      // above.
      m_sort_order = 0;
      toolStripSplitButton_SortOrder.Image = imageList_button_sort.Images[0];
      btnmnu_ascending.Checked = true;
      btnmnu_descending.Checked = false;
    }

    // 降順
    private void btnmnu_descending_Click(object sender, EventArgs e)
    {
      m_sort_order = 1;
      toolStripSplitButton_SortOrder.Image = imageList_button_sort.Images[1];
      btnmnu_ascending.Checked = false;
      btnmnu_descending.Checked = true;
    }

    // [戻る] / [先頭に戻る]
    private void toolStripButton_PrevPage_Click(object sender, EventArgs e)
    {
      // Holding Control jumps to page 1 instead of the previous page.
      if (CsWin32.CsGetAsyncKeyState(Keys.ControlKey)) {
        CpBoard.ShowPage(1);
      } else {
        CpBoard.ShowPrevPage();
      }
    }

    // [進む] / [最後に移動する]
    private void toolStripButton_NextPage_Click(object sender, EventArgs e)
    {
      // Holding Control jumps to the last page instead of the next one.
      if (CsWin32.CsGetAsyncKeyState(Keys.ControlKey)) {
        CpBoard.ShowLastPage();
      } else {
        CpBoard.ShowNextPage();
      }
    }

    // [開く] / [関連付けで開く]
    private void toolStripButton_View_Click(object sender, EventArgs e)
    {
      // Holding Shift opens the item with the associated application instead of the built-in
      // viewers.
      if (CsWin32.CsGetAsyncKeyState(Keys.ShiftKey)) {
        mnu_viewext.PerformClick();
      } else {
        mnu_view.PerformClick();
      }
    }

    // [スライドの開始]
    private void toolStripSplitButton_Play_ButtonClick(object sender, EventArgs e)
    {
      mnu_startslide.PerformClick();
    }

    /// <summary>
    /// Shared handler for all six effect items. Every check is cleared, then the clicked item is
    /// checked, and its Tag is stored as the catalogue's slide effect. _UpdateMenuEffect maps the
    /// same numbers back to items.
    /// </summary>
    private void btnmnu_effect_xxx_Click(object sender, EventArgs e)
    {
      btnmnu_effect_nop.Checked = false;
      btnmnu_effect_overwrap.Checked = false;
      btnmnu_effect_fadein.Checked = false;
      btnmnu_effect_fadeout.Checked = false;
      btnmnu_effect_fadeinout.Checked = false;
      btnmnu_effect_mosaic.Checked = false;
      ((ToolStripMenuItem)sender).Checked = true;
      // Tag is parsed with int.Parse, which throws on a non-numeric value, so every item wired to
      // this handler needs a numeric Tag.
      int sleffect = int.Parse(((ToolStripMenuItem)sender).Tag.ToString());
      m_cidata.Header.SlideParam.SlideEffect = sleffect;
    }

    /// <summary>
    /// Same pattern for the play set (all, marked, unmarked); the Tag value becomes the mark mode
    /// that _UpdateMenuPlayMarked reads as 0, 1 or 2.
    /// </summary>
    private void btnmnu_play_xxx_Click(object sender, EventArgs e)
    {
      btnmnu_play_all.Checked = false;
      btnmnu_play_marked.Checked = false;
      btnmnu_play_nomarked.Checked = false;
      ((ToolStripMenuItem)sender).Checked = true;
      int slmarkmode = int.Parse(((ToolStripMenuItem)sender).Tag.ToString());
      m_cidata.Header.SlideParam.SlideMarkmode = slmarkmode;
    }

    /// <summary>
    /// サブプロセスの制御
    /// </summary>
    private void _StartTalnelinWithCMN(string sarg)
    {
      // The path is wrapped in double quotes so that spaces in it stay one argument.
      string args = string.Format("\"{0}\"", sarg);
      Process.Start(m_appModnm, args);
    }

    /// <summary>
    /// Opens a file by handing its quoted path to Process.Start, so the shell chooses the program
    /// by association; any exception is caught and its message kept in m_errmsg.
    /// </summary>
    private void _StartProcess(string fname)
    {
      string cmdarg = string.Format("\"{0}\"", fname);
      try {
        Process.Start(cmdarg);
      } catch (Exception ex) {
        m_errmsg = ex.Message;
      }
    }

    /// <summary>
    /// Counts hide requests. Each hide increments m_mainform_hide and hides the form only on the
    /// first request; each show decrements it and makes the form visible only when it reaches zero.
    /// E.g. audio plus slideshow gives 2; closing the audio player leaves 1 and the window hidden,
    /// and closing the slideshow shows it.
    /// </summary>
    private void _VisibleMainForm(bool show_flag)
    {
      if (show_flag) {
        // A show with no outstanding hide clamps the counter to zero instead of letting it go
        // negative.
        if (m_mainform_hide <= 0) {
          m_mainform_hide = 0;
        } else if (--m_mainform_hide <= 0) {
          this.Visible = true;
          // Invalidate(true) repaints child controls as well, including the board.
          this.Invalidate(true);
          m_mainform_hide = 0;
        }

      } else {
        if (m_mainform_hide == 0) {
          this.Visible = false;
        }
        ++m_mainform_hide;
      }
    }

    /// <summary>
    /// フォルダブラウズダイアログ
    /// </summary>
    private string _SelectFolder(string description)
    {
      // Returns an empty string on cancel; callers test for "" to stop.
      FolderBrowserDialog fbd = new FolderBrowserDialog();
      fbd.ShowNewFolderButton = true;
      fbd.Description = description;
      fbd.SelectedPath = m_path_orgcpmv;
      if (fbd.ShowDialog(this) != DialogResult.OK) {
        fbd.Dispose();
        return "";
      }
      string folder = fbd.SelectedPath;
      fbd.Dispose();
      // Kept for the next folder dialog; unlike the file dialogs below, this folder is not written
      // to the profile here.
      m_path_orgcpmv = folder;
      return folder;
    }

    /// <summary>
    /// ファイルを開くダイアログ選択
    /// </summary>
    private string _OpenSelectCMN(string title)
    {
      OpenFileDialog opfd = new OpenFileDialog();
      opfd.Title = title;
      opfd.CheckFileExists = true;
      // Only .cmn files are offered; on OK the folder is remembered and saved to the profile under
      // InitialPath/OpenCmn, so the next dialog starts there.
      opfd.Filter = "CMNファイル(*.cmn)|*.cmn";
      opfd.FilterIndex = 1;
      opfd.Multiselect = false;
      opfd.InitialDirectory = m_path_opencmn;
      if (opfd.ShowDialog(this) != DialogResult.OK) {
        opfd.Dispose();
        return "";
      }
      string fname = opfd.FileName;
      m_path_opencmn = Path.GetDirectoryName(fname);
      opfd.Dispose();
      CsWin32.CsWriteProfile("InitialPath", "OpenCmn", m_path_opencmn, m_profile);
      return fname;
    }

    /// <summary>
    /// ファイル保存ダイアログ選択
    /// </summary>
    private string _SaveSelectCMN(string candidate)
    {
      SaveFileDialog svfd = new SaveFileDialog();
      svfd.Title = "名前を付けてカタログファイルを保存";
      svfd.CheckPathExists = true;
      // The filter pattern follows the configured case of the extension; the case of a name the
      // user types is not changed.
      if (m_upper_cmnext) {
        svfd.Filter = "CMNファイル(*.cmn)|*.CMN";
      } else {
        svfd.Filter = "CMNファイル(*.cmn)|*.cmn";
      }
      svfd.FilterIndex = 1;
      svfd.InitialDirectory = m_path_savecmn;
      svfd.FileName = candidate;
      if (svfd.ShowDialog(this) != DialogResult.OK) {
        svfd.Dispose();
        return "";
      }
      string fname = svfd.FileName;
      m_path_savecmn = Path.GetDirectoryName(fname);
      svfd.Dispose();
      string ext = Path.GetExtension(fname);
      // The extension is compared ignoring case, so "a.cmn" and "a.CMN" are kept as typed; any
      // other ending gets the configured extension appended, e.g. "list.txt" becomes
      // "list.txt.cmn" (or "list.txt.CMN").
      if (string.Compare(ext, ".CMN", true) != 0) {
        if (m_upper_cmnext) {
          fname += ".CMN";
        } else {
          fname += ".cmn";
        }
      }
      CsWin32.CsWriteProfile("InitialPath", "SaveCmn", m_path_savecmn, m_profile);
      return fname;
    }

    /// <summary>
    /// 項目追加ダイアログ
    /// </summary>
    private string[] _AddSelect()
    {
      // Several files can be picked; on cancel the method returns null rather than an empty array.
      OpenFileDialog opfd = new OpenFileDialog();
      opfd.Title = "カタログへ追加する項目ファイルの選択";
      opfd.CheckFileExists = true;
      opfd.Filter = CiData.GetAddItemFilter();
      opfd.FilterIndex = 1;
      opfd.Multiselect = true;
      opfd.InitialDirectory = m_path_addfile;
      if (opfd.ShowDialog(this) != DialogResult.OK) {
        opfd.Dispose();
        return null;
      }
      string[] names = opfd.FileNames;
      // All names from one dialog share a folder, so the first name's directory is remembered.
      m_path_addfile = Path.GetDirectoryName(names[0]);
      opfd.Dispose();
      CsWin32.CsWriteProfile("InitialPath", "AddFile", m_path_addfile, m_profile);
      return names;
    }

    /// <summary>
    /// サムネイル画像ファイル取得ダイアログ
    /// </summary>
    private string _XchgSelect()
    {
      OpenFileDialog opfd = new OpenFileDialog();
      opfd.Title = "サムネイルに使用する画像ファイルの選択";
      opfd.CheckFileExists = true;
      // Only image types are offered because the chosen file becomes an item's thumbnail.
      opfd.Filter = CiData.GetAddItemImageFilter();
      opfd.FilterIndex = 1;
      opfd.Multiselect = false;
      opfd.InitialDirectory = m_path_xcgfile;
      if (opfd.ShowDialog(this) != DialogResult.OK) {
        opfd.Dispose();
        return "";
      }
      string fname = opfd.FileName;
      m_path_xcgfile = Path.GetDirectoryName(fname);
      opfd.Dispose();
      CsWin32.CsWriteProfile("InitialPath", "XcgFile", m_path_xcgfile, m_profile);
      return fname;
    }

    /// <summary>
    /// コメントインポートダイアログ
    /// </summary>
    private string _OpenSelectCommImport()
    {
      OpenFileDialog opfd = new OpenFileDialog();
      opfd.Title = "項目コメントのインポート";
      opfd.CheckFileExists = true;
      opfd.Filter = "TXTファイル(*.txt)|*.txt";
      opfd.FilterIndex = 1;
      opfd.Multiselect = false;
      // Both comment dialogs start in the application data folder, and neither remembers the
      // folder chosen.
      opfd.InitialDirectory = m_path_appdata;
      if (opfd.ShowDialog(this) != DialogResult.OK) {
        opfd.Dispose();
        return "";
      }
      string fname = opfd.FileName;
      opfd.Dispose();
      return fname;
    }

    /// <summary>
    /// コメントエクスポートダイアログ
    /// </summary>
    private string _SaveSelectCommExport()
    {
      string fname = "";
      SaveFileDialog svfd = new SaveFileDialog();
      svfd.Title = "項目コメントのエクスポート";
      svfd.CheckPathExists = true;
      svfd.Filter = "TXTファイル(*.txt)|*.txt";
      svfd.FilterIndex = 1;
      svfd.InitialDirectory = m_path_appdata;
      // The suggested name is built from the catalogue title; e.g. a title of "photos.cmn"
      // suggests "commexp-photos.txt".
      svfd.FileName = string.Format("commexp-{0}", Path.ChangeExtension(m_cmntitle, ".txt"));
      if (svfd.ShowDialog(this) != DialogResult.OK) {
        svfd.Dispose();
        return "";
      }
      fname = svfd.FileName;
      svfd.Dispose();
      string ext = Path.GetExtension(fname);
      // As with catalogue saving, ".txt" is appended unless the name already ends in .txt in any
      // case.
      if (string.Compare(ext, ".TXT", true) != 0) {
        fname += ".txt";
      }
      return fname;
    }

    /// <summary>
    /// CMNファイルを読み込む
    /// </summary>
    private int _OpenCMN(string cmnfile)
    {
      // Status texts are cleared first so that values from the previous catalogue do not remain.
      this.Cursor = Cursors.WaitCursor;
      this.toolStripStatusLabel_Size.Text = "";
      this.toolStripStatusLabel_Bpp.Text = "";
      this.toolStripStatusLabel_State.Text = "";

      // The current panel counts are kept so that a failed load can rebuild the board with the
      // same layout.
      int panel_x_cnt = CpBoard.X;
      int panel_y_cnt = CpBoard.Y;
      // The old catalogue and panels are cleared before loading, so after a failure the window
      // shows an empty, untitled catalogue.
      m_cidata.Reset();
      CpBoard.ResetPanels();
      int result = m_cidata.LoadCMN(cmnfile);
      if (result == 0) {
        m_cmnfile = cmnfile;
        m_cmntitle = Path.GetFileName(cmnfile);
        m_video_viewtype = m_cidata.Header.InternalVideoViewType;
        panel_x_cnt = m_cidata.Header.XPanel;
        panel_y_cnt = m_cidata.Header.YPanel;
        // The window is resized by the difference between the board size the file needs and the
        // board's current size; e.g. a needed width of 800 with a current board of 640 widens the
        // window by 160 pixels.
        Size size = CPanelBoard.GetBoardSize(panel_x_cnt, panel_y_cnt);
        int adx = size.Width - CpBoard.Width;
        int ady = size.Height - CpBoard.Height;
        this.Size = new Size(this.Width + adx, this.Height + ady); 
        // DoEvents lets the resize and layout finish before ResetBoardPanel uses the new board
        // size.
        Application.DoEvents();
        // 画面サイズの変更後に設定
        CpBoard.ResetBoardPanel(true, panel_x_cnt, panel_y_cnt);
        // 新規カタログ以外はヘッダに記録されているスライド設定により各メニューの状態を更新
        _UpdateMenuEffect(m_cidata.Header.SlideParam.SlideEffect);
        _UpdateMenuPlayMarked(m_cidata.Header.SlideParam.SlideMarkmode);
        // カタログファイルの読み込みに成功したら
        _UpdateMenuOpenHistory(cmnfile);
      } else {
        m_cmnfile = "";
        m_cmntitle = "無題";
        CpBoard.ResetBoardPanel(true, panel_x_cnt, panel_y_cnt);
        this.Text = string.Format("{0} [ {1} ]", m_appTitle, m_cmntitle);
        this.toolStripStatusLabel_State.ForeColor = Color.Crimson;
        this.toolStripStatusLabel_State.Text = "CMNファイルの読み込みに失敗しました。";
        CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
      }
      // The name that Save As suggests follows the loaded file, or is empty after a failure.
      m_cmnfile_candidate = m_cmnfile;
      this.Cursor = Cursors.Arrow;

      // 表示可能になるのはここから
      _SetMenuButtonState();
      return result;
    }

    /// <summary>
    /// CMNファイルをマージする
    /// </summary>
    private int _MergeCMN(string cmnfile)
    {
      this.Cursor = Cursors.WaitCursor;
      // The file is loaded into a separate CiData, so the current catalogue and its file name stay
      // as they are; all loaded items are then pasted in with the same call mnu_itempaste uses.
      CiData cidata = new CiData();
      int result = cidata.LoadCMN(cmnfile);
      if (result == 0) {
        CiItem[] citems = cidata.GetCiItems(0, cidata.Items.Count - 1);
        _CiItemPaste(citems, true);
      } else {
        this.toolStripStatusLabel_State.ForeColor = Color.Crimson;
        this.toolStripStatusLabel_State.Text = "CMNファイルの読み込みに失敗しました。";
        CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
      }
      this.Cursor = Cursors.Arrow;
      return result;
    }

    /// <summary>
    /// CMNファイルを保存する
    /// </summary>
    private int _SaveCMN(string cmnfile)
    {
      // Returns -1 without writing when there is no catalogue; 0 means success, as with LoadCMN.
      if (m_cidata == null) {
        return -1;
      }
      this.Cursor = Cursors.WaitCursor;
      
      // The header is updated from the form before writing: video view type, board panel counts
      // and item count.
      m_cidata.Header.InternalVideoViewType = m_video_viewtype;
      m_cidata.Header.XPanel = CpBoard.X;
      m_cidata.Header.YPanel = CpBoard.Y;
      m_cidata.Header.Count = (ushort)m_cidata.Items.Count;
      
      int result = m_cidata.WriteCMN(cmnfile);
      if (result == 0) {
        // Only a successful write changes the current file name and title; a failure keeps the old
        // ones and is reported in the status bar.
        m_cmnfile = cmnfile;
        m_cmntitle = Path.GetFileName(cmnfile);
        CpBoard.ShowCurrentPage();
      } else {
        CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
        this.toolStripStatusLabel_State.ForeColor = Color.Crimson;
        this.toolStripStatusLabel_State.Text = "CMNファイルの保存に失敗しました。";
      }
      this.Cursor = Cursors.Arrow;
      return result;
    }

    /// <summary>
    /// メニューボタンの表示状態を設定
    /// </summary>
    private void _SetMenuButtonState()
    {
      // Every command that needs an item is enabled exactly when the catalogue is non-empty; the
      // menu-opening handlers override single items after calling this.
      bool b = m_cidata.Items.Count == 0 ? false : true;
      mnu_print.Enabled = b;
      mnu_printpreview.Enabled = b;
      mnu_itemedit.Enabled = b;
      mnu_itemdelete.Enabled = b;
      mnu_itemcopy.Enabled = b;
      mnu_itemsort.Enabled = b;
      mnu_itemmark.Enabled = b;
      mnu_markplane.Enabled = b;
      mnu_saveindex.Enabled = b;
      mnu_comment_export.Enabled = b;
      mnu_comment_import.Enabled = b;
      mnu_comment_copy.Enabled = b;
      mnu_find.Enabled = b;
      mnu_orgfile_exist.Enabled = b;
      mnu_rebuild_thumb.Enabled = b;
      mnu_prevpage.Enabled = b;
      mnu_nextpage.Enabled = b;
      mnu_toppage.Enabled = b;
      mnu_lastpage.Enabled = b;
      mnu_view.Enabled = b;
      mnu_viewext.Enabled = b;
      mnu_startslide.Enabled = b;

      toolStripButton_Print.Enabled = b;
      toolStripButton_Sort1.Enabled = b;
      toolStripButton_Sort2.Enabled = b;
      toolStripButton_View.Enabled = b;
      toolStripSplitButton_Play.Enabled = b;
    }

    /// <summary>
    /// Checks the one effect item for values 0 to 5; any other value leaves all six unchecked.
    /// </summary>
    private void _UpdateMenuEffect(int sleffect)
    {
      btnmnu_effect_nop.Checked = false;
      btnmnu_effect_overwrap.Checked = false;
      btnmnu_effect_fadein.Checked = false;
      btnmnu_effect_fadeout.Checked = false;
      btnmnu_effect_fadeinout.Checked = false;
      btnmnu_effect_mosaic.Checked = false;
      switch (sleffect) {
        case 0: btnmnu_effect_nop.Checked = true; break;
        case 1: btnmnu_effect_overwrap.Checked = true; break;
        case 2: btnmnu_effect_fadein.Checked = true; break;
        case 3: btnmnu_effect_fadeout.Checked = true; break;
        case 4: btnmnu_effect_fadeinout.Checked = true; break;
        case 5: btnmnu_effect_mosaic.Checked = true; break;
      }
    }

    /// <summary>
    /// Values 0, 1 and 2 check all, marked and unmarked; any other value leaves none checked.
    /// </summary>
    private void _UpdateMenuPlayMarked(int slmarkmode)
    {
      btnmnu_play_all.Checked = false;
      btnmnu_play_marked.Checked = false;
      btnmnu_play_nomarked.Checked = false;
      switch (slmarkmode) {
        case 0: btnmnu_play_all.Checked = true; break;
        case 1: btnmnu_play_marked.Checked = true; break;
        case 2: btnmnu_play_nomarked.Checked = true; break;
      }
    }

    /// <summary>
    /// Reads slots 0 to MAX_HISTORY-1 from the profile and skips empty ones, so the list has no
    /// gaps even where the profile does.
    /// </summary>
    private void _InitMenuOpenHistory()
    {
      m_history_cmnlist.Clear();
      for (int i = 0; i < MAX_HISTORY; i++) {
        string entry = CsWin32.CsGetProfile("History", i.ToString(), "", m_profile);
        if (entry != "") {
          m_history_cmnlist.Add(entry);
        }
      }
      // 履歴メニューの最後に追加
      if (m_history_cmnlist.Count > 0) {
        // 区切り追加
        mnu_history.DropDownItems.Add(mnu_history_separator);
        // 表示
        for (int i = 0; i < MAX_HISTORY; i++) {
          // Menu entries come from the fixed array mnu_history_list, one per slot, and only as
          // many are added as there are entries.
          if (i < m_history_cmnlist.Count) {
            mnu_history_list[i].Text = m_history_cmnlist[i];
            mnu_history.DropDownItems.Add(mnu_history_list[i]);
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds the recent list with the newest first. The menu items and separator are removed,
    /// and the file moves to the front, appearing once. The list is then cut to MAX_HISTORY and
    /// every profile slot is rewritten, with unused slots blanked. E.g. [A, B, C] and opening B
    /// gives [B, A, C].
    /// </summary>
    private void _UpdateMenuOpenHistory(string cmnfile)
    {
      // 表示のリセット
      foreach (ToolStripMenuItem item in mnu_history_list) {
        if (mnu_history.DropDownItems.Contains(item)) {
          mnu_history.DropDownItems.Remove(item);
        }
      }
      if (mnu_history.DropDownItems.Contains(mnu_history_separator)) {
        mnu_history.DropDownItems.Remove(mnu_history_separator);
      }
      // 空文字の場合はメニューをクリアするだけ
      if (cmnfile == "") {
        // Clearing also blanks every profile slot, so the history stays empty after a restart.
        m_history_cmnlist.Clear();
        for (int i = 0; i < MAX_HISTORY; i++) {
          CsWin32.CsWriteProfile("History", i.ToString(), "", m_profile);
        }
        return;
      }
      // List<string>.Contains compares strings case-sensitively, so paths differing only in letter
      // case count as different entries.
      if (m_history_cmnlist.Contains(cmnfile)) {
        m_history_cmnlist.Remove(cmnfile);
      }
      m_history_cmnlist.Insert(0, cmnfile);
      if (m_history_cmnlist.Count > MAX_HISTORY) {
        m_history_cmnlist.RemoveAt(MAX_HISTORY);
      }

      // 区切り追加
      mnu_history.DropDownItems.Add(mnu_history_separator);
      // 表示
      for (int i = 0; i < MAX_HISTORY; i++) {
        if (i < m_history_cmnlist.Count) {
          mnu_history_list[i].Text = m_history_cmnlist[i];
          mnu_history.DropDownItems.Add(mnu_history_list[i]);
          CsWin32.CsWriteProfile("History", i.ToString(), m_history_cmnlist[i], m_profile);
        } else {
          CsWin32.CsWriteProfile("History", i.ToString(), "", m_profile);
        }
      }
    }

    /// <summary>
    /// Print position shared by _BeginPrint, _PrintPage and _HaveMorePrint: m_printnow_index is the
    /// next item to draw and m_printnow_page the number of the last page started.
    /// </summary>
    private void _ResetPrintIndex()
    {
      m_printnow_index = 0;
      m_printnow_page = 0;
    }

    private int _GetPrintIndex()
    {
      return m_printnow_index;
    }

    /// <summary>
    /// Advances to the next item before testing, so it returns false right after the last item has
    /// been drawn.
    /// </summary>
    private bool _HaveMorePrint()
    {
      if (++m_printnow_index < m_cidata.Items.Count) {
        return true;
      }
      return false;
    }

    private void _FindPrevItem(string findstr, FindCondition fcvalue)
    {
      int index = -1;
      // Searching backward starts just before the last hit. With no hit yet (-1), a hit at 0 or a
      // hit past the end of a catalogue that has since shrunk, it wraps to the last item. A miss
      // resets the position to -1, so the next search covers the whole list again.
      int start = (m_lastfind_index <= 0 || m_lastfind_index > m_cidata.Items.Count) ? m_cidata.Items.Count - 1 : m_lastfind_index - 1;
      for (int i = start; i >= 0; i--) {
        if (_CiItemFind(m_cidata.Items[i], fcvalue, findstr)) {
          index = i;
          break;
        }
      }
      if (index >= 0) {
        CpBoard.SelectItem(index);
        m_lastfind_index = index;
      } else {
        CsWin32.CsBeep(MbSounds.MB_OK);
        m_lastfind_index = -1;
      }
    }

    /// <summary>
    /// Searching forward starts just after the last hit, or at item 0 from -1. A miss beeps and
    /// resets to -1, so the next forward search wraps to the start; e.g. after a hit at 5 the
    /// search starts at 6, and if nothing is found the following search starts at 0.
    /// </summary>
    private void _FindNextItem(string findstr, FindCondition fcvalue)
    {
      int index = -1;
      int start = m_lastfind_index + 1;
      for (int i = start; i < m_cidata.Items.Count; i++) {
        if (_CiItemFind(m_cidata.Items[i], fcvalue, findstr)) {
          index = i;
          break;
        }
      }
      if (index >= 0) {
        CpBoard.SelectItem(index);
        m_lastfind_index = index;
      } else {
        CsWin32.CsBeep(MbSounds.MB_OK);
        m_lastfind_index = -1;
      }
    }

    /// <summary>
    /// 変更されたカタログを破棄してよいかを問う. 中止なら false
    /// </summary>
    private bool _QueryDiscardChanges(string cap)
    {
      // An unchanged catalogue needs no question.
      if (!m_cidata.Touched) {
        return true;
      }
      string message = "カタログの内容が変更されています。変更を保存せずに続けてもよろしいですか？　";
      DialogResult dlgrslt = MessageBox.Show(this, message, cap, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
      // Yes continues without saving; No saves first and continues only if Touched is false after
      // the save attempt; Cancel stops.
      if (dlgrslt == DialogResult.No) {
        // 保存できなかった場合は中止する
        mnu_save.PerformClick();
        return !m_cidata.Touched;
      }
      return dlgrslt == DialogResult.Yes;
    }

    // 新規作成
    private void mnu_new_Click(object sender, EventArgs e)
    {
      if (!_QueryDiscardChanges("カタログの新規作成")) {
        return;
      }
      // The new catalogue takes its slide settings from m_default_slideparam and is attached to
      // the board before the layout is rebuilt.
      m_cidata = new CiData(m_default_slideparam);
      CpBoard.AttachedCiData = m_cidata;
      m_cmnfile = "";
      m_cmntitle = "無題";
      m_cmnfile_candidate = "";
      toolStripStatusLabel_Size.Text = "";
      toolStripStatusLabel_Bpp.Text = "";
      toolStripStatusLabel_State.Text = "";
      // Same resize-then-DoEvents order as in _OpenCMN, using the panel counts from the options.
      Size size = CPanelBoard.GetBoardSize(m_pnlx, m_pnly);
      this.Size = new Size(this.Width + size.Width - CpBoard.Width, this.Height + size.Height - CpBoard.Height);
      Application.DoEvents();
      CpBoard.ResetBoardPanel(true, m_pnlx, m_pnly);
      _UpdateMenuEffect(m_cidata.Header.SlideParam.SlideEffect);
      _UpdateMenuPlayMarked(m_cidata.Header.SlideParam.SlideMarkmode);
      _SetMenuButtonState();
    }

    // 開く
    private void mnu_open_Click(object sender, EventArgs e)
    {
      if (!_QueryDiscardChanges("カタログを開く")) {
        return;
      }
      string fname = _OpenSelectCMN("カタログファイルを開く");
      if (fname != "") {
        _OpenCMN(fname);
      }
    }

    // 最近使ったカタログ
    private void mnu_history_n_Click(object sender, EventArgs e)
    {
      // The menu item's text is the full path of the catalogue to open.
      if (!_QueryDiscardChanges("カタログを開く")) {
        return;
      }
      _OpenCMN(((ToolStripMenuItem)sender).Text);
    }

    private void mnu_history_clear_Click(object sender, EventArgs e)
    {
      // An empty name clears the recent list and all of its profile slots.
      _UpdateMenuOpenHistory("");
    }

    // 上書き保存
    private void mnu_save_Click(object sender, EventArgs e)
    {
      // A catalogue never saved has no file name, so Save acts as Save As.
      if (m_cmnfile == "") {
        mnu_saveas.PerformClick();
      } else if (_SaveCMN(m_cmnfile) == 0) {
        _UpdateMenuOpenHistory(m_cmnfile);
      }
    }

    // 名前を付けて保存
    private void mnu_saveas_Click(object sender, EventArgs e)
    {
      // The dialog suggests the last loaded or saved name; an empty return means cancel.
      string fname = _SaveSelectCMN(m_cmnfile_candidate);
      if (fname != "" && _SaveCMN(fname) == 0) {
        m_cmnfile_candidate = fname;
        _UpdateMenuOpenHistory(fname);
      }
    }

    // カタログの結合
    private void mnu_merge_Click(object sender, EventArgs e)
    {
      // Merging adds to the current catalogue, so unsaved changes are not asked about.
      string fname = _OpenSelectCMN("結合するカタログファイルの選択");
      if (fname != "") {
        _MergeCMN(fname);
      }
    }

    // 終了
    private void mnu_exit_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    // 全てのカタログマネージャの終了: 各窓は終了要求ファイルの更新を監視している
    private void mnu_allexit_Click(object sender, EventArgs e)
    {
      // Writing the current tick count creates or rewrites the exit file; every form running
      // _WatchAllExit on this folder, this one included, receives the event and closes.
      File.WriteAllText(Path.Combine(m_path_appdata, "Priverix.exit"), DateTime.Now.Ticks.ToString());
    }

    private void _WatchAllExit()
    {
      // Watches only that one file in the app data folder; SynchronizingObject makes the events
      // run on this form's UI thread, so Close can be called directly.
      m_allexit_watcher = new FileSystemWatcher(m_path_appdata, "Priverix.exit");
      m_allexit_watcher.SynchronizingObject = this;
      m_allexit_watcher.Changed += new FileSystemEventHandler(_AllExit_Changed);
      // Created is handled too, for when the file does not yet exist before the command runs.
      m_allexit_watcher.Created += new FileSystemEventHandler(_AllExit_Changed);
      m_allexit_watcher.EnableRaisingEvents = true;
      // The watcher is disposed when this form closes.
      this.FormClosed += new FormClosedEventHandler(_AllExit_FormClosed);
    }

    private void _AllExit_Changed(object sender, FileSystemEventArgs e)
    {
      this.Close();
    }

    private void _AllExit_FormClosed(object sender, FormClosedEventArgs e)
    {
      m_allexit_watcher.Dispose();
    }

    // 印刷
    private void mnu_print_Click(object sender, EventArgs e)
    {
      // The document's BeginPrint handler resets the print position, so each print and each
      // preview starts at the first item and page 1.
      PrintDocument doc = _CreatePrintDocument();
      PrintDialog dlg = new PrintDialog();
      dlg.Document = doc;
      if (dlg.ShowDialog(this) == DialogResult.OK) {
        doc.Print();
      }
      dlg.Dispose();
      doc.Dispose();
    }

    // 印刷プレビュー
    private void mnu_printpreview_Click(object sender, EventArgs e)
    {
      PrintDocument doc = _CreatePrintDocument();
      PrintPreviewDialog dlg = new PrintPreviewDialog();
      dlg.Document = doc;
      // The preview renders its pages through the same BeginPrint and PrintPage handlers as
      // printing.
      dlg.ShowDialog(this);
      dlg.Dispose();
      doc.Dispose();
    }

    // プリンタの設定
    private void mnu_printconfig_Click(object sender, EventArgs e)
    {
      PrintDialog dlg = new PrintDialog();
      // Settings chosen here are kept in m_printersettings and applied to every document that
      // _CreatePrintDocument creates later.
      if (m_printersettings != null) {
        dlg.PrinterSettings = m_printersettings;
      }
      if (dlg.ShowDialog(this) == DialogResult.OK) {
        m_printersettings = dlg.PrinterSettings;
      }
      dlg.Dispose();
    }

    private PrintDocument _CreatePrintDocument()
    {
      PrintDocument doc = new PrintDocument();
      doc.DocumentName = m_cmntitle;
      if (m_printersettings != null) {
        doc.PrinterSettings = m_printersettings;
      }
      doc.BeginPrint += new PrintEventHandler(_BeginPrint);
      doc.PrintPage += new PrintPageEventHandler(_PrintPage);
      return doc;
    }

    private void _BeginPrint(object sender, PrintEventArgs e)
    {
      _ResetPrintIndex();
    }

    /// <summary>
    /// 1ページ分の項目をサムネイルの格子に並べて印刷する
    /// </summary>
    private void _PrintPage(object sender, PrintPageEventArgs e)
    {
      Graphics g = e.Graphics;
      Rectangle area = e.MarginBounds;
      Font font = this.Font;
      // One text line is the font height plus 4 pixels; e.g. a 12-pixel font gives 16.
      int lineh = (int)font.GetHeight(g) + 4;
      int cellw = CPanelBoard.PanelWidth;
      // A cell is a 96-pixel thumbnail box plus 8 pixels, plus one text line when titles are
      // printed; e.g. 96 + 8 + 16 = 120.
      int cellh = 96 + 8 + (m_print_title ? lineh : 0);
      m_printnow_page++;

      // ヘッダ: カタログ名
      int top = area.Top;
      // The catalogue name takes two lines at the top, leaving a blank line above the grid.
      if (m_print_cmnname) {
        g.DrawString(m_cmntitle, font, Brushes.Black, area.Left, top);
        top += lineh * 2;
      }
      // フッタ: ページ番号と印刷時刻
      int bottom = area.Bottom;
      // Page number and time share one footer line above the bottom margin, with the number
      // centred and the time right-aligned.
      if (m_print_pageno || m_print_datetime) {
        bottom -= lineh;
      }
      if (m_print_pageno) {
        string pg = string.Format("- {0} -", m_printnow_page);
        g.DrawString(pg, font, Brushes.Black, area.Left + (area.Width - g.MeasureString(pg, font).Width) / 2, bottom);
      }
      if (m_print_datetime) {
        string dt = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
        g.DrawString(dt, font, Brushes.Black, area.Right - g.MeasureString(dt, font).Width, bottom);
      }
      // Columns and rows are the whole cells that fit, at least one of each; e.g. a width of 650
      // with 120-pixel cells gives 5 columns.
      int cols = Math.Max(area.Width / cellw, 1);
      int rows = Math.Max((bottom - top) / cellh, 1);

      // Titles are centred on one line and cut with an ellipsis when wider than the cell.
      StringFormat format = new StringFormat();
      format.Alignment = StringAlignment.Center;
      format.Trimming = StringTrimming.EllipsisCharacter;
      format.FormatFlags = StringFormatFlags.NoWrap;
      for (int r = 0; r < rows; r++) {
        for (int c = 0; c < cols; c++) {
          // Items continue across pages from the shared print index instead of restarting on each
          // page.
          CiItem ci = m_cidata.Items[_GetPrintIndex()];
          // Items without their own thumbnail use the board's default image for their type.
          Image thumb = (ci.ThumbBitmap != null) ? ci.ThumbBitmap : CpBoard.GetDefaultThumb(ci.CiType);
          int x = area.Left + c * cellw;
          int y = top + r * cellh;
          // The thumbnail is centred horizontally in the cell and vertically in the 96-pixel box;
          // a gray frame is then drawn around the box.
          g.DrawImage(thumb, x + (cellw - thumb.Width) / 2, y + (96 - thumb.Height) / 2, thumb.Width, thumb.Height);
          g.DrawRectangle(Pens.Gray, x + (cellw - 96) / 2, y, 96, 96);
          if (m_print_title) {
            g.DrawString(ci.Title, font, Brushes.Black, new RectangleF(x, y + 100, cellw, lineh), format);
          }
          // After the last item the page ends at once and no further page is requested; e.g. 10
          // items in a 3 by 2 grid print as 6 and 4, and a page filled exactly by the last item
          // ends without an empty page after it.
          if (!_HaveMorePrint()) {
            e.HasMorePages = false;
            return;
          }
        }
      }
      // A full page with items still left requests another page.
      e.HasMorePages = true;
    }

    // 項目の追加
    private void mnu_itemadd_Click(object sender, EventArgs e)
    {
      string[] names = _AddSelect();
      if (names != null) {
        _CiItemAdd(names);
      }
    }

    // 項目の削除
    private void mnu_itemdelete_Click(object sender, EventArgs e)
    {
      // Deletion runs only when the selected item is on the visible page.
      if (CpBoard.IsVisibleLeftSelectedItem()) {
        _CiItemRemove(REMOVE_LEFTSELITEM);
      }
    }

    // 項目のコピー（副次選択があればその範囲）
    private void mnu_itemcopy_Click(object sender, EventArgs e)
    {
      CpBoard.ClipboardSet(m_cidata.GetCiItems(CpBoard.SelectedLeftIndex, CpBoard.SelectedRightIndex), "Factory7.CiItem");
      mnu_itempaste.Enabled = true;
    }

    // 項目の貼り付け
    private void mnu_itempaste_Click(object sender, EventArgs e)
    {
      // A null result means the clipboard holds no data in this format.
      CiItem[] cis = CpBoard.ClipboardGet("Factory7.CiItem");
      if (cis != null) {
        _CiItemPaste(cis, true);
      }
    }

    // 項目内容の編集
    private void mnu_itemedit_Click(object sender, EventArgs e)
    {
      // Guards against an empty catalogue before indexing the selection.
      if (m_cidata.Items.Count > 0) {
        _CiItemEdit(m_cidata.Items[CpBoard.SelectedLeftIndex], CpBoard.SelectedLeftIndex);
      }
    }

    // 編集メニュー
    private void toolStripMenuItem2_DropDownOpening(object sender, EventArgs e)
    {
      // Each time the Edit menu opens, states are recalculated, and paste is enabled only if the
      // clipboard holds items in the private format.
      _SetMenuButtonState();
      mnu_itempaste.Enabled = CpBoard.ClipboardCheck("Factory7.CiItem");
    }

    // ソート
    private void _CiItemSort(int sort_type)
    {
      // The sort uses the direction in m_sort_order; the board then reloads its data before
      // redrawing the current page.
      m_cidata.Sort(sort_type, m_sort_order, true);
      CpBoard.UpdateCiData();
      CpBoard.ShowCurrentPage();
    }

    private void mnu_sort_byname_Click(object sender, EventArgs e)
    {
      // The four sort handlers pass the sort types 0 to 3 to _CiItemSort.
      _CiItemSort(0);
    }

    private void mnu_sort_byext_Click(object sender, EventArgs e)
    {
      _CiItemSort(1);
    }

    private void mnu_sort_bycomment_Click(object sender, EventArgs e)
    {
      _CiItemSort(2);
    }

    private void mnu_sort_bysavedindex_Click(object sender, EventArgs e)
    {
      _CiItemSort(3);
    }

    // 現在の項目順序を記憶
    private void mnu_saveindex_Click(object sender, EventArgs e)
    {
      m_cidata.SaveSortIndex();
      // The catalogue is marked changed so the recorded order is saved with it.
      m_cidata.Touched = true;
    }

    // マーク
    private void mnu_markallon_Click(object sender, EventArgs e)
    {
      // SetMarkAll takes 1 to mark and 0 to unmark.
      CpBoard.SetMarkAll(1);
    }

    private void mnu_markalloff_Click(object sender, EventArgs e)
    {
      CpBoard.SetMarkAll(0);
    }

    private void mnu_itemmark_DropDownOpening(object sender, EventArgs e)
    {
      // The marked-item commands are enabled only when the current mark plane has at least one
      // marked item.
      bool b = m_cidata.GetCountAtMarked(CpBoard.MarkPlane) > 0;
      mnu_delmarkeditem.Enabled = b;
      mnu_copymarkeditem.Enabled = b;
      mnu_movemarkeditem.Enabled = b;
    }

    private void mnu_delmarkeditem_Click(object sender, EventArgs e)
    {
      if (m_cidata.GetCountAtMarked(CpBoard.MarkPlane) > 0) {
        _CiItemRemove(REMOVE_MARKEDITEM);
      }
    }

    private void mnu_copymarkeditem_Click(object sender, EventArgs e)
    {
      _CiItemCopyMoveOriginal(0);
    }

    private void mnu_movemarkeditem_Click(object sender, EventArgs e)
    {
      _CiItemCopyMoveOriginal(1);
    }

    /// <summary>
    /// マーク項目のオリジナルファイルをコピー(0)/移動(1)する
    /// </summary>
    private void _CiItemCopyMoveOriginal(int action_mode)
    {
      // Mode 0 copies and mode 1 moves; the dialog text follows the mode.
      string folder = _SelectFolder(action_mode == 0 ? "オリジナルファイルのコピー先フォルダ" : "オリジナルファイルの移動先フォルダ");
      if (folder == "") {
        return;
      }
      // The notify list is cleared before the background job fills it.
      m_list_notify.Clear();
      m_formworker = new FormWorker();
      m_formworker.WorkID = WORKID_ORGFILECPMV;
      m_formworker.Text = action_mode == 0 ? "オリジナルファイルのコピー処理中・・・" : "オリジナルファイルの移動処理中・・・";
      m_formworker.FixedText = "処理中ファイル:";
      m_formworker.BarStyle = ProgressBarStyle.Blocks;
      // The progress bar runs from 0 to the number of items marked on the current plane.
      m_formworker.ResetProgressbar(0, m_cidata.GetCountAtMarked(CpBoard.MarkPlane));
      m_formworker.AbortButtonClick += new FormWorker.AbortButtonClickEventHandler(FormWorker_AbortButtonClick);
      m_formworker.Show(this);
      // The work runs on backgroundWorker4 while the worker form shows progress; its abort button
      // cancels through FormWorker_AbortButtonClick.
      _StartBackgroundWorker4(action_mode);
    }

    // マークページの切り替え
    private void mnu_markplane_n_Click(object sender, EventArgs e)
    {
      // The Tag holds the plane number.
      CpBoard.MarkPlane = int.Parse(((ToolStripMenuItem)sender).Tag.ToString());
    }

    private void mnu_markplane_x_Click(object sender, EventArgs e)
    {
      // Cycles through the three planes: 0, 1, 2, then back to 0.
      CpBoard.MarkPlane = (CpBoard.MarkPlane + 1) % 3;
    }

    // 拡張メニュー
    private void toolStripMenuItem3_DropDownOpening(object sender, EventArgs e)
    {
      _SetMenuButtonState();
      // Overrides the general state: copying a comment needs a selected item and at least one
      // marked item on the current plane.
      mnu_comment_copy.Enabled = CpBoard.SelectedLeftIndex >= 0 && m_cidata.GetCountAtMarked(CpBoard.MarkPlane) > 0;
    }

    // コメント内容のエクスポート
    private void mnu_comment_export_Click(object sender, EventArgs e)
    {
      string fname = _SaveSelectCommExport();
      if (fname == "") {
        return;
      }
      try {
        // Each line is the original path, a tab and the comment, written with the code page 932
        // encoding; mnu_comment_import reads the same format.
        StreamWriter sw = new StreamWriter(fname, false, System.Text.Encoding.GetEncoding(932));
        foreach (CiItem ci in m_cidata.Items) {
          sw.WriteLine("{0}\t{1}", ci.OriginalFilename, ci.Comment);
        }
        sw.Close();
      } catch (Exception ex) {
        // Errors are recorded and signalled with a beep only, with no message box.
        m_errmsg = ex.Message;
        CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
      }
    }

    // コメント内容のインポート
    private void mnu_comment_import_Click(object sender, EventArgs e)
    {
      string fname = _OpenSelectCommImport();
      if (fname == "") {
        return;
      }
      int cnt = 0;
      foreach (string line in File.ReadAllLines(fname, System.Text.Encoding.GetEncoding(932))) {
        // Splitting into at most two parts keeps any tabs inside the comment; lines with no tab
        // are skipped.
        string[] cols = line.Split(new char[] { '\t' }, 2);
        if (cols.Length < 2) {
          continue;
        }
        // Paths are matched ignoring case, and every matching item is updated, so one line can set
        // several items.
        foreach (CiItem ci in m_cidata.Items) {
          if (string.Compare(ci.OriginalFilename, cols[0], true) == 0) {
            ci.Comment = cols[1];
            cnt++;
          }
        }
      }
      // If no item was updated, the catalogue stays unmarked and the user hears a beep.
      if (cnt == 0) {
        CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
        return;
      }
      m_cidata.Touched = true;
      CpBoard.ShowCurrentPage();
    }

    // 選択項目のコメントをマーク項目へコピー
    private void mnu_comment_copy_Click(object sender, EventArgs e)
    {
      string comment = m_cidata.Items[CpBoard.SelectedLeftIndex].Comment;
      foreach (CiItem ci in m_cidata.Items) {
        // SlideMark holds one flag per plane; only items marked on the current plane receive the
        // comment.
        if (ci.SlideMark[CpBoard.MarkPlane] != 0) {
          ci.Comment = comment;
          m_cidata.Touched = true;
        }
      }
      CpBoard.ShowCurrentPage();
    }

    // 検索（モードレス）
    private void mnu_find_Click(object sender, EventArgs e)
    {
      // Only one find window exists at a time; a second request brings it to the front.
      if (m_formfind != null) {
        m_formfind.Activate();
        return;
      }
      m_formfind = new FormFind();
      m_formfind.TextList = m_find_textlist;
      m_formfind.Condition = m_find_condition;
      // An empty saved location means the window has not been opened before, so it keeps its
      // default position.
      if (m_formfind_location != Point.Empty) {
        m_formfind.StartPosition = FormStartPosition.Manual;
        m_formfind.Location = m_formfind_location;
      }
      m_formfind.FindRequest += new FormFind.FindRequestEventHandler(FormFind_FindRequest);
      m_formfind.FormClosed += new FormClosedEventHandler(FormFind_FormClosed);
      m_formfind.Show(this);
    }

    private void FormFind_FindRequest(object sender, string findstr, FindCondition condition, bool forward)
    {
      m_find_condition = condition;
      // A non-empty search text moves to the front of the history, appears only once and is
      // trimmed to MAX_HISTORY entries; the list is then given back to the form.
      if (findstr != "") {
        m_find_textlist.Remove(findstr);
        m_find_textlist.Insert(0, findstr);
        if (m_find_textlist.Count > MAX_HISTORY) {
          m_find_textlist.RemoveAt(MAX_HISTORY);
        }
        ((FormFind)sender).TextList = m_find_textlist;
      }
      if (forward) {
        _FindNextItem(findstr, condition);
      } else {
        _FindPrevItem(findstr, condition);
      }
    }

    private void FormFind_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Condition and position are kept so the next find window reopens with them.
      m_find_condition = m_formfind.Condition;
      m_formfind_location = m_formfind.Location;
      m_formfind = null;
    }

    // オリジナルファイルの存在チェック
    private void mnu_orgfile_exist_Click(object sender, EventArgs e)
    {
      m_list_notify.Clear();
      // The missing-file notice is shown only when the check returns 0.
      if (_CiItemCheckOriginal() == 0) {
        _NotifyMissingOriginals();
      }
    }

    // 項目サムネイルの再構築
    private void mnu_rebuild_thumb_Click(object sender, EventArgs e)
    {
      _CiItemRebuildThumb();
    }

    // ページ移動
    private void mnu_prevpage_Click(object sender, EventArgs e)
    {
      CpBoard.ShowPrevPage();
    }

    private void mnu_nextpage_Click(object sender, EventArgs e)
    {
      CpBoard.ShowNextPage();
    }

    private void mnu_toppage_Click(object sender, EventArgs e)
    {
      CpBoard.ShowPage(1);
    }

    private void mnu_lastpage_Click(object sender, EventArgs e)
    {
      CpBoard.ShowLastPage();
    }

    // ページ変更通知: タイトルバーにページとマークページ、ページボタンの状態
    private void CpBoard_PageChanged(object sender, int curpage, int maxpage, int markplane)
    {
      // The mark plane is stored from 0 but shown from 1.
      this.Text = string.Format("{0} [ {1} ]  {2}/{3}ページ  マーク{4}", m_appTitle, m_cmntitle, curpage, maxpage, markplane + 1);
      mnu_markplane_1.Checked = markplane == 0;
      mnu_markplane_2.Checked = markplane == 1;
      mnu_markplane_3.Checked = markplane == 2;
    }

    // パネルボードからの処理依頼
    private void CpBoard_ItemRequestNotify(object sender, CpbRequest request)
    {
      int index = CpBoard.SelectedLeftIndex;
      // Requests without a valid selection are ignored.
      if (index < 0 || index >= m_cidata.Items.Count) {
        return;
      }
      CiItem ci = m_cidata.Items[index];
      switch (request) {
        case CpbRequest.DISPLAY_COMMENT:
          // Size and bit depth are shown only when positive, e.g. "640x480" and "24bpp".
          toolStripStatusLabel_Size.Text = ci.OriginalWidth > 0 ? string.Format("{0}x{1}", ci.OriginalWidth, ci.OriginalHeight) : "";
          toolStripStatusLabel_Bpp.Text = ci.OriginalBpp > 0 ? string.Format("{0}bpp", ci.OriginalBpp) : "";
          toolStripStatusLabel_State.ForeColor = SystemColors.ControlText;
          toolStripStatusLabel_State.Text = ci.Comment;
          break;
        case CpbRequest.RELOAD_THUMB:
          // On failure the panel is not refreshed and the user hears a beep.
          if (!_CiItemReloadThumb(ci)) {
            CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
            break;
          }
          CpBoard.UpdateSelectedPanel();
          break;
        case CpbRequest.AUTOGEN_THUMB: {
          // The thumbnail is taken from the first item loaded from the original file; null means
          // none could be used, which beeps.
          CiItem first = CiData.LoadFirstCiItemIfImage(ci.OriginalFilename);
          if (first == null) {
            CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
            break;
          }
          // Buffer, length and bitmap are copied together so the stored data and the display
          // agree.
          ci.ThumbBuff = first.ThumbBuff;
          ci.ThumbLeng = first.ThumbLeng;
          ci.ThumbBitmap = first.ThumbBitmap;
          m_cidata.Touched = true;
          CpBoard.UpdateSelectedPanel();
          break;
        }
        case CpbRequest.COPY_ORGFILE: {
          string folder = _SelectFolder("オリジナルファイルのコピー先フォルダ");
          if (folder == "") {
            break;
          }
          try {
            // The copy keeps the file name and overwrites any file of the same name in the target
            // folder.
            File.Copy(ci.OriginalFilename, Path.Combine(folder, Path.GetFileName(ci.OriginalFilename)), true);
          } catch (Exception ex) {
            MessageBox.Show(this, ex.Message, "オリジナルファイルのコピー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          }
          break;
        }
        case CpbRequest.COPY_ORGFLNM_TOCLIP:
          // Passing true keeps the data on the clipboard after the application exits.
          Clipboard.SetDataObject(ci.OriginalFilename, true);
          break;
        case CpbRequest.COPY_COMMENT_TOCLIP:
          Clipboard.SetDataObject(ci.Comment, true);
          break;
        case CpbRequest.EDIT_ITEM:
          mnu_itemedit.PerformClick();
          break;
        case CpbRequest.SHOW_INTERNAL:
          mnu_view.PerformClick();
          break;
        case CpbRequest.SHOW_EXTERNAL:
          mnu_viewext.PerformClick();
          break;
      }
    }

    // ワーカー窓の中断ボタン: WorkIDのワーカーを中断する
    private void FormWorker_AbortButtonClick(object sender, EventArgs e)
    {
      // The WorkID set when the worker form was opened decides which background worker is
      // cancelled.
      switch (((FormWorker)sender).WorkID) {
        case WORKID_ADDITEM: backgroundWorker1.CancelAsync(); break;
        case WORKID_REBUILDTHUMB: backgroundWorker2.CancelAsync(); break;
        case WORKID_EXISTCHECK: backgroundWorker3.CancelAsync(); break;
        case WORKID_ORGFILECPMV: backgroundWorker4.CancelAsync(); break;
      }
    }

    // プレーヤーの位置と音量を次回のために保持する
    private void FormPlayAudio_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Position and volume are kept for the next player, then the hide count is lowered.
      FormPlayAudio form = (FormPlayAudio)sender;
      m_audio_location = form.Location;
      m_audio_volume = form.Volume;
      _VisibleMainForm(true);
    }

    private void FormPlayVideo_FormClosed(object sender, FormClosedEventArgs e)
    {
      FormPlayVideo form = (FormPlayVideo)sender;
      m_video_location = form.Location;
      m_video_volume = form.Volume;
      m_video_panelsize = form.VideoPanelSize;
      m_video_viewtype = form.VideoViewType;
      _VisibleMainForm(true);
    }

    private void FormPlayImage_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Only the hide count changes; the slideshow form passes back no settings.
      _VisibleMainForm(true);
    }
  }
}
