// Stand-in for the session, platform, device and SDK-tool checks that the start-up sequence runs
// (AppUtilities.RunSetupSequence): they belong to the host system, outside this project, and here
// they pass so that the programs start.
public partial class AppUtilities
{
	protected static bool InitializeSetup(ulong setupParameter) { return true; }
	protected static bool VerifyPrerequisites() { return true; }
	protected static bool VerifyPlatformState() { return true; }
}

public static partial class NativeMethods
{
	public static void PrepareSession() { }
	public static void FinishSession() { }
	public static void CleanupSession() { }
	public static void BeginSetup() { }
	public static void EndSetup() { }
	public static unsafe void ResetDevice(void* device) { }
	public static bool OpenEnvironment() { return true; }
	public static void CloseEnvironment() { }
	public static bool OpenPlatform() { return true; }
	public static void ClosePlatform() { }
	public static bool IsSdkToolPresent() { return true; }
	public static bool IsDebugToolPresent() { return true; }
}
