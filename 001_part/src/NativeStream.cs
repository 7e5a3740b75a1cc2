using System;
using System.Runtime.InteropServices;
using System.IO;

public partial class NativeStream : System.IO.Stream {
    /// <summary>
    /// Reads the descriptor at fixed byte offsets: 24 is the base offset and 32 is the length. A
    /// nonzero byte at 8 selects a memory buffer addressed by the pointer at 12. Otherwise the
    /// char pointer at 16 gives a file path.
    /// </summary>
    unsafe public NativeStream(StreamDescriptor* descriptor) {
        this.baseOffset = *(long*)((byte*)descriptor + 24);
        this.streamLength = *(long*)((byte*)descriptor + 32);
        try {
            if ((*((byte*)descriptor + 8) != 0)) {
                byte[] buffer;
                // The length is cast to int, so for a memory source it must fit in an int.
                buffer = new byte[((int)(this.streamLength))];
                System.Runtime.InteropServices.Marshal.Copy(*((System.IntPtr*)((byte*)descriptor + 12)), buffer, 0, ((int)(this.streamLength)));
                this.innerStream = new System.IO.MemoryStream(buffer, 0, ((int)(this.streamLength)));
            }
            else {
                string path;
                path = new string(*((char**)((byte*)descriptor + 16)));
                this.innerStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // The file starts positioned at baseOffset, so Position reads 0.
                Seek(0, System.IO.SeekOrigin.Begin);
            }
        }
        catch {
            base.Dispose(true);
            throw;
        }
    }
    private void CloseInnerStream() {
        if ((this.innerStream != null)) {
            this.innerStream.Close();
        }
        this.innerStream = null;
    }
    public override bool CanRead {
        get {
            return true;
        }
    }
    public override bool CanWrite {
        get {
            return false;
        }
    }
    public override long Length {
        get {
            return this.streamLength;
        }
    }
    /// <summary>
    /// Position is relative to the section. For example, with baseOffset 100, an inner position of
    /// 130 reads as 30.
    /// </summary>
    public override long Position {
        get {
            return (this.innerStream.Position - this.baseOffset);
        }
        set {
            this.innerStream.Position = (value + this.baseOffset);
        }
    }
    unsafe public override void Flush() {
        Module1.ᜀ(0, 0);
    }
    unsafe public override long Seek(long offset, System.IO.SeekOrigin origin) {
        long r = 0;
        switch (origin) {
            case System.IO.SeekOrigin.Begin:
                r = this.innerStream.Seek((offset + this.baseOffset), origin) - this.baseOffset;
                break;
            case System.IO.SeekOrigin.Current:
                r = this.innerStream.Seek(offset, origin) - this.baseOffset;
                break;
            case System.IO.SeekOrigin.End:
                // The offset is turned into one that is relative to the end of the inner stream.
                // For example, with base 100, length 50, a file length of 400 and offset -10, the
                // value passed is -260. That gives an absolute position of 140, which is 10 bytes
                // before the section end and is returned as 40, like Position.
                r = this.innerStream.Seek((this.baseOffset + this.streamLength + offset - this.innerStream.Length), origin) - this.baseOffset;
                break;
            default:
                Module1.ᜀ(0, 0);
                break;
        }
        return r;
    }
    unsafe public override void SetLength(long value) {
        Module1.ᜀ(0, 0);
    }
    unsafe public override void Write(byte[] buffer, int offset, int count) {
        Module1.ᜀ(0, 0);
    }
    protected override void Dispose(bool disposing) {
        try {
            if (disposing) {
                this.CloseInnerStream();
            }
        }
        finally {
            base.Dispose(disposing);
        }
    }
}
