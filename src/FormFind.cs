/*
 * Modeless find window that holds no search logic. Its next and previous buttons raise FindRequest
 * with the combo box text, the flags built from the check boxes, and the direction. The owner
 * fills the history through TextList and reads or sets Condition, which maps each FindCondition
 * flag to one check box in both directions. Escape triggers the close button, which closes the
 * window.
 */
namespace Priverix {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;


    /// <summary>
    /// 検索ダイアログ（モードレス）。
    /// 次を検索／前を検索で FindRequest を発生させる。
    /// </summary>
    public class FormFind : Form {
        public delegate void FindRequestEventHandler(object sender, string findstr, FindCondition condition, bool forward);
        public event FindRequestEventHandler FindRequest;

        /// <summary>
        /// 過去の検索文字列（新しい順）
        /// </summary>
        public List<string> TextList {
            // Replaces the whole history list. The first entry becomes the edit text, and an empty
            // list clears it. Passing null throws in the foreach.
            set {
                cmb_findstr.Items.Clear();
                foreach (string se in value) {
                    cmb_findstr.Items.Add(se);
                }
                cmb_findstr.Text = (value.Count > 0) ? value[0] : "";
            }
        }

        public FindCondition Condition {
            // Built from the current check box state on each read, so it matches what the next
            // request will send.
            get { return _GetCondition(); }
            set { _SetCondition(value); }
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox cmb_findstr;
        private GroupBox grp_target;
        private CheckBox chk_comment;
        private CheckBox chk_title;
        private CheckBox chk_orgfname;
        private CheckBox chk_cignore;
        private CheckBox chk_marked;
        private Button btn_next;
        private Button btn_prev;
        private Button btn_close;

        public FormFind() {
            InitializeComponent();
        }

        private void FormFind_Shown(object sender, EventArgs e) {
            // Runs when the form is first shown, so typing replaces the previous search text at
            // once.
            cmb_findstr.Focus();
            cmb_findstr.SelectAll();
        }

        private void btn_next_Click(object sender, EventArgs e) {
            _RaiseFindRequest(true);
        }

        private void btn_prev_Click(object sender, EventArgs e) {
            _RaiseFindRequest(false);
        }

        private void btn_close_Click(object sender, EventArgs e) {
            Close();
        }

        void _RaiseFindRequest(bool forward) {
            // With no handler attached, pressing a find button does nothing.
            if (FindRequest != null) {
                // The text is sent as typed, even when empty. This form never adds it to the
                // history list.
                FindRequest(this, cmb_findstr.Text, _GetCondition(), forward);
            }
        }

        FindCondition _GetCondition() {
            // With every box cleared the result is 0, not FC_DEFAULT. For example, comment and
            // case-ignore checked give 0x01 | 0x08 = 0x09.
            FindCondition fc = 0;
            if (chk_comment.Checked) fc |= FindCondition.FC_COMMENT;
            if (chk_title.Checked) fc |= FindCondition.FC_TITLE;
            if (chk_orgfname.Checked) fc |= FindCondition.FC_ORGFNAME;
            if (chk_cignore.Checked) fc |= FindCondition.FC_CIGNORE;
            if (chk_marked.Checked) fc |= FindCondition.FC_MARKED;
            return fc;
        }

        void _SetCondition(FindCondition fc) {
            // Each flag drives one box, so setting FC_DEFAULT checks every box except the
            // marked-items box.
            chk_comment.Checked = (fc & FindCondition.FC_COMMENT) != 0;
            chk_title.Checked = (fc & FindCondition.FC_TITLE) != 0;
            chk_orgfname.Checked = (fc & FindCondition.FC_ORGFNAME) != 0;
            chk_cignore.Checked = (fc & FindCondition.FC_CIGNORE) != 0;
            chk_marked.Checked = (fc & FindCondition.FC_MARKED) != 0;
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

        /// <summary>
        /// StartPosition is Manual, so the window opens at its Location property. Enter triggers
        /// the forward search through AcceptButton.
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.cmb_findstr = new System.Windows.Forms.ComboBox();
            this.grp_target = new System.Windows.Forms.GroupBox();
            this.chk_comment = new System.Windows.Forms.CheckBox();
            this.chk_title = new System.Windows.Forms.CheckBox();
            this.chk_orgfname = new System.Windows.Forms.CheckBox();
            this.chk_cignore = new System.Windows.Forms.CheckBox();
            this.chk_marked = new System.Windows.Forms.CheckBox();
            this.btn_next = new System.Windows.Forms.Button();
            this.btn_prev = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.grp_target.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "検索する文字列:";
            // 
            // cmb_findstr
            // 
            this.cmb_findstr.FormattingEnabled = true;
            this.cmb_findstr.Location = new System.Drawing.Point(12, 30);
            this.cmb_findstr.Name = "cmb_findstr";
            this.cmb_findstr.Size = new System.Drawing.Size(300, 20);
            this.cmb_findstr.TabIndex = 1;
            // 
            // grp_target
            // 
            this.grp_target.Controls.Add(this.chk_comment);
            this.grp_target.Controls.Add(this.chk_title);
            this.grp_target.Controls.Add(this.chk_orgfname);
            this.grp_target.Location = new System.Drawing.Point(12, 60);
            this.grp_target.Name = "grp_target";
            this.grp_target.Size = new System.Drawing.Size(300, 48);
            this.grp_target.TabIndex = 2;
            this.grp_target.TabStop = false;
            this.grp_target.Text = "検索対象";
            // 
            // chk_comment
            // 
            this.chk_comment.AutoSize = true;
            this.chk_comment.Location = new System.Drawing.Point(12, 20);
            this.chk_comment.Name = "chk_comment";
            this.chk_comment.Size = new System.Drawing.Size(63, 16);
            this.chk_comment.TabIndex = 0;
            this.chk_comment.Text = "コメント";
            this.chk_comment.UseVisualStyleBackColor = true;
            // 
            // chk_title
            // 
            this.chk_title.AutoSize = true;
            this.chk_title.Location = new System.Drawing.Point(108, 20);
            this.chk_title.Name = "chk_title";
            this.chk_title.Size = new System.Drawing.Size(63, 16);
            this.chk_title.TabIndex = 1;
            this.chk_title.Text = "タイトル";
            this.chk_title.UseVisualStyleBackColor = true;
            // 
            // chk_orgfname
            // 
            this.chk_orgfname.AutoSize = true;
            this.chk_orgfname.Location = new System.Drawing.Point(204, 20);
            this.chk_orgfname.Name = "chk_orgfname";
            this.chk_orgfname.Size = new System.Drawing.Size(72, 16);
            this.chk_orgfname.TabIndex = 2;
            this.chk_orgfname.Text = "ファイル名";
            this.chk_orgfname.UseVisualStyleBackColor = true;
            // 
            // chk_cignore
            // 
            this.chk_cignore.AutoSize = true;
            this.chk_cignore.Location = new System.Drawing.Point(12, 118);
            this.chk_cignore.Name = "chk_cignore";
            this.chk_cignore.Size = new System.Drawing.Size(175, 16);
            this.chk_cignore.TabIndex = 3;
            this.chk_cignore.Text = "大文字と小文字を区別しない";
            this.chk_cignore.UseVisualStyleBackColor = true;
            // 
            // chk_marked
            // 
            this.chk_marked.AutoSize = true;
            this.chk_marked.Location = new System.Drawing.Point(12, 140);
            this.chk_marked.Name = "chk_marked";
            this.chk_marked.Size = new System.Drawing.Size(75, 16);
            this.chk_marked.TabIndex = 4;
            this.chk_marked.Text = "マーク項目";
            this.chk_marked.UseVisualStyleBackColor = true;
            // 
            // btn_next
            // 
            this.btn_next.Location = new System.Drawing.Point(324, 28);
            this.btn_next.Name = "btn_next";
            this.btn_next.Size = new System.Drawing.Size(88, 23);
            this.btn_next.TabIndex = 5;
            this.btn_next.Text = "次を検索";
            this.btn_next.UseVisualStyleBackColor = true;
            this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
            // 
            // btn_prev
            // 
            this.btn_prev.Location = new System.Drawing.Point(324, 57);
            this.btn_prev.Name = "btn_prev";
            this.btn_prev.Size = new System.Drawing.Size(88, 23);
            this.btn_prev.TabIndex = 6;
            this.btn_prev.Text = "前を検索";
            this.btn_prev.UseVisualStyleBackColor = true;
            this.btn_prev.Click += new System.EventHandler(this.btn_prev_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(324, 133);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(88, 23);
            this.btn_close.TabIndex = 7;
            this.btn_close.Text = "閉じる";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // FormFind
            // 
            this.AcceptButton = this.btn_next;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(424, 168);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_prev);
            this.Controls.Add(this.btn_next);
            this.Controls.Add(this.chk_marked);
            this.Controls.Add(this.chk_cignore);
            this.Controls.Add(this.grp_target);
            this.Controls.Add(this.cmb_findstr);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFind";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "検索";
            this.Shown += new System.EventHandler(this.FormFind_Shown);
            this.grp_target.ResumeLayout(false);
            this.grp_target.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
