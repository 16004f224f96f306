using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Factory7.Win32;
using Xunit;

namespace Priverix.Tests
{
	/// <summary>
	/// Add, delete, copy and paste, drag, sort.
	/// </summary>
	public class ItemTests
	{
		[Fact]
		public void InsertKeyAddsEveryKindOfFileWithItsThumbnailSizeAndComment()
		{
			string home = Ui.NewHome();
			string[] files = {
				Magick(home, "a.jpg", "-size 48x32 gradient:red-blue"),
				Make.Image(home, "b.png", 40, 30),
				Magick(home, "c.bmp", "-size 20x10 xc:green -type truecolor", "BMP3:"),
				Magick(home, "d.tga", "-size 30x20 gradient:yellow-blue -type truecolor"),
				Make.Mp3(home, "e.mp3", 1, "The Artist", "A Song"),
				Make.Midi(home, "f.mid", "テスト曲"),
				Make.Wav(home, "g.wav", 100),
				Make.Catalogue(Path.Combine(home, "other.cmn"), Make.Image(home, "x.png", 10, 10)),
			};
			StringWriter err = new StringWriter();
			Console.SetError(err);
			// The dialog opens in the folder last added from.
			string appdata = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"SampleWorks\Priverix");
			Directory.CreateDirectory(appdata);
			CsWin32.CsWriteProfile("InitialPath", "AddFile", home, Path.Combine(appdata, "Priverix.ini"));
			Form1 f = Ui.Main();
			PickFiles(files);
			Ui.Key(f, Keys.Insert);
			Ui.WaitWorker(f);

			CiData data = Ui.Data(f);
			Assert.Equal(files.OrderBy(x => x), data.Items.Select(i => i.OriginalFilename).OrderBy(x => x));
			Func<string, CiItem> item = name => data.Items.Single(i => i.Title == name);
			Assert.Equal(new short[] { 48, 32, 24 }, Size(item("a.jpg")));
			Assert.Equal(new short[] { 40, 30, 32 }, Size(item("b.png")));
			Assert.Equal(new short[] { 20, 10, 24 }, Size(item("c.bmp")));
			Assert.Equal(new short[] { 30, 20, 24 }, Size(item("d.tga")));
			foreach (string img in new[] { "a.jpg", "b.png", "c.bmp", "d.tga" }) {
				Assert.True(item(img).ThumbLeng > 0);
				Assert.NotNull(item(img).ThumbBitmap);
			}
			Assert.Equal("The Artist／A Song", item("e.mp3").Comment);
			Assert.Equal("テスト曲", item("f.mid").Comment);
			Assert.Equal("", item("g.wav").Comment);
			Assert.Equal("other", item("other.cmn").Comment);
			Assert.Equal(CiTypes.FF_CAT, item("other.cmn").CiType);
			Assert.True(data.Touched);
			// Four images went through the worker; it beeps when done and gives the menus back.
			Assert.Contains("MB_ICONINFORMATION", err.ToString());
			Assert.True(Ui.Get<MenuStrip>(f, "menuStrip1").Enabled);
			Assert.Contains("1/1ページ", f.Text);
			data.Touched = false;
			f.Close();
		}

		[Fact]
		public void DroppedFilesAndFoldersAreAddedWithOneTypeDialogPerFolder()
		{
			string home = Ui.NewHome();
			string loose = Make.Image(home, "loose.png", 20, 20);
			string folder = Path.Combine(home, "pics");
			Directory.CreateDirectory(folder);
			string inner = Make.Image(folder, "in.jpg", 20, 20);
			Make.Wav(folder, "in.wav", 100);
			Form1 f = Ui.Main();

			DataObject files = new DataObject(DataFormats.FileDrop, new[] { folder, loose });
			Assert.Equal(DragDropEffects.Copy, Over(f, files, 0));
			// The dialog ticks the kinds the folder has; only JPG stays ticked.
			List<string> asked = Dialogs(dlg => {
				Ui.Get<CheckBox>(dlg, "chk_wav").Checked = false;
				Ui.Get<Button>(dlg, "btn_ok").PerformClick();
			});
			Drop(f, files, Point.Empty);
			Ui.WaitWorker(f);
			Assert.Equal(new[] { folder }, asked);
			Assert.Equal(new[] { loose, inner }, Ui.Data(f).Items.Select(i => i.OriginalFilename));
			// Nothing dropped from outside is taken when it carries neither files nor panels.
			Assert.Equal(DragDropEffects.None, Over(f, new DataObject(DataFormats.Text, "x"), 0));
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void FolderWalkAsksTopDownSkipsEmptyFoldersAndCountsOnlyNewImages()
		{
			string home = Ui.NewHome();
			string top = Path.Combine(home, "top");
			string a = Path.Combine(top, "a");
			string deep = Path.Combine(a, "deep");
			string deeper = Path.Combine(deep, "deeper");
			Directory.CreateDirectory(deeper);
			Directory.CreateDirectory(Path.Combine(top, "empty"));
			string t1 = Make.Image(top, "t1.png", 10, 10);
			string t2 = Make.Wav(top, "t2.wav", 100);
			string note = Path.Combine(top, "note.txt");
			File.WriteAllText(note, "x");
			Make.Image(a, "a1.png", 10, 10);
			string d1 = Make.Image(deep, "d1.png", 10, 10);
			string d2 = Make.Wav(deep, "d2.wav", 100);
			string e1 = Make.Image(deeper, "e1.jpg", 10, 10);
			Form1 f = Ui.Main();
			Ui.Data(f).AddCiItem(new CiItem(t1));

			// One dialog per folder with files, from the top down; the empty folder asks nothing.
			// OK adds what the dialog picked, skip leaves the folder out, 以降全てOK takes the rest unasked.
			List<string> asked = Dialogs(Answer("btn_ok"), Answer("btn_skip"), Answer("btn_apply"));
			int images = (int)Ui.Call(f, "_AddItemHelper", new object[] { new[] { top } });
			Assert.Equal(new[] { top, a, deep }, asked);
			// t1 is in the catalogue already, the text file is no catalogue type; only images count.
			List<AddSpec> specs = Ui.Get<List<AddSpec>>(f, "m_list_addspec");
			Assert.Equal(new[] { d1, d2, e1, t2 }, specs.Select(s => s.Filename).OrderBy(x => x));
			Assert.Equal(2, images);
			Assert.Equal("top", Ui.Get<string>(f, "m_cmnfile_candidate"));

			// Cancel stops the walk and gives -1; so does a walk that finds nothing new.
			asked = Dialogs(Answer("btn_cancel"));
			Assert.Equal(-1, (int)Ui.Call(f, "_AddItemHelper", new object[] { new[] { a } }));
			Assert.Equal(new[] { a }, asked);
			Assert.Equal(-1, (int)Ui.Call(f, "_AddItemHelper", new object[] { new[] { t1, note } }));
			StringWriter err = new StringWriter();
			Console.SetError(err);
			Ui.Call(f, "_CiItemAdd", new object[] { new[] { t1 } });
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Assert.Single(Ui.Data(f).Items);

			// Non-images alone are added at once, without the worker, and the list is emptied.
			Ui.Call(f, "_CiItemAdd", new object[] { new[] { d2 } });
			Assert.Null(Ui.Get<FormWorker>(f, "m_formworker"));
			Assert.Equal(2, Ui.Data(f).Items.Count);
			Assert.Empty(Ui.Get<List<AddSpec>>(f, "m_list_addspec"));
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void WorkerWindowFollowsTheMainWindowAndItsAbortKeepsWhatWasAdded()
		{
			string home = Ui.NewHome();
			string first = Magick(home, "m00.jpg", "-size 1600x1200 plasma:");
			List<string> names = new List<string> { first };
			for (int i = 1; i < 40; i++) {
				names.Add(Path.Combine(home, string.Format("m{0:00}.jpg", i)));
				File.Copy(first, names[i]);
			}
			StringWriter err = new StringWriter();
			Console.SetError(err);
			Form1 f = Ui.Main();
			Ui.Call(f, "_CiItemAdd", new object[] { names.ToArray() });
			FormWorker w = Ui.Get<FormWorker>(f, "m_formworker");
			Assert.Equal(1, w.WorkID);
			Assert.Equal("カタログ項目の追加処理中・・・", w.Text);
			Assert.Same(f, w.Owner);
			Assert.False(Ui.Get<MenuStrip>(f, "menuStrip1").Enabled);
			// While adding: drops are refused and the window won't close.
			Assert.Equal(DragDropEffects.None, Over(f, new DataObject(DataFormats.FileDrop, new[] { first }), 0));
			f.Close();
			Assert.True(f.Visible);
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			f.Location = new Point(f.Left + 40, f.Top + 30);
			Ui.Pump();
			Assert.Equal(f.Left + (f.Width - w.Width) / 2, w.Left);
			Assert.Equal(f.Top + (f.Height - w.Height) / 2, w.Top);

			Ui.PumpUntil(() => Ui.Data(f).Items.Count > 0, 30000);
			Ui.Find<Button>(w).PerformClick();
			Ui.WaitWorker(f);
			int added = Ui.Data(f).Items.Count;
			Assert.InRange(added, 1, 39);
			Assert.Equal(names.Take(added), Ui.Data(f).Items.Select(i => i.OriginalFilename));
			Assert.True(w.IsDisposed || !w.Visible);
			Assert.True(Ui.Get<MenuStrip>(f, "menuStrip1").Enabled);
			Assert.Empty(Ui.Get<List<AddSpec>>(f, "m_list_addspec"));
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void DeleteKeysAskThenRemoveTheSelectedOrMarkedItemsAndTheirOriginals()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 6);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "del.cmn"), imgs));
			CiData data = Ui.Data(f);
			CPanelBoard board = Ui.Board(f);
			List<string> captions = new List<string>();
			Action<DialogResult> answer = r => Ui.OnModal(m => { captions.Add(m.Text); m.DialogResult = r; });

			Ui.Key(f, Keys.Right);
			answer(DialogResult.No);
			Ui.Key(f, Keys.Delete);
			Assert.Equal(6, data.Items.Count);
			answer(DialogResult.Yes);
			Ui.Key(f, Keys.Delete);
			Assert.Equal(new[] { imgs[0], imgs[2], imgs[3], imgs[4], imgs[5] }, data.Items.Select(i => i.OriginalFilename));
			Assert.Equal("img02.png", board.SelectedPanel.Title);

			answer(DialogResult.Yes);
			Ui.Key(f, Keys.Control | Keys.Delete);
			Assert.False(File.Exists(imgs[2]));
			Assert.Equal(4, data.Items.Count);

			// Marks on mark page 2 only count while that page is shown.
			data.Items[1].SlideMark[1] = 1;
			data.Items[3].SlideMark[1] = 1;
			Ui.Key(f, Keys.Shift | Keys.Delete);
			Assert.Equal(4, data.Items.Count);
			Ui.Click(f, "mnu_markplane_2");
			answer(DialogResult.Yes);
			Ui.Key(f, Keys.Shift | Keys.Delete);
			Assert.Equal(new[] { imgs[0], imgs[4] }, data.Items.Select(i => i.OriginalFilename));
			Assert.True(File.Exists(imgs[3]));

			data.Items[1].SlideMark[1] = 1;
			answer(DialogResult.Yes);
			Ui.Key(f, Keys.Control | Keys.Shift | Keys.Delete);
			Assert.Equal(new[] { imgs[0] }, data.Items.Select(i => i.OriginalFilename));
			Assert.False(File.Exists(imgs[4]));
			Assert.Equal(Enumerable.Repeat("カタログ項目の削除", 5), captions);

			// A new catalogue emptied by deleting is not left as changed.
			Form1 g = Ui.Main();
			Ui.Data(g).AddCiItem(new CiItem(imgs[0]));
			Ui.Board(g).UpdateCiData();
			Ui.Board(g).ShowCurrentPage();
			answer(DialogResult.Yes);
			Ui.Key(g, Keys.Delete);
			Assert.Empty(Ui.Data(g).Items);
			Assert.False(Ui.Data(g).Touched);
			Assert.False(Ui.Get<ToolStripMenuItem>(g, "mnu_itemdelete").Enabled);
			g.Close();
			data.Touched = false;
			f.Close();
		}

		[Fact]
		public void OriginalsThatCannotBeDeletedAreListedAndTheItemsKept()
		{
			string home = Ui.NewHome();
			string ok = Make.Image(home, "ok.png", 10, 10);
			// File.Delete refuses a folder named like a file, a name too long for the file system, and no name.
			string folder = Path.Combine(home, "dir.png");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "inside"), "x");
			string tooLong = Path.Combine(home, new string('n', 300) + ".png");
			Form1 f = Ui.Main();
			CiData data = Ui.Data(f);
			foreach (string s in new[] { folder, ok, tooLong, "" }) {
				data.AddCiItem(new CiItem(s));
			}
			Ui.Board(f).UpdateCiData();
			Ui.Board(f).ShowCurrentPage();

			string warning = "";
			Ui.OnModal(q => {
				q.DialogResult = DialogResult.Yes;
				Ui.OnModal(m => { warning = m.Text; m.DialogResult = DialogResult.OK; });
			});
			Ui.Key(f, Keys.Control | Keys.Delete);
			Assert.Equal("オリジナルファイルの削除", warning);
			Assert.Equal(4, data.Items.Count);

			foreach (CiItem ci in data.Items) {
				ci.SlideMark[0] = 1;
			}
			string note = "";
			string[][] rows = null;
			bool markButton = true;
			Ui.OnModal(q => {
				q.DialogResult = DialogResult.Yes;
				Ui.OnModal(n => {
					note = Ui.Get<Label>(n, "lbl_note").Text;
					rows = Ui.Get<ListView>(n, "lvw_notify").Items.Cast<ListViewItem>()
						.Select(r => new[] { r.Text, r.SubItems[1].Text }).ToArray();
					markButton = Ui.Get<Button>(n, "btn_mark").Visible;
					Ui.Get<Button>(n, "btn_close").PerformClick();
				});
			});
			Ui.Key(f, Keys.Control | Keys.Shift | Keys.Delete);
			Assert.Equal("マーク項目のオリジナルファイル削除で以下のエラーが発生しました。", note);
			Assert.Equal(new[] {
				new[] { "ファイル削除の権限がありません.", folder },
				new[] { "ファイルが使用中です.", tooLong },
				new[] { "ファイルの削除に失敗しました.", "" },
			}, rows);
			Assert.False(markButton);
			// A failure keeps every marked item, also the one whose file went.
			Assert.Equal(4, data.Items.Count);
			Assert.False(File.Exists(ok));
			Assert.True(Directory.Exists(folder));
			data.Touched = false;
			f.Close();
		}

		[Fact]
		public void CopiedRangePastesIntoASecondWindowOnceAndTheEditMenuFollowsTheClipboard()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 5);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "src.cmn"), imgs));
			Ui.Data(f).Items[2].Comment = "二番";
			Form1 g = Ui.Main();
			ToolStripMenuItem edit = Ui.Get<ToolStripMenuItem>(g, "toolStripMenuItem2");
			ToolStripMenuItem paste = Ui.Get<ToolStripMenuItem>(g, "mnu_itempaste");

			// Nothing on the clipboard, or only text: paste stays off; an empty catalogue has no item commands.
			Clipboard.Clear();
			Ui.Call(f, "toolStripMenuItem2_DropDownOpening", edit, EventArgs.Empty);
			Ui.Call(g, "toolStripMenuItem2_DropDownOpening", edit, EventArgs.Empty);
			Assert.False(paste.Enabled);
			Clipboard.SetText("テキスト");
			Ui.Call(g, "toolStripMenuItem2_DropDownOpening", edit, EventArgs.Empty);
			Assert.False(paste.Enabled);
			Assert.False(Ui.Get<ToolStripMenuItem>(g, "mnu_itemcopy").Enabled);
			Assert.False(Ui.Get<ToolStripMenuItem>(g, "mnu_itemsort").Enabled);

			// Left click picks item 1, right click on item 3 the end of the range.
			Ui.Press(f, 1, MouseButtons.Left);
			Ui.Press(f, 3, MouseButtons.Right);
			Ui.Key(f, Keys.Control | Keys.C);
			// The copying window pastes by key at once, its menu last opened on an empty clipboard: the items are there, so a beep.
			StringWriter err = new StringWriter();
			Console.SetError(err);
			Ui.Key(f, Keys.Control | Keys.V);
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Ui.Call(g, "toolStripMenuItem2_DropDownOpening", edit, EventArgs.Empty);
			Assert.True(paste.Enabled);
			Ui.Key(g, Keys.Control | Keys.V);
			Assert.Equal(imgs.Skip(1).Take(3), Ui.Data(g).Items.Select(i => i.OriginalFilename));
			Assert.Equal("二番", Ui.Data(g).Items[1].Comment);
			Assert.NotNull(Ui.Data(g).Items[0].ThumbBitmap);
			Assert.True(Ui.Get<ToolStripMenuItem>(g, "mnu_itemcopy").Enabled);

			// Pasting the same items again adds nothing and beeps; a new one among them is added.
			err = new StringWriter();
			Console.SetError(err);
			Ui.Click(g, "mnu_itempaste");
			Assert.Equal(3, Ui.Data(g).Items.Count);
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Ui.Board(f).SelectedRightIndex = 4;
			Ui.Click(f, "mnu_itemcopy");
			Ui.Click(g, "mnu_itempaste");
			Assert.Equal(4, Ui.Data(g).Items.Count);
			Assert.Equal(imgs[4], Ui.Data(g).Items[3].OriginalFilename);
			Ui.Data(f).Touched = false;
			Ui.Data(g).Touched = false;
			g.Close();
			f.Close();
		}

		[Fact]
		public void DraggedPanelsMoveWithinTheBoardAndCopyIntoAnotherWindow()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 6);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "drag.cmn"), imgs));
			CPanelBoard board = Ui.Board(f);

			// Items 1..2 dragged onto the panel of item 0 of the same board.
			Ui.Press(f, 1, MouseButtons.Left);
			Ui.Press(f, 2, MouseButtons.Right);
			DataObject drag = StartDrag(board);
			Assert.Equal(DragDropEffects.Move, Over(f, drag, 0));
			Drop(f, drag, Centre(f, 0));
			Ui.Set(board, "m_drag_owner", false);
			Assert.Equal(new[] { 1, 2, 0, 3, 4, 5 }, Order(f, imgs));
			Assert.Equal(0, board.SelectedLeftIndex);
			Assert.Equal(1, board.SelectedRightIndex);
			// The board's top-left margin stands for the page before: from page 1 that is the first place.
			Ui.Press(f, 1, MouseButtons.Right);
			Ui.Press(f, 5, MouseButtons.Left);
			drag = StartDrag(board);
			Drop(f, drag, board.PointToScreen(new Point(1, 1)));
			Ui.Set(board, "m_drag_owner", false);
			Assert.Equal(new[] { 5, 1, 2, 0, 3, 4 }, Order(f, imgs));

			// On another window: copy, or move with Shift; the copy skips what it has already.
			Form1 g = Ui.Main();
			Ui.Data(g).AddCiItem(new CiItem(imgs[2]));
			Assert.Equal(-1, board.SelectedRightIndex);
			drag = StartDrag(board);
			Ui.Set(board, "m_drag_owner", false);
			Assert.Equal(DragDropEffects.Copy, Over(g, drag, 0));
			Assert.Equal(DragDropEffects.Move, Over(g, drag, 4));
			Drop(g, drag, Point.Empty);
			Assert.Equal(new[] { imgs[2], imgs[5] }, Ui.Data(g).Items.Select(i => i.OriginalFilename));
			Assert.Equal(6, Ui.Data(f).Items.Count);
			Ui.Data(f).Touched = false;
			Ui.Data(g).Touched = false;
			g.Close();
			f.Close();
		}

		[Fact]
		public void PanelPressedAndMovedDragsUntilTheReleaseAndDropsOnce()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 5);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "drag.cmn"), imgs));
			int drops = 0;
			f.DragDrop += delegate { drops++; };
			CPanel c = Ui.Panel(f, 2);
			Cursor.Position = Centre(f, 0);
			// Into Mono's drag loop, as X queues them: the release, then one more move of the same press.
			bool done = false;
			System.Threading.Thread mouse = new System.Threading.Thread(() => {
				System.Threading.Thread.Sleep(800);
				Post(c, 0x0202, 0, 0x00280028);
				Post(c, 0x0200, 1, 0x00300030);
				for (int i = 0; i < 10 && !done; i++) {
					System.Threading.Thread.Sleep(300);
					Post(c, 0x0202, 0, 0x00280028);
				}
			});
			mouse.Start();
			Timer question = Ui.OnModal(d => d.Text == "カタログ項目の削除", d => d.DialogResult = DialogResult.No);
			Ui.Call(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
			Ui.Call(c, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, 40, 0));
			done = true;
			mouse.Join();
			question.Dispose();
			Ui.Pump();
			Assert.Equal(1, drops);
			Assert.Equal(new[] { 2, 0, 1, 3, 4 }, Order(f, imgs));
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void MovingOneItemLandsOnTheDropIndexOrOnTheNeighbourPages()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 20);
			Form1 f = Ui.Main();
			string cmn = Make.Catalogue(Path.Combine(home, "move.cmn"), imgs);
			CPanelBoard board = Ui.Board(f);

			// 4x2 board: page 1 holds 0..7, page 2 8..15, page 3 16..19.
			Move(f, cmn, 1, 2, -1, 5);
			Assert.Equal(new[] { 0, 1, 3, 4, 5, 2, 6 }, Order(f, imgs).Take(7));
			Assert.Equal(5, board.SelectedLeftIndex);
			// Past the last item once the moved one is out: to the end.
			Move(f, cmn, 3, 17, -1, 19);
			Assert.Equal(17, Order(f, imgs).Last());
			Assert.Equal(19, board.SelectedLeftIndex);
			Move(f, cmn, 1, 3, -1, 3);
			Assert.Equal(Enumerable.Range(0, 20), Order(f, imgs));
			// -3: to the end.
			Move(f, cmn, 1, 3, -1, -3);
			Assert.Equal(3, Order(f, imgs).Last());
			Assert.Equal(19, board.SelectedLeftIndex);
			// -1: just before the page shown, or the very first place from page 1.
			Move(f, cmn, 2, 10, -1, -1);
			Assert.Equal(10, Order(f, imgs)[7]);
			Assert.Equal(7, board.SelectedLeftIndex);
			Move(f, cmn, 1, 4, -1, -1);
			Assert.Equal(4, Order(f, imgs)[0]);
			// -2: first place of the next page.
			Move(f, cmn, 1, 2, -1, -2);
			Assert.Equal(new[] { 0, 1, 3, 4, 5, 6, 7, 8, 2, 9 }, Order(f, imgs).Take(10));
			Assert.Equal(8, board.SelectedLeftIndex);
			// From the last page there is no next page: it goes to the end and stays selected.
			Move(f, cmn, 3, 17, -1, -2);
			Assert.Equal(17, Order(f, imgs).Last());
			Assert.Equal(19, board.SelectedLeftIndex);
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void MovingARangeKeepsItsOrderWrapsAroundAndIgnoresADropInsideIt()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 20);
			Form1 f = Ui.Main();
			string cmn = Make.Catalogue(Path.Combine(home, "range.cmn"), imgs);
			CPanelBoard board = Ui.Board(f);

			Move(f, cmn, 1, 2, 4, 10);
			Assert.Equal(new[] { 2, 3, 4 }, Order(f, imgs).Skip(10).Take(3));
			Assert.Equal(10, board.SelectedLeftIndex);
			Assert.Equal(12, board.SelectedRightIndex);
			// A drop on the range itself changes nothing, also when the range wraps past the end.
			Move(f, cmn, 1, 2, 4, 3);
			Assert.Equal(Enumerable.Range(0, 20), Order(f, imgs));
			Assert.False(Ui.Data(f).Touched);
			Move(f, cmn, 1, 18, 1, 0);
			Assert.Equal(Enumerable.Range(0, 20), Order(f, imgs));
			Move(f, cmn, 1, 18, 1, 19);
			Assert.Equal(Enumerable.Range(0, 20), Order(f, imgs));
			// 18, 19, 0, 1 taken out and put in at 10 of the 16 left.
			Move(f, cmn, 1, 18, 1, 10);
			Assert.Equal(new[] { 18, 19, 0, 1 }, Order(f, imgs).Skip(10).Take(4));
			Assert.Equal(new[] { 2, 3 }, Order(f, imgs).Take(2));
			// Page drops: -1 before the page shown, -2 after it, -3 to the end.
			Move(f, cmn, 2, 9, 10, -1);
			Assert.Equal(new[] { 9, 10, 6, 7 }, Order(f, imgs).Skip(6).Take(4));
			Assert.Equal(6, board.SelectedLeftIndex);
			Assert.Equal(7, board.SelectedRightIndex);
			Move(f, cmn, 1, 1, 2, -2);
			Assert.Equal(new[] { 9, 1, 2, 10 }, Order(f, imgs).Skip(7).Take(4));
			Move(f, cmn, 3, 16, 17, -2);
			Assert.Equal(new[] { 16, 17 }, Order(f, imgs).Skip(18));
			Assert.Equal(18, board.SelectedLeftIndex);
			Move(f, cmn, 1, 0, 1, -3);
			Assert.Equal(new[] { 0, 1 }, Order(f, imgs).Skip(18));
			Assert.Equal(19, board.SelectedRightIndex);
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void SortsFollowTheOrderChoiceIgnoreCaseAndTheRememberedOrderIsSaved()
		{
			string home = Ui.NewHome();
			string b = Make.Image(home, "b.png", 10, 10);
			string c = Make.Image(home, "C.jpg", 10, 10);
			string a = Make.Wav(home, "a.wav", 100);
			string d = Make.Image(home, "D.bmp", 10, 10);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "sort.cmn"), b, c, a, d));
			CiData data = Ui.Data(f);
			string[] comments = { "い", "う", "え", "あ" };
			for (int i = 0; i < 4; i++) {
				data.Items[i].Comment = comments[i];
			}
			Func<string[]> order = () => data.Items.Select(i => i.Title).ToArray();

			Ui.Click(f, "toolStripButton_Sort1");
			Assert.Equal(new[] { "a.wav", "b.png", "C.jpg", "D.bmp" }, order());
			Assert.Equal("a.wav", Ui.Panel(f, 0).Title);
			Ui.Get<ToolStripSplitButton>(f, "toolStripSplitButton_SortOrder").PerformButtonClick();
			Ui.Pump();
			Assert.True(Ui.Get<ToolStripMenuItem>(f, "btnmnu_descending").Checked);
			Ui.Click(f, "mnu_sort_byname");
			Assert.Equal(new[] { "D.bmp", "C.jpg", "b.png", "a.wav" }, order());
			Ui.Click(f, "btnmnu_ascending");
			Assert.False(Ui.Get<ToolStripMenuItem>(f, "btnmnu_descending").Checked);
			Ui.Click(f, "toolStripButton_Sort2");
			Assert.Equal(new[] { "C.jpg", "D.bmp", "b.png", "a.wav" }, order());
			Ui.Click(f, "mnu_sort_bycomment");
			Assert.Equal(new[] { "D.bmp", "b.png", "C.jpg", "a.wav" }, order());

			Ui.Click(f, "mnu_saveindex");
			Assert.True(data.Touched);
			Ui.Click(f, "mnu_sort_byname");
			Ui.Click(f, "mnu_sort_bysavedindex");
			Assert.Equal(new[] { "D.bmp", "b.png", "C.jpg", "a.wav" }, order());
			Ui.Click(f, "btnmnu_descending");
			Ui.Click(f, "mnu_sort_bysavedindex");
			Assert.Equal(new[] { "a.wav", "C.jpg", "b.png", "D.bmp" }, order());

			string saved = Path.Combine(home, "sorted.cmn");
			Ui.Call(f, "_SaveCMN", saved);
			CiData back = new CiData();
			back.LoadCMN(saved);
			back.Sort(3, 0, true);
			Assert.Equal(new[] { "D.bmp", "b.png", "C.jpg", "a.wav" }, back.Items.Select(i => i.Title));
			data.Touched = false;
			f.Close();
		}

		[Fact]
		public void SortByTypeOrCommentKeepsTheCurrentOrderAmongEqualItems()
		{
			string home = Ui.NewHome();
			// More items than a sort does by plain insertion, in an order no sort would give.
			int[] start = Enumerable.Range(0, 30).Select(i => (i * 7) % 30).ToArray();
			string[] names = start.Select(i => Path.Combine(home, string.Format("s{0:00}.{1}", i, i == 12 ? "mid" : "wav"))).ToArray();
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "same.cmn"), names));
			CiData data = Ui.Data(f);
			foreach (CiItem ci in data.Items) {
				ci.Comment = "同じ";
			}
			Func<int[]> order = () => data.Items.Select(x => int.Parse(x.Title.Substring(1, 2))).ToArray();

			Ui.Click(f, "mnu_sort_byext");
			Assert.Equal(new[] { 12 }.Concat(start.Where(i => i != 12)), order());
			data.Items.Reverse();
			int[] reversed = order();
			Ui.Click(f, "mnu_sort_bycomment");
			Assert.Equal(reversed, order());
			data.Touched = false;
			f.Close();
		}

		// ---- helpers ----

		/// <summary>An image made by ImageMagick; format is an output prefix such as "BMP3:".</summary>
		static string Magick(string dir, string name, string args, string format = "")
		{
			string path = Path.Combine(dir, name);
			ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/convert", string.Format("{0} \"{1}{2}\"", args, format, path));
			psi.UseShellExecute = false;
			using (Process p = Process.Start(psi)) {
				p.WaitForExit();
			}
			Assert.True(File.Exists(path), name);
			return path;
		}

		/// <summary>Selects files in the list of the multi-select file dialog that opens next, once it is filled, and presses OK.</summary>
		static void PickFiles(string[] files)
		{
			Ui.OnModal(f => Ui.IsCommonDialog(f) && Ui.Find<ListView>(f).Items.Count > 0, f => {
				foreach (ListViewItem i in Ui.Find<ListView>(f).Items) {
					i.Selected = files.Select(Path.GetFileName).Contains(i.Text);
				}
				((Button)f.AcceptButton).PerformClick();
			});
		}

		static short[] Size(CiItem ci)
		{
			return new[] { ci.OriginalWidth, ci.OriginalHeight, ci.OriginalBpp };
		}

		/// <summary>
		/// Answers the next type-select dialogs in turn, each a tick after it shows (once its Shown
		/// has ticked the boxes); gives the folders they asked for.
		/// </summary>
		static List<string> Dialogs(params Action<Form>[] acts)
		{
			List<string> folders = new List<string>();
			Action next = null;
			next = () => Ui.OnModal(x => x is FormDlg_TypeSelect, shown => Ui.OnModal(x => x == shown, dlg => {
				folders.Add(Ui.Get<Label>(dlg, "lbl_foldernm").Text);
				if (folders.Count < acts.Length) {
					next();
				}
				acts[folders.Count - 1](dlg);
			}));
			next();
			return folders;
		}

		static Action<Form> Answer(string button)
		{
			return dlg => Ui.Get<Button>(dlg, button).PerformClick();
		}

		static DragDropEffects Over(Form1 f, IDataObject data, int keys)
		{
			DragEventArgs e = new DragEventArgs(data, keys, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
			Ui.Call(f, "Form1_DragOver", f, e);
			return e.Effect;
		}

		static void Drop(Form1 f, IDataObject data, Point screen)
		{
			DragEventArgs e = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.Move);
			Ui.Call(f, "Form1_DragDrop", f, e);
			Ui.Pump();
		}

		/// <summary>What the board hands over when a panel drag starts: the items on the clipboard, both indexes packed.</summary>
		static DataObject StartDrag(CPanelBoard board)
		{
			Ui.Set(board, "m_drag_owner", true);
			board.ClipboardSet(Ui.Get<CiData>(board, "m_cidata").GetCiItems(board.SelectedLeftIndex, board.SelectedRightIndex), "Factory7.CiItemDrag");
			DataObject data = new DataObject();
			data.SetData(typeof(CiItem[]), ((uint)(ushort)board.SelectedLeftIndex << 16) + (ushort)board.SelectedRightIndex);
			return data;
		}

		/// <summary>A mouse message in the window system's queue, as X delivers it to the panel.</summary>
		static void Post(Control c, int msg, int wparam, int lparam)
		{
			Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
			Type kind = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
			xplat.GetMethod("PostMessage", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(IntPtr), kind, typeof(IntPtr), typeof(IntPtr) }, null)
				.Invoke(null, new object[] { c.Handle, Enum.ToObject(kind, msg), (IntPtr)wparam, (IntPtr)lparam });
		}

		static Point Centre(Form1 f, int index)
		{
			CPanel p = Ui.Panel(f, index);
			return p.PointToScreen(new Point(p.Width / 2, p.Height / 2));
		}

		static int[] Order(Form1 f, string[] imgs)
		{
			return Ui.Data(f).Items.Select(i => Array.IndexOf(imgs, i.OriginalFilename)).ToArray();
		}

		/// <summary>Opens the catalogue afresh, shows the page, and moves left..right (-1: one item) to the drop index.</summary>
		static void Move(Form1 f, string cmn, int page, int left, int right, int drop)
		{
			Ui.Call(f, "_OpenCMN", cmn);
			Ui.Board(f).ShowPage(page);
			CiItem[] cis = Ui.Data(f).GetCiItems(left, right);
			Ui.Call(f, "_CiItemMove", left, right, drop, cis);
		}
	}
}
