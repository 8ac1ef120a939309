/// <summary>
/// This static class is intended to contain constants that govern the programmes string selection.
/// </summary>
public static class Common
{
	/// <summary>
	/// Layer names must match the project's layer settings; NameToLayer returns -1 for an unknown
	/// name.
	/// </summary>
	public const string Game = "Game";

	public const string Ground = "Ground";

	public const string Plane = "Plane";

	public const string Zoom = "Zoom";

	public const string IsWalking = "IsWalking";

	public const string IsWorking = "IsWorking";

	public const string IsRecreational = "IsRecreational";
}
