// Stand-in for the edition checks of the licence service, which is outside this project: the
// non-game and emulation editions are never available here.
public static partial class NativeMethods
{
	public static bool IsNonGameAvailable() { return false; }
	public static bool IsPs2EmuAvailable() { return false; }
}
