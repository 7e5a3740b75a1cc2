using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

/// <summary>The native layer's tables and settings, under the names the dialogs call.</summary>
public static unsafe class Module1
{
	/// <summary>The 64 characters a passcode is made of.</summary>
	public static readonly char[] allowed_chars =
		"0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz-_".ToCharArray();

	/// <summary>A valid passcode is 32 characters of the passcode alphabet.</summary>
	public static bool IsValidPasscode(string passcode)
	{
		return passcode != null && passcode.Length == 32 && passcode.All(c => Array.IndexOf(allowed_chars, c) >= 0);
	}

	/// <summary>The passcode's fingerprint: the first 16 bytes of its SHA-256, in hex.</summary>
	public static string PasscodeFingerprint(string passcode)
	{
		using (SHA256 sha = SHA256.Create())
		{
			return BitConverter.ToString(sha.ComputeHash(Encoding.ASCII.GetBytes(passcode)), 0, 16).Replace("-", "").ToLowerInvariant();
		}
	}

	/// <summary>The most chunks a project can have.</summary>
	public const int MaxChunks = 1000;

	/// <summary>Limits of the model: 2 gives the 64-bit words a chunk bitmap needs.</summary>
	public static int GetMaxValue(int kind)
	{
		return kind == 2 ? (MaxChunks + 63) / 64 : 0;
	}

	/// <summary>The assertion trap, under these names.</summary>
	public static void ᜀ(int condition, int code)
	{
		NativeMethods.Assert(condition, code);
	}

	public static void ᜅ()
	{
		NativeMethods.Assert(0, 0);
	}

	public static string ᜑ(uint id) { return NativeMethods.LoadResourceString(id); }

	/// <summary>Copies size bytes.</summary>
	public static void ᜀ(void* dest, void* src, uint size)
	{
		Buffer.MemoryCopy(src, dest, size, size);
	}

	// ---- PlayGo tables ----

	/// <summary>Chunk languages: the system languages.</summary>
	public static int ᜄ() { return Languages.Count; }
	public static bool ᜉ(int lang) { return Languages.IsAvailable(lang); }
	public static char* ᜊ(int lang) { return Handles.Text(Languages.Name(lang)); }

	/// <summary>Scenario-name languages: the system languages.</summary>
	public static int ᜆ() { return Languages.Count; }
	public static bool ᜇ(int lang) { return Languages.IsAvailable(lang); }
	public static char* ᜈ(int lang) { return Handles.Text(Languages.Name(lang)); }
	/// <summary>The name of the default language of a scenario name.</summary>
	public static char* ᜪ() { return Handles.Text("Default"); }

	private static readonly string[] packageLocations = { "Download", "Disc" };

	/// <summary>Location groups of a project type code: one.</summary>
	public static int ᜊ(uint typeCode) { return 1; }
	/// <summary>Locations of each group: packages have two, ISO images one.</summary>
	public static int ᜐ(uint typeCode) { return IsPackageCode(typeCode) ? packageLocations.Length : 1; }
	public static char* ᜀ(uint typeCode, int location) { return Handles.Text(LocationName(typeCode, location)); }
	public static char* ᜇ() { return Handles.Text(packageLocations[0]); }

	public static string LocationName(uint typeCode, int location)
	{
		return IsPackageCode(typeCode) ? packageLocations[location % packageLocations.Length] : "Disc";
	}

	private static bool IsPackageCode(uint typeCode)
	{
		int type = CodeMap.GetIndexFromCode(typeCode);
		return type >= 9 && type <= 15;
	}

	/// <summary>The most chunks a project of the type code can have (the count box takes three digits).</summary>
	public static int get_file_count(uint typeCode) { return 999; }
	public static int aqo(uint typeCode) { return get_file_count(typeCode); }
	/// <summary>The chunk-limit profile of a type code, and the chunks recommended for it.</summary>
	public static uint ᜈ(uint typeCode) { return typeCode; }
	public static int ᜆ(uint profile) { return 256; }

	/// <summary>The settings record, and its flag that offers a different number of initial chunks for the disc.</summary>
	public static UserSettings* ᜐ() { return NativeMethods.GetSettings(); }
	public static bool ᜃ(UserSettings* s) { return NativeMethods.CheckFeatureAvailable(s); }

	/// <summary>Scenario types: 1 single player, 2 multiplayer, 17 and 18 user-defined (named).</summary>
	public static char* ᜀ(byte scenarioType)
	{
		switch (scenarioType)
		{
		case 1: return Handles.Text("Single Player");
		case 2: return Handles.Text("Multiplayer");
		case 17: return Handles.Text("User-defined Scenario #1");
		case 18: return Handles.Text("User-defined Scenario #2");
		}
		return Handles.Text(string.Format("Scenario Type {0}", scenarioType));
	}

	public static bool ᜁ(byte scenarioType) { return scenarioType >= 17; }

	/// <summary>Asks for a folder; null when cancelled.</summary>
	public static string BrowseForFolder(string description, string initial)
	{
		using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
		{
			dialog.Description = description;
			dialog.SelectedPath = initial ?? "";
			return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : null;
		}
	}

	/// <summary>Shows what is in the drive.</summary>
	public static void GetDriveName(BurnContext* drives, int number, System.Windows.Forms.Label label)
	{
		label.Text = DriveList.Get(drives, number).MediaState;
	}

	/// <summary>Loads (closes the tray) or ejects the drive's disc.</summary>
	public static void jdDriveLoadEject(BurnContext* drives, int number, bool wait, bool load)
	{
		DriveList.Get(drives, number).LoadEject(load);
	}

	public static UserSettings* GetUserSettings() { return NativeMethods.GetSettings(); }

	/// <summary>The per-user settings file, in the user's profile.</summary>
	public static string UserSettingsPath
	{
		get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "dll_prx", "user-settings.xml"); }
	}

	/// <summary>Reads the proxy and reminder settings into the record; a missing file keeps the defaults.</summary>
	public static void LoadUserSettings(UserSettings* s)
	{
		if (!File.Exists(UserSettingsPath))
			return;
		try
		{
			XElement e = XDocument.Load(UserSettingsPath).Root;
			SetUserSettings(s, (int)e.Attribute("proxy-mode"), (string)e.Attribute("proxy-address"), (int)e.Attribute("proxy-port"), (bool)e.Attribute("compression-reminder"));
		}
		catch (Exception ex) when (ex is IOException || ex is System.Xml.XmlException || ex is FormatException || ex is ArgumentException) { }
	}

	public static void SetUserSettings(UserSettings* s, int mode, string address, int port, bool reminder)
	{
		s->ProxyMode = mode;
		s->ProxyPort = port;
		s->FileCompressionReminder = reminder;
		address = (address ?? "").Substring(0, Math.Min((address ?? "").Length, 255));
		for (int i = 0; i <= address.Length; i++)
			s->ProxyAddress[i] = i < address.Length ? address[i] : '\0';
	}

	public static void SaveUserSettings(UserSettings* s)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(UserSettingsPath));
		new XDocument(new XElement("user-settings", new XAttribute("proxy-mode", s->ProxyMode),
			new XAttribute("proxy-address", new string(s->ProxyAddress)), new XAttribute("proxy-port", s->ProxyPort),
			new XAttribute("compression-reminder", s->FileCompressionReminder))).Save(UserSettingsPath);
	}
	public static int GetProxyMode(UserSettings* s) { return s->ProxyMode; }
	public static char* GetProxyAddress(UserSettings* s) { return s->ProxyAddress; }
	public static int GetProxyPort(UserSettings* s) { return s->ProxyPort; }
	public static bool GetFileCompressionReminder(UserSettings* s) { return s->FileCompressionReminder; }
}

/// <summary>Row operations of the owner-drawn item lists.</summary>
public static class Globals
{
	/// <summary>The row under the mouse in an OwnerDrawListBox, -1 for none.</summary>
	public static int HoverIndex = -1;

	public static void ReplaceItem(ItemCollection items, TreeItem item, int index)
	{
		items.RemoveAt(index);
		items.Insert(index, item);
	}

	public static void RemoveItem(ItemCollection items, TreeItem item, int index)
	{
		items.RemoveAt(index);
	}
}
