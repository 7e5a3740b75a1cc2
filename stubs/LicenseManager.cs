// Stand-in for the licence lookup, which is outside this project: no licence is ever applied
// here, so every check refuses and the licence-gated build options stay hidden.
public static class LicenseManager
{
	public static uint GetLicenseIDAtApplyingLicense() { return 0; }
	public static bool LicenseStatus(uint licenseId) { return false; }
	public static bool IsSubitemID(uint profileFlags) { return false; }
	public static bool IsInitTitleID(uint licenseId) { return false; }
}
