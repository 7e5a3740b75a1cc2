using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

/// <summary>What every node of a trophy pack starts with: its kind, and its name and details (UTF-8) in the default language.</summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct PackBuffer
{
	[FieldOffset(0)] public int Kind;
	[FieldOffset(4)] public sbyte* Name;
	[FieldOffset(12)] public sbyte* Description;
}

/// <summary>The trophy set's node: a PackBuffer followed by the general settings at the offsets the dialog reads.</summary>
[StructLayout(LayoutKind.Explicit, Size = 104)]
public unsafe struct PackHeader
{
	[FieldOffset(0)] public PackBuffer Buffer;
	[FieldOffset(20)] public int Flags;
	[FieldOffset(24)] public byte Platform;
	[FieldOffset(28)] public int OutputFormat;
	[FieldOffset(32)] public byte Policy;
	[FieldOffset(33)] public fixed sbyte CommId[16];
	[FieldOffset(49)] public fixed sbyte ServiceLabel[19];
	[FieldOffset(68)] public int ParentalLevel;
	[FieldOffset(72)] public fixed sbyte Version[16];
	/// <summary>The languages the pack has texts for, a bit each.</summary>
	[FieldOffset(88)] public ulong Languages;
}

/// <summary>
/// The trophy pack's native layer: nodes in unmanaged memory (the set 104 bytes, groups 20,
/// trophies 32: hidden at +20, grade at +24, platinum link at +28), their localized texts, the
/// language table and string helpers.
/// </summary>
public static unsafe class TrophyNative
{
	public const int KindSet = 1, KindGroup = 2, KindTrophy = 3;
	public const int TrophySize = 32;

	private static readonly Dictionary<IntPtr, Dictionary<int, string[]>> localized = new Dictionary<IntPtr, Dictionary<int, string[]>>();

	public static int GetLanguageCount() { return Languages.Count; }
	public static bool IsLanguageAvailable(int lang) { return Languages.IsAvailable(lang); }
	public static string GetLanguageName(int lang) { return lang == -1 ? "Default" : Languages.Name(lang); }

	/// <summary>-1 for the default language, -2 for a name that is no language.</summary>
	public static int GetLanguageIndex(string name)
	{
		if (name == "Default")
			return -1;
		for (int lang = 0; lang < Languages.Count; lang++)
			if (Languages.Name(lang) == name)
				return lang;
		return -2;
	}

	public static bool IsLanguageEnabled(PackHeader* header, int lang)
	{
		return lang >= 0 && (header->Languages & (1UL << lang)) != 0;
	}

	public static void* Alloc(uint size)
	{
		IntPtr memory = Marshal.AllocHGlobal((int)Math.Max(size, 1));
		for (int i = 0; i < size; i++)
			((byte*)memory)[i] = 0;
		return (void*)memory;
	}

	public static void Free(void* memory) { Marshal.FreeHGlobal((IntPtr)memory); }

	/// <summary>A new node of the kind, zeroed.</summary>
	public static PackBuffer* NewNode(int kind)
	{
		PackBuffer* node = (PackBuffer*)Alloc(kind == KindSet ? (uint)sizeof(PackHeader) : kind == KindGroup ? 20u : TrophySize);
		node->Kind = kind;
		return node;
	}

	public static void FreeNode(PackBuffer* node)
	{
		SetName(node, null);
		SetDescription(node, null);
		localized.Remove((IntPtr)node);
		Free(node);
	}

	/// <summary>Copies the text as UTF-8, cut to fit max bytes with its terminator.</summary>
	public static void CopyString(sbyte* dest, string text, int max)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
		int n = Math.Min(bytes.Length, max - 1);
		Marshal.Copy(bytes, 0, (IntPtr)dest, n);
		dest[n] = 0;
	}

	public static uint StrLen(sbyte* text)
	{
		uint n = 0;
		while (text != null && text[n] != 0)
			n++;
		return n;
	}

	public static string ToManagedString(sbyte* text, int length)
	{
		return text == null ? "" : new string(text, 0, length, Encoding.UTF8);
	}

	public static string Text(sbyte* text)
	{
		return ToManagedString(text, (int)StrLen(text));
	}

	private static sbyte* Copy(sbyte* text)
	{
		if (text == null)
			return null;
		uint n = StrLen(text);
		sbyte* copy = (sbyte*)Alloc(n + 1);
		Buffer.MemoryCopy(text, copy, n + 1, n);
		return copy;
	}

	public static void SetName(PackBuffer* node, sbyte* text)
	{
		if (node->Name != null)
			Free(node->Name);
		node->Name = Copy(text);
	}

	public static void SetDescription(PackBuffer* node, sbyte* text)
	{
		if (node->Description != null)
			Free(node->Description);
		node->Description = Copy(text);
	}

	private static string[] Localized(PackBuffer* node, int lang)
	{
		Dictionary<int, string[]> texts;
		if (!localized.TryGetValue((IntPtr)node, out texts))
			localized[(IntPtr)node] = texts = new Dictionary<int, string[]>();
		string[] pair;
		if (!texts.TryGetValue(lang, out pair))
			texts[lang] = pair = new[] { "", "" };
		return pair;
	}

	public static void SetLocalizedName(PackBuffer* node, int lang, sbyte* text) { Localized(node, lang)[0] = Text(text); }
	public static void SetLocalizedDescription(PackBuffer* node, int lang, sbyte* text) { Localized(node, lang)[1] = Text(text); }
	public static string GetLocalizedName(PackBuffer* node, int lang) { return Localized(node, lang)[0]; }
	public static string GetLocalizedDescription(PackBuffer* node, int lang) { return Localized(node, lang)[1]; }

	/// <summary>Drops a language's texts from a node.</summary>
	public static void RemoveLocalized(PackBuffer* node, int lang)
	{
		Dictionary<int, string[]> texts;
		if (localized.TryGetValue((IntPtr)node, out texts))
			texts.Remove(lang);
	}

	/// <summary>The output format an item of the format combo names ("Format 3 (...)" gives 3), or -1.</summary>
	public static int ParseOutputFormat(string item)
	{
		int format;
		return item != null && item.StartsWith("Format ") && int.TryParse(item.Substring(7, 1), out format) ? format : -1;
	}

	public static string PromptOpenFile(string filter, string initial)
	{
		using (OpenFileDialog dialog = new OpenFileDialog())
		{
			dialog.Filter = filter;
			dialog.FileName = initial;
			return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
		}
	}
}
