/// <summary>How a chunk is given to files: replacing their chunks, added to them, or taken away.</summary>
public enum ChunkMode
{
	Switch,
	Add,
	Remove,
}
