/*
 * Scans the disc drives into a combo box and hands callers the scan as unmanaged blocks, which the
 * burn and image-select dialogs keep in pointer fields. Scan returns a table holding a handle of
 * the drive list and an array mapping combo items to list positions. The caller passes both back
 * to Free before the next scan, and both dialogs clear their fields afterwards. CopyImage copies
 * an image container with compression switched on or off. It returns null once the copy is
 * written, or the message of a failed read of the source's header and file table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

/// <summary>The drive table the burn and copy dialogs hold: a handle of the scanned drives.</summary>
public struct BurnContext { public IntPtr Target; }

/// <summary>The one drive-list helper of the burn dialog, the copy dialog and the checker.</summary>
public static unsafe class DriveList
{
	/// <summary>Fills the combo with the drives ("E: media state"); the table and the drive number of each item.</summary>
	public static BurnContext* Scan(ComboBox combo, out int* numbers)
	{
		List<DiscDrive> drives = DiscDrive.Scan();
		combo.Items.Clear();
		// At least one int is allocated, so a scan that finds no drive still returns a block Free
		// can release; item i maps to drive i.
		numbers = (int*)NativeMethods.Allocate((uint)(Math.Max(drives.Count, 1) * sizeof(int)));
		for (int i = 0; i < drives.Count; i++)
		{
			combo.Items.Add(drives[i].Name + " " + drives[i].MediaState);
			numbers[i] = i;
		}
		if (combo.Items.Count > 0)
			combo.SelectedIndex = 0;
		// Free reads the table's first field as a GCHandle and frees it, then frees the table with
		// FreeHGlobal; until then the scanned list stays reachable.
		return (BurnContext*)Handles.Alloc(drives);
	}

	public static void Free(BurnContext* table, int* numbers)
	{
		// Null pointers are skipped, so Free can be called again after a dialog has cleared its
		// fields.
		if (table != null)
		{
			System.Runtime.InteropServices.GCHandle.FromIntPtr(*(IntPtr*)table).Free();
			System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)table);
		}
		if (numbers != null)
			System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)numbers);
	}

	public static DiscDrive Get(BurnContext* table, int number)
	{
		// The number is a position in the scanned list; a number outside it throws
		// ArgumentOutOfRangeException.
		return Handles.Get<List<DiscDrive>>(table)[number];
	}

	public static DiscDrive Find(string name)
	{
		// Rescans the drives on every call and returns null when no drive has that name.
		return DiscDrive.Scan().Find(d => d.Name == name);
	}

	/// <summary>Copies an image (from a drive's disc or a file), compressed or plain; the reason when it can't.</summary>
	public static string CopyImage(string source, string target, bool compress)
	{
		ImageContainer image;
		try
		{
			image = ImageContainer.Read(source);
		}
		catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
		{
			return e.Message;
		}
		// Only the compress bit changes: Options 0x05 copied with compress false gives 0x04, so a
		// skipped digest stays skipped.
		ImageContainer copy = new ImageContainer { Type = image.Type, ContentId = image.ContentId, Fingerprint = image.Fingerprint, BuildInfo = image.BuildInfo, Mdid = image.Mdid,
			Options = compress ? image.Options | ImageContainer.OptionCompress : image.Options & ~ImageContainer.OptionCompress };
		foreach (ImageContainer.Entry e in image.Entries)
		{
			// Every entry is read into memory before the copy is written; errors here and in Write
			// are not caught.
			copy.Entries.Add(new ImageContainer.Entry { Path = e.Path, Data = image.ReadEntry(source, e), Compressed = compress, Modified = e.Modified });
		}
		copy.Write(target);
		return null;
	}
}

public partial class BurnStartDialog
{
	private unsafe void InitializeValue()
	{
		AppUtilities.EnableHelpButton(this, new System.ComponentModel.CancelEventHandler(BurnStartDialog_HelpButtonClicked));
		ScanDrives();
		UpdateImageInfo();
	}

	private unsafe void ScanDrives()
	{
		// The old blocks are freed first, because the fields are overwritten next.
		FreeDriveList();
		int* numbers;
		driveArray = DriveList.Scan(comboTargetDrive, out numbers);
		drvNoList = numbers;
		UpdateDriveState();
	}

	private unsafe void FreeDriveList()
	{
		DriveList.Free(driveArray, drvNoList);
		driveArray = null;
		drvNoList = null;
	}

	/// <summary>The image's information and the media it needs.</summary>
	private void UpdateImageInfo()
	{
		SetEnableForButtonBurn();
		labelReqMediaType.Text = "--";
		tBoxInfo.Text = "";
		if (tboxFileName.Text.Length == 0 || !File.Exists(tboxFileName.Text))
			return;
		try
		{
			ImageContainer image = ImageContainer.Read(tboxFileName.Text);
			long size = new FileInfo(tboxFileName.Text).Length;
			tBoxInfo.Text = string.Format("Content ID: {0}\r\nFiles: {1}\r\nSize: {2:N0} bytes", image.ContentId, image.Entries.Count, size);
			// Chooses by file size against 25,000,000,000 bytes, so a 30,000,000,000-byte image
			// needs dual-layer media.
			labelReqMediaType.Text = size <= 25L * 1000 * 1000 * 1000 ? "BD-R SL / BD-RE SL" : "BD-R DL / BD-RE DL";
		}
		catch (Exception e) when (e is IOException || e is InvalidDataException)
		{
			tBoxInfo.Text = e.Message;
		}
	}
}

public partial class ImageSelectDialog
{
	public unsafe ImageSelectDialog()
	{
		InitializeComponent();
		exitCode = 14506;
		AppUtilities.EnableHelpButton(this, new System.ComponentModel.CancelEventHandler(OnHelpButtonClicked));
		radioDrive.Checked = true;
		RescanDrives();
		OnSourceChanged(this, EventArgs.Empty);
	}

	protected unsafe void RescanDrives()
	{
		ReleaseUnmanagedResources();
		int* numbers;
		sectorBuffer = DriveList.Scan(comboDrive, out numbers);
		entryCountPointer = numbers;
		UpdateOkButtonState();
	}

	protected unsafe void ReleaseUnmanagedResources()
	{
		DriveList.Free(sectorBuffer, entryCountPointer);
		sectorBuffer = null;
		entryCountPointer = null;
	}
}
