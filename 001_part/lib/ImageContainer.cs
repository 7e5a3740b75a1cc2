using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The one container the package (.pkg) and ISO images (.iso, .ciso) are written in, and that
/// the checker, burn and copy read: a header (content id, project type, options, passcode
/// fingerprint), the build info text and master data ID, the file table, the file data (deflated
/// where compressed) and a SHA-256 digest of all that precedes it (zero when the digest was skipped).
/// </summary>
public class ImageContainer
{
	public const uint OptionCompress = 0x01, OptionSparse = 0x02, OptionSkipDigest = 0x04, OptionModifiable = 0x08,
		OptionRegion = 0x10, OptionMoveOuter = 0x20, OptionReserveLarge = 0x40, OptionDeleteRedundant = 0x80, OptionSubmission = 0x100,
		OptionBuildInfo = 0x200;
	/// <summary>The options' names, one a bit from the lowest.</summary>
	public static readonly string[] OptionNames = { "compressed", "sparse", "digest skipped", "modifiable", "region",
		"components at the outer edge", "reserved for a large package", "redundant files deleted", "submission", "build info" };
	private static readonly byte[] Magic = Encoding.ASCII.GetBytes("CNTR");
	private const int HeaderSize = 108;

	public class Entry
	{
		public string Path;
		public long Offset;
		public long StoredLength;
		public long Length;
		public bool Compressed;
		public DateTime Modified;
		/// <summary>Where a new entry's bytes come from: a file, or the bytes themselves.</summary>
		public string SourcePath;
		public byte[] Data;
	}

	public int Type;
	public uint Options;
	public string ContentId = "";
	public string Fingerprint = "";
	public string BuildInfo = "";
	public string Mdid = "";
	public readonly List<Entry> Entries = new List<Entry>();

	public bool IsIso
	{
		get { return Type < 9 || Type > 15; }
	}

	/// <summary>Writes the container with its entries' source files; the file is made only once they are all read.</summary>
	public void Write(string path)
	{
		File.WriteAllBytes(path, ToArray());
	}

	/// <summary>The container's bytes, with its entries' source files.</summary>
	public byte[] ToArray()
	{
		using (MemoryStream file = new MemoryStream())
		{
			BinaryWriter w = new BinaryWriter(file);
			MemoryStream data = new MemoryStream();
			foreach (Entry e in Entries)
			{
				byte[] bytes = e.Data ?? File.ReadAllBytes(e.SourcePath);
				e.Length = bytes.Length;
				e.Offset = data.Length;
				if (e.Compressed)
				{
					using (DeflateStream deflate = new DeflateStream(data, CompressionMode.Compress, true))
						deflate.Write(bytes, 0, bytes.Length);
				}
				else
				{
					data.Write(bytes, 0, bytes.Length);
				}
				e.StoredLength = data.Length - e.Offset;
			}
			MemoryStream table = new MemoryStream();
			BinaryWriter t = new BinaryWriter(table);
			t.Write(BuildInfo ?? "");
			t.Write(Mdid ?? "");
			foreach (Entry e in Entries)
			{
				byte[] name = Encoding.UTF8.GetBytes(e.Path);
				t.Write((ushort)name.Length);
				t.Write(name);
				t.Write(e.Offset);
				t.Write(e.StoredLength);
				t.Write(e.Length);
				t.Write(e.Compressed ? 1 : 0);
				t.Write(e.Modified.Ticks);
			}
			w.Write(Magic);
			w.Write(1);
			w.Write(Type);
			w.Write(Options);
			w.Write(Fixed(ContentId, 48));
			w.Write(Fixed(Fingerprint, 32));
			w.Write(Entries.Count);
			w.Write((long)(HeaderSize + table.Length));
			w.Write(table.ToArray());
			w.Write(data.ToArray());
			w.Flush();
			byte[] digest = new byte[32];
			if ((Options & OptionSkipDigest) == 0)
			{
				file.Position = 0;
				digest = SHA256.Create().ComputeHash(file);
			}
			file.Position = file.Length;
			file.Write(digest, 0, digest.Length);
			return file.ToArray();
		}
	}

	private static byte[] Fixed(string text, int size)
	{
		byte[] result = new byte[size];
		byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
		Array.Copy(bytes, result, Math.Min(bytes.Length, size));
		return result;
	}

	private static string Unfixed(byte[] bytes)
	{
		return Encoding.UTF8.GetString(bytes).TrimEnd('\0');
	}

	/// <summary>Reads the header and file table; an InvalidDataException when the layout is broken.</summary>
	public static ImageContainer Read(string path)
	{
		using (BinaryReader r = new BinaryReader(File.OpenRead(path)))
		{
			try
			{
				long length = r.BaseStream.Length;
				if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "CNTR" || r.ReadInt32() != 1)
					throw new InvalidDataException("not an image file");
				ImageContainer c = new ImageContainer();
				c.Type = r.ReadInt32();
				c.Options = r.ReadUInt32();
				c.ContentId = Unfixed(r.ReadBytes(48));
				c.Fingerprint = Unfixed(r.ReadBytes(32));
				int count = r.ReadInt32();
				long dataStart = r.ReadInt64();
				c.BuildInfo = r.ReadString();
				c.Mdid = r.ReadString();
				for (int i = 0; i < count; i++)
				{
					Entry e = new Entry();
					e.Path = Encoding.UTF8.GetString(r.ReadBytes(r.ReadUInt16()));
					e.Offset = dataStart + r.ReadInt64();
					e.StoredLength = r.ReadInt64();
					e.Length = r.ReadInt64();
					e.Compressed = r.ReadInt32() != 0;
					e.Modified = new DateTime(r.ReadInt64());
					if (e.Offset < dataStart || e.StoredLength < 0 || e.Offset + e.StoredLength > length - 32)
						throw new InvalidDataException("file table points outside the data: " + e.Path);
					c.Entries.Add(e);
				}
				if (r.BaseStream.Position != dataStart)
					throw new InvalidDataException("file table length does not match");
				return c;
			}
			catch (EndOfStreamException)
			{
				throw new InvalidDataException("truncated image file");
			}
			catch (ArgumentException e)
			{
				throw new InvalidDataException(e.Message);
			}
		}
	}

	/// <summary>Whether the stored digest matches the file (true when the digest was skipped).</summary>
	public bool DigestMatches(string path)
	{
		using (FileStream file = File.OpenRead(path))
		{
			byte[] stored = new byte[32];
			file.Position = file.Length - 32;
			file.Read(stored, 0, 32);
			if ((Options & OptionSkipDigest) != 0)
				return true;
			file.Position = 0;
			byte[] body = new byte[file.Length - 32];
			file.Read(body, 0, body.Length);
			byte[] digest = SHA256.Create().ComputeHash(body);
			return Convert.ToBase64String(digest) == Convert.ToBase64String(stored);
		}
	}

	/// <summary>The bytes of an entry.</summary>
	public byte[] ReadEntry(string path, Entry e)
	{
		MemoryStream result = new MemoryStream();
		using (Stream section = NativeStream.OfFile(path, e.Offset, e.StoredLength))
		using (Stream data = e.Compressed ? new DeflateStream(section, CompressionMode.Decompress) : section)
			data.CopyTo(result);
		return result.ToArray();
	}
}
