/*
 * Shows the items of an attached CiData as pages of thumbnail panels laid out in a grid, and keeps
 * a primary (left) and secondary (right) selection by item index. ResetBoardPanel builds the
 * CPanel grid, and _PageLoad copies item title, mark, type and thumbnail into the panels for one
 * page; every page change goes through _PageLoad. Keyboard-style Select* methods, mouse wheel,
 * panel clicks and context menu commands either change the selection locally or raise
 * ItemRequestNotify so the host does the real work. Selection survives paging because it is held
 * as item indexes, and _PageLoad re-highlights whichever panel shows those indexes. AttachedCiData
 * must be set before ResetBoardPanel, which reads its item count without a null check.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Factory7;
using Factory7.Win32;

namespace Priverix
{
	public partial class CPanelBoard : UserControl
	{
		//====================
		//  定数
		//====================
		private const int BOARD_MARGIN_WIDTH = 8;
		private const int BOARD_MARGIN_HEIGHT = 8;
		private const int BOARD_OFFSET_TOP = 4;
		private const int BOARD_OFFSET_LEFT = 4;
		private const int APANEL_WIDTH = 122;
		private const int APANEL_HEIGHT = 136;

		/// <summary>
		/// 個々のパネルのピクセル幅
		/// </summary>
		public static int PanelWidth { get { return APANEL_WIDTH; } }
		/// <summary>
		/// 個々のパネルのピクセル高さ
		/// </summary>
		public static int PanelHeight { get { return APANEL_HEIGHT; } }
		/// <summary>
		/// 指定されたX,Y数によるボード表示サイズを得る
		/// </summary>
		/// <param name="xcount"></param>
		/// <param name="ycount"></param>
		/// <returns></returns>
		public static Size GetBoardSize(int xcount, int ycount)
		{
			// Width and height are whole panels plus a fixed margin; for 4 by 3 panels this gives
			// 122*4+8 = 496 and 136*3+8 = 416.
			int kw = CPanelBoard.APANEL_WIDTH * xcount;
			kw += BOARD_MARGIN_WIDTH;
			int kh = APANEL_HEIGHT * ycount;
			kh += BOARD_MARGIN_HEIGHT;
			return new Size(kw, kh);
		}

		//  アイテムドラッグのカーソル
		private Cursor[] m_drag_cursor = new Cursor[4];

		/// <summary>
		/// Raised by _PageLoad, MarkFlip and UpdateSelectedPanel with the current page, page count
		/// and mark plane, so a host can refresh page and mark displays.
		/// </summary>
		public event PageChangedEventHandler PageChanged;
		public event ItemRequestNotifyEventHandler ItemRequestNotify;

		//=========================
		//  initialize
		//=========================
		public CPanelBoard()
		{
			// The panel list starts empty, so ResetBoardPanel always sees a size change on its
			// first call and builds the grid.
			InitializeComponent();
			m_panel_list.Clear();
			m_xcount = m_ycount = 0;
			m_maxpage = m_curpage = 0;
			m_left_index = m_right_index = -1;
			m_markplane = 0;
			m_cp_selectL = m_cp_selectR = null;
			m_cidata = null;
			m_drag_owner = false;
			// The four cursors are loaded from embedded resources; GiveFeedback picks entries 0
			// and 1 for copy and move of a single item, and 2 and 3 for the same when a secondary
			// selection exists.
			m_drag_cursor[0] = new Cursor(this.GetType(), "res_cursor.Dragcp.cur");
			m_drag_cursor[1] = new Cursor(this.GetType(), "res_cursor.Dragmv.cur");
			m_drag_cursor[2] = new Cursor(this.GetType(), "res_cursor.Drag2cp.cur");
			m_drag_cursor[3] = new Cursor(this.GetType(), "res_cursor.Drag2mv.cur");
		}
		//=========================
		//  property
		//=========================
		public int X { get { return m_xcount; } }
		public int Y { get { return m_ycount; } }
		public int PanelCount { get { return m_panel_list.Count; } }
		public int MaxPage { get { return m_maxpage; } }
		public int CurrentPage { get { return m_curpage; } }
		public CPanel SelectedPanel { get { return m_cp_selectL; } }
		public int SelectedLeftIndex { set { m_left_index = value; } get { return m_left_index; } }
		public int SelectedRightIndex { set { m_right_index = value; } get { return m_right_index; } }
		public int MarkPlane
		{
			set
			{
				// Only planes 0 to 2 are accepted, and only while items exist; any other value is
				// ignored silently.
				if (m_cidata == null || m_cidata.Items.Count == 0 || value < 0 || value > 2)
				{
					return;	//  error
				}
				m_markplane = value;
				// Reloading the page makes each panel show its mark for the newly chosen plane.
				_PageLoad(m_curpage);	//  REFLESH
			}
			get { return m_markplane; }
		}
		public bool IsDragOwner { get { return m_drag_owner; } }
		public CiData AttachedCiData { set { m_cidata = value; } }

		//=========================
		//  members
		//=========================
		private List<CPanel> m_panel_list = new List<CPanel>();
		private int m_xcount;
		private int m_ycount;
		private int m_maxpage;
		private int m_curpage;
		/// <summary>
		/// Item index (not panel index) of the primary selection, -1 when nothing is selected; it
		/// persists across page changes.
		/// </summary>
		private int m_left_index;
		/// <summary>
		/// Item index of the secondary selection, -1 when none; code keeps it different from
		/// m_left_index by clearing it when both would match.
		/// </summary>
		private int m_right_index;
		/// <summary>
		/// Selects which SlideMark entry of each item is shown and toggled.
		/// </summary>
		private int m_markplane;
		private CiData m_cidata;
		/// <summary>
		/// Panel currently showing the primary selection, null when that item is not on the visible
		/// page; _PageLoad resets and re-finds it.
		/// </summary>
		private CPanel m_cp_selectL;
		private CPanel m_cp_selectR;
		private bool m_drag_owner;

		/// <summary>
		/// ページ変更通知ハンドラ
		/// </summary>
		/// <param name="sender">Delegateのみ</param>
		/// <param name="curpage"></param>
		/// <param name="maxpage"></param>
		/// <param name="markplane"></param>
		public delegate void PageChangedEventHandler(object sender, int curpage, int maxpage, int markplane);
		/// <summary>
		/// 処理依頼通知ハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="request"></param>
		public delegate void ItemRequestNotifyEventHandler(object sender, CpbRequest request);

		//===========================
		//  マウスホイ－ルイベント
		//===========================
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (m_cidata == null || m_cidata.Items.Count == 0)
			{
				return;
			}
			// The Control key state is read from the keyboard at wheel time, so Ctrl plus wheel
			// jumps to the first or last page instead of stepping one.
			bool kctrl = CsWin32.CsGetAsyncKeyState(Keys.ControlKey);
			if (e.Delta < 0) //ダウン
			{
				if (kctrl)
				{
					//Ctrlキーを押しながらホイール下は最終ページ表示
					_PageLoad(m_maxpage);
				}
				else
				{
					//最後のページでなければ、次ページ表示
					if (m_curpage < m_maxpage)
					{
						_PageLoad(m_curpage + 1);
					}
				}
			}
			else if (e.Delta > 0)  //アップ
			{
				if (kctrl)
				{
					//Ctrlキーを押しながらホイール上は先頭ページ表示
					_PageLoad(1);
				}
				else
				{
					//最初のページでなければ、前ページ表示
					if (m_curpage > 1)
					{
						_PageLoad(m_curpage - 1);
					}
				}
			}
		}

		//-- CPanel.PanelSelectedEvent
		//   [1]:SELECT [2]:SUB-SELECT [0]:SUB-RELEASE [9]:CONTEXT_MENU
		private void CPanel_PanelSelected(object sender, int value, MouseEventArgs e)
		{
			// Value 1 moves the primary selection to this panel, 2 moves the secondary selection,
			// 0 clears the secondary selection and 9 opens the context menu at the click point.
			CPanel cp = (CPanel)sender;
			if (value == 1)
			{
				//アイテム選択
				if (m_cp_selectL != null)
				{
					m_cp_selectL.Selected = 0;
					m_cp_selectL.Invalidate();
				}
				m_left_index = cp.IndexOfItems;
				// If the secondary selection was on the same item it is dropped, so one item is
				// never both primary and secondary.
				if (m_right_index == m_left_index)
				{
					m_right_index = -1;
					m_cp_selectR = null;
				}
				cp.Selected = 1;
				cp.Invalidate();
				m_cp_selectL = cp;
				// The host is asked to show the comment of the newly selected item.
				_OnItemRequestNotify(CpbRequest.DISPLAY_COMMENT);
			}
			else if (value == 2)
			{
				//副次アイテム選択
				if (m_cp_selectR != null)
				{
					m_cp_selectR.Selected = 0;
					m_cp_selectR.Invalidate();
				}
				m_right_index = cp.IndexOfItems;
				cp.Selected = 2;
				cp.Invalidate();
				m_cp_selectR = cp;
			}
			else if (value == 0)
			{
				//副次アイテム選択解除
				m_right_index = -1;
				cp.Selected = 0;
				cp.Invalidate();
				m_cp_selectR = null;
			}
			else if (value == 9)
			{
				//コンテキストメニューを呼び出す
				_ShowContextMenu(cp, e.Location);
			}
		}
		//-- cpanelダブルクリック
		//   [ALT+L] EDIT_ITEM [SHIFT+L] SHOW_EXTERNAL [___+L] SHOW_INTERNAL
		private void CPanel_PanelDoubleClick(object sender, MouseEventArgs e)
		{
			// Alt wins over Shift when both are held; with neither, the item is shown internally.
			bool kalt = CsWin32.CsGetAsyncKeyState(Keys.Menu);
			bool kshift = CsWin32.CsGetAsyncKeyState(Keys.ShiftKey);
			//--> view request
			if (kalt)
			{
				_OnItemRequestNotify(CpbRequest.EDIT_ITEM);
			}
			else if (kshift)
			{
				_OnItemRequestNotify(CpbRequest.SHOW_EXTERNAL);
			}
			else
			{
				_OnItemRequestNotify(CpbRequest.SHOW_INTERNAL);
			}
		}

		//-- ドラッグ処理
		private void CPanel_PanelDragStart(object sender)
		{
			//	取得デ－タの作成
			CiItem[] cis = m_cidata.GetCiItems(m_left_index, m_right_index);
			// GetCiItems returns null when there is nothing to drag, and then no drag starts.
			if (cis == null)
			{
				return;
			}
			//	クリップボ－ド転送
			ClipboardSet(cis, "Factory7.CiItemDrag");
			//	ドラッグデ－タ
			ushort kl = (ushort)m_left_index;
			// Both indexes are packed into one number: primary in the upper 16 bits, secondary in
			// the lower 16; a secondary of -1 becomes 0xFFFF. For primary 5 and no secondary the
			// value is 0x0005FFFF. Each index keeps only its low 16 bits.
			ushort kr = (ushort)m_right_index;
			uint idx = (uint)kl << 16;
			idx += (uint)kr;
			DataObject data = new DataObject();
			// The packed indexes are stored under the format name of the CiItem[] type.
			data.SetData(typeof(CiItem[]), idx);
			//	ドラッグ処理
			m_drag_owner = true;
			// m_drag_owner is true only while DoDragDrop runs, which is what IsDragOwner reports
			// during the drag.
			DragDropEffects effect = this.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
			m_drag_owner = false;
			// Only a completed move offers to delete the source items; copy and cancel leave the
			// catalog unchanged.
			if (effect == DragDropEffects.Move)
			{
				string scapt = "移動された項目を元のカタログから削除してよろしいですか？\u3000";
				string stitl = "カタログ項目の削除";
				DialogResult kdr = MessageBox.Show(this, scapt, stitl, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (kdr != DialogResult.Yes)
				{
					return;
				}
				// After removal the secondary selection no longer exists, so page count and
				// indexes are recomputed by UpdateCiData before the page is redrawn.
				m_cidata.RemoveCiItem(m_left_index, m_right_index);
				m_right_index = -1;
				//	SET POSINFO && REFLESH PANELS
				this.UpdateCiData();
				this.ShowCurrentPage();
			}
		}
		//-- ドラッグ設定
		private void CPanelBoard_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			//汎用カーソルは使用せず、独自カーソルを使用する
			e.UseDefaultCursors = false;
			//カーソルを表示する(マウスの移動に連動)
			if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
			{
				// A secondary selection means more than one item is dragged, which selects the
				// multi-item cursor variant.
				if (m_right_index >= 0)
				{
					Cursor.Current = m_drag_cursor[3];
				}
				else
				{
					Cursor.Current = m_drag_cursor[1];
				}
			}
			else if ((e.Effect & DragDropEffects.Copy) == DragDropEffects.Copy)
			{
				if (m_right_index >= 0)
				{
					Cursor.Current = m_drag_cursor[2];
				}
				else
				{
					Cursor.Current = m_drag_cursor[0];
				}
			}
			else
			{
				// No allowed effect shows the standard no-drop cursor.
				Cursor.Current = Cursors.No;
			}
		}
		//-- mouse-right-button
		private void CPanelBoard_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			// MOUSE-RIGHT
			if ((e.KeyState & 2) != 0)
			{
				// Bit value 2 in KeyState is the right mouse button; pressing it during a drag
				// cancels the drag.
				e.Action = DragAction.Cancel;
			}
			else if (e.Action == DragAction.Drop)
			{
				// Mono sends the drop through the X server and leaves the drag loop before it comes
				// back: let it arrive before DoDragDrop returns, while the drag is still this board's.
				BeginInvoke(new MethodInvoker(_WaitDrop));
			}
		}
		private void _WaitDrop()
		{
			// Pumps pending messages ten times with 10 ms pauses, about 100 ms in total.
			for (int i = 0; i < 10; i++)
			{
				System.Threading.Thread.Sleep(10);
				Application.DoEvents();
			}
		}

		//=================
		//  CONTEXT MENU
		//=================
		// 【この項目のサムネイルを再ロードする】
		private void mnu_thumb_reload_Click(object sender, EventArgs e)
		{
			// Pending window messages are processed first, so the closed menu area is handled
			// before the request handler runs.
			Application.DoEvents();
			//<< 通知イベントで画像再読み込み >>
			_OnItemRequestNotify(CpbRequest.RELOAD_THUMB);
		}
		// 【この項目のサムネイルを自動設定する】
		private void mnu_thumb_autogen_Click(object sender, EventArgs e)
		{
			Application.DoEvents();
			//<< 通知イベントで自動設定 >>
			_OnItemRequestNotify(CpbRequest.AUTOGEN_THUMB);
		}
		//【この項目のオリジナルファイルをコピーする】
		private void mnu_orgfile_copy_Click(object sender, EventArgs e)
		{
			_OnItemRequestNotify(CpbRequest.COPY_ORGFILE);
		}
		//【この項目のファイル名をクリップボードに転送する】
		private void mnu_orgflnm_copyclip_Click(object sender, EventArgs e)
		{
			_OnItemRequestNotify(CpbRequest.COPY_ORGFLNM_TOCLIP);
		}
		//【この項目のコメントをクリップボードに転送する】
		private void mnu_comment_copyclip_Click(object sender, EventArgs e)
		{
			_OnItemRequestNotify(CpbRequest.COPY_COMMENT_TOCLIP);
		}
		//【この項目のマーク状態を反転する】
		private void mnu_mark_flip_Click(object sender, EventArgs e)
		{
			MarkFlip();
		}
		//【この項目内容の編集】
		private void mnu_itemedit_Click(object sender, EventArgs e)
		{
			_OnItemRequestNotify(CpbRequest.EDIT_ITEM);
		}

		//=========================
		//  public API
		//=========================

		/// <summary>
		/// パネルボードの内容を全てクリアする
		/// Reset all panels on thie board
		/// </summary>
		public void ResetPanels()
		{
			// Each panel is reset, but indexes, page numbers and selection fields are left as they
			// are.
			foreach (CPanel cp in m_panel_list)
			{
				cp.Reset();
			}
		}

		/// <summary>
		/// board panelsをクリアして再構築する
		/// Clear and Reconstruct board panels
		/// </summary>
		/// <param name="reset_markplane">true:set markplane[0] , false:no-update</param>
		/// <param name="xcount">X-element num</param>
		/// <param name="ycount">Y-element num</param>
		public void ResetBoardPanel(bool reset_markplane, int xcount, int ycount)
		{
			// The mark plane is reset before any reload, so the page drawn below already uses
			// plane 0.
			if (reset_markplane)
			{
				m_markplane = 0;
			}
			//X*Y行列から成るパネルボードをリビルド
			//面倒な判定は無しでガツガツとやってしまう
			if (m_xcount != xcount || m_ycount != ycount)
			{
				m_xcount = xcount;
				m_ycount = ycount;
				//--(1)PANEL SETUP
				//	cleanup
				this.SuspendLayout();
				foreach (CPanel kp in m_panel_list)
				{
					// Handlers are removed before disposal so the old panels hold no references
					// back to this board.
					kp.PanelSelected -= CPanel_PanelSelected;
					kp.PanelDoubleClick -= CPanel_PanelDoubleClick;
					kp.PanelDragStart -= CPanel_PanelDragStart;
					this.Controls.Remove(kp);
					kp.Dispose();
				}
				m_panel_list.Clear();
				//	setup
				int klistidx = 0;
				// Panels are created row by row, so IndexOfBoard equals y*xcount + x; the Select*
				// methods rely on this to step by one for left/right and by xcount for up/down.
				for (int kv = 0; kv < ycount; kv++)
				{
					for (int kh = 0; kh < xcount; kh++)
					{
						CPanel kp = new CPanel(kh, kv);
						int kx = BOARD_OFFSET_LEFT + kh * APANEL_WIDTH;
						int ky = BOARD_OFFSET_TOP + kv * APANEL_HEIGHT;
						kp.Location = new Point(kx, ky);
						kp.IndexOfBoard = klistidx;
						klistidx += 1;
						kp.PanelSelected += CPanel_PanelSelected;		//[event]
						kp.PanelDoubleClick += CPanel_PanelDoubleClick;	//[event]
						kp.PanelDragStart += CPanel_PanelDragStart;		//[event]
						m_panel_list.Add(kp);
					}
				}
				// All panels are added to Controls only after the list is complete, inside
				// SuspendLayout/ResumeLayout, so layout runs once.
				foreach (CPanel kp in m_panel_list)
				{
					this.Controls.Add(kp);
				}
				this.ResumeLayout(true);
			}
			//--(2)INDEX SETUP
			//	前処理（PANELクリア）は済んでいるのでページを切り替えるだけでOK
			if (m_cidata.Items.Count == 0)
			{
				//廃棄処理で内容が空のとき
				m_left_index = -1;
				m_right_index = -1;
				m_maxpage = 0;
				_PageLoad(0);
				return;
			}
			m_left_index = 0;	//先頭アイテムがデフォルト選択
			m_right_index = -1;
			// Page count is the item count divided by panels per page, rounded up: 25 items on 12
			// panels gives (25+11)/12 = 3.
			m_maxpage = (m_cidata.Items.Count + m_panel_list.Count - 1) / m_panel_list.Count;
			//  draw
			_PageLoad(1);
		}

		/// <summary>
		/// アイテムリストの件数に応じてインデクスをアップデート
		/// </summary>
		public void UpdateCiData()
		{
			// Only the counters are recalculated here; nothing is redrawn, so a caller must follow
			// with ShowCurrentPage or another page call.
			if (m_cidata.Items.Count == 0)
			{
				m_maxpage = 0;
				m_curpage = 0;
				m_left_index = -1;
				m_right_index = -1;
				return;
			}
			m_maxpage = (m_cidata.Items.Count + m_panel_list.Count - 1) / m_panel_list.Count;
			//
			if (m_curpage == 0)
			{
				// Page 0 means there was no data before, so the first page is chosen; a page
				// beyond the new last page is pulled back to it.
				m_curpage = 1;
			}
			else if (m_curpage > m_maxpage)
			{
				m_curpage = m_maxpage;
			}
			// The primary index is clamped into 0..Count-1; the secondary index is not checked
			// here.
			if (m_left_index < 0)
			{
				m_left_index = 0;
			}
			else if (m_left_index > m_cidata.Items.Count - 1)
			{
				m_left_index = m_cidata.Items.Count - 1;
			}
		}

		/// <summary>
		/// 表示するページの切換
		/// </summary>
		/// <param name="page"></param>
		public void ShowPage(int page)
		{
			// Valid pages are 1..MaxPage; page 0 can only be reached through _PageLoad when the
			// list is empty.
			if (m_cidata == null || page < 1 || page > m_maxpage)
			{
				return;
			}
			_PageLoad(page);
		}
		//--
		public void ShowNextPage()
		{
			if (m_cidata == null || m_curpage >= m_maxpage)
			{
				return;
			}
			_PageLoad(m_curpage + 1);
		}
		//--
		public void ShowPrevPage()
		{
			if (m_cidata == null || m_curpage <= 1)
			{
				return;
			}
			_PageLoad(m_curpage - 1);
		}
		//--
		public void ShowLastPage()
		{
			if (m_cidata == null)
			{
				return;
			}
			// With no items MaxPage is 0, so this shows the cleared page 0.
			_PageLoad(m_maxpage);
		}
		//--  refresh current page
		public void ShowCurrentPage()
		{
			if (m_cidata == null)
			{
				return;
			}
			_PageLoad(m_curpage);
		}

		/// <summary>
		/// 現在表示中のインデックスの先頭と末尾を得る
		/// </summary>
		/// <param name="ktop">index of top</param>
		/// <param name="kend">index of end</param>
		public void GetCurrentPageItemIndex(out int ktop, out int kend)
		{
			// The range starts at the first panel and ends at the last consecutive panel with a
			// non-negative item index; for 12 panels, 25 items and page 3 it yields 24 to 24.
			ktop = m_panel_list[0].IndexOfItems;
			kend = ktop;
			for (int ki = 1; ki < m_panel_list.Count; ki++)
			{
				if (m_panel_list[ki].IndexOfItems < 0)
				{
					break;
				}
				kend = m_panel_list[ki].IndexOfItems;
			}
		}

		/// <summary>
		/// 選択中のアイテムが現在のページ内に表示されているかどうか
		/// </summary>
		/// <returns></returns>
		public bool IsVisibleLeftSelectedItem()
		{
			// No primary selection counts as not visible.
			if (m_left_index < 0)
			{
				return false;
			}
			// Same range scan as GetCurrentPageItemIndex, repeated inline.
			int ktop = m_panel_list[0].IndexOfItems;
			int kend = ktop;
			for (int ki = 1; ki < m_panel_list.Count; ki++)
			{
				if (m_panel_list[ki].IndexOfItems < 0)
				{
					break;
				}
				kend = m_panel_list[ki].IndexOfItems;
			}
			if (m_left_index >= ktop && m_left_index <= kend)
			{
				return true;	//in current page
			}
			return false;
		}

		//-- select top item in present page
		public void SelectTopItem()
		{
			if (m_cidata == null || m_cidata.Items.Count == 0)
			{
				return;
			}
			if (m_cp_selectL != null)
			{
				m_cp_selectL.Selected = 0;
				m_cp_selectL.Invalidate();
			}
			// The first panel of the page becomes the primary selection; the previous primary
			// panel is unhighlighted first.
			CPanel kcp = m_panel_list[0];
			m_left_index = kcp.IndexOfItems;
			if (m_right_index == m_left_index)
			{
				m_right_index = -1;
				m_cp_selectR = null;
			}
			kcp.Selected = 1;
			kcp.Invalidate();
			m_cp_selectL = kcp;
			//-- Comment更新
			_OnItemRequestNotify(CpbRequest.DISPLAY_COMMENT);
		}
		//-- select end item in present page
		public void SelectEndItem()
		{
			if (m_cidata == null || m_cidata.Items.Count == 0)
			{
				return;
			}
			int kend = 0;
			// Searches backward for the last panel that shows an item; on a partly filled page
			// this is before the end of the grid.
			for (int ki = (m_panel_list.Count - 1); ki >= 0; ki--)
			{
				if (m_panel_list[ki].IndexOfItems >= 0)
				{
					kend = ki;
					break;
				}
			}
			if (m_cp_selectL != null)
			{
				m_cp_selectL.Selected = 0;
				m_cp_selectL.Invalidate();
			}
			CPanel kcp = m_panel_list[kend];
			m_left_index = kcp.IndexOfItems;
			if (m_right_index == m_left_index)
			{
				m_right_index = -1;
				m_cp_selectR = null;
			}
			kcp.Selected = 1;
			kcp.Invalidate();
			m_cp_selectL = kcp;
			//-- Comment更新
			_OnItemRequestNotify(CpbRequest.DISPLAY_COMMENT);
		}
		//-- 次項目へ移動
		public void SelectRightItem()
		{
			if (m_cidata == null || m_cidata.Items.Count == 0 || m_cp_selectL == null)
			{
				return;
			}
			int kbindex = m_cp_selectL.IndexOfBoard;
			int kcindex = m_cp_selectL.IndexOfItems;
			// Nothing happens on the last item of the list.
			if (kcindex + 1 >= m_cidata.Items.Count)
			{
				return;
			}
			// Within the page the next panel is selected directly; its item exists because of the
			// check above.
			if (kbindex + 1 < m_panel_list.Count)
			{
				m_cp_selectL.Selected = 0;
				m_cp_selectL.Invalidate();
				//--
				CPanel kcp = m_panel_list[kbindex + 1];
				m_left_index = kcp.IndexOfItems;
				if (m_right_index == m_left_index)
				{
					m_right_index = -1;
					m_cp_selectR = null;
				}
				kcp.Selected = 1;
				kcp.Invalidate();
				m_cp_selectL = kcp;
				//-- Comment更新
				_OnItemRequestNotify(CpbRequest.DISPLAY_COMMENT);
			}
			else
			{
				// At the last panel the index is set first and the next page is loaded, and
				// _PageLoad then highlights the panel holding that index.
				if (kcindex + 1 < m_cidata.Items.Count)
				{
					m_left_index = kcindex + 1;
					if (m_right_index == m_left_index)
					{
						m_right_index = -1;
					}
					ShowNextPage();
				}
			}
		}
		//-- 前項目へ移動
		public void SelectLeftItem()
		{
			if (m_cidata == null || m_cidata.Items.Count == 0 || m_cp_selectL == null)
			{
				return;
			}
			int kbindex = m_cp_selectL.IndexOfBoard;
			int kcindex = m_cp_selectL.IndexOfItems;
			// Nothing happens on the first item of the list.
			if (kcindex <= 0)
			{
				return;
			}
			if (kbindex - 1 >= 0)
			{
				m_cp_selectL.Selected = 0;
				m_cp_selectL.Invalidate();
				//--
				CPanel kcp = m_panel_list[kbindex - 1];
				m_left_index = kcp.IndexOfItems;
				if (m_right_index == m_left_index)
				{
					m_right_index = -1;
					m_cp_selectR = null;
				}
				kcp.Selected = 1;
				kcp.Invalidate();
				m_cp_selectL = kcp;
				//-- Comment更新
				_OnItemRequestNotify(CpbRequest.DISPLAY_COMMENT);
			}
			else
			{
				if (kcindex - 1 >= 0)
				{
					m_left_index = kcindex - 1;
					if (m_right_index == m_left_index)
					{
						m_right_index = -1;
					}
					// ShowPrevPage reloads the page, and _PageLoad highlights the panel showing
					// the new primary index.
					ShowPrevPage();
				}
			}
		}

		//-- 上項目へ移動
		public void SelectUpperItem()
		{
			if (m_cidata == null || m_cidata.Items.Count == 0 || m_cp_selectL == null)
			{
				return;
			}
			int kbindex = m_cp_selectL.IndexOfBoard;
			int kcindex = m_cp_selectL.IndexOfItems;
			// Moving up by xcount panels stays on the page when a row above exists.
			if (kbindex - m_xcount >= 0)
			{
				m_cp_selectL.Selected = 0;
				m_cp_selectL.Invalidate();
				//--
				CPanel kcp = m_panel_list[kbindex - m_xcount];
				m_left_index = kcp.IndexOfItems;
				if (m_right_index == m_left_index)
				{
					m_right_index = -1;
					m_cp_selectR = null;
				}
				kcp.Selected = 1;
				kcp.Invalidate();
				m_cp_selectL = kcp;
				//-- Comment更新
				_OnItemRequestNotify(CpbRequest.DISPLAY_COMMENT);
			}
			else
			{
				// From the top row the item one row up lies on the previous page; with 4 columns
				// and 12 panels, item 14 on panel 2 of page 2 moves to item 10, shown on panel 10
				// of page 1.
				if (kcindex - m_xcount >= 0)
				{
					m_left_index = kcindex - m_xcount;
					if (m_right_index == m_left_index)
					{
						m_right_index = -1;
					}
					ShowPrevPage();
				}
			}
		}
		//-- 下項目へ移動
		public void SelectLowerItem()
		{
			if (m_cidata == null || m_cidata.Items.Count == 0 || m_cp_selectL == null)
			{
				return;
			}
			int kbindex = m_cp_selectL.IndexOfBoard;
			int kcindex = m_cp_selectL.IndexOfItems;
			// Both the panel below and the item below must exist; on a partly filled last page the
			// panel may exist while its item does not.
			if (kbindex + m_xcount < m_panel_list.Count && kcindex + m_xcount < m_cidata.Items.Count)
			{
				m_cp_selectL.Selected = 0;
				m_cp_selectL.Invalidate();
				//--
				CPanel kcp = m_panel_list[kbindex + m_xcount];
				m_left_index = kcp.IndexOfItems;
				if (m_right_index == m_left_index)
				{
					m_right_index = -1;
					m_cp_selectR = null;
				}
				kcp.Selected = 1;
				kcp.Invalidate();
				m_cp_selectL = kcp;
				//-- Comment更新
				_OnItemRequestNotify(CpbRequest.DISPLAY_COMMENT);
			}
			else
			{
				// From the bottom row the move goes to the next page only if the target item
				// exists; with 4 columns, 12 panels and 25 items, item 21 on panel 9 does not move
				// because 25 is not below 25.
				if (kcindex + m_xcount < m_cidata.Items.Count)
				{
					m_left_index = kcindex + m_xcount;
					if (m_right_index == m_left_index)
					{
						m_right_index = -1;
					}
					ShowNextPage();
				}
			}
		}

		//--
		public void SelectItem(int kindex)
		{
			if (m_cidata == null || m_cidata.Items.Count == 0)
			{
				return;
			}
			// Page and panel position follow from the item index: with 12 panels, item 25 is on
			// page 25/12+1 = 3, panel 25%12 = 1.
			int kopage = kindex / m_panel_list.Count + 1;
			int kbindex = kindex % m_panel_list.Count;
			if (kopage == m_curpage)
			{
				if (m_cp_selectL != null)
				{
					m_cp_selectL.Selected = 0;
					m_cp_selectL.Invalidate();
				}
				m_left_index = kindex;
				if (m_right_index == m_left_index)
				{
					m_right_index = -1;
					m_cp_selectR = null;
				}
				CPanel kcp = m_panel_list[kbindex];
				kcp.Selected = 1;
				kcp.Invalidate();
				m_cp_selectL = kcp;
				//-- Comment更新
				_OnItemRequestNotify(CpbRequest.DISPLAY_COMMENT);
			}
			else
			{
				m_left_index = kindex;
				if (m_right_index == m_left_index)
				{
					m_right_index = -1;
				}
				// On another page the index is stored first, and ShowPage then highlights it; an
				// index beyond the last page is not shown.
				ShowPage(kopage);
			}
		}

		/// <summary>
		/// アイテムのマーク状態を反転表示する
		/// </summary>
		public void MarkFlip()
		{
			if (m_cidata == null || m_cidata.Items.Count == 0 || m_left_index < 0)
			{
				return;
			}
			CiItem kci;
			short kv;
			kci = m_cidata.Items[m_left_index];
			// Zero becomes 1 and any other value becomes 0 in the current mark plane.
			if (kci.SlideMark[m_markplane] == 0)
			{
				kci.SlideMark[m_markplane] = 1;
				kv = 1;
			}
			else
			{
				kci.SlideMark[m_markplane] = 0;
				kv = 0;
			}
			// Touched records that the catalog data changed.
			m_cidata.Touched = true;
			// The panel and PageChanged are updated only when the selected item is on the visible
			// page; the item's mark is changed either way.
			if (m_cp_selectL != null)
			{
				m_cp_selectL.Marked = kv;
				m_cp_selectL.Invalidate();
				//<表示中パネルのマークを更新した事を通知>
				if (PageChanged != null)
				{
					PageChanged(this, m_curpage, m_maxpage, m_markplane);
				}
			}
		}

		/// <summary>
		/// リスト中のマーク状態を全て同じ状態にする
		/// </summary>
		/// <param name="mark_value"></param>
		public void SetMarkAll(int mark_value)
		{
			if (m_cidata == null || m_cidata.Items.Count == 0)
			{
				return;
			}
			// Touched is set only when at least one item actually changed, while the page is
			// always redrawn.
			bool kflag = false;
			foreach (CiItem kci in m_cidata.Items)
			{
				if (kci.SlideMark[m_markplane] != (short)mark_value)
				{
					kci.SlideMark[m_markplane] = (short)mark_value;
					kflag = true;
				}
			}
			//
			if (kflag)
			{
				m_cidata.Touched = true;
			}
			_PageLoad(m_curpage);       //再描画
		}

		/// <summary>
		/// 選択中パネルの更新
		/// </summary>
		public void UpdateSelectedPanel()
		{
			//<選択中のパネルの内容更新>
			if (m_cp_selectL != null)
			{
				// The panel is refreshed from the item at m_left_index, which must be the item
				// m_cp_selectL shows; items without a thumbnail get the default image for their
				// type.
				if (m_cidata.Items[m_left_index].ThumbBitmap != null)
				{
					m_cp_selectL.ThumbBitmap = m_cidata.Items[m_left_index].ThumbBitmap;
				}
				else
				{
					m_cp_selectL.ThumbBitmap = (Bitmap)GetDefaultThumb(m_cidata.Items[m_left_index].CiType);
				}
				m_cp_selectL.Title = m_cidata.Items[m_left_index].Title;
				m_cp_selectL.CiType = m_cidata.Items[m_left_index].CiType;
				m_cp_selectL.Invalidate();
				//<表示中パネルを更新した事を通知>
				if (PageChanged != null)
				{
					PageChanged(this, m_curpage, m_maxpage, m_markplane);
				}
				_OnItemRequestNotify(CpbRequest.DISPLAY_COMMENT);
			}
		}

		//---
		//  デフォルトサムネイル
		//---
		public Image GetDefaultThumb(CiTypes citype)
		{
			// Indexes refer to the image list order set up with the control: 1 for catalogs, then
			// one per media type. Unknown types fall back to image 0.
			switch (citype)
			{
				case CiTypes.FF_CAT:
					return imglist_default.Images[1]; //Cmn.bmp
				case CiTypes.FF_MIDI:
					return imglist_default.Images[2]; // Mid.bmp
				case CiTypes.FF_WAVE:
					return imglist_default.Images[4]; // Wav.bmp
				case CiTypes.FF_EXT_SOUND:
					return imglist_default.Images[6]; // Aiff.bmp
				case CiTypes.FF_RAM:
					return imglist_default.Images[7]; // Ram.bmp
				case CiTypes.FF_ABS:
					return imglist_default.Images[8]; // Abs.bmp
				case CiTypes.FF_MP3:
					return imglist_default.Images[9]; // Mp3.bmp
				case CiTypes.FF_M3U:
					return imglist_default.Images[10]; // M3u.bmp
				case CiTypes.FF_WMA:
					return imglist_default.Images[11]; // Wma.bmp
				case CiTypes.FF_EXT_MOVIE:
					return imglist_default.Images[12]; // Avi.bmp
				case CiTypes.FF_MPG:
					return imglist_default.Images[13]; // Mpg.bmp
				case CiTypes.FF_MOV:
					return imglist_default.Images[14]; // Mov.bmp
				case CiTypes.FF_WMV:
					return imglist_default.Images[15]; // Wmv.bmp
				case CiTypes.FF_WPL:
					return imglist_default.Images[16]; // Wpl.bmp
				case CiTypes.FF_RM:
					return imglist_default.Images[17]; // Rm.bmp
				case CiTypes.FF_DIVX:
					return imglist_default.Images[18]; // Divx.bmp
				case CiTypes.FF_MP4:
					return imglist_default.Images[19]; // Mp4.bmp
			}
			return imglist_default.Images[0];   //Ngcat.bmp
		}
		public Image GetPlayingThumb(CiTypes citype)
		{
			// Only MIDI and WAVE have a playing variant; every other type yields null, so callers
			// must handle null.
			switch (citype)
			{
				case CiTypes.FF_MIDI:
					return imglist_default.Images[3]; // Mid2.bmp
				case CiTypes.FF_WAVE:
					return imglist_default.Images[5]; // Wav2.bmp
			}
			return null;
		}

		//---
		//  put into CLIP-BOARD
		//---
		public void ClipboardSet(CiItem[] cis, string typestr)
		{
			if (cis == null)
			{
				return;
			}
			// Each item's bytes are appended in order, giving one record per item back to back;
			// ClipboardGet reads them back this way.
			List<byte> lb = new List<byte>();
			foreach (CiItem ki in cis)
			{
				lb.AddRange(ki.GetByteData());
			}
			byte[] b = lb.ToArray();
			DataObject kdo = new DataObject();
			kdo.SetData(typestr, b);
			// SetDataObject replaces whatever the clipboard held before.
			Clipboard.SetDataObject(kdo);
		}
		//-- CLIP-BOARDチェック
		public bool ClipboardCheck(string typestr)
		{
			IDataObject kdata = Clipboard.GetDataObject();
			// True only when the clipboard holds data in the given format name.
			if (kdata != null && kdata.GetDataPresent(typestr))
			{
				return true;
			}
			return false;
		}
		//-- CLIP-BOARD取得
		public CiItem[] ClipboardGet(string typestr)
		{
			IDataObject kdata = Clipboard.GetDataObject();
			if (kdata != null && kdata.GetDataPresent(typestr))
			{
				// Each record becomes a new CiItem, in clipboard order; when the format is absent
				// the method returns null.
				List<CiItem> klist = new List<CiItem>();
				byte[] krecord = new byte[CiData.LEN_CIITEM];
				byte[] kbytes = (byte[])kdata.GetData(typestr);
				int kpos = 0;
				// The clipboard bytes must be CiData.LEN_CIITEM-sized records placed one after
				// another, as ClipboardSet writes them. Each record is read through the same krecord
				// buffer.
				while (kpos < kbytes.Length)
				{
					Array.Copy(kbytes, kpos, krecord, 0, CiData.LEN_CIITEM);
					CiItem kci = new CiItem();
					kci.SetByteData(krecord);
					klist.Add(kci);
					kpos += CiData.LEN_CIITEM;
				}
				return klist.ToArray();
			}
			return null;
		}
		/// <summary>
		/// スクリ－ン座標をアイテムインデックスに変換
		/// </summary>
		/// <param name="x">int</param>
		/// <param name="y">int</param>
		/// <returns>Index of CiData.Items / out of area or no data is negative</returns>
		public int CalcDropIndex(int x, int y)
		{
			// The arguments are screen coordinates, as in drag events; they are converted to this
			// board's client coordinates first.
			Point kpt = this.PointToClient(new Point(x, y));
			if (kpt.X < BOARD_OFFSET_LEFT || kpt.Y < BOARD_OFFSET_TOP)
			{
				return -1;  //out of area
			}
			// Grid cell by integer division: client point (130, 150) gives column (130-4)/122 = 1
			// and row (150-4)/136 = 1.
			int kx = (kpt.X - BOARD_OFFSET_LEFT) / APANEL_WIDTH;
			int ky = (kpt.Y - BOARD_OFFSET_TOP) / APANEL_HEIGHT;
			if (kx >= m_xcount || ky >= m_ycount)
			{
				return -2;  //out of area
			}
			// The item index is the first item of the current page plus the cell offset; for 4 by
			// 3 on page 2 the cell above gives 12 + 4*1 + 1 = 17.
			int kistart = (m_curpage - 1) * m_xcount * m_ycount;
			int kindex = kistart + m_xcount * ky + kx;
			// -1 is left of or above the grid, -2 beyond the grid, -3 an empty cell past the last
			// item.
			if (kindex >= m_cidata.Items.Count)
			{
				return -3;  //non eixst data
			}
			return kindex;
		}

		//-- ポップアップメニューを表示する
		public void PopupContextMenu()
		{
			// The point is relative to the selected panel, since _ShowContextMenu shows the menu
			// on that panel.
			Point kpoint = new Point(61, 45);
			//--
			_ShowContextMenu(m_cp_selectL, kpoint);
		}

		//=========================
		//  private methods
		//=========================

		//-- ItemRequestNotify
		private void _OnItemRequestNotify(CpbRequest request)
		{
			// Without a subscriber requests are silently dropped.
			if (ItemRequestNotify == null)
			{
				return;
			}
			ItemRequestNotify(this, request);
		}

		//-- ポップアップメニュー表示
		private void _ShowContextMenu(CPanel cp, Point pt)
		{
			// Catalog items can only auto-generate a thumbnail, image types can only reload it,
			// and other types get neither; the remaining commands stay enabled.
			if (cp.CiType == CiTypes.FF_CAT)
			{
				mnu_thumb_reload.Enabled = false;
				mnu_thumb_autogen.Enabled = true;
			}
			else if (CiData.IsImageCiType(cp.CiType))
			{
				mnu_thumb_reload.Enabled = true;
				mnu_thumb_autogen.Enabled = false;
			}
			else
			{
				mnu_thumb_reload.Enabled = false;
				mnu_thumb_autogen.Enabled = false;
			}
			contextMenuStrip1.Show(cp, pt);
		}
		//*******************************************************************
		//  画像ページのパネルに展開（所定ページのアイテムパネルに展開）
		//*******************************************************************
		private void _PageLoad(int page)
		{
			// Pages outside 0..MaxPage are ignored and leave the display unchanged.
			if (page < 0 || page > m_maxpage)
			{
				return;
			}
			// Both panel references are cleared and re-found from the stored indexes below, so
			// they are null when their items are not on this page.
			m_cp_selectL = null;
			m_cp_selectR = null;
			//--ページ番号0:NO DATA
			if (page == 0)
			{
				// Page 0 clears every panel and raises PageChanged, but no DISPLAY_COMMENT
				// request.
				for (int ki = 0 ; ki < m_panel_list.Count ; ki++)
				{
					m_panel_list[ki].Reset();
				}
				m_curpage = page;
				this.Invalidate(true);
				//--<external event>
				if (this.PageChanged != null)
				{
					this.PageChanged(this, m_curpage, m_maxpage, m_markplane);
				}
				return;
			}
			//--ページ内のPanel要素を展開
			int ki2, ki2panel;
			// The first item shown is (page-1) times the panel count; with 12 panels page 2 shows
			// items 12 to 23.
			ki2panel = (page - 1) * m_panel_list.Count;
			ki2 = 0;
			while (ki2 < m_panel_list.Count)
			{
				if (ki2panel < m_cidata.Items.Count)
				{
					m_panel_list[ki2].IndexOfItems = ki2panel;
					// The secondary index is tested before the primary, so it wins if both were
					// ever equal.
					if (ki2panel == m_right_index)
					{
						m_panel_list[ki2].Selected = 2;
						m_cp_selectR = m_panel_list[ki2];
					}
					else if (ki2panel == m_left_index)
					{
						m_panel_list[ki2].Selected = 1;
						m_cp_selectL = m_panel_list[ki2];
					}
					else
					{
						m_panel_list[ki2].Selected = 0;
					}
					m_panel_list[ki2].Title = m_cidata.Items[ki2panel].Title;
					m_panel_list[ki2].Marked = m_cidata.Items[ki2panel].SlideMark[m_markplane];
					m_panel_list[ki2].CiType = m_cidata.Items[ki2panel].CiType;
					if (m_cidata.Items[ki2panel].ThumbBitmap != null)
					{
						m_panel_list[ki2].ThumbBitmap = m_cidata.Items[ki2panel].ThumbBitmap;
					}
					else
					{
						m_panel_list[ki2].ThumbBitmap = (Bitmap)GetDefaultThumb(m_cidata.Items[ki2panel].CiType);
					}
				}
				else
				{
					// Panels past the last item are reset and show nothing.
					m_panel_list[ki2].Reset();
				}
				ki2++;
				ki2panel++;
			}
			// m_curpage is set only after all panels are filled, and PageChanged and
			// DISPLAY_COMMENT follow, so handlers see the new page.
			m_curpage = page;
			this.Invalidate(true);
			//--<external event>
			if (this.PageChanged != null)
			{
				this.PageChanged(this, m_curpage, m_maxpage, m_markplane);
			}
			//-- Comment更新
			_OnItemRequestNotify(CpbRequest.DISPLAY_COMMENT);
		}
	}
}
