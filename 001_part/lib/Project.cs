using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

// The handle types the views pass around: each is unmanaged memory holding a GCHandle of the
// managed model object it stands for.
public struct ItemHandle { public IntPtr Target; }
public struct NodeHandle { public IntPtr Target; }
public struct PathHandle { public IntPtr Target; }
public struct ListItemHandle { public IntPtr Target; }
public struct ChunkHandle { public IntPtr Target; }
public struct DiscInfo { public IntPtr Target; }
public struct TrackInfo { public IntPtr Target; }

public static unsafe class Handles
{
	/// <summary>A new handle of the object: unmanaged memory holding its GCHandle.</summary>
	public static IntPtr Alloc(object target)
	{
		IntPtr memory = Marshal.AllocHGlobal(IntPtr.Size);
		*(IntPtr*)memory = GCHandle.ToIntPtr(GCHandle.Alloc(target));
		return memory;
	}

	public static T Get<T>(void* handle) where T : class
	{
		return handle == null ? null : (T)GCHandle.FromIntPtr(*(IntPtr*)handle).Target;
	}

	/// <summary>A NUL-terminated copy of the text in unmanaged memory.</summary>
	public static char* Text(string text)
	{
		return (char*)Marshal.StringToHGlobalUni(text ?? string.Empty);
	}
}

/// <summary>A file or directory of a project: its name in the image and the file it comes from.</summary>
public class ProjectEntry
{
	public string Name;
	public bool IsDirectory;
	public string SourcePath;
	public bool Compressed;
	/// <summary>The component a layout row stands for, if it is one.</summary>
	public ProjectComponent Component;
	/// <summary>The layout zone the file belongs to; -1 for none.</summary>
	public int Zone = -1;
	/// <summary>The ids of the chunks the file is assigned to.</summary>
	public readonly List<int> Chunks = new List<int>();
	public ProjectEntry Parent;
	public readonly List<ProjectEntry> Children = new List<ProjectEntry>();

	public ProjectEntry(string name, bool isDirectory)
	{
		Name = name;
		IsDirectory = isDirectory;
	}

	public long Length
	{
		get { return (SourcePath != null && File.Exists(SourcePath)) ? new FileInfo(SourcePath).Length : 0; }
	}

	public DateTime Modified
	{
		get { return (SourcePath != null && File.Exists(SourcePath)) ? File.GetLastWriteTime(SourcePath) : DateTime.MinValue; }
	}

	public ProjectEntry Find(string name)
	{
		return Children.Find(c => c.Name == name);
	}

	/// <summary>Adds a child, replacing one of the same name.</summary>
	public void Add(ProjectEntry child)
	{
		ProjectEntry old = Find(child.Name);
		if (old != null)
			Children.Remove(old);
		child.Parent = this;
		Children.Add(child);
	}

	/// <summary>The files at and below this entry, in tree order.</summary>
	public List<ProjectEntry> Files()
	{
		List<ProjectEntry> files = new List<ProjectEntry>();
		if (!IsDirectory)
			files.Add(this);
		foreach (ProjectEntry child in Children)
			files.AddRange(child.Files());
		return files;
	}

	public string GetPath()
	{
		return Parent == null ? "" : Parent.GetPath() + "/" + Name;
	}

	public bool Contains(ProjectEntry other)
	{
		for (ProjectEntry e = other; e != null; e = e.Parent)
			if (e == this)
				return true;
		return false;
	}
}

/// <summary>A component of an ISO project: a package file or a nested (package) project on a layer of the disc.</summary>
public class ProjectComponent
{
	public bool IsProject;
	public string Path;
	public int Layer;

	public string Label
	{
		get { return System.IO.Path.GetFileName(Path); }
	}
}

/// <summary>A PlayGo chunk: its id, label, location and languages (a ChunkBitmap's 8 bytes).</summary>
public class ProjectChunk
{
	public int Id;
	public string Label;
	public int Location;
	public bool IsUsed = true;
	public int ScenarioSlot = 65535;
	public int Kind;
	public byte[] Languages = new byte[8];
}

/// <summary>
/// A project of a type (the New Project menu's numbers, mapped to a type code by CodeMap) and a
/// flag (1 multiple discs, 2 compilation disc, 4 extended remaster), with its directory tree and chunks.
/// </summary>
public unsafe class Project
{
	public readonly int Type;
	public readonly uint Flag;
	public readonly ProjectEntry Root = new ProjectEntry("", true);
	public readonly List<ProjectChunk> Chunks = new List<ProjectChunk>();
	/// <summary>PlayGo: the chunk count, supported languages (8-byte bitmap), default language (65535: none), scenarios and default scenario.</summary>
	public int ChunkCount = 1;
	public byte[] SupportedLanguages = new byte[8];
	public ushort DefaultLanguage = 65535;
	public System.Collections.ArrayList Scenarios = new System.Collections.ArrayList();
	public int DefaultScenario;
	/// <summary>The layout: the files' paths in image order; files not listed follow in tree order.</summary>
	public readonly List<string> LayoutOrder = new List<string>();
	/// <summary>ISO projects: the components on the disc, and whether layer 0's go to its outer edge.</summary>
	public readonly List<ProjectComponent> Components = new List<ProjectComponent>();
	public bool ComponentsOuter;
	/// <summary>The zones whose files are aligned.</summary>
	public readonly HashSet<int> AlignedZones = new HashSet<int>();
	public readonly ItemHandle* Handle;
	public string ContentId = "";
	public string Passcode = "";
	/// <summary>The master data ID of each disc of an ISO project.</summary>
	public string[] Mdids;

	public Project(int type, uint flag)
	{
		Type = type;
		Flag = flag;
		if (IsPackage)
		{
			Chunks.Add(new ProjectChunk { Id = 0, Label = "Chunk #0", Location = 0 });
			Scenarios.Add(NewScenario(1, "New Scenario", new[] { 0 }));
		}
		Mdids = new string[IsPackage ? 0 : type == 21 ? 3 : (flag & 1) != 0 ? 2 : 1];
		for (int i = 0; i < Mdids.Length; i++)
			Mdids[i] = "";
		Handle = (ItemHandle*)Handles.Alloc(this);
	}

	public static ChunkInfoDialog.ScenarioInfo NewScenario(byte type, string label, int[] chunkIds)
	{
		ChunkInfoDialog.ScenarioInfo scenario = new ChunkInfoDialog.ScenarioInfo();
		scenario.ScenarioType = type;
		scenario.InitialChunks = 1;
		scenario.DiscType = DiscKind.NotSpecified;
		scenario.Label = label;
		scenario.ChunkIds = new System.Collections.ArrayList(chunkIds);
		scenario.DefaultName = "";
		scenario.LanguageNames = new System.Collections.ArrayList();
		return scenario;
	}

	public bool IsPackage
	{
		get { return Type >= 9 && Type <= 15; }
	}

	public uint TypeCode
	{
		get { return CodeMap.GetCodeFromIndex(Type); }
	}

	public static Project Of(ItemHandle* item)
	{
		return Handles.Get<Project>(item);
	}

	/// <summary>Adds a file, or a folder with all it holds, from the disk, with their source paths.</summary>
	public void AddFromDisk(ProjectEntry dir, string path)
	{
		string name = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar));
		if (Directory.Exists(path))
		{
			ProjectEntry sub = dir.Find(name);
			if (sub == null || !sub.IsDirectory)
			{
				sub = new ProjectEntry(name, true);
				dir.Add(sub);
			}
			foreach (string child in Directory.GetFileSystemEntries(path))
				AddFromDisk(sub, child);
		}
		else if (File.Exists(path))
		{
			dir.Add(new ProjectEntry(name, false) { SourcePath = Path.GetFullPath(path) });
		}
	}

	/// <summary>Moves an entry into a directory; a move into itself or where it already is, is refused.</summary>
	public bool Move(ProjectEntry entry, ProjectEntry dir)
	{
		if (entry == Root || entry.Contains(dir) || entry.Parent == dir)
			return false;
		entry.Parent.Children.Remove(entry);
		dir.Add(entry);
		return true;
	}

	/// <summary>The files in layout order; an ISO project's layer-0 components come first, or after the files when moved to the outer edge; its layer-1 components come last.</summary>
	public List<ProjectEntry> LayoutFiles()
	{
		List<ProjectEntry> files = Root.Files();
		List<ProjectEntry> components = Components.ConvertAll(c => new ProjectEntry(c.Label, false) { SourcePath = c.Path, Parent = Root, Component = c });
		List<ProjectEntry> ordered = new List<ProjectEntry>();
		foreach (string path in LayoutOrder)
		{
			ProjectEntry file = files.Find(f => f.GetPath() == path);
			if (file != null && !ordered.Contains(file))
				ordered.Add(file);
		}
		ordered.AddRange(files.FindAll(f => !ordered.Contains(f)));
		ordered.InsertRange(ComponentsOuter ? ordered.Count : 0, components.FindAll(c => c.Component.Layer == 0));
		ordered.AddRange(components.FindAll(c => c.Component.Layer == 1));
		return ordered;
	}

	/// <summary>The layout's files on one disc: the layout is shared out over the discs in order.</summary>
	public List<ProjectEntry> DiscFiles(int disc)
	{
		List<ProjectEntry> files = LayoutFiles();
		int discs = Math.Max(1, Mdids.Length);
		int from = files.Count * disc / discs, to = files.Count * (disc + 1) / discs;
		return files.GetRange(from, to - from);
	}

	/// <summary>The entry at a path relative to the root ("/a/b"), or null.</summary>
	public ProjectEntry FindEntry(string path)
	{
		ProjectEntry entry = Root;
		foreach (string part in (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
		{
			entry = entry.Find(part);
			if (entry == null)
			{
				return null;
			}
		}
		return entry;
	}
}
