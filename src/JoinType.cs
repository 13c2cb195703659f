/// <summary>
/// Internal tag for which of four room create or join operations is meant.
/// </summary>
internal enum JoinType
{
	CreateRoom,

	JoinRoom,

	JoinRandomRoom,

	JoinOrCreateRoom
}
