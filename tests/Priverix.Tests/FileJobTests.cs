/*
 * Drives the main window through its file jobs and checks the catalogue, board size, title, status
 * line and ini profile afterwards. Each test calls Ui.NewHome first, makes its files under the
 * folder it returns, then gets a form from Ui.Main. Answers for the next message box or file
 * dialog are queued with Ui.Answer or Ui.PickFile before the click that opens it. Beeps are
 * checked by the MB_ICON name written to the error stream, so Console.SetError is set before the
 * action that beeps. The recent list is kept in the History section of Priverix.ini, which carries
 * state from one form to the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Factory7.Win32;
using Xunit;

namespace Priverix.Tests
{
	/// <summary>
	/// Start, new, open, recent list, save, merge, exit, navigation.
	/// </summary>
	public class FileJobTests
	{
		[Fact]
		public void StartShowsEmptyUntitledCatalogueOnDefaultBoard()
		{
			Ui.NewHome();
			Form1 f = Ui.Main();
			// With nothing loaded the board is 6 across and 3 down, and the title carries the
			// untitled mark.
			Assert.Equal(6, Ui.Board(f).X);
			Assert.Equal(3, Ui.Board(f).Y);
			Assert.Empty(Ui.Data(f).Items);
			Assert.StartsWith("カタログマネージャ5 [ 無題 ]", f.Text);
			f.Close();
		}

		[Fact]
		public void StartWithCataloguePathOpensThatCatalogue()
		{
			string home = Ui.NewHome();
			string cmn = Make.Catalogue(Path.Combine(home, "start.cmn"), Make.Images(home, 2));
			// The program runs as a separate process with the catalogue path as its argument, so
			// its state can only be read from the profile it writes.
			Process p = Ui.StartProgram(cmn);
			string profile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"SampleWorks\Priverix", "Priverix.ini");
			// A catalogue that opened goes to the top of the recent list at once.
			string first = "";
			// Polls every 100 ms for up to 300 tries, about 30 seconds, and stops early once
			// History/0 is non-empty or the process has ended.
			for (int i = 0; i < 300 && first == "" && !p.HasExited; i++) {
				Thread.Sleep(100);
				first = File.Exists(profile) ? CsWin32.CsGetProfile("History", "0", "", profile) : "";
			}
			// The process is killed if it is still running, so it does not outlive the test.
			if (!p.HasExited) {
				p.Kill();
			}
			Assert.Equal(cmn, first);
		}

		[Fact]
		public void NewAsksWhenChangedThenGivesEmptyCatalogueWithDefaults()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Data(f).AddCiItem(new CiItem(Make.Image(home, "a.png", 20, 20)));
			// The board size is set by field before New, and New is expected to keep 4x2 rather
			// than go back to 6x3.
			Ui.Set(f, "m_pnlx", 4);
			Ui.Set(f, "m_pnly", 2);

			// Cancel on the changed-catalogue question leaves the one item in place; Yes lets New
			// clear it.
			Ui.Answer(DialogResult.Cancel);
			Ui.Click(f, "mnu_new");
			Assert.Single(Ui.Data(f).Items);

			Ui.Answer(DialogResult.Yes);
			Ui.Click(f, "mnu_new");
			CiData data = Ui.Data(f);
			Assert.Empty(data.Items);
			Assert.False(data.Touched);
			Assert.Equal(4, Ui.Board(f).X);
			Assert.Equal(2, Ui.Board(f).Y);
			// The new catalogue's slide parameters must equal the form's m_default_slideparam
			// field.
			Assert.Equal(Ui.Get<CiHeader.SlideParamStruct>(f, "m_default_slideparam"), data.Header.SlideParam);
			Assert.StartsWith("カタログマネージャ5 [ 無題 ]", f.Text);
			f.Close();
		}

		[Fact]
		public void OpenThroughDialogAndRecentListKeptAcrossStarts()
		{
			string home = Ui.NewHome();
			string cmn = Make.Catalogue(Path.Combine(home, "one.cmn"), Make.Images(home, 3));
			Form1 f = Ui.Main();
			// The answer is queued first, so the dialog the click opens finds it waiting.
			Ui.PickFile(cmn);
			Ui.Click(f, "mnu_open");
			Assert.Equal(3, Ui.Data(f).Items.Count);
			Assert.StartsWith("カタログマネージャ5 [ one.cmn ]", f.Text);
			f.Close();

			// The next start lists it; the entry opens it; clear empties the list.
			Form1 g = Ui.Main();
			ToolStripMenuItem history = Ui.Get<ToolStripMenuItem>(g, "mnu_history");
			// Single fails unless exactly one entry's text equals the full catalogue path.
			ToolStripItem entry = history.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == cmn);
			entry.PerformClick();
			Ui.Pump();
			Assert.Equal(3, Ui.Data(g).Items.Count);
			Ui.Click(g, "mnu_history_clear");
			// After clearing, one drop-down item remains, and History/0 reads back as the empty
			// default.
			Assert.Single(history.DropDownItems);
			Assert.Equal("", CsWin32.CsGetProfile("History", "0", "", Ui.Profile(g)));
			g.Close();
		}

		[Fact]
		public void OpeningAFileThatCannotBeReadLeavesEmptyCatalogueAndRedStatus()
		{
			string home = Ui.NewHome();
			string cmn = Make.Catalogue(Path.Combine(home, "gone.cmn"), Make.Images(home, 2));
			Form1 f = Ui.Main();
			// Opening once puts the path in the recent list; deleting the file then leaves that
			// entry pointing at nothing.
			Ui.Call(f, "_OpenCMN", cmn);
			File.Delete(cmn);
			StringWriter err = new StringWriter();
			Console.SetError(err);
			ToolStripMenuItem history = Ui.Get<ToolStripMenuItem>(f, "mnu_history");
			history.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == cmn).PerformClick();
			Ui.Pump();
			Assert.Empty(Ui.Data(f).Items);
			Assert.StartsWith("カタログマネージャ5 [ 無題 ]", f.Text);
			ToolStripStatusLabel state = Ui.Get<ToolStripStatusLabel>(f, "toolStripStatusLabel_State");
			Assert.Equal("CMNファイルの読み込みに失敗しました。", state.Text);
			Assert.Equal(System.Drawing.Color.Crimson, state.ForeColor);
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());

			// A file cut short inside an item, or inside the header, is refused the same way.
			foreach (int length in new[] { CiData.LEN_CIHEAD + CiData.LEN_CIITEM + 100, 50 }) {
				Make.Catalogue(cmn, Make.Images(home, 2));
				using (FileStream fs = new FileStream(cmn, FileMode.Open)) {
					fs.SetLength(length);
				}
				// _OpenCMN gives -2 for a cut file and leaves the catalogue empty.
				Assert.Equal(-2, (int)Ui.Call(f, "_OpenCMN", cmn));
				Assert.Empty(Ui.Data(f).Items);
				Assert.Equal("CMNファイルの読み込みに失敗しました。", state.Text);
			}
			f.Close();
		}

		[Fact]
		public void SaveOfNewCatalogueGoesToSaveAsAndLoadsBackTheSame()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			CiData data = Ui.Data(f);
			foreach (string img in Make.Images(home, 3)) {
				data.AddCiItem(new CiItem(img));
			}
			data.Items[1].Comment = "コメント";
			data.Items[2].SlideMark[1] = 1;
			data.Header.SlideParam.SlideHoldmsec = 1234;

			// A name without the extension gets ".CMN" (the default option).
			Ui.PickFile(Path.Combine(home, "saved"));
			Ui.Click(f, "mnu_save");
			string saved = Path.Combine(home, "saved.CMN");
			Assert.True(File.Exists(saved));
			Assert.False(data.Touched);
			Assert.StartsWith("カタログマネージャ5 [ saved.CMN ]", f.Text);

			// A separate CiData reloads the written file; LoadCMN gives 0 when it succeeds.
			CiData back = new CiData();
			Assert.Equal(0, back.LoadCMN(saved));
			Assert.Equal(3, back.Items.Count);
			Assert.Equal("コメント", back.Items[1].Comment);
			Assert.Equal(1, back.Items[2].SlideMark[1]);
			Assert.Equal(1234u, back.Header.SlideParam.SlideHoldmsec);
			// XPanel 6 is the default board width, stored in the header.
			Assert.Equal(6, back.Header.XPanel);

			// Save again writes to the same file without asking.
			data.Items[0].Comment = "二回目";
			Ui.Click(f, "mnu_save");
			back.LoadCMN(saved);
			Assert.Equal("二回目", back.Items[0].Comment);
			// Saving also puts the file at the top of the recent list.
			Assert.Equal(saved, CsWin32.CsGetProfile("History", "0", "", Ui.Profile(f)));
			f.Close();
		}

		[Fact]
		public void MergeAppendsOnlyNewItemsAndBeepsWhenNothingIsNew()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 3);
			// a holds images 0 and 1 and b holds 1 and 2, so merging b onto a adds only image 2
			// and gives all three in order.
			string a = Make.Catalogue(Path.Combine(home, "a.cmn"), imgs[0], imgs[1]);
			string b = Make.Catalogue(Path.Combine(home, "b.cmn"), imgs[1], imgs[2]);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", a);
			Ui.PickFile(b);
			Ui.Click(f, "mnu_merge");
			Assert.Equal(imgs, Ui.Data(f).Items.Select(i => i.OriginalFilename).ToArray());
			Assert.True(Ui.Data(f).Touched);

			StringWriter err = new StringWriter();
			Console.SetError(err);
			// Merging b a second time finds nothing new, adds nothing and beeps.
			Ui.PickFile(b);
			Ui.Click(f, "mnu_merge");
			Assert.Equal(3, Ui.Data(f).Items.Count);
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			// Touched is reset so Close does not raise the changed-catalogue question, for which
			// no answer is queued.
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void ExitAsksOnlyWhenChangedAndTheProfileKeepsTheSettings()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Data(f).AddCiItem(new CiItem(Make.Image(home, "a.png", 20, 20)));
			// The flag is set here so the next form can show that it came back from the profile.
			Ui.Set(f, "m_print_pageno", true);
			// Cancel on the question keeps the window open; Yes lets the exit go on.
			Ui.Answer(DialogResult.Cancel);
			Ui.Click(f, "mnu_exit");
			Assert.True(f.Visible);
			Ui.Answer(DialogResult.Yes);
			Ui.Click(f, "mnu_exit");
			Assert.True(f.IsDisposed || !f.Visible);

			// Written as "PrintPageNumber", read back as "PrintpageNumber".
			Form1 g = Ui.Main();
			Assert.True(Ui.Get<bool>(g, "m_print_pageno"));
			g.Close();
		}

		[Fact]
		public void PagesAndSelectionFollowMenusKeysWheelAndShowInStatus()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 20);
			Form1 f = Ui.Main();
			// A catalogue written by a fresh CiData keeps its 4x2 board: 20 items give 3 pages.
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "many.cmn"), imgs));
			CPanelBoard board = Ui.Board(f);
			Assert.Contains("1/3ページ", f.Text);

			Ui.Key(f, Keys.PageDown);
			Assert.Equal(2, board.CurrentPage);
			Assert.Contains("2/3ページ", f.Text);
			// Ctrl with PageDown or PageUp jumps to the last or the first page.
			Ui.Key(f, Keys.PageDown | Keys.Control);
			Assert.Equal(3, board.CurrentPage);
			Ui.Key(f, Keys.PageUp | Keys.Control);
			Assert.Equal(1, board.CurrentPage);
			Ui.Click(f, "mnu_lastpage");
			Assert.Equal(3, board.CurrentPage);
			Ui.Click(f, "mnu_prevpage");
			Assert.Equal(2, board.CurrentPage);
			Ui.Click(f, "mnu_toppage");
			Ui.Click(f, "mnu_nextpage");
			Assert.Equal(2, board.CurrentPage);
			Ui.Get<ToolStripButton>(f, "toolStripButton_NextPage").PerformClick();
			Assert.Equal(3, board.CurrentPage);
			Ui.Get<ToolStripButton>(f, "toolStripButton_PrevPage").PerformClick();
			Assert.Equal(2, board.CurrentPage);
			// A positive wheel delta of 120 goes back one page, here from 2 to 1.
			Ui.Call(board, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
			Assert.Equal(1, board.CurrentPage);

			Ui.Data(f).Items[1].Comment = "二番目";
			// Right from item 0 selects item 1, and the status line then shows its comment, size
			// and depth.
			Ui.Key(f, Keys.Right);
			Assert.Equal(1, board.SelectedLeftIndex);
			Assert.Equal("二番目", Ui.Get<ToolStripStatusLabel>(f, "toolStripStatusLabel_State").Text);
			Assert.Equal("41x30", Ui.Get<ToolStripStatusLabel>(f, "toolStripStatusLabel_Size").Text);
			Assert.Equal("32bpp", Ui.Get<ToolStripStatusLabel>(f, "toolStripStatusLabel_Bpp").Text);
			// Down adds the row width of 4, taking 1 to 5; End then goes to the last panel of the
			// page, 7.
			Ui.Key(f, Keys.Down);
			Assert.Equal(5, board.SelectedLeftIndex);
			Ui.Key(f, Keys.End);
			Assert.Equal(7, board.SelectedLeftIndex);
			// Right past 7 selects 8 and turns to page 2; Up from 8 takes off 4 and returns to
			// page 1.
			Ui.Key(f, Keys.Right);
			Assert.Equal(8, board.SelectedLeftIndex);
			Assert.Equal(2, board.CurrentPage);
			Ui.Key(f, Keys.Up);
			Assert.Equal(4, board.SelectedLeftIndex);
			Assert.Equal(1, board.CurrentPage);
			Ui.Key(f, Keys.Home);
			Assert.Equal(0, board.SelectedLeftIndex);
			f.Close();
		}
	}
}
