/*
 * Checks one file according to the check mode and reports the result in this dialog. The mode's
 * high 16 bits pick the checker, and each checker adds text findings to one shared list. The
 * dialog then gets the file name as its title, a count summary and at most max findings. The
 * return value is the total number of findings, which can be more than the number shown.
 */
using System;
using System.Collections.Generic;
using System.IO;

public partial class MessageDialog
{
	/// <summary>
	/// The one file checker: checks the file of the type the mode's high word names (0x0006 param
	/// file, 0x0007 trophy pack), lists at most max findings and a summary, and returns the number of findings.
	/// </summary>
	public int CheckFile(string file, uint mode, byte max, uint flags)
	{
		List<string> findings = new List<string>();
		// For example, mode 0x00060001 shifts to 0x0006 and runs the param-file check.
		switch (mode >> 16)
		{
		case 0x0006:
			CheckParamFile(file, findings);
			break;
		case 0x0007:
			findings.AddRange(TrophyPack.Check(file));
			break;
		default:
			findings.Add(string.Format("Unknown check mode 0x{0:X8}", mode));
			break;
		}
		SetTitle(Path.GetFileName(file));
		SetOverviewText(findings.Count == 0 ? "No problems found." : string.Format("{0} problem(s) found.", findings.Count));
		ConvertToCloseOnly();
		// With 5 findings and max 3, the first three are shown but 5 is returned; max 0 shows
		// nothing.
		tboxErrMsg.Text = string.Join("\r\n", findings.GetRange(0, Math.Min(findings.Count, max)).ToArray());
		return findings.Count;
	}

	private static void CheckParamFile(string file, List<string> findings)
	{
		string error;
		SfoFile sfo = SfoFile.TryRead(file, out error);
		if (sfo == null)
		{
			findings.Add("Unreadable file: " + error);
			return;
		}
		foreach (SfoFile.Entry e in sfo.Entries)
		{
			if (!CgiMain.IsKnownKey(e.Key))
			{
				findings.Add(e.Key + ": unknown key");
				continue;
			}
			ushort format = CgiMain.KeyToFormat(e.Key);
			// The checks form one else-if chain, so each entry gets at most one finding: wrong
			// format first, then excess length, then a bad value.
			if (e.Format != format)
			{
				findings.Add(string.Format("{0}: format {1}, expected {2}", e.Key, CgiMain.FormatToString(e.Format), CgiMain.FormatToString(format)));
			}
			else if (e.Length > CgiMain.KeyToMaxLength(e.Key, 0))
			{
				findings.Add(string.Format("{0}: {1} bytes, at most {2}", e.Key, e.Length, CgiMain.KeyToMaxLength(e.Key, 0)));
			}
			else if (format == CgiMain.FormatInt32 ? e.Length != 4 : (e.Length == 0 || e.Data[e.Length - 1] != 0 || !IsUtf8(e.Data, e.Length - 1)))
			{
				findings.Add(e.Key + ": invalid value");
			}
		}
	}

	private static bool IsUtf8(byte[] data, int length)
	{
		try
		{
			// With throwOnInvalidBytes set, a malformed sequence throws DecoderFallbackException,
			// which derives from ArgumentException and is caught below.
			new System.Text.UTF8Encoding(false, true).GetString(data, 0, length);
			return true;
		}
		catch (ArgumentException)
		{
			return false;
		}
	}
}
