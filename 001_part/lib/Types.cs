/// <summary>How a chunk is given to files: replacing their chunks, added to them, or taken away.</summary>
public enum ChunkMode
{
	Switch,
	Add,
	Remove,
}

/// <summary>How a scenario's initial chunks for the disc relate to those for download.</summary>
public enum DiscKind
{
	NotSpecified,
	SameAsDownload,
	Different,
}

/// <summary>An 8-byte language bitmap: language n is bit 0x80 >> n % 8 of byte n / 8.</summary>
public unsafe struct ChunkBitmap
{
	public fixed byte Bits[8];
}
