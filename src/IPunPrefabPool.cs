using UnityEngine;

/// <summary>Interface used in PUN to provide a way to override how prefabs are instantiated and destroyed.</summary>
/// <remarks>Your provider/manager can implement these methods any way you need it.<br/>
/// Also consider implementing an way to cache the spawned prefabs which you can prefill without actually instantiating them on-demand.
/// </remarks>
/// <seealso cref="PhotonNetwork.PrefabPool"/>
public interface IPunPrefabPool
{
	/// <summary>
	/// Implementations decide whether the object is destroyed or kept for reuse by their own cache.
	/// </summary>
	void Destroy(GameObject gameObject);
}
