/*
 * Checks that items' original files exist and copies or moves the marked ones, each job on a
 * BackgroundWorker. The DoWork handlers run off the UI thread and add failures to the shared
 * m_list_notify. The ProgressChanged handlers drive the m_formworker progress form. The
 * RunWorkerCompleted handlers close that form, re-enable the menu and tool bars, and report the
 * list with a FormNotify dialog. The progress and completion handlers use m_formworker without a
 * null check, so it must be created before either worker starts.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using Factory7;
using Factory7.Win32;


namespace Priverix
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Disposes the components container only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            string str_notify = "オリジナルファイルが見つかりません.";

            BackgroundWorker worker = sender as BackgroundWorker;
            // The index stored in each ResultNotify is a position in this array, and
            // _NotifyMissingOriginals uses it to index m_cidata.Items, so the array must be in the
            // same order as Items.
            CiItem[] cai = (CiItem[])e.Argument;
            for (int i = 0; i < cai.Length; i++)
            {
                // Cancellation is checked once per item, so a file check already under way
                // finishes before the loop stops.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                worker.ReportProgress(i, cai[i].OriginalFilename);

                if (!File.Exists(cai[i].OriginalFilename))
                {
                    m_list_notify.Add(new ResultNotify(str_notify, i, cai[i].OriginalFilename));
                }
            }
        }

        private void backgroundWorker3_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int pos = e.ProgressPercentage;
            string name = (string)e.UserState;
            // The worker reports a zero-based index, so the bar is set one ahead: item 0 shows as
            // 1, item 4 as 5.
            m_formworker.SetProgressbarValue(pos + 1);
            m_formworker.VariableText = name;
        }

        private void backgroundWorker3_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Nulling the reference after closing lets a later run create a fresh progress form.
            m_formworker.Close();
            m_formworker = null;

            menuStrip1.Enabled = true;
            toolStrip1.Enabled = true;

            // Runs even when the worker was cancelled, reporting whatever was collected before the
            // stop.
            _NotifyMissingOriginals();
        }

        // 見つからないオリジナルファイルを一覧し、マークボタンでマークする
        private void _NotifyMissingOriginals()
        {
            // An empty list gives only the asterisk beep in the else branch below.
            if (m_list_notify.Count != 0)
            {
                // Lets pending UI messages, such as the re-enabled bars and the closed progress
                // form, be handled before the modal dialog opens.
                Application.DoEvents();

                // 状態チェックで不具合が見つかっているだけですが，音にして伝えるありません．
                CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);

                // エラー表示
                FormNotify frm_notify = new FormNotify();

                frm_notify.NotifyNote = "オリジナルファイルの存在確認で以下のエラーが発生しました。";
                frm_notify.NotifyList = m_list_notify;

                // Any result other than OK leaves the items unmarked and the list uncleared.
                if (frm_notify.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                {
                    frm_notify.Dispose();
                    return;
                }
                frm_notify.Dispose();

                int idx_pln = CpBoard.MarkPlane;
                for (int i = 0; i < m_list_notify.Count; i++)
                {
                    int idx = m_list_notify[i].Index;
                    // Sets mark value 1 on the current mark plane for each missing file's item, so
                    // the same plane later selects them for copy or move.
                    m_cidata.Items[idx].SlideMark[idx_pln] = 1;
                }
                m_list_notify.Clear();

                Application.DoEvents();

                // Redraws the page so the new marks are shown.
                CpBoard.ShowCurrentPage();
            }
            else
            {
                CsWin32.CsBeep(MbSounds.MB_ICONASTERISK);
            }
        }
        
        /// <summary>
        /// Disables the menus so no second job can start while this one runs; 0 asks for a copy,
        /// any other value for a move.
        /// </summary>
        private void _StartBackgroundWorker4(int action_mode)
        {
            menuStrip1.Enabled = false;
            toolStrip1.Enabled = false;

            backgroundWorker4.WorkerReportsProgress = true;
            backgroundWorker4.WorkerSupportsCancellation = true;
            backgroundWorker4.RunWorkerAsync(action_mode);
        }
        
        // CPM Cp/Mv
        private void backgroundWorker4_DoWork(object sender, DoWorkEventArgs e)
        {
            string str_orgnone = "オリジナルファイルが見つかりません.";
            string str_errcopy = "ファイルのコピーに失敗しました.";
            string str_errmove = "ファイルの移動に失敗しました.";

            BackgroundWorker worker = sender as BackgroundWorker;
            int action_mode = (int)e.Argument;
            int cnt = 0;
            int idx_pln = CpBoard.MarkPlane;
            // Walks every item but acts only on those marked on the current plane.
            for (int i = 0; i < m_cidata.Items.Count; i++)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                CiItem ci = m_cidata.Items[i];
                if (ci.SlideMark[idx_pln] == 1)
                {
                    // cnt counts only marked items, so the third marked item reports 2 and the bar
                    // shows 3, whatever its position in Items.
                    worker.ReportProgress(cnt++, ci.OriginalFilename);

                    if (!File.Exists(ci.OriginalFilename))
                    {
                        m_list_notify.Add(new ResultNotify(str_orgnone, i, ci.OriginalFilename));
                    }
                    else
                    {
                        string fname = Path.GetFileName(ci.OriginalFilename);
                        // Keeps only the file name under m_path_orgcpmv, so sub\pic.jpg goes to
                        // m_path_orgcpmv\pic.jpg; two marked items with the same name land on the
                        // same target.
                        string dname = Path.Combine(m_path_orgcpmv, fname);

                        if (action_mode == 0)
                        {
                            // Copy overwrites an existing target; any exception is recorded as a
                            // copy failure for that item.
                            try
                            {
                                // ファイルのコピー
                                File.Copy(ci.OriginalFilename, dname, true);
                            }
                            catch
                            {
                                m_list_notify.Add(new ResultNotify(str_errcopy, i, ci.OriginalFilename));
                            }
                        }
                        else
                        {
                            // Move throws if the target already exists, and that case is recorded
                            // as a move failure with the path left unchanged.
                            try
                            {
                                // ファイルの移動
                                File.Move(ci.OriginalFilename, dname);

                                // ※ ファイルの移動を行うと，オリジナルファイルの存在チェックで
                                //      引っ掛かるため，移動していた場合はそのオリジナルパスを
                                //      書き換えるようにしています．

                                // 移動していた場合は移動先のオリジナルパスを書き込みます
                                m_cidata.Items[i].OriginalFilename = dname;
                                // Flags the item data as changed, since an original path was
                                // rewritten.
                                m_cidata.Touched = true;
                            }
                            catch
                            {
                                m_list_notify.Add(new ResultNotify(str_errmove, i, ci.OriginalFilename));
                            }
                        }
                    }
                }
            }
        }

        private void backgroundWorker4_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int pos = e.ProgressPercentage;
            string name = (string)e.UserState;
            m_formworker.SetProgressbarValue(pos + 1);
            m_formworker.VariableText = name;
        }

        private void backgroundWorker4_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_formworker.Close();
            m_formworker = null;

            menuStrip1.Enabled = true;
            toolStrip1.Enabled = true;

            if (m_list_notify.Count != 0)
            {
                Application.DoEvents();

                // 状態チェックで不具合が見つかっているだけですが，音にして伝えるありません．
                CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);

                // エラー表示
                FormNotify frm_notify = new FormNotify();

                frm_notify.NotifyNote = "オリジナルファイルのコピー・移動で以下のエラーが発生しました。";
                frm_notify.NotifyList = m_list_notify;
                // Hides the mark button, so this dialog only lists copy and move failures.
                frm_notify.MarkButtonVisible = false;

                frm_notify.ShowDialog(this);
                frm_notify.Dispose();
            }
            else
            {
                CsWin32.CsBeep(MbSounds.MB_ICONASTERISK);
            }
        }
    }
}
