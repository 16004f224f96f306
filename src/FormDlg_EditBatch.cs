/*
 * Modal dialog that collects a search string, a replacement string and an item range for a batch
 * path replacement. The caller sets zero-based IndexFrom and IndexTo before showing it. Load turns
 * them into one-based spinner bounds and values, and OK converts the spinners back to zero-based
 * and writes them into the same properties. The dialog itself changes no items; the caller applies
 * the replacement.
 */
namespace Priverix {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Factory7;
    using Factory7.Win32;


    /// <summary>
    /// オリジナルファイルのパスを一括置換するダイアログ。
    /// 項目番号は内部では0から、画面上は1から数える。
    /// </summary>
    public class FormDlg_EditBatch : Form{
        public string PathBefore {
            get { return txt_before.Text; }
            set { txt_before.Text = value; }
        }
        public string PathAfter {
            get { return txt_after.Text; }
            set { txt_after.Text = value; }
        }
        /// <summary>
        /// IndexTo + 1 set by the caller is the upper limit of both numbers on Load.
        /// On OK they are read back as the user set them.
        /// </summary>
        public int IndexFrom {
            get { return m_index_from; }
            set { m_index_from = value; }
        }
        public int IndexTo {
            get { return m_index_to; }
            set { m_index_to = value; }
        }

        int m_index_from;
        int m_index_to;

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txt_before;
        private Label label2;
        private TextBox txt_after;
        private Label label3;
        private NumericUpDown nud_from;
        private Label label4;
        private NumericUpDown nud_to;
        private Button btn_ok;
        private Button btn_cancel;

        public FormDlg_EditBatch() {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            m_index_from = 0;
            m_index_to = 0;
        }

        private void FormDlg_EditBatch_Load(object sender, EventArgs e) {
            // 範囲は 1 .. 最終項目
            nud_from.Minimum = 1;
            // Both spinners get the same bounds and are read back independently, so a caller must
            // not assume From ≤ To.
            nud_from.Maximum = m_index_to + 1;
            nud_to.Minimum = 1;
            nud_to.Maximum = m_index_to + 1;
            // Value is assigned after Minimum and Maximum because NumericUpDown throws if Value
            // falls outside them. This requires 0 ≤ IndexFrom ≤ IndexTo; with IndexTo 9 the
            // maximum is 10.
            nud_from.Value = m_index_from + 1;
            nud_to.Value = m_index_to + 1;
        }

        private void btn_ok_Click(object sender, EventArgs e) {
            // 空の文字列は置換できない
            if (txt_before.Text == "") {
                // The dialog stays open with focus back in the box. An empty replacement text is
                // accepted.
                CsWin32.CsBeep(MbSounds.MB_ICONEXCLAMATION);
                txt_before.Focus();
                return;
            }
            // Spinner value 1 maps back to index 0.
            m_index_from = (int)nud_from.Value - 1;
            m_index_to = (int)nud_to.Value - 1;
            this.DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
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
            this.label1 = new System.Windows.Forms.Label();
            this.txt_before = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_after = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nud_from = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nud_to = new System.Windows.Forms.NumericUpDown();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nud_from)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_to)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "置換前の文字列:";
            // 
            // txt_before
            // 
            this.txt_before.Location = new System.Drawing.Point(8, 28);
            this.txt_before.Name = "txt_before";
            this.txt_before.Size = new System.Drawing.Size(464, 19);
            this.txt_before.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "置換後の文字列:";
            // 
            // txt_after
            // 
            this.txt_after.Location = new System.Drawing.Point(8, 76);
            this.txt_after.Name = "txt_after";
            this.txt_after.Size = new System.Drawing.Size(464, 19);
            this.txt_after.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "対象の項目:";
            // 
            // nud_from
            // 
            this.nud_from.Location = new System.Drawing.Point(96, 108);
            this.nud_from.Name = "nud_from";
            this.nud_from.Size = new System.Drawing.Size(80, 19);
            this.nud_from.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(184, 112);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "～";
            // 
            // nud_to
            // 
            this.nud_to.Location = new System.Drawing.Point(208, 108);
            this.nud_to.Name = "nud_to";
            this.nud_to.Size = new System.Drawing.Size(80, 19);
            this.nud_to.TabIndex = 7;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(316, 144);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 8;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(397, 144);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 9;
            this.btn_cancel.Text = "キャンセル";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // FormDlg_EditBatch
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(480, 176);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.nud_to);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nud_from);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txt_after);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_before);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDlg_EditBatch";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "パスの一括置換";
            this.Load += new System.EventHandler(this.FormDlg_EditBatch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nud_from)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_to)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
