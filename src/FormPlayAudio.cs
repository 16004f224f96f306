/*
 * Plays a list of audio items one after another through DirectX AudioVideoPlayback, with buttons,
 * a volume slider, a clickable progress bar and Space to toggle pause. The caller sets PlayItems,
 * and optionally Volume and PlayLoop, before showing the form. Load applies the volume and starts
 * a 100 ms timer, and Shown plays the first item. m_current_index holds the selected item and
 * m_playing_index the loaded one; _PlayStart compares them to choose between resuming and opening
 * a file. The timer polls the position and moves to the next item at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priverix
{
    public class FormPlayAudio : Form
    {
        /// <summary>
        /// The loaded player, or null when nothing is loaded; every handler checks for null before
        /// using it.
        /// </summary>
        private Microsoft.DirectX.AudioVideoPlayback.Audio m_audio;
        private CiItem[] m_cis;
        /// <summary>
        /// m_volume stays on the slider scale 30 to 100. m_play_loop is only tested against 0: any
        /// other value makes previous and next wrap around without end.
        /// </summary>
        private int m_volume, m_play_loop;
        /// <summary>
        /// m_playing_index is -1 whenever no Audio object is loaded, so it never matches
        /// m_current_index then.
        /// </summary>
        private int m_current_index, m_playing_index;
        /// <summary>
        /// Duration in seconds of the loaded item, used both for the end test and for scaling the
        /// progress bar.
        /// </summary>
        private double m_playing_totalsec;

        #region Constructor
        //=======================================================================
        // コンストラクタ
        //=======================================================================
        public FormPlayAudio()
        {
            InitializeComponent();
            m_audio = null;
            m_cis = null;
            m_volume = 100;
            m_play_loop = 0; //デフォルトはLoopしない
            m_current_index = 0;
            m_playing_index = -1;
            m_playing_totalsec = 0;
            progressBar1.Value = 0;
            lbl_remaintime.Text = "";
        }
        #endregion

        #region プロパティ
        //=======================================================================
        // 再生対象列の設定
        //=======================================================================
        public CiItem[] PlayItems
        {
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
                // スライダーの範囲外の値は無視する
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
        #endregion

        #region フォームのイベント
        //=======================================================================
        // このフォームがロードされた時の処理
        //=======================================================================
        private void FormPlayAudio_Load(object sender, EventArgs e)
        {
            // Without a play list the form closes, since every playback method indexes into m_cis.
            if (m_cis == null) { Close(); }
            // Assigning the slider raises ValueChanged, which sets m_volume again and the tooltip.
            // No audio exists yet, so no volume reaches the player here.
            trackBar1.Value = m_volume;
            toolTip1.SetToolTip(trackBar1, String.Format("音量 ({0})", m_volume));
            timer_duration.Interval = 100; // 100ms
            timer_duration.Start();
        }

        //=======================================================================
        // このフォームが可視になった時の処理
        //=======================================================================
        private void FormPlayAudio_Shown(object sender, EventArgs e)
        {
            progressBar1.Minimum = 0;
            // With Maximum equal to the width in pixels, one bar unit is one pixel. So the mouse X
            // in progressBar1_MouseDown maps straight onto the bar scale.
            progressBar1.Maximum = progressBar1.Width; // 明示的に設定しておく
            lbl_remaintime.Text = "";
            m_current_index = 0; // 設定された最初から再生する
            _PlayStart();
        }

        //=======================================================================
        // このフォームがクローズされた時の処理
        //=======================================================================
        private void FormPlayAudio_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The timer is stopped before the player is released, so no later tick polls the
            // closed form.
            timer_duration.Stop();
            if (m_audio != null)
            {
                m_audio.Stop();
                m_audio.Dispose();
                m_audio = null;
            }
        }
        #endregion

        #region タイマーとトラックバー
        //=======================================================================
        // タイマーコントロールのTickイベント発生時の処理
        //=======================================================================
        private void timer_duration_Tick(object sender, EventArgs e)
        {
            if (m_audio != null)
            {
                // End of play is found by polling, not by an event: once the position reaches the
                // duration, the player is released and the index moves on.
                if (m_audio.CurrentPosition >= m_playing_totalsec)
                {
                    progressBar1.Value = progressBar1.Maximum;
                    lbl_remaintime.Text = "00:00:00";
                    m_audio.Stop();
                    m_audio.Dispose();
                    m_audio = null;
                    m_playing_index = -1;
                    // At the end of the list with PlayLoop 0, _CalcIndexNext has already reset the
                    // index to 0 and returns false, so the form closes.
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
                    double dblcurrent = m_audio.CurrentPosition;
                    double dblremain = m_playing_totalsec - dblcurrent;
                    // Position as a share of the bar: 30 s into a 120 s item with a 170 pixel bar
                    // gives 30 / 120 × 170 = 42.5, truncated to 42.
                    int pos = (int)(dblcurrent / m_playing_totalsec * progressBar1.Maximum);
                    if (progressBar1.Value != pos)
                        progressBar1.Value = pos;
                    lbl_remaintime.Text = _FormatTime(dblremain);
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
            if (m_audio != null)
            {
                try
                {
                    // Maps the slider to the player's scale, where 0 is full volume: 100 gives 0,
                    // 80 gives -1000, 30 gives -3500. Any exception from the player is ignored and
                    // the old volume stays.
                    m_audio.Volume = (m_volume - 100) * 50;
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
            if (e.Button == MouseButtons.Left && m_audio != null)
            {
                // 押下げ位置 e.X で実行位置を変更する
                double pos = (double)e.X * m_playing_totalsec / progressBar1.Maximum;
                // The inverse of the tick mapping: a click at X 85 on a 170 unit bar of a 120 s
                // item seeks to 60 s.
                m_audio.CurrentPosition = pos; //再生位置を変更。
            }
        }
        #endregion

        #region ボタン
        //=======================================================================
        // 前へボタンが押下げられた時の処理
        //=======================================================================
        private void btn_prev_Click(object sender, EventArgs e)
        {
            // With looping off, stepping back from the first item sets the index to the last one
            // and then closes the form.
            if (!_CalcIndexPrev()) // 成功すると前を決定する
            {
                Close(); // もしそれが不可なら画面終了
            }
            else if (m_audio == null || (m_audio.Paused && m_audio.CurrentPosition == 0))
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
            if (!_CalcIndexNext()) // 成功すると次を決定する
            {
                Close(); // もしそれが不可なら画面終了
            }
            else if (m_audio == null || (m_audio.Paused && m_audio.CurrentPosition == 0))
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
            if (m_audio == null || !m_audio.Playing) { _PlayStart(); }
        }

        //=======================================================================
        // 一時停止ボタンが押下げられた時の処理
        //=======================================================================
        private void btn_pause_Click(object sender, EventArgs e)
        {
            if (m_audio != null)
            {
                m_audio.Pause();
            }
        }

        //=======================================================================
        // 停止ボタンが押下げられた時の処理
        //=======================================================================
        private void btn_stop_Click(object sender, EventArgs e)
        {
            if (m_audio != null)
            {
                m_audio.Stop();
                m_audio.Dispose();
                m_audio = null;
            }
            // m_current_index is kept, so play starts the same item again from the beginning.
            m_playing_index = -1;
            progressBar1.Value = 0;
            lbl_title.ForeColor = Color.LightSlateGray;
            lbl_remaintime.Text = "00:00:00";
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
                if (keyData == Keys.Space)
                {
                    // 一時停止状態から再開するのが可能
                    if (m_audio != null && m_audio.Paused && m_audio.CurrentPosition > 0)
                    {
                        m_audio.Play();
                    }
                    // 再生中なら一時停止状態にする
                    else if (m_audio != null && m_audio.Playing)
                    {
                        m_audio.Pause();
                    }
                    // Returning true consumes Space in every case, so the tool strip or a focused
                    // control never gets it.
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
            CiItem ci = m_cis[m_current_index];
            // The Comment is shown when not empty, otherwise the Title.
            lbl_title.Text = (ci.Comment != "") ? ci.Comment : ci.Title;
        }

        //=======================================================================
        // 再生開始処理
        //=======================================================================
        private bool _PlayStart()
        {
            // m_current_index must be a valid index into m_cis here. Callers keep it in range
            // through _CalcIndexPrev and _CalcIndexNext.
            CiItem ci = m_cis[m_current_index];
            string file = ci.OriginalFilename;
            lbl_title.ForeColor = Color.DodgerBlue; // 再生中標題色に変更
            _ShowTitle();
            // 一時停止中で、対象が変わっていない時は再開のみとする
            if (m_audio != null && m_audio.Paused && m_current_index == m_playing_index)
            {
                m_audio.Play(); // 一時停止していたところから再開
                return true;
            }
            // 再生中または一時停止中で、別の物を開く時は一度止める
            if (m_audio != null)
            {
                m_audio.Stop();
                m_audio.Dispose();
                m_audio = null;
                m_playing_index = -1;
            }

            // 実行インスタンスを作成する
            try
            {
                // The second argument false stops the file from starting on its own. Volume is set
                // first, then Play is called at the end.
                m_audio = new Microsoft.DirectX.AudioVideoPlayback.Audio(file, false);
            }
            catch
            {
                // If the file cannot be opened, the display is reset and the timer sees null, so
                // playback halts on this item until the user acts.
                m_audio = null;
                m_playing_totalsec = 0;
                progressBar1.Value = 0;
                lbl_remaintime.Text = "";
                lbl_title.ForeColor = Color.LightSlateGray;
                return false;
            }
            // Recorded only after a successful open, so a later play of the same item while paused
            // resumes instead of reopening.
            m_playing_index = m_current_index;

            // 全長に応じた残時間の設定
            m_playing_totalsec = m_audio.Duration;
            lbl_remaintime.Text = _FormatTime(m_playing_totalsec);

            // 再生開始
            try { m_audio.Volume = (m_volume - 100) * 50; } catch { }
            m_audio.Play();
            return true;
        }

        //=======================================================================
        // 秒数を hh:mm:ss 形式にする
        //=======================================================================
        private string _FormatTime(double sec)
        {
            // The cast keeps whole seconds before converting to 100 ns ticks. For example 3725.9 s
            // becomes 3725 s and shows as 01:02:05.
            System.TimeSpan ts = new System.TimeSpan((long)sec * 10000000);
            return String.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
        }

        //=======================================================================
        // 前の要素を計算して再生位置決め
        //=======================================================================
        private bool _CalcIndexPrev()
        {
            // With 3 items, index 0 becomes -1 and wraps to 2. The return value then tells the
            // caller whether wrapping is allowed.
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
            // With 3 items, index 2 becomes 3 and wraps to 0; with PlayLoop 0 the caller treats
            // this as the end of the list.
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

        #region Windows フォーム デザイナで生成されたコード
        //=======================================================================
        // 後片付けに必要なリソースをすべてクリーンアップする
        //=======================================================================
        protected override void Dispose(bool disposing)
        {
            // The tooltip and the timer are in components, so they are released here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //=======================================================================
        // デザイナーサポートに必要なメソッドです。
        // このメソッドの内容をコード エディターで変更しないでください。
        //=======================================================================
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnl_base = new System.Windows.Forms.Panel();
            this.lbl_remaintime = new System.Windows.Forms.Label();
            this.lbl_title = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btn_prev = new System.Windows.Forms.ToolStripButton();
            this.btn_next = new System.Windows.Forms.ToolStripButton();
            this.btn_play = new System.Windows.Forms.ToolStripButton();
            this.btn_pause = new System.Windows.Forms.ToolStripButton();
            this.btn_stop = new System.Windows.Forms.ToolStripButton();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer_duration = new System.Windows.Forms.Timer(this.components);
            this.pnl_base.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnl_base
            // 
            this.pnl_base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_base.Controls.Add(this.lbl_remaintime);
            this.pnl_base.Controls.Add(this.lbl_title);
            this.pnl_base.Controls.Add(this.progressBar1);
            this.pnl_base.Controls.Add(this.toolStrip1);
            this.pnl_base.Controls.Add(this.trackBar1);
            this.pnl_base.Location = new System.Drawing.Point(0, 0);
            this.pnl_base.Name = "pnl_base";
            this.pnl_base.Size = new System.Drawing.Size(442, 43);
            this.pnl_base.TabIndex = 0;
            // 
            // lbl_remaintime
            // 
            this.lbl_remaintime.BackColor = System.Drawing.Color.Black;
            this.lbl_remaintime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_remaintime.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_remaintime.ForeColor = System.Drawing.Color.Orange;
            this.lbl_remaintime.Location = new System.Drawing.Point(374, 23);
            this.lbl_remaintime.Name = "lbl_remaintime";
            this.lbl_remaintime.Size = new System.Drawing.Size(64, 17);
            this.lbl_remaintime.TabIndex = 4;
            this.lbl_remaintime.Text = "99:99:99";
            this.lbl_remaintime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_title
            // 
            this.lbl_title.AutoEllipsis = true;
            this.lbl_title.BackColor = System.Drawing.Color.Black;
            this.lbl_title.ForeColor = System.Drawing.Color.LightSlateGray;
            this.lbl_title.Location = new System.Drawing.Point(1, 1);
            this.lbl_title.Name = "lbl_title";
            this.lbl_title.Size = new System.Drawing.Size(199, 39);
            this.lbl_title.TabIndex = 0;
            this.lbl_title.Text = "Stopping Title";
            this.lbl_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_title.UseMnemonic = false;
            // 
            // progressBar1
            // 
            this.progressBar1.ForeColor = System.Drawing.Color.RoyalBlue;
            this.progressBar1.Location = new System.Drawing.Point(202, 27);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(170, 12);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 3;
            this.progressBar1.Value = 50;
            this.progressBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.progressBar1_MouseDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_prev,
            this.btn_next,
            this.btn_play,
            this.btn_pause,
            this.btn_stop});
            this.toolStrip1.Location = new System.Drawing.Point(202, 1);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(163, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btn_prev
            // 
            this.btn_prev.AutoSize = false;
            this.btn_prev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_prev.Name = "btn_prev";
            this.btn_prev.Size = new System.Drawing.Size(32, 22);
            this.btn_prev.Text = "◀◀";
            this.btn_prev.ToolTipText = "前の曲";
            this.btn_prev.Click += new System.EventHandler(this.btn_prev_Click);
            // 
            // btn_next
            // 
            this.btn_next.AutoSize = false;
            this.btn_next.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_next.Name = "btn_next";
            this.btn_next.Size = new System.Drawing.Size(32, 22);
            this.btn_next.Text = "▶▶";
            this.btn_next.ToolTipText = "次の曲";
            this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
            // 
            // btn_play
            // 
            this.btn_play.AutoSize = false;
            this.btn_play.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_play.Name = "btn_play";
            this.btn_play.Size = new System.Drawing.Size(32, 22);
            this.btn_play.Text = "▶";
            this.btn_play.ToolTipText = "再生開始";
            this.btn_play.Click += new System.EventHandler(this.btn_play_Click);
            // 
            // btn_pause
            // 
            this.btn_pause.AutoSize = false;
            this.btn_pause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_pause.Name = "btn_pause";
            this.btn_pause.Size = new System.Drawing.Size(32, 22);
            this.btn_pause.Text = "❚❚";
            this.btn_pause.ToolTipText = "一時停止";
            this.btn_pause.Click += new System.EventHandler(this.btn_pause_Click);
            // 
            // btn_stop
            // 
            this.btn_stop.AutoSize = false;
            this.btn_stop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_stop.Name = "btn_stop";
            this.btn_stop.Size = new System.Drawing.Size(32, 22);
            this.btn_stop.Text = "■";
            this.btn_stop.ToolTipText = "再生中断";
            this.btn_stop.Click += new System.EventHandler(this.btn_stop_Click);
            // 
            // trackBar1
            // 
            this.trackBar1.AutoSize = false;
            this.trackBar1.BackColor = System.Drawing.SystemColors.Control;
            this.trackBar1.Location = new System.Drawing.Point(368, 3);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Minimum = 30;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(70, 20);
            this.trackBar1.TabIndex = 2;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBar1.Value = 100;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // timer_duration
            // 
            this.timer_duration.Tick += new System.EventHandler(this.timer_duration_Tick);
            // 
            // FormPlayAudio
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(442, 43);
            this.Controls.Add(this.pnl_base);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormPlayAudio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "カタログマネージャ Audio Player";
            this.Load += new System.EventHandler(this.FormPlayAudio_Load);
            this.Shown += new System.EventHandler(this.FormPlayAudio_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPlayAudio_FormClosed);
            this.pnl_base.ResumeLayout(false);
            this.pnl_base.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private Panel               pnl_base;
        private ToolStrip           toolStrip1;
        private ToolStripButton     btn_prev;
        private ToolStripButton     btn_next;
        private ToolStripButton     btn_play;
        private ToolStripButton     btn_pause;
        private ToolStripButton     btn_stop;
        private TrackBar            trackBar1;
        private Label               lbl_title;
        private ProgressBar         progressBar1;
        private ToolTip             toolTip1;
        private Timer               timer_duration;
        private Label               lbl_remaintime;
        #endregion
    }
}
