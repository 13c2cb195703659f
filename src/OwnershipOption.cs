/// <summary>Options for ownership transfer. Default is Fixed (no transfer).</summary>
/// <example>
/// Search "Ownership Option" in the
/// <a href="https://doc.photonengine.com/en/pun/current/gameplay/ownershiptransfer">online documentation</a> for details.
/// </example>
/// <seealso cref="PhotonView.ownershipTransfer"/>
public enum OwnershipOption
{
    /// <summary>No transferring of ownership. Only the owner of a PhotonView can control and destroy it. This is default.</summary>
    /// <remarks>If a game needs to objects to be instantiated and constantly destroyed based on players joining and leaving, this option is not optimal.<br/>
    /// In that case, switch PhotonView.ownershipTransfer to OwnershipOption.Takeover or ask players to request ownership over an existing object instead of creating a new one.
    /// </remarks>
    Fixed = 0,

    /// <summary>Ownership can be taken away from the current owner who can't object.</summary>
    /// <remarks>
    /// OwnershipTransfer.Takeover is the easiest way to dynamically transfer ownership over PhotonViews.<br/>
    /// Control and ownership of an object can be transferred to any other player who calls TransferOwnership on the PhotonView.<br/>
    /// While you can call TransferOwnership on PhotonViews with a different setting, those calls will fail silently (logging a warning).
    /// </remarks>
    Takeover = 1,

    /// <summary>
    /// Allows transfer of ownership if the current owner agrees.
    /// </summary>
    /// <remarks>The current owner can have its IPunCallbacks.OnOwnershipRequest called to avoid transfers which aren't necessary. If implemented, OnOwnershipRequest will control if the other player can takeover the object’s ownership.<br/></remarks>
    Request = 2,
}
