/// <summary>
/// Sets how ownership of a networked object may change.
/// </summary>
public enum OwnershipOption
{
    /// <summary>
    /// Ownership is fixed.
    /// </summary>
    Fixed,

    /// <summary>
    /// Ownership can be taken over by another player.
    /// </summary>
    Takeover,

    /// <summary>
    /// Ownership has to be requested from the current owner.
    /// </summary>
    Request
}
