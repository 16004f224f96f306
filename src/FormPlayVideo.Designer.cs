using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace Priverix
{
    public partial class FormPlayVideo
    {
        //=======================================================================
        // 後片付けに必要なリソースをすべてクリーンアップする
        //=======================================================================
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPlayVideo));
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
            this.pnl_vdobase = new System.Windows.Forms.Panel();
            this.pnl_video = new System.Windows.Forms.Panel();
            this.lbl_viewsize = new System.Windows.Forms.Label();
            this.cmb_viewtype = new System.Windows.Forms.ComboBox();
            this.pnl_base.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.pnl_vdobase.SuspendLayout();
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
            this.pnl_base.Size = new System.Drawing.Size(396, 43);
            this.pnl_base.TabIndex = 0;
            // 
            // lbl_remaintime
            // 
            this.lbl_remaintime.BackColor = System.Drawing.Color.Black;
            this.lbl_remaintime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_remaintime.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_remaintime.ForeColor = System.Drawing.Color.Orange;
            this.lbl_remaintime.Location = new System.Drawing.Point(343, 26);
            this.lbl_remaintime.Name = "lbl_remaintime";
            this.lbl_remaintime.Size = new System.Drawing.Size(49, 13);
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
            this.progressBar1.Size = new System.Drawing.Size(140, 12);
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
            this.toolStrip1.Size = new System.Drawing.Size(118, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btn_prev
            // 
            this.btn_prev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_prev.Image = ((System.Drawing.Image)(resources.GetObject("btn_prev.Image")));
            this.btn_prev.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_prev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_prev.Name = "btn_prev";
            this.btn_prev.Size = new System.Drawing.Size(23, 22);
            this.btn_prev.Text = "前の映像";
            this.btn_prev.Click += new System.EventHandler(this.btn_prev_Click);
            // 
            // btn_next
            // 
            this.btn_next.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_next.Image = ((System.Drawing.Image)(resources.GetObject("btn_next.Image")));
            this.btn_next.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_next.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_next.Name = "btn_next";
            this.btn_next.Size = new System.Drawing.Size(23, 22);
            this.btn_next.Text = "次の映像";
            this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
            // 
            // btn_play
            // 
            this.btn_play.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_play.Image = ((System.Drawing.Image)(resources.GetObject("btn_play.Image")));
            this.btn_play.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_play.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_play.Name = "btn_play";
            this.btn_play.Size = new System.Drawing.Size(23, 22);
            this.btn_play.Text = "再生開始";
            this.btn_play.Click += new System.EventHandler(this.btn_play_Click);
            // 
            // btn_pause
            // 
            this.btn_pause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_pause.Image = ((System.Drawing.Image)(resources.GetObject("btn_pause.Image")));
            this.btn_pause.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_pause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_pause.Name = "btn_pause";
            this.btn_pause.Size = new System.Drawing.Size(23, 22);
            this.btn_pause.Text = "一時停止";
            this.btn_pause.Click += new System.EventHandler(this.btn_pause_Click);
            // 
            // btn_stop
            // 
            this.btn_stop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btn_stop.Image = ((System.Drawing.Image)(resources.GetObject("btn_stop.Image")));
            this.btn_stop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_stop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_stop.Name = "btn_stop";
            this.btn_stop.Size = new System.Drawing.Size(23, 22);
            this.btn_stop.Text = "再生中断";
            this.btn_stop.Click += new System.EventHandler(this.btn_stop_Click);
            // 
            // trackBar1
            // 
            this.trackBar1.AutoSize = false;
            this.trackBar1.BackColor = System.Drawing.SystemColors.Control;
            this.trackBar1.Location = new System.Drawing.Point(321, 3);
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
            // pnl_vdobase
            // 
            this.pnl_vdobase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_vdobase.BackColor = System.Drawing.Color.SlateGray;
            this.pnl_vdobase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_vdobase.Controls.Add(this.pnl_video);
            this.pnl_vdobase.Location = new System.Drawing.Point(0, 45);
            this.pnl_vdobase.Name = "pnl_vdobase";
            this.pnl_vdobase.Size = new System.Drawing.Size(624, 397);
            this.pnl_vdobase.TabIndex = 3;
            this.pnl_vdobase.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_vdobase_MouseMove);
            this.pnl_vdobase.SizeChanged += new System.EventHandler(this.pnl_vdobase_SizeChanged);
            // 
            // pnl_video
            // 
            this.pnl_video.Location = new System.Drawing.Point(40, 36);
            this.pnl_video.Name = "pnl_video";
            this.pnl_video.Size = new System.Drawing.Size(200, 136);
            this.pnl_video.TabIndex = 0;
            this.pnl_video.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnl_video_MouseMove);
            // 
            // lbl_viewsize
            // 
            this.lbl_viewsize.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_viewsize.Location = new System.Drawing.Point(398, 1);
            this.lbl_viewsize.Name = "lbl_viewsize";
            this.lbl_viewsize.Size = new System.Drawing.Size(200, 18);
            this.lbl_viewsize.TabIndex = 1;
            this.lbl_viewsize.Text = "Video: 1024x768  Panel: 1024x768";
            this.lbl_viewsize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmb_viewtype
            // 
            this.cmb_viewtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_viewtype.FormattingEnabled = true;
            this.cmb_viewtype.Location = new System.Drawing.Point(398, 22);
            this.cmb_viewtype.Name = "cmb_viewtype";
            this.cmb_viewtype.Size = new System.Drawing.Size(200, 20);
            this.cmb_viewtype.TabIndex = 2;
            this.cmb_viewtype.SelectedIndexChanged += new System.EventHandler(this.cmb_viewtype_SelectedIndexChanged);
            // 
            // FormPlayVideo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.Controls.Add(this.pnl_base);
            this.Controls.Add(this.pnl_vdobase);
            this.Controls.Add(this.cmb_viewtype);
            this.Controls.Add(this.lbl_viewsize);
            this.Name = "FormPlayVideo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "カタログマネージャ Video Player";
            this.Load += new System.EventHandler(this.FormPlayVideo_Load);
            this.Shown += new System.EventHandler(this.FormPlayVideo_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormPlayVideo_FormClosed);
            this.pnl_base.ResumeLayout(false);
            this.pnl_base.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.pnl_vdobase.ResumeLayout(false);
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
        private Panel               pnl_vdobase;
        private Panel               pnl_video;
        private Label               lbl_viewsize;
        private Label               lbl_remaintime;
        private ComboBox            cmb_viewtype;
    }
}
