/// <summary>
/// Byte lobby kinds; Default is implicitly 0, and value 1 is skipped.
/// </summary>
public enum LobbyType : byte
{
	Default,

	SqlLobby = 2,

	AsyncRandomLobby = 3
}
