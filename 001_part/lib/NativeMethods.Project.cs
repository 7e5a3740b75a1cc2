using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>The project model's accessors, under the names the views call.</summary>
public static unsafe partial class NativeMethods
{
	public const uint AttributeSourcePath = 64;

	public static void* Allocate(uint size)
	{
		return (void*)System.Runtime.InteropServices.Marshal.AllocHGlobal((int)Math.Max(size, 1));
	}

	/// <summary>The PlayGo chunk table of the project, or null when its type has none.</summary>
	public static DiscInfo* GetDiscInfo(ItemHandle* item)
	{
		Project project = Project.Of(item);
		return (project == null || !project.IsPackage) ? null : (DiscInfo*)item;
	}

	public static uint GetFileSystem(ItemHandle* item)
	{
		return Project.Of(item).TypeCode;
	}

	/// <summary>How many locations a chunk can take in projects of the type code.</summary>
	public static int GetChunkDivisor(uint fsys)
	{
		return Module1.ᜐ(fsys);
	}

	public static char* GetLayerName(uint fsys, int number)
	{
		return Module1.ᜀ(fsys, number);
	}

	public static int GetTrackCount(DiscInfo* disc)
	{
		return Handles.Get<Project>(disc).Chunks.Count;
	}

	private static readonly Dictionary<ProjectChunk, IntPtr> chunkHandles = new Dictionary<ProjectChunk, IntPtr>();

	public static TrackInfo* GetTrack(DiscInfo* disc, int index)
	{
		List<ProjectChunk> chunks = Handles.Get<Project>(disc).Chunks;
		if (index < 0 || index >= chunks.Count)
			return null;
		IntPtr handle;
		if (!chunkHandles.TryGetValue(chunks[index], out handle))
		{
			handle = Handles.Alloc(chunks[index]);
			chunkHandles[chunks[index]] = handle;
		}
		return (TrackInfo*)handle;
	}

	public static bool IsTrackValid(TrackInfo* track)
	{
		return Handles.Get<ProjectChunk>(track).IsUsed;
	}

	public static int GetTrackNumber(TrackInfo* track)
	{
		return Handles.Get<ProjectChunk>(track).Location;
	}

	public static char* GetTrackName(TrackInfo* track)
	{
		return Handles.Text(Handles.Get<ProjectChunk>(track).Label);
	}

	/// <summary>The file or directory behind a list item of the layout.</summary>
	public static ChunkHandle* GetItemChunk(ListItemHandle* item)
	{
		return (ChunkHandle*)item;
	}

	/// <summary>Whether the entry has the attribute (64: the source path on disk).</summary>
	public static bool HasAttribute(NodeHandle* entry, uint attribute)
	{
		return attribute == AttributeSourcePath && Handles.Get<ProjectEntry>(entry).SourcePath != null;
	}

	public static void* GetAttribute(NodeHandle* entry, uint attribute)
	{
		return HasAttribute(entry, attribute) ? (void*)Handles.Alloc(Handles.Get<ProjectEntry>(entry).SourcePath) : null;
	}

	public static char* GetPathText(PathHandle* path)
	{
		return Handles.Text(Handles.Get<string>(path));
	}

	/// <summary>A directory node not yet expanded holds one nameless placeholder child.</summary>
	public static bool HasDummyChild(TreeNode node)
	{
		return node.Nodes.Count == 1 && node.Nodes[0].Name.Length == 0;
	}
}
