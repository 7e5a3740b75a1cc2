/*
 * Holds the static tables behind the parameter-file editor and answers lookups on them. The key
 * table gives each known key a format code, a maximum length and a display name. The category
 * table gives each category code its value string, its label and the key=value defaults of a new
 * file, and the page table lists each editor page's controls. Category combo lookups go through
 * OfferedCategories, so indexes count only the categories the edition's flags allow. Lookups of an
 * unknown key, category code or page return a fallback value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// The parameter file's tables: the keys with their formats, lengths and descriptions, the
/// categories with their default keys, and the pages of the editor.
/// </summary>
public static class CgiMain
{
	/// <summary>
	/// These are the two format codes in the key table. FormatToString and StringToFormat turn them
	/// into "utf8" and "int32", and any other code into and from a "0x" hex string.
	/// </summary>
	public const ushort FormatUtf8 = 0x0204;
	public const ushort FormatInt32 = 0x0404;

	private class KeyInfo
	{
		public ushort Format;
		public int MaxLength;
		public string Description;
		public KeyInfo(ushort format, int maxLength, string description)
		{
			Format = format;
			MaxLength = maxLength;
			Description = description;
		}
	}

	/// <summary>
	/// Built once when the class is first used, so the Languages count read in BuildKeys is fixed
	/// from then on.
	/// </summary>
	private static readonly Dictionary<string, KeyInfo> keys = BuildKeys();

	private static Dictionary<string, KeyInfo> BuildKeys()
	{
		Dictionary<string, KeyInfo> k = new Dictionary<string, KeyInfo>();
		// The lambdas assign by indexer, so a key added twice keeps its last entry; every int32
		// key gets a maximum length of 4.
		Action<string, int, string> s = (key, len, desc) => k[key] = new KeyInfo(FormatUtf8, len, desc);
		Action<string, string> i = (key, desc) => k[key] = new KeyInfo(FormatInt32, 4, desc);
		s("APP_VER", 8, "Application Version");
		s("CATEGORY", 4, "Category");
		s("CONTENT_ID", 48, "Content ID");
		s("CONTENT_VER", 8, "Content Version");
		s("FORMAT", 4, "Format");
		s("INSTALL_DIR_SAVEDATA", 32, "Save Data Install Directory");
		s("IMPORT_SAVEDATA_INFO", 128, "Save Data Text");
		s("PUBTOOLINFO", 512, "Tool Information");
		s("TITLE", 128, "Title");
		s("TITLE_ID", 12, "Title ID");
		s("VERSION", 8, "Master Version");
		i("APP_TYPE", "Application Type");
		i("ATTRIBUTE", "Attribute");
		i("ATTRIBUTE2", "Attribute 2");
		i("DISP_LOCATION_1", "Display Location 1");
		i("DISP_LOCATION_2", "Display Location 2");
		i("DMEM_FLAG", "Direct Memory Flag");
		i("DOWNLOAD_DATA_SIZE", "Download Data Size");
		i("DOWNLOAD_DATA_SIZE_1", "Download Data Size 1");
		i("IRO_TAG", "Tag");
		i("PARENTAL_LEVEL", "Parental Level");
		i("PT_PARAM", "Transfer Parameter");
		i("PUBTOOLVER", "Tool Version");
		i("REGION_DENY", "Region Deny");
		i("REMOTE_PLAY_KEY_ASSIGN", "Remote Play Key Assignment");
		i("SELF_2MIB_PAGE_AMOUNT", "2 MiB Page Amount");
		i("SYSTEM_VER", "System Software Version");
		// These are numbered families: 7 save-data directories and 7 service IDs (1 to 7), 4 user
		// parameters (1 to 4) and 8 tag bitmaps (0 to 7). For example, n = 3 adds
		// INSTALL_DIR_SAVEDATA_ADD_3 with maximum length 32.
		for (int n = 1; n <= 7; n++)
		{
			s("INSTALL_DIR_SAVEDATA_ADD_" + n, 32, "Save Data Install Directory " + n);
			s("SERVICE_ID_ADDCONT_ADD_" + n, 20, "Additional Content Service ID " + n);
		}
		for (int n = 1; n <= 4; n++)
		{
			i("USER_DEFINED_PARAM_" + n, "User Defined Parameter " + n);
		}
		for (int n = 0; n < 8; n++)
		{
			i("IRO_TAG_BMP_" + n, "Tag Bitmap " + n);
		}
		for (int n = 0; n < Languages.Count; n++)
		{
			// D2 pads the language index to two digits, so index 5 gives TITLE_05 and
			// IMPORT_SAVEDATA_INFO_05; an index of 100 or more would give three digits.
			s(string.Format("TITLE_{0:D2}", n), 128, "Title (" + Languages.Name(n) + ")");
			s(string.Format("IMPORT_SAVEDATA_INFO_{0:D2}", n), 128, "Save Data Text (" + Languages.Name(n) + ")");
		}
		return k;
	}

	/// <summary>
	/// Value is the text stored under CATEGORY, and several codes share it (1024 and 832 both give
	/// "gd"), so only Code identifies a category. Defaults are "KEY=value" strings.
	/// </summary>
	private class Category
	{
		public ushort Code;
		public string Value;
		public string Label;
		public string[] Defaults;
		public Category(ushort code, string value, string label, params string[] defaults)
		{
			Code = code;
			Value = value;
			Label = label;
			Defaults = defaults;
		}
	}

	/// <summary>
	/// These are the default entries of new files; an entry ending in "=" gives the key an empty
	/// value. Each array is shared by several categories, so changing one in place changes every
	/// category that uses it.
	/// </summary>
	private static readonly string[] appKeys = { "FORMAT=obs", "APP_TYPE=0", "APP_VER=01.00", "ATTRIBUTE=0",
		"CONTENT_ID=", "DOWNLOAD_DATA_SIZE=0", "PARENTAL_LEVEL=0", "REMOTE_PLAY_KEY_ASSIGN=0",
		"SYSTEM_VER=0", "TITLE=", "TITLE_ID=", "VERSION=01.00" };
	private static readonly string[] acKeys = { "FORMAT=obs", "ATTRIBUTE=0", "CONTENT_ID=", "TITLE=",
		"TITLE_ID=", "VERSION=01.00" };
	private static readonly string[] gameKeys = { "APP_VER=01.00", "ATTRIBUTE=0", "CONTENT_ID=",
		"PARENTAL_LEVEL=0", "SYSTEM_VER=0", "TITLE=", "TITLE_ID=", "VERSION=01.00" };
	private static readonly string[] oldKeys = { "ATTRIBUTE=0", "PARENTAL_LEVEL=0", "TITLE=", "TITLE_ID=",
		"VERSION=01.00" };

	// In the order of the Category combo; the first ones are those every edition offers.
	private static readonly Category[] categories = {
		new Category(1024, "gd", "Application", appKeys),
		new Category(1088, "gp", "Patch", appKeys),
		new Category(1152, "ac", "Additional Content", acKeys),
		new Category(1153, "ac", "Additional Content (Tag 1)", Append(acKeys, "IRO_TAG=1")),
		new Category(1154, "ac", "Additional Content (Tag 2)", Append(acKeys, "IRO_TAG=2")),
		new Category(832, "gd", "Game (Disc)", gameKeys),
		new Category(833, "gda", "Game (Disc, Add-on)", gameKeys),
		new Category(834, "gp", "Game Patch", gameKeys),
		new Category(835, "ac", "Game Additional Content", "CONTENT_ID=", "TITLE=", "TITLE_ID=", "VERSION=01.00"),
		new Category(512, "DG", "Disc Game (legacy)", Append(oldKeys, "APP_VER=01.00")),
		new Category(514, "GD", "Game Data with Version (legacy)", Append(oldKeys, "APP_VER=01.00")),
		new Category(516, "HG", "HDD Game (legacy)", Append(oldKeys, "APP_VER=01.00")),
		new Category(520, "GD", "Game Data (legacy)", oldKeys),
		new Category(1025, "gde", "Application (Extended)", appKeys),
		new Category(1089, "gpe", "Patch (Extended)", appKeys),
		new Category(1026, "gdc", "Application (C)", appKeys),
		new Category(1090, "gpc", "Patch (C)", appKeys),
		new Category(1027, "gdk", "Application (K)", appKeys),
		new Category(1091, "gpk", "Patch (K)", appKeys),
		new Category(1028, "gdl", "Application (L)", appKeys),
		new Category(1092, "gpl", "Patch (L)", appKeys),
		new Category(1029, "gdn", "Application (N)", appKeys),
		new Category(1093, "gpn", "Patch (N)", appKeys),
		new Category(838, "gdc", "Game (Restricted)", gameKeys),
		new Category(839, "gdd", "Game (Limited)", gameKeys),
		new Category(840, "gpc", "Game Patch (Restricted)", gameKeys),
		new Category(841, "gpd", "Game Patch (Limited)", gameKeys),
		new Category(1030, "gdo", "Application (Optional)", appKeys),
		new Category(1094, "gpo", "Patch (Optional)", appKeys),
	};

	/// <summary>
	/// Returns a new array one longer, so the shared lists stay unchanged: Append(acKeys,
	/// "IRO_TAG=1") gives acKeys' six entries plus IRO_TAG=1.
	/// </summary>
	private static string[] Append(string[] list, string item)
	{
		string[] result = new string[list.Length + 1];
		list.CopyTo(result, 0);
		result[list.Length] = item;
		return result;
	}

	private static Category FindCategory(ushort code)
	{
		// Returns the first category with the code, or null; the codes in the table are all
		// different.
		return Array.Find(categories, c => c.Code == code);
	}

	// ---- keys ----

	public static bool IsKnownKey(string key)
	{
		return keys.ContainsKey(key);
	}

	public static ushort KeyToFormat(string key)
	{
		KeyInfo info;
		// An unknown key is treated as UTF-8 text.
		return keys.TryGetValue(key, out info) ? info.Format : FormatUtf8;
	}

	public static int KeyToMaxLength(string key, ushort category)
	{
		KeyInfo info;
		// The category argument does not change the result; an unknown key gets 4.
		return keys.TryGetValue(key, out info) ? info.MaxLength : 4;
	}

	public static string KeyToDescription(string key)
	{
		KeyInfo info;
		return keys.TryGetValue(key, out info) ? info.Description : key;
	}

	public static string KeyToDescription(string key, ushort category)
	{
		// Same as the one-argument form; the category does not change the description.
		return KeyToDescription(key);
	}

	public static string FormatToString(ushort format)
	{
		switch (format)
		{
		case FormatUtf8: return "utf8";
		case FormatInt32: return "int32";
		}
		// Other codes print as four upper-case hex digits, so 0x0400 gives "0x0400", which
		// StringToFormat reads back.
		return string.Format("0x{0:X4}", format);
	}

	public static ushort StringToFormat(string text)
	{
		switch (text)
		{
		case "utf8": return FormatUtf8;
		case "int32": return FormatInt32;
		}
		// Only a lower-case "0x" prefix is parsed, as hex. Convert.ToUInt16 throws on non-hex
		// digits or values over FFFF, and any other text, null included, gives 0.
		return (text != null && text.StartsWith("0x")) ? Convert.ToUInt16(text.Substring(2), 16) : (ushort)0;
	}

	/// <summary>
	/// The keys of a new file of the category, with their default values (CATEGORY included).
	/// </summary>
	public static Hashtable GetValidKeyList(ushort category)
	{
		Hashtable list = new Hashtable();
		// An unknown code falls back to the first table entry, 1024 "gd". CATEGORY is written
		// before the defaults, and none of the defaults name CATEGORY, so it is never overwritten.
		Category cat = FindCategory(category) ?? categories[0];
		list["CATEGORY"] = cat.Value;
		foreach (string entry in cat.Defaults)
		{
			// Splits at the first '=', so "APP_VER=01.00" gives APP_VER and 01.00; every entry in
			// the tables has an '='.
			int eq = entry.IndexOf('=');
			list[entry.Substring(0, eq)] = entry.Substring(eq + 1);
		}
		return list;
	}

	// ---- categories ----

	public static bool IsExtCategoryEnabled() { return AppUtilities.HasSecondaryFlag(); }
	public static bool IsOptionalCategoryEnabled() { return AppUtilities.HasTertiaryFlag(); }
	/// <summary>
	/// The ranges also take in the extended and optional codes: IsAppCategory is true for 1024 to
	/// 1030 and IsPatchCategory for 1088 to 1094. Code 835 and the codes 512 to 520 fall in none of
	/// these tests.
	/// </summary>
	public static bool IsAppCategory(ushort c) { return c >= 1024 && c <= 1030; }
	public static bool IsPatchCategory(ushort c) { return c >= 1088 && c <= 1094; }
	public static bool IsAddContCategory(ushort c) { return c >= 1152 && c <= 1154; }
	public static bool IsGameCategory(ushort c) { return c >= 832 && c <= 834; }
	public static bool IsGameExtCategory(ushort c) { return c >= 838 && c <= 841; }
	public static bool IsRestrictedCategory(ushort c) { return c == 838 || c == 840; }
	public static bool IsLimitedCategory(ushort c) { return c == 839 || c == 841; }

	/// <summary>
	/// The combo offers the categories this edition allows: the extended and optional ones only
	/// behind their gates.
	/// </summary>
	private static List<Category> OfferedCategories()
	{
		// FindAll keeps table order, so combo indexes follow it. The flags are read again on every
		// call, so a changed flag shifts the indexes.
		return new List<Category>(Array.FindAll(categories, IsOffered));
	}

	private static bool IsOffered(Category c)
	{
		// Codes 1030 and 1094 need the optional flag, while 1025 to 1029, 1089 to 1093 and 838 to
		// 841 need the extended flag. The 13 codes before 1025 in the table are always offered.
		// With only the optional flag on, 1030 sits at index 13 and 1094 at index 14.
		if (c.Code == 1030 || c.Code == 1094)
			return IsOptionalCategoryEnabled();
		if (c.Code >= 1025 && c.Code <= 1029 || c.Code >= 1089 && c.Code <= 1093 || IsGameExtCategory(c.Code))
			return IsExtCategoryEnabled();
		return true;
	}

	public static string[] GetCategoryLabels()
	{
		// Each label joins the value and the label, so code 1024 gives "gd : Application".
		return OfferedCategories().ConvertAll(c => c.Value + " : " + c.Label).ToArray();
	}

	public static int FormatCatToIndex(ushort category)
	{
		// Returns -1 for a code that is unknown or not offered in this edition.
		return OfferedCategories().FindIndex(c => c.Code == category);
	}

	public static ushort IndexToFormatCat(int index)
	{
		List<Category> offered = OfferedCategories();
		// Out-of-range indexes, including -1 from FormatCatToIndex, give 255, which no table
		// category uses.
		return (index >= 0 && index < offered.Count) ? offered[index].Code : (ushort)255;
	}

	// ---- display location ----

	/// <summary>True when the first display location is set, which needs ATTRIBUTE bit 10.</summary>
	public static bool IsDispLoc1(uint location)
	{
		return location != 0;
	}

	/// <summary>The display bit of ATTRIBUTE: bit 10 with a first display location, else bit 9.</summary>
	public static bool IsBitSet(uint attribute, bool dispLoc1)
	{
		// 0x400 is bit 10 and 0x200 is bit 9, so ATTRIBUTE 0x200 gives true without a first
		// display location and false with one.
		return (attribute & (dispLoc1 ? 0x400U : 0x200U)) != 0;
	}

	// ---- languages of the save-data texts ----

	public static int SaveDataInfoCount() { return Languages.Count; }
	public static bool IsSaveDataInfoSlot(int slot) { return Languages.IsAvailable(slot); }

	// ---- pages ----

	public static string GetProfile(int profile)
	{
		// D2 pads to two digits, so 7 gives "Page 07" and 123 gives "Page 123"; ExtractDigit turns
		// such names back into the number.
		return string.Format("Page {0:D2}", profile);
	}

	public static string GetDescription(int profile)
	{
		string[] page;
		// Element 0 of a page is its title, which may hold a line break such as "Basic\nSettings";
		// a page with no entry is named by its number.
		return pages.TryGetValue(profile, out page) ? page[0] : GetProfile(profile);
	}

	/// <summary>The page's controls: "kind|encoded key|label", kind T text, C check box, R radio, L list.</summary>
	public static string[] GetPageControls(int profile)
	{
		string[] page;
		if (!pages.TryGetValue(profile, out page))
		{
			return new string[0];
		}
		// Returns a copy without the title, so changes by the caller leave the table intact.
		string[] controls = new string[page.Length - 1];
		Array.Copy(page, 1, controls, 0, controls.Length);
		return controls;
	}

	/// <summary>The number in a page name ("Page 10" gives 10), or -1 without one.</summary>
	public static int ExtractDigit(string name)
	{
		// Every digit anywhere is joined, so "Page 10" gives 10 but "A1 B2" gives 12.
		string digits = string.Empty;
		foreach (char ch in name ?? string.Empty)
		{
			if (char.IsDigit(ch))
			{
				digits += ch;
			}
		}
		return digits.Length > 0 ? int.Parse(digits) : -1;
	}

	/// <summary>The text groups, which stay checked while one of their languages is selected.</summary>
	public static bool IsException(string name)
	{
		// Only exact, case-sensitive matches of these two names count.
		return name == "Title Text" || name == "Save Data Text";
	}

	public static ToolStripButton CreateRadioButton(string name, string text)
	{
		ToolStripButton item = new ToolStripButton(text);
		item.Name = name;
		item.DisplayStyle = ToolStripItemDisplayStyle.Text;
		return item;
	}

	public static ToolStripMenuItem CreateMenuItem(string name, string text)
	{
		ToolStripMenuItem item = new ToolStripMenuItem(text);
		item.Name = name;
		return item;
	}

	public static ToolStripDropDownButton CreateSplitBtnMenu(string name, string text)
	{
		// Despite the method's name, this builds a drop-down button, not a split button.
		ToolStripDropDownButton item = new ToolStripDropDownButton(text);
		item.Name = name;
		item.DisplayStyle = ToolStripItemDisplayStyle.Text;
		return item;
	}

	/// <summary>
	/// Keyed by page number, with gaps (0, 1, 2, 10, 11, 13 and so on). Element 0 is the title and
	/// the rest are controls. A control's key field is a plain key or a prefixed form: EXIST:KEY,
	/// BIT:nn:KEY, NBIT:nn:KEY, BITS:nn:nn:nn:KEY, EXIST+ before BIT or BITS, or CAT: with a
	/// comma-separated key list.
	/// </summary>
	private static readonly Dictionary<int, string[]> pages = new Dictionary<int, string[]> {
		{ 0, new[] { "Basic\nSettings", "L|CATEGORY|Category", "T|TITLE_ID|Title ID", "T|VERSION|Master Version",
			"T|APP_VER|Application Version", "L|PARENTAL_LEVEL|Parental Level" } },
		{ 1, new[] { "Basic\nSettings", "L|CATEGORY|Category", "T|CONTENT_ID|Content ID", "T|TITLE_ID|Title ID",
			"T|VERSION|Master Version", "T|APP_VER|Application Version", "L|PARENTAL_LEVEL|Parental Level",
			"T|SYSTEM_VER|System Software Version" } },
		{ 2, new[] { "Version", "T|APP_VER|Application Version", "C|EXIST:CONTENT_VER|Content version is set", "T|CONTENT_VER|Content Version" } },
		{ 10, new[] { "Application", "C|BIT:01:ATTRIBUTE|Supports user management", "C|BIT:02:ATTRIBUTE|Uses the move controller",
			"C|BIT:23:ATTRIBUTE|Uses extended direct memory", "C|BIT:24:ATTRIBUTE|Uses the camera band",
			"C|BIT:25:ATTRIBUTE|Uses the second screen", "C|EXIST:REMOTE_PLAY_KEY_ASSIGN|Remote play key assignment",
			"T|REMOTE_PLAY_KEY_ASSIGN|Key assignment", "C|EXIST:USER_DEFINED_PARAM_1|User defined parameters" } },
		{ 11, new[] { "Patch", "C|BIT:01:ATTRIBUTE|Supports user management", "C|BIT:23:ATTRIBUTE|Uses extended direct memory",
			"C|EXIST:PT_PARAM|Transfer parameter", "T|PT_PARAM|Transfer parameter" } },
		{ 13, new[] { "Game", "C|BIT:00:ATTRIBUTE|Bootable", "C|NBIT:03:ATTRIBUTE|Allows background music" } },
		{ 14, new[] { "Resolution", "R|BITS:10:09:00:ATTRIBUTE|Standard", "R|BITS:10:09:01:ATTRIBUTE|High",
			"R|BITS:10:09:10:ATTRIBUTE|Highest" } },
		{ 15, new[] { "Sound", "C|BIT:04:ATTRIBUTE|Linear PCM", "C|BIT:05:ATTRIBUTE|Surround" } },
		{ 16, new[] { "Network", "C|BIT:06:ATTRIBUTE|Uses the network" } },
		{ 17, new[] { "Trophies", "C|BIT:07:ATTRIBUTE|Has trophies" } },
		{ 20, new[] { "Display", "R|BITS:01:00:00:DISP_LOCATION_1|Default location", "R|BITS:01:00:01:DISP_LOCATION_1|First location" } },
		{ 21, new[] { "Controls", "C|BIT:08:ATTRIBUTE|Swaps the enter button" } },
		{ 22, new[] { "Memory", "C|EXIST:DMEM_FLAG|Direct memory flag", "T|DMEM_FLAG|Direct memory flag" } },
		{ 25, new[] { "Region", "C|NBIT:00:REGION_DENY|Region 1", "C|NBIT:01:REGION_DENY|Region 2",
			"C|NBIT:07:REGION_DENY|Region 8" } },
		{ 26, new[] { "Download", "T|DOWNLOAD_DATA_SIZE|Download data size" } },
		{ 27, new[] { "Content", "T|CONTENT_ID|Content ID" } },
		{ 28, new[] { "Limits", "C|BIT:11:ATTRIBUTE|Limited play" } },
		{ 30, new[] { "Save Data", "C|EXIST:INSTALL_DIR_SAVEDATA|Save data directory is set", "T|INSTALL_DIR_SAVEDATA|Save data directory" } },
		{ 31, new[] { "Save Data\nInstall", "C|EXIST:INSTALL_DIR_SAVEDATA_ADD_1|Installs save data",
			"T|CAT:INSTALL_DIR_SAVEDATA_ADD_1,INSTALL_DIR_SAVEDATA_ADD_2,INSTALL_DIR_SAVEDATA_ADD_3,INSTALL_DIR_SAVEDATA_ADD_4,INSTALL_DIR_SAVEDATA_ADD_5,INSTALL_DIR_SAVEDATA_ADD_6,INSTALL_DIR_SAVEDATA_ADD_7|Save data directories (one a line)" } },
		{ 32, new[] { "Additional\nContent", "C|EXIST:IRO_TAG_BMP_0|Tag bitmaps",
			"T|CAT:SERVICE_ID_ADDCONT_ADD_1,SERVICE_ID_ADDCONT_ADD_2,SERVICE_ID_ADDCONT_ADD_3,SERVICE_ID_ADDCONT_ADD_4,SERVICE_ID_ADDCONT_ADD_5,SERVICE_ID_ADDCONT_ADD_6,SERVICE_ID_ADDCONT_ADD_7|Service IDs (one a line)" } },
		{ 33, new[] { "Online", "C|EXIST+BIT:00:ATTRIBUTE2|Online play", "C|EXIST+BIT:01:ATTRIBUTE2|Cross play" } },
		{ 34, new[] { "Tag", "T|IRO_TAG|Tag" } },
		{ 42, new[] { "Download\nSize", "T|DOWNLOAD_DATA_SIZE|Download data size",
			"C|EXIST+BITS:01:00:11:DOWNLOAD_DATA_SIZE_1|Additional download size" } },
		{ 43, new[] { "Extended", "R|EXIST+BITS:16:15:00:ATTRIBUTE2|Default pages", "R|EXIST+BITS:16:15:10:ATTRIBUTE2|2 MiB pages",
			"T|SELF_2MIB_PAGE_AMOUNT|2 MiB page amount" } },
	};
}
