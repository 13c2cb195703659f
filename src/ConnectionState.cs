/// <summary>
/// Implicit values run from 0 (Disconnected) to 4 (InitializingApplication); scene switching polls
/// connectionState until it reads Disconnected.
/// </summary>
public enum ConnectionState
{
	/// <summary>Internally used value. You should never get this value in your code.</summary>
	Disconnected,

	/// <summary>Internally used value. You should never get this value in your code.</summary>
	Connecting,

	/// <summary>Internally used value. You should never get this value in your code.</summary>
	Connected,

	/// <summary>Internally used value. You should never get this value in your code.</summary>
	Disconnecting,

	/// <summary>Internally used value. You should never get this value in your code.</summary>
	InitializingApplication,
}
