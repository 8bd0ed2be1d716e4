/// <summary>
/// Holds the bundle version as a fixed, read-only string.
/// </summary>
public static class CurrentBundleVersion
{
	public static readonly string version = "1.01";
}
