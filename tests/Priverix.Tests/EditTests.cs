/*
 * Drives the main form on a catalogue built from temporary files and checks the item edit dialog,
 * the batch path replace and the panel's context menu against the items, the selected panel, the
 * status bar, the profile, the clipboard and the Touched flag. Each dialog's steps are an action
 * matched on the dialog's type and handed over before the key, click or menu item that opens it;
 * what they capture is asserted after that call returns. Beeps are read from Console.Error, where
 * CsBeep writes the sound's name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Factory7.Win32;
using Xunit;

namespace Priverix.Tests
{
	/// <summary>
	/// Edit an item (FormDlg_Edit, FormDlg_EditBatch) and the panel's context menu.
	/// </summary>
	public class EditTests
	{
		[Fact]
		public void EditKeyShowsTheItemAndOkTakesTheBrowsedNameAndTheComment()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 3);
			string jpg = Make.Image(home, "new.jpg", 50, 20);
			Form1 f = Open(home, imgs);
			// Right moves the selection from the first item to the second, which the dialog shows
			// as 項目 2 / 3, counted from 1.
			Ui.Key(f, Keys.Right);
			string index = null, type = null, name = null;
			// The labels and the file name are read before browsing, so they show the item as it
			// was; browsing to new.jpg and pressing OK then change it.
			Edit(d => {
				index = Ui.Get<Label>(d, "lbl_index").Text;
				type = Ui.Get<Label>(d, "lbl_type").Text;
				name = Ui.Get<TextBox>(d, "txt_filename").Text;
				Ui.PickFile(jpg);
				Ui.Get<Button>(d, "btn_browse").PerformClick();
				Ui.Get<TextBox>(d, "txt_comment").Text = "新しいコメント";
				Ui.Get<Button>(d, "btn_ok").PerformClick();
			});
			// E opens the edit dialog on the selected item; the asserts below read what the dialog
			// steps captured.
			Ui.Key(f, Keys.E);
			Assert.Equal("項目 2 / 3", index);
			Assert.Equal("種別: 画像 (PNG)", type);
			Assert.Equal(imgs[1], name);
			CiItem ci = Ui.Data(f).Items[1];
			Assert.Equal(jpg, ci.OriginalFilename);
			Assert.Equal("new.jpg", ci.Title);
			// The type and the title follow the chosen .jpg file, not the old PNG.
			Assert.Equal(CiTypes.FF_JPG, ci.CiType);
			Assert.Equal("新しいコメント", ci.Comment);
			Assert.True(Ui.Data(f).Touched);
			Assert.Equal("new.jpg", Ui.Board(f).SelectedPanel.Title);
			// The status bar's state label shows the selected item's comment.
			Assert.Equal("新しいコメント", Ui.Get<ToolStripStatusLabel>(f, "toolStripStatusLabel_State").Text);
			Close(f);
		}

		[Fact]
		public void AltEnterAltDoubleClickAndTheAppsKeyMenuOpenTheEditAndCancelKeepsTheItem()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 2);
			Form1 f = Open(home, imgs);
			int shown = 0;
			// Each opener below is preceded by cancel(), which counts the dialog and throws away a
			// changed file name and comment.
			Action cancel = () => Edit(d => {
				shown++;
				Ui.Get<TextBox>(d, "txt_filename").Text = Path.Combine(home, "other.cmn");
				Ui.Get<TextBox>(d, "txt_comment").Text = "捨てるコメント";
				Ui.Get<Button>(d, "btn_cancel").PerformClick();
			});
			cancel();
			Ui.Key(f, Keys.Alt | Keys.Return);
			Assert.Equal(1, shown);
			cancel();
			// Hold is released in finally, so a failing double-click cannot leave Alt held for the
			// tests that follow.
			Hold(Keys.Alt);
			try {
				DoubleClick(Ui.Panel(f, 0));
			} finally {
				Hold(Keys.None);
			}
			// Alt with a double-click opens the edit dialog, where a plain double-click shows the
			// item.
			Assert.Equal(2, shown);
			cancel();
			// The Apps key opens the panel's context menu, whose mnu_itemedit opens the dialog a
			// third time.
			Ui.Key(f, Keys.Apps);
			Assert.True(Menu(f).Visible);
			Choose(f, "mnu_itemedit");
			Assert.Equal(3, shown);
			CiItem ci = Ui.Data(f).Items[0];
			Assert.Equal(imgs[0], ci.OriginalFilename);
			Assert.Equal(CiTypes.FF_PNG, ci.CiType);
			Assert.Equal("", ci.Comment);
			// After three cancels the item keeps its PNG file, its type and its empty comment, and
			// the catalogue is not touched.
			Assert.False(Ui.Data(f).Touched);
			f.Close();
		}

		[Fact]
		public void EditedTypeReachesThePanelSoItsMenuOffersTheCatalogueThumbnail()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 2);
			string sub = Make.Catalogue(Path.Combine(home, "sub.cmn"), imgs);
			Form1 f = Open(home, imgs);
			Edit(d => {
				// Pointing the item at a .cmn file makes it a catalogue item.
				Ui.Get<TextBox>(d, "txt_filename").Text = sub;
				Ui.Get<Button>(d, "btn_ok").PerformClick();
			});
			Ui.Click(f, "mnu_itemedit");
			Assert.Equal(CiTypes.FF_CAT, Ui.Data(f).Items[0].CiType);
			// The panel carries the new type as well, and its right-click menu then offers the
			// automatic thumbnail but not reloading the original.
			Assert.Equal(CiTypes.FF_CAT, Ui.Panel(f, 0).CiType);
			Ui.Press(f, 0, MouseButtons.Right);
			Assert.True(Item(f, "mnu_thumb_autogen").Enabled);
			Assert.False(Item(f, "mnu_thumb_reload").Enabled);
			Menu(f).Close();
			Close(f);
		}

		[Fact]
		public void ClipboardButtonFollowsTheClipboardAndItsBitmapBecomesTheThumbnail()
		{
			string home = Ui.NewHome();
			Form1 f = Open(home, Make.Images(home, 1));
			CiItem ci = Ui.Data(f).Items[0];
			Bitmap old = ci.ThumbBitmap;

			// Text on the clipboard: the button is off, and pressed anyway it brings no bitmap.
			Clipboard.SetText("文字");
			bool enabled = true;
			Edit(d => {
				Button clip = Ui.Get<Button>(d, "btn_clip");
				enabled = clip.Enabled;
				// The button is forced on so that the click runs with no image on the clipboard;
				// the thumbnail must stay the same object and Touched must stay false.
				clip.Enabled = true;
				clip.PerformClick();
			});
			Ui.Click(f, "mnu_itemedit");
			Assert.False(enabled);
			Assert.Same(old, ci.ThumbBitmap);
			Assert.False(Ui.Data(f).Touched);

			// An image: Mono 6.8's Clipboard.GetImage gives null here, so the dialog is handed the
			// same bitmap that the clipboard holds.
			Bitmap bmp = new Bitmap(Make.Image(home, "clip.png", 50, 20));
			Clipboard.SetImage(bmp);
			Edit(d => {
				enabled = Ui.Get<Button>(d, "btn_clip").Enabled;
				Ui.Set(d, "m_clip_bitmap", bmp);
				Ui.Get<Button>(d, "btn_clip").PerformClick();
			});
			Ui.Click(f, "mnu_itemedit");
			Assert.True(enabled);
			// The 50x20 clipboard image becomes the thumbnail at its own size, and the panel holds
			// that very bitmap.
			Assert.Equal(new Size(50, 20), ci.ThumbBitmap.Size);
			Assert.Same(ci.ThumbBitmap, Thumb(Ui.Board(f).SelectedPanel));
			Assert.True(Ui.Data(f).Touched);
			Close(f);
		}

		[Fact]
		public void ImageFileButtonTakesThePickedImageAsThumbnailAndCancelKeepsIt()
		{
			string home = Ui.NewHome();
			Form1 f = Open(home, Make.Images(home, 1));
			CiItem ci = Ui.Data(f).Items[0];
			string pics = Directory.CreateDirectory(Path.Combine(home, "pics")).FullName;
			string pic = Make.Image(pics, "pic.png", 50, 20);
			Edit(d => Ui.Get<Button>(d, "btn_imgfile").PerformClick());
			// pic.png is the file expected from the file dialog that btn_imgfile opens inside the
			// edit dialog.
			Ui.PickFile(pic);
			Ui.Click(f, "mnu_itemedit");
			Assert.Equal(new Size(50, 20), ci.ThumbBitmap.Size);
			// The thumbnail becomes 50x20 while OriginalWidth stays 40: a new thumbnail leaves the
			// original's recorded size alone.
			Assert.Equal(40, ci.OriginalWidth);
			Assert.Same(ci.ThumbBitmap, Thumb(Ui.Board(f).SelectedPanel));
			Assert.True(Ui.Data(f).Touched);
			// The profile's InitialPath section keeps, under XcgFile, the folder the image came
			// from.
			Assert.Equal(pics, CsWin32.CsGetProfile("InitialPath", "XcgFile", "", Ui.Profile(f)));

			Ui.Data(f).Touched = false;
			Bitmap kept = ci.ThumbBitmap;
			Edit(d => Ui.Get<Button>(d, "btn_imgfile").PerformClick());
			// Cancelling the file dialog keeps the same thumbnail object and leaves Touched false.
			Ui.OnModal(Ui.IsCommonDialog, d => ((Button)d.CancelButton).PerformClick());
			Ui.Click(f, "mnu_itemedit");
			Assert.Same(kept, ci.ThumbBitmap);
			Assert.False(Ui.Data(f).Touched);
			f.Close();
		}

		[Fact]
		public void BatchReplaceChangesPathsInTheRangeAndBeepsByWhetherAnyChanged()
		{
			string home = Ui.NewHome();
			string a = Directory.CreateDirectory(Path.Combine(home, "a")).FullName;
			string b = Directory.CreateDirectory(Path.Combine(home, "b")).FullName;
			string c = Path.Combine(home, "c");
			string[] files = { Make.Image(a, "1.png", 20, 20), Make.Image(b, "2.png", 20, 20), Make.Image(a, "3.png", 20, 20), Make.Image(a, "4.png", 20, 20) };
			Form1 f = Open(home, files);
			// The batch dialog opens on the selected second item, b/2.png: its folder b is the
			// text to replace, and the range runs from 2 to the last item, 4.
			Ui.Key(f, Keys.Right);
			StringWriter err = new StringWriter();
			Console.SetError(err);
			string before = null;
			decimal from = 0, to = 0;
			Edit(d => Ui.Get<Button>(d, "btn_batch").PerformClick());
			Batch(d => {
				before = d.PathBefore;
				from = Ui.Get<NumericUpDown>(d, "nud_from").Value;
				to = Ui.Get<NumericUpDown>(d, "nud_to").Value;
				// Replacing a with c over items 1 to 3 moves 1.png and 3.png to c, leaves 2.png
				// under b because its path does not hold a, and leaves 4.png because it is outside
				// the range.
				d.PathBefore = a;
				d.PathAfter = c;
				Ui.Get<NumericUpDown>(d, "nud_from").Value = 1;
				Ui.Get<NumericUpDown>(d, "nud_to").Value = 3;
				Ui.Get<Button>(d, "btn_ok").PerformClick();
			});
			Ui.Click(f, "mnu_itemedit");
			Assert.Equal(b, before);
			Assert.Equal(2, from);
			Assert.Equal(4, to);
			string[] expected = { Path.Combine(c, "1.png"), files[1], Path.Combine(c, "3.png"), files[3] };
			Assert.Equal(expected, Ui.Data(f).Items.Select(i => i.OriginalFilename).ToArray());
			// At least one changed path gives the information beep.
			Assert.Contains("MB_ICONINFORMATION", err.ToString());
			Assert.True(Ui.Data(f).Touched);

			// A path that holds the text but comes out the same is not a change.
			Ui.Data(f).Touched = false;
			err = new StringWriter();
			Console.SetError(err);
			Edit(d => Ui.Get<Button>(d, "btn_batch").PerformClick());
			Batch(d => {
				// With b as the new text, the b item's path comes out unchanged, so no item
				// changes and the beep is the exclamation.
				d.PathAfter = b;
				Ui.Get<NumericUpDown>(d, "nud_from").Value = 1;
				Ui.Get<Button>(d, "btn_ok").PerformClick();
			});
			Ui.Click(f, "mnu_itemedit");
			Assert.Equal(expected, Ui.Data(f).Items.Select(i => i.OriginalFilename).ToArray());
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Assert.DoesNotContain("MB_ICONINFORMATION", err.ToString());
			Assert.False(Ui.Data(f).Touched);
			f.Close();
		}

		[Fact]
		public void BatchReplaceRefusesAnEmptySearchText()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 2);
			Form1 f = Open(home, imgs);
			StringWriter err = new StringWriter();
			Console.SetError(err);
			bool stayed = false;
			Edit(d => Ui.Get<Button>(d, "btn_batch").PerformClick());
			Batch(d => {
				d.PathBefore = "";
				d.PathAfter = "x";
				Ui.Get<Button>(d, "btn_ok").PerformClick();
				// With an empty search text, OK leaves DialogResult at None, so the dialog stays
				// open until Cancel closes it.
				stayed = d.DialogResult == DialogResult.None;
				Ui.Get<Button>(d, "btn_cancel").PerformClick();
			});
			Ui.Click(f, "mnu_itemedit");
			Assert.True(stayed);
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Assert.Equal(imgs, Ui.Data(f).Items.Select(i => i.OriginalFilename).ToArray());
			Assert.False(Ui.Data(f).Touched);
			f.Close();
		}

		[Fact]
		public void RightClickMenuFollowsTheTypeAndReloadReadsTheOriginalAgain()
		{
			string home = Ui.NewHome();
			string pic = Make.Image(home, "pic.png", 40, 30);
			string cat = Make.Catalogue(Path.Combine(home, "sub.cmn"), pic);
			Form1 f = Open(home, pic, cat, Make.Midi(home, "song.mid", "曲"));
			bool[] reload = new bool[3], autogen = new bool[3];
			for (int i = 0; i < 3; i++) {
				// Left selects the panel and Right opens its menu; the menu is closed before the
				// next panel is tried.
				Ui.Press(f, i, MouseButtons.Left);
				Ui.Press(f, i, MouseButtons.Right);
				reload[i] = Item(f, "mnu_thumb_reload").Enabled;
				autogen[i] = Item(f, "mnu_thumb_autogen").Enabled;
				Menu(f).Close();
			}
			// Reload is offered only for the image and the automatic thumbnail only for the
			// catalogue; the MIDI item gets neither.
			Assert.Equal(new[] { true, false, false }, reload);
			Assert.Equal(new[] { false, true, false }, autogen);

			// The original became a 60x20 JPEG.
			File.Copy(Make.Image(home, "wide.jpg", 60, 20), pic, true);
			Choose(f, 0, "mnu_thumb_reload");
			CiItem ci = Ui.Data(f).Items[0];
			// Reload reads the file again under the old pic.png name, so the size and depth come
			// from the new content: 60x20 at 24 bits.
			Assert.Equal(new[] { 60, 20, 24 }, new int[] { ci.OriginalWidth, ci.OriginalHeight, ci.OriginalBpp });
			Assert.Equal(new Size(60, 20), ci.ThumbBitmap.Size);
			Assert.Same(ci.ThumbBitmap, Thumb(Ui.Board(f).SelectedPanel));
			// The status bar's size label follows the reloaded width and height.
			Assert.Equal("60x20", Ui.Get<ToolStripStatusLabel>(f, "toolStripStatusLabel_Size").Text);
			Assert.True(Ui.Data(f).Touched);

			// Gone: a beep, and the item stays.
			Ui.Data(f).Touched = false;
			File.Delete(pic);
			StringWriter err = new StringWriter();
			Console.SetError(err);
			Choose(f, 0, "mnu_thumb_reload");
			// A missing original gives the exclamation beep and keeps the recorded size and the
			// untouched state.
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Assert.Equal(60, ci.OriginalWidth);
			Assert.False(Ui.Data(f).Touched);
			f.Close();
		}

		[Fact]
		public void AutomaticThumbnailTakesTheCataloguesFirstImageAndBeepsWhenTheFirstIsNoImage()
		{
			string home = Ui.NewHome();
			string[] imgs = { Make.Image(home, "first.png", 50, 20), Make.Image(home, "second.png", 40, 30) };
			string withImage = Make.Catalogue(Path.Combine(home, "img.cmn"), imgs);
			string withSong = Make.Catalogue(Path.Combine(home, "song.cmn"), Make.Midi(home, "song.mid", "曲"), imgs[1]);
			Form1 f = Open(home, withImage, withSong);
			Choose(f, 0, "mnu_thumb_autogen");
			CiItem ci = Ui.Data(f).Items[0];
			// Of first.png at 50x20 and second.png at 40x30, the thumbnail comes from the first.
			Assert.Equal(new Size(50, 20), ci.ThumbBitmap.Size);
			Assert.Same(ci.ThumbBitmap, Thumb(Ui.Board(f).SelectedPanel));
			Assert.True(Ui.Data(f).Touched);

			Ui.Data(f).Touched = false;
			StringWriter err = new StringWriter();
			Console.SetError(err);
			// The second catalogue starts with a MIDI item, and the image after it is not used:
			// there is no thumbnail, ThumbLeng is 0 and there is a beep.
			Choose(f, 1, "mnu_thumb_autogen");
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Assert.Null(Ui.Data(f).Items[1].ThumbBitmap);
			Assert.Equal(0u, Ui.Data(f).Items[1].ThumbLeng);
			Assert.False(Ui.Data(f).Touched);
			f.Close();
		}

		[Fact]
		public void CopyOriginalGoesToTheChosenFolderAndAFailureIsShown()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 1);
			string dest = Directory.CreateDirectory(Path.Combine(home, "dest")).FullName;
			Form1 f = Open(home, imgs);
			string start = null;
			// The first start folder is captured but not checked; only the second call's start is
			// asserted.
			Ui.PickFolder(dest, s => start = s);
			Choose(f, 0, "mnu_orgfile_copy");
			// The copy keeps the original's name, img00.png.
			Assert.True(File.Exists(Path.Combine(dest, "img00.png")));

			// The second time starts in that folder; the original is gone.
			File.Delete(imgs[0]);
			string caption = null;
			Ui.PickFolder(dest, s => start = s);
			Ui.OnModal(d => d.GetType().Name == "MessageBoxForm", d => {
				caption = d.Text;
				d.DialogResult = DialogResult.OK;
			});
			Choose(f, 0, "mnu_orgfile_copy");
			Assert.Equal(dest, start);
			// Copying a deleted original shows a message box with this caption.
			Assert.Equal("オリジナルファイルのコピー", caption);
			f.Close();
		}

		[Fact]
		public void FileNameAndCommentGoToTheClipboardAsText()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 2);
			Form1 f = Open(home, imgs);
			Ui.Data(f).Items[1].Comment = "二番目のコメント";
			// The second item's full path goes to the clipboard as text, and then its comment
			// replaces it.
			Choose(f, 1, "mnu_orgflnm_copyclip");
			Assert.Equal(imgs[1], Clipboard.GetText());
			Choose(f, 1, "mnu_comment_copyclip");
			Assert.Equal("二番目のコメント", Clipboard.GetText());
			f.Close();
		}

		[Fact]
		public void DoubleClickShowsTheItemAndShiftDoubleClickHandsItToTheShell()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 1);
			Form1 f = Open(home, imgs);
			File.Delete(imgs[0]);
			int boxes = 0;
			string caption = null;
			Ui.OnModal(d => d.GetType().Name == "MessageBoxForm", d => {
				boxes++;
				caption = d.Text;
				d.DialogResult = DialogResult.OK;
			});
			// A plain double-click on a missing original shows a message box with this caption.
			DoubleClick(Ui.Panel(f, 0));
			Assert.Equal("カタログ項目の表示", caption);

			// The shell is asked (and can't open a missing file) without a message.
			Timer box = Ui.OnModal(d => d.GetType().Name == "MessageBoxForm", d => {
				boxes++;
				d.DialogResult = DialogResult.OK;
			});
			Hold(Keys.Shift);
			try {
				DoubleClick(Ui.Panel(f, 0));
			} finally {
				Hold(Keys.None);
			}
			box.Dispose();
			// boxes is still 1, the box from the plain double-click; the Shift double-click left
			// its error only in m_errmsg.
			Assert.Equal(1, boxes);
			Assert.NotEqual("", Ui.Get<string>(f, "m_errmsg"));
			f.Close();
		}

		//
		// helpers
		//

		static Form1 Open(string home, params string[] files)
		{
			Form1 f = Ui.Main();
			// Panel and item indexes in the tests follow the order of files here, so item 0 is
			// files[0].
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "main.cmn"), files));
			return f;
		}

		static void Close(Form1 f)
		{
			// Tests whose edits are kept close through this helper; the others call f.Close
			// directly.
			Ui.Data(f).Touched = false;
			f.Close();
		}

		static Bitmap Thumb(CPanel p)
		{
			// Tests compare this with Assert.Same, so the panel must hold the item's ThumbBitmap
			// object itself, not a copy.
			return Ui.Get<Bitmap>(p, "m_thumbmp");
		}

		static ContextMenuStrip Menu(Form1 f)
		{
			return Ui.Get<ContextMenuStrip>(Ui.Board(f), "contextMenuStrip1");
		}

		static ToolStripMenuItem Item(Form1 f, string name)
		{
			return Ui.Get<ToolStripMenuItem>(Ui.Board(f), name);
		}

		static void DoubleClick(CPanel p)
		{
			// MouseEventArgs carries no modifier keys, so Alt or Shift double-clicks set them
			// through Hold first. The event is the left button, two clicks, at 30,30.
			Ui.Call(p, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 30, 30, 0));
			Ui.Pump();
		}

		/// <summary>Clicks an item of the open context menu, then lets the menu go.</summary>
		static void Choose(Form1 f, string item)
		{
			Item(f, item).PerformClick();
			Ui.Pump();
			Menu(f).Close();
		}

		/// <summary>Selects the panel, right-clicks it and clicks the menu item.</summary>
		static void Choose(Form1 f, int panel, string item)
		{
			Ui.Press(f, panel, MouseButtons.Left);
			Ui.Press(f, panel, MouseButtons.Right);
			Choose(f, item);
		}

		/// <summary>
		/// Holds modifier keys down as Mono's X11 keyboard reports them (Control.ModifierKeys, read
		/// by CsGetAsyncKeyState); Keys.None lets them go.
		/// </summary>
		static void Hold(Keys keys)
		{
			// XplatUIX11 and its Keyboard field are internal to Mono's Windows Forms, so both are
			// reached by reflection.
			Type x11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
			object keyboard = x11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			byte[] state = Ui.Get<byte[]>(keyboard, "key_state_table");
			// The table is indexed by virtual key code (ShiftKey 16, ControlKey 17, Menu 18 for
			// Alt), and 0x80 marks a key as down. Each call writes all three, so Hold(Keys.Alt)
			// also releases Shift and Control.
			state[(int)Keys.ShiftKey] = (byte)((keys & Keys.Shift) != 0 ? 0x80 : 0);
			state[(int)Keys.ControlKey] = (byte)((keys & Keys.Control) != 0 ? 0x80 : 0);
			state[(int)Keys.Menu] = (byte)((keys & Keys.Alt) != 0 ? 0x80 : 0);
		}

		static void Edit(Action<FormDlg_Edit> act)
		{
			// The predicate picks the edit dialog by its type, so the cast in the action holds.
			Ui.OnModal(d => d is FormDlg_Edit, d => act((FormDlg_Edit)d));
		}

		static void Batch(Action<FormDlg_EditBatch> act)
		{
			Ui.OnModal(d => d is FormDlg_EditBatch, d => act((FormDlg_EditBatch)d));
		}
	}
}
