/*
 * Plays a list of items' files one after another in a panel, using the Managed DirectX
 * AudioVideoPlayback Video class. The properties are set before the form is shown; Load sizes the
 * window and starts a 100 ms timer, and Shown starts the first item. Each timer tick updates the
 * progress bar and the remaining-time label, and at the end of a file it moves to the next item or
 * closes the form. m_current_index is the selected item and m_playing_index is the one loaded in
 * m_video; _PlayStart compares the two to decide whether to resume or reopen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priverix
{
    public partial class FormPlayVideo : Form
    {
        /// <summary>
        /// Null whenever no file is open; every path that drops it calls Stop and Dispose first.
        /// </summary>
        private Microsoft.DirectX.AudioVideoPlayback.Video m_video;
        private CiItem[] m_cis;
        /// <summary>
        /// m_volume stays within the track bar's 30..100 range. m_play_loop equal to 0 makes the
        /// index helpers refuse to wrap past either end; any other value lets them wrap.
        /// </summary>
        private int m_volume, m_play_loop;
        /// <summary>
        /// m_playing_index is -1 when nothing is loaded, so it differs from any valid
        /// m_current_index and forces _PlayStart to open a fresh Video.
        /// </summary>
        private int m_current_index, m_playing_index;
        /// <summary>
        /// Duration of the loaded file in seconds. It is the divisor for both the progress bar
        /// position and the seek position.
        /// </summary>
        private double m_playing_totalsec;
        /// <summary>
        /// Index 0..4 into the five cmb_viewtype entries, and the mode chosen by the switch in
        /// _AdjustViewsize.
        /// </summary>
        private int m_view_type;
        /// <summary>
        /// Requested size for pnl_vdobase. Load applies it by growing or shrinking the whole form.
        /// </summary>
        private Size m_videopanel_size;
        private bool m_inhibit_ss;
        /// <summary>
        /// Value returned when execution-state inhibition was requested in Shown; FormClosed passes
        /// it back only if it is nonzero.
        /// </summary>
        private Factory7.ExecutionState m_prev_exstate;
        //
        private bool m_fullscreen;
        /// <summary>
        /// Layout saved when F11 enters full screen, and restored on the second F11 press or on
        /// close.
        /// </summary>
        private int m_fsback_view_type;
        private Point m_fsback_location;
        private Size m_fsback_thissize, m_fsback_vdobasesize;

        #region Constructor
        //=======================================================================
        // コンストラクタ
        //=======================================================================
        public FormPlayVideo()
        {
            InitializeComponent();
            m_video = null;
            m_cis = null;
            // Matches the designer's trackBar1.Value of 100, which is the loudest setting.
            m_volume = 100;
            m_play_loop = 0; //デフォルトはLoopしない
            m_current_index = 0;
            m_playing_index = -1;
            m_playing_totalsec = 0;
            // The designer preview shows 50 and "99:99:99"; both are cleared until a file is
            // loaded.
            progressBar1.Value = 0;
            lbl_remaintime.Text = "";
            m_inhibit_ss = false;
            m_fullscreen = false;
            m_view_type = 0; // default
            // Defaults to the designer size, so Load resizes nothing unless VideoPanelSize was set
            // to something else.
            m_videopanel_size = pnl_vdobase.Size; // default
            // The five entries are added in the order of the view-type numbers that
            // _AdjustViewsize switches on.
            cmb_viewtype.Items.Add("元の解像度とアスペクト比で表示");
            cmb_viewtype.Items.Add("アスペクト比を  4:3 で表示");
            cmb_viewtype.Items.Add("アスペクト比を 16:9 で表示");
            cmb_viewtype.Items.Add("ウィンドウに合わせて自動調整");
            cmb_viewtype.Items.Add("ウィンドウと同じサイズで表示");
        }
        #endregion

        #region プロパティ
        //=======================================================================
        // 再生対象列の設定
        //=======================================================================
        public CiItem[] PlayItems
        {
            // Must be set before the form loads; Load closes the form when this is null.
            set { m_cis = value; }
        }

        //=======================================================================
        // 音量の取得および設定
        //=======================================================================
        public int Volume
        {
            get { return m_volume; }
            set
            {
                // Values outside the track bar range are ignored and the previous volume is kept.
                // For example, 20 leaves m_volume unchanged.
                if (value >= trackBar1.Minimum && value <= trackBar1.Maximum)
                    m_volume = value;
            }
        }

        //=======================================================================
        // 再生ループ回数の指定
        //=======================================================================
        public int PlayLoop
        {
            set { m_play_loop = value; }
        }

        //=======================================================================
        // 再生画面のサイズ
        //=======================================================================
        public Size VideoPanelSize
        {
            // The getter reports the live panel size, while the setter only records a request that
            // Load applies later.
            get { return pnl_vdobase.Size; }
            set { m_videopanel_size = value; }
        }

        //=======================================================================
        // 映像の出力サイズ
        //=======================================================================
        public int VideoViewType
        {
            get { return m_view_type; }
            set {
                // Any value outside 0..4 falls back to 0 rather than being rejected.
                if (value >= 0 && value <= 4)
                    m_view_type = value;
                else
                    m_view_type = 0;
            }
        }

        //=======================================================================
        // 再生中のスクリーンセーバー抑止
        //=======================================================================
        public bool InhibitScreenSaver
        {
            get { return m_inhibit_ss; }
            set { m_inhibit_ss = value; }
        }
        #endregion

        #region フォームのイベント
        //=======================================================================
        // このフォームがロードされた時の処理
        //=======================================================================
        private void FormPlayVideo_Load(object sender, EventArgs e)
        {
            if (m_cis == null) { Close(); }
            // dx and dy are the form's overhead around the video panel. For example, a 640x481
            // form around a 624x397 panel gives 16 and 84, so a requested 800x600 panel makes the
            // form 816x684.
            if (m_videopanel_size != pnl_vdobase.Size)
            {
                int dx = this.Width - pnl_vdobase.Width, dy = this.Height - pnl_vdobase.Height;
                this.Size = new Size(m_videopanel_size.Width + dx, m_videopanel_size.Height + dy);
            }
            // This raises SelectedIndexChanged, but _AdjustViewsize returns early because no video
            // is open yet.
            cmb_viewtype.SelectedIndex = m_view_type;
            lbl_viewsize.Text = "";
            // Assigning a different value raises ValueChanged, which also refreshes the tooltip.
            // The next line covers the case where the value is unchanged.
            trackBar1.Value = m_volume;
            toolTip1.SetToolTip(trackBar1, String.Format("音量 ({0})", m_volume));
            timer_duration.Interval = 100; // 100ms
            timer_duration.Start();
        }

        //=======================================================================
        // このフォームが可視になった時の処理
        //=======================================================================
        private void FormPlayVideo_Shown(object sender, EventArgs e)
        {
            // The request asks Windows to keep the display on while the form is open.
            if (m_inhibit_ss)
                m_prev_exstate = Factory7.Win32.CsWin32.CsSetThreadExecutionState(
                                    Factory7.ExecutionState.kContinuous |
                                    Factory7.ExecutionState.kDisplayRequired);
            progressBar1.Minimum = 0;
            // One progress unit per pixel, so the mouse X in progressBar1_MouseDown maps straight
            // onto the bar's scale.
            progressBar1.Maximum = progressBar1.Width; // 明示的に設定しておく
            lbl_remaintime.Text = "";
            m_current_index = 0; // 設定された最初から再生する
            _PlayStart();
        }

        //=======================================================================
        // このフォームがクローズされた時の処理
        //=======================================================================
        private void FormPlayVideo_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The timer is stopped first so a tick cannot touch m_video while it is being
            // disposed.
            timer_duration.Stop();
            if (m_video != null)
            {
                m_video.Stop();
                m_video.Dispose();
                m_video = null;
            }
            // フルスクリーン表示なら元に戻す
            if (m_fullscreen)
            {
                m_view_type = m_fsback_view_type;
                pnl_vdobase.Dock = DockStyle.None;
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.Location = m_fsback_location;
                this.Size = m_fsback_thissize;
                pnl_vdobase.Location = new Point(0, 45);
                pnl_vdobase.Size = m_fsback_vdobasesize;
                pnl_vdobase.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            }
            // スクリーンセーバー抑止を解除する
            if (m_inhibit_ss && m_prev_exstate != 0)
            {
                Factory7.Win32.CsWin32.CsSetThreadExecutionState(m_prev_exstate);
            }
        }
        #endregion

        #region タイマーとトラックバー
        //=======================================================================
        // タイマーコントロールのTickイベント発生時の処理
        //=======================================================================
        private void timer_duration_Tick(object sender, EventArgs e)
        {
            if (m_video != null)
            {
                // End of file is detected by polling the position against the duration, not by an
                // event.
                if (m_video.CurrentPosition >= m_playing_totalsec)
                {
                    progressBar1.Value = progressBar1.Maximum;
                    lbl_remaintime.Text = "00:00:00";
                    m_video.Stop();
                    m_video.Dispose();
                    m_video = null;
                    // Clearing m_playing_index makes the following _PlayStart open the next file
                    // instead of trying to resume.
                    m_playing_index = -1;
                    // At the last item with PlayLoop 0, the index has already wrapped to 0 but the
                    // form closes instead of playing.
                    if (!_CalcIndexNext()) // 成功すると次を決定する
                    {
                        Close(); // もしそれが不可なら画面終了
                    }
                    else
                    {
                        _PlayStart(); // あれば次を再生する
                    }
                }
                else
                {
                    // 経過表示を更新する
                    double dblcurrent = m_video.CurrentPosition;
                    double dblremain = m_playing_totalsec - dblcurrent;
                    // For example, 30 s into a 120 s file with Maximum 140 gives 30 / 120 * 140 =
                    // 35.
                    int pos = (int)(dblcurrent / m_playing_totalsec * progressBar1.Maximum);
                    if (progressBar1.Value != pos)
                        progressBar1.Value = pos;
                    // The cast applies to dblremain before the multiplication, so the time is
                    // truncated to whole seconds before it becomes ticks. For example, 125.7 s
                    // becomes 125 s and shows "00:02:05".
                    System.TimeSpan ts = new System.TimeSpan((long)dblremain * 10000000);
                    lbl_remaintime.Text = String.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
                }
            }
        }

        //=======================================================================
        // トラックバーのValueChangedイベント発生時の処理
        //=======================================================================
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            m_volume = trackBar1.Value;
            toolTip1.SetToolTip(trackBar1, String.Format("音量 ({0})", m_volume));
            if (m_video != null)
            {
                try
                {
                    // Audio.Volume takes attenuation in hundredths of a decibel, with 0 as full
                    // volume. The range 30..100 maps to -3500..0; for example, 60 gives -2000.
                    // Files without an audio track throw, so the exception is swallowed.
                    m_video.Audio.Volume = (m_volume - 100) * 50;
                }
                catch
                {
                }
            }
        }
        #endregion

        #region プログレスバー
        //=======================================================================
        // プログレスバー上のマウスが押下げられた時の処理
        //=======================================================================
        private void progressBar1_MouseDown(object sender, MouseEventArgs e)
        {
            // 左ボタン押下時のみ
            if (e.Button == MouseButtons.Left && m_video != null)
            {
                // 押下げ位置 e.X で実行位置を変更する
                double pos = (double)e.X * m_playing_totalsec / progressBar1.Maximum;
                // For example, a click at X = 70 with Maximum 140 on a 120 s file seeks to 60 s.
                m_video.CurrentPosition = pos; //再生位置を変更。
            }
        }
        #endregion

        #region ボタン
        //=======================================================================
        // 前へボタンが押下げられた時の処理
        //=======================================================================
        private void btn_prev_Click(object sender, EventArgs e)
        {
            // When the index cannot move back (first item, no loop), the form closes. Otherwise
            // the new index is already in m_current_index.
            if (!_CalcIndexPrev()) // 成功すると前を決定する
            {
                Close(); // もしそれが不可なら画面終了
            }
            else if (m_video == null || (m_video.Paused && m_video.CurrentPosition == 0))
            {
                _ShowTitle(); // 止まっている時もタイトル表示はする
            }
            else
            {
                _PlayStart(); // あれば前を再生する
            }
        }

        //=======================================================================
        // 次へボタンが押下げられた時の処理
        //=======================================================================
        private void btn_next_Click(object sender, EventArgs e)
        {
            // Mirrors btn_prev_Click. After the last item with no loop, the form closes.
            if (!_CalcIndexNext()) // 成功すると次を決定する
            {
                Close(); // もしそれが不可なら画面終了
            }
            else if (m_video == null || (m_video.Paused && m_video.CurrentPosition == 0))
            {
                _ShowTitle(); // 止まっている時もタイトル表示はする
            }
            else
            {
                _PlayStart(); // あれば次を再生する
            }
        }

        //=======================================================================
        // 再生開始ボタンが押下げられた時の処理
        //=======================================================================
        private void btn_play_Click(object sender, EventArgs e)
        {
            // もともと再生中なら何もしない
            if (m_video == null || !m_video.Playing) { _PlayStart(); }
        }

        //=======================================================================
        // 一時停止ボタンが押下げられた時の処理
        //=======================================================================
        private void btn_pause_Click(object sender, EventArgs e)
        {
            if (m_video != null)
            {
                m_video.Pause();
            }
        }

        //=======================================================================
        // 停止ボタンが押下げられた時の処理
        //=======================================================================
        private void btn_stop_Click(object sender, EventArgs e)
        {
            if (m_video != null)
            {
                // Disposing here makes a later Play reopen the file from the start rather than
                // resume.
                m_video.Stop();
                m_video.Dispose();
                m_video = null;
            }
            m_playing_index = -1;
            progressBar1.Value = 0;
            // Grey marks the title as stopped; _PlayStart sets it to blue while playing.
            lbl_title.ForeColor = Color.LightSlateGray;
            lbl_remaintime.Text = "00:00:00";
        }
        #endregion

        #region 出力方法ComboBoxのイベントハンドラ
        //=======================================================================
        // cmb_viewtype_SelectedIndexChangedイベントのハンドラ
        //=======================================================================
        private void cmb_viewtype_SelectedIndexChanged(object sender, EventArgs e)
        {
            int sel = cmb_viewtype.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, which is not a valid view type.
            if (sel < 0) { return; }
            m_view_type = sel;
            _AdjustViewsize();
        }

        //=======================================================================
        // pnl_vdobase_SizeChangedイベントのハンドラ
        //=======================================================================
        private void pnl_vdobase_SizeChanged(object sender, EventArgs e)
        {
            // This also fires when F11 docks or undocks pnl_vdobase, so the video is refitted to
            // the new area.
            _AdjustViewsize();
        }
        #endregion

        #region キーイベント
        //=======================================================================
        // ProcessCmdKeyモディファイアのハンドラ
        //=======================================================================
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == 0x0100) // WM_KEYDOWN
            {
                // Returning true consumes Space even when no video is open, so it never reaches a
                // focused tool-strip button or the combo box.
                if (keyData == Keys.Space)
                {
                    // 一時停止状態から再開するのが可能
                    if (m_video != null && m_video.Paused && m_video.CurrentPosition > 0)
                    {
                        m_video.Play();
                    }
                    // 再生中なら一時停止状態にする
                    else if (m_video != null && m_video.Playing)
                    {
                        m_video.Pause();
                    }
                    return true;
                }
                // Ctrl+C copies the pixels currently shown in the video panel to the clipboard.
                if (keyData == (Keys.C | Keys.Control))
                {
                    _CopyFromScreen();
                    return true;
                }
                if (keyData == Keys.F11)
                {
                    m_fullscreen = !m_fullscreen;
                    if (m_fullscreen)
                    {
                        // The current geometry must be saved before it is changed below.
                        m_fsback_view_type  = m_view_type;
                        m_fsback_location   = this.Location;
                        m_fsback_thissize   = this.Size;
                        m_fsback_vdobasesize = pnl_vdobase.Size;
                        Rectangle r = Screen.PrimaryScreen.Bounds;
                        // Mode 3 is set directly, without updating cmb_viewtype. The resize from
                        // the Fill dock then triggers _AdjustViewsize.
                        m_view_type = 3; // アスペクト比固定拡大
                        // pnl_base was added to the form first, so it stays in front of the docked
                        // panel when the mouse handlers show it again.
                        pnl_vdobase.Dock = DockStyle.Fill;
                        pnl_base.Visible = false;
                        lbl_viewsize.Visible = false;
                        cmb_viewtype.Visible = false;
                        this.FormBorderStyle = FormBorderStyle.None;
                        this.Location = new Point(0, 0);
                        // The form covers the primary screen's full bounds, whichever screen the
                        // window was on.
                        this.Size = new Size(r.Width, r.Height);
                    }
                    else
                    {
                        m_view_type = m_fsback_view_type;
                        // Setting Dock replaces the Anchor setting in WinForms, so the anchors are
                        // reapplied after undocking.
                        pnl_vdobase.Dock = DockStyle.None;
                        this.FormBorderStyle = FormBorderStyle.Sizable;
                        this.Location = m_fsback_location;
                        this.Size = m_fsback_thissize;
                        pnl_base.Visible = true;
                        lbl_viewsize.Visible = true;
                        cmb_viewtype.Visible = true;
                        // Y = 45 places the panel just below the 43-pixel-high pnl_base, matching
                        // the designer layout.
                        pnl_vdobase.Location = new Point(0, 45);
                        pnl_vdobase.Size = m_fsback_vdobasesize;

                        pnl_vdobase.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    }
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region 再生本体とサポート関数
        //=======================================================================
        // 標題表示
        //=======================================================================
        private void _ShowTitle()
        {
            // Shows Comment unless it is an empty string, in which case Title is shown.
            CiItem ci = m_cis[m_current_index];
            lbl_title.Text = (ci.Comment != "") ? ci.Comment : ci.Title;
        }

        //=======================================================================
        // 再生開始処理
        //=======================================================================
        private bool _PlayStart()
        {
            CiItem ci = m_cis[m_current_index];
            string file = ci.OriginalFilename;
            lbl_title.ForeColor = Color.DodgerBlue; // 再生中標題色に変更
            // The title is updated before the resume check, so even a plain resume refreshes it.
            _ShowTitle();
            // 一時停止中で、対象が変わっていない時は再開のみとする
            if (m_video != null && m_video.Paused && m_current_index == m_playing_index)
            {
                m_video.Play(); // 一時停止していたところから再開(構成は変わらない)
                return true;
            }
            // 再生中または一時停止中で、別の物を開く時は一度止める
            if (m_video != null)
            {
                m_video.Stop();
                m_video.Dispose();
                m_video = null;
                m_playing_index = -1;
            }

            // 実行インスタンスを作成する
            try
            {
                // The second argument false means the file is opened but not started; Play is
                // called at the end of this method. If opening fails, the method returns false and
                // the labels are reset. Callers ignore the return value.
                m_video = new Microsoft.DirectX.AudioVideoPlayback.Video(file, false);
            }
            catch
            {
                m_video = null;
                m_playing_totalsec = 0;
                progressBar1.Value = 0;
                lbl_remaintime.Text = "";
                lbl_title.ForeColor = Color.LightSlateGray;
                return false;
            }

            // Rendering goes into pnl_video, which _AdjustViewsize then positions and sizes.
            m_video.Owner = this.pnl_video;
            m_playing_index = m_current_index;
            
            // 全長に応じた残時間の設定
            m_playing_totalsec = m_video.Duration;
            // Same whole-second truncation as the timer tick, so the label starts at the full
            // length.
            System.TimeSpan ts = new System.TimeSpan((long)m_playing_totalsec * 10000000);
            lbl_remaintime.Text = String.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);

            // 再生開始
            try { m_video.Audio.Volume = (m_volume - 100) * 50; } catch { }
            // Runs after m_video is assigned; before that, _AdjustViewsize does nothing.
            _AdjustViewsize();
            m_video.Play();
            return true;
        }

        //=====================================================================
        // 表示サイズを出力方法に合わせる
        //=====================================================================
        private void _AdjustViewsize()
        {
            // Videoがnullか最小化された時は何もしない
            if (m_video == null || this.WindowState == FormWindowState.Minimized) { return; }

            int width;  // windowSize (basic is 4:3) Format mode (4)
            int height; // windowSize (basic is 4:3) Format mode (4)
            Double vdCASpect, panelCASpect; // Content Aspect Ratio(vdSize) Format mode (3)

            switch (m_view_type)
            {
            case 0: // 基本
                // Native size, centred. If the video is larger than the base panel, the offsets go
                // negative and the edges fall outside the visible area.
                pnl_video.Location = new Point((pnl_vdobase.Width - m_video.DefaultSize.Width) / 2,
                                               (pnl_vdobase.Height- m_video.DefaultSize.Height)/ 2);
                pnl_video.Size = m_video.DefaultSize;
                break;
            case 1: // 4:3
                // The width follows from the height. For 480 lines, 4:3 gives 640 and 16:9 gives
                // 7680 / 9 = 853 after integer truncation.
                width = m_video.DefaultSize.Height * 4 / 3;
                pnl_video.Location = new Point((pnl_vdobase.Width - width) / 2,
                                               (pnl_vdobase.Height- m_video.DefaultSize.Height)/ 2);
                pnl_video.Size = new Size(width, m_video.DefaultSize.Height);
                break;
            case 2: // 16:9
                // For 480 lines, 480 * 16 / 9 = 853. The height stays at the native size.
                width = m_video.DefaultSize.Height * 16 / 9;
                pnl_video.Location = new Point((pnl_vdobase.Width - width) / 2,
                                               (pnl_vdobase.Height- m_video.DefaultSize.Height)/ 2);
                pnl_video.Size = new Size(width, m_video.DefaultSize.Height);
                break;
            case 3: // アスペクト比固定拡大
                // Both ratios are height over width. A smaller video ratio means the video is
                // wider than the panel, so it fills the width and is letterboxed.
                vdCASpect = (Double)m_video.DefaultSize.Height / m_video.DefaultSize.Width;
                panelCASpect = (Double)pnl_vdobase.Height / pnl_vdobase.Width;
                if (vdCASpect < panelCASpect) // 横向きが長い時
                {
                    width  = pnl_vdobase.Width;
                    height = (int)(pnl_vdobase.Width * vdCASpect);
                }
                else // 縦向きが長い時
                {
                    // For example, a 640x480 video in a 1000x500 panel gives 0.75 >= 0.5. The
                    // width is 500 * 640 / 480 = 666 and the panel is placed at (167, 0).
                    panelCASpect = (Double)m_video.DefaultSize.Width / m_video.DefaultSize.Height;
                    width  = (int)(pnl_vdobase.Height * panelCASpect);
                    height = pnl_vdobase.Height;
                }
                pnl_video.Location = new Point((pnl_vdobase.Width - width) / 2,
                                               (pnl_vdobase.Height- height)/ 2);
                pnl_video.Size = new Size(width, height);
                break;
            case 4: // ウィンドウと同じ
                // Fills the whole base panel and ignores the video's aspect ratio.
                pnl_video.Location = new Point(0, 0);
                pnl_video.Size = pnl_vdobase.Size;
                break;
            }
            lbl_viewsize.Text = String.Format("Video: {0}x{1}  Panel: {2}x{3}",
                                    m_video.DefaultSize.Width, m_video.DefaultSize.Height,
                                    pnl_video.Size.Width, pnl_video.Size.Height);
        }

        //=======================================================================
        // 表示中のキャプチャを取る
        //=======================================================================
        private void _CopyFromScreen()
        {
            // The bitmap is taken from the screen, so anything overlapping the panel at that
            // moment is captured too.
            Point pt = pnl_video.PointToScreen(new Point(0, 0));
            Bitmap bmp = new Bitmap(pnl_video.Width, pnl_video.Height);
            Graphics g = Graphics.FromImage(bmp);
            g.CopyFromScreen(pt, new Point(0, 0), bmp.Size);
            g.Dispose();
            Clipboard.SetImage(bmp);
        }

        //=======================================================================
        // 前の要素を計算して再生位置決め
        //=======================================================================
        private bool _CalcIndexPrev()
        {
            // The index changes even when false is returned. For example, from 0 with no loop it
            // becomes Length - 1 and the form closes.
            if (--m_current_index < 0) // 0-originなので-1になったら
            {
                m_current_index = m_cis.Length - 1; // 末尾にする
                if (m_play_loop == 0)
                {
                    return false; // Loopしないのならここまで
                }
            }
            return true;
        }
        
        //=====================================================================
        // 次の要素を計算して再生位置決め
        //=====================================================================
        private bool _CalcIndexNext()
        {
            // For example, with 3 items and index 2, the index becomes 3 and wraps to 0. With
            // PlayLoop 0 the method returns false.
            if (++m_current_index >= m_cis.Length) // 範囲外になったら
            {
                m_current_index = 0; // 先頭にする
                if (m_play_loop == 0)
                {
                    return false; // Loopしないのならここまで
                }
            }
            return true;
        }
        #endregion

        #region フルスクリーンの為の操作
        //=====================================================================
        // Panelバックグラウンドのマウス移動イベントハンドラ
        //=====================================================================
        private void pnl_vdobase_MouseMove(object sender, MouseEventArgs e)
        {
            // The mouse only reveals the hidden controls in full screen, where pnl_vdobase is
            // docked to the form's origin.
            if (m_fullscreen) { _ChangeVisiblePanelBase(e.Location); }
        }

        //=====================================================================
        // 映像表示パネルのマウス移動イベントハンドラ
        //=====================================================================
        private void pnl_video_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_fullscreen)
            {
                // Converts panel coordinates into pnl_vdobase coordinates, so both handlers test
                // the same area.
                Point pt = new Point(e.X + pnl_video.Left, e.Y + pnl_video.Top);
                _ChangeVisiblePanelBase(pt);
            }
        }

        //=====================================================================
        // バックグラウンドの表示制御
        //=====================================================================
        private void _ChangeVisiblePanelBase(Point pt)
        {
            // pnl_base sits at (0, 0), so this is a hit test against its rectangle. Visible is
            // only written when it changes, which avoids a redundant update on every mouse move.
            if (pt.X < pnl_base.Width && pt.Y < pnl_base.Bottom)
            {
                if (!pnl_base.Visible) { pnl_base.Visible = true; }
            }
            else
            {
                if (pnl_base.Visible) { pnl_base.Visible = false; }
            }
        }
        #endregion
    }
}
