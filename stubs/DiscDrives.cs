// Stand-in for the disc drives and the burner, which are devices outside this project: each drive
// is a folder on this machine, named by the setting DLL_PRX_DRIVES ("E:=/path/to/e;F:=/path/f").
// The folder's file "media" is the disc in the drive (empty: a blank disc), a file ".ejected"
// means the tray is open; no "media" means no disc.
using System;
using System.Collections.Generic;
using System.IO;

public class DiscDrive
{
	public string Name;
	public string Folder;

	public string MediaPath { get { return Path.Combine(Folder, "media"); } }
	public bool TrayOpen { get { return File.Exists(Path.Combine(Folder, ".ejected")); } }
	public bool HasDisc { get { return !TrayOpen && File.Exists(MediaPath); } }
	public bool IsBlank { get { return HasDisc && new FileInfo(MediaPath).Length == 0; } }

	public string MediaState
	{
		get
		{
			if (TrayOpen) return "Tray Open";
			if (!HasDisc) return "No Disc";
			return IsBlank ? "BD-R, Blank" : string.Format("BD-R, Not Blank ({0:N0} bytes)", new FileInfo(MediaPath).Length);
		}
	}

	/// <summary>Closes (loads) or opens (ejects) the tray.</summary>
	public void LoadEject(bool load)
	{
		string marker = Path.Combine(Folder, ".ejected");
		if (load)
			File.Delete(marker);
		else
			File.WriteAllText(marker, "");
	}

	public static List<DiscDrive> Scan()
	{
		List<DiscDrive> drives = new List<DiscDrive>();
		foreach (string spec in (Environment.GetEnvironmentVariable("DLL_PRX_DRIVES") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = spec.IndexOf('=');
			if (eq > 0 && Directory.Exists(spec.Substring(eq + 1)))
				drives.Add(new DiscDrive { Name = spec.Substring(0, eq), Folder = spec.Substring(eq + 1) });
		}
		return drives;
	}
}
