/*
 * Builds CiData catalogues in memory, writes one to a CMN file and reads it back into a fresh
 * CiData, then checks which items GetPlayItems picks for a selection, a range and the slide mark
 * mode.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace Priverix.Tests
{
	/// <summary>
	/// The catalogue model the file jobs rest on: the CMN records, sorting and the play line-up.
	/// </summary>
	public class DataTests
	{
		[Fact]
		public void CmnRoundTripKeepsHeaderItemsThumbnailsAndJapaneseNames()
		{
			string home = Ui.NewHome();
			string img = Make.Image(home, "写真.jpg", 400, 300);
			CiData data = new CiData();
			data.AddCiItem(new CiItem(img));
			CiItem other = new CiItem(Path.Combine(home, "曲.wav"));
			other.Comment = "日本語のコメント";
			other.SlideMark[0] = 1;
			other.SlideMark[2] = 1;
			data.AddCiItem(other);
			data.SaveSortIndex();
			data.Header.XPanel = 5;
			data.Header.YPanel = 3;
			data.Header.SlideParam.SlideWinsize = new Size(800, 600);
			data.Header.SlideParam.SlideWinpos = new Point(-20, 30);
			data.Header.SlideParam.SlideGamma = 1.5;
			data.Header.SlideParam.SlideEffect = 4;
			data.Header.InternalAudio = 0;
			string cmn = Path.Combine(home, "カタログ.cmn");
			Assert.Equal(0, data.WriteCMN(cmn));
			// The file is exactly one header plus two fixed-length item records, so neither a
			// thumbnail, a Japanese comment nor a missing thumbnail changes a record's size.
			Assert.Equal(CiData.LEN_CIHEAD + 2 * CiData.LEN_CIITEM, new FileInfo(cmn).Length);

			CiData back = new CiData();
			Assert.Equal(0, back.LoadCMN(cmn));
			Assert.Equal(2, back.Header.Count);
			Assert.Equal(5, back.Header.XPanel);
			Assert.Equal(3, back.Header.YPanel);
			Assert.Equal(data.Header.SlideParam, back.Header.SlideParam);
			Assert.Equal(0, back.Header.InternalAudio);
			// InternalVideo was not set above, yet it reads back as 1.
			Assert.Equal(1, back.Header.InternalVideo);

			CiItem a = back.Items[0];
			Assert.Equal(img, a.OriginalFilename);
			Assert.Equal("写真.jpg", a.Title);
			Assert.Equal(CiTypes.FF_JPG, a.CiType);
			Assert.Equal(400, a.OriginalWidth);
			Assert.Equal(300, a.OriginalHeight);
			// The 400x300 original gives a 96x72 thumbnail, both sides times 0.24, keeping the 4:3
			// shape.
			Assert.Equal(new Size(96, 72), a.ThumbBitmap.Size);
			// Only the first ThumbLeng bytes are compared; nothing is asserted past that length.
			Assert.Equal(data.Items[0].ThumbBuff.Take((int)a.ThumbLeng), a.ThumbBuff.Take((int)a.ThumbLeng));

			CiItem b = back.Items[1];
			Assert.Equal(CiTypes.FF_WAVE, b.CiType);
			Assert.Equal("日本語のコメント", b.Comment);
			Assert.Equal(new short[] { 1, 0, 1 }, b.SlideMark);
			// After SaveSortIndex the second item reads back a SavedIndex of 1, its place in the
			// list.
			Assert.Equal(1, b.SavedIndex);
			Assert.Null(b.ThumbBitmap);
		}

		[Fact]
		public void PlayItemsWrapFromTheSelectionAndFollowTheMarkMode()
		{
			CiData data = new CiData();
			for (int i = 0; i < 5; i++) {
				CiItem ci = new CiItem(string.Format("{0}.png", i));
				// Items 1 and 3 are marked on plane 1, and items 0, 2 and 4 are not.
				ci.SlideMark[1] = (short)(i % 2);
				data.Items.Add(ci);
			}
			Func<int, int, int, string> play = (l, r, plane) => string.Join(",", data.GetPlayItems(l, r, plane).Select(i => i.Title));

			// No range: from the selection to the end, then from the top.
			Assert.Equal("3.png,4.png,0.png,1.png,2.png", play(3, -1, 0));
			// A range that wraps past the end.
			Assert.Equal("4.png,0.png,1.png", play(4, 1, 0));
			Assert.Equal("1.png,2.png,3.png", play(1, 3, 0));
			// On plane 1 the wrapped order from item 3 is 3,4,0,1,2: mark mode 1 keeps the marked
			// 3 and 1, and mode 2 keeps the unmarked 4, 0 and 2.
			data.Header.SlideParam.SlideMarkmode = 1;
			Assert.Equal("3.png,1.png", play(3, -1, 1));
			data.Header.SlideParam.SlideMarkmode = 2;
			Assert.Equal("4.png,0.png,2.png", play(3, -1, 1));
			// A left index of -1 gives no items.
			Assert.Empty(data.GetPlayItems(-1, -1, 0));
		}
	}
}
