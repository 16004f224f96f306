/*
 * A fixed-size tile that paints a framed, centred thumbnail, a coloured title bar, a small heart
 * mark and an optional mini icon, and turns mouse input into events for its owner. The owner
 * drives the panel by setting Title, ThumbBitmap, CiType, Marked and Selected. None of these
 * setters repaints, so the owner must invalidate. Mouse handlers never change Selected themselves;
 * MouseDown raises PanelSelected with a requested state, and the owner applies it. While
 * IndexOfItems is negative, as after construction or Reset, double-click, press and move input is
 * ignored.
 */
namespace Priverix {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    

    /// <summary>
    /// Summary description for Panel.
    /// </summary>
    public class CPanel : System.Windows.Forms.UserControl {
        /// <summary>
        /// The int argument is the state the panel requests: 1 to select, 2 for not-focused, 0 to
        /// clear, or 9 for a menu on an already selected tile.
        /// </summary>
        public delegate void PanelSelectedEventHandler(
            object sender, int value, 
            System.Windows.Forms.MouseEventArgs e
            );
        public event PanelSelectedEventHandler PanelSelected;
        public delegate void PanelDoubleClickEventHandler(
            object sender, System.Windows.Forms.MouseEventArgs e
            );
        public event PanelDoubleClickEventHandler PanelDoubleClick;
        /// <summary>
        /// Raised at most once per left press, because the recorded start point is cleared before
        /// it fires.
        /// </summary>
        public delegate void PanelDragStartEventHandler(
            object sender
            );
        public event PanelDragStartEventHandler PanelDragStart;

        /// <summary>
        /// These rectangles and the point are in client coordinates and fit the 122x136 size set in
        /// InitializeComponent. The icon point sits inside the lower-left corner of the image
        /// frame, whose bottom is 28+96=124.
        /// </summary>
        private Rectangle m_txtrect = new Rectangle(12, 8, 96, 16);
        private Rectangle m_imgrect = new Rectangle(12, 28, 96, 96);
        private Point m_cscpt = new Point(13, 113);

        /// <summary>
        /// Point.Empty means no left press is being tracked for a drag.
        /// </summary>
        private Point m_drag_startpoint = Point.Empty;

        private System.Windows.Forms.ImageList imagelist_mini;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public CPanel(int xpos, int ypos) {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_panelpos_x = xpos;
            m_panelpos_y = ypos;
            m_marked = 0;
            m_selected = 0;
            // A value of -1 marks both indexes as unassigned, and a negative IndexOfItems disables
            // mouse handling.
            m_index = -1;
            m_index_items = -1;
            m_title = "";
            m_thumbmp = null;
            m_citype = CiTypes.FF_UNKNOWN;
        }

        private int m_index;
        public int IndexOfBoard {
            get {
                return m_index;
            }
            set {
                m_index = value;
            }
        }

        private int m_index_items;
        public int IndexOfItems {
            get {
                return m_index_items;
            }
            set {
                m_index_items = value;
            }
        }

        private short m_marked;
        public short Marked {
            get {
                return m_marked;
            }
            set {
                m_marked = value;
            }
        }

        /// <summary>
        /// Any value other than 1 or 2 paints with the default, unselected colours.
        /// </summary>
        private int m_selected; // 0=non_selected, 1=selected, 2=non_focus
        public int Selected {
            get {
                return m_selected;
            }
            set {
                m_selected = value;
            }
        }

        private int m_panelpos_x;
        private int m_panelpos_y;

        private string m_title;
        public string Title {
            get {
                return m_title;
            }
            set {
                m_title = value;
            }
        }

        /// <summary>
        /// Only the reference is stored. Reset drops it without disposing it, so the caller keeps
        /// ownership of the bitmap.
        /// </summary>
        private Bitmap m_thumbmp;
        public Bitmap ThumbBitmap {
            set {
                m_thumbmp = value;
            }
        }

        private CiTypes m_citype;
        public CiTypes CiType {
            get {
                return m_citype;
            }
            set {
                m_citype = value;
            }
        }

        /// <summary>
        /// The drawing order matters. The outer bevel and heart come first, then the thumbnail and
        /// the frame over its edges, and last the title fill, text and frame.
        /// </summary>
        private void CPanel_Paint(object sender,
                                  System.Windows.Forms.PaintEventArgs e) {
            Graphics g = e.Graphics;

            Pen penwhite = new Pen(SystemColors.ControlLightLight);
            Pen penblack = new Pen(SystemColors.ControlDark);

            g.DrawLine(penwhite, 0, 0, ClientSize.Width - 1, 0); // top
            g.DrawLine(penwhite, 0, 0, 0, ClientSize.Height - 1); // left
            g.DrawLine(penblack, ClientSize.Width - 1, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            g.DrawLine(penblack, 0, ClientSize.Height - 1, ClientSize.Width - 1, ClientSize.Height - 1);
            g.DrawLine(penblack, 3, 9, 7, 9); // heart black
            g.DrawLine(penwhite, 8, 10, 5, 15); // heart white
            // The heart outline is always drawn. Its red fill appears only when Marked is
            // positive.
            if (m_marked > 0) {
                Pen penRed = new Pen(Color.Red);
                g.DrawLine(penRed, 3, 10, 7, 10); // heart red
                g.DrawLine(penRed, 4, 11, 6, 11); // heart red
                g.DrawLine(penRed, 4, 12, 6, 12); // heart red
                g.DrawLine(penRed, 5, 13, 5, 14); // heart red
                penRed.Dispose();
            }

            int imgx, imgy;
            if (m_thumbmp != null) { // draw thumbnail image
                // This centres the thumbnail in the 96x96 frame. For example, a 64x48 bitmap lands
                // at x = 12+(96-64)/2 = 28 and y = 28+(96-48)/2 = 52.
                imgx = m_imgrect.Left
                     + (m_imgrect.Width - m_thumbmp.Width) / 2;
                imgy = m_imgrect.Top
                     + (m_imgrect.Height - m_thumbmp.Height) / 2;
                g.DrawImage(m_thumbmp, imgx, imgy);
            }
            if (m_citype == CiTypes.FF_CAT) { // draw cat mini icon
                g.DrawImage(imagelist_mini.Images[0], m_cscpt.X, m_cscpt.Y);
            }
            // A white rectangle with black top and left edges gives a sunken look. It is drawn
            // after the thumbnail so it covers any edge pixels.
            g.DrawRectangle(penwhite, m_imgrect);
            g.DrawLine(penblack, m_imgrect.Left, m_imgrect.Top,
                       m_imgrect.Left, m_imgrect.Bottom);
            g.DrawLine(penblack, m_imgrect.Left, m_imgrect.Top,
                       m_imgrect.Right, m_imgrect.Top);

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            // NoWrap keeps a long title on one line, clipped to the text rectangle.
            format.FormatFlags = StringFormatFlags.NoWrap;

            Brush brush;
            Brush brushtxt;
            if (m_selected == 1) {
                brush = new SolidBrush(SystemColors.ActiveCaption);
                brushtxt = new SolidBrush(SystemColors.ActiveCaptionText);
            } else if (m_selected == 2) { // not focused
                brush = new SolidBrush(SystemColors.InactiveCaption);
                brushtxt = new SolidBrush(SystemColors.InactiveCaptionText);
            } else {
                brush = new SolidBrush(SystemColors.Control);
                brushtxt = new SolidBrush(SystemColors.WindowText);
            }
            g.FillRectangle(brush, m_txtrect);
            g.DrawString(m_title, this.Font, brushtxt,
                         m_txtrect, format);
            format.Dispose();
            brush.Dispose();
            brushtxt.Dispose();

            g.DrawRectangle(penwhite, m_txtrect);
            g.DrawLine(penblack, m_txtrect.Left, m_txtrect.Top,
                       m_txtrect.Left, m_txtrect.Bottom);
            g.DrawLine(penblack, m_txtrect.Left, m_txtrect.Top,
                       m_txtrect.Right, m_txtrect.Top);

            penwhite.Dispose();
            penblack.Dispose();
        }

        private void CPanel_MouseDoubleClick(object sender,
                                MouseEventArgs e) {
            // Double-clicks on an empty tile, or with any button but the left, are not forwarded.
            if (m_index_items < 0) return;
            if (e.Button != MouseButtons.Left) return;
            if (PanelDoubleClick != null) PanelDoubleClick(this, e);
        }

        private void CPanel_MouseDown(object sender,
                                      MouseEventArgs e) {
            if (m_index_items < 0) return;
            if (PanelSelected == null) return;
            if (e.Button == MouseButtons.Left) {
                // Selection is requested only when the tile is not already selected. The drag
                // start is recorded on every left press, so an already selected tile can still be
                // dragged.
                if (m_selected != 1) PanelSelected(this, 1, e);
                // record drag starting point
                m_drag_startpoint = new Point(e.X, e.Y);
                return;
            }
            // A right press cycles the state. Not-focused (2) asks to clear (0), unselected (0)
            // asks for not-focused (2), and selected (1) asks for the menu (9). Each branch
            // returns so only one request is raised.
            if (e.Button == MouseButtons.Right) {
                if (m_selected == 2) { PanelSelected(this, 0, e); return; } // clear
                if (m_selected == 0) { PanelSelected(this, 2, e); return; } // non focus
                if (m_selected == 1) PanelSelected(this, 9, e); // menu
            }
        }

        private void CPanel_MouseUp(object sender,
                                    MouseEventArgs e) {
            // reset drag starting point
            m_drag_startpoint = Point.Empty;
        }

        private void CPanel_MouseMove(object sender,
                                      MouseEventArgs e) {
            if (m_index_items < 0) return;
            // The dead zone is the system drag size centred on the press point. For a 4x4 size and
            // a press at (50,60), the rectangle spans x 48..51. A move to x=52 falls outside
            // because Contains excludes the right edge, so the drag starts.
            if (m_drag_startpoint != Point.Empty) {
                // if mouse pointer moved too little, do nothing
                Rectangle dragsizerect = new Rectangle(
                   m_drag_startpoint.X - SystemInformation.DragSize.Width/2,
                   m_drag_startpoint.Y - SystemInformation.DragSize.Height/2,
                   SystemInformation.DragSize.Width,
                   SystemInformation.DragSize.Height);
                if (!dragsizerect.Contains(e.X, e.Y)) {
                    // Clearing first means further moves during the same press raise no more drag
                    // events.
                    m_drag_startpoint = Point.Empty;
                    if (PanelDragStart != null) {
                        PanelDragStart(this);
                    }
                }
            }
        }

        /// <summary>
        /// This returns the tile to its empty state and makes it ignore mouse input again.
        /// IndexOfBoard is kept, so the tile keeps its place on the board.
        /// </summary>
        public void Reset() {
            m_marked = 0;
            m_selected = 0;
            m_index_items = -1;
            m_title = "";
            m_thumbmp = null;
            m_citype = CiTypes.FF_UNKNOWN;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // The components container owns the image list, so disposing it releases the list.
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPanel));
			this.imagelist_mini = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imagelist_mini
			// 
			this.imagelist_mini.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagelist_mini.ImageStream")));
			this.imagelist_mini.TransparentColor = System.Drawing.Color.Transparent;
			this.imagelist_mini.Images.SetKeyName(0, "Catsc.bmp");
			// 
			// CPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleBuffered = true;
			this.Name = "CPanel";
			this.Size = new System.Drawing.Size(122, 136);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.CPanel_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CPanel_MouseMove);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.CPanel_MouseDoubleClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CPanel_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CPanel_MouseUp);
			this.ResumeLayout(false);

		}
        #endregion
    }
}
