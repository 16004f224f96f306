/*
 * Shows one bitmap on a borderless black window. Paint recomputes the target rectangle from the
 * current client size on every repaint, and ResizeRedraw makes a resize trigger a repaint.
 * KeyPreview lets the form see Escape, and FormClosed releases the bitmap it was given.
 */
namespace Priverix {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;


    /// <summary>
    /// 内部画像ビューア。黒背景の中央に画像を表示する。
    /// origin が false なら画面に収まるよう縮小し、true なら原寸で表示する。
    /// Esc またはクリックで閉じる。表示する Bitmap はこのフォームが破棄する。
    /// </summary>
    public class FormView : Form {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set to null after disposal. Paint checks for that and draws nothing.
        /// </summary>
        Bitmap m_bmp;
        bool m_origin;

        public FormView(Bitmap bmp, bool origin) {
            InitializeComponent();
            m_bmp = bmp;
            m_origin = origin;
        }

        private void FormView_Paint(object sender, PaintEventArgs e) {
            if (m_bmp == null) {
                return;
            }
            // The rectangle depends on ClientSize, so it is computed each time rather than cached.
            Rectangle rc = _CalcDrawRect();
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            e.Graphics.DrawImage(m_bmp, rc);
        }

        private void FormView_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                Close();
            }
        }

        private void FormView_MouseClick(object sender, MouseEventArgs e) {
            Close();
        }

        private void FormView_FormClosed(object sender, FormClosedEventArgs e) {
            if (m_bmp != null) {
                m_bmp.Dispose();
                m_bmp = null;
            }
        }

        Rectangle _CalcDrawRect() {
            Size cli = this.ClientSize;
            Size sz = m_bmp.Size;
            if (!m_origin) {
                // Only the fit mode goes through CalcShrinkageSize; the original-size mode keeps
                // the bitmap's own size.
                CiImaging.CalcShrinkageSize(m_bmp.Size, cli, out sz);
            }
            // In original-size mode, a bitmap larger than the client gets negative offsets. A
            // 1000-pixel-wide bitmap in 640 pixels starts at x = -180 and is cropped on both
            // sides.
            return new Rectangle((cli.Width - sz.Width) / 2, (cli.Height - sz.Height) / 2, sz.Width, sz.Height);
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ){
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // FormView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "FormView";
            this.ResizeRedraw = true;
            this.Text = "カタログマネージャ5";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormView_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormView_KeyDown);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FormView_MouseClick);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormView_FormClosed);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
