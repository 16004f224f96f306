/*
 * Shows a small progress dialog during long work. The caller sets the label texts, the bar style,
 * the range and the value, and can hide the abort button. Pressing abort raises AbortButtonClick
 * with this form as sender; the form does not close itself. ChaseParent centres the dialog on its
 * owner when it loads, and the caller can call it again later.
 */
namespace Priverix {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;


    /// <summary>
    /// バックグラウンド処理中に表示するモードレスの経過表示画面。
    /// 閉じるのはプログラム（Close）からのみ。
    /// </summary>
    public class FormWorker : Form {

        public delegate void AbortButtonClickEventHandler(object sender, EventArgs e);
        /// <summary>
        /// 中断ボタンのクリック。senderはこのFormWorker。
        /// </summary>
        public event AbortButtonClickEventHandler AbortButtonClick;

        /// <summary>
        /// The form never reads this value; callers use it to tag which piece of work the dialog
        /// belongs to.
        /// </summary>
        public int WorkID { get { return m_workid; } set { m_workid = value; } }
        public string FixedText { set { lbl_fixed.Text = value; } }
        public string VariableText { set { lbl_variable.Text = value; } }
        public ProgressBarStyle BarStyle { set { progressBar1.Style = value; } }
        public bool VisibleAbortButton { set { btn_abort.Visible = value; } }

        int m_workid;
        private System.ComponentModel.IContainer components = null;
        private Label lbl_fixed;
        private Label lbl_variable;
        private ProgressBar progressBar1;
        private Button btn_abort;

        public FormWorker() {
            InitializeComponent();
            m_workid = 0;
        }

        public void ResetProgressbar(int min, int max) {
            progressBar1.Minimum = min;
            progressBar1.Maximum = max;
            // The bar restarts empty at the new minimum.
            progressBar1.Value = min;
        }

        public void SetProgressbarValue(int value) {
            // ProgressBar rejects a value outside Minimum to Maximum with
            // ArgumentOutOfRangeException.
            progressBar1.Value = value;
        }

        /// <summary>
        /// オーナー画面の中央に移動する
        /// </summary>
        public void ChaseParent() {
            // Without an owner the location is left unchanged.
            if (this.Owner == null) return;
            Rectangle rc = this.Owner.Bounds;
            // Centres the outer bounds: an owner at Left 100 and 800 wide with a form 460 wide
            // gives x = 100 + 170 = 270. StartPosition Manual keeps this location.
            this.Location = new Point(rc.Left + (rc.Width - this.Width) / 2,
                                      rc.Top + (rc.Height - this.Height) / 2);
        }

        private void FormWorker_Load(object sender, EventArgs e) {
            ChaseParent();
        }

        private void btn_abort_Click(object sender, EventArgs e) {
            // With no subscribers the click does nothing.
            if (AbortButtonClick != null) {
                AbortButtonClick(this, e);
            }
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
            this.lbl_fixed = new System.Windows.Forms.Label();
            this.lbl_variable = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btn_abort = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_fixed
            // 
            this.lbl_fixed.AutoSize = true;
            this.lbl_fixed.Location = new System.Drawing.Point(10, 10);
            this.lbl_fixed.Name = "lbl_fixed";
            this.lbl_fixed.Size = new System.Drawing.Size(90, 12);
            this.lbl_fixed.TabIndex = 0;
            this.lbl_fixed.Text = "処理中ファイル:";
            this.lbl_fixed.UseMnemonic = false;
            // 
            // lbl_variable
            // 
            this.lbl_variable.AutoEllipsis = true;
            this.lbl_variable.Location = new System.Drawing.Point(10, 28);
            this.lbl_variable.Name = "lbl_variable";
            this.lbl_variable.Size = new System.Drawing.Size(420, 16);
            this.lbl_variable.TabIndex = 1;
            this.lbl_variable.UseMnemonic = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(10, 50);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(420, 20);
            this.progressBar1.TabIndex = 2;
            // 
            // btn_abort
            // 
            this.btn_abort.Location = new System.Drawing.Point(180, 80);
            this.btn_abort.Name = "btn_abort";
            this.btn_abort.Size = new System.Drawing.Size(80, 24);
            this.btn_abort.TabIndex = 3;
            this.btn_abort.Text = "中断";
            this.btn_abort.UseVisualStyleBackColor = true;
            this.btn_abort.Click += new System.EventHandler(this.btn_abort_Click);
            // 
            // FormWorker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Text = "処理中・・・";
            this.ClientSize = new System.Drawing.Size(440, 114);
            this.ControlBox = false;
            this.Controls.Add(this.btn_abort);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lbl_variable);
            this.Controls.Add(this.lbl_fixed);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWorker";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.FormWorker_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
