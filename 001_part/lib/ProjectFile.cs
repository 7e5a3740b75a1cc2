/*
 * Writes a Project to an XML tree rooted at "project" (volume, chunks, components, layout and the
 * entry tree) and reads it back into a new Project. A chunk definition holds only the "chunks"
 * element. Save and SaveChunks share ChunksElement. Load and LoadChunks share Read, which checks
 * the root name, and ReadChunks. Load builds the Project from its type and flag before anything
 * else, so the constructor's defaults (the number of MDID slots, and a package's first chunk and
 * scenario) are in place before the file's values go over them.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

/// <summary>
/// The project file (.gp4) and the chunk definition (.xml): plain XML of what the project model
/// holds. One reader and one writer for each.
/// </summary>
public static class ProjectFile
{
	public static void Save(Project project, string path)
	{
		// The root entry is written as a "dir" element named "". Load reads only that element's
		// children, so the root's own attributes are not read back.
		new XDocument(new XElement("project",
			new XAttribute("type", project.Type), new XAttribute("flag", project.Flag),
			new XElement("volume", new XAttribute("content-id", project.ContentId), new XAttribute("passcode", project.Passcode),
				Array.ConvertAll(project.Mdids, m => new XElement("mdid", m))),
			ChunksElement(project),
			new XElement("components", new XAttribute("outer", project.ComponentsOuter), project.Components.Select(c =>
				new XElement("component", new XAttribute("project", c.IsProject), new XAttribute("layer", c.Layer), c.Path))),
			new XElement("layout", new XAttribute("aligned-zones", string.Join(" ", project.AlignedZones)), project.LayoutOrder.Select(p => new XElement("file", p))),
			EntryElement(project.Root))).Save(path);
	}

	public static void SaveChunks(Project project, string path)
	{
		new XDocument(ChunksElement(project)).Save(path);
	}

	/// <summary>Reads a project file; an InvalidDataException when it is not one.</summary>
	public static Project Load(string path)
	{
		XElement root = Read(path, "project");
		// Type and flag are required: without one of them the explicit XAttribute cast throws
		// ArgumentNullException rather than InvalidDataException.
		Project project = new Project((int)root.Attribute("type"), (uint)root.Attribute("flag"));
		XElement volume = root.Element("volume");
		if (volume != null)
		{
			project.ContentId = (string)volume.Attribute("content-id") ?? "";
			project.Passcode = (string)volume.Attribute("passcode") ?? "";
			// The number of MDID slots comes from the type and flag, not from the file. Extra mdid
			// elements are dropped, and slots with no element stay "".
			int disc = 0;
			foreach (XElement mdid in volume.Elements("mdid"))
				if (disc < project.Mdids.Length)
					project.Mdids[disc++] = mdid.Value;
		}
		// With no chunks element, ReadChunks returns at once and the constructor's chunk and
		// scenario defaults stay.
		ReadChunks(project, root.Element("chunks"));
		XElement components = root.Element("components");
		if (components != null)
		{
			// Once a components element is present, its outer attribute and each component's
			// project and layer attributes are required.
			project.ComponentsOuter = (bool)components.Attribute("outer");
			foreach (XElement c in components.Elements("component"))
				project.Components.Add(new ProjectComponent { IsProject = (bool)c.Attribute("project"), Layer = (int)c.Attribute("layer"), Path = c.Value });
		}
		XElement layout = root.Element("layout");
		if (layout != null)
		{
			project.LayoutOrder.AddRange(layout.Elements("file").Select(f => f.Value));
			// The aligned zones are written as space-separated integers; int.Parse throws on
			// anything else.
			foreach (string zone in ((string)layout.Attribute("aligned-zones") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				project.AlignedZones.Add(int.Parse(zone));
		}
		XElement tree = root.Element("dir");
		if (tree != null)
			ReadEntries(project.Root, tree);
		return project;
	}

	/// <summary>A new application package project holding the definition's chunks.</summary>
	public static Project LoadChunks(string path)
	{
		// Type 9 falls in the package range (9 to 15) and flag 0 sets no disc bits, so the
		// constructor makes no MDID slots and a default chunk and scenario that the definition's
		// values replace.
		Project project = new Project(9, 0);
		ReadChunks(project, Read(path, "chunks"));
		return project;
	}

	private static XElement Read(string path, string rootName)
	{
		XElement root;
		try
		{
			root = XDocument.Load(path).Root;
		}
		catch (XmlException e)
		{
			// Only malformed XML becomes InvalidDataException; file-access exceptions from
			// XDocument.Load pass through unchanged.
			throw new InvalidDataException(e.Message);
		}
		// The comparison is against a namespace-free name, so a root element in any namespace is
		// refused.
		if (root.Name != rootName)
			throw new InvalidDataException("not a " + rootName + " file");
		return root;
	}

	private static XElement ChunksElement(Project project)
	{
		XElement chunks = new XElement("chunks", new XAttribute("count", project.ChunkCount),
			new XAttribute("languages", Hex(project.SupportedLanguages)), new XAttribute("default-language", project.DefaultLanguage),
			new XAttribute("default-scenario", project.DefaultScenario));
		foreach (ProjectChunk chunk in project.Chunks)
		{
			chunks.Add(new XElement("chunk", new XAttribute("id", chunk.Id), new XAttribute("label", chunk.Label),
				new XAttribute("location", chunk.Location), new XAttribute("used", chunk.IsUsed), new XAttribute("slot", chunk.ScenarioSlot),
				new XAttribute("kind", chunk.Kind), new XAttribute("languages", Hex(chunk.Languages))));
		}
		foreach (ChunkInfoDialog.ScenarioInfo s in project.Scenarios)
		{
			XElement scenario = new XElement("scenario", new XAttribute("type", s.ScenarioType), new XAttribute("label", s.Label),
				new XAttribute("initial-chunks", s.InitialChunks), new XAttribute("disc-type", s.DiscType),
				new XAttribute("disc-chunks", s.DiscChunks), new XAttribute("name", s.DefaultName ?? ""));
			foreach (int id in s.ChunkIds)
				scenario.Add(new XElement("load", id));
			foreach (ChunkInfoDialog.ScenarioName name in s.LanguageNames)
				scenario.Add(new XElement("name", new XAttribute("language", name.LanguageId), name.Name));
			chunks.Add(scenario);
		}
		return chunks;
	}

	private static string Hex(byte[] bytes)
	{
		// Upper-case hex with BitConverter's dashes removed: bytes 0x01, 0xAB give "01AB".
		return BitConverter.ToString(bytes).Replace("-", "");
	}

	private static byte[] Unhex(string text)
	{
		// Always 8 bytes. Pairs are read while both characters exist, so "01AB" gives 01 AB 00 00
		// 00 00 00 00. Text past 16 characters, or an odd last character, is ignored. Non-hex
		// characters throw from Convert.ToByte.
		byte[] bytes = new byte[8];
		for (int i = 0; text != null && i < 8 && 2 * i + 1 < text.Length; i++)
			bytes[i] = Convert.ToByte(text.Substring(2 * i, 2), 16);
		return bytes;
	}

	private static void ReadChunks(Project project, XElement chunks)
	{
		if (chunks == null)
			return;
		// The fallbacks equal the Project fields' initial values.
		project.ChunkCount = (int?)chunks.Attribute("count") ?? 1;
		project.SupportedLanguages = Unhex((string)chunks.Attribute("languages"));
		project.DefaultLanguage = (ushort?)(int?)chunks.Attribute("default-language") ?? 65535;
		project.DefaultScenario = (int?)chunks.Attribute("default-scenario") ?? 0;
		// Chunks are always replaced, but scenarios only when the element holds at least one;
		// otherwise the constructor's default scenario is kept.
		project.Chunks.Clear();
		foreach (XElement c in chunks.Elements("chunk"))
		{
			project.Chunks.Add(new ProjectChunk { Id = (int)c.Attribute("id"), Label = (string)c.Attribute("label"), Location = (int)c.Attribute("location"),
				IsUsed = (bool?)c.Attribute("used") ?? true, ScenarioSlot = (int?)c.Attribute("slot") ?? 65535, Kind = (int?)c.Attribute("kind") ?? 0,
				Languages = Unhex((string)c.Attribute("languages")) });
		}
		if (chunks.Elements("scenario").Any())
			project.Scenarios.Clear();
		foreach (XElement e in chunks.Elements("scenario"))
		{
			ChunkInfoDialog.ScenarioInfo s = Project.NewScenario((byte)(int)e.Attribute("type"), (string)e.Attribute("label"),
				e.Elements("load").Select(l => (int)l).ToArray());
			// Initial-chunks, disc-type and disc-chunks are required on every scenario.
			s.InitialChunks = (int)e.Attribute("initial-chunks");
			s.DiscType = (DiscKind)Enum.Parse(typeof(DiscKind), (string)e.Attribute("disc-type"));
			s.DiscChunks = (int)e.Attribute("disc-chunks");
			s.DefaultName = (string)e.Attribute("name");
			foreach (XElement n in e.Elements("name"))
				s.LanguageNames.Add(new ChunkInfoDialog.ScenarioName { LanguageId = (ushort)(int)n.Attribute("language"), Name = n.Value });
			project.Scenarios.Add(s);
		}
	}

	private static XElement EntryElement(ProjectEntry entry)
	{
		// Optional attributes are written only when they differ from ReadEntries' fallbacks (no
		// src, not compressed, no chunks, zone -1), so a save followed by a load gives back the
		// same values.
		XElement e = new XElement(entry.IsDirectory ? "dir" : "file", new XAttribute("name", entry.Name));
		if (entry.SourcePath != null)
			e.Add(new XAttribute("src", entry.SourcePath));
		if (entry.Compressed)
			e.Add(new XAttribute("compressed", true));
		if (entry.Chunks.Count > 0)
			e.Add(new XAttribute("chunks", string.Join(" ", entry.Chunks)));
		if (entry.Zone >= 0)
			e.Add(new XAttribute("zone", entry.Zone));
		foreach (ProjectEntry child in entry.Children)
			e.Add(EntryElement(child));
		return e;
	}

	private static void ReadEntries(ProjectEntry dir, XElement element)
	{
		foreach (XElement e in element.Elements())
		{
			// Only elements named "dir" become directories. Any other element is read as a file,
			// and only directories are walked into.
			ProjectEntry child = new ProjectEntry((string)e.Attribute("name"), e.Name == "dir");
			child.SourcePath = (string)e.Attribute("src");
			child.Compressed = (bool?)e.Attribute("compressed") ?? false;
			child.Zone = (int?)e.Attribute("zone") ?? -1;
			foreach (string id in ((string)e.Attribute("chunks") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				child.Chunks.Add(int.Parse(id));
			// Add replaces a child of the same name, so if names are duplicated the last element
			// wins.
			dir.Add(child);
			if (child.IsDirectory)
				ReadEntries(child, e);
		}
	}
}
