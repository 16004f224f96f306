using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace Priverix.Tests
{
	/// <summary>
	/// Print, print preview, printer setup. Pages are counted by the gray frames the program draws
	/// around each thumbnail; text (black) is looked for above and below them.
	/// </summary>
	public class PrintTests
	{
		[Fact]
		public void PrintAsksThroughThePrintDialogAndPrintsEveryItem()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Assert.False(Ui.Get<ToolStripMenuItem>(f, "mnu_print").Enabled);
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "p.cmn"), Songs(home, 40)));

			PreviewPrintController pc = new PreviewPrintController();
			Ui.OnModal(d => {
				PrintDialog dlg = Ui.Get<PrintDialog>(d, "owner");
				dlg.Document.PrintController = pc;
				((Button)d.AcceptButton).PerformClick();
			});
			Ui.Key(f, Keys.Control | Keys.P);
			int[] counts = pc.GetPreviewPageInfo().Select(p => Frames((Bitmap)p.Image).Length).ToArray();
			Assert.True(counts.Length > 1);
			Assert.Equal(40, counts.Sum());
			Assert.All(counts.Take(counts.Length - 1), c => Assert.Equal(counts[0], c));

			// The toolbar button asks the same; cancel prints nothing.
			PreviewPrintController none = new PreviewPrintController();
			Ui.OnModal(d => {
				Ui.Get<PrintDialog>(d, "owner").Document.PrintController = none;
				d.DialogResult = DialogResult.Cancel;
			});
			Ui.Click(f, "toolStripButton_Print");
			Assert.Empty(none.GetPreviewPageInfo());
			f.Close();
		}

		[Fact]
		public void PreviewShowsThePagesOfTheCatalogue()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "p.cmn"), Songs(home, 40)));
			int[] expected = Render(f).Select(p => Frames(p).Length).ToArray();
			int[] shown = null;
			Ui.OnModal(d => {
				// Mono's preview control makes its pages when it first paints.
				PrintPreviewControl ppc = Ui.Find<PrintPreviewControl>(d);
				DateTime end = DateTime.Now.AddSeconds(10);
				while (Ui.Get<PreviewPageInfo[]>(ppc, "page_infos") == null && DateTime.Now < end) {
					Application.DoEvents();
				}
				shown = Ui.Get<PreviewPageInfo[]>(ppc, "page_infos").Select(p => Frames((Bitmap)p.Image).Length).ToArray();
				d.Close();
			});
			Ui.Click(f, "mnu_printpreview");
			Assert.Equal(2, shown.Length);
			Assert.Equal(expected, shown);
			f.Close();
		}

		[Fact]
		public void PrinterSetupKeepsItsChoiceForTheNextPrintAndPreview()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "p.cmn"), Songs(home, 3)));
			Ui.Answer(DialogResult.Cancel);
			Ui.Click(f, "mnu_printconfig");
			Assert.Null(Ui.Get<PrinterSettings>(f, "m_printersettings"));

			Ui.OnModal(d => {
				Ui.Get<NumericUpDown>(Ui.Get<PrintDialog>(d, "owner"), "updown_copies").Value = 2;
				((Button)d.AcceptButton).PerformClick();
			});
			Ui.Click(f, "mnu_printconfig");
			PrinterSettings chosen = Ui.Get<PrinterSettings>(f, "m_printersettings");
			Assert.Equal(2, chosen.Copies);

			PrinterSettings previewed = null;
			Ui.OnModal(d => {
				previewed = ((PrintPreviewDialog)d).Document.PrinterSettings;
				d.Close();
			});
			Ui.Click(f, "mnu_printpreview");
			Assert.Same(chosen, previewed);

			PrinterSettings printed = null;
			decimal copies = 0;
			Ui.OnModal(d => {
				PrintDialog dlg = Ui.Get<PrintDialog>(d, "owner");
				printed = dlg.Document.PrinterSettings;
				copies = Ui.Get<NumericUpDown>(dlg, "updown_copies").Value;
				d.DialogResult = DialogResult.Cancel;
			});
			Ui.Click(f, "mnu_print");
			Assert.Same(chosen, printed);
			Assert.Equal(2, copies);
			f.Close();
		}

		[Fact]
		public void PagesEndWithTheLastItemAndEachPrintStartsAgain()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "p.cmn"), Songs(home, 60)));
			Ui.Set(f, "m_print_pageno", true);
			int full = Frames(Render(f)[0]).Length;

			// A last item that fills its page ends the print there; one more starts a page of its own.
			Ui.Data(f).Items.RemoveRange(full, 60 - full);
			Assert.Single(Render(f));
			Ui.Data(f).Items.Add(new CiItem(Path.Combine(home, "more.mp3")));
			Bitmap[] first = Render(f);
			Assert.Equal(new[] { full, 1 }, first.Select(p => Frames(p).Length).ToArray());

			// Page numbers count up, and the next print starts again at the first item and page 1.
			Rectangle foot = new Rectangle(0, first[0].Height - 150, first[0].Width, 150);
			Assert.NotEqual(Pixels(first[0], foot), Pixels(first[1], foot));
			Func<Bitmap, int[]> whole = p => Pixels(p, new Rectangle(Point.Empty, p.Size));
			Assert.Equal(first.Select(whole), Render(f).Select(whole));
			f.Close();
		}

		[Fact]
		public void OptionsSwitchNameDateTitlesAndPageNumber()
		{
			string home = Ui.NewHome();
			Form1 f = Ui.Main();
			string[] files = { Make.Image(home, "写真.png", 80, 60), Path.Combine(home, "曲.mp3"), Path.Combine(home, "b.mp3") };
			Ui.Call(f, "_OpenCMN", Make.Catalogue(Path.Combine(home, "p.cmn"), files));

			Options(f, true, false, false, true);
			Bitmap a = Render(f)[0];
			Options(f, false, true, true, false);
			Bitmap b = Render(f)[0];

			// Name above the thumbnails, a title under each, page number at the bottom middle, time at the bottom right.
			Assert.True(Ink(a, Header(a)) > 0);
			Assert.Equal(0, Ink(a, Titles(a)));
			Assert.True(Ink(a, Footer(a, 1)) > 0);
			Assert.Equal(0, Ink(a, Footer(a, 2)));
			Assert.Equal(0, Ink(b, Header(b)));
			Assert.All(Frames(b), p => Assert.True(Ink(b, new Rectangle(p.X - 13, p.Y + 97, 122, 25)) > 0));
			Assert.Equal(0, Ink(b, Footer(b, 1)));
			Assert.True(Ink(b, Footer(b, 2)) > 0);

			// The image item shows its thumbnail; the others the default one (blank art here).
			Point[] cells = Frames(a);
			Assert.Equal(3, cells.Length);
			Assert.Contains(Pixels(a, new Rectangle(cells[0].X + 1, cells[0].Y + 1, 95, 95)), c => c != -1);
			Assert.All(Pixels(a, new Rectangle(cells[1].X + 1, cells[1].Y + 1, 95, 95)), c => Assert.Equal(-1, c));
			f.Close();
		}

		static string[] Songs(string dir, int count)
		{
			return Enumerable.Range(0, count).Select(i => Path.Combine(dir, string.Format("s{0:00}.mp3", i))).ToArray();
		}

		static void Options(Form1 f, bool name, bool date, bool title, bool pageno)
		{
			Ui.Set(f, "m_print_cmnname", name);
			Ui.Set(f, "m_print_datetime", date);
			Ui.Set(f, "m_print_title", title);
			Ui.Set(f, "m_print_pageno", pageno);
		}

		/// <summary>The pages of the program's own print document, through a preview controller.</summary>
		static Bitmap[] Render(Form1 f)
		{
			PrintDocument doc = (PrintDocument)Ui.Call(f, "_CreatePrintDocument");
			PreviewPrintController pc = new PreviewPrintController();
			doc.PrintController = pc;
			doc.Print();
			doc.Dispose();
			return pc.GetPreviewPageInfo().Select(p => (Bitmap)p.Image).ToArray();
		}

		static int[] Pixels(Bitmap page, Rectangle r)
		{
			// Locks the whole bitmap: libgdiplus writes a locked part back at the top, even read-only.
			r.Intersect(new Rectangle(Point.Empty, page.Size));
			BitmapData data = page.LockBits(new Rectangle(Point.Empty, page.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			int[] px = new int[r.Width * r.Height];
			for (int y = 0; y < r.Height; y++) {
				Marshal.Copy(data.Scan0 + (r.Y + y) * data.Stride + r.X * 4, px, y * r.Width, r.Width);
			}
			page.UnlockBits(data);
			return px;
		}

		/// <summary>Top left corners of the gray frames drawn around the thumbnails.</summary>
		static Point[] Frames(Bitmap page)
		{
			int w = page.Width;
			int[] px = Pixels(page, new Rectangle(Point.Empty, page.Size));
			int gray = Color.Gray.ToArgb();
			Func<int, int, bool> on = (x, y) => x >= 0 && y >= 0 && x < w && y < page.Height && px[y * w + x] == gray;
			return Enumerable.Range(0, px.Length).Select(i => new Point(i % w, i / w))
				.Where(p => on(p.X, p.Y) && on(p.X + 96, p.Y) && on(p.X, p.Y + 96) && !on(p.X - 1, p.Y) && !on(p.X, p.Y - 1)).ToArray();
		}

		/// <summary>Black (text) pixels in the rectangle.</summary>
		static int Ink(Bitmap page, Rectangle r)
		{
			return Pixels(page, r).Count(c => Color.FromArgb(c).R < 100 && Color.FromArgb(c).G < 100 && Color.FromArgb(c).B < 100);
		}

		// Above the first row of frames (the margin is empty).
		static Rectangle Header(Bitmap page)
		{
			return new Rectangle(0, 0, page.Width, Frames(page)[0].Y);
		}

		// Just under the first row of frames.
		static Rectangle Titles(Bitmap page)
		{
			return new Rectangle(0, Frames(page)[0].Y + 97, page.Width, 25);
		}

		// Lower down (one row of items only): the middle (1) or right (2) third of the page.
		static Rectangle Footer(Bitmap page, int third)
		{
			int y = Frames(page)[0].Y + 130;
			return new Rectangle(third * page.Width / 3, y, page.Width / 3, page.Height - y);
		}
	}
}
