/*
 * Modal editor for one catalog item. The caller sets the type, position, count, file name and
 * comment, shows the dialog, then reads back the text boxes and ResultCode. Every action button
 * closes with DialogResult.OK, so ResultCode, not the dialog result, tells which action was
 * chosen. The image-file and batch actions only report their codes and leave the follow-up work to
 * the caller.
 */
namespace Priverix {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;


    /// <summary>
    /// カタログ項目の編集ダイアログ。
    /// OKで 1、クリップボードの画像で 2、画像ファイルで 3、パスの一括置換で 4
    /// キャンセルは DialogResult.Cancel
    /// </summary>
    public class FormDlg_Edit : Form{
        public CiTypes CiType { set { lbl_type.Text = "種別: " + _GetTypeName(value); } }
        /// <summary>
        /// Index and count each refresh the label, so they can be set in either order.
        /// </summary>
        public int CiItemIndex { set { m_index = value; _UpdateIndexLabel(); } }
        public int CiItemCount { set { m_count = value; _UpdateIndexLabel(); } }
        public string OriginalFilename {
            get { return txt_filename.Text; }
            set { txt_filename.Text = value; }
        }
        public string Comment {
            get { return txt_comment.Text; }
            set { txt_comment.Text = value; }
        }
        public int ResultCode { get { return m_result_code; } }
        /// <summary>
        /// This is a copy made by the clipboard button, and nothing in this class disposes it, so
        /// it passes to the caller.
        /// </summary>
        public Bitmap ClipboardBitmap { get { return m_clip_bitmap; } }

        int m_index;
        int m_count;
        /// <summary>
        /// Stays 0 when the dialog closes by Cancel, by Escape (the cancel button) or by the title
        /// bar.
        /// </summary>
        int m_result_code;
        Bitmap m_clip_bitmap;

        private System.ComponentModel.IContainer components = null;
        private Label lbl_index;
        private Label lbl_type;
        private Label lbl_sep1;
        private Label label1;
        private TextBox txt_filename;
        private Button btn_browse;
        private Label label2;
        private TextBox txt_comment;
        private Label lbl_sep2;
        private Button btn_clip;
        private Button btn_imgfile;
        private Button btn_batch;
        private Button btn_ok;
        private Button btn_cancel;

        public FormDlg_Edit() {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            m_result_code = 0;
            m_clip_bitmap = null;
        }

        private void FormDlg_Edit_Load(object sender, EventArgs e) {
            // クリップボードに画像がある時だけ有効
            btn_clip.Enabled = Clipboard.ContainsImage();
        }

        private void btn_browse_Click(object sender, EventArgs e) {
            // オリジナルファイルを選び直す
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = CiData.GetAddItemFilter();
            // An empty box skips the folder lookup. If the folder no longer exists, the file
            // dialog opens at its default folder.
            if (txt_filename.Text != "") {
                string dir = Path.GetDirectoryName(txt_filename.Text);
                if (Directory.Exists(dir)) {
                    ofd.InitialDirectory = dir;
                }
            }
            if (ofd.ShowDialog(this) == DialogResult.OK) {
                txt_filename.Text = ofd.FileName;
            }
            ofd.Dispose();
        }

        private void btn_ok_Click(object sender, EventArgs e) {
            m_result_code = 1;
            // On a modal form, setting DialogResult closes the form, so no Close call is needed.
            this.DialogResult = DialogResult.OK;
        }

        private void btn_clip_Click(object sender, EventArgs e) {
            // クリップボードの画像をサムネイルにする
            Image img = null;
            try {
                img = Clipboard.GetImage();
            } catch (Exception) {
                // 読み取れない画像は無いものとする
            }
            if (img != null) {
                // The image is copied into a new Bitmap before the clipboard image is disposed, so
                // the stored bitmap stays usable.
                m_clip_bitmap = new Bitmap(img);
                img.Dispose();
            }
            // Code 2 is set even when no image was obtained, and ClipboardBitmap is then null, so
            // callers must check it.
            m_result_code = 2;
            this.DialogResult = DialogResult.OK;
        }

        private void btn_imgfile_Click(object sender, EventArgs e) {
            // ファイルの選択は呼び出し側で行う
            m_result_code = 3;
            this.DialogResult = DialogResult.OK;
        }

        private void btn_batch_Click(object sender, EventArgs e) {
            m_result_code = 4;
            this.DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        void _UpdateIndexLabel() {
            // The zero-based index is shown one-based: index 4 with count 10 shows 5 / 10.
            lbl_index.Text = "項目 " + (m_index + 1).ToString() + " / " + m_count.ToString();
        }

        /// <summary>
        /// FF_AUDIO_MAX and FF_MOVIE_MAX match no case and give 不明. The MIN members have the same
        /// values as FF_JPG, FF_MIDI and FF_EXT_MOVIE, so they get those labels.
        /// </summary>
        static string _GetTypeName(CiTypes ct) {
            switch (ct) {
                case CiTypes.FF_JPG:        return "画像 (JPG)";
                case CiTypes.FF_DIB:        return "画像 (BMP)";
                case CiTypes.FF_TGA:        return "画像 (TGA)";
                case CiTypes.FF_PCD:        return "画像 (PCD)";
                case CiTypes.FF_MAG:        return "画像 (MAG)";
                case CiTypes.FF_Q0:         return "画像 (Q0)";
                case CiTypes.FF_RAW:        return "画像 (RAW)";
                case CiTypes.FF_GIF:        return "画像 (GIF)";
                case CiTypes.FF_PNG:        return "画像 (PNG)";
                case CiTypes.FF_WMF:        return "画像 (WMF)";
                case CiTypes.FF_MIDI:       return "音楽 (MIDI)";
                case CiTypes.FF_WAVE:       return "音楽 (WAV)";
                case CiTypes.FF_EXT_SOUND:  return "音楽 (AIFF)";
                case CiTypes.FF_RAM:        return "音楽 (RAM)";
                case CiTypes.FF_ABS:        return "音楽 (ABS)";
                case CiTypes.FF_MP3:        return "音楽 (MP3)";
                case CiTypes.FF_M3U:        return "音楽 (M3U)";
                case CiTypes.FF_WMA:        return "音楽 (WMA)";
                case CiTypes.FF_EXT_MOVIE:  return "映像 (AVI)";
                case CiTypes.FF_MPG:        return "映像 (MPG)";
                case CiTypes.FF_MOV:        return "映像 (MOV)";
                case CiTypes.FF_WMV:        return "映像 (WMV)";
                case CiTypes.FF_WPL:        return "映像 (WPL)";
                case CiTypes.FF_RM:         return "映像 (RM)";
                case CiTypes.FF_DIVX:       return "映像 (DIVX)";
                case CiTypes.FF_MP4:        return "映像 (MP4)";
                case CiTypes.FF_CAT:        return "カタログ (CMN)";
                default:                    return "不明";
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

        /// <summary>
        /// Enter triggers btn_ok and Escape triggers btn_cancel through AcceptButton and
        /// CancelButton. The Load handler is attached here, so the clipboard check runs before the
        /// form first appears.
        /// </summary>
        private void InitializeComponent() {
            this.lbl_index = new System.Windows.Forms.Label();
            this.lbl_type = new System.Windows.Forms.Label();
            this.lbl_sep1 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_filename = new System.Windows.Forms.TextBox();
            this.btn_browse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_comment = new System.Windows.Forms.TextBox();
            this.lbl_sep2 = new System.Windows.Forms.Label();
            this.btn_clip = new System.Windows.Forms.Button();
            this.btn_imgfile = new System.Windows.Forms.Button();
            this.btn_batch = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_index
            // 
            this.lbl_index.Location = new System.Drawing.Point(8, 10);
            this.lbl_index.Name = "lbl_index";
            this.lbl_index.Size = new System.Drawing.Size(180, 16);
            this.lbl_index.TabIndex = 0;
            this.lbl_index.Text = "項目 0 / 0";
            // 
            // lbl_type
            // 
            this.lbl_type.Location = new System.Drawing.Point(200, 10);
            this.lbl_type.Name = "lbl_type";
            this.lbl_type.Size = new System.Drawing.Size(312, 16);
            this.lbl_type.TabIndex = 1;
            this.lbl_type.Text = "種別:";
            // 
            // lbl_sep1
            // 
            this.lbl_sep1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_sep1.Location = new System.Drawing.Point(8, 32);
            this.lbl_sep1.Name = "lbl_sep1";
            this.lbl_sep1.Size = new System.Drawing.Size(504, 2);
            this.lbl_sep1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "オリジナルファイル名:";
            // 
            // txt_filename
            // 
            this.txt_filename.Location = new System.Drawing.Point(8, 60);
            this.txt_filename.Name = "txt_filename";
            this.txt_filename.Size = new System.Drawing.Size(420, 19);
            this.txt_filename.TabIndex = 4;
            // 
            // btn_browse
            // 
            this.btn_browse.Location = new System.Drawing.Point(436, 58);
            this.btn_browse.Name = "btn_browse";
            this.btn_browse.Size = new System.Drawing.Size(76, 23);
            this.btn_browse.TabIndex = 5;
            this.btn_browse.Text = "参照...";
            this.btn_browse.UseVisualStyleBackColor = true;
            this.btn_browse.Click += new System.EventHandler(this.btn_browse_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "コメント:";
            // 
            // txt_comment
            // 
            this.txt_comment.Location = new System.Drawing.Point(8, 108);
            this.txt_comment.Multiline = true;
            this.txt_comment.Name = "txt_comment";
            this.txt_comment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_comment.Size = new System.Drawing.Size(504, 64);
            this.txt_comment.TabIndex = 7;
            // 
            // lbl_sep2
            // 
            this.lbl_sep2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_sep2.Location = new System.Drawing.Point(8, 182);
            this.lbl_sep2.Name = "lbl_sep2";
            this.lbl_sep2.Size = new System.Drawing.Size(504, 2);
            this.lbl_sep2.TabIndex = 8;
            // 
            // btn_clip
            // 
            this.btn_clip.Location = new System.Drawing.Point(8, 192);
            this.btn_clip.Name = "btn_clip";
            this.btn_clip.Size = new System.Drawing.Size(300, 23);
            this.btn_clip.TabIndex = 9;
            this.btn_clip.Text = "クリップボードの画像をサムネイルにする";
            this.btn_clip.UseVisualStyleBackColor = true;
            this.btn_clip.Click += new System.EventHandler(this.btn_clip_Click);
            // 
            // btn_imgfile
            // 
            this.btn_imgfile.Location = new System.Drawing.Point(8, 221);
            this.btn_imgfile.Name = "btn_imgfile";
            this.btn_imgfile.Size = new System.Drawing.Size(300, 23);
            this.btn_imgfile.TabIndex = 10;
            this.btn_imgfile.Text = "画像ファイルをサムネイルにする...";
            this.btn_imgfile.UseVisualStyleBackColor = true;
            this.btn_imgfile.Click += new System.EventHandler(this.btn_imgfile_Click);
            // 
            // btn_batch
            // 
            this.btn_batch.Location = new System.Drawing.Point(8, 250);
            this.btn_batch.Name = "btn_batch";
            this.btn_batch.Size = new System.Drawing.Size(300, 23);
            this.btn_batch.TabIndex = 11;
            this.btn_batch.Text = "パスの一括置換...";
            this.btn_batch.UseVisualStyleBackColor = true;
            this.btn_batch.Click += new System.EventHandler(this.btn_batch_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(356, 250);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 12;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(437, 250);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 13;
            this.btn_cancel.Text = "キャンセル";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // FormDlg_Edit
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(520, 283);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_batch);
            this.Controls.Add(this.btn_imgfile);
            this.Controls.Add(this.btn_clip);
            this.Controls.Add(this.lbl_sep2);
            this.Controls.Add(this.txt_comment);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btn_browse);
            this.Controls.Add(this.txt_filename);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_sep1);
            this.Controls.Add(this.lbl_type);
            this.Controls.Add(this.lbl_index);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDlg_Edit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "項目の編集";
            this.Load += new System.EventHandler(this.FormDlg_Edit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
