/*
 * Plays a slide show of CiItem images in a window. Slides advance by timer, mouse click or keys,
 * and playback can wrap at either end. Each slide is loaded, scaled and drawn onto a bitmap the
 * size of the client area. During a transition the previous canvas is kept, and an effect timer
 * steps a counter that Paint uses to blend, fade or pixelate between the two canvases; after that
 * the hold timer for auto-advance starts. SlideList and SlideParam must be set before the form is
 * shown, because Shown reads them to start playback.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Priverix
{
    public class FormPlayImage : Form
    {
        /// <summary>
        /// Number of steps in one fade phase. With the 40 ms tick a transition lasts about 8 × 40 =
        /// 320 ms. Effect 4 has two phases, so it lasts about 640 ms.
        /// </summary>
        private const int EFFECT_STEPS = 8;
        private const int EFFECT_INTERVAL = 40;
        /// <summary>
        /// Lower bound for the hold time: a SlideHoldmsec of 50 gives a 100 ms timer interval.
        /// </summary>
        private const int MIN_HOLDMSEC = 100;

        private CiItem[] m_cis;
        private CiHeader.SlideParamStruct m_param;
        /// <summary>
        /// Index into m_cis of the slide on screen. The index helpers keep it within 0 to Length -
        /// 1 by wrapping.
        /// </summary>
        private int m_current_index;
        private bool m_inhibit_ss;
        /// <summary>
        /// Execution state returned when screen saver inhibition was requested. FormClosed restores
        /// it if it is nonzero.
        /// </summary>
        private Factory7.ExecutionState m_prev_exstate;
        private bool m_cursor_hidden;
        //
        private Bitmap m_image;
        /// <summary>
        /// Position and size of the scaled image on the canvas. _CreateCanvas sets it, and the
        /// fade-in and mosaic effects use it to work only on that area.
        /// </summary>
        private Rectangle m_image_rect;
        /// <summary>
        /// m_canvas is a client-sized picture of the current slide, drawn over black or over the
        /// old slide. m_canvas_prev holds the outgoing slide's canvas, and only while a transition
        /// runs.
        /// </summary>
        private Bitmap m_canvas, m_canvas_prev;
        /// <summary>
        /// Reduced copy of the image area for the current mosaic step. It exists only for effect 5.
        /// </summary>
        private Bitmap m_mosaic;
        /// <summary>
        /// m_effect is 0 for no effect or 1 to 5. m_effect_steps is zero whenever no transition is
        /// running, which Paint and SizeChanged test.
        /// </summary>
        private int m_effect, m_effect_step, m_effect_steps;

        #region Constructor
        //=======================================================================
        // コンストラクタ
        //=======================================================================
        public FormPlayImage()
        {
            InitializeComponent();
            m_cis = null;
            m_current_index = 0;
            m_inhibit_ss = false;
            m_cursor_hidden = false;
            m_image = null;
            m_canvas = null;
            m_canvas_prev = null;
            m_mosaic = null;
            m_effect = 0;
            m_effect_step = 0;
            m_effect_steps = 0;
        }
        #endregion

        #region プロパティ
        //=======================================================================
        // スライド対象列の設定
        //=======================================================================
        public CiItem[] SlideList
        {
            set { m_cis = value; }
        }

        //=======================================================================
        // スライド再生条件の設定
        //=======================================================================
        public CiHeader.SlideParamStruct SlideParam
        {
            set { m_param = value; }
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
        // このフォームが可視になった時の処理
        //=======================================================================
        private void FormPlayImage_Shown(object sender, EventArgs e)
        {
            // Inhibition is requested before the empty-list check. An immediate Close still runs
            // FormClosed, which restores the saved state.
            if (m_inhibit_ss)
                m_prev_exstate = Factory7.Win32.CsWin32.CsSetThreadExecutionState(
                                    Factory7.ExecutionState.kContinuous |
                                    Factory7.ExecutionState.kDisplayRequired);
            if (m_cis == null || m_cis.Length == 0)
            {
                Close();
                return;
            }
            if (m_param.SlideCursor != 0)
            {
                Cursor.Hide();
                m_cursor_hidden = true;
            }
            // The hold timer is started only through _StartHold, so it runs only after a slide's
            // transition and only in auto mode.
            timer_slide.Interval = (int)Math.Max(m_param.SlideHoldmsec, MIN_HOLDMSEC);
            timer_effect.Interval = EFFECT_INTERVAL;
            m_current_index = 0; // 最初から再生する
            // true means that unreadable files are skipped in the forward direction.
            _ShowSlide(true);
        }

        //=======================================================================
        // このフォームがクローズされた時の処理
        //=======================================================================
        private void FormPlayImage_FormClosed(object sender, FormClosedEventArgs e)
        {
            timer_slide.Stop();
            // _EndEffect stops the effect timer and frees the previous canvas and the mosaic, so
            // only the image and the current canvas are left to release here.
            _EndEffect();
            if (m_image != null)
            {
                m_image.Dispose();
                m_image = null;
            }
            if (m_canvas != null)
            {
                m_canvas.Dispose();
                m_canvas = null;
            }
            // マウスカーソルを戻す
            if (m_cursor_hidden)
            {
                Cursor.Show();
                m_cursor_hidden = false;
            }
            // スクリーンセーバー抑止を解除する
            if (m_inhibit_ss && m_prev_exstate != 0)
            {
                Factory7.Win32.CsWin32.CsSetThreadExecutionState(m_prev_exstate);
            }
        }

        //=======================================================================
        // フォームのサイズが変わった時の処理
        //=======================================================================
        private void FormPlayImage_SizeChanged(object sender, EventArgs e)
        {
            // Nothing is redrawn before the first slide exists, or when the clamped canvas size is
            // unchanged.
            if (m_image == null || m_canvas == null || m_canvas.Size == _CanvasSize()) { return; }
            // 現在のイメージだけを新しいサイズで描き直す
            bool effecting = (m_effect_steps != 0);
            _EndEffect();
            m_canvas.Dispose();
            m_canvas = _CreateCanvas(null);
            Invalidate();
            if (effecting) { _StartHold(); }
        }

        //=======================================================================
        // 描画イベントのハンドラ
        //=======================================================================
        private void FormPlayImage_Paint(object sender, PaintEventArgs e)
        {
            if (m_canvas == null) { return; }
            Graphics g = e.Graphics;
            // No transition is running, so the finished canvas is copied unchanged.
            if (m_effect_steps == 0)
            {
                g.DrawImageUnscaled(m_canvas, 0, 0);
                return;
            }
            // Progress of the transition: at step 2 of 8, t is 0.25.
            float t = (float)m_effect_step / m_effect_steps;
            Rectangle r = m_image_rect;
            switch (m_effect)
            {
            case 1: // オーバーラップ
                // Cross-fade: the new canvas is drawn at opacity t over the whole old one, so at t
                // = 0.25 it is a quarter visible.
                g.DrawImageUnscaled(m_canvas_prev, 0, 0);
                _DrawFaded(g, m_canvas, new Rectangle(Point.Empty, m_canvas.Size), 1.0f, t);
                break;
            case 2: // フェードイン
                // Without SlideClear the old slide stays under and around the image. Only
                // rectangle r of the new canvas is drawn, and its brightness rises with t from
                // black.
                if (m_param.SlideClear == 0) { g.DrawImageUnscaled(m_canvas_prev, 0, 0); }
                _DrawFaded(g, m_canvas, r, t, 1.0f);
                break;
            case 3: // フェードアウト
                // The old slide darkens to black. The new canvas appears only when the effect ends
                // and Paint falls back to drawing m_canvas as is.
                _DrawFaded(g, m_canvas_prev, new Rectangle(Point.Empty, m_canvas_prev.Size), 1.0f - t, 1.0f);
                break;
            case 4: // フェードアウト・フェードイン
                // Sixteen steps in all: steps 0 to 7 darken the old slide, and steps 8 to 15
                // brighten the new image area. At step 12 the brightness is (12 - 8) / 8 = 0.5.
                if (m_effect_step < EFFECT_STEPS)
                    _DrawFaded(g, m_canvas_prev, new Rectangle(Point.Empty, m_canvas_prev.Size),
                               1.0f - (float)m_effect_step / EFFECT_STEPS, 1.0f);
                else
                    _DrawFaded(g, m_canvas, r, (float)(m_effect_step - EFFECT_STEPS) / EFFECT_STEPS, 1.0f);
                break;
            case 5: // モザイク
                if (m_param.SlideClear == 0) { g.DrawImageUnscaled(m_canvas_prev, 0, 0); }
                if (m_mosaic != null)
                {
                    // Nearest-neighbour enlargement of the small m_mosaic to rectangle r turns
                    // each of its pixels into a solid block.
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.DrawImage(m_mosaic, r);
                }
                break;
            }
        }

        //=======================================================================
        // マウスクリックのハンドラ
        //=======================================================================
        private void FormPlayImage_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button advances; clicks with other buttons are ignored.
            if (e.Button == MouseButtons.Left) { _GoNext(); }
        }
        #endregion

        #region タイマー
        //=======================================================================
        // 自動再生タイマーのTickイベント発生時の処理
        //=======================================================================
        private void timer_slide_Tick(object sender, EventArgs e)
        {
            // Stopped so that each hold gives one advance. _StartHold restarts it after the next
            // slide's transition.
            timer_slide.Stop();
            _GoNext();
        }

        //=======================================================================
        // エフェクトタイマーのTickイベント発生時の処理
        //=======================================================================
        private void timer_effect_Tick(object sender, EventArgs e)
        {
            // On the last step the transition ends, Paint shows the plain canvas, and the hold
            // starts. Otherwise the mosaic is rebuilt for the next, finer step; _MakeMosaic does
            // nothing for the other effects.
            if (++m_effect_step >= m_effect_steps)
            {
                _EndEffect();
                _StartHold();
            }
            else
            {
                _MakeMosaic();
            }
            Invalidate();
        }
        #endregion

        #region キーイベント
        //=======================================================================
        // ProcessCmdKeyモディファイアのハンドラ
        //=======================================================================
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData includes the modifier keys, so combinations such as Shift+Right match none
            // of these cases and go to the base handler.
            if (msg.Msg == 0x0100) // WM_KEYDOWN
            {
                switch (keyData)
                {
                case Keys.Escape:
                    Close();
                    return true;
                case Keys.Right:
                case Keys.Space:
                case Keys.PageDown:
                    _GoNext();
                    return true;
                case Keys.Left:
                case Keys.PageUp:
                    _GoPrev();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region スライド本体とサポート関数
        //=======================================================================
        // 次のイメージへ
        //=======================================================================
        private void _GoNext()
        {
            // At the last slide without looping the show closes; with looping the index wraps to
            // 0.
            if (!_CalcIndexNext()) // 成功すると次を決定する
            {
                Close(); // もしそれが不可なら画面終了
                return;
            }
            _ShowSlide(true);
        }

        //=======================================================================
        // 前のイメージへ
        //=======================================================================
        private void _GoPrev()
        {
            if (!_CalcIndexPrev()) // 成功すると前を決定する
            {
                Close(); // もしそれが不可なら画面終了
                return;
            }
            // false means that unreadable slides are skipped in the backward direction.
            _ShowSlide(false);
        }

        //=======================================================================
        // 現在位置のイメージを読み込んで表示を始める
        //=======================================================================
        private void _ShowSlide(bool forward)
        {
            // Pending auto-advance and any running transition are cancelled first. _EndEffect
            // therefore frees m_canvas_prev before it is reassigned below.
            timer_slide.Stop();
            _EndEffect();
            // 読み込めないイメージは飛ばす
            Bitmap bmp = null;
            // Makes at most one load attempt per list entry and moves in the play direction after
            // each failure. A null result from LoadImageFile counts as unreadable. If every entry
            // fails, or the end is reached without looping, the form closes.
            for (int i = 0; i < m_cis.Length; i++)
            {
                CiItem ci = m_cis[m_current_index];
                bmp = CiImaging.LoadImageFile(ci.CiType, ci.OriginalFilename);
                if (bmp != null) { break; }
                if (!(forward ? _CalcIndexNext() : _CalcIndexPrev()))
                {
                    Close();
                    return;
                }
            }
            if (bmp == null)
            {
                Close();
                return;
            }
            // The old source image can go, because its rendering survives in m_canvas.
            if (m_image != null) { m_image.Dispose(); }
            m_image = bmp;

            m_effect = (m_param.SlideEffect >= 1 && m_param.SlideEffect <= 5) ? m_param.SlideEffect : 0;
            // The outgoing canvas becomes the starting picture of the transition. If there is
            // none, or the window size has changed since it was made, a black canvas of the
            // current size is used instead.
            m_canvas_prev = m_canvas;
            if (m_canvas_prev == null || m_canvas_prev.Size != _CanvasSize())
            {
                if (m_canvas_prev != null) { m_canvas_prev.Dispose(); }
                m_canvas_prev = _CreateCanvas(null);
                Graphics g = Graphics.FromImage(m_canvas_prev);
                g.Clear(Color.Black);
                g.Dispose();
            }
            // フェードアウトを伴う時は黒の上に描く
            bool clear = (m_param.SlideClear != 0 || m_effect == 3 || m_effect == 4);
            // Without clearing, the new image is drawn over a copy of the old slide, so parts the
            // new image does not cover stay visible.
            m_canvas = _CreateCanvas(clear ? null : m_canvas_prev);

            // No effect: the old canvas is discarded, and the new slide is shown and held at once.
            if (m_effect == 0)
            {
                m_canvas_prev.Dispose();
                m_canvas_prev = null;
                Invalidate();
                _StartHold();
                return;
            }
            m_effect_step = 0;
            // Effect 4 runs a fade-out phase and then a fade-in phase, each of EFFECT_STEPS steps.
            m_effect_steps = (m_effect == 4) ? EFFECT_STEPS * 2 : EFFECT_STEPS;
            // The first, coarsest mosaic is built before the first Paint needs it.
            _MakeMosaic();
            Invalidate();
            timer_effect.Start();
        }

        //=======================================================================
        // 自動再生なら表示時間の計測を始める
        //=======================================================================
        private void _StartHold()
        {
            // In manual mode the slide stays on screen until a click or a key.
            if (m_param.SlideAuto != 0) { timer_slide.Start(); }
        }

        //=======================================================================
        // エフェクトの終了
        //=======================================================================
        private void _EndEffect()
        {
            timer_effect.Stop();
            m_effect_step = 0;
            m_effect_steps = 0;
            if (m_canvas_prev != null)
            {
                m_canvas_prev.Dispose();
                m_canvas_prev = null;
            }
            if (m_mosaic != null)
            {
                m_mosaic.Dispose();
                m_mosaic = null;
            }
        }

        //=======================================================================
        // キャンバスのサイズ
        //=======================================================================
        private Size _CanvasSize()
        {
            // Clamped to at least 1, because a Bitmap cannot have zero width or height, and a
            // minimised window's client area can.
            return new Size(Math.Max(1, ClientSize.Width), Math.Max(1, ClientSize.Height));
        }

        //=======================================================================
        // 下地の上に現在のイメージを描いたキャンバスを作成する
        //=======================================================================
        private Bitmap _CreateCanvas(Bitmap under)
        {
            Size cli = _CanvasSize();
            Bitmap canvas = new Bitmap(cli.Width, cli.Height);
            Graphics g = Graphics.FromImage(canvas);
            // The layer underneath is either a copy of the given bitmap or plain black; the scaled
            // image is then drawn on top.
            if (under != null)
                g.DrawImageUnscaled(under, 0, 0);
            else
                g.Clear(Color.Black);
            if (m_image != null)
            {
                m_image_rect = _CalcImageRect(m_image.Size, cli);
                ImageAttributes ia = new ImageAttributes();
                // Gamma is applied only for positive values other than 1.0, so 0 or 1.0 leaves the
                // image unchanged.
                if (m_param.SlideGamma > 0 && m_param.SlideGamma != 1.0)
                    ia.SetGamma((float)m_param.SlideGamma);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(m_image, m_image_rect, 0, 0, m_image.Width, m_image.Height, GraphicsUnit.Pixel, ia);
                ia.Dispose();
            }
            g.Dispose();
            return canvas;
        }

        //=======================================================================
        // イメージの表示位置とサイズを求める
        //=======================================================================
        private Rectangle _CalcImageRect(Size imsize, Size clisize)
        {
            Size newsize = imsize;
            // Only SlideZoom 1 resizes through CalcShrinkageSize; any other value keeps the
            // original pixel size.
            if (m_param.SlideZoom == 1)
            {
                CiImaging.CalcShrinkageSize(imsize, clisize, out newsize);
            }
            Point pt = Point.Empty;
            // Centring can give negative offsets. An 800-pixel-wide image in a 640-pixel client
            // starts at x = (640 - 800) / 2 = -80, so both sides are cropped evenly. Otherwise the
            // image sits at the top-left corner.
            if (m_param.SlideCenter != 0)
                pt = new Point((clisize.Width - newsize.Width) / 2, (clisize.Height - newsize.Height) / 2);
            return new Rectangle(pt, newsize);
        }

        //=======================================================================
        // 明るさと不透明度を指定して描画する
        //=======================================================================
        private void _DrawFaded(Graphics g, Bitmap bmp, Rectangle rect, float brightness, float alpha)
        {
            // A new ColorMatrix is the identity, so only the RGB diagonal is scaled by brightness
            // and the alpha entry by alpha. A brightness of 0.5 halves each channel.
            ColorMatrix cm = new ColorMatrix();
            cm.Matrix00 = brightness;
            cm.Matrix11 = brightness;
            cm.Matrix22 = brightness;
            cm.Matrix33 = alpha;
            ImageAttributes ia = new ImageAttributes();
            ia.SetColorMatrix(cm);
            // Source and destination rectangles are the same, so the part of bmp under rect is
            // drawn in place without scaling.
            g.DrawImage(bmp, rect, rect.X, rect.Y, rect.Width, rect.Height, GraphicsUnit.Pixel, ia);
            ia.Dispose();
        }

        //=======================================================================
        // モザイクの段階に合わせた縮小イメージを作成する
        //=======================================================================
        private void _MakeMosaic()
        {
            if (m_effect != 5) { return; }
            if (m_mosaic != null) { m_mosaic.Dispose(); }
            // 粗いブロックから細かいブロックへ (256,128,...,2)
            int block = 1 << (m_effect_steps - m_effect_step);
            Rectangle r = m_image_rect;
            // Rounding up keeps partial blocks at the edges, and Math.Max keeps at least one pixel
            // each way. A 1000 × 700 area at block 256 becomes 4 × 3 pixels.
            m_mosaic = new Bitmap(Math.Max(1, (r.Width + block - 1) / block),
                                  Math.Max(1, (r.Height + block - 1) / block));
            Graphics g = Graphics.FromImage(m_mosaic);
            g.InterpolationMode = InterpolationMode.HighQualityBilinear;
            // Only the image rectangle of the new canvas is sampled, and it is squeezed into the
            // small bitmap.
            g.DrawImage(m_canvas, new Rectangle(0, 0, m_mosaic.Width, m_mosaic.Height),
                        r.X, r.Y, r.Width, r.Height, GraphicsUnit.Pixel);
            g.Dispose();
        }

        //=======================================================================
        // 前の要素を計算して表示位置決め
        //=======================================================================
        private bool _CalcIndexPrev()
        {
            // With three items, index 0 becomes 2. Without looping it still moves to 2 but returns
            // false, so the caller closes.
            if (--m_current_index < 0) // 0-originなので-1になったら
            {
                m_current_index = m_cis.Length - 1; // 末尾にする
                if (m_param.SlideLoop == 0)
                {
                    return false; // Loopしないのならここまで
                }
            }
            return true;
        }

        //=====================================================================
        // 次の要素を計算して表示位置決め
        //=====================================================================
        private bool _CalcIndexNext()
        {
            // With three items, index 2 becomes 0. Without looping it returns false after
            // resetting to 0.
            if (++m_current_index >= m_cis.Length) // 範囲外になったら
            {
                m_current_index = 0; // 先頭にする
                if (m_param.SlideLoop == 0)
                {
                    return false; // Loopしないのならここまで
                }
            }
            return true;
        }
        #endregion

        #region デザイナーサポート
        //=======================================================================
        // 後片付けに必要なリソースをすべてクリーンアップする
        //=======================================================================
        protected override void Dispose(bool disposing)
        {
            // components owns both timers, so disposing it also disposes them.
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
            this.timer_slide = new System.Windows.Forms.Timer(this.components);
            this.timer_effect = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer_slide
            // 
            this.timer_slide.Tick += new System.EventHandler(this.timer_slide_Tick);
            // 
            // timer_effect
            // 
            this.timer_effect.Tick += new System.EventHandler(this.timer_effect_Tick);
            // 
            // FormPlayImage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.DoubleBuffered = true;
            this.Name = "FormPlayImage";
            this.Text = "カタログマネージャ スライドショー";
            this.Shown += new System.EventHandler(this.FormPlayImage_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPlayImage_FormClosed);
            this.SizeChanged += new System.EventHandler(this.FormPlayImage_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormPlayImage_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FormPlayImage_MouseClick);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Container passed to both timers' constructors, so both are released together with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Timer               timer_slide;
        private Timer               timer_effect;
        #endregion
    }
}
