/*
 * Reads and writes a trophy pack in two forms: a binary stream holding magic "TRPK", an int
 * version, the 104 header bytes, the set's texts, each group's texts and trophies, then the icons;
 * and an XML description of the same content with byte arrays in Base64. Each writer walks the
 * set, groups, trophies and icons in that order, and its reader rebuilds them in the same order,
 * turning the format errors it catches into InvalidDataException. Check reads a pack and reports
 * unreadable input and content problems as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

/// <summary>A node's texts: its name and details in the default language and in each language the pack has.</summary>
public class TrophyTexts
{
	public string Name = "";
	public string Description = "";
	/// <summary>
	/// Keyed by language index, each value a two-element array of name then details; the sorted
	/// order makes both writers emit languages in ascending index.
	/// </summary>
	public readonly SortedDictionary<int, string[]> Localized = new SortedDictionary<int, string[]>();
}

public class PackTrophy
{
	/// <summary>The trophy's bytes after its texts: hidden (+20), grade (+24), platinum link (+28).</summary>
	public byte[] Fields = new byte[12];
	public TrophyTexts Texts = new TrophyTexts();
	/// <summary>
	/// Reads the int at index 4, the native trophy's +24 less the 20-byte node start, in the
	/// machine's byte order; on a little-endian machine bytes 03 00 00 00 there give 3.
	/// </summary>
	public int Grade { get { return BitConverter.ToInt32(Fields, 4); } }
	/// <summary>
	/// Only byte 0, the native +20, counts: any nonzero value there means hidden.
	/// </summary>
	public bool Hidden { get { return Fields[0] != 0; } }

	private static readonly string[] Grades = { "Gold", "Silver", "Bronze", "Platinum" };

	public static string GradeName(int grade)
	{
		// Out-of-range grades such as -1 or 4 give "?" instead of throwing.
		return grade >= 0 && grade < Grades.Length ? Grades[grade] : "?";
	}
}

public class PackGroup
{
	public TrophyTexts Texts = new TrophyTexts();
	public readonly List<PackTrophy> Trophies = new List<PackTrophy>();
}

/// <summary>
/// The trophy pack (.trp): "TRPK", the version, the set's 104 header bytes and texts, each group
/// with its texts and trophies, then the icons (target name and bytes). The description file is
/// the same pack as XML. One reader and one writer for each.
/// </summary>
public class TrophyPack
{
	public const int HeaderSize = 104;
	public byte[] Header = new byte[HeaderSize];
	public TrophyTexts Texts = new TrophyTexts();
	public readonly List<PackGroup> Groups = new List<PackGroup>();
	/// <summary>
	/// Keyed by icon target name; a target repeated in the input keeps the last bytes read, and the
	/// writers emit targets in sorted order.
	/// </summary>
	public readonly SortedDictionary<string, byte[]> Icons = new SortedDictionary<string, byte[]>();

	public IEnumerable<PackTrophy> Trophies
	{
		get { return Groups.SelectMany(g => g.Trophies); }
	}

	/// <summary>
	/// Writes name, details, the language count, then language, name and details for each entry;
	/// BinaryWriter prefixes each string with its UTF-8 byte length, so an empty name costs one
	/// byte.
	/// </summary>
	private void WriteTexts(BinaryWriter w, TrophyTexts t)
	{
		w.Write(t.Name);
		w.Write(t.Description);
		w.Write(t.Localized.Count);
		foreach (KeyValuePair<int, string[]> l in t.Localized)
		{
			w.Write(l.Key);
			w.Write(l.Value[0]);
			w.Write(l.Value[1]);
		}
	}

	private static TrophyTexts ReadTexts(BinaryReader r)
	{
		TrophyTexts t = new TrophyTexts { Name = r.ReadString(), Description = r.ReadString() };
		int count = r.ReadInt32();
		for (int i = 0; i < count; i++)
			t.Localized[r.ReadInt32()] = new[] { r.ReadString(), r.ReadString() };
		return t;
	}

	public void Write(string path, int version)
	{
		using (BinaryWriter w = new BinaryWriter(File.Create(path), Encoding.UTF8))
		{
			w.Write(Encoding.ASCII.GetBytes("TRPK"));
			w.Write(version);
			// With no groups, texts or icons the file is 4 + 4 + 104 + 6 + 4 + 4 = 126 bytes, the
			// 6 being two empty strings and a zero language count.
			w.Write(Header);
			WriteTexts(w, Texts);
			w.Write(Groups.Count);
			foreach (PackGroup g in Groups)
			{
				WriteTexts(w, g.Texts);
				w.Write(g.Trophies.Count);
				foreach (PackTrophy t in g.Trophies)
				{
					w.Write(t.Fields);
					WriteTexts(w, t.Texts);
				}
			}
			w.Write(Icons.Count);
			foreach (KeyValuePair<string, byte[]> icon in Icons)
			{
				w.Write(icon.Key);
				w.Write(icon.Value.Length);
				w.Write(icon.Value);
			}
		}
	}

	/// <summary>Reads a pack; an InvalidDataException when it is not one or is cut short.</summary>
	public static TrophyPack Read(string path)
	{
		using (BinaryReader r = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
		{
			// Short reads surface as EndOfStreamException and a negative length as
			// ArgumentOutOfRangeException from ReadBytes; both become InvalidDataException, so
			// callers catch one type.
			try
			{
				// ReadBytes returns fewer bytes at end of stream, so a two-byte file fails this
				// comparison and reports "not a trophy pack" rather than truncation.
				if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "TRPK")
					throw new InvalidDataException("not a trophy pack");
				r.ReadInt32();
				TrophyPack pack = new TrophyPack();
				pack.Header = Exactly(r, HeaderSize);
				pack.Texts = ReadTexts(r);
				int groups = r.ReadInt32();
				for (int g = 0; g < groups; g++)
				{
					PackGroup group = new PackGroup { Texts = ReadTexts(r) };
					int trophies = r.ReadInt32();
					for (int t = 0; t < trophies; t++)
						group.Trophies.Add(new PackTrophy { Fields = Exactly(r, 12), Texts = ReadTexts(r) });
					pack.Groups.Add(group);
				}
				int icons = r.ReadInt32();
				for (int i = 0; i < icons; i++)
					pack.Icons[r.ReadString()] = Exactly(r, r.ReadInt32());
				// Requires the last icon to end the file exactly, so trailing bytes are rejected
				// rather than ignored.
				if (r.BaseStream.Position != r.BaseStream.Length)
					throw new InvalidDataException("unexpected data after the last icon");
				return pack;
			}
			catch (EndOfStreamException)
			{
				throw new InvalidDataException("truncated trophy pack");
			}
			catch (ArgumentOutOfRangeException)
			{
				throw new InvalidDataException("broken trophy pack");
			}
		}
	}

	/// <summary>
	/// ReadBytes returns a short array at end of stream instead of throwing; raising
	/// EndOfStreamException sends that case to the truncation message.
	/// </summary>
	private static byte[] Exactly(BinaryReader r, int count)
	{
		byte[] bytes = r.ReadBytes(count);
		if (bytes.Length != count)
			throw new EndOfStreamException();
		return bytes;
	}

	private static XElement TextsElement(string name, TrophyTexts t)
	{
		return new XElement(name, new XAttribute("name", t.Name), new XAttribute("details", t.Description),
			t.Localized.Select(l => new XElement("text", new XAttribute("language", l.Key), new XAttribute("name", l.Value[0]), new XAttribute("details", l.Value[1]))));
	}

	private static TrophyTexts ReadTexts(XElement e)
	{
		// Missing name or details on the element default to "", but missing ones on a text child
		// stay null; a missing or non-numeric language throws ArgumentNullException or
		// FormatException, which ReadDescription converts.
		TrophyTexts t = new TrophyTexts { Name = (string)e.Attribute("name") ?? "", Description = (string)e.Attribute("details") ?? "" };
		foreach (XElement l in e.Elements("text"))
			t.Localized[(int)l.Attribute("language")] = new[] { (string)l.Attribute("name"), (string)l.Attribute("details") };
		return t;
	}

	/// <summary>The description file: the same pack as XML.</summary>
	public void WriteDescription(string path, int version)
	{
		XElement set = TextsElement("set", Texts);
		set.Add(new XAttribute("version", version), new XAttribute("header", Convert.ToBase64String(Header)));
		foreach (PackGroup g in Groups)
		{
			XElement group = TextsElement("group", g.Texts);
			foreach (PackTrophy t in g.Trophies)
			{
				XElement trophy = TextsElement("trophy", t.Texts);
				trophy.Add(new XAttribute("fields", Convert.ToBase64String(t.Fields)));
				group.Add(trophy);
			}
			set.Add(group);
		}
		foreach (KeyValuePair<string, byte[]> icon in Icons)
			set.Add(new XElement("icon", new XAttribute("target", icon.Key), Convert.ToBase64String(icon.Value)));
		new XDocument(set).Save(path);
	}

	public static TrophyPack ReadDescription(string path)
	{
		try
		{
			XElement set = XDocument.Load(path).Root;
			if (set.Name != "set")
				throw new InvalidDataException("not a trophy description file");
			TrophyPack pack = new TrophyPack { Texts = ReadTexts(set), Header = Convert.FromBase64String((string)set.Attribute("header")) };
			// For example a header of "AAAA" decodes to 3 bytes and is refused.
			if (pack.Header.Length != HeaderSize)
				throw new InvalidDataException("broken set header");
			foreach (XElement g in set.Elements("group"))
			{
				PackGroup group = new PackGroup { Texts = ReadTexts(g) };
				foreach (XElement t in g.Elements("trophy"))
					group.Trophies.Add(new PackTrophy { Texts = ReadTexts(t), Fields = Convert.FromBase64String((string)t.Attribute("fields")) });
				pack.Groups.Add(group);
			}
			foreach (XElement icon in set.Elements("icon"))
				pack.Icons[(string)icon.Attribute("target")] = Convert.FromBase64String(icon.Value);
			return pack;
		}
		catch (Exception e) when (e is XmlException || e is FormatException || e is ArgumentException || e is NullReferenceException)
		{
			throw new InvalidDataException(e.Message);
		}
	}

	/// <summary>What a check of the pack finds: no groups, grades out of range, nameless trophies, a second platinum.</summary>
	public static List<string> Check(string path)
	{
		List<string> findings = new List<string>();
		TrophyPack pack;
		try
		{
			pack = Read(path);
		}
		catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
		{
			findings.Add("Unreadable trophy pack: " + e.Message);
			return findings;
		}
		if (pack.Groups.Count == 0)
			findings.Add("The pack has no groups");
		// Zero-based across all groups and printed with three digits, so the fifth trophy overall,
		// even when it sits in a second group, is "Trophy 004".
		int number = 0;
		foreach (PackTrophy t in pack.Trophies)
		{
			if (t.Grade < 0 || t.Grade > 3)
				findings.Add(string.Format("Trophy {0:D3}: grade {1} out of range", number, t.Grade));
			if (t.Texts.Name.Length == 0)
				findings.Add(string.Format("Trophy {0:D3}: no name", number));
			number++;
		}
		if (pack.Trophies.Count(t => t.Grade == 3) > 1)
			findings.Add("More than one platinum trophy");
		return findings;
	}
}
