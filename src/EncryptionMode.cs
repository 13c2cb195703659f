/// <summary>Setting to turn encryption off or on for supported GpBinaryV18 (LoadBalancing) protocols.</summary>
/// <remarks>If active, the connection is switched over to GpBinaryV18 (non-relay mode, requires authentication) which includes the option to encrypt all messages between the client and server.</remarks>
/// <seealso cref="PhotonNetwork.EncryptionMode"/>
/// <seealso cref="PhotonNetwork.NetworkingPeer.EstablishEncryption()"/>
public enum EncryptionMode
{
	/// <summary>Default mode: encrypts only passwords and user-data (creation and join methods).</summary>
	PayloadEncryption = 0,

	/// <summary>All datagrams are encrypted. Less performance for encryption and the need for auth make this a rare case.</summary>
	DatagramEncryption = 10
}

/// <summary>Defines, which parameters can be read from the Encryption Data Dictionary.</summary>
/// <remarks>This will most likely only be needed for PUN Plus.</remarks>
/// <seealso cref="PhotonNetwork.NetworkingPeer.EstablishEncryption()"/>
public static class EncryptionDataParameters
{
	/// <summary>Key for encryption mode: 0 means payload encryption only, 10 is full encryption with logic from UDP.</summary>
	public const byte Mode = 0;
	/// <summary>Key for the encryption secret (would be EncrA for Diffie-Hellman).</summary>
	public const byte Secret1 = 1;
	/// <summary>Key for the encryption salt (would be EncrB for Diffie-Hellman).</summary>
	public const byte Secret2 = 2;
}
