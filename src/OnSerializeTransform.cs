/// <summary>This setting is used by a PhotonView that uses OnSerialized, to decide what it sends.</summary>
public enum OnSerializeTransform
{
    /// <summary>Send position only.</summary>
    OnlyPosition,

    /// <summary>Send rotation only.</summary>
    OnlyRotation,

    /// <summary>Send scale only.</summary>
    OnlyScale,

    /// <summary>Send position and rotation but not scale.</summary>
    PositionAndRotation,

    /// <summary>Send position, rotation and scale.</summary>
    All
}
