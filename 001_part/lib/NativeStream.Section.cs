using System;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// What a NativeStream reads: a section (base offset and length) of a file, or of a memory block
/// when the flag at 8 is set. The fields stand at the byte offsets the stream reads.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
public unsafe struct StreamDescriptor
{
    [FieldOffset(8)] public byte IsMemory;
    [FieldOffset(12)] public IntPtr Memory;
    [FieldOffset(16)] public char* Path;
    [FieldOffset(24)] public long BaseOffset;
    [FieldOffset(32)] public long Length;
}

/// <summary>A read-only section of a file or memory block.</summary>
public partial class NativeStream
{
    private readonly long baseOffset;
    private readonly long streamLength;
    private Stream innerStream;

    public override bool CanSeek
    {
        get { return true; }
    }

    /// <summary>Reads up to the end of the section.</summary>
    public override int Read(byte[] buffer, int offset, int count)
    {
        long left = streamLength - Position;
        return innerStream.Read(buffer, offset, (int)Math.Max(0, Math.Min(count, left)));
    }

    /// <summary>A section of a file.</summary>
    public static unsafe NativeStream OfFile(string path, long offset, long length)
    {
        StreamDescriptor descriptor = new StreamDescriptor { BaseOffset = offset, Length = length };
        IntPtr text = Marshal.StringToHGlobalUni(path);
        try
        {
            descriptor.Path = (char*)text;
            return new NativeStream(&descriptor);
        }
        finally
        {
            Marshal.FreeHGlobal(text);
        }
    }
}

public static class GlobalFunctions
{
    public static void ShowInternalError()
    {
        System.Windows.Forms.MessageBox.Show(NativeMethods.LoadResourceString(0x80000000u), AppUtilities.GetProductName(),
            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
    }
}
