using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>
/// The per-user settings record GetSettings hands out: the feature gates' bits and the package
/// generator's proxy and reminder settings.
/// </summary>
public unsafe struct UserSettings
{
	public uint Features;
	public int ProxyMode;
	public int ProxyPort;
	public bool FileCompressionReminder;
	public fixed char ProxyAddress[256];
}

/// <summary>
/// The library's native layer, under the names the views call.
/// </summary>
public static unsafe partial class NativeMethods
{
	public const uint PrimaryFlag = 0x01, SecondaryFlag = 0x02, TertiaryFlag = 0x04,
		PrimaryEnabled = 0x08, FeatureAvailable = 0x10, Configured = 0x20;

	private static UserSettings* settings;

	// How many values each message id is formatted with by its callers.
	private static readonly Dictionary<uint, int> messageArgs = new Dictionary<uint, int> {
		{ 536907778u, 1 }, { 536907784u, 1 }, { 1073778695u, 1 }, { 2147520513u, 1 },
		{ 2147520514u, 1 }, { 2147520518u, 1 }, { 2147520535u, 1 }, { 2147520545u, 1 },
		{ 2147520557u, 1 }, { 2147520558u, 1 }, { 2147520560u, 1 }, { 2147520565u, 1 },
		{ 2147520576u, 1 }, { 1073778694u, 2 }, { 2147520555u, 2 }, { 2147520556u, 2 },
		{ 2147520559u, 2 }, { 2147520579u, 2 }, { 2147520580u, 3 },
	};

	/// <summary>
	/// The one message lookup: the texts are not part of this repository, so the text names the id,
	/// followed by the values its callers format into it.
	/// </summary>
	public static string LoadResourceString(uint id)
	{
		string text = string.Format("[0x{0:X8}]", id);
		int count;
		if (messageArgs.TryGetValue(id, out count))
		{
			for (int i = 0; i < count; i++)
			{
				text += "\r\n{" + i + "}";
			}
		}
		return text;
	}

	/// <summary>
	/// The one assertion trap: a state the code holds impossible.
	/// </summary>
	public static void Assert(int condition, int code)
	{
		if (condition == 0)
		{
			throw new InvalidOperationException(string.Format("Internal error (0x{0:X8})", code));
		}
	}

	public static UserSettings* GetSettings()
	{
		if (settings == null)
		{
			settings = (UserSettings*)Marshal.AllocHGlobal(sizeof(UserSettings));
			*settings = new UserSettings();
			settings->ProxyPort = -1;
			Module1.LoadUserSettings(settings);
		}
		return settings;
	}

	public static bool CheckPrimaryFlag(UserSettings* s) { return (s->Features & PrimaryFlag) != 0; }
	public static bool CheckSecondaryFlag(UserSettings* s) { return (s->Features & SecondaryFlag) != 0; }
	public static bool CheckTertiaryFlag(UserSettings* s) { return (s->Features & TertiaryFlag) != 0; }
	public static bool CheckPrimaryEnabled(UserSettings* s) { return (s->Features & PrimaryEnabled) != 0; }
	public static bool CheckFeatureAvailable(UserSettings* s) { return (s->Features & FeatureAvailable) != 0; }
	public static bool CheckConfigured(UserSettings* s) { return (s->Features & Configured) != 0; }

	public static uint GetNonGameFlag() { return 0; }
	public static uint GetPs2EmuFlag() { return 0; }

	/// <summary>
	/// The help button's image: a question mark drawn to fit the strip's height.
	/// </summary>
	public static Image LoadHelpIcon(int width, int height)
	{
		int size = Math.Max(16, Math.Min(height, 24) - 4);
		Bitmap bmp = new Bitmap(size, size);
		using (Graphics g = Graphics.FromImage(bmp))
		using (Font font = new Font(FontFamily.GenericSansSerif, size * 0.6f, FontStyle.Bold, GraphicsUnit.Pixel))
		{
			g.Clear(Color.Transparent);
			g.FillEllipse(Brushes.SteelBlue, 0, 0, size - 1, size - 1);
			StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			g.DrawString("?", font, Brushes.White, new RectangleF(0, 0, size, size), center);
		}
		return bmp;
	}
}
