/// <summary>
/// Byte-sized matchmaking modes valued 0, 1 and 2 in declaration order.
/// </summary>
public enum MatchmakingMode : byte
{
	FillRoom,

	SerialMatching,

	RandomMatching
}
