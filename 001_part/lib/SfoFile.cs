using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// The parameter file (.sfo): a header, one index entry a key (key offset, format, used length,
/// maximum length, data offset), the key table and the data table. Keys are kept in ascending order.
/// </summary>
public class SfoFile
{
	public const uint Magic = 0x46535000;   // "\0PSF"
	public const uint Version = 0x00000101;

	public class Entry
	{
		public string Key;
		public ushort Format;
		public int Length;
		public int MaxLength;
		public byte[] Data;

		/// <summary>The value as the editor shows it: a number, or text with CRLF line ends.</summary>
		public string Text
		{
			get
			{
				if (Format == CgiMain.FormatInt32)
				{
					return BitConverter.ToUInt32(Data, 0).ToString();
				}
				return Encoding.UTF8.GetString(Data, 0, Length).TrimEnd('\0').Replace("\n", "\r\n");
			}
		}

		/// <summary>A text holding more than one NUL-terminated string.</summary>
		public bool IsStringArray
		{
			get { return Format == CgiMain.FormatUtf8 && Text.IndexOf('\0') >= 0; }
		}
	}

	public readonly List<Entry> Entries = new List<Entry>();

	/// <summary>Adds an entry from the editor's text; false when the value does not fit its format or length.</summary>
	public bool Add(string key, ushort format, int maxLength, string text)
	{
		Entry e = new Entry { Key = key, Format = format, MaxLength = maxLength };
		if (format == CgiMain.FormatInt32)
		{
			uint value;
			if (!uint.TryParse(text, out value))
			{
				return false;
			}
			e.Data = BitConverter.GetBytes(value);
			e.Length = e.MaxLength = 4;
		}
		else
		{
			byte[] bytes = Encoding.UTF8.GetBytes((text ?? "").Replace("\r\n", "\n") + "\0");
			if (bytes.Length > maxLength)
			{
				return false;
			}
			e.Data = bytes;
			e.Length = bytes.Length;
		}
		Entries.Add(e);
		return true;
	}

	/// <summary>Reads a parameter file; null, with the reason, when it can't be read or is not one.</summary>
	public static SfoFile TryRead(string path, out string error)
	{
		error = null;
		try
		{
			return Read(path);
		}
		catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException || e is ArgumentException)
		{
			error = e.Message;
			return null;
		}
	}

	public static SfoFile Read(string path)
	{
		byte[] b = File.ReadAllBytes(path);
		if (b.Length < 20 || BitConverter.ToUInt32(b, 0) != Magic)
		{
			throw new InvalidDataException("not a parameter file");
		}
		int keyTable = BitConverter.ToInt32(b, 8);
		int dataTable = BitConverter.ToInt32(b, 12);
		int count = BitConverter.ToInt32(b, 16);
		if (count < 0 || 20 + count * 16 > b.Length || keyTable > b.Length || dataTable > b.Length)
		{
			throw new InvalidDataException("broken index");
		}
		SfoFile sfo = new SfoFile();
		for (int i = 0; i < count; i++)
		{
			int at = 20 + i * 16;
			Entry e = new Entry();
			int keyAt = keyTable + BitConverter.ToUInt16(b, at);
			int keyEnd = Array.IndexOf(b, (byte)0, keyAt);
			e.Format = BitConverter.ToUInt16(b, at + 2);
			e.Length = BitConverter.ToInt32(b, at + 4);
			e.MaxLength = BitConverter.ToInt32(b, at + 8);
			int dataAt = dataTable + BitConverter.ToInt32(b, at + 12);
			if (keyEnd < 0 || e.Length < 0 || e.Length > e.MaxLength || dataAt + e.MaxLength > b.Length)
			{
				throw new InvalidDataException("broken entry");
			}
			e.Key = Encoding.UTF8.GetString(b, keyAt, keyEnd - keyAt);
			e.Data = new byte[e.MaxLength];
			Array.Copy(b, dataAt, e.Data, 0, e.MaxLength);
			sfo.Entries.Add(e);
		}
		return sfo;
	}

	public void Write(string path)
	{
		Entries.Sort((x, y) => string.CompareOrdinal(x.Key, y.Key));
		MemoryStream keys = new MemoryStream();
		MemoryStream data = new MemoryStream();
		MemoryStream index = new MemoryStream();
		BinaryWriter iw = new BinaryWriter(index);
		foreach (Entry e in Entries)
		{
			iw.Write((ushort)keys.Length);
			iw.Write(e.Format);
			iw.Write(e.Length);
			iw.Write(e.MaxLength);
			iw.Write((int)data.Length);
			byte[] k = Encoding.UTF8.GetBytes(e.Key + "\0");
			keys.Write(k, 0, k.Length);
			byte[] d = new byte[e.MaxLength];
			Array.Copy(e.Data, d, Math.Min(e.Data.Length, d.Length));
			data.Write(d, 0, d.Length);
		}
		while (keys.Length % 4 != 0)
		{
			keys.WriteByte(0);
		}
		int keyTable = 20 + (int)index.Length;
		using (BinaryWriter w = new BinaryWriter(File.Create(path)))
		{
			w.Write(Magic);
			w.Write(Version);
			w.Write(keyTable);
			w.Write(keyTable + (int)keys.Length);
			w.Write(Entries.Count);
			w.Write(index.ToArray());
			w.Write(keys.ToArray());
			w.Write(data.ToArray());
		}
	}
}
