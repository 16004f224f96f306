/*
 * Holds a CMN catalogue in memory as one fixed-length header followed by a list of fixed-length
 * item records, and reads and writes it as a single binary file. Loading goes through
 * _ReadCMNFile, which rejects any file whose length is not a header plus whole records, then
 * splits the bytes into a CiHeader and one CiItem per record. Adding, inserting and removing items
 * reset Header.Count from Items.Count, and most edits set the touched flag, which loading, writing
 * and Reset clear. Static helpers classify files by extension and by type range, build file dialog
 * filter strings, and pick or count items by type and slide mark, including index ranges that wrap
 * past the end of the list.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace Priverix {
	/// <summary>
	/// CMNファイルを保持するクラス.
	/// </summary>
	public class CiData {
		/// <summary>データが移動対象であることを示すフラグ</summary>
		private bool m_touched;
		/// <summary>ヘッダー・オブジェクト</summary>
		public CiHeader Header;
		/// <summary>アイテム・オブジェクトのリスト</summary>
		public List<CiItem> Items;

		/// <summary>ファイルパスの拡張子から種別を判定する</summary>
		/// <param name="filename">ファイルパス</param>
		/// <returns>種別判定結果</returns>
		public static CiTypes IsCiType(string filename)
		{
			// The extension keeps its dot and is lowercased, so ".JPG" and ".jpg" both match; a
			// name with no extension yields "" and falls through to FF_UNKNOWN.
			string ext = Path.GetExtension(filename).ToLower();
			switch(ext){
				case ".cmn":
					return CiTypes.FF_CAT;
				case ".jpg":	case ".jpeg":	return CiTypes.FF_JPG;
				case ".bmp":					return CiTypes.FF_DIB;
				case ".tga":					return CiTypes.FF_TGA;
				case ".pcd":					return CiTypes.FF_PCD;
				case ".mag":					return CiTypes.FF_MAG;
				case ".q0":						return CiTypes.FF_Q0;
				case ".raw":					return CiTypes.FF_RAW;
				case ".gif":					return CiTypes.FF_GIF;
				case ".png":					return CiTypes.FF_PNG;
				case ".wmf":					return CiTypes.FF_WMF;
				
				case ".mid":					return CiTypes.FF_MIDI;
				case ".wav":					return CiTypes.FF_WAVE;
				case ".aif":	case ".aiff":	return CiTypes.FF_EXT_SOUND;
				case ".ram":					return CiTypes.FF_RAM;
				case ".abs":					return CiTypes.FF_ABS;
				case ".mp3":					return CiTypes.FF_MP3;
				case ".m3u":					return CiTypes.FF_M3U;
				case ".wma":					return CiTypes.FF_WMA;

				case ".avi":					return CiTypes.FF_EXT_MOVIE;
				case ".mpg": case ".mpeg":		return CiTypes.FF_MPG;
				case ".mov":					return CiTypes.FF_MOV;
				case ".wmv":					return CiTypes.FF_WMV;
				case ".wpl":					return CiTypes.FF_WPL;
				case ".rm":						return CiTypes.FF_RM;
				case ".divx":					return CiTypes.FF_DIVX;
				case ".mp4":					return CiTypes.FF_MP4;

				default:						return CiTypes.FF_UNKNOWN;
			}
		}

		public static bool IsImageCiType(CiTypes citype)
		{
			// Relies on the CiTypes values being ordered so that every image type lies between
			// FF_IMAGE_MIN and FF_WMF; a type whose value falls outside that span is not counted
			// as an image.
			if(citype >= CiTypes.FF_IMAGE_MIN && citype <= CiTypes.FF_WMF){
				return true;
			}
			return false;
		}
		public static bool IsAudioCiType(CiTypes citype)
		{
			// Same range test as the image check, bounded by the audio min and max values of
			// CiTypes.
			if(citype >= CiTypes.FF_AUDIO_MIN && citype <= CiTypes.FF_AUDIO_MAX){
				return true;
			}
			return false;
		}
		public static bool IsVideoCiType(CiTypes citype)
		{
			// Same range test, bounded by the movie min and max values of CiTypes.
			if(citype >= CiTypes.FF_MOVIE_MIN && citype <= CiTypes.FF_MOVIE_MAX){
				return true;
			}
			return false;
		}

		public static bool IsPlayableAudioCiType(CiTypes citype)
		{
			// Only these four audio types count as playable; any other type, such as FF_EXT_SOUND
			// from .aif files, returns false.
			switch(citype){
				case CiTypes.FF_MIDI:
				case CiTypes.FF_WAVE:
				case CiTypes.FF_MP3:
				case CiTypes.FF_WMA:
					return true;
				default:
					return false;
			}
		}
		public static bool IsPlayableVideoCiType(CiTypes citype)
		{
			// Only these five video types count as playable; FF_MOV, FF_WPL and FF_RM, among
			// others, return false.
			switch(citype){
				case CiTypes.FF_EXT_MOVIE:
				case CiTypes.FF_MPG:
				case CiTypes.FF_WMV:
				case CiTypes.FF_DIVX:
				case CiTypes.FF_MP4:
					return true;
				default:
					return false;
			}
		}



		/// <summary>追加ダイアログ用フィルタ文字列を取得する</summary>
		/// <returns>追加ダイアログ用フィルタ文字列</returns>
		public static string GetAddItemFilter()
		{
			// Builds a file dialog filter as alternating "description|pattern" pairs joined by
			// "|", with multiple patterns in one pair separated by ";"; the first pair combines
			// every extension so all supported files show at once.
			StringBuilder filter = new StringBuilder();
			filter.Append("全てのファイル|");
			filter.Append("*.cmn;");
			filter.Append("*.jpg;*.jpeg;*.bmp;*.tga;*.pcd;*.mag;*.q0;*.raw;*.gif;*.png;*.wmf;");
			filter.Append("*.mid;*.wav;*.aif;*.aiff;*.abs;*.mp3;*.wma;");
			filter.Append("*.avi;*.mpg;*.mpeg;*.mov;*.wmv;*.rm;*.ram;*.divx;*.mp4;");
			filter.Append("*.m3u;*.wpl");
			filter.Append("|");
			filter.Append("CMNファイル(*.cmn)|*.cmn|");
			filter.Append("JPGファイル(*.jpg;*.jpeg)|*.jpg;*.jpeg|");
			filter.Append("BMPファイル(*.bmp)|*.bmp|");
			filter.Append("TGAファイル(*.tga)|*.tga|");
			filter.Append("PCDファイル(*.pcd)|*.pcd|");
			filter.Append("MAGファイル(*.mag)|*.mag|");
			filter.Append("Q0ファイル(*.q0)|*.q0|");
			filter.Append("RAWファイル(*.raw)|*.raw|");
			filter.Append("GIFファイル(*.gif)|*.gif|");
			filter.Append("PNGファイル(*.png)|*.png|");
			filter.Append("WMFファイル(*.wmf)|*.wmf|");
			filter.Append("MIDIファイル(*.mid)|*.mid|");
			filter.Append("WAVファイル(*.wav)|*.wav|");
			filter.Append("AIFFファイル(*.aif;*.aiff)|*.aif;*.aiff|");
			filter.Append("ABSファイル(*.abs)|*.abs|");
			filter.Append("MP3ファイル(*.mp3)|*.mp3|");
			filter.Append("WMAファイル(*.wma)|*.wma|");
			filter.Append("AVIファイル(*.avi)|*.avi|");
			filter.Append("MPGファイル(*.mpg;*.mpeg)|*.mpg;*.mpeg|");
			filter.Append("MOVファイル(*.mov)|*.mov|");
			filter.Append("WMVファイル(*.wmv)|*.wmv|");
			filter.Append("RMファイル(*.rm;*.ram)|*.rm;*.ram|");
			filter.Append("DIVXファイル(*.divx)|*.divx|");
			filter.Append("M3Uファイル(*.m3u)|*.m3u|");
			filter.Append("WPLファイル(*.wpl)|*.wpl");
			return filter.ToString();
		}

		/// <summary>画像追加ダイアログ用フィルタ文字列を取得する</summary>
		/// <returns>追加ダイアログ用フィルタ文字列</returns>
		public static string GetAddItemImageFilter()
		{
			// Same format as the full filter, limited to the image extensions.
			StringBuilder filter = new StringBuilder();
			filter.Append("全ての画像ファイル|");
			filter.Append("*.jpg;*.jpeg;*.bmp;*.tga;*.pcd;*.mag;*.q0;*.raw;*.gif;*.png;*.wmf;");
			filter.Append("|");
			filter.Append("JPGファイル(*.jpg;*.jpeg)|*.jpg;*.jpeg|");
			filter.Append("BMPファイル(*.bmp)|*.bmp|");
			filter.Append("TGAファイル(*.tga)|*.tga|");
			filter.Append("PCDファイル(*.pcd)|*.pcd|");
			filter.Append("MAGファイル(*.mag)|*.mag|");
			filter.Append("Q0ファイル(*.q0)|*.q0|");
			filter.Append("RAWファイル(*.raw)|*.raw|");
			filter.Append("GIFファイル(*.gif)|*.gif|");
			filter.Append("PNGファイル(*.png)|*.png|");
			filter.Append("WMFファイル(*.wmf)|*.wmf");
			return filter.ToString();
		}

		/// <summary>CmnファイルパスからCMN先頭アイテムを取得する. 先頭アイテムのみ読み込み、画像の場合に返す</summary>
		/// <returns>null=読み込み失敗または画像以外/その他=正常読み込み</returns>
		public static CiItem LoadFirstCiItemIfImage(string cmnfile)
		{
			if(!File.Exists(cmnfile)){
				return null;
			}
			// Reads only the first record: it starts at byte LEN_CIHEAD, right after the header,
			// and takes one LEN_CIITEM block; any exception while opening or reading gives null.
			byte[] ciItemBuffer = new byte[LEN_CIITEM];
			FileStream fs;
			try{
				fs = new FileStream(cmnfile, FileMode.Open, FileAccess.Read);
				fs.Seek(LEN_CIHEAD, SeekOrigin.Begin);
				fs.Read(ciItemBuffer, 0, LEN_CIITEM);
				fs.Close();
			}catch{
				return null;
			}
			CiItem ci = new CiItem();
			ci.SetByteData(ciItemBuffer);
			// A first item whose type is not an image gives null, the same as a read failure, so
			// callers cannot tell the two apart.
			if(IsImageCiType(ci.CiType)){
				return ci;
			}else{
				return null;
			}
		}

		/// <summary>
		/// Mode 0 matches every item, mode 1 only items whose mark is 1, mode 2 only items whose
		/// mark is 0; any other combination, e.g. mode 1 with mark 2, gives false.
		/// </summary>
		public static bool IsMatchMarkAttr(int markmode, short slidemark)
		{
			if(markmode == 0){
				return true;
			}else if(markmode == 1 && slidemark == 1){
				return true;
			}else if(markmode == 2 && slidemark == 0){
				return true;
			}else{
				return false;
			}
		}

		/// <summary>
		/// True after an edit that has not yet been written; loading, writing and Reset set it back
		/// to false.
		/// </summary>
		public bool Touched{
			get{ return m_touched;}
			set{ m_touched = value;}
		}
		/// <summary>
		/// Receives the exception message when WriteCMN fails.
		/// </summary>
		private string m_errmsg = "";

		/// <summary>コンストラクタ</summary>
		public CiData()
		{
			// Fills the slide parameters with fixed defaults, for example a hold time of 300 and
			// gamma 1.0, and sets InternalAudio and InternalVideo to 1.
			Header = new CiHeader();
			Items = new List<CiItem>();
			Header.SlideParam.SlideAuto		= 1;
			Header.SlideParam.SlideLoop		= 0;
			Header.SlideParam.SlideCursor	= 1;
			Header.SlideParam.SlideHoldmsec	= 300;
			Header.SlideParam.SlideCenter	= 1;
			Header.SlideParam.SlideClear	= 1;
			Header.SlideParam.SlideZoom		= 1;
			Header.SlideParam.SlideGamma	= 1.0;
			Header.SlideParam.SlideTopMost	= 0;
			Header.InternalAudio			= 1;
			Header.InternalVideo			= 1;
			Header.InternalVideoViewType	= 0;
			m_touched = false;
		}
		/// <summary>コンストラクタ</summary>
		public CiData(CiHeader.SlideParamStruct def_param)
		{
			// Takes the slide parameters from the caller instead of the fixed defaults; the audio
			// and video fields get the same values as in the parameterless constructor.
			Header = new CiHeader();
			Items = new List<CiItem>();
			Header.SlideParam = def_param;
			Header.InternalAudio			= 1;
			Header.InternalVideo			= 1;
			Header.InternalVideoViewType	= 0;
			m_touched = false;
		}

		/// <summary>Items要素のリセット(空にする). モデル操作では画像削除は行わない</summary>
		public void Reset()
		{
			// Only the item count in the header is reset; all other header fields keep their
			// values.
			Header.Count = 0;
			foreach(CiItem ci in Items){
				if(ci.ThumbBitmap != null){
					ci.ThumbBitmap.Dispose();
				}
				ci.ThumbBitmap = null;
				ci.ThumbBuff = null;
			}
			Items.Clear();
			m_touched = false;
		}

		/// <summary>CMNファイルの全バイトを読み込む</summary>
		/// <param name="cmnfile">ファイルフルパス</param>
		/// <returns>null=読み込みエラーまたはヘッダと要素の長さに合わない/その他=ファイルの内容</returns>
		private static byte[] _ReadCMNFile(string cmnfile)
		{
			// Reads the whole file at once; any exception closes the stream if it was opened and
			// returns null.
			byte[] buff;
			FileStream fs = null;
			BinaryReader br;
			try{
				fs = new FileStream(cmnfile, FileMode.Open, FileAccess.Read);
				br = new BinaryReader(fs);
				buff = br.ReadBytes((int)fs.Length);
				br.Close();
				fs.Close();
			}catch{
				if(fs != null){
					fs.Close();
				}
				return null;
			}
			// A valid file is exactly LEN_CIHEAD plus a whole number of LEN_CIITEM records: 16516
			// bytes is 132 + 2 × 8192 and passes, 132 bytes passes with zero items, and 200 bytes
			// is rejected.
			if(buff.Length < LEN_CIHEAD || (buff.Length - LEN_CIHEAD) % LEN_CIITEM != 0){
				return null;
			}
			return buff;
		}

		/// <summary>
		/// CMNをファイルフルパスを指定して読み込む. モデル操作では画像削除は行わない
		/// </summary>
		/// <param name="cmnfile">ファイルフルパス</param>
		/// <returns>-2=読み込みエラー/-1=cmnfileが見つからない/0=正常読み込み</returns>
		public int LoadCMN(string cmnfile)
		{
			if(!File.Exists(cmnfile)){
				return -1;
			}
			// Items is cleared before reading, so a read error returning -2 leaves the list empty
			// while the header keeps its old values.
			this.Items.Clear();
			byte[] buff = _ReadCMNFile(cmnfile);
			if(buff == null){
				return -2;
			}
			byte[] cihead = new byte[LEN_CIHEAD];
			Array.Copy(buff, 0, cihead, 0, LEN_CIHEAD);
			// Header.Count comes from the header bytes as stored; the loop below does not
			// recompute it from the number of records.
			this.Header.SetByteData(cihead);
			// One buffer is overwritten with each record in turn before that record is parsed.
			byte[] ciitem = new byte[LEN_CIITEM];
			int p = LEN_CIHEAD;
			CiItem itm;
			// The length check in _ReadCMNFile guarantees whole records, so p steps 132, 8324,
			// 16516… and ends exactly at buff.Length.
			while(p < buff.Length){
				Array.Copy(buff, p, ciitem, 0, LEN_CIITEM);
				itm = new CiItem();
				itm.SetByteData(ciitem);
				this.Items.Add(itm);
				p += LEN_CIITEM;
			}
			m_touched = false;
			return 0;
		}

		/// <summary>
		/// CMNを軽量データでファイルフルパスを指定して読み込む. モデル操作では画像削除は行わない
		/// </summary>
		/// <param name="cmnfile">ファイルフルパス</param>
		/// <returns>-2=読み込みエラー/-1=cmnfileが見つからない/0=正常読み込み</returns>
		public int LoadCMNLight(string cmnfile)
		{
			if(!File.Exists(cmnfile)){
				return -1;
			}
			// Same steps as LoadCMN, except each record is parsed with SetByteDataLight.
			this.Items.Clear();
			byte[] buff = _ReadCMNFile(cmnfile);
			if(buff == null){
				return -2;
			}
			byte[] cihead = new byte[LEN_CIHEAD];
			Array.Copy(buff, 0, cihead, 0, LEN_CIHEAD);
			this.Header.SetByteData(cihead);
			byte[] ciitem = new byte[LEN_CIITEM];
			int p = LEN_CIHEAD;
			CiItem itm;
			while(p < buff.Length){
				Array.Copy(buff, p, ciitem, 0, LEN_CIITEM);
				itm = new CiItem();
				itm.SetByteDataLight(ciitem);
				this.Items.Add(itm);
				p += LEN_CIITEM;
			}
			m_touched = false;
			return 0;
		}

		/// <summary>CMNをファイルフルパスを指定して書き出す</summary>
		/// <param name="cmnfile">ファイルフルパス</param>
		/// <returns>-2=書き込みエラー/-1=未準備/0=正常書き込み</returns>
		public int WriteCMN(string cmnfile)
		{
			if(this.Header == null || this.Items == null){
				return -1;
			}
			// Assembles the whole file in memory: header bytes first, then each item's bytes in
			// list order, which becomes the record order on disk.
			List<byte> buff = new List<byte>();
			buff.AddRange(this.Header.GetByteData());
			foreach(CiItem item in this.Items){
				buff.AddRange(item.GetByteData());
			}
			FileStream fs = null;
			BinaryWriter bw;
			try{
				// FileMode.Create truncates an existing file, so the old contents are replaced
				// entirely.
				fs = new FileStream(cmnfile, FileMode.Create, FileAccess.Write);
				bw = new BinaryWriter(fs);
				bw.Write(buff.ToArray());
				bw.Close();
				fs.Close();
			}catch(Exception ex){
				// On failure the touched flag is left as it was, so the data still counts as
				// unsaved.
				m_errmsg = ex.Message;
				if(fs != null){
					fs.Close();
				}
				return -2;
			}
			m_touched = false;
			return 0;
		}
		
		/// <summary>CiItemインデックスのItemsを指定区間取得する</summary>
		/// <param name="left_index">左端アイテムインデックス</param>
		/// <param name="right_index">右端アイテムインデックス</param>
		/// <returns>取得した区間分のCiItem配列</returns>
		public CiItem[] GetCiItems(int left_index, int right_index)
		{
			// A negative left index returns null; a right index below zero or equal to left
			// selects just the item at left.
			if(left_index < 0){
				return null;
			}
			if(right_index < 0 || left_index == right_index){
				if(left_index >= 0 && left_index < Items.Count){
					CiItem[] ret1 = new CiItem[1];
					ret1[0] = Items[left_index];
					return ret1;
				}
			}
			// Both indices must be below Items.Count, otherwise the list indexer throws.
			if(left_index < right_index){
				CiItem[] ret2 = new CiItem[right_index - left_index + 1];
				int idr2 = 0;
				for(int i=left_index;i<=right_index;i++){
					ret2[idr2++] = Items[i];
				}
				return ret2;
			}else{
				// When left is greater than right the range wraps: with 5 items, left 3 and right
				// 1 give 5 − 3 + 1 + 1 = 4 items, in the order 3, 4, 0, 1.
				CiItem[] ret3 = new CiItem[Items.Count - left_index + right_index + 1];
				int idr3 = 0;
				for(int i=left_index;i<Items.Count;i++){
					ret3[idr3++] = Items[i];
				}
				for(int i=0;i<=right_index;i++){
					ret3[idr3++] = Items[i];
				}
				return ret3;
			}
		}

		/// <summary>Items要素にCiItemを追加する</summary>
		/// <returns>追加後のItems要素数</returns>
		public int AddCiItem(CiItem ci)
		{
			// Builds the thumbnail bitmap from ThumbBuff when the item has thumbnail bytes but no
			// bitmap yet.
			if(ci.ThumbBitmap == null && ci.ThumbLeng > 0){
				ci.ThumbBitmap = CiImaging.LoadThumbBitmap(ci.ThumbBuff);
			}
			
			//コメントが未設定の場合の処理
			if(ci.CiType == CiTypes.FF_CAT && ci.Comment == ""){
				ci.Comment = Path.GetFileNameWithoutExtension(ci.OriginalFilename);
			}else if(ci.CiType == CiTypes.FF_MP3 && ci.Comment == ""){
				ID3Tag tag = CiID3Tag.GetID3Tag(ci.OriginalFilename);
				ci.Comment = tag.Artist_and_Song_Name();
			}else if(ci.CiType == CiTypes.FF_MIDI && ci.Comment == ""){
				string tag = CiSMFTag.GetSMFTag(ci.OriginalFilename);
				ci.Comment = tag.Trim();
			}

			Items.Add(ci);
			// The ushort cast means a count above 65535 wraps around.
			Header.Count = (ushort)Items.Count;
			m_touched = true;
			return Items.Count;
		}

		/// <summary>Items要素にCiItemを挿入する</summary>
		/// <returns>挿入後のItems要素数</returns>
		public int InsertCiItem(int index, CiItem ci)
		{
			// Unlike AddCiItem, an empty comment is not filled in here; index may range from 0 to
			// Items.Count, as List.Insert allows.
			if(ci.ThumbBitmap == null && ci.ThumbLeng > 0){
				ci.ThumbBitmap = CiImaging.LoadThumbBitmap(ci.ThumbBuff);
			}
			Items.Insert(index, ci);
			Header.Count = (ushort)Items.Count;
			m_touched = true;
			return Items.Count;
		}
		
		/// <summary>CiItemたちのindex番目CiItemの削除</summary>
		/// <param name="index">インデックス</param>
		/// <returns>削除後のsource要素数</returns>
		public int RemoveCiItem(int index)
		{
			CiItem ci = Items[index];
			// The thumbnail bitmap is disposed before removal; ThumbBuff stays with the item.
			if(ci.ThumbBitmap != null){
				ci.ThumbBitmap.Dispose();
				ci.ThumbBitmap = null;
			}
			Items.RemoveAt(index);
			m_touched = true;

			Header.Count = (ushort)Items.Count;
			return Items.Count;
		}

		/// <summary>CiItemたちのleft_index番目からright_index番目CiItemの削除</summary>
		/// <param name="left_index">左端アイテムインデックス</param>
		/// <param name="right_index">右端アイテムインデックス</param>
		/// <returns>削除後のsource要素数</returns>
		public int RemoveCiItem(int left_index, int right_index)
		{
			// A right index of -1, or one equal to left, removes only the item at left.
			if((left_index >= 0 && right_index == -1) || left_index == right_index){
				CiItem ci = Items[left_index];
				if(ci.ThumbBitmap != null){
					ci.ThumbBitmap.Dispose();
					ci.ThumbBitmap = null;
				}
				Items.RemoveAt(left_index);
				m_touched = true;
			}else if(left_index < right_index){
				// Removal runs from the highest index down so that each RemoveAt leaves the lower
				// indices still to be visited unchanged.
				for(int i=right_index;i>=left_index;i--){
					CiItem ci = Items[i];
					if(ci.ThumbBitmap != null){
						ci.ThumbBitmap.Dispose();
						ci.ThumbBitmap = null;
					}
					Items.RemoveAt(i);
					m_touched = true;
				}
			}else if(left_index > right_index){
				// Wrapped range: the tail from the end down to left is removed first, which does
				// not shift the head indices, and then the head from right down to 0; with 6
				// items, left 4 and right 1 remove 5, 4, 1 and 0, leaving the old items 2 and 3.
				for(int i=Items.Count-1;i>=left_index;i--){
					CiItem ci = Items[i];
					if(ci.ThumbBitmap != null){
						ci.ThumbBitmap.Dispose();
						ci.ThumbBitmap = null;
					}
					Items.RemoveAt(i);
					m_touched = true;
				}
				for(int i=right_index;i>=0;i--){
					CiItem ci = Items[i];
					if(ci.ThumbBitmap != null){
						ci.ThumbBitmap.Dispose();
						ci.ThumbBitmap = null;
					}
					Items.RemoveAt(i);
					m_touched = true;
				}
			}
			
			Header.Count = (ushort)Items.Count;
			return Items.Count;
		}
		
		/// <summary>SlideMarkにマークが入っているCiItemの削除</summary>
		/// <param name="mark_plane">マーク番号</param>
		/// <returns>削除後のsource要素数</returns>
		public int RemoveCiItemAtMarked(int mark_plane)
		{
			// Walks backwards so that removing an item does not skip the one after it; mark_plane
			// selects which SlideMark entry is tested, and any non-zero value counts as marked.
			for(int i=Items.Count-1;i>=0;i--){
				CiItem ci = Items[i];
				if(ci.SlideMark[mark_plane] != 0){
					if(ci.ThumbBitmap != null){
						ci.ThumbBitmap.Dispose();
						ci.ThumbBitmap = null;
					}
					Items.RemoveAt(i);
					m_touched = true;
				}
			}
			
			Header.Count = (ushort)Items.Count;
			return Items.Count;
		}

		/// <summary>原本ファイル名に基づくファイル削除</summary>
		/// <param name="index">インデックス</param>
		/// <returns>成功/失敗</returns>
		public bool RemoveOriginalFile(int index)
		{
			// Deletes the file on disk only; the item stays in Items. File.Delete does not throw
			// for a file that does not exist, so that case returns true.
			CiItem ci = Items[index];
			string oriFnm = ci.OriginalFilename;
			try{
				File.Delete(oriFnm);
				return true;
			}catch{
				return false;
			}
		}
		/// <summary>原本ファイル名に基づく複数ファイル削除</summary>
		/// <returns>未削除の結果リストを返す</returns>
		public List<ResultNotify> RemoveOriginalFileAtMarked(int mark_plane)
		{
			// Marked items stay in the list; each failed deletion is reported with its Items index
			// and file name, and the more specific exception types are caught before the general
			// one.
			List<ResultNotify> ntfList = new List<ResultNotify>();
			for(int i=0;i<Items.Count;i++){
				CiItem ci = Items[i];
				if(ci.SlideMark[mark_plane] != 0){
					try{
						File.Delete(ci.OriginalFilename);
					}catch(UnauthorizedAccessException){
						ntfList.Add(new ResultNotify("ファイル削除の権限がありません.", i, ci.OriginalFilename));
					}catch(IOException){
						ntfList.Add(new ResultNotify("ファイルが使用中です.", i, ci.OriginalFilename));
					}catch(Exception){
						ntfList.Add(new ResultNotify("ファイルの削除に失敗しました.", i, ci.OriginalFilename));
					}
				}
			}
			return ntfList;
		}
		/// <summary>原本ファイル名を引数と同じに含むか比較</summary>
		/// <returns>含むならtrue/ない場合はfalse</returns>
		public bool ContainOriginalFile(string fnm)
		{
			for(int i=0;i<Items.Count;i++){
				// Compares ignoring case under the current culture, so paths differing only in
				// letter case count as the same.
				if(string.Compare(Items[i].OriginalFilename, fnm, true) == 0){
					return true;
				}
			}
			return false;
		}

		/// <summary>マーク付けされたCiItemの個数を獲る</summary>
		public int GetCountAtMarked(int mark_plane)
		{
			// Counts items whose entry in the given mark plane is non-zero.
			int cnt = 0;
			for(int i=0;i<Items.Count;i++){
				if(Items[i].SlideMark[mark_plane] != 0){
					cnt++;
				}
			}
			return cnt;
		}


		/// <summary>
		/// These three counts use the same type-range tests as IsImageCiType, IsAudioCiType and
		/// IsVideoCiType.
		/// </summary>
		public int GetCountImageItems()
		{
			int cnt = 0;
			for(int i=0;i<Items.Count;i++){
				if(IsImageCiType(Items[i].CiType)){
					cnt++;
				}
			}
			return cnt;
		}
		public int GetCountAudioItems()
		{
			int cnt = 0;
			for(int i=0;i<Items.Count;i++){
				if(IsAudioCiType(Items[i].CiType)){
					cnt++;
				}
			}
			return cnt;
		}
		public int GetCountVideoItems()
		{
			int cnt = 0;
			for(int i=0;i<Items.Count;i++){
				if(IsVideoCiType(Items[i].CiType)){
					cnt++;
				}
			}
			return cnt;
		}


		/// <summary>画像CiItemのみ配列で取得する</summary>
		/// <returns>ItemsのCiItemのうち画像要素を配列にして返す</returns>
		public CiItem[] GetImageItems()
		{
			// Keeps the image items in their current list order.
			List<CiItem> itemLst = new List<CiItem>();
			foreach(CiItem ci in Items){
				if(IsImageCiType(ci.CiType)){
					itemLst.Add(ci);
				}
			}
			return itemLst.ToArray();
		}

		public List<CiItem> GetPlayItems(int left_index, int right_index, int markplane)
		{
			List<CiItem> items = new List<CiItem>();
			// An empty list or a left index outside the list gives an empty result rather than
			// null.
			if(Items.Count == 0 || left_index < 0 || left_index >= Items.Count){
				return items;
			}
			// Unlike GetCiItems, an equal right index means a full cycle starting at left: with 5
			// items and left 2, the order is 2, 3, 4, 0, 1, each entry kept only if it passes the
			// header's mark mode.
			if(right_index == left_index){
				right_index = -1;
			}
			int mode = Header.SlideParam.SlideMarkmode;
			if(right_index < 0){
				for(int i=left_index;i<Items.Count;i++){
					if(IsMatchMarkAttr(mode, Items[i].SlideMark[markplane])){
						items.Add(Items[i]);
					}
				}
				for(int i=0;i<left_index;i++){
					if(IsMatchMarkAttr(mode, Items[i].SlideMark[markplane])){
						items.Add(Items[i]);
					}
				}
				return items;
			}
			
			// Without wrap-around, right_index must be below Items.Count; otherwise the indexer
			// throws.
			if(left_index < right_index){
				for(int i=left_index;i<=right_index;i++){
					if(IsMatchMarkAttr(mode, Items[i].SlideMark[markplane])){
						items.Add(Items[i]);
					}
				}
			}else{
				// Wrapped range: from left to the end, then from 0 through right.
				for(int i=left_index;i<Items.Count;i++){
					if(IsMatchMarkAttr(mode, Items[i].SlideMark[markplane])){
						items.Add(Items[i]);
					}
				}
				for(int i=0;i<=right_index;i++){
					if(IsMatchMarkAttr(mode, Items[i].SlideMark[markplane])){
						items.Add(Items[i]);
					}
				}
			}
			return items;
		}

		/// <summary>Savedインデックスのセーブ. 並び替え操作前に実施しておく</summary>
		public void SaveSortIndex()
		{
			// Records each item's current position in SavedIndex, so that sort type 3 can later
			// restore this order.
			if(Items.Count == 0){
				return;
			}
			ushort saved_cnt = 0;
			foreach(CiItem ci in Items){
				ci.SavedIndex = saved_cnt;
				saved_cnt++;
			}
		}

		/// <summary>Itemの列をソートする. ソート前の並びをSortWorkNoに保存し、同じ値の項目は今の順序を保つ(安定ソート)</summary>
		/// <param name="sort_type">ソートタイプ. 0=>名前(OriginalFilename)/1=>種別(CiType後に作業順)/2=>(コメント後に作業順)/3=>保存順</param>
		/// <param name="sort_order">ソート順. 0=>昇順/1=>降順</param>
		public void Sort(int sort_type, int sort_order, bool ignore_case)
		{
			if(Items.Count == 0){
				return;
			}
			// SortWorkNo holds each item's position before sorting and serves as the tie-breaker
			// for types 1 and 2, because List.Sort is not stable.
			for(int i=0;i<Items.Count;i++){
				Items[i].SortWorkNo = i;
			}
		
			CiItemSort comparer = new CiItemSort(sort_type, sort_order, ignore_case);
			Items.Sort(comparer);
			
			// Set even when the sort leaves the order unchanged.
			m_touched = true;
		}
		
		/// <summary>CMN::ヘッダ長</summary>
		public static int LEN_CIHEAD   = 132;
		/// <summary>CMN::要素長</summary>
		public static int LEN_CIITEM   = 8192;



		/// <summary>CiItemソート向けRule実装クラス</summary>
		class CiItemSort : IComparer<CiItem>
		{
			/// <summary>ソート方法</summary>
			private int  m_sort_type;
			/// <summary>ソート順番</summary>
			private int  m_sort_order;
			/// <summary>ソート時の大文字小文字無視</summary>
			private bool m_ignore_case;

			/// <summary>コンストラク</summary>
			public CiItemSort(int sort_type, int sort_order, bool ignore_case)
			{
				// Keeps the sort settings for use by Compare.
				m_sort_type = sort_type;
				m_sort_order = sort_order;
				m_ignore_case = ignore_case;
			}
		
			/// <summary>ソート比較</summary>
			public int Compare(CiItem x, CiItem y)
			{
				// Tie-breaks on SortWorkNo always use ascending order, so equal items keep their
				// earlier relative order even in a descending sort; types 0 and 3 have no
				// tie-breaker, and an unknown type treats every pair as equal.
				switch(m_sort_type){
					case 0:
						return _SortByStr(x.OriginalFilename, y.OriginalFilename, m_sort_order);
					case 1:{
						int ret = _SortByVal((int)x.CiType, (int)y.CiType, m_sort_order);
						if(ret != 0)	return ret;
						return _SortByVal(x.SortWorkNo, y.SortWorkNo, 0);	//作業用の元の番号を参照し安定ソートを保持
					}
					case 2:{
						int ret = _SortByStr(x.Comment, y.Comment, m_sort_order);
						if(ret != 0)	return ret;
						return _SortByVal(x.SortWorkNo, y.SortWorkNo, 0);	//作業用の元の番号を参照し安定ソートを保持
					}
					case 3:
						return _SortByVal(x.SavedIndex, y.SavedIndex, m_sort_order);
					default:
						return 0;
				}
			}
			
			/// <summary>str1,str2の添字に基づくソート比較</summary>
			/// <returns>1=str1が大きいとみなす/0=同じとみなす/-1=str2が大きいとみなす</returns>
			private int _SortByStr(string str1, string str2, int order)
			{
				// String comparison under the current culture, case-insensitive when m_ignore_case
				// is set; a null string sorts before any other string. Any non-zero order negates
				// the result.
				int ret = string.Compare(str1, str2, m_ignore_case);
				if(order == 0){
					return ret;
				}else{
					return -ret;
				}
			}
			/// <summary>value1,value2の添字に基づくソート比較</summary>
			/// <returns>1=value1が大きいとみなす/0=同じとみなす/-1=value2が大きいとみなす</returns>
			private int _SortByVal(int value1, int value2, int order)
			{
				// Order 0 is ascending and any other value descending: value1 3, value2 5 with
				// order 1 returns 1, so 3 sorts after 5.
				if(value1 < value2){
					if(order != 0){
						return 1;
					}else{
						return -1;
					}
				}else if(value1 > value2){
					if(order != 0){
						return -1;
					}else{
						return 1;
					}
				}
				return 0;
			}
		}

	}
}
