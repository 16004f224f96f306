/*
 * Shows a modal dialog where the user picks, by checkbox, which file types to keep from a list of
 * entries supplied by the caller. The caller sets TargetFolder and EntriesIn before showing the
 * dialog. When the dialog is shown, each entry is classified with CiData.IsCiType; recognized
 * entries go into a work list and pre-check the box for their type. The group, all-on and all-off
 * buttons change only enabled boxes. OK and apply-to-all copy the work entries whose type is
 * checked into EntriesOut, and every closing button sets ResultCode for the caller to read
 * afterwards.
 */
namespace Priverix {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using Factory7;
    using Factory7.Win32;


    /// <summary>
    /// 処理対象のファイルタイプを選択するダイアログ。
    /// 設定は、プログラムから行う（対象CiType)
    /// OKで 1、以降全てOKで 2
    /// スキップで  0
    /// キャンセルで -1
    /// </summary>
    public class FormDlg_TypeSelect : Form{
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>

        private CheckBox [] m_cbox = new CheckBox [27];
        /// <summary>
        /// UseMnemonic is off on this label, so an ampersand in the folder name is shown literally,
        /// and AutoEllipsis truncates long names.
        /// </summary>
        public string TargetFolder { set { lbl_foldernm.Text = value; } }
        /// <summary>
        /// Must be set before the dialog is shown, because the Shown handler enumerates this array
        /// and a null value would make that foreach throw.
        /// </summary>
        public string[] EntriesIn {set { m_entries_in = value; }    }
        public int ResultCode { get { return m_result_code; }   } // OK->1+,SKIP=0,CANCEL=-1

        /// <summary>
        /// Stays empty unless OK or apply-to-all closes the dialog. The same list instance is
        /// returned each time, with entries in EntriesIn order and duplicates kept.
        /// </summary>
        public List<AddSpec> EntriesOut {get { return m_adspec_list; }   }
        string [] m_entries_in;
        /// <summary>
        /// Holds the types whose boxes were enabled and checked when OK or apply was clicked;
        /// _MakeCiTypeList fills it by appending.
        /// </summary>
        List<CiTypes> m_citype_list ;
        /// <summary>
        /// Holds every recognized entry paired with its type, including entries whose type checkbox
        /// is disabled.
        /// </summary>
        List<AddSpec> m_adspec_work;
        List<AddSpec> m_adspec_list;
        /// <summary>
        /// Starts at 0, so closing with the title-bar close box gives the same code as Skip,
        /// although DialogResult is then Cancel.
        /// </summary>
        int m_result_code;
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label lbl_foldernm;
        private Label lbl_sep1;
        private CheckBox chk_jpg;
        private CheckBox chk_bmp;
        private CheckBox chk_tga;
        private CheckBox chk_pcd;
        private CheckBox chk_mag;
        private CheckBox chk_q0;
        private Label lbl_sep2;
        private Button btn_ok;
        private Button btn_apply;
        private Button btn_skip;
        private Button btn_cancel;
        private Button btn_allon;
        private Button btn_alloff;
        private CheckBox chk_mid;
        private CheckBox chk_raw;
        private CheckBox chk_gif;
        private CheckBox chk_png;
        private CheckBox chk_wav;
        private CheckBox chk_aif;
        private CheckBox chk_ram;
        private CheckBox chk_abs;
        private CheckBox chk_mp3;
        private CheckBox chk_m3u;
        private CheckBox chk_wma;
        private CheckBox chk_avi;
        private CheckBox chk_mpg;
        private CheckBox chk_mov;
        private CheckBox chk_wmv;
        private CheckBox chk_wpl;
        private CheckBox chk_rm;
        private CheckBox chk_divx;
        private CheckBox chk_cmn;
        private Button btn_img;
        private Button btn_snd;
        private Button btn_mov;
        private Panel pnl_cbox;
        private CheckBox chk_wmf;
        private CheckBox chk_mp4;

        public FormDlg_TypeSelect() {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            // 結果保存用変数
            m_result_code = 0;
            m_citype_list = new List<CiTypes>();
            m_adspec_work = new List<AddSpec>();
            m_adspec_list = new List<AddSpec>();

            // checkboxの紐付け
            int i = 0;
            // The position in m_cbox is the index the Load handler relies on: 3 is PCD and 4 is
            // MAG, so reordering these rows changes which boxes get disabled. Each Tag stores the
            // CiTypes value that the other handlers cast back out.
            m_cbox[i] = chk_jpg; m_cbox[i++].Tag = CiTypes.FF_JPG; //JPG = image/jpeg
            m_cbox[i] = chk_bmp; m_cbox[i++].Tag = CiTypes.FF_DIB; //BMP ="image/bmp";
            m_cbox[i] = chk_tga; m_cbox[i++].Tag = CiTypes.FF_TGA; //TGA ="image/tga";
            m_cbox[i] = chk_pcd; m_cbox[i++].Tag = CiTypes.FF_PCD; //PCD ="image/pcd";
            m_cbox[i] = chk_mag; m_cbox[i++].Tag = CiTypes.FF_MAG; //MAG ="image/mag";
            m_cbox[i] = chk_q0; m_cbox[i++].Tag = CiTypes.FF_Q0; //Q0 = "image/Q0";
            m_cbox[i] = chk_raw; m_cbox[i++].Tag = CiTypes.FF_RAW; //RAW ="image/RAW";
            m_cbox[i] = chk_gif; m_cbox[i++].Tag = CiTypes.FF_GIF; //GIF ="image/gif";
            m_cbox[i] = chk_png; m_cbox[i++].Tag = CiTypes.FF_PNG; //PNG = "image/png";
            m_cbox[i] = chk_wmf; m_cbox[i++].Tag = CiTypes.FF_WMF; //WMF
            m_cbox[i] = chk_mid; m_cbox[i++].Tag = CiTypes.FF_MIDI; //MIDI = "video/midi";
            m_cbox[i] = chk_wav; m_cbox[i++].Tag = CiTypes.FF_WAVE; //WAVE ="audio/wav";
            m_cbox[i] = chk_aif; m_cbox[i++].Tag = CiTypes.FF_EXT_SOUND;   //AIFF = "audio/aiff";
            m_cbox[i] = chk_ram; m_cbox[i++].Tag = CiTypes.FF_RAM;   //RAM =  "audio/ram";
            m_cbox[i] = chk_abs; m_cbox[i++].Tag = CiTypes.FF_ABS;   //ABS = "audio/asx";
            m_cbox[i] = chk_mp3; m_cbox[i++].Tag = CiTypes.FF_MP3;   //MP3 =  "audio/mp3";
            m_cbox[i] = chk_m3u; m_cbox[i++].Tag = CiTypes.FF_M3U;   //M3U = "audio/m3u";
            m_cbox[i] = chk_wma; m_cbox[i++].Tag = CiTypes.FF_WMA;   //WMA =  "audio/wma";
            m_cbox[i] = chk_avi; m_cbox[i++].Tag = CiTypes.FF_EXT_MOVIE;  //AVI =  "video/avi";
            m_cbox[i] = chk_mpg; m_cbox[i++].Tag = CiTypes.FF_MPG;   //MPG =  "video/mpg";
            m_cbox[i] = chk_mov; m_cbox[i++].Tag = CiTypes.FF_MOV;   //MOV =  "video/mov";
            m_cbox[i] = chk_wmv; m_cbox[i++].Tag = CiTypes.FF_WMV;   //WMV =  "video/wmv";
            m_cbox[i] = chk_wpl; m_cbox[i++].Tag = CiTypes.FF_WPL;   //WPL =  "video/wpl";
            m_cbox[i] = chk_rm;  m_cbox[i++].Tag = CiTypes.FF_RM;   //RM =  "video/rm";
            m_cbox[i] = chk_divx; m_cbox[i++].Tag = CiTypes.FF_DIVX; //DIVX =  "video/divx";
            m_cbox[i] = chk_mp4; m_cbox[i++].Tag = CiTypes.FF_MP4; //MP4
            // This is the 27th assignment and fills the array exactly, so one more row would throw
            // IndexOutOfRangeException unless the array size is raised.
            m_cbox[i] = chk_cmn;  m_cbox[i++].Tag = CiTypes.FF_CAT;   //CATx = "cat5/sys";
        }

        /// <summary>
        /// Every handler below skips disabled boxes, so PCD and MAG can never be checked or reach
        /// EntriesOut.
        /// </summary>
        private void FormDlg_TypeSelect_Load(object sender, EventArgs e) {
            // 無効な選択肢を無効にする
            m_cbox[3].Enabled = false; // PCD
            m_cbox[4].Enabled = false; // MAG
        }

        private void FormDlg_TypeSelect_Shown(object sender, EventArgs e) {
            // チェックボックスの初期化
            CiTypes ct;
            foreach (string se in m_entries_in) {
                // Entries that resolve to CiTypes.FF_UNKNOWN are dropped here and can never reach
                // EntriesOut.
                ct = CiData.IsCiType(se);
                if (ct != CiTypes.FF_UNKNOWN){
                    m_adspec_work.Add(new AddSpec(ct, se));
                    // An entry checks every enabled box tagged with its type. An entry of a
                    // disabled type still enters the work list, but its box stays unchecked, so it
                    // is filtered out later. Example: two entries classified FF_JPG and one FF_PCD
                    // give three work items, but only the JPG box is checked.
                    for (int i = 0; i < m_cbox.Length; i++){
                        if (m_cbox[i].Enabled && 
                             ((CiTypes)m_cbox[i].Tag == ct))    {
                            m_cbox[i].Checked = true;
                        }
                    }
                }
            }
            // Beeps once, after the boxes have been pre-checked.
            CsWin32.CsBeep(MbSounds.MB_ICONINFORMATION);
        }

        private void btn_img_Click(object sender, EventArgs e) {
            // 画像系のチェックを入れる
            CiTypes ct;
            foreach (CheckBox se in m_cbox) {
                if (se.Enabled){
                    ct = (CiTypes)(se.Tag);
                    // Image membership comes from CiData.IsImageCiType, while the sound and movie
                    // buttons test enum ranges directly.
                    if (CiData.IsImageCiType(ct)) {
                        se.Checked = true;
                    }
                }
            }
        }

        private void btn_snd_Click(object sender, EventArgs e) {
            // 音楽系のチェックを入れる
            CiTypes ct;
            foreach (CheckBox se in m_cbox){
                if (se.Enabled){
                    ct =  (CiTypes)(se.Tag);
                    // This is an inclusive range test, so it relies on the audio CiTypes values
                    // lying numerically between FF_AUDIO_MIN and FF_AUDIO_MAX.
                    if ( ct >= CiTypes.FF_AUDIO_MIN &&
                         ct <= CiTypes.FF_AUDIO_MAX)    {
                        se.Checked = true;
                    }
                }
            }
        }

        private void btn_mov_Click(object sender, EventArgs e) {
            // 動画系のチェックを入れる
            CiTypes ct;
            foreach (CheckBox se in m_cbox){
                if (se.Enabled){
                    ct =  (CiTypes)(se.Tag);
                    // Works like the sound test, using the inclusive FF_MOVIE_MIN to FF_MOVIE_MAX
                    // range.
                    if ( ct >= CiTypes.FF_MOVIE_MIN &&
                         ct <= CiTypes.FF_MOVIE_MAX)    {
                        se.Checked = true;
                    }
                }
            }
        }

        private void btn_allon_Click(object sender, EventArgs e) {
            // チェックを全部付ける
            foreach (CheckBox se in m_cbox){
                // Only enabled boxes change, so PCD and MAG stay unchecked.
                if (se.Enabled)    {
                    se.Checked = true;
                }
            }
        }

        private void btn_alloff_Click(object sender, EventArgs e) {
            // チェックを全部解除する
            foreach (CheckBox se in m_cbox)            {
                if (se.Enabled) {
                    se.Checked = false;
                }
            }
        }

        private void btn_ok_Click(object sender, EventArgs e) {
            // The checked-type list must be built before the filtering below, since Contains tests
            // against it.
            _MakeCiTypeList();
            m_result_code = 1;
            
            foreach (AddSpec se in m_adspec_work){
                // A work item passes when its type was checked, and items keep their EntriesIn
                // order.
                if (m_citype_list.Contains(se.CiType)){
                    m_adspec_list.Add(se);
                }
            }
            // Setting DialogResult on a modal form closes it; the caller then reads ResultCode and
            // EntriesOut.
            this.DialogResult = DialogResult.OK;
        }

        private void btn_apply_Click(object sender, EventArgs e) {
            _MakeCiTypeList();
            // The filtering is the same as OK; only the result code differs, so the caller can
            // tell the two buttons apart.
            m_result_code = 2;

            foreach (AddSpec se in m_adspec_work){
                if (m_citype_list.Contains(se.CiType)){
                    m_adspec_list.Add(se);
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btn_skip_Click(object sender, EventArgs e) {
            m_result_code = 0;
            // Returns DialogResult.OK yet leaves EntriesOut empty, so the caller must tell Skip
            // from OK by ResultCode.
            this.DialogResult = DialogResult.OK;
        }

        private void btn_cancel_Click(object sender, EventArgs e) {
            // btn_cancel is also the form's CancelButton, so pressing Esc runs this handler and
            // sets -1 as well.
            m_result_code = -1;
            this.DialogResult = DialogResult.Cancel;
        }

        void _MakeCiTypeList() {
            // Appends in m_cbox order without clearing, adding one item for each checked, enabled
            // box.
            foreach (CheckBox se in m_cbox) {
                if (se.Enabled && se.Checked) {
                    m_citype_list.Add((CiTypes)(se.Tag));
                }
            }
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Only the components container is released here; the base Dispose handles the form's
            // controls.
            if( disposing ){
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// The 27 type checkboxes sit inside pnl_cbox, so their locations are relative to the
        /// panel, laid out in 53-pixel columns and 22-pixel rows. Enter triggers OK through
        /// AcceptButton, and the Load and Shown handlers are wired at the end.
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_foldernm = new System.Windows.Forms.Label();
            this.lbl_sep1 = new System.Windows.Forms.Label();
            this.chk_jpg = new System.Windows.Forms.CheckBox();
            this.chk_bmp = new System.Windows.Forms.CheckBox();
            this.chk_tga = new System.Windows.Forms.CheckBox();
            this.chk_pcd = new System.Windows.Forms.CheckBox();
            this.chk_mag = new System.Windows.Forms.CheckBox();
            this.chk_q0 = new System.Windows.Forms.CheckBox();
            this.lbl_sep2 = new System.Windows.Forms.Label();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_apply = new System.Windows.Forms.Button();
            this.btn_skip = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_allon = new System.Windows.Forms.Button();
            this.btn_alloff = new System.Windows.Forms.Button();
            this.chk_mid = new System.Windows.Forms.CheckBox();
            this.chk_raw = new System.Windows.Forms.CheckBox();
            this.chk_gif = new System.Windows.Forms.CheckBox();
            this.chk_png = new System.Windows.Forms.CheckBox();
            this.chk_wav = new System.Windows.Forms.CheckBox();
            this.chk_aif = new System.Windows.Forms.CheckBox();
            this.chk_ram = new System.Windows.Forms.CheckBox();
            this.chk_abs = new System.Windows.Forms.CheckBox();
            this.chk_mp3 = new System.Windows.Forms.CheckBox();
            this.chk_m3u = new System.Windows.Forms.CheckBox();
            this.chk_wma = new System.Windows.Forms.CheckBox();
            this.chk_avi = new System.Windows.Forms.CheckBox();
            this.chk_mpg = new System.Windows.Forms.CheckBox();
            this.chk_mov = new System.Windows.Forms.CheckBox();
            this.chk_wmv = new System.Windows.Forms.CheckBox();
            this.chk_wpl = new System.Windows.Forms.CheckBox();
            this.chk_rm = new System.Windows.Forms.CheckBox();
            this.chk_divx = new System.Windows.Forms.CheckBox();
            this.chk_cmn = new System.Windows.Forms.CheckBox();
            this.btn_img = new System.Windows.Forms.Button();
            this.btn_snd = new System.Windows.Forms.Button();
            this.btn_mov = new System.Windows.Forms.Button();
            this.pnl_cbox = new System.Windows.Forms.Panel();
            this.chk_wmf = new System.Windows.Forms.CheckBox();
            this.chk_mp4 = new System.Windows.Forms.CheckBox();
            this.pnl_cbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "対象フォルダ名:";
            // 
            // lbl_foldernm
            // 
            this.lbl_foldernm.AutoEllipsis = true;
            this.lbl_foldernm.BackColor = System.Drawing.SystemColors.Control;
            this.lbl_foldernm.Location = new System.Drawing.Point(92, 8);
            this.lbl_foldernm.Name = "lbl_foldernm";
            this.lbl_foldernm.Size = new System.Drawing.Size(384, 28);
            this.lbl_foldernm.TabIndex = 5;
            this.lbl_foldernm.Text = "foldername";
            this.lbl_foldernm.UseMnemonic = false;
            // 
            // lbl_sep1
            // 
            this.lbl_sep1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_sep1.Location = new System.Drawing.Point(8, 45);
            this.lbl_sep1.Name = "lbl_sep1";
            this.lbl_sep1.Size = new System.Drawing.Size(466, 2);
            this.lbl_sep1.TabIndex = 6;
            this.lbl_sep1.Text = "label3";
            // 
            // chk_jpg
            // 
            this.chk_jpg.Location = new System.Drawing.Point(0, 0);
            this.chk_jpg.Name = "chk_jpg";
            this.chk_jpg.Size = new System.Drawing.Size(50, 16);
            this.chk_jpg.TabIndex = 0;
            this.chk_jpg.Text = "JPG";
            this.chk_jpg.UseVisualStyleBackColor = true;
            // 
            // chk_bmp
            // 
            this.chk_bmp.Location = new System.Drawing.Point(53, 0);
            this.chk_bmp.Name = "chk_bmp";
            this.chk_bmp.Size = new System.Drawing.Size(50, 16);
            this.chk_bmp.TabIndex = 1;
            this.chk_bmp.Text = "BMP";
            this.chk_bmp.UseVisualStyleBackColor = true;
            // 
            // chk_tga
            // 
            this.chk_tga.Location = new System.Drawing.Point(106, 0);
            this.chk_tga.Name = "chk_tga";
            this.chk_tga.Size = new System.Drawing.Size(50, 16);
            this.chk_tga.TabIndex = 2;
            this.chk_tga.Text = "TGA";
            this.chk_tga.UseVisualStyleBackColor = true;
            // 
            // chk_pcd
            // 
            this.chk_pcd.Location = new System.Drawing.Point(159, 0);
            this.chk_pcd.Name = "chk_pcd";
            this.chk_pcd.Size = new System.Drawing.Size(50, 16);
            this.chk_pcd.TabIndex = 3;
            this.chk_pcd.Text = "PCD";
            this.chk_pcd.UseVisualStyleBackColor = true;
            // 
            // chk_mag
            // 
            this.chk_mag.Location = new System.Drawing.Point(212, 0);
            this.chk_mag.Name = "chk_mag";
            this.chk_mag.Size = new System.Drawing.Size(50, 16);
            this.chk_mag.TabIndex = 4;
            this.chk_mag.Text = "MAG";
            this.chk_mag.UseVisualStyleBackColor = true;
            // 
            // chk_q0
            // 
            this.chk_q0.Location = new System.Drawing.Point(265, 0);
            this.chk_q0.Name = "chk_q0";
            this.chk_q0.Size = new System.Drawing.Size(50, 16);
            this.chk_q0.TabIndex = 5;
            this.chk_q0.Text = "Q0";
            this.chk_q0.UseVisualStyleBackColor = true;
            // 
            // lbl_sep2
            // 
            this.lbl_sep2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_sep2.Location = new System.Drawing.Point(8, 204);
            this.lbl_sep2.Name = "lbl_sep2";
            this.lbl_sep2.Size = new System.Drawing.Size(466, 2);
            this.lbl_sep2.TabIndex = 13;
            this.lbl_sep2.Text = "label3";
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(132, 216);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 23);
            this.btn_ok.TabIndex = 0;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_apply
            // 
            this.btn_apply.Location = new System.Drawing.Point(213, 216);
            this.btn_apply.Name = "btn_apply";
            this.btn_apply.Size = new System.Drawing.Size(100, 23);
            this.btn_apply.TabIndex = 1;
            this.btn_apply.Text = "以降全てOK(&A)";
            this.btn_apply.UseVisualStyleBackColor = true;
            this.btn_apply.Click += new System.EventHandler(this.btn_apply_Click);
            // 
            // btn_skip
            // 
            this.btn_skip.Location = new System.Drawing.Point(319, 216);
            this.btn_skip.Name = "btn_skip";
            this.btn_skip.Size = new System.Drawing.Size(75, 23);
            this.btn_skip.TabIndex = 2;
            this.btn_skip.Text = "スキップ(&S)";
            this.btn_skip.UseVisualStyleBackColor = true;
            this.btn_skip.Click += new System.EventHandler(this.btn_skip_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(400, 216);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 3;
            this.btn_cancel.Text = "キャンセル";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_allon
            // 
            this.btn_allon.Location = new System.Drawing.Point(349, 172);
            this.btn_allon.Name = "btn_allon";
            this.btn_allon.Size = new System.Drawing.Size(60, 23);
            this.btn_allon.TabIndex = 11;
            this.btn_allon.Text = "全選択";
            this.btn_allon.UseVisualStyleBackColor = true;
            this.btn_allon.Click += new System.EventHandler(this.btn_allon_Click);
            // 
            // btn_alloff
            // 
            this.btn_alloff.Location = new System.Drawing.Point(415, 172);
            this.btn_alloff.Name = "btn_alloff";
            this.btn_alloff.Size = new System.Drawing.Size(60, 23);
            this.btn_alloff.TabIndex = 12;
            this.btn_alloff.Text = "全解除";
            this.btn_alloff.UseVisualStyleBackColor = true;
            this.btn_alloff.Click += new System.EventHandler(this.btn_alloff_Click);
            // 
            // chk_mid
            // 
            this.chk_mid.Location = new System.Drawing.Point(0, 44);
            this.chk_mid.Name = "chk_mid";
            this.chk_mid.Size = new System.Drawing.Size(50, 16);
            this.chk_mid.TabIndex = 10;
            this.chk_mid.Text = "MID";
            this.chk_mid.UseVisualStyleBackColor = true;
            // 
            // chk_raw
            // 
            this.chk_raw.Location = new System.Drawing.Point(318, 0);
            this.chk_raw.Name = "chk_raw";
            this.chk_raw.Size = new System.Drawing.Size(50, 16);
            this.chk_raw.TabIndex = 6;
            this.chk_raw.Text = "RAW";
            this.chk_raw.UseVisualStyleBackColor = true;
            // 
            // chk_gif
            // 
            this.chk_gif.Location = new System.Drawing.Point(371, 0);
            this.chk_gif.Name = "chk_gif";
            this.chk_gif.Size = new System.Drawing.Size(50, 16);
            this.chk_gif.TabIndex = 7;
            this.chk_gif.Text = "GIF";
            this.chk_gif.UseVisualStyleBackColor = true;
            // 
            // chk_png
            // 
            this.chk_png.Location = new System.Drawing.Point(0, 22);
            this.chk_png.Name = "chk_png";
            this.chk_png.Size = new System.Drawing.Size(50, 16);
            this.chk_png.TabIndex = 8;
            this.chk_png.Text = "PNG";
            this.chk_png.UseVisualStyleBackColor = true;
            // 
            // chk_wav
            // 
            this.chk_wav.Location = new System.Drawing.Point(53, 44);
            this.chk_wav.Name = "chk_wav";
            this.chk_wav.Size = new System.Drawing.Size(50, 16);
            this.chk_wav.TabIndex = 11;
            this.chk_wav.Text = "WAV";
            this.chk_wav.UseVisualStyleBackColor = true;
            // 
            // chk_aif
            // 
            this.chk_aif.Location = new System.Drawing.Point(106, 44);
            this.chk_aif.Name = "chk_aif";
            this.chk_aif.Size = new System.Drawing.Size(50, 16);
            this.chk_aif.TabIndex = 12;
            this.chk_aif.Text = "AIF";
            this.chk_aif.UseVisualStyleBackColor = true;
            // 
            // chk_ram
            // 
            this.chk_ram.Location = new System.Drawing.Point(159, 44);
            this.chk_ram.Name = "chk_ram";
            this.chk_ram.Size = new System.Drawing.Size(50, 16);
            this.chk_ram.TabIndex = 13;
            this.chk_ram.Text = "RAM";
            this.chk_ram.UseVisualStyleBackColor = true;
            // 
            // chk_abs
            // 
            this.chk_abs.Location = new System.Drawing.Point(212, 44);
            this.chk_abs.Name = "chk_abs";
            this.chk_abs.Size = new System.Drawing.Size(50, 16);
            this.chk_abs.TabIndex = 14;
            this.chk_abs.Text = "ABS";
            this.chk_abs.UseVisualStyleBackColor = true;
            // 
            // chk_mp3
            // 
            this.chk_mp3.Location = new System.Drawing.Point(265, 44);
            this.chk_mp3.Name = "chk_mp3";
            this.chk_mp3.Size = new System.Drawing.Size(50, 16);
            this.chk_mp3.TabIndex = 15;
            this.chk_mp3.Text = "MP3";
            this.chk_mp3.UseVisualStyleBackColor = true;
            // 
            // chk_m3u
            // 
            this.chk_m3u.Location = new System.Drawing.Point(318, 44);
            this.chk_m3u.Name = "chk_m3u";
            this.chk_m3u.Size = new System.Drawing.Size(50, 16);
            this.chk_m3u.TabIndex = 16;
            this.chk_m3u.Text = "M3U";
            this.chk_m3u.UseVisualStyleBackColor = true;
            // 
            // chk_wma
            // 
            this.chk_wma.Location = new System.Drawing.Point(371, 44);
            this.chk_wma.Name = "chk_wma";
            this.chk_wma.Size = new System.Drawing.Size(50, 16);
            this.chk_wma.TabIndex = 17;
            this.chk_wma.Text = "WMA";
            this.chk_wma.UseVisualStyleBackColor = true;
            // 
            // chk_avi
            // 
            this.chk_avi.Location = new System.Drawing.Point(0, 66);
            this.chk_avi.Name = "chk_avi";
            this.chk_avi.Size = new System.Drawing.Size(50, 16);
            this.chk_avi.TabIndex = 18;
            this.chk_avi.Text = "AVI";
            this.chk_avi.UseVisualStyleBackColor = true;
            // 
            // chk_mpg
            // 
            this.chk_mpg.Location = new System.Drawing.Point(53, 66);
            this.chk_mpg.Name = "chk_mpg";
            this.chk_mpg.Size = new System.Drawing.Size(50, 16);
            this.chk_mpg.TabIndex = 19;
            this.chk_mpg.Text = "MPG";
            this.chk_mpg.UseVisualStyleBackColor = true;
            // 
            // chk_mov
            // 
            this.chk_mov.Location = new System.Drawing.Point(106, 66);
            this.chk_mov.Name = "chk_mov";
            this.chk_mov.Size = new System.Drawing.Size(50, 16);
            this.chk_mov.TabIndex = 20;
            this.chk_mov.Text = "MOV";
            this.chk_mov.UseVisualStyleBackColor = true;
            // 
            // chk_wmv
            // 
            this.chk_wmv.Location = new System.Drawing.Point(159, 66);
            this.chk_wmv.Name = "chk_wmv";
            this.chk_wmv.Size = new System.Drawing.Size(50, 16);
            this.chk_wmv.TabIndex = 21;
            this.chk_wmv.Text = "WMV";
            this.chk_wmv.UseVisualStyleBackColor = true;
            // 
            // chk_wpl
            // 
            this.chk_wpl.Location = new System.Drawing.Point(212, 66);
            this.chk_wpl.Name = "chk_wpl";
            this.chk_wpl.Size = new System.Drawing.Size(50, 16);
            this.chk_wpl.TabIndex = 22;
            this.chk_wpl.Text = "WPL";
            this.chk_wpl.UseVisualStyleBackColor = true;
            // 
            // chk_rm
            // 
            this.chk_rm.Location = new System.Drawing.Point(265, 66);
            this.chk_rm.Name = "chk_rm";
            this.chk_rm.Size = new System.Drawing.Size(50, 16);
            this.chk_rm.TabIndex = 23;
            this.chk_rm.Text = "RM";
            this.chk_rm.UseVisualStyleBackColor = true;
            // 
            // chk_divx
            // 
            this.chk_divx.Location = new System.Drawing.Point(318, 66);
            this.chk_divx.Name = "chk_divx";
            this.chk_divx.Size = new System.Drawing.Size(50, 16);
            this.chk_divx.TabIndex = 24;
            this.chk_divx.Text = "DIVX";
            this.chk_divx.UseVisualStyleBackColor = true;
            // 
            // chk_cmn
            // 
            this.chk_cmn.Location = new System.Drawing.Point(371, 88);
            this.chk_cmn.Name = "chk_cmn";
            this.chk_cmn.Size = new System.Drawing.Size(50, 16);
            this.chk_cmn.TabIndex = 26;
            this.chk_cmn.Text = "CMN";
            this.chk_cmn.UseVisualStyleBackColor = true;
            // 
            // btn_img
            // 
            this.btn_img.Location = new System.Drawing.Point(151, 172);
            this.btn_img.Name = "btn_img";
            this.btn_img.Size = new System.Drawing.Size(60, 23);
            this.btn_img.TabIndex = 8;
            this.btn_img.Text = "画像系";
            this.btn_img.UseVisualStyleBackColor = true;
            this.btn_img.Click += new System.EventHandler(this.btn_img_Click);
            // 
            // btn_snd
            // 
            this.btn_snd.Location = new System.Drawing.Point(217, 172);
            this.btn_snd.Name = "btn_snd";
            this.btn_snd.Size = new System.Drawing.Size(60, 23);
            this.btn_snd.TabIndex = 9;
            this.btn_snd.Text = "音楽系";
            this.btn_snd.UseVisualStyleBackColor = true;
            this.btn_snd.Click += new System.EventHandler(this.btn_snd_Click);
            // 
            // btn_mov
            // 
            this.btn_mov.Location = new System.Drawing.Point(283, 172);
            this.btn_mov.Name = "btn_mov";
            this.btn_mov.Size = new System.Drawing.Size(60, 23);
            this.btn_mov.TabIndex = 10;
            this.btn_mov.Text = "動画系";
            this.btn_mov.UseVisualStyleBackColor = true;
            this.btn_mov.Click += new System.EventHandler(this.btn_mov_Click);
            // 
            // pnl_cbox
            // 
            this.pnl_cbox.Controls.Add(this.chk_mp4);
            this.pnl_cbox.Controls.Add(this.chk_wmf);
            this.pnl_cbox.Controls.Add(this.chk_tga);
            this.pnl_cbox.Controls.Add(this.chk_jpg);
            this.pnl_cbox.Controls.Add(this.chk_bmp);
            this.pnl_cbox.Controls.Add(this.chk_pcd);
            this.pnl_cbox.Controls.Add(this.chk_cmn);
            this.pnl_cbox.Controls.Add(this.chk_mag);
            this.pnl_cbox.Controls.Add(this.chk_divx);
            this.pnl_cbox.Controls.Add(this.chk_q0);
            this.pnl_cbox.Controls.Add(this.chk_rm);
            this.pnl_cbox.Controls.Add(this.chk_mid);
            this.pnl_cbox.Controls.Add(this.chk_wpl);
            this.pnl_cbox.Controls.Add(this.chk_raw);
            this.pnl_cbox.Controls.Add(this.chk_wmv);
            this.pnl_cbox.Controls.Add(this.chk_gif);
            this.pnl_cbox.Controls.Add(this.chk_mov);
            this.pnl_cbox.Controls.Add(this.chk_png);
            this.pnl_cbox.Controls.Add(this.chk_mpg);
            this.pnl_cbox.Controls.Add(this.chk_wav);
            this.pnl_cbox.Controls.Add(this.chk_avi);
            this.pnl_cbox.Controls.Add(this.chk_aif);
            this.pnl_cbox.Controls.Add(this.chk_wma);
            this.pnl_cbox.Controls.Add(this.chk_ram);
            this.pnl_cbox.Controls.Add(this.chk_m3u);
            this.pnl_cbox.Controls.Add(this.chk_abs);
            this.pnl_cbox.Controls.Add(this.chk_mp3);
            this.pnl_cbox.Location = new System.Drawing.Point(14, 56);
            this.pnl_cbox.Name = "pnl_cbox";
            this.pnl_cbox.Size = new System.Drawing.Size(450, 108);
            this.pnl_cbox.TabIndex = 7;
            // 
            // chk_wmf
            // 
            this.chk_wmf.Location = new System.Drawing.Point(53, 22);
            this.chk_wmf.Name = "chk_wmf";
            this.chk_wmf.Size = new System.Drawing.Size(50, 16);
            this.chk_wmf.TabIndex = 9;
            this.chk_wmf.Text = "WMF";
            this.chk_wmf.UseVisualStyleBackColor = true;
            // 
            // chk_mp4
            // 
            this.chk_mp4.Location = new System.Drawing.Point(371, 66);
            this.chk_mp4.Name = "chk_mp4";
            this.chk_mp4.Size = new System.Drawing.Size(50, 16);
            this.chk_mp4.TabIndex = 25;
            this.chk_mp4.Text = "MP4";
            this.chk_mp4.UseVisualStyleBackColor = true;
            // 
            // FormDlg_TypeSelect
            // 
            this.AcceptButton = this.btn_ok;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(484, 247);
            this.Controls.Add(this.pnl_cbox);
            this.Controls.Add(this.btn_mov);
            this.Controls.Add(this.btn_snd);
            this.Controls.Add(this.btn_img);
            this.Controls.Add(this.btn_alloff);
            this.Controls.Add(this.btn_allon);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_skip);
            this.Controls.Add(this.btn_apply);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.lbl_sep2);
            this.Controls.Add(this.lbl_sep1);
            this.Controls.Add(this.lbl_foldernm);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDlg_TypeSelect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "処理ファイルタイプの選択";
            this.Load += new System.EventHandler(this.FormDlg_TypeSelect_Load);
            this.Shown += new System.EventHandler(this.FormDlg_TypeSelect_Shown);
            this.pnl_cbox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
