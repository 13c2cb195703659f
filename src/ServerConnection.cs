/// <summary>
/// Describes the type of server the client is currently connected to.
/// The value of PhotonNetwork.Server is based on this enum.
/// </summary>
public enum ServerConnection
{
	/// <summary>The client is connected to the master server.</summary>
	MasterServer,

	/// <summary>The client is connected to a game server. The client sends events and commands to the game world while on this server.</summary>
	GameServer,

	/// <summary>The client is (temporarily) connected to the NameServer. The NameServer provides the list of AppIDs (applications) for the selected Photon Cloud Subscription.</summary>
	NameServer
}
