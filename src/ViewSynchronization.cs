/// <summary>Options to synchronize Unity-related features with Photon (out of the box).</summary>
public enum ViewSynchronization
{
    /// <summary>Turns synchronization off.</summary>
    Off,

    /// <summary>Reliable, delta-compressed updates.</summary>
    ReliableDeltaCompressed,

    /// <summary>Unreliable updates.</summary>
    Unreliable,

    /// <summary>Unreliable updates, only sent on change.</summary>
    UnreliableOnChange
}
