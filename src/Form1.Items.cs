/*
 * Implements the main form's work on catalog items: searching, pasting, adding files and folders,
 * moving, removing, editing, checking original files, rebuilding thumbnails, sorting items for
 * playback, writing playlists, and registering the .cmn file association. Each operation changes
 * the shared catalog m_cidata and then asks CpBoard to reload its data or redraw a page. Several
 * operations finish with _SetMenuButtonState. Large jobs go to one of three BackgroundWorkers:
 * adding two or more images, rebuilding several thumbnails, and checking more than 1000 originals.
 * Each worker is started by a _StartBackgroundWorkerN method that disables the menu and tool
 * strips, while a FormWorker progress form kept in m_formworker is shown. Adding goes through
 * _AddItemHelper, which fills m_list_addspec before _CiItemAdd chooses between adding directly and
 * adding in the background.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

using Factory7.Win32;
using System.Collections;
using Factory7;

namespace Priverix
{
    public partial class Form1 : Form
    {
        // CiItem本体に対する操作
        // ==============================================

        //カタログ項目を検索する
        private bool _CiItemFind(CiItem ci, FindCondition fcon, string findstr)
        {
            //[Find by Marking]
            if ((fcon & FindCondition.FC_MARKED) != 0)
            {
                // Marking is tested before the search text, so an item marked on the board's
                // current mark plane matches even when findstr is empty or matches no field.
                if (ci.SlideMark[CpBoard.MarkPlane] != 0)
                    return true;
            }

            // With no search text, only marking can make a match, so an unmarked item is rejected
            // here.
            if (findstr == "")
                return false;

            //[Find by String]
            bool blnIgnoreCase= false;

            if ((fcon & FindCondition.FC_CIGNORE) != 0)
                blnIgnoreCase = true;            //大文字小文字を無視

            // Case is ignored by upper-casing both the search text and each field before Contains.
            // For example, findstr "cat" and Title "Black Cat" compare as "CAT" within "BLACK CAT"
            // and match.
            if (blnIgnoreCase){
                findstr = findstr.ToUpper();
            }

            //検索条件に従って文字列検索

            string ss;

            // The flags combine, and the fields are tried in the order comment, title, original
            // file name; the first field that contains the text returns true.
            if ((fcon & FindCondition.FC_COMMENT) != 0)    //コメントを検索
            {
                if (blnIgnoreCase){
                    ss = ci.Comment.ToUpper();
                } else {
                    ss = ci.Comment;
                }
                if (ss.Contains(findstr))
                    return true;
            }
            if ((fcon & FindCondition.FC_TITLE) != 0)        //タイトルを検索
            {
                if (blnIgnoreCase){
                    ss = ci.Title.ToUpper();
                } else {
                    ss = ci.Title;
                }
                if (ss.Contains(findstr))
                    return true;
            }
            if ((fcon & FindCondition.FC_ORGFNAME) != 0)    //ｵﾘｼﾞﾅﾙﾌｧｲﾙ名を検索
            {
                if (blnIgnoreCase){
                    ss = ci.OriginalFilename.ToUpper();
                } else {
                    ss = ci.OriginalFilename;
                }
                if (ss.Contains(findstr))
                    return true;
            }

            // Reached when no enabled field contains the text, or when no text-field flag is set
            // at all.
            return false;
        }

        //カタログ項目の貼り付け
        private void _CiItemPaste(CiItem ci, bool show_lastpage) //2012.01.11
        {
            // An item whose original file the catalog already reports as present is refused with a
            // warning beep, so pasting adds no second entry for that file.
            if (m_cidata.ContainOriginalFile(ci.OriginalFilename)){
                CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
                return;
            }

            m_cidata.AddCiItem(ci);

            // When show_lastpage is false, the board keeps its old data until something else calls
            // UpdateCiData; the menu state is updated either way.
            if (show_lastpage){
                CpBoard.UpdateCiData();
                CpBoard.ShowLastPage();
            }
            _SetMenuButtonState();
        }

        //カタログ項目の貼り付け（複数枚）
        private void _CiItemPaste(CiItem[] cis, bool show_lastpage) //2012.01.11
        {
            // The count taken before the loop shows afterward whether anything was added.
            // Duplicates are skipped one by one, and the beep sounds only when every item was a
            // duplicate. For example, pasting three items of which two are new adds those two
            // silently.
            int iCount_before= m_cidata.Items.Count;

            for (int c = 0; c < cis.Length; c++){
                if (!m_cidata.ContainOriginalFile(cis[c].OriginalFilename)){
                    m_cidata.AddCiItem(cis[c]);
                }
            }

            //カタログ項目数に変化がなければ
            if (m_cidata.Items.Count== iCount_before){
                CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
                return;
            }
            // Same refresh rule as the single-item paste: the board is reloaded and moved to its
            // last page only on request.
            if (show_lastpage){
                CpBoard.UpdateCiData();
                CpBoard.ShowLastPage();                                                  
            }
            _SetMenuButtonState();
        }

        //カタログ項目の追加
        private void _CiItemAdd(string[] fnms)
        {
            // _AddItemHelper fills m_list_addspec. It returns -1 when the user cancelled or
            // nothing addable was found, otherwise the number of image entries among the collected
            // ones.
            int imgcount= _AddItemHelper(fnms);
            // DoEvents lets pending window messages, such as repaints left by the closed dialogs
            // and progress form, be handled before adding starts.
            Application.DoEvents();

            //カタログ項目が見つからなかった
            if (imgcount< 0){
                CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
                return;
            }

            //画像1枚以下はメニューから直接追加する
            if (imgcount<= 1)
            {
                // Only image files count toward this threshold, so any number of non-image entries
                // with at most one image are added right here on the UI thread. For example, 300
                // audio files and one image take this path.
                CiItem ci1;
                foreach(AddSpec spec1 in m_list_addspec){
                    ci1= new CiItem(spec1.Filename);
                    m_cidata.AddCiItem(ci1);
                }
                // Emptying the list keeps these specs out of any later use of m_list_addspec until
                // _AddItemHelper fills it again.
                m_list_addspec.Clear();             //2011.01.11
         
                CpBoard.UpdateCiData();
                CpBoard.ShowLastPage();
                _SetMenuButtonState();
            }
            else                                //1枚を超える場合は非同期で追加する
            {
                // Two or more images go to backgroundWorker1 behind a block progress bar sized to
                // the number of specs, with the abort button wired to FormWorker_AbortButtonClick.
                // m_formworker has to exist before the worker starts, because its progress and
                // completion handlers use it.
                m_formworker= new FormWorker();
                m_formworker.WorkID= WORKID_ADDITEM;            //2011.12.26
                m_formworker.Text= "カタログ項目の追加処理中・・・";
                m_formworker.FixedText= "処理中ファイル:";
                m_formworker.BarStyle= ProgressBarStyle.Blocks;
                m_formworker.ResetProgressbar(0, m_list_addspec.Count);
                //中断ボタンクリックのイベントを受信する 2011.12.29
                m_formworker.AbortButtonClick += new FormWorker.AbortButtonClickEventHandler(FormWorker_AbortButtonClick);
                m_formworker.Show(this);

                // The worker receives m_list_addspec itself, and that list is emptied only in the
                // completion handler.
                _StartBackgroundWorker1();      //2011.05.17
            }

        }

        /// <summary>
        /// Collects the addable entries from the given paths into m_list_addspec. Files given
        /// directly are typed by CiData.IsCiType; folders are walked through a queue. For each
        /// non-empty folder, FormDlg_TypeSelect lets the user choose entries, skip the folder,
        /// cancel everything, or apply the choice to all remaining folders. Files that
        /// ContainOriginalFile reports as already in the catalog are skipped. Returns -1 on cancel
        /// or when nothing was collected, otherwise the count of image-type entries.
        /// </summary>
        private int _AddItemHelper(string[] fnms)
        {
            //2011.01.06 helper
            m_list_addspec.Clear();

            // Set only by Cancel in the type-selection dialog; it stops the folder walk and forces
            // the -1 result.
            bool blnAbort= false;
            Queue<string> fldqueue= new Queue<string>();

            int iCount_imgfile= 0;         //2012.01.11

            // Once the user picks apply-to-all (result 2), this becomes false and the remaining
            // folders are scanned without dialogs, each file typed by CiData.IsCiType.
            bool blnShowTypeSelectDlg= true;
            CiTypes citype;
            foreach(string fnm in fnms)
            {
                //ディレクトリだったら処理対象へ
                if ((File.GetAttributes(fnm) & FileAttributes.Directory) != 0)
                {
                    // The name of the first given folder becomes the candidate catalog name, but
                    // only while neither a catalog file name nor a candidate exists yet.
                    if (m_cmnfile== "" && m_cmnfile_candidate== ""){                   //2012.01.27
                        m_cmnfile_candidate= Path.GetFileName(fnm);
                    }
                    fldqueue.Enqueue(fnm);
                } else {
                    // A file typed FF_UNKNOWN is ignored, as is one whose original file the
                    // catalog already holds.
                    citype = CiData.IsCiType(fnm);
                    if (citype != CiTypes.FF_UNKNOWN)
                    {
                        if (!m_cidata.ContainOriginalFile(fnm)){

                            if (CiData.IsImageCiType(citype)){
                                iCount_imgfile++;
                            }
                    
                            m_list_addspec.Add(new AddSpec(citype, fnm));
                        }
                    }
                }
            }

            // Subfolders are queued before the current folder's files are handled, so the walk is
            // breadth-first: every folder of one depth is visited before any deeper one.
            while (fldqueue.Count > 0)
            {
                string fld= fldqueue.Dequeue();
                //サブディレクトリの追加
                try {
                    string[] fldtmp= Directory.GetDirectories(fld);
                    foreach(string tmp in fldtmp){
                        fldqueue.Enqueue(tmp);
                    }
                } catch (Exception exp) {
                    // A folder that cannot be listed is skipped and only its error text is kept in
                    // m_errmsg, so a later failure overwrites an earlier one.
                    m_errmsg = exp.Message;
                    continue;
                }

                //現フォルダー内のファイルをチェック
                string[] ftmp;
                try {
                    ftmp= Directory.GetFiles(fld);
                    // An empty folder is passed over without showing the dialog.
                    if (ftmp.Length== 0) continue;
                } catch (Exception exp) {
                    m_errmsg = exp.Message;
                    continue;
                }

                if (blnShowTypeSelectDlg)
                {
                    //専用ダイアログで詳細指定
                    this.Activate();  //2011.01.11

                    FormDlg_TypeSelect dlg= new FormDlg_TypeSelect();
                    dlg.TargetFolder= fld;
                    dlg.EntriesIn= ftmp;
                    // The dialog's result and result code are read before Dispose. Result 0 skips
                    // this folder, 1 adds the entries in EntriesOut, and 2 adds them and switches
                    // the dialog off for the rest of the walk.
                    DialogResult dr= dlg.ShowDialog(this);

                    List<AddSpec> listOut= dlg.EntriesOut;
                    int           result = dlg.ResultCode;
                    dlg.Dispose();
                    // Cancel ends the whole add and the method returns -1; specs collected so far
                    // stay in m_list_addspec until the next call clears them.
                    if (dr == DialogResult.Cancel)
                    {
                        blnAbort = true;                //キャンセル
                        break;
                    }
                    if (dr == DialogResult.OK && result == 0)
                    {
                        continue;                       //このフォルダーはスキップ
                    }
                    if (dr == DialogResult.OK && result >= 1)
                    {
                        //ダイアログでの指定にしたがって、再びadd
                        foreach(AddSpec spec in listOut){
                            // Entries chosen in the dialog are checked against the catalog again
                            // and counted as images the same way as automatically typed files.
                            if (!m_cidata.ContainOriginalFile(spec.Filename)){

                                if (CiData.IsImageCiType(spec.CiType)){
                                    iCount_imgfile++;
                                }
                    
                                m_list_addspec.Add(spec);
                            }
                        }
                        if (result == 2){                 //残り全てに適用（繰り返しは行わない）
                            blnShowTypeSelectDlg = false;
                            // After apply-to-all, the wait cursor marks the silent scan of the
                            // remaining folders; it is reset to the arrow before the method
                            // returns.
                            Application.DoEvents();
                            Cursor.Current = Cursors.WaitCursor;
                        }
                    }

                } else {

                    //メニュー停止前に候補が一定数を超えたら中間画面で処理をさせる
                    if (m_formworker== null && fldqueue.Count > MAX_HISTORY){
                        // Once more than MAX_HISTORY folders are waiting and no progress form is
                        // open, the menu and tool strips are disabled and a marquee FormWorker
                        // without an abort button is shown. It is created at most once per call,
                        // because m_formworker is no longer null afterward.
                        menuStrip1.Enabled = false;
                        toolStrip1.Enabled = false;
                        m_formworker = new FormWorker();
                        m_formworker.WorkID= WORKID_FOLDERSEARCH;              //2011.12.26
                        m_formworker.Text= "カタログ追加項目の検索処理中・・・";
                        m_formworker.FixedText= "処理中フォルダ:";
                        m_formworker.VisibleAbortButton= false;
                        m_formworker.BarStyle = ProgressBarStyle.Marquee;
                        m_formworker.Show(this);
                    }
                    if (m_formworker != null){
                        // This loop runs on the UI thread, so DoEvents is what lets the progress
                        // form repaint with the current folder name.
                        m_formworker.VariableText= fld;
                        Application.DoEvents();          //フォームを更新する
                    }

                    //非表示処理中に、現フォルダー内のファイルを格納する                    
                    foreach(string fnm in ftmp)
                    {
                        citype= CiData.IsCiType(fnm);
                        if (citype != CiTypes.FF_UNKNOWN)
                        {
                            if (!m_cidata.ContainOriginalFile(fnm)){

                                if (CiData.IsImageCiType(citype)){
                                    iCount_imgfile++;
                                }
                    
                                m_list_addspec.Add(new AddSpec(citype, fnm));
                            }
                        }
                    }
                }//end_if
            }//end_while

            // The folder-search form is closed and m_formworker cleared before returning, so
            // _CiItemAdd can create its own FormWorker for the background add.
            if (m_formworker != null){
                m_formworker.Close();
                m_formworker= null;

                menuStrip1.Enabled = true;
                toolStrip1.Enabled = true;

            }
            Cursor.Current = Cursors.Arrow;

            // A result of 0 means entries were found but none of them has an image type.
            if (blnAbort || m_list_addspec.Count== 0)   return -1;

            return iCount_imgfile;
        }

        //カタログ項目の移動
        private void _CiItemMove(int index_left, int index_right, int idrop, CiItem[] cis)
        {
            //1項目
            if (cis.Length == 1 && index_left != idrop)
            {
                //元の項目は削除しておく
                m_cidata.RemoveCiItem(index_left);

                // idrop -1, -2 and -3 stand for the previous page, the next page and the end of
                // the catalog. The original is removed first, so every index below refers to the
                // shortened catalog. For a single item, a drop on its own index does nothing. -1
                // puts the item just before the current page's first item, e.g. a page starting at
                // 20 puts it at 19, clamped to 0.
                if (idrop == -1){           //(-1)なら1ページ戻り
                    int istart, iend;
                    CpBoard.GetCurrentPageItemIndex(out istart, out iend);
                    int idx= Math.Max(0, istart-1);
                    m_cidata.InsertCiItem(idx, cis[0]);

                    CpBoard.SelectedLeftIndex = idx;
                } else if (idrop == -2){    //(-2)なら1ページ進み
                    int istart, iend;
                    CpBoard.GetCurrentPageItemIndex(out istart, out iend);
                    // The target is one past the current page's last item, capped at the last
                    // index, and reaching that cap appends instead. For example, with 10 items
                    // left and a page ending at 9, idx caps at 9 and the item is appended as index
                    // 10.
                    int idx= Math.Min(m_cidata.Items.Count-1, iend+1);
                    if (idx < m_cidata.Items.Count-1){
                        m_cidata.InsertCiItem(idx, cis[0]);
                    } else {
                        m_cidata.AddCiItem(cis[0]);
                        idx = m_cidata.Items.Count-1;
                    }
                    CpBoard.SelectedLeftIndex = idx;
                } else if (idrop == -3){    //(-3)なら末尾に移動
                    m_cidata.AddCiItem(cis[0]);
                    CpBoard.SelectedLeftIndex = m_cidata.Items.Count-1;
                } else {
                    // A drop index beyond the shortened catalog appends the item instead of
                    // inserting it.
                    if (idrop > m_cidata.Items.Count-1){  //ステータス前ならadd
                        m_cidata.AddCiItem(cis[0]);
                    } else {
                        m_cidata.InsertCiItem(idrop, cis[0]);
                    }
                    CpBoard.SelectedLeftIndex = idrop;
                }

                // UpdateCiData loads the changed list into the board before ShowCurrentPage
                // redraws it.
                CpBoard.UpdateCiData();
                CpBoard.ShowCurrentPage();            //2010.12.22

            } else if (cis.Length > 1)            //複数項目
            {
                //元の項目は削除しておく
                if (idrop == -1)                //(-1)なら1ページ戻り
                {
                    // The block index_left..index_right is removed first. idx is then the page
                    // start moved back by the number of moved items, e.g. page start 20 with three
                    // items gives 17.
                    m_cidata.RemoveCiItem(index_left,index_right);

                    int istart, iend;
                    CpBoard.GetCurrentPageItemIndex(out istart, out iend);
                    int idx= Math.Max(0, istart-cis.Length);
                    if (idx > m_cidata.Items.Count-1)  {   //ステータスデータより後ならadd
                        for (int c = 0; c < cis.Length; c++){
                            m_cidata.AddCiItem(cis[c]);
                        }
                        idx = m_cidata.Items.Count-cis.Length;
                    } else {
                        // Inserting from the last item to the first at the same index keeps their
                        // order: inserting c, b, a at 17 leaves a, b, c at 17 to 19.
                        for (int c = cis.Length-1; c >= 0; c--){
                            m_cidata.InsertCiItem(idx, cis[c]);
                        }
                    }
                    // The moved block stays selected as a range from idx to idx plus its length
                    // minus one.
                    CpBoard.SelectedLeftIndex = idx;
                    CpBoard.SelectedRightIndex = idx+cis.Length-1;

                } else if (idrop == -2){        //(-2)なら1ページ進み
                    m_cidata.RemoveCiItem(index_left,index_right);

                    int istart, iend;
                    CpBoard.GetCurrentPageItemIndex(out istart, out iend);
                    // The block goes right after the current page's last item. If that index lies
                    // past the end of the shortened catalog, the items are appended and idx
                    // becomes the index of the first appended one.
                    int idx= iend+1;
                    if (idx > m_cidata.Items.Count-1)  {   //ステータスデータより後ならadd
                        for (int c = 0; c < cis.Length; c++){
                            m_cidata.AddCiItem(cis[c]);
                        }
                        idx = m_cidata.Items.Count-cis.Length;
                    } else {
                        for (int c = cis.Length-1; c >= 0; c--){
                            m_cidata.InsertCiItem(idx, cis[c]);
                        }
                    }
                    CpBoard.SelectedLeftIndex = idx;
                    CpBoard.SelectedRightIndex = idx+cis.Length-1;

                } else if (idrop == -3){        //(-3)なら末尾に移動
                    m_cidata.RemoveCiItem(index_left,index_right);

                    //ドロップ先はAddで追加
                    for (int c = 0; c < cis.Length; c++){
                        m_cidata.AddCiItem(cis[c]);
                    }
                    // The appended block fills the last cis.Length slots, e.g. 50 items after
                    // appending 3 selects 47 to 49.
                    CpBoard.SelectedLeftIndex = m_cidata.Items.Count-1-(cis.Length-1);
                    CpBoard.SelectedRightIndex = m_cidata.Items.Count-1;
                } else {
                    // A drop inside the selected range returns before anything is removed. When
                    // index_left is greater than index_right, the guard treats the range as the
                    // indices from index_left upward together with those up to index_right.
                    if (index_left < index_right && index_left <= idrop && idrop <= index_right)
                        return;
                    if (index_left > index_right){
                        if (index_left <= idrop || idrop <= index_right)
                            return;
                    }
                    m_cidata.RemoveCiItem(index_left,index_right);

                    // After removal, idrop counts positions in the shortened catalog. When the
                    // block is appended, idrop is moved to its first item so the selection covers
                    // the block.
                    if (idrop > m_cidata.Items.Count-1)  {   //ステータスデータより後ならadd
                        for (int c = 0; c < cis.Length; c++){
                            m_cidata.AddCiItem(cis[c]);
                        }
                        idrop = m_cidata.Items.Count-cis.Length;
                    } else {
                        for (int c = cis.Length-1; c >= 0; c--){
                            m_cidata.InsertCiItem(idrop, cis[c]);
                        }
                    }
                    CpBoard.SelectedLeftIndex = idrop;
                    CpBoard.SelectedRightIndex = idrop+cis.Length-1;
                }

                CpBoard.UpdateCiData();
                CpBoard.ShowCurrentPage();            //2010.12.22
            }
        }

        //カタログ項目の削除
        private void _CiItemRemove(int remove_type) //2011.01.20
        {
            string caption= "カタログ項目の削除";
            string msg    = "マークされた項目をカタログから削除してもよろしいですか？　";

            // The single-item path acts on the board's left selection, and the marked path on the
            // board's current mark plane.
            int    i      = CpBoard.SelectedLeftIndex;
            int    j      = CpBoard.MarkPlane;

            int    col_max_item= 0;

            // remove_orgfile and col_max_item act as 0/1 switches. The first adds deletion of the
            // original files; the second chooses between the selected item (0) and all marked
            // items (1).
            int    remove_orgfile= ((remove_type & REMOVE_ORIGINALFILE)== 0 ? 0 : 1);

            // REMOVE_LEFTSELITEM (the selected item) takes precedence over REMOVE_MARKEDITEM
            // (marked items) when both are set.
            if ((remove_type & REMOVE_LEFTSELITEM)!= 0)                //選択している項目を削除する
            {
                if (remove_orgfile!= 0){
                    msg = String.Format("項目 {0} とそのオリジナルファイル\r\n{1} を削除してもよろしいですか？　", m_cidata.Items[i].Title, m_cidata.Items[i].OriginalFilename);
                } else {
                    msg = String.Format("項目 {0} をカタログから削除してもよろしいですか？　", m_cidata.Items[i].Title);
                }
            }
            else if ((remove_type & REMOVE_MARKEDITEM)!= 0)           //マークされている項目を削除する
            {
                col_max_item= 1;
                if (remove_orgfile!= 0){
                    msg = "マークされた項目とそのオリジナルファイルを削除してもよろしいですか？　";
                }
            }

            // Nothing is removed unless the user answers Yes.
            DialogResult dr= MessageBox.Show(this, msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (dr != DialogResult.Yes)
                return;

            if (col_max_item == 0)
            {
                //1項目だけ削除
                if (remove_orgfile!= 0)
                {
                    //オリジナルファイルも削除する
                    if (m_cidata.RemoveOriginalFile(i)){
                        // The catalog entry is removed only after its original file was deleted;
                        // on failure the item stays and a warning names the file.
                        m_cidata.RemoveCiItem(i);
                    } else {
                        caption = "オリジナルファイルの削除";
                        msg = String.Format("オリジナルファイル　\r\n{0}　\r\nの削除に失敗しました。　", m_cidata.Items[i].OriginalFilename);
                        MessageBox.Show(this, msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                } else {
                    m_cidata.RemoveCiItem(i);
                }

            } else {
                //マークされている項目を削除

                if (remove_orgfile!= 0)
                {
                    //オリジナルファイルも全て削除する
                    List<ResultNotify> li= m_cidata.RemoveOriginalFileAtMarked(j);
                    // If deleting any marked original reports an error, no marked item is removed
                    // from the catalog and the errors are listed in FormNotify instead. Only a run
                    // with no errors removes the marked items.
                    if (li.Count == 0){
                        m_cidata.RemoveCiItemAtMarked(j);
                    } else {
                        FormNotify fr= new FormNotify();
                        fr.MarkButtonVisible= false;
                        fr.NotifyNote= "マーク項目のオリジナルファイル削除で以下のエラーが発生しました。";
                        fr.NotifyList= li;
                        fr.ShowDialog(this);
                        fr.Dispose();
                    }
                } else {
                    m_cidata.RemoveCiItemAtMarked(j);
                }
            }

            //2011.11.30 新規のカタログファイルならば更新しているフラグを戻しておく
            if (m_cidata.Items.Count == 0 && m_cmnfile== ""){
                m_cidata.Touched = false;
            }

            // The board is reloaded and the current page redrawn on every path after confirmation,
            // including the one where deleting an original file failed.
            CpBoard.UpdateCiData();
            CpBoard.ShowCurrentPage();        //2010.12.22
            _SetMenuButtonState();
        }

        //カタログ項目の編集
        private void _CiItemEdit(CiItem ci, int index)
        {
            // The edit dialog's result code chooses the action. 1 applies a new original file and
            // comment, 2 replaces the thumbnail with the clipboard image, 3 replaces it with an
            // image from _XchgSelect, and any other code opens the batch path-replacement dialog.
            FormDlg_Edit dlg= new FormDlg_Edit();
            dlg.CiType = ci.CiType;
            dlg.CiItemIndex = index;
            dlg.CiItemCount = m_cidata.Items.Count;
            dlg.OriginalFilename = ci.OriginalFilename;
            dlg.Comment = ci.Comment;
            if (dlg.ShowDialog(this) == DialogResult.Cancel)
            {
                dlg.Dispose();
                return;
            }
            // The results are copied out first because the dialog is disposed right after.
            int result = dlg.ResultCode;
            Bitmap bmp_result = dlg.ClipboardBitmap;
            string filename_result    = dlg.OriginalFilename;
            string comment_result     = dlg.Comment;
            dlg.Dispose();
            Application.DoEvents();

            switch (result)
            {
                case 1:         //オリジナルファイル参照でキャンセル以外で
                {
                    // The type and title are derived again from the new file name, so the title
                    // becomes the bare file name, e.g. a new original named photo.jpg in any
                    // folder gives the title photo.jpg.
                    ci.CiType           = CiData.IsCiType(filename_result);
                    ci.OriginalFilename = filename_result;
                    ci.Title            = Path.GetFileName(filename_result);
                    ci.Comment          = comment_result;
                    m_cidata.Touched    = true;
                    CpBoard.UpdateSelectedPanel();
                    break;
                }
                case 2:         //クリップボードの画像と差し替え
                {
                    // Without a clipboard bitmap nothing changes and the catalog is not marked as
                    // modified.
                    if (bmp_result != null)
                    {
                        ci.UpdateThumbnail(bmp_result);
                        m_cidata.Touched = true;
                        CpBoard.UpdateSelectedPanel();
                    }
                    break;
                }
                case 3:         //[Xchange選択]イメージと差し替える
                {
                    string fnm= _XchgSelect();
                    // An empty name from _XchgSelect ends the edit without any change.
                    if (fnm == "")   return;

                    int bpp;
                    Bitmap imgtmp = CiImaging.LoadImageFile(CiData.IsCiType(fnm), fnm, out bpp);
                    if (imgtmp != null)
                    {
                        ci.UpdateThumbnail(imgtmp);
                        // The loaded bitmap is disposed here once UpdateThumbnail has returned.
                        imgtmp.Dispose();
                        m_cidata.Touched = true;
                        CpBoard.UpdateSelectedPanel();
                    }
                    break;
                }
                default:        //オリジナルファイルの参照に関わる文字列置換え
                {
                    FormDlg_EditBatch dlg2= new FormDlg_EditBatch();
                    // The batch dialog starts with the edited item's folder and the range from
                    // this item to the last one; the user may change both.
                    dlg2.PathBefore = Path.GetDirectoryName(ci.OriginalFilename);
                    dlg2.IndexFrom = index;
                    dlg2.IndexTo = m_cidata.Items.Count-1;
                    if (dlg2.ShowDialog(this) == DialogResult.Cancel)
                    {
                        dlg2.Dispose();
                        return;
                    }
                    string before= dlg2.PathBefore;
                    string after = dlg2.PathAfter;
                    int i0= dlg2.IndexFrom;
                    int i1= dlg2.IndexTo;
                    dlg2.Dispose();
                    Application.DoEvents();

                    //条件に従って文字置換えを行う
                    int cnt= 0;
                    string ss;
                    // Each item in the inclusive range i0..i1 has every occurrence of before
                    // replaced with after, and only items whose path actually changes are counted.
                    // For example, before C:\Old and after D:\New turn C:\Old\a.jpg into
                    // D:\New\a.jpg and add 1.
                    for (int ii= i0; ii <= i1; ii++)
                    {
                        ss= m_cidata.Items[ii].OriginalFilename;
                        if (m_cidata.Items[ii].OriginalFilename != ss.Replace(before, after))
                        {
                            m_cidata.Items[ii].OriginalFilename = ss.Replace(before, after);
                            cnt++;
                        }
                    }

                    // The information beep and page redraw happen only when at least one path
                    // changed; otherwise the warning beep signals that nothing matched.
                    if (cnt > 0)          //1回以上置換え
                    {
                        CsWin32.CsBeep(MbSounds.MB_ICONINFORMATION);
                        m_cidata.Touched = true;
                        CpBoard.ShowCurrentPage();            //パネルを再更新する
                    } else {
                        CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
                    }

                    break;
                }
            }//end_switch
        }

        //オリジナルファイルの存在チェック
        private int _CiItemCheckOriginal()
        {
            // Over 1000 items are checked by backgroundWorker3 on an array copy of the item list,
            // and 1 is returned while that check is still running. Smaller catalogs are checked
            // here on the UI thread, and 0 is returned once done.
            if (m_cidata.Items.Count > 1000){
                m_formworker = new FormWorker();
                m_formworker.WorkID= WORKID_EXISTCHECK;          //2011.12.26
                m_formworker.Text= "オリジナルファイルの存在チェック処理中・・・";
                m_formworker.FixedText= "処理中ファイル:";
                m_formworker.BarStyle= ProgressBarStyle.Blocks;
                m_formworker.ResetProgressbar(0, m_cidata.Items.Count);
                //中断ボタンクリックのイベントを受信する 2011.12.29
                m_formworker.AbortButtonClick += new FormWorker.AbortButtonClickEventHandler(FormWorker_AbortButtonClick);
                m_formworker.Show(this);

                _StartBackgroundWorker3(m_cidata.Items.ToArray());
                return 1;

            } else {

                Cursor.Current = Cursors.WaitCursor;
                string msg= "オリジナルファイルが見つかりません.";    //2011.01.07
                // Each missing original adds a ResultNotify with the item's index and path to
                // m_list_notify; this method appends to the list and does not clear it.
                for (int c = 0; c < m_cidata.Items.Count; c++)
                {
                    CiItem ci= m_cidata.Items[c];
                    bool blnExist= File.Exists(ci.OriginalFilename);
                    if (!blnExist){
                        m_list_notify.Add(new ResultNotify(msg, c, ci.OriginalFilename));
                    }
                }
                Cursor.Current = Cursors.Arrow;
                return 0;               //中間画面は出さない
            }
        }

        //カタログ項目のサムネイル再作成
        private void _CiItemRebuildThumb()
        {
            // Only image items are rebuilt. None gives a warning beep, exactly one is reloaded
            // here at once, and two or more go to backgroundWorker2 behind a block progress form.
            CiItem[] citmp= m_cidata.GetImageItems();
            if (citmp.Length== 0){
                CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
                return;
            }
            if (citmp.Length== 1){

                // A failed reload beeps and leaves the page as it is.
                if (!_CiItemReloadThumb(citmp[0])){
                    CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
                    return;
                }

                CpBoard.ShowCurrentPage();            //SelectedPanelの更新では不完全

            } else {
                m_formworker= new FormWorker();
                m_formworker.WorkID= WORKID_REBUILDTHUMB;           //2011.12.26
                m_formworker.Text= "サムネイル画像の再生成処理中・・・";
                m_formworker.FixedText= "処理中ファイル:";
                m_formworker.BarStyle= ProgressBarStyle.Blocks;
                m_formworker.ResetProgressbar(0, citmp.Length);
                //中断ボタンクリックのイベントを受信する 2011.12.29
                m_formworker.AbortButtonClick += new FormWorker.AbortButtonClickEventHandler(FormWorker_AbortButtonClick);
                m_formworker.Show(this);

                _StartBackgroundWorker2(citmp);       //2011.05.18
            }
        }

        //カタログ項目のサムネイルをオリジナルファイルから作り直す
        private bool _CiItemReloadThumb(CiItem ci)
        {
            int    bpp;
            // Reloads the original file with its stored type, records its width, height and bit
            // depth, and builds a new thumbnail. false means LoadImageFile returned null and the
            // item is left unchanged.
            Bitmap imgtmp = CiImaging.LoadImageFile(ci.CiType, ci.OriginalFilename, out bpp);
            if (imgtmp== null){
                return false;
            }

            //サムネイル画像を更新する
            ci.OriginalWidth= (short)imgtmp.Width;
            ci.OriginalHeight= (short)imgtmp.Height;
            ci.OriginalBpp= (short)bpp; 
            ci.UpdateThumbnail(imgtmp);
            // The full-size bitmap is disposed once the thumbnail has been updated from it, and
            // Touched marks the catalog as modified.
            imgtmp.Dispose();
            m_cidata.Touched = true;
            return true;
        }

        //再生対象の項目を画像・音楽・映像に振り分ける
        private int _CiItemPlayLineup(out CiItem[] playlist_img, out CiItem[] playlist_aud, out CiItem[] playlist_vid)
        {
            List<string>  ciordone    = new List<string>();     //処理済みのカタログ名
            List<CiItem>  citmp_img   = new List<CiItem>();
            List<CiItem>  citmp_aud   = new List<CiItem>();
            List<CiItem>  citmp_vid   = new List<CiItem>();

            // Play items come from the board's selection range and current mark plane. With none,
            // all three lists are returned empty and the result is 0.
            List<CiItem>  citmp       = m_cidata.GetPlayItems(CpBoard.SelectedLeftIndex, CpBoard.SelectedRightIndex, CpBoard.MarkPlane);
            if (citmp.Count== 0){
                playlist_img = citmp_img.ToArray();
                playlist_aud = citmp_aud.ToArray();
                playlist_vid = citmp_vid.ToArray();
                return 0;
            }

            Cursor.Current= Cursors.WaitCursor;

            // Starting the list of expanded catalogs with the current catalog file keeps it from
            // being expanded inside itself. A catalog referenced twice or in a loop is expanded
            // only once.
            ciordone.Add(m_cmnfile);            //自分自身は処理済みであることを記録

            //カタログの展開
            int l= citmp.Count;
            // Nested catalog entries (FF_CAT) are replaced in place by their own play items,
            // loaded with LoadCMNLight and taken from range 0 to -1 on mark plane 0. Because l and
            // c are adjusted, the inserted items are tested too, so catalogs inside them are
            // expanded as well. Example: [A, K, B] where K holds [X, Y] becomes [A, X, Y, B]; c
            // steps back to 0 and the next pass tests X.
            for (int c= 0; c < l; c++)
            {
                CiItem lowci= citmp[c];
                string lowfilename= lowci.OriginalFilename;
                if (lowci.CiType == CiTypes.FF_CAT)
                {
                    citmp.RemoveAt(c);
                    l--;

                    // An already expanded catalog is only removed, and c still steps back so the
                    // item that moved into its slot is tested.
                    if (!ciordone.Contains(lowfilename))      //処理済みならカタログの埋込みを行わない
                    {
                        ciordone.Add(lowfilename);

                        CiData lowmedia= new CiData();             //入れ子カタログの内容を読み込み
                        lowmedia.LoadCMNLight(lowfilename);
                        List<CiItem> citmp2= lowmedia.GetPlayItems(0, -1, 0);      //最下位階層では選択・マーキングを参照しない
                        if (citmp2.Count > 0)           //掘り下げ先が0件ならアイテムの追加を行わない
                        {
                            citmp.InsertRange(c, citmp2);
                            l += citmp2.Count;
                        }
                    }
                    c--;            //c-1の位置に掘り下げ先の先頭が代入されているので、掘り下げ先内の要素をテスト
                }
            }

            //作成した配列を画像群・音楽群・映像群に振り分ける
            foreach(CiItem ci in citmp)
            {
                // Each item goes to the first matching group, image, audio or video; items of none
                // of these types appear in no list.
                if (CiData.IsImageCiType(ci.CiType)){
                    citmp_img.Add(ci);
                } else if (CiData.IsAudioCiType(ci.CiType)){
                    citmp_aud.Add(ci);
                } else if (CiData.IsVideoCiType(ci.CiType)){
                    citmp_vid.Add(ci);
                }
            }

            playlist_img = citmp_img.ToArray();
            playlist_aud = citmp_aud.ToArray();
            playlist_vid = citmp_vid.ToArray();

            Cursor.Current= Cursors.Arrow;
            // The count returned is that of the expanded list, so it includes any items that fit
            // none of the three groups.
            return citmp.Count;
        }

        /// <summary>
        /// Writes one original file path per line in code page 932 (Shift_JIS), leaving out FF_RAM
        /// items and overwriting any existing file; returns false when any step throws.
        /// </summary>
        private bool _GenerateAudioPlayList(string fnm, CiItem[] cis)
        {
            try {
                using StreamWriter sw= new StreamWriter(fnm, false, Encoding.GetEncoding(932));
                foreach(CiItem ci in cis){
                    if(ci.CiType != CiTypes.FF_RAM)      //2011.01.11
                        sw.WriteLine(ci.OriginalFilename);
                }
                sw.Flush();
                sw.Close();
                return true;
            } catch {
                return false;
            }
        }
        /// <summary>
        /// Writes a WPL playlist, a SMIL-style XML document, in UTF-8 with one media element per
        /// item, overwriting any file at fnm; returns false if writing throws.
        /// </summary>
        private bool _GenerateVideoPlayList(string fnm, CiItem[] cis)
        {
            try {
                using StreamWriter sw = new StreamWriter(fnm, false, Encoding.UTF8);
                sw.WriteLine("<?wpl version=\"1.0\"?>");
                sw.WriteLine("<smil>");
                sw.WriteLine(" <head>");
                sw.WriteLine("  <title>Priverix-VideoPlayList</title>");
                sw.WriteLine(" </head>");
                sw.WriteLine(" <body>");
                sw.WriteLine("  <seq>");
                foreach (CiItem ci in cis)
                {
                    // FF_MOV, FF_RM and FF_WPL items are left out of the playlist.
                    if(ci.CiType!=CiTypes.FF_MOV && 
                        ci.CiType != CiTypes.FF_RM && 
                        ci.CiType != CiTypes.FF_WPL)      //2011.01.11
                    {
                        // SecurityElement.Escape turns XML special characters in the path into
                        // entities so the attribute stays well formed, e.g. a&b.mp4 is written as
                        // a&amp;b.mp4.
                        string ss = String.Format("  <media src=\"{0}\"/>", System.Security.SecurityElement.Escape(ci.OriginalFilename));
                        sw.WriteLine(ss);
                    }
                }
                sw.WriteLine("  </seq>");
                sw.WriteLine(" </body>");
                sw.WriteLine("</smil>");
                sw.Flush();
                sw.Close();
                return true;
            } catch {
                return false;
            }
        }

        //ファイルパス-D&Dで起動-カタログマネージャ5を開くの関連付けを行う
        private void _RegistShellOpen()
        {
            // Registers the F7CMN5_file program ID under HKEY_CLASSES_ROOT with an open command
            // that runs this executable on the file. It also points DefaultIcon at icon 0 of
            // F7caticons.dll beside the executable, and maps the .cmn extension to the program ID.
            const string FILECLASS_DESCR = "カタログマネージャ5 ファイル";    //2012.01.19

            string Progid      = "F7CMN5_file";
            // The program's path and %1 are both quoted, so either may contain spaces.
            string cmd         = String.Format("\"{0}\" \"%1\"", Application.ExecutablePath);
            string DefIcon     = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "F7caticons.dll");
                     
            bool blnAdminCheck = false;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT){
                // Major*100+minor turns the Windows NT version into one number, e.g. 6.1 gives
                // 601. 600 and above (Windows Vista and later) get the Run-as-administrator hint;
                // older systems get the administrator-account hint.
                int ii= Environment.OSVersion.Version.Major*100 + Environment.OSVersion.Version.Minor;
                if (ii >= 600)  blnAdminCheck= true;
            }

            //クラス登録
            try{
                // Each parent key is closed once its child has been created from it, walking down
                // to shell\open\command, whose default value holds the quoted command line.
                RegistryKey rkey= Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(Progid);
                rkey.SetValue("", FILECLASS_DESCR);
                RegistryKey rkey_parent = rkey;
                rkey = rkey.CreateSubKey("shell\\open");
                rkey_parent.Close();
                rkey_parent = rkey;
                rkey = rkey.CreateSubKey("command");
                rkey_parent.Close();
                rkey.SetValue("", cmd);
                rkey.Close();
            } catch { 
                // Failing to write the class key is reported and ends the method, so neither the
                // icon nor the extension is registered.
                string msg2;
                if (blnAdminCheck){
                    msg2 = "レジストリHKEY_CLASSES_ROOTへの書き込み権限がありません。　\r\n起動時に「管理者として実行」を指定してください。　";
                } else {
                    msg2 = "レジストリHKEY_CLASSES_ROOTへの書き込み権限がありません。　\r\nAdministrator権限のあるユーザーで実行してください。　";
                }
                MessageBox.Show(this, msg2,  Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //既定のアイコン
            try{
                // The icon and extension keys are written only after the class key succeeded, and
                // the success beep sounds only if neither of them throws.
                RegistryKey rkey2= Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(Progid + @"\DefaultIcon");
                if (rkey2 != null)             
                {
                    // The ,0 suffix selects the first icon resource in the DLL.
                    rkey2.SetValue("", DefIcon + ",0");
                    rkey2.Close();
                }

                //拡張子.cmn
                RegistryKey rkey3= Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(".cmn");
                if (rkey3 != null)
                {
                    rkey3.SetValue("", Progid);
                    rkey3.Close();
                }

                CsWin32.CsBeep(MbSounds.MB_ICONINFORMATION);

            } catch {
                string msg2= 
                    "レジストリHKEY_CLASSES_ROOTへの書き込みに失敗しました。　";

                MessageBox.Show(this, msg2,  Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        //=============================
        //background process no.1-追加
        //-----------------------------
        private void _StartBackgroundWorker1()
        {
            // The strips stay disabled until backgroundWorker1_RunWorkerCompleted re-enables them.
            // The list object itself is passed as the argument, so the worker reads the same
            // m_list_addspec that the completion handler clears.
            menuStrip1.Enabled = false;     //不慮の操作防止
            toolStrip1.Enabled = false;
            this.backgroundWorker1.WorkerReportsProgress= true;
            this.backgroundWorker1.WorkerSupportsCancellation= true;
            this.backgroundWorker1.RunWorkerAsync(m_list_addspec);
        }

        //DoWorkイベントハンドラ
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker bgw = (BackgroundWorker)sender;
            // Runs on a worker thread. For each spec it reports the index and file name, builds
            // the CiItem there, and adds it to m_cidata through Invoke, which waits until the UI
            // thread has done so. Cancellation is checked before each file, so items added before
            // an abort stay in the catalog.
            List<AddSpec>    args= (List<AddSpec>)e.Argument;

            //重い処理を行う
            //中断の必要があるかどうか調べる
            for (int i= 0; i < args.Count; i++){
                if (bgw.CancellationPending){
                    e.Cancel= true;
                    return;
                }
                //中間項目とリザルトを設定する
                bgw.ReportProgress(i, args[i].Filename);
                CiItem citmp = new CiItem(args[i].Filename);
                // The list is added to on the UI thread, which reads it for the progress and the board.
                this.Invoke(new MethodInvoker(delegate { m_cidata.AddCiItem(citmp); }));
            }

        }

        //ProgressChangedイベントハンドラ
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            //ProgressBarとラベルを変更する
            int index= e.ProgressPercentage;
            // ProgressPercentage carries the item index rather than a percentage, so the bar is
            // set to index+1; the first file shows 1 of the total set by ResetProgressbar.
            string fnm= (string)e.UserState;
            m_formworker.SetProgressbarValue(index+1);   //2011.12.25
            m_formworker.VariableText= fnm;

            //カタログ項目数がCpBoard.PanelCount倍ごとに再描画する
            if (m_cidata.Items.Count % CpBoard.PanelCount == 1){
                // The board reloads its data only when the item count leaves remainder 1 by
                // PanelCount, e.g. with 12 panels at 1, 13 and 25 items.
                CpBoard.UpdateCiData();
            }
        }

        //RunWprkerCompletedイベントハンドラ
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            //中間ダイアログを閉じる
            m_formworker.Close();
            // Runs after success, cancellation or an exception in DoWork. It closes the progress
            // form, picks the beep by whether e.Error is set, and empties m_list_addspec.
            m_formworker= null;

            //完了音
            CsWin32.CsBeep(e.Error != null ? MbSounds.MB_ICONEXCLAMATION : MbSounds.MB_ICONINFORMATION);

            //List<AddSpec> m_list_addspecは増殖防止としてClearする必要あり 2011.01.11
            m_list_addspec.Clear();

            menuStrip1.Enabled = true;
            toolStrip1.Enabled = true;

            //最終ページへ移動する
            Application.DoEvents();
            // The board is reloaded and moved to its last page, where the new items were appended,
            // before the menu state is refreshed.
            CpBoard.UpdateCiData();
            CpBoard.ShowLastPage();
            _SetMenuButtonState();
            // Only an exception in DoWork sets the crimson failure text; a cancel is handled like
            // success here.
            if (e.Error != null){
                this.toolStripStatusLabel_State.ForeColor = Color.Crimson;
                this.toolStripStatusLabel_State.Text = "カタログ項目の追加に失敗しました。";
            }
        }

        //=============================
        //background process no.1-終り
        //=============================


        //=============================
        //background process no.2-サムネイル生成
        //-----------------------------
        private void _StartBackgroundWorker2(CiItem[] cis)
        {
            menuStrip1.Enabled = false;     //不慮の操作防止
            toolStrip1.Enabled = false;
            this.backgroundWorker2.WorkerReportsProgress= true;
            this.backgroundWorker2.WorkerSupportsCancellation= true;
            this.backgroundWorker2.RunWorkerAsync(cis);
        }

        //DoWorkイベントハンドラ
        private void backgroundWorker2_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker bgw = (BackgroundWorker)sender;
            // Thumbnails are rebuilt directly on the array's CiItem objects on the worker thread,
            // in the same way as _CiItemReloadThumb. A file that cannot be loaded is skipped and
            // its item keeps its old thumbnail.
            CiItem[]    args= (CiItem[])e.Argument;

            //重い処理を行う
            //中断の必要があるかどうか調べる
            for (int i= 0; i < args.Length; i++){
                if (bgw.CancellationPending){
                    e.Cancel= true;
                    return;
                }
                //中間項目の設定
                int    bpp;
                // The file name is reported before loading, so the progress form shows the file
                // now being processed.
                bgw.ReportProgress(i, args[i].OriginalFilename);

                Bitmap imgtmp =
                    CiImaging.LoadImageFile(args[i].CiType, args[i].OriginalFilename, out bpp);
                if (imgtmp != null)
                {
                    args[i].OriginalWidth = (short)imgtmp.Width;
                    args[i].OriginalHeight= (short)imgtmp.Height;
                    args[i].OriginalBpp   = (short)bpp; 
                    args[i].UpdateThumbnail(imgtmp);
                    imgtmp.Dispose();
                    m_cidata.Touched = true;
                }
            }
        }

        //ProgressChangedイベントハンドラ
        private void backgroundWorker2_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            //ProgressBarとラベルを変更する
            int index= e.ProgressPercentage;
            // Same mapping as worker 1: index plus one is the number of files started so far.
            string fnm= (string)e.UserState;
            m_formworker.SetProgressbarValue(index+1);   //2011.12.25
            m_formworker.VariableText= fnm;
        }

        //RunWprkerCompletedイベントハンドラ
        private void backgroundWorker2_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            //中間ダイアログを閉じる
            m_formworker.Close();
            // The information beep sounds whether the run finished, was cancelled or failed, and
            // ShowCurrentPage redraws the page with the new thumbnails.
            m_formworker= null;

            //完了音
            CsWin32.CsBeep(MbSounds.MB_ICONINFORMATION);

            menuStrip1.Enabled = true;
            toolStrip1.Enabled = true;

            //現在のページを再表示する
            Application.DoEvents();
            CpBoard.ShowCurrentPage();
        }

        //=============================
        //background process no.2-終り
        //=============================


        //=========================================
        //background process no.3-オリジナルチェック
        //-----------------------------------------
        private void _StartBackgroundWorker3(CiItem[] cis)
        {
            // Runs the original-file check on backgroundWorker3 with the same strip locking,
            // progress reporting and cancel support as the other two workers.
            menuStrip1.Enabled = false;     //不慮の操作防止
            toolStrip1.Enabled = false;
            this.backgroundWorker3.WorkerReportsProgress= true;
            this.backgroundWorker3.WorkerSupportsCancellation= true;
            this.backgroundWorker3.RunWorkerAsync(cis);
        }
    }
}
