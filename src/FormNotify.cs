/*
 * Lists error messages next to the file each concerns. The caller sets the note, the list and
 * whether the mark button shows, then opens the form: mark returns OK, close or Escape returns
 * Cancel.
 */
namespace Priverix {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;


    /// <summary>
    /// 処理中に発生したエラーの一覧を表示するダイアログ。
    /// マークで OK、閉じるで Cancel
    /// </summary>
    public class FormNotify : Form {

        public string NotifyNote { set { lbl_note.Text = value; } }
        /// <summary>
        /// Setting this replaces every row. Rows set before the form loads get the file name column
        /// sized to them by the load handler.
        /// </summary>
        public List<ResultNotify> NotifyList { set { _SetNotifyList(value); } }
        public bool MarkButtonVisible { set { btn_mark.Visible = value; } }

        private System.ComponentModel.IContainer components = null;
        private Label lbl_note;
        private ListView lvw_notify;
        private ColumnHeader col_message;
        private ColumnHeader col_filename;
        private Button btn_mark;
        private Button btn_close;

        public FormNotify() {
            InitializeComponent();
        }

        private void FormNotify_Load(object sender, EventArgs e) {
            // ファイル名の列は最も長いパスに合わせる
            if (lvw_notify.Items.Count > 0) {
                // Column 1 is the file name column. It is sized to its widest entry, then kept at
                // least 200 pixels wide.
                lvw_notify.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
                if (col_filename.Width < 200) col_filename.Width = 200;
            }
        }

        void _SetNotifyList(List<ResultNotify> list) {
            lvw_notify.BeginUpdate();
            // Old rows are cleared, so each set shows only the given list. A null list throws in
            // the foreach.
            lvw_notify.Items.Clear();
            foreach (ResultNotify rn in list) {
                ListViewItem lvi = new ListViewItem(rn.Message);
                lvi.SubItems.Add(rn.OriginalFilename);
                lvw_notify.Items.Add(lvi);
            }
            lvw_notify.EndUpdate();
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
            this.lbl_note = new System.Windows.Forms.Label();
            this.lvw_notify = new System.Windows.Forms.ListView();
            this.col_message = new System.Windows.Forms.ColumnHeader();
            this.col_filename = new System.Windows.Forms.ColumnHeader();
            this.btn_mark = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_note
            // 
            this.lbl_note.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_note.Location = new System.Drawing.Point(10, 10);
            this.lbl_note.Name = "lbl_note";
            this.lbl_note.Size = new System.Drawing.Size(580, 28);
            this.lbl_note.TabIndex = 0;
            this.lbl_note.Text = "以下のエラーが発生しました。";
            this.lbl_note.UseMnemonic = false;
            // 
            // lvw_notify
            // 
            this.lvw_notify.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvw_notify.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_message,
            this.col_filename});
            this.lvw_notify.FullRowSelect = true;
            this.lvw_notify.GridLines = true;
            this.lvw_notify.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvw_notify.HideSelection = false;
            this.lvw_notify.Location = new System.Drawing.Point(10, 42);
            this.lvw_notify.MultiSelect = false;
            this.lvw_notify.Name = "lvw_notify";
            this.lvw_notify.Size = new System.Drawing.Size(580, 236);
            this.lvw_notify.TabIndex = 1;
            this.lvw_notify.UseCompatibleStateImageBehavior = false;
            this.lvw_notify.View = System.Windows.Forms.View.Details;
            // 
            // col_message
            // 
            this.col_message.Text = "内容";
            this.col_message.Width = 220;
            // 
            // col_filename
            // 
            this.col_filename.Text = "ファイル名";
            this.col_filename.Width = 340;
            // 
            // btn_mark
            // 
            this.btn_mark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_mark.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_mark.Location = new System.Drawing.Point(424, 288);
            this.btn_mark.Name = "btn_mark";
            this.btn_mark.Size = new System.Drawing.Size(80, 24);
            this.btn_mark.TabIndex = 2;
            this.btn_mark.Text = "マーク";
            this.btn_mark.UseVisualStyleBackColor = true;
            // 
            // btn_close
            // 
            this.btn_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_close.Location = new System.Drawing.Point(510, 288);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(80, 24);
            this.btn_close.TabIndex = 3;
            this.btn_close.Text = "閉じる";
            this.btn_close.UseVisualStyleBackColor = true;
            // 
            // FormNotify
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(600, 322);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_mark);
            this.Controls.Add(this.lvw_notify);
            this.Controls.Add(this.lbl_note);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(360, 200);
            this.Name = "FormNotify";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "エラー一覧";
            this.Load += new System.EventHandler(this.FormNotify_Load);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
