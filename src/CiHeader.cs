/*
 * Holds the header record of a catalog file and converts it to and from a fixed-length byte block
 * of CiData.LEN_CIHEAD bytes. GetByteData writes each field at a fixed offset in BitConverter's
 * byte order. SetByteData first checks the block length and the two-byte signature held in ChID,
 * then reads the same offsets back. The two methods share one layout, so a field moved, resized or
 * added in one must change the same way in the other. Most fields are held as int but stored as
 * 16-bit values, and the constructor supplies defaults for a header not read from a file.
 */
using System;
using System.Drawing;

namespace Priverix
{
	/// <summary>
	/// カタログファイルのヘッダを保持するためのクラスです。実体はレコードの先頭
	/// </summary>
	public class CiHeader
	{
		/// <summary>
		/// スライドプレースペックのパラメータへのアクセスを許可するための内部クラス
		/// </summary>
		public struct SlideParamStruct
		{
			/// <summary>
			/// オートプレゼン
			/// </summary>
			public int SlideAuto;
			/// <summary>
			/// ループ再生プレゼン
			/// </summary>
			public int SlideLoop;
			/// <summary>
			/// カーソル表示プレゼン
			/// </summary>
			public int SlideMarkmode;
			/// <summary>
			/// 拡大検索プレゼン
			/// </summary>
			public int SlideEffect;
			/// <summary>
			/// カーソル拡大プレゼン
			/// </summary>
			public int SlideCursor;
			/// <summary>
			/// カーソル座標Ｘ調整プレゼン
			/// </summary>
			public int SlideCenter;
			/// <summary>
			/// 画面クリア
			/// </summary>
			public int SlideClear;
			/// <summary>
			/// ホールド時間（ミリ秒）
			/// </summary>
			public uint SlideHoldmsec;
			/// <summary>
			/// スライド再生ウインドウのサイズ（幅および高さ）
			/// </summary>
			public Size SlideWinsize;
			/// <summary>
			/// スライド再生ウインドウの左上位置（Ｘ座標およびＹ座標）
			/// </summary>
			public Point SlideWinpos;
			/// <summary>
			/// スライド再生ウインドウのデフォルト表示倍率
			/// </summary>
			public int SlideZoom;
			/// <summary>
			/// ガンマ補正値
			/// </summary>
			public double SlideGamma;
			/// <summary>
			/// 自動的に最前面に位置する機能
			/// </summary>
			public int SlideTopMost;
			/// <summary>
			/// スライド再生中に解像度切り替えが可能か否かと、切り替えた後の解像度（幅）を保持する。カタログファイル。
			/// </summary>
			public int SlScreenChangeWidth;
			/// <summary>
			/// スライド再生中に解像度切り替えが可能か否かと、切り替えた後の解像度（高さ）を保持する。カタログファイル。
			/// </summary>
			public int SlScreenChangeHeight;
			/// <summary>
			/// スライド再生中に解像度切り替えが可能か否かと、切り替えた後の解像度（色深度bpp）を保持する。カタログファイル。
			/// </summary>
			public int SlScreenChangeBpp;
			/// <summary>
			/// スライド再生中に解像度切り替えが可能か否かと、切り替えた後の解像度（垂直周波数）を保持する。カタログファイル。
			/// </summary>
			public int SlScreenChangeFreq;
		}

		/// <summary>
		/// カタログファイルのサブ名
		/// </summary>
		public byte[] ChID = new byte[] { 69, 88 };
		/// <summary>
		/// カタログファイルの有効ファイル数（レコードの登録数）
		/// </summary>
		public ushort Count;
		/// <summary>
		/// バージョン番号（Q-assist 2.5からは 4 が入る）
		/// </summary>
		public int ChVersion;
		/// <summary>
		/// 一列に表示するファイル名の個数（常に 4）
		/// </summary>
		public int XPanel;
		/// <summary>
		/// １ページに表示するファイル名の個数（４列×２行=８個）
		/// </summary>
		public int YPanel;
		/// <summary>
		/// スライドプレースペックを保持するための構造体
		/// </summary>
		public SlideParamStruct SlideParam;
		/// <summary>
		/// カタログファイルの詳細データにて、挿入音が内蔵されているか否かを示します
		/// </summary>
		public int InternalAudio;
		/// <summary>
		/// カタログファイルの詳細データにて、挿入動画が内蔵されているか否かを示します
		/// </summary>
		public int InternalVideo;
		/// <summary>
		/// スライド枠に埋め込んだ挿入動画の表示形式
		/// </summary>
		public int InternalVideoViewType;

		//============================================================
		// Data access method
		//============================================================
		public byte[] GetByteData()
		{
			// Starts from a zeroed block; the fields below fill the first 62 bytes and anything
			// after that offset stays zero. The field order here is the file layout and differs
			// from the declaration order in SlideParamStruct; for example, SlideCursor is written
			// before SlideHoldmsec and SlideEffect.
			byte[] bytes = new byte[CiData.LEN_CIHEAD];
			Array.Clear(bytes, 0, bytes.Length);

			byte[] bblk;
			int pos = 0;
			// CHeader.ID（２バイト）
			bytes[0] = ChID[0]; bytes[1] = ChID[1]; pos += 2;
			// CHeader.Count（２バイト）
			bblk = BitConverter.GetBytes((short) Count);
			// Count is stored as a 16-bit value. The cast to short keeps its bits and SetByteData
			// casts back to ushort, so a count such as 40000 survives the round trip. Int fields
			// cast to short here keep only their low 16 bits.
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// CHeader.ChVersion（２バイト）
			bblk = BitConverter.GetBytes((short) ChVersion);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// CHeader.XPanel（２バイト）
			bblk = BitConverter.GetBytes((short) XPanel);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// CHeader.YPanel（２バイト）
			bblk = BitConverter.GetBytes((short) YPanel);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// CHeader.SlideParam.
			// -> SlideAuto（２バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideAuto);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideLoop（２バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideLoop);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideCursor（２バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideCursor);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideHoldmsec（４バイト）
			bblk = BitConverter.GetBytes((int) SlideParam.SlideHoldmsec);
			// This is the only four-byte scalar before the window size. Casting the uint to int
			// keeps its bits, and SetByteData reverses the cast.
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 4;
			// -> SlideMarkmode（２バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideMarkmode);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideCenter（２バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideCenter);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideClear（２バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideClear);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideEffect（２バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideEffect);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> InternalVideoViewType（２バイト）
			bblk = BitConverter.GetBytes((short) InternalVideoViewType);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideWinsize（４バイト）
			int l = (SlideParam.SlideWinsize.Width << 16 | (ushort) SlideParam.SlideWinsize.Height);
			// Width goes in the high 16 bits and Height in the low 16 bits of one int. For 800 x
			// 600 that is 800 << 16 | 600 = 52429400, which SetByteData splits back into 800 and
			// 600.
			bblk = BitConverter.GetBytes(l);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 4;
			// -> SlideWinpos.X（２バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideWinpos.X);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideWinpos.Y（２バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideWinpos.Y);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideZoom（2バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideZoom);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideTopMost（2バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlideTopMost);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlScreenChangeWidth（2バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlScreenChangeWidth);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlScreenChangeHeight（2バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlScreenChangeHeight);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlScreenChangeBpp（2バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlScreenChangeBpp);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlScreenChangeFreq（2バイト）
			bblk = BitConverter.GetBytes((short) SlideParam.SlScreenChangeFreq);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> SlideGamma（8バイト）
			bblk = BitConverter.GetBytes(SlideParam.SlideGamma);
			// Gamma is stored as a full eight-byte double, so it keeps its fraction, unlike the
			// 16-bit integer fields.
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 8;
			// -> InternalAudio（2バイト）
			bblk = BitConverter.GetBytes((short) InternalAudio);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;
			// -> InternalVideo（2バイト）
			bblk = BitConverter.GetBytes((short) InternalVideo);
			Buffer.BlockCopy(bblk, 0, bytes, pos, bblk.Length); pos += 2;

			return bytes;
		}

		/// <summary>
		/// Returns -1 when the block length differs from CiData.LEN_CIHEAD and -2 when the first
		/// two bytes do not match ChID; in both cases no field is changed. On 0, every field has
		/// been replaced from the block.
		/// </summary>
		public int SetByteData(byte[] buffer)
		{
			if (buffer.Length != CiData.LEN_CIHEAD) {
				return -1;
			}
			if (buffer[0] !=  ChID[0] || buffer[1] != ChID[1]) {
				return -2;
			}

			int pos = 2;
			Count = (ushort) BitConverter.ToInt16(buffer, pos); pos += 2;
			ChVersion = BitConverter.ToInt16(buffer, pos); pos += 2;
			ushort panel_x = (ushort) BitConverter.ToInt16(buffer, pos);
			// A stored panel count of 0 is raised to 1, so XPanel and YPanel are never below 1
			// after a load.
			XPanel = Math.Max((int) panel_x, 1); pos += 2;
			ushort panel_y = (ushort) BitConverter.ToInt16(buffer, pos);
			YPanel = Math.Max((int) panel_y, 1); pos += 2;
			// Follows the same field order as GetByteData, with each offset advancing by the width
			// that method wrote.
			SlideParam.SlideAuto = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlideLoop = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlideCursor = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlideHoldmsec = (uint) BitConverter.ToInt32(buffer, pos); pos += 4;
			SlideParam.SlideMarkmode = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlideCenter = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlideClear = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlideEffect = BitConverter.ToInt16(buffer, pos); pos += 2;
			InternalVideoViewType = BitConverter.ToInt16(buffer, pos); pos += 2;

			uint l1 = (uint) BitConverter.ToInt32(buffer, pos);
			// Reverses the packing in GetByteData: the high 16 bits give the width and the low 16
			// bits the height, each masked to 0..65535.
			int w = ((int) l1 >> 16) & 0xFFFF;
			int h = (int) l1 & 0xFFFF;
			pos += 4;
			SlideParam.SlideWinsize = new Size(w, h);

			// The window position is read as signed 16-bit values, so a stored position left of or
			// above the origin comes back negative.
			int x = BitConverter.ToInt16(buffer, pos); pos += 2;
			int y = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlideWinpos = new Point(x, y);

			SlideParam.SlideZoom = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlideTopMost = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlScreenChangeWidth = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlScreenChangeHeight = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlScreenChangeBpp = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlScreenChangeFreq = BitConverter.ToInt16(buffer, pos); pos += 2;
			SlideParam.SlideGamma = BitConverter.ToDouble(buffer, pos); pos += 8;

			InternalAudio = BitConverter.ToInt16(buffer, pos); pos += 2;
			InternalVideo = BitConverter.ToInt16(buffer, pos); pos += 2;

			// A stored gamma of exactly 0 is replaced with 1.0, so a header written from a fresh
			// CiHeader, whose gamma was never set, loads with gamma 1.0.
			if (SlideParam.SlideGamma == 0) {
				SlideParam.SlideGamma = 1.0;
			}

			return 0;
		}

		//============================================================
		// Constructor Method
		//============================================================
		public CiHeader()
		{
			// Defaults describe a version-4 header with a 4 x 2 panel grid. SlideParam members not
			// named here, including SlideGamma and SlideHoldmsec, keep their zero defaults.
			Count = 0;
			ChVersion = 0x0004;
			XPanel = 4;
			YPanel = 2;
			SlideParam.SlideWinpos = Point.Empty;
			SlideParam.SlideWinsize = Size.Empty;

			InternalAudio = 0;
			InternalVideo = 0;
			InternalVideoViewType = 0;
		}
	}
}
