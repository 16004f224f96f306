/*
 * Drives the image viewer, the players, the nested-catalogue launch, the shell hand-off, the
 * slideshow and its line-up through the main window, as a user would. Each test starts with
 * Ui.NewHome so profile writes land in a fresh folder, builds media and catalogues with Make,
 * opens one through _OpenCMN, then presses keys, menu items or private handlers by reflection and
 * checks fields, window visibility and profile values. Open finds the window a step opened as the
 * last visible form of its type. Slide drawing is checked off screen: Canvas builds an unshown
 * FormPlayImage, Slide steps it to its last image and Shot paints it into a bitmap through its
 * Paint handler.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Factory7;
using Factory7.Win32;
using Xunit;

namespace Priverix.Tests
{
	/// <summary>
	/// The image viewer, the nested catalogue, the players, the shell, the slideshow and its line-up.
	/// </summary>
	public class ViewTests
	{
		[Fact]
		public void DoubleClickOnImageOpensViewerFittedToScreenAndEscClosesIt()
		{
			string home = Ui.NewHome();
			// At 3000x1500 the image is wider than the screen, and its 2:1 ratio shows in the
			// fitted rectangle.
			string big = Make.Image(home, "big.png", 3000, 1500);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "a.cmn"), big));
			CPanel panel = Ui.Panel(f, 0);
			// A double-click on the item's panel opens a FormView on the image.
			Ui.Call(panel, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0));
			FormView view = Open<FormView>();
			// Maximized on the main window's screen (Xvfb needs a window manager to show it so).
			Assert.Equal(Screen.GetBounds(f).Location, view.Location);
			// Shrunk to the window's width keeping 2:1, centred.
			Size cli = view.ClientSize;
			// Fitted to the width with integer division: for a 1024x768 client the image is drawn
			// 1024x512 at y = (768 - 512) / 2 = 128.
			Assert.Equal(new Rectangle(0, (cli.Height - cli.Width / 2) / 2, cli.Width, cli.Width / 2), (Rectangle)Ui.Call(view, "_CalcDrawRect"));
			// Escape disposes the viewer, and the main window is still shown.
			Ui.Call(view, "OnKeyDown", new KeyEventArgs(Keys.Escape));
			Ui.Pump();
			Assert.True(view.IsDisposed);
			Assert.True(f.Visible);

			// With Ctrl held (origin) the original size stays, centred; a click closes.
			FormView origin = new FormView(new Bitmap(big), true);
			// The client size is set by hand so the centred offsets are known numbers.
			origin.ClientSize = new Size(800, 600);
			origin.Show();
			// Original size, centred: x = (800 - 3000) / 2 = -1100 and y = (600 - 1500) / 2 =
			// -450, so the image overhangs every side.
			Assert.Equal(new Rectangle(-1100, -450, 3000, 1500), (Rectangle)Ui.Call(origin, "_CalcDrawRect"));
			Ui.Call(origin, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			Ui.Pump();
			Assert.True(origin.IsDisposed);
			// Once closed, the viewer no longer holds its bitmap.
			Assert.Null(Ui.Get<Bitmap>(origin, "m_bmp"));
			f.Close();
		}

		[Fact]
		public void EnterOnCatalogueItemStartsSecondWindowOnThatCatalogue()
		{
			string home = Ui.NewHome();
			string inner = Make.Catalogue(Path.Combine(home, "inner.cmn"), Make.Images(home, 1));
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "outer.cmn"), inner));
			// m_appModnm is pointed at the program's assembly, since under the test host the
			// running module is the host.
			Ui.Set(f, "m_appModnm", Ui.Exe);
			// Enter on an item that is a catalogue starts a second window, seen here only through
			// the shared profile and the process list.
			Ui.Key(f, Keys.Return);
			// The second window opens its catalogue and puts it at the top of the shared recent list.
			string profile = Ui.Profile(f);
			// Polls up to 30 s until History/0 in the profile names the inner catalogue, which the
			// second process writes on opening it.
			Assert.True(Ui.PumpUntil(() => CsWin32.CsGetProfile("History", "0", "", profile) == inner, 30000));
			// Exactly one process has the inner catalogue as a whole argument; it is killed so it
			// does not outlive the test.
			int[] pids = Pids(inner);
			Assert.Single(pids);
			Process.GetProcessById(pids[0]).Kill();
			Assert.True(f.Visible);
			f.Close();
		}

		[Fact]
		public void AudioItemPlaysInAudioPlayerWhichKeepsPlaceAndVolumeForNextPlayerAndProfile()
		{
			string home = Ui.NewHome();
			string mp3 = Make.Mp3(home, "song.mp3", 40, "作者", "テスト曲");
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "a.cmn"), mp3));
			// The stored location is where the next audio player opens.
			Ui.Set(f, "m_audio_location", new Point(40, 50));
			// V plays the current item.
			Ui.Key(f, Keys.V);
			FormPlayAudio player = Open<FormPlayAudio>();
			Assert.False(f.Visible);
			Assert.Equal(new Point(40, 50), player.Location);
			// The ID3v1 tag gave the default comment, which is the title shown.
			Assert.Equal("作者／テスト曲", Ui.Get<Label>(player, "lbl_title").Text);
			// Volume and place changed in the player are handed back to the main window when the
			// player closes.
			Ui.Get<TrackBar>(player, "trackBar1").Value = 70;
			player.Location = new Point(60, 70);
			// One second: the player closes itself after the only item and the main window comes back.
			Assert.True(Ui.PumpUntil(() => player.IsDisposed, 5000));
			Assert.True(f.Visible);
			Assert.Equal(new Point(60, 70), Ui.Get<Point>(f, "m_audio_location"));

			// A second player on the same item starts from the kept place and volume.
			Ui.Key(f, Keys.Return);
			FormPlayAudio next = Open<FormPlayAudio>();
			Assert.Equal(new Point(60, 70), next.Location);
			Assert.Equal(70, next.Volume);
			next.Close();
			Ui.Pump();
			f.Close();
			// Closing the main window writes the player's volume and place under AudioPlayer in
			// the profile.
			Assert.Equal(70, CsWin32.CsGetProfile("AudioPlayer", "Volume", 0, Ui.Profile(f)));
			Assert.Equal(60, CsWin32.CsGetProfile("AudioPlayer", "Left", 0, Ui.Profile(f)));
			Assert.Equal(70, CsWin32.CsGetProfile("AudioPlayer", "Top", 0, Ui.Profile(f)));
		}

		[Fact]
		public void VideoItemPlaysInVideoPlayerWhichKeepsPanelSizeAndViewType()
		{
			string home = Ui.NewHome();
			string cmn = Make.Catalogue(Path.Combine(home, "a.cmn"), Make.Avi(home, "clip.avi", 50, 320, 240));
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", cmn);
			// Panel size and view type set in advance, which the video player must pick up.
			Ui.Set(f, "m_video_panelsize", new Size(400, 300));
			Ui.Set(f, "m_video_viewtype", 3);
			// The View toolbar button opens the video player on the current item.
			Ui.Click(f, "toolStripButton_View");
			FormPlayVideo player = Open<FormPlayVideo>();
			Assert.False(f.Visible);
			Assert.Equal(new Size(400, 300), player.VideoPanelSize);
			Assert.Equal(3, Ui.Get<ComboBox>(player, "cmb_viewtype").SelectedIndex);
			// The label reports the clip's own 320x240 size, not the panel's.
			Assert.StartsWith("Video: 320x240", Ui.Get<Label>(player, "lbl_viewsize").Text);
			// Only the view type changes on the main window after closing; the panel size stays
			// 400x300.
			Ui.Get<ComboBox>(player, "cmb_viewtype").SelectedIndex = 4;
			Ui.Get<TrackBar>(player, "trackBar1").Value = 60;
			player.Location = new Point(30, 40);
			player.Close();
			Ui.Pump();
			Assert.True(f.Visible);
			Assert.Equal(4, Ui.Get<int>(f, "m_video_viewtype"));
			Assert.Equal(new Size(400, 300), Ui.Get<Size>(f, "m_video_panelsize"));

			// The view type goes into the catalogue, the rest into the profile.
			Ui.Click(f, "mnu_save");
			// The saved catalogue, read back, carries the view type in its header.
			CiData back = new CiData();
			back.LoadCMN(cmn);
			Assert.Equal(4, back.Header.InternalVideoViewType);
			f.Close();
			// Closing the main window wrote panel size, volume and place under VideoPlayer.
			Assert.Equal(400, CsWin32.CsGetProfile("VideoPlayer", "Width", 0, Ui.Profile(f)));
			Assert.Equal(300, CsWin32.CsGetProfile("VideoPlayer", "Height", 0, Ui.Profile(f)));
			Assert.Equal(60, CsWin32.CsGetProfile("VideoPlayer", "Volume", 0, Ui.Profile(f)));
			Assert.Equal(30, CsWin32.CsGetProfile("VideoPlayer", "Left", 0, Ui.Profile(f)));
			Assert.Equal(40, CsWin32.CsGetProfile("VideoPlayer", "Top", 0, Ui.Profile(f)));

			// Paused, the next item of a line-up stops the paused video and plays its own.
			player = new FormPlayVideo();
			// Two clips of different sizes, so the size label tells which one plays.
			player.PlayItems = new[] { new CiItem(Make.Avi(home, "one.avi", 50, 320, 240)), new CiItem(Make.Avi(home, "two.avi", 50, 160, 120)) };
			player.Show();
			Ui.Pump();
			// The first clip's Video object is kept to check it after moving on.
			Microsoft.DirectX.AudioVideoPlayback.Video paused = Ui.Get<Microsoft.DirectX.AudioVideoPlayback.Video>(player, "m_video");
			System.Threading.Thread.Sleep(200);
			Click(player, "btn_pause");
			Click(player, "btn_next");
			// After Next the paused clip is no longer paused, and the label shows the second
			// clip's 160x120.
			Assert.False(paused.Paused);
			Assert.StartsWith("Video: 160x120", Ui.Get<Label>(player, "lbl_viewsize").Text);
			player.Close();
			Ui.Pump();
		}

		[Fact]
		public void ExternalViewerAndItemsWithoutInternalViewerGoToShellWhichRefusesThemHere()
		{
			string home = Ui.NewHome();
			string txt = Path.Combine(home, "memo.txt");
			File.WriteAllText(txt, "memo");
			Form1 f = Ui.Main();
			// Items: an image, a text file and a wave file.
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "a.cmn"), Make.Image(home, "a.png", 20, 20), txt, Make.Wav(home, "a.wav", 300)));
			// The open form count before the steps shows afterwards that no window was opened.
			int forms = Application.OpenForms.Count;

			// Shift+Enter sends the image to the external viewer through the shell, which leaves a
			// message in m_errmsg here.
			Ui.Key(f, Keys.Return | Keys.Shift);
			Assert.NotEqual("", Ui.Get<string>(f, "m_errmsg"));
			// The message is cleared between steps so each check sees only its own.
			Ui.Set(f, "m_errmsg", "");
			// Right moves to the text file, which has no internal viewer.
			Ui.Key(f, Keys.Right);
			Ui.Key(f, Keys.Return);
			Assert.NotEqual("", Ui.Get<string>(f, "m_errmsg"));
			// An audio item with the internal player off.
			Ui.Set(f, "m_errmsg", "");
			// With InternalAudio 0 the wave file goes to the shell as well.
			Ui.Data(f).Header.InternalAudio = 0;
			Ui.Key(f, Keys.Right);
			Ui.Key(f, Keys.Return);
			Assert.NotEqual("", Ui.Get<string>(f, "m_errmsg"));
			// None of the three opened a window, and the main window stayed shown.
			Assert.Equal(forms, Application.OpenForms.Count);
			Assert.True(f.Visible);
			f.Close();
		}

		[Fact]
		public void ViewOfMissingOriginalWarnsAndOpensNothing()
		{
			string home = Ui.NewHome();
			string img = Make.Image(home, "gone.png", 20, 20);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "a.cmn"), img));
			// The original is deleted after the catalogue is built, so View finds it gone.
			File.Delete(img);
			string caption = null;
			// Set before the click: the warning is modal, and the OnModal timer answers it from
			// inside its loop, noting its caption.
			Ui.OnModal(m => {
				caption = m.Text;
				m.DialogResult = DialogResult.OK;
			});
			int forms = Application.OpenForms.Count;
			Ui.Click(f, "mnu_view");
			Assert.Equal("カタログ項目の表示", caption);
			Assert.Equal(forms, Application.OpenForms.Count);
			f.Close();
		}

		[Fact]
		public void SlideshowShowsLineupWithMenuEffectHoldsDisplayOnAndClosesAfterLast()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "a.cmn"), Make.Images(home, 3)));
			// A 100 ms hold keeps the run short, and a 160x120 window makes its size checkable.
			CiHeader.SlideParamStruct p = Ui.Data(f).Header.SlideParam;
			p.SlideHoldmsec = 100;
			p.SlideWinsize = new Size(160, 120);
			Ui.Data(f).Header.SlideParam = p;
			// This flag makes the slideshow hold the display on, which ExecState reads back.
			Ui.Set(f, "m_inhibitss_sld", true);
			// The fade-in menu item stores effect 2 in the header and unchecks the no-effect item.
			Ui.Click(f, "btnmnu_effect_fadein");
			Assert.Equal(2, Ui.Data(f).Header.SlideParam.SlideEffect);
			Assert.False(Ui.Get<ToolStripMenuItem>(f, "btnmnu_effect_nop").Checked);

			// Ctrl+S starts the slideshow on all three images.
			Ui.Key(f, Keys.Control | Keys.S);
			FormPlayImage show = Open<FormPlayImage>();
			Assert.False(f.Visible);
			Assert.Equal(3, Ui.Get<CiItem[]>(show, "m_cis").Length);
			Assert.Equal(2, Ui.Get<CiHeader.SlideParamStruct>(show, "m_param").SlideEffect);
			Assert.Equal(new Size(160, 120), show.ClientSize);
			// While showing, display-required is held; after the close only continuous is left.
			Assert.Equal(ExecutionState.kContinuous | ExecutionState.kDisplayRequired, ExecState());
			// Advances by itself and closes after the last image (no loop).
			Assert.True(Ui.PumpUntil(() => show.IsDisposed, 10000));
			Assert.True(f.Visible);
			Assert.Equal(ExecutionState.kContinuous, ExecState());
			f.Close();
		}

		[Fact]
		public void MarkModeMenuPicksLineupManualRunClearsAutoSettingsAndNothingToPlayBeeps()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 3);
			// A nested catalogue with no items.
			string empty = Make.Catalogue(Path.Combine(home, "empty.cmn"));
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "a.cmn"), imgs[0], imgs[1], imgs[2], empty));
			CiHeader.SlideParamStruct p = Ui.Data(f).Header.SlideParam;
			p.SlideAuto = 0;
			p.SlideEffect = 3;
			p.SlideWinsize = new Size(160, 120);
			Ui.Data(f).Header.SlideParam = p;
			StringWriter err = new StringWriter();
			// The beep for nothing to play is seen as text naming MB_ICONEXCLAMATION on standard
			// error, so standard error is captured.
			Console.SetError(err);

			// Marked-only mode with no marks: nothing plays.
			Ui.Click(f, "btnmnu_play_marked");
			Assert.Equal(1, Ui.Data(f).Header.SlideParam.SlideMarkmode);
			Ui.Key(f, Keys.Control | Keys.S);
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Assert.Null(Open<FormPlayImage>());
			Assert.True(f.Visible);

			// The only marked item is a nested catalogue that holds nothing.
			err.GetStringBuilder().Clear();
			// SlideMark[0] is the mark the line-up reads.
			Ui.Data(f).Items[3].SlideMark[0] = 1;
			Ui.Key(f, Keys.Control | Keys.S);
			Assert.Contains("MB_ICONEXCLAMATION", err.ToString());
			Assert.Null(Open<FormPlayImage>());

			// Image 1 is marked and unmarked mode picked, leaving images 0 and 2; the empty
			// catalogue adds nothing.
			Ui.Data(f).Items[1].SlideMark[0] = 1;
			Ui.Click(f, "btnmnu_play_nomarked");
			Ui.Key(f, Keys.Control | Keys.S);
			FormPlayImage show = Open<FormPlayImage>();
			Assert.Equal(new[] { imgs[0], imgs[2] }, Ui.Get<CiItem[]>(show, "m_cis").Select(i => i.OriginalFilename));
			// Manual advance: no effect, loop, hold or hidden cursor for this run; the catalogue keeps its own.
			CiHeader.SlideParamStruct run = Ui.Get<CiHeader.SlideParamStruct>(show, "m_param");
			// The four values are summed to check them at once.
			Assert.Equal(0, run.SlideEffect + run.SlideLoop + run.SlideCursor + (int)run.SlideHoldmsec);
			Assert.Equal(3, Ui.Data(f).Header.SlideParam.SlideEffect);
			Ui.Key(show, Keys.Escape);
			Assert.True(show.IsDisposed);
			Assert.True(f.Visible);
			f.Close();
		}

		[Fact]
		public void SlideshowPlaysAudioAlongsideAndVideosOnlyWhenAlone()
		{
			string home = Ui.NewHome();
			string avi = Make.Avi(home, "clip.avi", 50, 160, 120);
			Form1 f = Ui.Main();
			// An image, a 2 s wave file and a clip.
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "a.cmn"), Make.Image(home, "a.png", 20, 20), Make.Wav(home, "a.wav", 2000), avi));
			CiHeader.SlideParamStruct p = Ui.Data(f).Header.SlideParam;
			p.SlideAuto = 0;
			p.SlideWinsize = new Size(160, 120);
			Ui.Data(f).Header.SlideParam = p;
			Ui.Key(f, Keys.Control | Keys.S);
			// Image and wave play together in a slideshow and an audio player; the clip gets no
			// player since it is not alone.
			FormPlayImage show = Open<FormPlayImage>();
			FormPlayAudio audio = Open<FormPlayAudio>();
			Assert.NotNull(show);
			Assert.NotNull(audio);
			// No video player: two windows hide the main one, which comes back when both have closed.
			Assert.Equal(2, Ui.Get<int>(f, "m_mainform_hide"));
			show.Close();
			Ui.Pump();
			Assert.False(f.Visible);
			audio.Close();
			Ui.Pump();
			Assert.True(f.Visible);

			// A catalogue holding only the clip plays it in the video player, which takes the
			// slideshow's loop setting.
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "b.cmn"), avi));
			Ui.Data(f).Header.SlideParam.SlideLoop = 1;
			Ui.Key(f, Keys.Control | Keys.S);
			FormPlayVideo video = Open<FormPlayVideo>();
			Assert.Equal(1, Ui.Get<int>(video, "m_play_loop"));
			Assert.Equal(1, Ui.Get<int>(f, "m_mainform_hide"));
			video.Close();
			Ui.Pump();
			Assert.True(f.Visible);
			f.Close();
		}

		[Fact]
		public void PlaylistsAreWrittenAndHandedToShellWhenInternalPlayersAreOff()
		{
			string home = Ui.NewHome();
			// Names with full-width, ampersand and angle-bracket characters exercise the
			// playlists' encoding and escaping.
			string[] audios = { Make.Wav(home, "曲＆1.wav", 300), Path.Combine(home, "stream.ram"), Path.Combine(home, "list.m3u") };
			string[] videos = { Path.Combine(home, "a&b<c>.avi"), Path.Combine(home, "m.mov"), Path.Combine(home, "r.rm"), Path.Combine(home, "p.wpl"), Path.Combine(home, "d.mpg") };
			Form1 f = Ui.Main();
			// m_path_appdata is the folder the playlists are written to.
			string appdata = Ui.Get<string>(f, "m_path_appdata");
			CiData data = new CiData();
			data.Header.InternalAudio = 0;
			foreach (string a in audios) {
				data.AddCiItem(new CiItem(a));
			}
			data.WriteCMN(Path.Combine(home, "a.cmn"));
			Ui.Call(f, "_OpenCMN", Path.Combine(home, "a.cmn"));
			Ui.Key(f, Keys.Control | Keys.S);
			// The m3u list is read with code page 932 and split into lines.
			string m3u = Encoding.GetEncoding(932).GetString(File.ReadAllBytes(Path.Combine(appdata, "Priverix.m3u")));
			// Only the first and third audio items are listed; the .ram one is left out.
			Assert.Equal(new[] { audios[0], audios[2] }, m3u.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
			Assert.NotEqual("", Ui.Get<string>(f, "m_errmsg"));
			Assert.Null(Open<FormPlayAudio>());

			Ui.Set(f, "m_errmsg", "");
			data = new CiData();
			data.Header.InternalVideo = 0;
			foreach (string v in videos) {
				data.AddCiItem(new CiItem(v));
			}
			data.WriteCMN(Path.Combine(home, "b.cmn"));
			Ui.Call(f, "_OpenCMN", Path.Combine(home, "b.cmn"));
			Ui.Key(f, Keys.Control | Keys.S);
			string wpl = File.ReadAllText(Path.Combine(appdata, "Priverix.wpl"), Encoding.UTF8);
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			// Text before <smil> is skipped; parsing then succeeds and gives back the first path
			// unchanged only if its & < > were escaped.
			doc.LoadXml(wpl.Substring(wpl.IndexOf("<smil>")));
			Assert.Equal(new[] { videos[0], videos[4] }, doc.SelectNodes("//media").Cast<System.Xml.XmlElement>().Select(e => e.GetAttribute("src")));
			Assert.NotEqual("", Ui.Get<string>(f, "m_errmsg"));
			Assert.Null(Open<FormPlayVideo>());
			Assert.True(f.Visible);
			f.Close();
		}

		[Fact]
		public void PlayLineupExpandsEachNestedCatalogueOnceAndNeverItself()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 3);
			string wav = Make.Wav(home, "a.wav", 300);
			string self = Path.Combine(home, "self.cmn");
			string inner = Path.Combine(home, "inner.cmn");
			// A nested catalogue cut short inside an item adds nothing.
			string cut = Make.Catalogue(Path.Combine(home, "cut.cmn"), imgs);
			// Dropping the last 100 bytes makes the file end inside an item.
			using (FileStream fs = new FileStream(cut, FileMode.Open)) {
				fs.SetLength(fs.Length - 100);
			}
			// inner and self name each other and themselves, and self holds a missing catalogue
			// and the cut one.
			Make.Catalogue(inner, imgs[1], self, inner, wav);
			Make.Catalogue(self, imgs[0], inner, self, inner, imgs[2], Path.Combine(home, "missing.cmn"), cut);
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", self);
			object[] lists = new object[3];
			// The three arrays come back as images, audio and video; 3 images + 1 wave = 4, since
			// inner expands once though named twice, self never re-expands and the missing and cut
			// files add nothing.
			int count = (int)Ui.Call(f, "_CiItemPlayLineup", lists);
			Assert.Equal(4, count);
			Assert.Equal(new[] { imgs[0], imgs[1], imgs[2] }, ((CiItem[])lists[0]).Select(i => i.OriginalFilename));
			Assert.Equal(new[] { wav }, ((CiItem[])lists[1]).Select(i => i.OriginalFilename));
			Assert.Empty((CiItem[])lists[2]);
			f.Close();
		}

		[Fact]
		public void AudioPlayerGoesOnAtItemEndAndNextAndPreviousStopAtTheEndsUnlessLooping()
		{
			string home = Ui.NewHome();
			// The comment set here becomes the title shown in place of the file name.
			CiItem first = new CiItem(Make.Midi(home, "a.mid", "曲"));
			first.Comment = "一曲目";
			CiItem second = new CiItem(Make.Wav(home, "b.wav", 2000));
			CiItem[] items = { first, second };

			FormPlayAudio player = Player(items, 0);
			Assert.Equal("一曲目", Title(player));
			// The MIDI item's length, read when it starts playing.
			Assert.Equal(0.75, Ui.Get<double>(player, "m_playing_totalsec"), 3);
			// The end of an item plays the next.
			Assert.True(Ui.PumpUntil(() => Title(player) == "b.wav", 5000));
			// Not looping, Next on the last item and Prev on the first close the player.
			Click(player, "btn_next");
			Assert.True(player.IsDisposed);
			player = Player(items, 0);
			Click(player, "btn_prev");
			Assert.True(player.IsDisposed);

			// Looping wraps both ways; stopped, next only shows the title.
			player = Player(items, 1);
			Click(player, "btn_prev");
			Assert.Equal("b.wav", Title(player));
			Click(player, "btn_stop");
			Click(player, "btn_next");
			Assert.Equal("一曲目", Title(player));
			Assert.Null(Ui.Get<object>(player, "m_audio"));
			Click(player, "btn_play");
			Assert.True(Ui.Get<Microsoft.DirectX.AudioVideoPlayback.Audio>(player, "m_audio").Playing);
			player.Close();
			Ui.Pump();
		}

		[Fact]
		public void SlideshowKeysAndClickStepSkipUnreadableImagesAndStopAtEndsUnlessLooping()
		{
			string home = Ui.NewHome();
			string[] imgs = Make.Images(home, 3);
			CiItem[] items = imgs.Select(i => new CiItem(i)).ToArray();
			// Broken since it was added.
			File.WriteAllText(imgs[1], "");

			// Not looping: Right and PageUp skip the broken image 1; a click or Left at either end
			// closes the show.
			FormPlayImage show = Slides(items, 0);
			Assert.Equal(0, Index(show));
			Ui.Key(show, Keys.Right);
			Assert.Equal(2, Index(show));
			Ui.Key(show, Keys.PageUp);
			Assert.Equal(0, Index(show));
			Ui.Key(show, Keys.Space);
			Assert.Equal(2, Index(show));
			Ui.Call(show, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			Ui.Pump();
			Assert.True(show.IsDisposed);
			show = Slides(items, 0);
			Ui.Key(show, Keys.Left);
			Assert.True(show.IsDisposed);

			// Looping: Left from 0 wraps past the broken image to 2, PageDown back to 0.
			show = Slides(items, 1);
			Ui.Key(show, Keys.Left);
			Assert.Equal(2, Index(show));
			Ui.Key(show, Keys.PageDown);
			Assert.Equal(0, Index(show));
			Ui.Key(show, Keys.Escape);
			Assert.True(show.IsDisposed);
		}

		[Fact]
		public void SlideIsPlacedByZoomAndCentreClearedOrNotAndGammaCorrected()
		{
			string home = Ui.NewHome();
			// Single-colour images: 40x20 red, 400x200 blue and mid-grey.
			CiItem small = new CiItem(Solid(home, "small.png", 40, 20, Color.Red));
			CiItem large = new CiItem(Solid(home, "large.png", 400, 200, Color.Blue));
			CiItem grey = new CiItem(Solid(home, "grey.png", 100, 100, Color.FromArgb(128, 128, 128)));

			// Shrink: a smaller image keeps its size, centred; a larger one shrinks into the window.
			Bitmap shot = Slide(new[] { small }, 1, 1, 1, 1.0);
			// In the 100x100 canvas the 40x20 image centred spans x 30 to 69 and y 40 to 59.
			Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(25, 50).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(35, 50).ToArgb());
			// Shrunk to fit, 400x200 becomes 100x50 at y 25 to 74, so y 10 stays black.
			shot = Slide(new[] { large }, 1, 1, 1, 1.0);
			Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(50, 10).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(50, 50).ToArgb());
			// Original size, centred, then at the top left; a larger one overflows the window.
			shot = Slide(new[] { small }, 0, 1, 1, 1.0);
			Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(25, 50).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(35, 50).ToArgb());
			// Not centred, the small image sits at the top left.
			shot = Slide(new[] { small }, 0, 0, 1, 1.0);
			Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(2, 2).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(50, 50).ToArgb());
			// At original size and centred the large image starts at x -150, y -50 and covers the
			// whole window.
			Assert.Equal(Color.Blue.ToArgb(), Slide(new[] { large }, 0, 1, 1, 1.0).GetPixel(50, 10).ToArgb());

			// Without clearing, the last image stays around a smaller one.
			Assert.Equal(Color.Blue.ToArgb(), Slide(new[] { large, small }, 0, 1, 0, 1.0).GetPixel(2, 2).ToArgb());
			// With clearing, the area around the small image is black again.
			Assert.Equal(Color.Black.ToArgb(), Slide(new[] { large, small }, 0, 1, 1, 1.0).GetPixel(2, 2).ToArgb());

			// Gamma 1.0 leaves grey 128 near 128; 2.2 gives a value between 40 and 70.
			Assert.InRange(Slide(new[] { grey }, 1, 1, 1, 1.0).GetPixel(50, 50).G, 124, 132);
			Assert.InRange(Slide(new[] { grey }, 1, 1, 1, 2.2).GetPixel(50, 50).G, 40, 70);
		}

		[Fact]
		public void SlideEffectsGoFromTheLastImageToTheNextAndEndOnIt()
		{
			string home = Ui.NewHome();
			CiItem red = new CiItem(Solid(home, "red.png", 100, 100, Color.Red));
			// The next one: blue on the left half, white on the right.
			string half = Path.Combine(home, "half.png");
			// The next image: blue on the left half, white on the right.
			using (Bitmap bmp = new Bitmap(100, 100)) {
				using (Graphics g = Graphics.FromImage(bmp)) {
					g.Clear(Color.White);
					g.FillRectangle(Brushes.Blue, 0, 0, 50, 100);
				}
				bmp.Save(half, ImageFormat.Png);
			}
			CiItem blue = new CiItem(half);
			// effect, ticks, expected red and blue in the blue half
			int[][] cases = {
				new[] { 0, 0, 0, 255 },
				new[] { 1, 4, 128, 128 },	// overlap: cross-fade
				new[] { 2, 4, 0, 128 },		// fade-in from black
				new[] { 3, 4, 128, 0 },		// fade-out to black
				new[] { 4, 4, 128, 0 },		// fade-out, then
				new[] { 4, 12, 0, 128 },	// fade-in
				new[] { 5, 0, 128, 255 },	// mosaic: first one block of both halves
			};
			foreach (int[] c in cases) {
				// A fresh canvas per case, showing red first.
				FormPlayImage show = Canvas(new[] { red, blue }, 1, 1, 1, 1.0);
				CiHeader.SlideParamStruct p = Ui.Get<CiHeader.SlideParamStruct>(show, "m_param");
				p.SlideEffect = c[0];
				show.SlideParam = p;
				// _GoNext starts the effect; ticks are called by hand since the canvas's timers
				// never run.
				Ui.Call(show, "_GoNext");
				for (int i = 0; i < c[1]; i++) {
					Ui.Call(show, "timer_effect_Tick", null, EventArgs.Empty);
				}
				// Sampled in the blue half after c[1] ticks, within 12 of the expected red and
				// blue.
				Color mid = Shot(show).GetPixel(25, 50);
				Assert.InRange(mid.R, c[2] - 12, c[2] + 12);
				Assert.InRange(mid.B, c[3] - 12, c[3] + 12);
				// Up to 16 more ticks until m_effect_steps is 0; the result must then be exactly
				// the next image.
				for (int i = 0; i < 16 && Ui.Get<int>(show, "m_effect_steps") != 0; i++) {
					Ui.Call(show, "timer_effect_Tick", null, EventArgs.Empty);
				}
				Bitmap end = Shot(show);
				Assert.Equal(Color.Blue.ToArgb(), end.GetPixel(25, 50).ToArgb());
				Assert.Equal(Color.White.ToArgb(), end.GetPixel(75, 50).ToArgb());
				show.Dispose();
			}
		}

		/// <summary>
		/// The last visible open form of the type, or null when there is none.
		/// </summary>
		static T Open<T>() where T : Form
		{
			return Application.OpenForms.OfType<T>().LastOrDefault(x => x.Visible);
		}

		/// <summary>
		/// The call gives the state in force before it; setting continuous reads it and setting it
		/// back leaves the state as it was.
		/// </summary>
		static ExecutionState ExecState()
		{
			ExecutionState now = CsWin32.CsSetThreadExecutionState(ExecutionState.kContinuous);
			CsWin32.CsSetThreadExecutionState(now);
			return now;
		}

		/// <summary>Processes whose command line holds the text (here: the second window's catalogue).</summary>
		static int[] Pids(string arg)
		{
			// Numeric /proc folders are processes; cmdline holds NUL-separated arguments, matched
			// whole, and unreadable or vanished ones are skipped.
			return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(d => d.All(char.IsDigit))
				.Where(d => {
					try {
						return File.ReadAllText(Path.Combine("/proc", d, "cmdline")).Split('\0').Contains(arg);
					} catch (Exception) {
						return false;
					}
				}).Select(int.Parse).ToArray();
		}

		/// <summary>
		/// An audio player shown on the items with the given loop setting.
		/// </summary>
		static FormPlayAudio Player(CiItem[] items, int loop)
		{
			FormPlayAudio player = new FormPlayAudio();
			player.PlayItems = items;
			player.PlayLoop = loop;
			player.Show();
			Ui.Pump();
			return player;
		}

		/// <summary>
		/// Presses a toolbar button of a player or slideshow and lets its events run.
		/// </summary>
		static void Click(Form form, string button)
		{
			Ui.Get<ToolStripButton>(form, button).PerformClick();
			Ui.Pump();
		}

		static string Title(FormPlayAudio player)
		{
			return Ui.Get<Label>(player, "lbl_title").Text;
		}

		/// <summary>
		/// A shown slideshow with the default header's parameters, manual advance, the given loop
		/// and cursor setting 0.
		/// </summary>
		static FormPlayImage Slides(CiItem[] items, int loop)
		{
			FormPlayImage show = new FormPlayImage();
			show.SlideList = items;
			CiHeader.SlideParamStruct p = new CiData().Header.SlideParam;
			p.SlideAuto = 0;
			p.SlideLoop = loop;
			p.SlideCursor = 0;
			show.SlideParam = p;
			show.Show();
			Ui.Pump();
			return show;
		}

		static int Index(FormPlayImage show)
		{
			return Ui.Get<int>(show, "m_current_index");
		}

		/// <summary>A slideshow of 100x100 that is not shown: its first slide drawn, its timers never run.</summary>
		static FormPlayImage Canvas(CiItem[] items, int zoom, int center, int clear, double gamma)
		{
			// _ShowSlide(true) draws the first item without the form being shown.
			FormPlayImage show = new FormPlayImage();
			show.ClientSize = new Size(100, 100);
			show.SlideList = items;
			CiHeader.SlideParamStruct p = new CiData().Header.SlideParam;
			p.SlideAuto = 0;
			p.SlideZoom = zoom;
			p.SlideCenter = center;
			p.SlideClear = clear;
			p.SlideGamma = gamma;
			show.SlideParam = p;
			Ui.Call(show, "_ShowSlide", true);
			return show;
		}

		/// <summary>The last of the slides, after stepping through them.</summary>
		static Bitmap Slide(CiItem[] items, int zoom, int center, int clear, double gamma)
		{
			FormPlayImage show = Canvas(items, zoom, center, clear, gamma);
			// Starts at 1 since Canvas already shows item 0.
			for (int i = 1; i < items.Length; i++) {
				Ui.Call(show, "_GoNext");
			}
			Bitmap shot = Shot(show);
			show.Dispose();
			return shot;
		}

		static Bitmap Shot(FormPlayImage show)
		{
			// Cleared to the form's back colour before its Paint handler runs, as on screen.
			Bitmap bmp = new Bitmap(show.ClientSize.Width, show.ClientSize.Height);
			using (Graphics g = Graphics.FromImage(bmp)) {
				g.Clear(show.BackColor);
				Ui.Call(show, "FormPlayImage_Paint", show, new PaintEventArgs(g, new Rectangle(Point.Empty, bmp.Size)));
			}
			return bmp;
		}

		/// <summary>
		/// Saves a PNG of one colour and gives its path.
		/// </summary>
		static string Solid(string dir, string name, int width, int height, Color color)
		{
			string path = Path.Combine(dir, name);
			using (Bitmap bmp = new Bitmap(width, height)) {
				using (Graphics g = Graphics.FromImage(bmp)) {
					g.Clear(color);
				}
				bmp.Save(path, ImageFormat.Png);
			}
			return path;
		}
	}
}
