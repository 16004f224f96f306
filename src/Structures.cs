/*
 * Holds two small value carriers: AddSpec pairs a catalog type with a file name, and ResultNotify
 * keeps a message, an index and a file name that its constructor sets once and that are only read
 * afterwards.
 */
using System;

namespace Priverix
{
	/// <summary>
	/// AddSpec 構造体
	/// </summary>
	public struct AddSpec
	{
		public CiTypes CiType;
		public string Filename;

		public AddSpec(CiTypes citype, string filenm)
		{
			CiType = citype;
			Filename = filenm;
		}
	}

	public class ResultNotify
	{
		private string m_notifymsg;
		public string Message
		{
			get
			{
				return m_notifymsg;
			}
		}
		
		private int m_index;
		public int Index
		{
			get
			{
				return m_index;
			}
		}

		private string m_orgfilenm;
		public string OriginalFilename
		{
			get
			{
				return m_orgfilenm;
			}
		}

		public ResultNotify(string message, int index, string filenm)
		{
			m_notifymsg = message;
			m_index = index;
			m_orgfilenm = filenm;
		}
	}
}
