/*
 * A tabbed options dialog that loads slide-show and header settings into its controls and writes
 * them back when OK is pressed. The caller sets Cidata, the selected indices and the pass-through
 * properties before showing the form. The Load handler then fills the controls from m_slParam and
 * the catalog header. btn_ok_Click parses the controls back into m_slParam and the panel-size
 * fields, and afterwards the caller reads SlideParam and the other getters. The gamma slider
 * stores a position from -80 to 80, which _Gamma2Pos and _Pos2Gamma convert to and from a gamma
 * value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Priverix
{
	public class FormDlg_Option : System.Windows.Forms.Form
	{
		/// <summary>
		/// Catalog data: the Load handler reads its header flags, and the maximum-size search reads
		/// its items.
		/// </summary>
		private CiData		m_cidata;
		/// <summary>
		/// Starts at -1, which the maximum-size search treats as no selection.
		/// </summary>
		private int			m_left_index;
		private int			m_right_index;
		/// <summary>
		/// Filled by the Cidata setter and overwritten field by field in btn_ok_Click, so after
		/// Cancel it still holds what the setter stored.
		/// </summary>
		private CiHeader.SlideParamStruct	m_slParam;
		/// <summary>
		/// Default panel size of 6 by 3, set in the constructor; OK replaces each value only with a
		/// parsed number of at least 1.
		/// </summary>
		private int			m_pnlx;
		private int			m_pnly;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Button btn_cancel;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.GroupBox grp_mode;
		private System.Windows.Forms.RadioButton rdo_mode_auto;
		private System.Windows.Forms.RadioButton rdo_mode_manual;
		private System.Windows.Forms.GroupBox grp_disp;
		private System.Windows.Forms.RadioButton rdo_disp_stretch;
		private System.Windows.Forms.RadioButton rdo_disp_normal;
		private System.Windows.Forms.GroupBox grp_screen;
		private System.Windows.Forms.GroupBox grp_auto;
		private System.Windows.Forms.TextBox txt_auto_holdmsec;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chk_auto_nocursor;
		private System.Windows.Forms.CheckBox chk_auto_loop;
		private System.Windows.Forms.Panel pnl_window;
		private System.Windows.Forms.Button btn_window_max;
		private System.Windows.Forms.ComboBox cmb_window_height;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmb_window_width;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton rdo_screen_window;
		private System.Windows.Forms.RadioButton rdo_screen_full;
		private System.Windows.Forms.GroupBox grp_gamma;
		private System.Windows.Forms.CheckBox chk_center;
		private System.Windows.Forms.Button btn_gamma_reset;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lbl_gamma;
		private System.Windows.Forms.TrackBar trackbar_gamma;
		private System.Windows.Forms.CheckBox chk_videoplayer;
		private System.Windows.Forms.CheckBox chk_audioplayer;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.CheckBox chk_print_cmnname;
		private System.Windows.Forms.CheckBox chk_print_thumbtitle;
		private System.Windows.Forms.CheckBox chk_print_datetime;
		private System.Windows.Forms.CheckBox chk_print_pageno;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.CheckBox chk_cmn_upperext;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cmb_backcolor_mode;
		private System.Windows.Forms.CheckBox chk_inhibitss1;
		private System.Windows.Forms.CheckBox chk_inhibitss2;
		private System.Windows.Forms.CheckBox chk_slidetopmost;
		private System.Windows.Forms.TextBox txt_pnlx;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txt_pnly;
		private System.Windows.Forms.Label label8;

		/// <summary>
		/// Must be set before the form loads, because the Load handler dereferences m_cidata.Header
		/// and reads m_slParam.
		/// </summary>
		public CiData Cidata
		{
			set
			{
				m_cidata = value;
				m_slParam = m_cidata.Header.SlideParam;
			}
		}
		public int SelectedLeftIndex
		{
			set
			{
				m_left_index = value;
			}
		}
		public int SelectedRightIndex
		{
			set
			{
				m_right_index = value;
			}
		}
		public CiHeader.SlideParamStruct SlideParam
		{
			get
			{
				return m_slParam;
			}
		}
		/// <summary>
		/// Reads the checkbox live, as 1 or 0; nothing in this form writes the value back to the
		/// header.
		/// </summary>
		public int InternalAudio
		{
			get
			{
				return chk_audioplayer.Checked ? 1 : 0;
			}
		}
		public int InternalVideo
		{
			get
			{
				return chk_videoplayer.Checked ? 1 : 0;
			}
		}
		/// <summary>
		/// These properties go straight to the checkboxes, so they work any time after
		/// construction, and after Cancel they return whatever the user left checked.
		/// </summary>
		public bool InhibitScreenSaverSlideOn
		{
			get { return chk_inhibitss1.Checked; }
			set { chk_inhibitss1.Checked = value; }
		}
		public bool InhibitScreenSaverVdoPlay
		{
			get { return chk_inhibitss2.Checked; }
			set { chk_inhibitss2.Checked = value; }
		}
		public bool PrintThumbTitle
		{
			get { return this.chk_print_thumbtitle.Checked; }
			set { this.chk_print_thumbtitle.Checked = value; }
		}
		public bool PrintCmnName
		{
			get { return this.chk_print_cmnname.Checked; }
			set { this.chk_print_cmnname.Checked = value; }
		}
		public bool PrintDateTime
		{
			get { return this.chk_print_datetime.Checked; }
			set { this.chk_print_datetime.Checked = value; }
		}
		public bool PrintPageNumber
		{
			get { return this.chk_print_pageno.Checked; }
			set { this.chk_print_pageno.Checked = value; }
		}
		public bool SaveCmnIsUpperExt
		{
			get { return this.chk_cmn_upperext.Checked; }
			set { this.chk_cmn_upperext.Checked = value; }
		}
		public int ThumbBackColorMode
		{
			get { return this.cmb_backcolor_mode.SelectedIndex; }
			// Any nonzero value, such as 5 or -1, selects index 1; the combo holds only two items.
			set { this.cmb_backcolor_mode.SelectedIndex = (value == 0) ? 0 : 1; }
		}
		public int PanelSizeX
		{
			get { return m_pnlx; }
			set { m_pnlx = value; }
		}
		public int PanelSizeY
		{
			get { return m_pnly; }
			set { m_pnly = value; }
		}

		// Builtin ウィンドウサイズ
		string [] m_builtin_width = new string[]{ "240", "320", "384", "480", "512", "600", "640", "768", "800", "900", "1000", "1024" };
		/// <summary>
		/// The same list is used for width and height; the combos still accept typed text, which is
		/// parsed on OK.
		/// </summary>
		string [] m_builtin_height = new string[]{ "240", "320", "384", "480", "512", "600", "640", "768", "800", "900", "1000", "1024" };

		public FormDlg_Option()
		{
			// This must come first, because the following lines use combo boxes created here.
			InitializeComponent();

			// Builtin ウィンドウサイズ
			cmb_window_width.Items.AddRange(m_builtin_width);
			cmb_window_height.Items.AddRange(m_builtin_height);

			m_left_index = -1;
			m_right_index = -1;

			m_pnlx = 6;
			m_pnly = 3;

			// Index 0 is the "SystemColors.Control" entry, so the getter returns 0 unless the
			// caller or the user changes it.
			this.cmb_backcolor_mode.SelectedIndex = 0;	// SystemColors.Control
		}

		private void FormDlg_Option_Load(object sender, System.EventArgs e)
		{
			// Slideタブ初期化
			if( m_slParam.SlideAuto == 0){
				rdo_mode_manual.Checked = true;
			}
			else {
				rdo_mode_auto.Checked = true;
			}
			grp_auto.Enabled = rdo_mode_auto.Checked;
			// Any nonzero stored value counts as checked.
			chk_auto_loop.Checked = (m_slParam.SlideLoop == 0) ? false : true;
			chk_auto_nocursor.Checked = (m_slParam.SlideCursor == 0) ? false : true;
			txt_auto_holdmsec.Text = m_slParam.SlideHoldmsec.ToString();

			if( m_slParam.SlideZoom == 0){
				rdo_disp_normal.Checked = true;
			}
			else {
				rdo_disp_stretch.Checked = true;
			}
			
			// The stored gamma must lie between 0.2 and 5.0, so that the position fits the
			// slider's -80 to 80 range; TrackBar.Value throws ArgumentOutOfRangeException outside
			// it.
			int pos = _Gamma2Pos(m_slParam.SlideGamma);
			trackbar_gamma.Value = pos;
			// This shows the stored gamma, not the slider's value, so the two can differ. For
			// example, 0.7 maps to position -9, which reads back as 0.690 once the slider moves.
			lbl_gamma.Text = m_slParam.SlideGamma.ToString("0.000");

			// Only 0 by 0 selects full screen, so a stored size of 800 by 0 opens in window mode
			// with a blank height.
			if( m_slParam.SlideWinsize == Size.Empty){
				rdo_screen_full.Checked = true;
			}
			else {
				rdo_screen_window.Checked = true;
			}
			pnl_window.Enabled = rdo_screen_window.Checked;
			cmb_window_width.Text = (m_slParam.SlideWinsize.Width > 0) ? m_slParam.SlideWinsize.Width.ToString() : "";
			cmb_window_height.Text = (m_slParam.SlideWinsize.Height > 0) ? m_slParam.SlideWinsize.Height.ToString() : "";

			chk_center.Checked = (m_slParam.SlideCenter == 0) ? false : true;
			chk_slidetopmost.Checked = (m_slParam.SlideTopMost == 0) ? false : true;

			chk_audioplayer.Checked = (m_cidata.Header.InternalAudio == 0) ? false : true;
			chk_videoplayer.Checked = (m_cidata.Header.InternalVideo == 0) ? false : true;
			// Setting Checked to false on a box that is already unchecked raises no CheckedChanged
			// event, so the dependent box has to be disabled here explicitly.
			if( chk_videoplayer.Checked == false )
				chk_inhibitss2.Enabled = false;

			txt_pnlx.Text = m_pnlx.ToString();
			txt_pnly.Text = m_pnly.ToString();
		}

		private void trackbar_gamma_ValueChanged(object sender, System.EventArgs e)
		{
			double gamma = _Pos2Gamma(trackbar_gamma.Value);
			lbl_gamma.Text = gamma.ToString("0.000");
		}

		private void rdo_mode_CheckedChanged(object sender, System.EventArgs e)
		{
			grp_auto.Enabled = (rdo_mode_auto.Checked) ? true : false;
		}

		private void rdo_screen_CheckedChanged(object sender, System.EventArgs e)
		{
			pnl_window.Enabled = rdo_screen_window.Checked;
		}

		/// <summary>
		/// ウィンドウサイズの最大値検索を行います
		/// </summary>
		private void btn_window_max_Click(object sender, System.EventArgs e)
		{
			short	width = 0;
			short	height = 0;
			// Takes the largest width and the largest height over the image items separately, so
			// items of 800x600 and 640x1024 give 800x1024. Both indices must be valid item
			// positions.
			if( m_left_index >= 0 && m_right_index >= 0 ){
				// 末尾周回考慮
				if( m_left_index <= m_right_index ){
					for( int i=m_left_index; i<=m_right_index; i++ ){
						CiItem ci = m_cidata.Items[i];
						if( CiData.IsImageCiType(ci.CiType) == true ){
							if( ci.OriginalWidth > width )
								width = ci.OriginalWidth;
							if( ci.OriginalHeight > height )
								height = ci.OriginalHeight;
						}
					}
				}
				else {
					// 周回範囲指定 Left～indexMax
					for( int i=m_left_index; i<m_cidata.Items.Count; i++ ){
						CiItem ci = m_cidata.Items[i];
						if( CiData.IsImageCiType(ci.CiType) == true ){
							if( ci.OriginalWidth > width )
								width = ci.OriginalWidth;
							if( ci.OriginalHeight > height )
								height = ci.OriginalHeight;
						}
					}
					// 周回範囲指定 index0～right
					for( int i=0; i<=m_right_index; i++ ){
						CiItem ci = m_cidata.Items[i];
						if( CiData.IsImageCiType(ci.CiType) == true ){
							if( ci.OriginalWidth > width )
								width = ci.OriginalWidth;
							if( ci.OriginalHeight > height )
								height = ci.OriginalHeight;
						}
					}
				}
			}
			else if( m_left_index >= 0 ){
				foreach( CiItem ci in m_cidata.Items ){
					if( CiData.IsImageCiType(ci.CiType) == true ){
						if( ci.OriginalWidth > width )
							width = ci.OriginalWidth;
						if( ci.OriginalHeight > height )
							height = ci.OriginalHeight;
					}
				}
			}
			// Both maxima must be positive; otherwise both fields are cleared rather than leaving
			// a one-sided size.
			if( width > 0 && height > 0 ){
				cmb_window_width.Text = width.ToString();
				cmb_window_height.Text = height.ToString();
			}
			else {
				cmb_window_width.Text = "";
				cmb_window_height.Text = "";
			}
		}

		/// <summary>
		/// OKボタンのクリックイベントハンドラ
		/// </summary>
		private void btn_ok_Click(object sender, System.EventArgs e)
		{
			// mode
			m_slParam.SlideAuto = (rdo_mode_auto.Checked) ? 1 : 0;
			m_slParam.SlideLoop = (chk_auto_loop.Checked) ? 1 : 0;
			m_slParam.SlideCursor = (chk_auto_nocursor.Checked) ? 1 : 0;
			int holdmsec;
			// Empty, non-numeric or overflowing text throws inside int.Parse and gives 0, and
			// negatives are clamped to 0. For example, "-50" and "abc" both become 0, so the uint
			// cast never sees a negative number.
			try{
				holdmsec = int.Parse(txt_auto_holdmsec.Text);
				holdmsec = Math.Max(0, holdmsec);
			}
			catch {
				holdmsec = 0;
			}
			m_slParam.SlideHoldmsec = (uint)holdmsec;

			// display size
			m_slParam.SlideZoom = (rdo_disp_stretch.Checked) ? 1 : 0;

			// screen mode
			int	width;
			int height;
			if( rdo_screen_full.Checked == true ){
				width = 0;
				height = 0;
			}
			else {
				// If either field fails to parse, or either value is negative, both become 0. The
				// stored 0 by 0 then reopens as full screen. For example, "800" with a blank
				// height stores 0x0, while "800" with "0" stores 800x0.
				try {
					width = int.Parse(cmb_window_width.Text);
					height = int.Parse(cmb_window_height.Text);
				}
				catch {
					width = 0;
					height = 0;
				}
				if( width < 0 || height < 0 ){
					width = 0;
					height = 0;
				}
			}
			m_slParam.SlideWinsize = new Size(width, height);

			// The gamma comes from the slider, not the label: position 20 gives 2.0 and -20 gives
			// 0.5.
			m_slParam.SlideGamma = _Pos2Gamma(trackbar_gamma.Value);
			m_slParam.SlideCenter = (chk_center.Checked) ? 1 : 0;
			m_slParam.SlideTopMost = (chk_slidetopmost.Checked) ? 1 : 0;

			// パネルサイズ
			try{
				int pnlx = int.Parse(txt_pnlx.Text);
				if( pnlx >= 1 ){
					m_pnlx = pnlx;
				}
			}
			catch {
			}

			try{
				int pnly = int.Parse(txt_pnly.Text);
				if( pnly >= 1 ){
					m_pnly = pnly;
				}
			}
			catch {
			}

			// btn_ok has no DialogResult of its own, so this assignment is what closes the modal
			// dialog with OK. The Cancel button closes the dialog without running any of this
			// handler.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// ガンマ補正をリセットするボタンのクリックイベントハンドラ
		/// </summary>
		private void btn_gamma_reset_Click(object sender, System.EventArgs e)
		{
			// Position 0 maps to gamma 1.0; the label updates only if the value actually changes,
			// since only then is ValueChanged raised.
			trackbar_gamma.Value = 0;
		}

		/// <summary>
		/// From 1.0 upward there are 20 positions per unit of gamma: 2.5 gives 30, and 5.0 gives
		/// the slider maximum of 80.
		/// </summary>
		private int _Gamma2Pos(double gamma)
		{
			int result;
			if( gamma >= 1.0 ){
				result = (int)Math.Round((gamma-1.0)*20);
			}
			else {
				// This inverts the negative branch of _Pos2Gamma: 0.2 gives 20 - 100 = -80. Both
				// branches round to the nearest position, so every position's gamma maps back to it.
				double tmpval = 20.0 - (20.0/gamma);
				result = (int)Math.Round(tmpval);
			}
			return result;
		}

		/// <summary>
		/// Position 0 to 80 maps linearly to gamma 1.0 to 5.0. Negative positions give
		/// 1/(1+|pos|/20), so -80 gives 0.2. Dividing by 20.0 keeps the fraction; integer division
		/// would turn 10 into 0.
		/// </summary>
		private double _Pos2Gamma(int pos)
		{
			double result;
			if( pos >= 0 ){
				result = (1.0+(pos/20.0));
			}
			else {
				double tmpval = 1-(pos/20.0);
				result = (1.0/tmpval);
			}
			return result;
		}

		// "Video項目の再生に内蔵プレイヤーを使用する"のチェックボックスチェック時の処理
		private void chk_videoplayer_CheckedChanged(object sender, System.EventArgs e)
		{
			// Disabling the box keeps its checked state, so InhibitScreenSaverVdoPlay can still
			// return true while the box is greyed out.
			if( ((CheckBox)sender).Checked == true ){
				chk_inhibitss2.Enabled = true;
			}
			else {
				chk_inhibitss2.Enabled = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child controls are disposed by base.Dispose through the form's control collection.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates the controls, limits the slider to -80 to 80, and wires every event handler in
		/// this form; it must run before any code that touches a control.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.chk_slidetopmost = new System.Windows.Forms.CheckBox();
			this.chk_inhibitss1 = new System.Windows.Forms.CheckBox();
			this.grp_gamma = new System.Windows.Forms.GroupBox();
			this.btn_gamma_reset = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.lbl_gamma = new System.Windows.Forms.Label();
			this.trackbar_gamma = new System.Windows.Forms.TrackBar();
			this.chk_center = new System.Windows.Forms.CheckBox();
			this.grp_screen = new System.Windows.Forms.GroupBox();
			this.pnl_window = new System.Windows.Forms.Panel();
			this.btn_window_max = new System.Windows.Forms.Button();
			this.cmb_window_height = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cmb_window_width = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.rdo_screen_window = new System.Windows.Forms.RadioButton();
			this.rdo_screen_full = new System.Windows.Forms.RadioButton();
			this.grp_auto = new System.Windows.Forms.GroupBox();
			this.txt_auto_holdmsec = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chk_auto_nocursor = new System.Windows.Forms.CheckBox();
			this.chk_auto_loop = new System.Windows.Forms.CheckBox();
			this.grp_disp = new System.Windows.Forms.GroupBox();
			this.rdo_disp_stretch = new System.Windows.Forms.RadioButton();
			this.rdo_disp_normal = new System.Windows.Forms.RadioButton();
			this.grp_mode = new System.Windows.Forms.GroupBox();
			this.rdo_mode_auto = new System.Windows.Forms.RadioButton();
			this.rdo_mode_manual = new System.Windows.Forms.RadioButton();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.chk_inhibitss2 = new System.Windows.Forms.CheckBox();
			this.chk_videoplayer = new System.Windows.Forms.CheckBox();
			this.chk_audioplayer = new System.Windows.Forms.CheckBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.chk_print_pageno = new System.Windows.Forms.CheckBox();
			this.chk_print_datetime = new System.Windows.Forms.CheckBox();
			this.chk_print_cmnname = new System.Windows.Forms.CheckBox();
			this.chk_print_thumbtitle = new System.Windows.Forms.CheckBox();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.label6 = new System.Windows.Forms.Label();
			this.cmb_backcolor_mode = new System.Windows.Forms.ComboBox();
			this.chk_cmn_upperext = new System.Windows.Forms.CheckBox();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.btn_ok = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.txt_pnlx = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txt_pnly = new System.Windows.Forms.TextBox();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.grp_gamma.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackbar_gamma)).BeginInit();
			this.grp_screen.SuspendLayout();
			this.pnl_window.SuspendLayout();
			this.grp_auto.SuspendLayout();
			this.grp_disp.SuspendLayout();
			this.grp_mode.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(484, 272);
			this.tabControl1.TabIndex = 2;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.chk_slidetopmost);
			this.tabPage1.Controls.Add(this.chk_inhibitss1);
			this.tabPage1.Controls.Add(this.grp_gamma);
			this.tabPage1.Controls.Add(this.chk_center);
			this.tabPage1.Controls.Add(this.grp_screen);
			this.tabPage1.Controls.Add(this.grp_auto);
			this.tabPage1.Controls.Add(this.grp_disp);
			this.tabPage1.Controls.Add(this.grp_mode);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(476, 246);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "スライド設定";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// chk_slidetopmost
			// 
			this.chk_slidetopmost.AutoSize = true;
			this.chk_slidetopmost.Location = new System.Drawing.Point(118, 216);
			this.chk_slidetopmost.Name = "chk_slidetopmost";
			this.chk_slidetopmost.Size = new System.Drawing.Size(199, 16);
			this.chk_slidetopmost.TabIndex = 7;
			this.chk_slidetopmost.Text = "スライドウィンドウを最前面に表示する";
			this.chk_slidetopmost.UseVisualStyleBackColor = true;
			// 
			// chk_inhibitss1
			// 
			this.chk_inhibitss1.AutoSize = true;
			this.chk_inhibitss1.Location = new System.Drawing.Point(118, 194);
			this.chk_inhibitss1.Name = "chk_inhibitss1";
			this.chk_inhibitss1.Size = new System.Drawing.Size(274, 16);
			this.chk_inhibitss1.TabIndex = 6;
			this.chk_inhibitss1.Text = "スライド再生中はスクリーンセーバーの起動を抑制する";
			this.chk_inhibitss1.UseVisualStyleBackColor = true;
			// 
			// grp_gamma
			// 
			this.grp_gamma.Controls.Add(this.btn_gamma_reset);
			this.grp_gamma.Controls.Add(this.label4);
			this.grp_gamma.Controls.Add(this.label5);
			this.grp_gamma.Controls.Add(this.lbl_gamma);
			this.grp_gamma.Controls.Add(this.trackbar_gamma);
			this.grp_gamma.Location = new System.Drawing.Point(110, 78);
			this.grp_gamma.Name = "grp_gamma";
			this.grp_gamma.Size = new System.Drawing.Size(220, 85);
			this.grp_gamma.TabIndex = 3;
			this.grp_gamma.TabStop = false;
			this.grp_gamma.Text = "ガンマ補正";
			// 
			// btn_gamma_reset
			// 
			this.btn_gamma_reset.Location = new System.Drawing.Point(158, 49);
			this.btn_gamma_reset.Name = "btn_gamma_reset";
			this.btn_gamma_reset.Size = new System.Drawing.Size(50, 23);
			this.btn_gamma_reset.TabIndex = 4;
			this.btn_gamma_reset.Text = "リセット";
			this.btn_gamma_reset.UseVisualStyleBackColor = true;
			this.btn_gamma_reset.Click += new System.EventHandler(this.btn_gamma_reset_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(108, 49);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(43, 24);
			this.label4.TabIndex = 3;
			this.label4.Text = "5.0\r\n→　暗く";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 49);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(52, 24);
			this.label5.TabIndex = 2;
			this.label5.Text = "0.2\r\n明るく　←";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl_gamma
			// 
			this.lbl_gamma.BackColor = System.Drawing.SystemColors.Control;
			this.lbl_gamma.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lbl_gamma.Location = new System.Drawing.Point(158, 18);
			this.lbl_gamma.Name = "lbl_gamma";
			this.lbl_gamma.Size = new System.Drawing.Size(35, 16);
			this.lbl_gamma.TabIndex = 1;
			this.lbl_gamma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// trackbar_gamma
			// 
			this.trackbar_gamma.AutoSize = false;
			this.trackbar_gamma.BackColor = System.Drawing.SystemColors.Control;
			this.trackbar_gamma.LargeChange = 4;
			this.trackbar_gamma.Location = new System.Drawing.Point(4, 14);
			this.trackbar_gamma.Maximum = 80;
			this.trackbar_gamma.Minimum = -80;
			this.trackbar_gamma.Name = "trackbar_gamma";
			this.trackbar_gamma.Size = new System.Drawing.Size(150, 30);
			this.trackbar_gamma.TabIndex = 0;
			this.trackbar_gamma.TickFrequency = 10;
			this.trackbar_gamma.ValueChanged += new System.EventHandler(this.trackbar_gamma_ValueChanged);
			// 
			// chk_center
			// 
			this.chk_center.AutoSize = true;
			this.chk_center.Location = new System.Drawing.Point(118, 172);
			this.chk_center.Name = "chk_center";
			this.chk_center.Size = new System.Drawing.Size(153, 16);
			this.chk_center.TabIndex = 5;
			this.chk_center.Text = "スクリーンの中央に表示する";
			this.chk_center.UseVisualStyleBackColor = true;
			// 
			// grp_screen
			// 
			this.grp_screen.Controls.Add(this.pnl_window);
			this.grp_screen.Controls.Add(this.rdo_screen_window);
			this.grp_screen.Controls.Add(this.rdo_screen_full);
			this.grp_screen.Location = new System.Drawing.Point(336, 6);
			this.grp_screen.Name = "grp_screen";
			this.grp_screen.Size = new System.Drawing.Size(132, 178);
			this.grp_screen.TabIndex = 4;
			this.grp_screen.TabStop = false;
			this.grp_screen.Text = "スクリーンモード";
			// 
			// pnl_window
			// 
			this.pnl_window.Controls.Add(this.btn_window_max);
			this.pnl_window.Controls.Add(this.cmb_window_height);
			this.pnl_window.Controls.Add(this.label3);
			this.pnl_window.Controls.Add(this.cmb_window_width);
			this.pnl_window.Controls.Add(this.label2);
			this.pnl_window.Location = new System.Drawing.Point(24, 62);
			this.pnl_window.Name = "pnl_window";
			this.pnl_window.Size = new System.Drawing.Size(96, 108);
			this.pnl_window.TabIndex = 2;
			// 
			// btn_window_max
			// 
			this.btn_window_max.Location = new System.Drawing.Point(0, 82);
			this.btn_window_max.Name = "btn_window_max";
			this.btn_window_max.Size = new System.Drawing.Size(90, 23);
			this.btn_window_max.TabIndex = 4;
			this.btn_window_max.Text = "最大値検索";
			this.btn_window_max.UseVisualStyleBackColor = true;
			this.btn_window_max.Click += new System.EventHandler(this.btn_window_max_Click);
			// 
			// cmb_window_height
			// 
			this.cmb_window_height.FormattingEnabled = true;
			this.cmb_window_height.Location = new System.Drawing.Point(0, 56);
			this.cmb_window_height.Name = "cmb_window_height";
			this.cmb_window_height.Size = new System.Drawing.Size(90, 20);
			this.cmb_window_height.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(0, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(70, 12);
			this.label3.TabIndex = 2;
			this.label3.Text = "ウィンドウ高さ:";
			// 
			// cmb_window_width
			// 
			this.cmb_window_width.FormattingEnabled = true;
			this.cmb_window_width.Location = new System.Drawing.Point(0, 16);
			this.cmb_window_width.Name = "cmb_window_width";
			this.cmb_window_width.Size = new System.Drawing.Size(90, 20);
			this.cmb_window_width.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = "ウィンドウ幅:";
			// 
			// rdo_screen_window
			// 
			this.rdo_screen_window.AutoSize = true;
			this.rdo_screen_window.Location = new System.Drawing.Point(8, 40);
			this.rdo_screen_window.Name = "rdo_screen_window";
			this.rdo_screen_window.Size = new System.Drawing.Size(90, 16);
			this.rdo_screen_window.TabIndex = 1;
			this.rdo_screen_window.TabStop = true;
			this.rdo_screen_window.Text = "ウィンドウ表示";
			this.rdo_screen_window.UseVisualStyleBackColor = true;
			this.rdo_screen_window.CheckedChanged += new System.EventHandler(this.rdo_screen_CheckedChanged);
			// 
			// rdo_screen_full
			// 
			this.rdo_screen_full.AutoSize = true;
			this.rdo_screen_full.Location = new System.Drawing.Point(8, 18);
			this.rdo_screen_full.Name = "rdo_screen_full";
			this.rdo_screen_full.Size = new System.Drawing.Size(83, 16);
			this.rdo_screen_full.TabIndex = 0;
			this.rdo_screen_full.TabStop = true;
			this.rdo_screen_full.Text = "全画面表示";
			this.rdo_screen_full.UseVisualStyleBackColor = true;
			this.rdo_screen_full.CheckedChanged += new System.EventHandler(this.rdo_screen_CheckedChanged);
			// 
			// grp_auto
			// 
			this.grp_auto.Controls.Add(this.txt_auto_holdmsec);
			this.grp_auto.Controls.Add(this.label1);
			this.grp_auto.Controls.Add(this.chk_auto_nocursor);
			this.grp_auto.Controls.Add(this.chk_auto_loop);
			this.grp_auto.Location = new System.Drawing.Point(110, 6);
			this.grp_auto.Name = "grp_auto";
			this.grp_auto.Size = new System.Drawing.Size(220, 66);
			this.grp_auto.TabIndex = 1;
			this.grp_auto.TabStop = false;
			this.grp_auto.Text = "自動再生の詳細";
			// 
			// txt_auto_holdmsec
			// 
			this.txt_auto_holdmsec.Location = new System.Drawing.Point(123, 39);
			this.txt_auto_holdmsec.MaxLength = 6;
			this.txt_auto_holdmsec.Name = "txt_auto_holdmsec";
			this.txt_auto_holdmsec.Size = new System.Drawing.Size(50, 19);
			this.txt_auto_holdmsec.TabIndex = 3;
			this.txt_auto_holdmsec.Text = "100000";
			this.txt_auto_holdmsec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 42);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(109, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "ホールド時間 (msec):";
			// 
			// chk_auto_nocursor
			// 
			this.chk_auto_nocursor.AutoSize = true;
			this.chk_auto_nocursor.Location = new System.Drawing.Point(103, 18);
			this.chk_auto_nocursor.Name = "chk_auto_nocursor";
			this.chk_auto_nocursor.Size = new System.Drawing.Size(98, 16);
			this.chk_auto_nocursor.TabIndex = 1;
			this.chk_auto_nocursor.Text = "カーソル非表示";
			this.chk_auto_nocursor.UseVisualStyleBackColor = true;
			// 
			// chk_auto_loop
			// 
			this.chk_auto_loop.AutoSize = true;
			this.chk_auto_loop.Location = new System.Drawing.Point(8, 18);
			this.chk_auto_loop.Name = "chk_auto_loop";
			this.chk_auto_loop.Size = new System.Drawing.Size(89, 16);
			this.chk_auto_loop.TabIndex = 0;
			this.chk_auto_loop.Text = "繰り返し再生";
			this.chk_auto_loop.UseVisualStyleBackColor = true;
			// 
			// grp_disp
			// 
			this.grp_disp.Controls.Add(this.rdo_disp_stretch);
			this.grp_disp.Controls.Add(this.rdo_disp_normal);
			this.grp_disp.Location = new System.Drawing.Point(8, 78);
			this.grp_disp.Name = "grp_disp";
			this.grp_disp.Size = new System.Drawing.Size(96, 66);
			this.grp_disp.TabIndex = 2;
			this.grp_disp.TabStop = false;
			this.grp_disp.Text = "表示サイズ";
			// 
			// rdo_disp_stretch
			// 
			this.rdo_disp_stretch.AutoSize = true;
			this.rdo_disp_stretch.Location = new System.Drawing.Point(8, 40);
			this.rdo_disp_stretch.Name = "rdo_disp_stretch";
			this.rdo_disp_stretch.Size = new System.Drawing.Size(71, 16);
			this.rdo_disp_stretch.TabIndex = 1;
			this.rdo_disp_stretch.TabStop = true;
			this.rdo_disp_stretch.Text = "縮小表示";
			this.rdo_disp_stretch.UseVisualStyleBackColor = true;
			// 
			// rdo_disp_normal
			// 
			this.rdo_disp_normal.AutoSize = true;
			this.rdo_disp_normal.Location = new System.Drawing.Point(8, 18);
			this.rdo_disp_normal.Name = "rdo_disp_normal";
			this.rdo_disp_normal.Size = new System.Drawing.Size(71, 16);
			this.rdo_disp_normal.TabIndex = 0;
			this.rdo_disp_normal.TabStop = true;
			this.rdo_disp_normal.Text = "原寸表示";
			this.rdo_disp_normal.UseVisualStyleBackColor = true;
			// 
			// grp_mode
			// 
			this.grp_mode.Controls.Add(this.rdo_mode_auto);
			this.grp_mode.Controls.Add(this.rdo_mode_manual);
			this.grp_mode.Location = new System.Drawing.Point(8, 6);
			this.grp_mode.Name = "grp_mode";
			this.grp_mode.Size = new System.Drawing.Size(96, 66);
			this.grp_mode.TabIndex = 0;
			this.grp_mode.TabStop = false;
			this.grp_mode.Text = "動作モード";
			// 
			// rdo_mode_auto
			// 
			this.rdo_mode_auto.AutoSize = true;
			this.rdo_mode_auto.Location = new System.Drawing.Point(8, 40);
			this.rdo_mode_auto.Name = "rdo_mode_auto";
			this.rdo_mode_auto.Size = new System.Drawing.Size(71, 16);
			this.rdo_mode_auto.TabIndex = 1;
			this.rdo_mode_auto.TabStop = true;
			this.rdo_mode_auto.Text = "自動再生";
			this.rdo_mode_auto.UseVisualStyleBackColor = true;
			this.rdo_mode_auto.CheckedChanged += new System.EventHandler(this.rdo_mode_CheckedChanged);
			// 
			// rdo_mode_manual
			// 
			this.rdo_mode_manual.AutoSize = true;
			this.rdo_mode_manual.Location = new System.Drawing.Point(8, 18);
			this.rdo_mode_manual.Name = "rdo_mode_manual";
			this.rdo_mode_manual.Size = new System.Drawing.Size(71, 16);
			this.rdo_mode_manual.TabIndex = 0;
			this.rdo_mode_manual.TabStop = true;
			this.rdo_mode_manual.Text = "手動再生";
			this.rdo_mode_manual.UseVisualStyleBackColor = true;
			this.rdo_mode_manual.CheckedChanged += new System.EventHandler(this.rdo_mode_CheckedChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.chk_inhibitss2);
			this.tabPage2.Controls.Add(this.chk_videoplayer);
			this.tabPage2.Controls.Add(this.chk_audioplayer);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(476, 246);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "内蔵プレイヤー設定";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// chk_inhibitss2
			// 
			this.chk_inhibitss2.AutoSize = true;
			this.chk_inhibitss2.Location = new System.Drawing.Point(8, 52);
			this.chk_inhibitss2.Name = "chk_inhibitss2";
			this.chk_inhibitss2.Size = new System.Drawing.Size(302, 16);
			this.chk_inhibitss2.TabIndex = 2;
			this.chk_inhibitss2.Text = "Video項目の再生中はスクリーンセーバーの起動を抑制する";
			this.chk_inhibitss2.UseVisualStyleBackColor = true;
			// 
			// chk_videoplayer
			// 
			this.chk_videoplayer.AutoSize = true;
			this.chk_videoplayer.Location = new System.Drawing.Point(8, 30);
			this.chk_videoplayer.Name = "chk_videoplayer";
			this.chk_videoplayer.Size = new System.Drawing.Size(243, 16);
			this.chk_videoplayer.TabIndex = 1;
			this.chk_videoplayer.Text = "Video項目の再生に内蔵プレイヤーを使用する";
			this.chk_videoplayer.UseVisualStyleBackColor = true;
			this.chk_videoplayer.CheckedChanged += new System.EventHandler(this.chk_videoplayer_CheckedChanged);
			// 
			// chk_audioplayer
			// 
			this.chk_audioplayer.AutoSize = true;
			this.chk_audioplayer.Location = new System.Drawing.Point(8, 8);
			this.chk_audioplayer.Name = "chk_audioplayer";
			this.chk_audioplayer.Size = new System.Drawing.Size(243, 16);
			this.chk_audioplayer.TabIndex = 0;
			this.chk_audioplayer.Text = "Audio項目の再生に内蔵プレイヤーを使用する";
			this.chk_audioplayer.UseVisualStyleBackColor = true;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.chk_print_pageno);
			this.tabPage3.Controls.Add(this.chk_print_datetime);
			this.tabPage3.Controls.Add(this.chk_print_cmnname);
			this.tabPage3.Controls.Add(this.chk_print_thumbtitle);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(476, 246);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "印刷設定";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// chk_print_pageno
			// 
			this.chk_print_pageno.AutoSize = true;
			this.chk_print_pageno.Location = new System.Drawing.Point(8, 74);
			this.chk_print_pageno.Name = "chk_print_pageno";
			this.chk_print_pageno.Size = new System.Drawing.Size(162, 16);
			this.chk_print_pageno.TabIndex = 3;
			this.chk_print_pageno.Text = "フッタにページ番号を印字する";
			this.chk_print_pageno.UseVisualStyleBackColor = true;
			// 
			// chk_print_datetime
			// 
			this.chk_print_datetime.AutoSize = true;
			this.chk_print_datetime.Location = new System.Drawing.Point(8, 52);
			this.chk_print_datetime.Name = "chk_print_datetime";
			this.chk_print_datetime.Size = new System.Drawing.Size(156, 16);
			this.chk_print_datetime.TabIndex = 2;
			this.chk_print_datetime.Text = "フッタに印刷時刻を印字する";
			this.chk_print_datetime.UseVisualStyleBackColor = true;
			// 
			// chk_print_cmnname
			// 
			this.chk_print_cmnname.AutoSize = true;
			this.chk_print_cmnname.Location = new System.Drawing.Point(8, 30);
			this.chk_print_cmnname.Name = "chk_print_cmnname";
			this.chk_print_cmnname.Size = new System.Drawing.Size(158, 16);
			this.chk_print_cmnname.TabIndex = 1;
			this.chk_print_cmnname.Text = "ヘッダにカタログ名を印字する";
			this.chk_print_cmnname.UseVisualStyleBackColor = true;
			// 
			// chk_print_thumbtitle
			// 
			this.chk_print_thumbtitle.AutoSize = true;
			this.chk_print_thumbtitle.Location = new System.Drawing.Point(8, 8);
			this.chk_print_thumbtitle.Name = "chk_print_thumbtitle";
			this.chk_print_thumbtitle.Size = new System.Drawing.Size(182, 16);
			this.chk_print_thumbtitle.TabIndex = 0;
			this.chk_print_thumbtitle.Text = "各サムネイルのタイトルを印字する";
			this.chk_print_thumbtitle.UseVisualStyleBackColor = true;
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.txt_pnly);
			this.tabPage4.Controls.Add(this.label8);
			this.tabPage4.Controls.Add(this.txt_pnlx);
			this.tabPage4.Controls.Add(this.label7);
			this.tabPage4.Controls.Add(this.label6);
			this.tabPage4.Controls.Add(this.cmb_backcolor_mode);
			this.tabPage4.Controls.Add(this.chk_cmn_upperext);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage4.Size = new System.Drawing.Size(476, 246);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "その他";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 31);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(160, 12);
			this.label6.TabIndex = 1;
			this.label6.Text = "サムネイル生成時の透過背景色";
			// 
			// cmb_backcolor_mode
			// 
			this.cmb_backcolor_mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_backcolor_mode.FormattingEnabled = true;
			this.cmb_backcolor_mode.Items.AddRange(new object[] {
            "SystemColors.Control",
            "Color.White"});
			this.cmb_backcolor_mode.Location = new System.Drawing.Point(174, 28);
			this.cmb_backcolor_mode.Name = "cmb_backcolor_mode";
			this.cmb_backcolor_mode.Size = new System.Drawing.Size(140, 20);
			this.cmb_backcolor_mode.TabIndex = 2;
			// 
			// chk_cmn_upperext
			// 
			this.chk_cmn_upperext.AutoSize = true;
			this.chk_cmn_upperext.Location = new System.Drawing.Point(8, 8);
			this.chk_cmn_upperext.Name = "chk_cmn_upperext";
			this.chk_cmn_upperext.Size = new System.Drawing.Size(249, 16);
			this.chk_cmn_upperext.TabIndex = 0;
			this.chk_cmn_upperext.Text = "カタログ保存時の拡張子 .CMN を大文字にする";
			this.chk_cmn_upperext.UseVisualStyleBackColor = true;
			// 
			// btn_cancel
			// 
			this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_cancel.Location = new System.Drawing.Point(400, 279);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_cancel.TabIndex = 1;
			this.btn_cancel.Text = "キャンセル";
			this.btn_cancel.UseVisualStyleBackColor = true;
			// 
			// btn_ok
			// 
			this.btn_ok.Location = new System.Drawing.Point(319, 279);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(75, 23);
			this.btn_ok.TabIndex = 0;
			this.btn_ok.Text = "OK";
			this.btn_ok.UseVisualStyleBackColor = true;
			this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 57);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(98, 12);
			this.label7.TabIndex = 3;
			this.label7.Text = "規定のパネルサイズ";
			// 
			// txt_pnlx
			// 
			this.txt_pnlx.Location = new System.Drawing.Point(112, 54);
			this.txt_pnlx.MaxLength = 2;
			this.txt_pnlx.Name = "txt_pnlx";
			this.txt_pnlx.Size = new System.Drawing.Size(30, 19);
			this.txt_pnlx.TabIndex = 4;
			this.txt_pnlx.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(144, 57);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(11, 12);
			this.label8.TabIndex = 5;
			this.label8.Text = "x";
			// 
			// txt_pnly
			// 
			this.txt_pnly.Location = new System.Drawing.Point(157, 54);
			this.txt_pnly.MaxLength = 2;
			this.txt_pnly.Name = "txt_pnly";
			this.txt_pnly.Size = new System.Drawing.Size(30, 19);
			this.txt_pnly.TabIndex = 6;
			this.txt_pnly.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// FormDlg_Option
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btn_cancel;
			this.ClientSize = new System.Drawing.Size(484, 311);
			this.Controls.Add(this.btn_cancel);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDlg_Option";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "環境設定";
			this.Load += new System.EventHandler(this.FormDlg_Option_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.grp_gamma.ResumeLayout(false);
			this.grp_gamma.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackbar_gamma)).EndInit();
			this.grp_screen.ResumeLayout(false);
			this.grp_screen.PerformLayout();
			this.pnl_window.ResumeLayout(false);
			this.pnl_window.PerformLayout();
			this.grp_auto.ResumeLayout(false);
			this.grp_auto.PerformLayout();
			this.grp_disp.ResumeLayout(false);
			this.grp_disp.PerformLayout();
			this.grp_mode.ResumeLayout(false);
			this.grp_mode.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
