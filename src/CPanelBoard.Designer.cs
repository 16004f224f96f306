using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Priverix
{
    partial class CPanelBoard
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPanelBoard));
            this.imglist_default = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnu_thumb_reload = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_thumb_autogen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_C1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_orgfile_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_orgflnm_copyclip = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_comment_copyclip = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_C2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_mark_flip = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_C3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnu_itemedit = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imglist_default
            // 
            this.imglist_default.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglist_default.ImageStream")));
            this.imglist_default.TransparentColor = System.Drawing.Color.Transparent;
            this.imglist_default.Images.SetKeyName(0, "Ngcat.bmp");
            this.imglist_default.Images.SetKeyName(1, "Cmn.bmp");
            this.imglist_default.Images.SetKeyName(2, "Mid.bmp");
            this.imglist_default.Images.SetKeyName(3, "Mid2.bmp");
            this.imglist_default.Images.SetKeyName(4, "Wav.bmp");
            this.imglist_default.Images.SetKeyName(5, "Wav2.bmp");
            this.imglist_default.Images.SetKeyName(6, "Aiff.bmp");
            this.imglist_default.Images.SetKeyName(7, "Ram.bmp");
            this.imglist_default.Images.SetKeyName(8, "Abs.bmp");
            this.imglist_default.Images.SetKeyName(9, "Mp3.bmp");
            this.imglist_default.Images.SetKeyName(10, "M3u.bmp");
            this.imglist_default.Images.SetKeyName(11, "Wma.bmp");
            this.imglist_default.Images.SetKeyName(12, "Avi.bmp");
            this.imglist_default.Images.SetKeyName(13, "Mpg.bmp");
            this.imglist_default.Images.SetKeyName(14, "Mov.bmp");
            this.imglist_default.Images.SetKeyName(15, "Wmv.bmp");
            this.imglist_default.Images.SetKeyName(16, "Wpl.bmp");
            this.imglist_default.Images.SetKeyName(17, "Rm.bmp");
            this.imglist_default.Images.SetKeyName(18, "Divx.bmp");
            this.imglist_default.Images.SetKeyName(19, "Mp4.bmp");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_thumb_reload,
            this.mnu_thumb_autogen,
            this.toolStripSeparator_C1,
            this.mnu_orgfile_copy,
            this.mnu_orgflnm_copyclip,
            this.mnu_comment_copyclip,
            this.toolStripSeparator_C2,
            this.mnu_mark_flip,
            this.toolStripSeparator_C3,
            this.mnu_itemedit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(331, 176);
            // 
            // mnu_thumb_reload
            // 
            this.mnu_thumb_reload.Name = "mnu_thumb_reload";
            this.mnu_thumb_reload.Size = new System.Drawing.Size(330, 22);
            this.mnu_thumb_reload.Text = "この項目のサムネイルを再ロードする(&R)";
            this.mnu_thumb_reload.Click += new System.EventHandler(this.mnu_thumb_reload_Click);
            // 
            // mnu_thumb_autogen
            // 
            this.mnu_thumb_autogen.Name = "mnu_thumb_autogen";
            this.mnu_thumb_autogen.Size = new System.Drawing.Size(330, 22);
            this.mnu_thumb_autogen.Text = "この項目のサムネイルを自動設定する(&A)";
            this.mnu_thumb_autogen.Click += new System.EventHandler(this.mnu_thumb_autogen_Click);
            // 
            // toolStripSeparator_C1
            // 
            this.toolStripSeparator_C1.Name = "toolStripSeparator_C1";
            this.toolStripSeparator_C1.Size = new System.Drawing.Size(327, 6);
            // 
            // mnu_orgfile_copy
            // 
            this.mnu_orgfile_copy.Name = "mnu_orgfile_copy";
            this.mnu_orgfile_copy.Size = new System.Drawing.Size(330, 22);
            this.mnu_orgfile_copy.Text = "この項目のオリジナルファイルをコピーする(&C)...";
            this.mnu_orgfile_copy.Click += new System.EventHandler(this.mnu_orgfile_copy_Click);
            // 
            // mnu_orgflnm_copyclip
            // 
            this.mnu_orgflnm_copyclip.Name = "mnu_orgflnm_copyclip";
            this.mnu_orgflnm_copyclip.Size = new System.Drawing.Size(330, 22);
            this.mnu_orgflnm_copyclip.Text = "この項目のオリジナルファイル名をクリップボードに転送する(&F)";
            this.mnu_orgflnm_copyclip.Click += new System.EventHandler(this.mnu_orgflnm_copyclip_Click);
            // 
            // mnu_comment_copyclip
            // 
            this.mnu_comment_copyclip.Name = "mnu_comment_copyclip";
            this.mnu_comment_copyclip.Size = new System.Drawing.Size(330, 22);
            this.mnu_comment_copyclip.Text = "この項目のコメントをクリップボードに転送する(&T)";
            this.mnu_comment_copyclip.Click += new System.EventHandler(this.mnu_comment_copyclip_Click);
            // 
            // toolStripSeparator_C2
            // 
            this.toolStripSeparator_C2.Name = "toolStripSeparator_C2";
            this.toolStripSeparator_C2.Size = new System.Drawing.Size(327, 6);
            // 
            // mnu_mark_flip
            // 
            this.mnu_mark_flip.Name = "mnu_mark_flip";
            this.mnu_mark_flip.Size = new System.Drawing.Size(330, 22);
            this.mnu_mark_flip.Text = "この項目のマーク状態を反転する(&M)";
            this.mnu_mark_flip.Click += new System.EventHandler(this.mnu_mark_flip_Click);
            // 
            // toolStripSeparator_C3
            // 
            this.toolStripSeparator_C3.Name = "toolStripSeparator_C3";
            this.toolStripSeparator_C3.Size = new System.Drawing.Size(327, 6);
            // 
            // mnu_itemedit
            // 
            this.mnu_itemedit.Name = "mnu_itemedit";
            this.mnu_itemedit.Size = new System.Drawing.Size(330, 22);
            this.mnu_itemedit.Text = "項目内容の編集(&E)...";
            this.mnu_itemedit.Click += new System.EventHandler(this.mnu_itemedit_Click);
            // 
            // CPanelBoard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Name = "CPanelBoard";
            this.Size = new System.Drawing.Size(359, 240);
            this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.CPanelBoard_QueryContinueDrag);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.CPanelBoard_GiveFeedback);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imglist_default;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_thumb_reload;
        private System.Windows.Forms.ToolStripMenuItem mnu_thumb_autogen;
        private System.Windows.Forms.ToolStripMenuItem mnu_orgfile_copy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator_C1;
        private System.Windows.Forms.ToolStripMenuItem mnu_mark_flip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator_C2;
        private System.Windows.Forms.ToolStripMenuItem mnu_itemedit;
        private System.Windows.Forms.ToolStripMenuItem mnu_comment_copyclip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator_C3;
        private System.Windows.Forms.ToolStripMenuItem mnu_orgflnm_copyclip;
    }
}
