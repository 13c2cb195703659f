using UnityEngine;

/// <summary>This interface is used as definition of OnPhotonSerializeView only.</summary>
/// <remarks>No data is give to this method. It's up to the implementing class to send (write) or receive (read) the data the PhotonView should.</remarks>
public interface IPunObservable
{
	/// <summary>
	/// Implementations both write and read here; reads must come in the same order as the writes.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
