using System;
using System.IO;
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
		new XDocument(new XElement("project",
			new XAttribute("type", project.Type), new XAttribute("flag", project.Flag),
			new XElement("volume", new XAttribute("content-id", project.ContentId), new XAttribute("passcode", project.Passcode),
				Array.ConvertAll(project.Mdids, m => new XElement("mdid", m))),
			ChunksElement(project),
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
		Project project = new Project((int)root.Attribute("type"), (uint)root.Attribute("flag"));
		XElement volume = root.Element("volume");
		if (volume != null)
		{
			project.ContentId = (string)volume.Attribute("content-id") ?? "";
			project.Passcode = (string)volume.Attribute("passcode") ?? "";
			int disc = 0;
			foreach (XElement mdid in volume.Elements("mdid"))
				if (disc < project.Mdids.Length)
					project.Mdids[disc++] = mdid.Value;
		}
		ReadChunks(project, root.Element("chunks"));
		XElement tree = root.Element("dir");
		if (tree != null)
			ReadEntries(project.Root, tree);
		return project;
	}

	/// <summary>A new application package project holding the definition's chunks.</summary>
	public static Project LoadChunks(string path)
	{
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
			throw new InvalidDataException(e.Message);
		}
		if (root.Name != rootName)
			throw new InvalidDataException("not a " + rootName + " file");
		return root;
	}

	private static XElement ChunksElement(Project project)
	{
		XElement chunks = new XElement("chunks");
		foreach (ProjectChunk chunk in project.Chunks)
		{
			chunks.Add(new XElement("chunk", new XAttribute("id", chunk.Id), new XAttribute("label", chunk.Label),
				new XAttribute("location", chunk.Location)));
		}
		return chunks;
	}

	private static void ReadChunks(Project project, XElement chunks)
	{
		if (chunks == null)
			return;
		project.Chunks.Clear();
		foreach (XElement c in chunks.Elements("chunk"))
		{
			project.Chunks.Add(new ProjectChunk { Id = (int)c.Attribute("id"), Label = (string)c.Attribute("label"), Location = (int)c.Attribute("location") });
		}
	}

	private static XElement EntryElement(ProjectEntry entry)
	{
		XElement e = new XElement(entry.IsDirectory ? "dir" : "file", new XAttribute("name", entry.Name));
		if (entry.SourcePath != null)
			e.Add(new XAttribute("src", entry.SourcePath));
		if (entry.Compressed)
			e.Add(new XAttribute("compressed", true));
		foreach (ProjectEntry child in entry.Children)
			e.Add(EntryElement(child));
		return e;
	}

	private static void ReadEntries(ProjectEntry dir, XElement element)
	{
		foreach (XElement e in element.Elements())
		{
			ProjectEntry child = new ProjectEntry((string)e.Attribute("name"), e.Name == "dir");
			child.SourcePath = (string)e.Attribute("src");
			child.Compressed = (bool?)e.Attribute("compressed") ?? false;
			dir.Add(child);
			if (child.IsDirectory)
				ReadEntries(child, e);
		}
	}
}
