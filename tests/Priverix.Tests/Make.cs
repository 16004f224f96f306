using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Priverix.Tests
{
	/// <summary>
	/// Test files: images and catalogues made on the spot.
	/// </summary>
	static class Make
	{
		public static string Image(string dir, string name, int width, int height)
		{
			string path = Path.Combine(dir, name);
			using (Bitmap bmp = new Bitmap(width, height)) {
				using (Graphics g = Graphics.FromImage(bmp)) {
					g.Clear(Color.SteelBlue);
					g.FillEllipse(Brushes.Orange, 0, 0, width / 2, height / 2);
				}
				ImageFormat format = ImageFormat.Jpeg;
				switch (Path.GetExtension(name).ToLower()) {
					case ".png": format = ImageFormat.Png; break;
					case ".bmp": format = ImageFormat.Bmp; break;
					case ".gif": format = ImageFormat.Gif; break;
				}
				bmp.Save(path, format);
			}
			return path;
		}

		public static string[] Images(string dir, int count)
		{
			string[] names = new string[count];
			for (int i = 0; i < count; i++) {
				names[i] = Image(dir, string.Format("img{0:00}.png", i), 40 + i, 30);
			}
			return names;
		}

		/// <summary>A catalogue file naming the given files, written by the program's own CiData.</summary>
		public static string Catalogue(string path, params string[] files)
		{
			CiData data = new CiData();
			foreach (string f in files) {
				data.AddCiItem(new CiItem(f));
			}
			Assert0(data.WriteCMN(path));
			return path;
		}

		static void Assert0(int result)
		{
			if (result != 0) {
				throw new InvalidOperationException("WriteCMN failed");
			}
		}
	}
}
