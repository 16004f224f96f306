/*
 * These tests drive the main window and its modal dialogs through the Ui helper. Each test makes a
 * fresh home with Ui.NewHome and opens a Form1. It then registers a handler with Ui.OnModal that
 * fills or reads the dialog and closes it, and only after that clicks the menu item or button that
 * opens the dialog. The option tests write the thirteen check boxes as a string of 0s and 1s:
 * _Fill puts such a string into the dialog, and _Settings reads the matching values back from the
 * catalogue header and the form's fields, so one string comparison checks every box. Other tests
 * cover the about box, two external tools, and exit all across a second process, with waits done
 * by polling through Ui.PumpUntil.
 */
using System;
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
	/// Options, about, the external tools, exit every window of the program.
	/// </summary>
	public class OptionTests
	{
		// The dialog's check boxes, and two settings of them: within each group no two boxes move
		// alike, and each box leaves its default at least once.
		static readonly string[] Boxes = {
			"chk_auto_loop", "chk_auto_nocursor", "chk_center", "chk_slidetopmost",
			"chk_inhibitss1", "chk_inhibitss2", "chk_audioplayer", "chk_videoplayer",
			"chk_print_thumbtitle", "chk_print_cmnname", "chk_print_datetime", "chk_print_pageno", "chk_cmn_upperext" };
		/// <summary>
		/// Each string has 13 characters, one per entry of Boxes, in the same order. For example,
		/// the seventh character of First is 0, so _Fill clears chk_audioplayer, while Second sets
		/// it.
		/// </summary>
		const string First = "1001" + "1100" + "00110";
		const string Second = "1010" + "1001" + "01101";

		[Fact]
		public void OptionsOkAppliesTheSettingsAndTheProfileKeepsThemAcrossStarts()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Data(f).AddCiItem(new CiItem(Make.Image(home, "a.png", 20, 20)));
			// Cleared after adding the item, so that the later assertion on Touched can only pass
			// if OK in the dialog set it.
			Ui.Data(f).Touched = false;
			// The handler is registered before the click, because the modal dialog blocks the
			// click until it closes.
			Ui.OnModal(d => {
				_FillFirst(d);
				Ui.Get<Button>(d, "btn_ok").PerformClick();
			});
			Ui.Click(f, "toolStripButton_Option");
			Assert.Equal(First, _Settings(f));
			CiHeader.SlideParamStruct sp = Ui.Data(f).Header.SlideParam;
			// Manual mode gives SlideAuto 0 and the original-size display gives SlideZoom 0; the
			// next test checks the opposite choices giving 1.
			Assert.Equal(0, sp.SlideAuto);
			Assert.Equal(0, sp.SlideZoom);
			Assert.Equal(new Size(640, 480), sp.SlideWinsize);
			Assert.Equal(1234u, sp.SlideHoldmsec);
			// Trackbar value 3 becomes gamma 1.15, compared to six decimals.
			Assert.Equal(1.15, sp.SlideGamma, 6);
			Assert.Equal(1, CiImaging.ThumbBackColorMode);
			Assert.True(Ui.Data(f).Touched);

			// The next new catalogue takes the board size and the slide settings.
			Ui.Answer(DialogResult.Yes);
			Ui.Click(f, "mnu_new");
			Assert.Equal(5, Ui.Board(f).X);
			Assert.Equal(4, Ui.Board(f).Y);
			Assert.Equal(sp, Ui.Data(f).Header.SlideParam);
			f.Close();

			// The players belong to the catalogue: a new one has both.
			Form1 g = Ui.Main();
			// Compared with First, the two player characters (seventh and eighth) are 1 here: the
			// players come from the new catalogue, not from the profile.
			Assert.Equal("1001" + "1111" + "00110", _Settings(g));
			Assert.Equal(5, Ui.Board(g).X);
			Assert.Equal(4, Ui.Board(g).Y);
			Assert.Equal(1, Ui.Get<int>(g, "m_backcolor_mode"));
			// The window size is copied from g, so the whole-struct comparison below only checks
			// the other slide fields.
			sp.SlideWinsize = Ui.Data(g).Header.SlideParam.SlideWinsize;
			Assert.Equal(1.15, Ui.Data(g).Header.SlideParam.SlideGamma, 6);
			Assert.Equal(sp, Ui.Data(g).Header.SlideParam);
			g.Close();
		}

		[Fact]
		public void OptionsShowEachSettingAndGiveItBackToItsOwnPlace()
		{
			Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.OnModal(d => {
				_FillFirst(d);
				Ui.Get<Button>(d, "btn_ok").PerformClick();
			});
			Ui.Click(f, "mnu_option");
			string boxes = "", shown = "";
			Ui.OnModal(d => {
				// Read before any change, so this records what the dialog shows for the settings
				// saved by the first OK.
				boxes = string.Concat(Boxes.Select(b => Ui.Get<CheckBox>(d, b).Checked ? "1" : "0"));
				// string.Join prints booleans as True or False; with the first setting every value
				// reads back as the expected string below.
				shown = string.Join(" ",
					Ui.Get<RadioButton>(d, "rdo_mode_manual").Checked, Ui.Get<RadioButton>(d, "rdo_disp_normal").Checked,
					Ui.Get<RadioButton>(d, "rdo_screen_window").Checked,
					Ui.Get<ComboBox>(d, "cmb_window_width").Text, Ui.Get<ComboBox>(d, "cmb_window_height").Text,
					Ui.Get<TextBox>(d, "txt_auto_holdmsec").Text,
					Ui.Get<TrackBar>(d, "trackbar_gamma").Value, Ui.Get<Label>(d, "lbl_gamma").Text,
					Ui.Get<ComboBox>(d, "cmb_backcolor_mode").SelectedIndex,
					Ui.Get<TextBox>(d, "txt_pnlx").Text, Ui.Get<TextBox>(d, "txt_pnly").Text);
				// Everything but the gamma slider changes again.
				_Fill(d, Second);
				// Each radio button here is the opposite of the one _FillFirst chose.
				Ui.Get<RadioButton>(d, "rdo_mode_auto").Checked = true;
				Ui.Get<RadioButton>(d, "rdo_disp_stretch").Checked = true;
				Ui.Get<RadioButton>(d, "rdo_screen_full").Checked = true;
				Ui.Get<TextBox>(d, "txt_auto_holdmsec").Text = "4321";
				Ui.Get<ComboBox>(d, "cmb_backcolor_mode").SelectedIndex = 0;
				Ui.Get<TextBox>(d, "txt_pnlx").Text = "7";
				Ui.Get<TextBox>(d, "txt_pnly").Text = "2";
				Ui.Get<Button>(d, "btn_ok").PerformClick();
			});
			Ui.Click(f, "mnu_option");
			Assert.Equal(First, boxes);
			// The trackbar keeps value 3, and its label shows it as 1.150.
			Assert.Equal("True True True 640 480 1234 3 1.150 1 5 4", shown);
			Assert.Equal(Second, _Settings(f));
			CiHeader.SlideParamStruct sp = Ui.Data(f).Header.SlideParam;
			Assert.Equal(1, sp.SlideAuto);
			Assert.Equal(1, sp.SlideZoom);
			// Choosing full screen stores an empty size rather than the 640x480 shown before.
			Assert.Equal(Size.Empty, sp.SlideWinsize);
			Assert.Equal(4321u, sp.SlideHoldmsec);
			// Still 1.15, because the slider was not touched in the second dialog.
			Assert.Equal(1.15, sp.SlideGamma, 6);
			Assert.Equal(0, Ui.Get<int>(f, "m_backcolor_mode"));
			Assert.Equal(7, Ui.Get<int>(f, "m_pnlx"));
			Assert.Equal(2, Ui.Get<int>(f, "m_pnly"));
			f.Close();
		}

		[Fact]
		public void OptionsCancelChangesNothing()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Data(f).AddCiItem(new CiItem(Make.Image(home, "a.png", 20, 20)));
			Ui.Data(f).Touched = false;
			// Saved before opening the dialog, so that the whole slide struct can be compared
			// after Cancel.
			CiHeader.SlideParamStruct before = Ui.Data(f).Header.SlideParam;
			Ui.OnModal(d => {
				Ui.Get<RadioButton>(d, "rdo_mode_manual").Checked = true;
				Ui.Get<TrackBar>(d, "trackbar_gamma").Value = 20;
				Ui.Get<CheckBox>(d, "chk_audioplayer").Checked = false;
				Ui.Get<CheckBox>(d, "chk_print_pageno").Checked = true;
				Ui.Get<CheckBox>(d, "chk_cmn_upperext").Checked = false;
				Ui.Get<ComboBox>(d, "cmb_backcolor_mode").SelectedIndex = 1;
				Ui.Get<TextBox>(d, "txt_pnlx").Text = "2";
				Ui.Get<Button>(d, "btn_cancel").PerformClick();
			});
			Ui.Click(f, "mnu_option");
			Assert.Equal(before, Ui.Data(f).Header.SlideParam);
			// InternalAudio stays 1 even though the box was cleared in the dialog.
			Assert.Equal(1, Ui.Data(f).Header.InternalAudio);
			Assert.False(Ui.Get<bool>(f, "m_print_pageno"));
			Assert.True(Ui.Get<bool>(f, "m_upper_cmnext"));
			Assert.Equal(0, Ui.Get<int>(f, "m_backcolor_mode"));
			// 6 is the value before the dialog; the typed 2 is dropped.
			Assert.Equal(6, Ui.Get<int>(f, "m_pnlx"));
			Assert.False(Ui.Data(f).Touched);
			f.Close();
		}

		[Fact]
		public void OptionsOkTurnsBadNumbersIntoSafeValuesAndLeavesAnEmptyCatalogueUnchanged()
		{
			Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.OnModal(d => {
				// A negative hold time ends up as 0u.
				Ui.Get<TextBox>(d, "txt_auto_holdmsec").Text = "-5";
				Ui.Get<RadioButton>(d, "rdo_screen_window").Checked = true;
				// An unparsable width makes the stored window size Size.Empty, even with a valid
				// height.
				Ui.Get<ComboBox>(d, "cmb_window_width").Text = "幅";
				Ui.Get<ComboBox>(d, "cmb_window_height").Text = "480";
				// Board sizes of 0 and x leave m_pnlx at 6 and m_pnly at 3 instead.
				Ui.Get<TextBox>(d, "txt_pnlx").Text = "0";
				Ui.Get<TextBox>(d, "txt_pnly").Text = "x";
				Ui.Get<Button>(d, "btn_ok").PerformClick();
			});
			Ui.Click(f, "mnu_option");
			Assert.Equal(0u, Ui.Data(f).Header.SlideParam.SlideHoldmsec);
			Assert.Equal(Size.Empty, Ui.Data(f).Header.SlideParam.SlideWinsize);
			Assert.Equal(6, Ui.Get<int>(f, "m_pnlx"));
			Assert.Equal(3, Ui.Get<int>(f, "m_pnly"));
			// OK on a catalogue with no items leaves Touched false.
			Assert.False(Ui.Data(f).Touched);

			// Unparsable hold time gives 0; an empty size shows as full screen next time.
			bool full = false;
			Ui.OnModal(d => {
				// Read when the dialog opens, before anything changes, so it shows how the empty
				// size from the first OK is displayed.
				full = Ui.Get<RadioButton>(d, "rdo_screen_full").Checked;
				Ui.Get<TextBox>(d, "txt_auto_holdmsec").Text = "abc";
				Ui.Get<Button>(d, "btn_ok").PerformClick();
			});
			Ui.Click(f, "mnu_option");
			Assert.True(full);
			Assert.Equal(0u, Ui.Data(f).Header.SlideParam.SlideHoldmsec);
			f.Close();
		}

		[Fact]
		public void OptionsWindowMaxTakesTheLargestImageOfTheSelectionOrOfAll()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			CiData data = Ui.Data(f);
			// Widths 90, 30, 50, 60 and heights 20, 70, 40, 10 for indices 0 to 3, so each case
			// below has a distinct answer.
			data.AddCiItem(new CiItem(Make.Image(home, "a.png", 90, 20)));
			data.AddCiItem(new CiItem(Make.Image(home, "b.png", 30, 70)));
			data.AddCiItem(new CiItem(Make.Image(home, "c.png", 50, 40)));
			data.AddCiItem(new CiItem(Make.Image(home, "d.png", 60, 10)));
			data.Touched = false;
			// Items 1 and 2 give the largest width 50 (from c.png) and the largest height 70 (from
			// b.png).
			Assert.Equal("50x70", _WindowMax(f, 1, 2));
			// The same item as main and secondary selection is that item alone.
			Assert.Equal("50x40", _WindowMax(f, 2, 2));
			// A range that runs past the end goes on from the top.
			Assert.Equal("90x20", _WindowMax(f, 3, 0));
			// A secondary index of -1 with a main selection takes all four items: width 90 from
			// a.png, height 70 from b.png.
			Assert.Equal("90x70", _WindowMax(f, 2, -1));
			// With no selection, both boxes stay empty, so only the separator is left.
			Assert.Equal("x", _WindowMax(f, -1, -1));
			f.Close();
		}

		[Fact]
		public void AboutShowsNameAndVersionOfTheAssembly()
		{
			Ui.NewHome();
			Form1 f = Ui.Main();
			string title = "", name = "", version = "";
			Ui.OnModal(d => {
				title = d.Text;
				name = Ui.Get<Label>(d, "lbl_name").Text;
				version = Ui.Get<Label>(d, "lbl_version").Text;
				((Button)d.AcceptButton).PerformClick();
			});
			Ui.Click(f, "mnu_about");
			Version v = typeof(Form1).Assembly.GetName().Version;
			Assert.Equal("バージョン情報", title);
			Assert.Equal("カタログマネージャ5", name);
			// Only major, minor and build are shown; the revision is left out.
			Assert.Equal(string.Format("Version {0}.{1}.{2}", v.Major, v.Minor, v.Build), version);
			Assert.Equal(5, v.Major);
			// After the accept button, the about form is no longer among the open forms.
			Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), x => x is FormDlg_About);
			f.Close();
		}

		[Fact]
		public void AssociationShowsItsErrorAndMixerRecordsItsErrorAndTheProgramGoesOn()
		{
			Ui.NewHome();
			Form1 f = Ui.Main();
			string caption = "", text = "";
			Ui.OnModal(d => {
				caption = d.Text;
				// The message box text is read from its msgbox_text field, because it is not a
				// named control.
				text = Ui.Get<string>(d, "msgbox_text");
				d.DialogResult = DialogResult.OK;
			});
			Ui.Click(f, "mnu_shellopen");
			Assert.Equal("拡張子の関連付け", caption);
			Assert.NotEqual("", text);

			// Cleared first, so a non-empty m_errmsg afterwards can only come from mnu_volcopen.
			Ui.Set(f, "m_errmsg", "");
			Ui.Click(f, "mnu_volcopen");
			Assert.NotEqual("", Ui.Get<string>(f, "m_errmsg"));
			// The mixer error leaves no modal window open, and the main window stays visible.
			Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), x => x.Modal);
			Assert.True(f.Visible);
			f.Close();
		}

		[Fact]
		public void ExitAllClosesThisWindowAndTheProgramInAnotherProcess()
		{
			string home = Ui.NewHome();
			string cmn = Make.Catalogue(Path.Combine(home, "other.cmn"), Make.Images(home, 2));
			// The second program runs in its own process with a catalogue of two images.
			Process other = Ui.StartProgram(cmn);
			Form1 f = Ui.Main();
			// The other window watches once it has opened its catalogue (it enters the recent list).
			Ui.PumpUntil(() => other.HasExited || CsWin32.CsGetProfile("History", "0", "", Ui.Profile(f)) == cmn, 30000);
			// The exit all click below only means something while the other process is still
			// running.
			Assert.False(other.HasExited);
			Ui.Click(f, "mnu_allexit");
			bool done = Ui.PumpUntil(() => other.HasExited && (f.IsDisposed || !f.Visible), 20000);
			// A process still alive after the timeout is killed, so a failed run does not leave it
			// behind.
			if (!other.HasExited) {
				other.Kill();
			}
			Assert.True(done);
			// Exit code 0 shows the other program closed normally, not through Kill.
			Assert.Equal(0, other.ExitCode);
		}

		[Fact]
		public void ExitAllAsksOnceAboutChangesAndCancelKeepsWatching()
		{
			string home = Ui.NewHome();
			// A request file left by an earlier exit all does not close a new window.
			string request = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"SampleWorks\Priverix", "Priverix.exit");
			Directory.CreateDirectory(Path.GetDirectoryName(request));
			// Written before Main starts, so the form finds the file already in place.
			File.WriteAllText(request, "0");
			Form1 f = Ui.Main();
			// Confirms that the form watches the same folder that holds the file written above.
			Assert.Equal(Path.GetDirectoryName(request), Ui.Get<string>(f, "m_path_appdata"));
			Ui.Data(f).AddCiItem(new CiItem(Make.Image(home, "a.png", 20, 20)));
			// The condition never holds, so this just pumps messages for one second while the
			// window keeps watching.
			Ui.PumpUntil(() => false, 1000);
			Assert.True(f.Visible);

			int asked = 0;
			// Cancel on the changes prompt counts one question and keeps the window open.
			Ui.OnModal(d => { asked++; d.DialogResult = DialogResult.Cancel; });
			Ui.Click(f, "mnu_allexit");
			Ui.PumpUntil(() => false, 1500);
			Assert.Equal(1, asked);
			Assert.True(f.Visible);

			// Yes on the same prompt lets exit all close the window; the count of 2 shows it asked
			// once per click.
			Ui.OnModal(d => { asked++; d.DialogResult = DialogResult.Yes; });
			Ui.Click(f, "mnu_allexit");
			Assert.True(Ui.PumpUntil(() => f.IsDisposed || !f.Visible, 5000));
			Assert.Equal(2, asked);
		}

		/// <summary>
		/// The first setting: the boxes from First, manual slides at original size in a 640x480
		/// window, 1234 msec, gamma 1.15, white thumbnail background, a 5x4 board.
		/// </summary>
		private static void _FillFirst(Form d)
		{
			_Fill(d, First);
			Ui.Get<RadioButton>(d, "rdo_mode_manual").Checked = true;
			Ui.Get<RadioButton>(d, "rdo_disp_normal").Checked = true;
			Ui.Get<RadioButton>(d, "rdo_screen_window").Checked = true;
			Ui.Get<ComboBox>(d, "cmb_window_width").Text = "640";
			Ui.Get<ComboBox>(d, "cmb_window_height").Text = "480";
			Ui.Get<TextBox>(d, "txt_auto_holdmsec").Text = "1234";
			// Value 3 is what the options show as gamma 1.150 and store as 1.15.
			Ui.Get<TrackBar>(d, "trackbar_gamma").Value = 3;
			Ui.Get<ComboBox>(d, "cmb_backcolor_mode").SelectedIndex = 1;
			Ui.Get<TextBox>(d, "txt_pnlx").Text = "5";
			Ui.Get<TextBox>(d, "txt_pnly").Text = "4";
		}

		private static void _Fill(Form d, string bits)
		{
			for (int i = 0; i < Boxes.Length; i++) {
				// Any character other than 1 clears the box; bits needs at least Boxes.Length
				// characters.
				Ui.Get<CheckBox>(d, Boxes[i]).Checked = bits[i] == '1';
			}
		}

		/// <summary>Where the boxes' values end up, in the order of Boxes.</summary>
		private static string _Settings(Form1 f)
		{
			CiHeader h = Ui.Data(f).Header;
			int[] v = {
				h.SlideParam.SlideLoop, h.SlideParam.SlideCursor, h.SlideParam.SlideCenter, h.SlideParam.SlideTopMost,
				Ui.Get<bool>(f, "m_inhibitss_sld") ? 1 : 0, Ui.Get<bool>(f, "m_inhibitss_vdo") ? 1 : 0, h.InternalAudio, h.InternalVideo,
				Ui.Get<bool>(f, "m_print_title") ? 1 : 0, Ui.Get<bool>(f, "m_print_cmnname") ? 1 : 0, Ui.Get<bool>(f, "m_print_datetime") ? 1 : 0,
				Ui.Get<bool>(f, "m_print_pageno") ? 1 : 0, Ui.Get<bool>(f, "m_upper_cmnext") ? 1 : 0 };
			// Any non-zero header value counts as 1, so the result lines up character by character
			// with First or Second.
			return string.Concat(v.Select(x => x != 0 ? "1" : "0"));
		}

		/// <summary>The size the dialog's 最大値検索 button finds for the given selection, as "WxH".</summary>
		private static string _WindowMax(Form1 f, int left, int right)
		{
			// The board selection is set before the dialog opens, since the search button reads it
			// from the board.
			Ui.Board(f).SelectedLeftIndex = left;
			Ui.Board(f).SelectedRightIndex = right;
			string size = "";
			Ui.OnModal(d => {
				Ui.Get<RadioButton>(d, "rdo_screen_window").Checked = true;
				Ui.Get<Button>(d, "btn_window_max").PerformClick();
				size = Ui.Get<ComboBox>(d, "cmb_window_width").Text + "x" + Ui.Get<ComboBox>(d, "cmb_window_height").Text;
				// Cancel keeps each _WindowMax call from changing the stored settings for the next
				// one.
				Ui.Get<Button>(d, "btn_cancel").PerformClick();
			});
			Ui.Click(f, "mnu_option");
			return size;
		}
	}
}
