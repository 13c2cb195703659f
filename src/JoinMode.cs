/// <summary>
/// Byte-sized join modes valued 0 to 3, from plain join to rejoin only.
/// </summary>
public enum JoinMode : byte
{
	Default = 0,

	CreateIfNotExists = 1,

	JoinOrRejoin = 2,

	RejoinOnly = 3
}
