/*
 * Drives the main form through keys and menu clicks to test mark pages, copying and moving marked
 * originals, comment export, import and copy, find, the original-file check and the thumbnail
 * rebuild. Each test makes a fresh home folder with generated images and a catalogue, opens it
 * through _OpenCMN, then checks the CiData items, the board and the menus. Dialog answers such as
 * a picked folder, a picked file or a modal handler are queued before the click that opens the
 * dialog. Beeps are read as MB_ names on Console.Error, which a test first redirects to a
 * StringWriter. Many tests set Touched back to false before closing the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Priverix.Tests
{
	/// <summary>
	/// Marks, copy and move of the marked originals, comments, find, the
	/// original-file check and the thumbnail rebuild.
	/// </summary>
	public class MarkFindTests
	{
		[Fact]
		public void MarksFlipAndSwitchPagesByKeysAndMenus()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "m.cmn"), Make.Images(home, 3)));
			CiData data = Ui.Data(f);
			CPanelBoard board = Ui.Board(f);

			// At the start the selection is on item 0, so Space marks it on page 1, in
			// SlideMark[0], and its panel shows the mark at once.
			Ui.Key(f, Keys.Space);
			Assert.Equal(1, data.Items[0].SlideMark[0]);
			Assert.Equal(1, Ui.Panel(f, 0).Marked);
			Assert.True(data.Touched);
			Ui.Get<ToolStripItem>(board, "mnu_mark_flip").PerformClick();
			Assert.Equal(0, data.Items[0].SlideMark[0]);
			// Shift+N marks every item on the current page, here page 1, which turns the
			// marked-item commands on.
			Ui.Key(f, Keys.Shift | Keys.N);
			Assert.All(data.Items, i => Assert.Equal(1, i.SlideMark[0]));
			Assert.True(MarkedCommandsEnabled(f));

			// Page 2 has no marks yet: the board shows none and the marked-item commands are off.
			Ui.Click(f, "mnu_markplane_2");
			// Menu names count pages from 1, while MarkPlane and the SlideMark index count from 0.
			Assert.Equal(1, board.MarkPlane);
			Assert.True(Ui.Get<ToolStripMenuItem>(f, "mnu_markplane_2").Checked);
			Assert.False(Ui.Get<ToolStripMenuItem>(f, "mnu_markplane_1").Checked);
			Assert.EndsWith("マーク2", f.Text);
			Assert.Equal(0, Ui.Panel(f, 0).Marked);
			Assert.False(MarkedCommandsEnabled(f));
			Ui.Click(f, "mnu_markallon");
			Assert.All(data.Items, i => Assert.Equal(1, i.SlideMark[1]));
			// Shift+F clears only the current page: the page 1 marks set by Shift+N are still
			// there.
			Ui.Key(f, Keys.Shift | Keys.F);
			Assert.All(data.Items, i => Assert.Equal(0, i.SlideMark[1]));
			Assert.All(data.Items, i => Assert.Equal(1, i.SlideMark[0]));

			// Ctrl+M goes 2, 3, 1.
			Ui.Key(f, Keys.Control | Keys.M);
			Assert.Equal(2, board.MarkPlane);
			Assert.True(Ui.Get<ToolStripMenuItem>(f, "mnu_markplane_3").Checked);
			Ui.Key(f, Keys.Control | Keys.M);
			Assert.Equal(0, board.MarkPlane);
			Assert.True(Ui.Get<ToolStripMenuItem>(f, "mnu_markplane_1").Checked);
			// Back on page 1, the board shows the Shift+N marks again, here on the panel of item
			// 2.
			Assert.Equal(1, Ui.Panel(f, 2).Marked);
			Ui.Click(f, "mnu_markalloff");
			Assert.All(data.Items, i => Assert.Equal(0, i.SlideMark[0]));
			Assert.Equal(0, Ui.Panel(f, 2).Marked);
			data.Touched = false;
			f.Close();
		}

		[Fact]
		public void MarkedOriginalsAreCopiedThenMovedToTheChosenFolder()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 3);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "c.cmn"), imgs));
			CiData data = Ui.Data(f);
			Ui.Click(f, "mnu_markplane_2");
			// Switching to page 2 first makes the copy use SlideMark[1]. Items 0 and 2 count,
			// while item 1, marked only on page 1, stays behind.
			data.Items[0].SlideMark[1] = 1;
			data.Items[2].SlideMark[1] = 1;
			data.Items[1].SlideMark[0] = 1;

			StringWriter err = new StringWriter();
			Console.SetError(err);
			string copies = Directory.CreateDirectory(Path.Combine(home, "copies")).FullName;
			Ui.PickFolder(copies);
			// The copy starts on the worker with WorkID 5, and its progress bar maximum of 2 is
			// the count of items marked on the current page.
			Ui.Get<ToolStripItem>(f, "mnu_copymarkeditem").PerformClick();
			FormWorker worker = Ui.Get<FormWorker>(f, "m_formworker");
			Assert.Equal(5, worker.WorkID);
			Assert.Equal(2, Ui.Get<ProgressBar>(worker, "progressBar1").Maximum);
			Ui.WaitWorker(f);
			Assert.Equal(new[] { "img00.png", "img02.png" }, Directory.GetFiles(copies).Select(Path.GetFileName).OrderBy(n => n));
			// A copy leaves every original in place and changes no item, so Touched stays false,
			// and the information beep reports the end.
			Assert.True(imgs.All(File.Exists));
			Assert.False(data.Touched);
			Assert.Contains("MB_ICONINFORMATION", err.ToString());
			Assert.True(Ui.Get<MenuStrip>(f, "menuStrip1").Enabled);

			string moved = Directory.CreateDirectory(Path.Combine(home, "moved")).FullName;
			Ui.PickFolder(moved);
			Ui.Click(f, "mnu_movemarkeditem");
			Ui.WaitWorker(f);
			// A move rewrites OriginalFilename of the moved items to the new folder and sets
			// Touched, while item 1 keeps its old path.
			Assert.Equal(Path.Combine(moved, "img00.png"), data.Items[0].OriginalFilename);
			Assert.Equal(imgs[1], data.Items[1].OriginalFilename);
			Assert.Equal(Path.Combine(moved, "img02.png"), data.Items[2].OriginalFilename);
			Assert.False(File.Exists(imgs[0]));
			Assert.True(File.Exists(Path.Combine(moved, "img02.png")));
			Assert.True(data.Touched);

			// The dialog cancelled does nothing.
			Ui.Answer(DialogResult.Cancel);
			Ui.Click(f, "mnu_movemarkeditem");
			Assert.Null(Ui.Get<FormWorker>(f, "m_formworker"));
			data.Touched = false;
			f.Close();
		}

		[Fact]
		public void MoveOntoAnExistingFileOrFromAMissingOneIsListedWithoutMarkButton()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 3);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "e.cmn"), imgs));
			CiData data = Ui.Data(f);
			// All three items are marked on page 1, but the target already holds img01.png and the
			// original of img02.png is gone, so only item 0 can move.
			Ui.Key(f, Keys.Shift | Keys.N);
			string target = Directory.CreateDirectory(Path.Combine(home, "target")).FullName;
			File.WriteAllText(Path.Combine(target, "img01.png"), "already here");
			File.Delete(imgs[2]);

			StringWriter err = new StringWriter();
			Console.SetError(err);
			string[][] rows = null;
			bool markVisible = true;
			// The handler is queued before the click because the move itself opens the notify
			// list. It reads the rows and the mark button's visibility, then closes the list.
			Ui.OnModal(n => n is FormNotify, n => {
				rows = Ui.Get<ListView>(n, "lvw_notify").Items.Cast<ListViewItem>().Select(i => new[] { i.Text, i.SubItems[1].Text }).ToArray();
				markVisible = Ui.Get<Button>(n, "btn_mark").Visible;
				Ui.Get<Button>(n, "btn_close").PerformClick();
			});
			Ui.PickFolder(target);
			Ui.Click(f, "mnu_movemarkeditem");
			Ui.WaitWorker(f);
			// Each failed item gives one row of message and original path. The file already in the
			// target is not overwritten, and item 1 keeps its source path.
			Assert.Equal(new[] {
				new[] { "ファイルの移動に失敗しました.", imgs[1] },
				new[] { "オリジナルファイルが見つかりません.", imgs[2] },
			}, rows);
			Assert.False(markVisible);
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Assert.Equal(Path.Combine(target, "img00.png"), data.Items[0].OriginalFilename);
			Assert.Equal(imgs[1], data.Items[1].OriginalFilename);
			Assert.True(File.Exists(imgs[1]));
			Assert.Equal("already here", File.ReadAllText(Path.Combine(target, "img01.png")));
			Assert.Equal(imgs[2], data.Items[2].OriginalFilename);
			data.Touched = false;
			f.Close();
		}

		[Fact]
		public void CommentsAreExportedOneLinePerItemInCodePage932()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 3);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "x.cmn"), imgs));
			Ui.Data(f).Items[0].Comment = "赤い花";
			Ui.Data(f).Items[2].Comment = "Blue sky";

			// A name without .txt gets it.
			Ui.PickFile(Path.Combine(home, "comments"));
			Ui.Click(f, "mnu_comment_export");
			// Each item gives one line in catalogue order: its original path, a tab and the
			// comment. Item 1 has no comment, so its line ends in a bare tab.
			string[] lines = File.ReadAllLines(Path.Combine(home, "comments.txt"), Encoding.GetEncoding(932));
			Assert.Equal(new[] { imgs[0] + "\t赤い花", imgs[1] + "\t", imgs[2] + "\tBlue sky" }, lines);
			// Export only reads the items, so Touched stays false.
			Assert.False(Ui.Data(f).Touched);
			f.Close();
		}

		[Fact]
		public void ImportGivesEachLineToTheItemOfThatNameIgnoringCase()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 3);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "i.cmn"), imgs));
			CiData data = Ui.Data(f);
			data.Items[1].Comment = "そのまま";
			string txt = Path.Combine(home, "in.txt");
			// The upper-cased path still finds item 0. The line with no tab and the line naming no
			// item change nothing. Only the first tab splits a line, so item 2 gets its comment
			// with the inner tab kept.
			File.WriteAllLines(txt, new[] {
				imgs[0].ToUpper() + "\t大文字の名前",
				"タブのない行",
				Path.Combine(home, "none.png") + "\t名前のない項目",
				imgs[2] + "\tタブ\t入り",
			}, Encoding.GetEncoding(932));
			Ui.PickFile(txt);
			Ui.Click(f, "mnu_comment_import");
			// Item 1 is named by no line and keeps the comment it had.
			Assert.Equal(new[] { "大文字の名前", "そのまま", "タブ\t入り" }, data.Items.Select(i => i.Comment));
			Assert.True(data.Touched);

			// No line names an item: a beep, nothing changes.
			data.Touched = false;
			File.WriteAllLines(txt, new[] { Path.Combine(home, "none.png") + "\t無関係" }, Encoding.GetEncoding(932));
			StringWriter err = new StringWriter();
			Console.SetError(err);
			Ui.PickFile(txt);
			Ui.Click(f, "mnu_comment_import");
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Assert.False(data.Touched);
			f.Close();
		}

		[Fact]
		public void ImportedCommentIsSavedCutToTheSlotAtAWholeCharacter()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 2);
			Form1 f = Ui.Main();
			string cmn = Make.Catalogue(Path.Combine(home, "long.cmn"), imgs);
			Ui.Call(f, "_OpenCMN", cmn);
			// 245 bytes and a double-byte character: the character doesn't fit. 800 bytes don't fit a record.
			string txt = Path.Combine(home, "long.txt");
			File.WriteAllLines(txt, new[] {
				imgs[0] + "\t" + new string('a', 245) + "あ",
				imgs[1] + "\t" + new string('b', 800),
			}, Encoding.GetEncoding(932));
			Ui.PickFile(txt);
			Ui.Click(f, "mnu_comment_import");
			// Saving and reading back through a fresh CiData checks what was written to the file,
			// not the comments held in memory.
			Ui.Click(f, "mnu_save");
			CiData back = new CiData();
			Assert.Equal(0, back.LoadCMN(cmn));
			// The second line shows the slot holds 246 bytes. The first needs 245 + 2 = 247 bytes
			// for あ, so the character is dropped whole rather than split, leaving 245.
			Assert.Equal(new string('a', 245), back.Items[0].Comment);
			Assert.Equal(new string('b', 246), back.Items[1].Comment);
			f.Close();
		}

		[Fact]
		public void SelectedCommentGoesToTheMarkedItemsOfTheCurrentMarkPage()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "cc.cmn"), Make.Images(home, 4)));
			CiData data = Ui.Data(f);
			data.Items[1].Comment = "共通のコメント";
			Ui.Click(f, "mnu_markplane_3");
			// Only items 0 and 3 are marked on page 3. Item 2 is marked on page 1 alone and must
			// keep its empty comment.
			data.Items[0].SlideMark[2] = 1;
			data.Items[3].SlideMark[2] = 1;
			data.Items[2].SlideMark[0] = 1;
			// Right moves the selection from item 0 to item 1, whose comment is the one copied.
			Ui.Key(f, Keys.Right);
			Ui.Click(f, "mnu_comment_copy");
			Assert.Equal(new[] { "共通のコメント", "共通のコメント", "", "共通のコメント" }, data.Items.Select(i => i.Comment));
			Assert.True(data.Touched);
			data.Touched = false;
			f.Close();
		}

		[Fact]
		public void ExtendedMenuEnablesCommandsByItemsMarksAndSelection()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			string[] commands = { "mnu_comment_export", "mnu_comment_import", "mnu_comment_copy", "mnu_find", "mnu_orgfile_exist", "mnu_rebuild_thumb" };
			ToolStripMenuItem ext = Ui.Get<ToolStripMenuItem>(f, "toolStripMenuItem3");
			// Each read is made with the drop-down open, as in MarkedCommandsEnabled.
			ext.ShowDropDown();
			Assert.All(commands, c => Assert.False(Ui.Get<ToolStripItem>(f, c).Enabled));
			ext.HideDropDown();

			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "e.cmn"), Make.Images(home, 2)));
			ext.ShowDropDown();
			// Once items are loaded, every command but the comment copy is on. The copy also needs
			// a marked item on the current page, which the Space below provides.
			Assert.All(commands.Where(c => c != "mnu_comment_copy"), c => Assert.True(Ui.Get<ToolStripItem>(f, c).Enabled));
			Assert.False(Ui.Get<ToolStripItem>(f, "mnu_comment_copy").Enabled);
			ext.HideDropDown();

			Ui.Key(f, Keys.Space);
			ext.ShowDropDown();
			Assert.True(Ui.Get<ToolStripItem>(f, "mnu_comment_copy").Enabled);
			ext.HideDropDown();
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void FindWindowIsModelessAloneAndKeepsTextsConditionsAndPlace()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "f.cmn"), Make.Images(home, 12)));
			CPanelBoard board = Ui.Board(f);
			Ui.Key(f, Keys.Control | Keys.F);
			FormFind find = Ui.Get<FormFind>(f, "m_formfind");
			Assert.True(find.Visible);
			Assert.False(find.Modal);
			// A second Ctrl+F brings back the same window rather than opening another.
			Ui.Key(f, Keys.Control | Keys.F);
			Assert.Single(Application.OpenForms.OfType<FormFind>());

			ComboBox text = Ui.Get<ComboBox>(find, "cmb_findstr");
			text.Text = "img10";
			// img10 matches only item 10, shown on board page 2. Searching back for IMG00 finds
			// item 0 on page 1, so case is ignored by default.
			Ui.Get<Button>(find, "btn_next").PerformClick();
			Ui.Pump();
			Assert.Equal(10, board.SelectedLeftIndex);
			Assert.Equal(2, board.CurrentPage);
			text.Text = "IMG00";
			Ui.Get<Button>(find, "btn_prev").PerformClick();
			Ui.Pump();
			Assert.Equal(0, board.SelectedLeftIndex);
			Assert.Equal(1, board.CurrentPage);
			// The text box keeps each searched string in its list, newest first.
			Assert.Equal(new[] { "IMG00", "img10" }, text.Items.Cast<string>());

			// The unchecked case-ignore box and the new location are what the reopened window must
			// show again.
			Ui.Get<CheckBox>(find, "chk_cignore").Checked = false;
			find.Location = new Point(150, 90);
			Ui.Get<Button>(find, "btn_close").PerformClick();
			Ui.Pump();
			// Closing releases the window, yet its place, conditions and last text outlive it.
			Assert.Null(Ui.Get<FormFind>(f, "m_formfind"));

			Ui.Click(f, "mnu_find");
			find = Ui.Get<FormFind>(f, "m_formfind");
			Assert.Equal(new Point(150, 90), find.Location);
			Assert.Equal(FindCondition.FC_COMMENT | FindCondition.FC_TITLE | FindCondition.FC_ORGFNAME, find.Condition);
			Assert.Equal("IMG00", Ui.Get<ComboBox>(find, "cmb_findstr").Text);
			find.Close();
			f.Close();
		}

		[Fact]
		public void FindMatchesMarksCaseAndEachField()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "flags.cmn"), Make.Images(home, 2)));
			// _CiItemFind is called directly on a free-standing item, outside the catalogue, with
			// one set of conditions at a time.
			CiItem ci = new CiItem();
			ci.OriginalFilename = "/photos/Fruit/Apple.png";
			ci.Title = "Apple.png";
			ci.Comment = "赤いリンゴ";
			ci.SlideMark[1] = 1;
			Func<FindCondition, string, bool> find = (c, s) => (bool)Ui.Call(f, "_CiItemFind", ci, c, s);

			// Each field flag searches only its own field: リンゴ is in the comment alone, and Fruit
			// is only in the original path.
			Assert.True(find(FindCondition.FC_COMMENT, "リンゴ"));
			Assert.False(find(FindCondition.FC_TITLE | FindCondition.FC_ORGFNAME, "リンゴ"));
			Assert.True(find(FindCondition.FC_TITLE, "Apple"));
			Assert.True(find(FindCondition.FC_ORGFNAME, "Fruit"));
			Assert.False(find(FindCondition.FC_COMMENT | FindCondition.FC_TITLE, "Fruit"));
			// Matching is case-sensitive unless FC_CIGNORE is set, and FC_DEFAULT with empty text
			// finds nothing.
			Assert.False(find(FindCondition.FC_TITLE, "apple"));
			Assert.True(find(FindCondition.FC_TITLE | FindCondition.FC_CIGNORE, "aPPLE"));
			Assert.False(find(FindCondition.FC_DEFAULT, ""));

			// Marked on the current mark page finds the item without any text.
			Assert.False(find(FindCondition.FC_MARKED, ""));
			// The item's only mark is on page 2, which is why page 1 gives false.
			Ui.Click(f, "mnu_markplane_2");
			Assert.True(find(FindCondition.FC_MARKED, ""));
			Assert.True(find(FindCondition.FC_MARKED, "zzz"));
			f.Close();
		}

		[Fact]
		public void FindNextAndPreviousBeepOnAMissAndStartOverFromTheEnd()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "w.cmn"), Make.Images(home, 4)));
			CPanelBoard board = Ui.Board(f);
			Ui.Data(f).Items[1].Comment = "犬";
			Ui.Data(f).Items[3].Comment = "犬と猫";
			StringWriter err = new StringWriter();
			Console.SetError(err);

			// The first forward search finds item 1 and the second finds item 3, with no beep.
			Ui.Call(f, "_FindNextItem", "犬", FindCondition.FC_COMMENT);
			Assert.Equal(1, board.SelectedLeftIndex);
			Ui.Call(f, "_FindNextItem", "犬", FindCondition.FC_COMMENT);
			Assert.Equal(3, board.SelectedLeftIndex);
			Assert.Equal("", err.ToString());
			// A third search finds nothing after item 3, so it beeps with MB_OK and leaves the
			// selection. The fourth starts again from the top and finds item 1.
			Ui.Call(f, "_FindNextItem", "犬", FindCondition.FC_COMMENT);
			Assert.Equal("MB_OK", err.ToString().Trim());
			Assert.Equal(3, board.SelectedLeftIndex);
			Ui.Call(f, "_FindNextItem", "犬", FindCondition.FC_COMMENT);
			Assert.Equal(1, board.SelectedLeftIndex);

			// Backward: a miss before the first hit, then a new start from the end; from a hit at 0 straight round.
			err.GetStringBuilder().Clear();
			// Nothing matches before item 1, hence the beep. The following search restarts at the
			// end and reaches item 3.
			Ui.Call(f, "_FindPrevItem", "犬", FindCondition.FC_COMMENT);
			Assert.Equal("MB_OK", err.ToString().Trim());
			Ui.Call(f, "_FindPrevItem", "犬", FindCondition.FC_COMMENT);
			Assert.Equal(3, board.SelectedLeftIndex);
			// A title search moves the selection to item 0, and the next comment search back wraps
			// to item 3 with no miss first.
			Ui.Call(f, "_FindPrevItem", "img00", FindCondition.FC_TITLE);
			Assert.Equal(0, board.SelectedLeftIndex);
			Ui.Call(f, "_FindPrevItem", "犬", FindCondition.FC_COMMENT);
			Assert.Equal(3, board.SelectedLeftIndex);

			// The found item and the one before are deleted: the next search back covers what is left.
			Ui.Data(f).RemoveCiItem(2, 3);
			// UpdateCiData lets the board see the removal before the search runs over the items
			// left, reaching item 1.
			board.UpdateCiData();
			Ui.Call(f, "_FindPrevItem", "犬", FindCondition.FC_COMMENT);
			Assert.Equal(1, board.SelectedLeftIndex);
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void CheckListsMissingOriginalsAndMarksThemOnTheCurrentPage()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 3);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "k.cmn"), imgs));
			// Page 3 is current, so the mark button sets SlideMark[2] of the missing item, and its
			// panel shows the mark.
			Ui.Click(f, "mnu_markplane_3");
			File.Delete(imgs[1]);
			StringWriter err = new StringWriter();
			Console.SetError(err);
			string[][] rows = null;
			// The handler is queued before the click because the check opens the notify list
			// itself. It reads the rows, then presses the mark button.
			Ui.OnModal(n => n is FormNotify, n => {
				rows = Ui.Get<ListView>(n, "lvw_notify").Items.Cast<ListViewItem>().Select(i => new[] { i.Text, i.SubItems[1].Text }).ToArray();
				Ui.Get<Button>(n, "btn_mark").PerformClick();
			});
			Ui.Click(f, "mnu_orgfile_exist");
			Assert.Equal(new[] { new[] { "オリジナルファイルが見つかりません.", imgs[1] } }, rows);
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Assert.Equal(new short[] { 0, 1, 0 }, Ui.Data(f).Items.Select(i => i.SlideMark[2]));
			Assert.Equal(1, Ui.Panel(f, 1).Marked);
			// The notify list is emptied once the dialog is done.
			Assert.Empty(Ui.Get<List<ResultNotify>>(f, "m_list_notify"));

			// Nothing missing: the asterisk beep and no list.
			Make.Image(home, "img01.png", 20, 20);
			err.GetStringBuilder().Clear();
			Ui.Click(f, "mnu_orgfile_exist");
			Assert.Equal("MB_ICONINFORMATION", err.ToString().Trim());
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void CheckOfMoreThan1000ItemsRunsOnTheWorkerAndMarksTheMissing()
		{
			string home = Ui.NewHome();
			string present = Make.Image(home, "here.png", 20, 20);
			CiData big = new CiData();
			// The 1001 items push the check onto the worker with WorkID 4. Items 3 and 1000 name
			// files that are never created.
			for (int i = 0; i < 1001; i++) {
				CiItem ci = new CiItem();
				ci.OriginalFilename = (i == 3 || i == 1000) ? Path.Combine(home, "gone" + i + ".png") : present;
				big.AddCiItem(ci);
			}
			big.WriteCMN(Path.Combine(home, "big.cmn"));
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Path.Combine(home, "big.cmn"));
			CiData data = Ui.Data(f);
			int listed = 0;
			Ui.OnModal(n => n is FormNotify, n => {
				listed = Ui.Get<ListView>(n, "lvw_notify").Items.Count;
				Ui.Get<Button>(n, "btn_mark").PerformClick();
			});
			Ui.Get<ToolStripItem>(f, "mnu_orgfile_exist").PerformClick();
			Assert.Equal(4, Ui.Get<FormWorker>(f, "m_formworker").WorkID);
			// The menu bar is disabled while the worker runs and enabled again after it ends.
			Assert.False(Ui.Get<MenuStrip>(f, "menuStrip1").Enabled);
			Ui.WaitWorker(f);
			Ui.Pump();
			Assert.Equal(2, listed);
			// No mark page was chosen, so the marks land on page 1, in SlideMark[0].
			Assert.Equal(new[] { 3, 1000 }, Enumerable.Range(0, 1001).Where(i => data.Items[i].SlideMark[0] == 1));
			Assert.True(Ui.Get<MenuStrip>(f, "menuStrip1").Enabled);
			data.Touched = false;
			f.Close();
		}

		[Fact]
		public void RebuildRenewsOneImageInlineAndMoreOnTheWorker()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			StringWriter err = new StringWriter();
			Console.SetError(err);
			// The only entry in this catalogue is another .cmn file, with no image to rebuild, so
			// the command only beeps.
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "outer.cmn"), Path.Combine(home, "inner.cmn")));
			Ui.Click(f, "mnu_rebuild_thumb");
			Assert.Equal("MB_ICONEXCLAMATION", err.ToString().Trim());

			string[] imgs = Make.Images(home, 3);
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "one.cmn"), imgs[0]));
			// Redrawing img00.png at 90x60 after cataloguing it at 40x30 lets the new width show
			// the rebuild. With one item the rebuild runs inline and creates no worker.
			Make.Image(home, "img00.png", 90, 60);
			Ui.Click(f, "mnu_rebuild_thumb");
			Assert.Null(Ui.Get<FormWorker>(f, "m_formworker"));
			Assert.Equal(90, Ui.Data(f).Items[0].OriginalWidth);
			Assert.True(Ui.Data(f).Touched);

			Ui.Data(f).Touched = false;
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "three.cmn"), imgs));
			foreach (string img in imgs) {
				// Three items take the worker with WorkID 3, which ends with the information beep.
				Make.Image(home, Path.GetFileName(img), 100, 50);
			}
			err.GetStringBuilder().Clear();
			Ui.Get<ToolStripItem>(f, "mnu_rebuild_thumb").PerformClick();
			Assert.Equal(3, Ui.Get<FormWorker>(f, "m_formworker").WorkID);
			Ui.WaitWorker(f);
			Assert.All(Ui.Data(f).Items, i => Assert.Equal(100, i.OriginalWidth));
			Assert.True(Ui.Data(f).Touched);
			Assert.Equal("MB_ICONINFORMATION", err.ToString().Trim());
			Ui.Data(f).Touched = false;
			f.Close();
		}

		[Fact]
		public void RebuildStopsAtTheWorkersAbortButton()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 20);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "abort.cmn"), imgs));
			foreach (string img in imgs) {
				// The images are redrawn at 300x200, so any item the rebuild reached would show a
				// width of 300.
				Make.Image(home, Path.GetFileName(img), 300, 200);
			}
			Ui.Get<ToolStripItem>(f, "mnu_rebuild_thumb").PerformClick();
			FormWorker worker = Ui.Get<FormWorker>(f, "m_formworker");
			Assert.Equal("中断", Ui.Get<Button>(worker, "btn_abort").Text);
			// Abort is pressed right after the start. The worker form is then disposed, item 19
			// keeps its old width and the menu bar is enabled again.
			Ui.Get<Button>(worker, "btn_abort").PerformClick();
			Ui.WaitWorker(f);
			Assert.True(worker.IsDisposed);
			Assert.NotEqual(300, Ui.Data(f).Items[19].OriginalWidth);
			Assert.True(Ui.Get<MenuStrip>(f, "menuStrip1").Enabled);
			Ui.Data(f).Touched = false;
			f.Close();
		}

		/// <summary>Opens the 項目のマーク menu as the user does and reads its marked-item commands.</summary>
		static bool MarkedCommandsEnabled(Form1 f)
		{
			ToolStripMenuItem mark = Ui.Get<ToolStripMenuItem>(f, "mnu_itemmark");
			// The three states are read with the drop-down open, and the helper fails unless copy,
			// move and delete agree.
			mark.ShowDropDown();
			bool copy = Ui.Get<ToolStripItem>(f, "mnu_copymarkeditem").Enabled;
			bool move = Ui.Get<ToolStripItem>(f, "mnu_movemarkeditem").Enabled;
			bool del = Ui.Get<ToolStripItem>(f, "mnu_delmarkeditem").Enabled;
			mark.HideDropDown();
			Assert.Equal(copy, move);
			Assert.Equal(copy, del);
			return copy;
		}
	}
}
