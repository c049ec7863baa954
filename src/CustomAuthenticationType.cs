/// <summary>
/// Byte-backed; None is 255, clear of the service values 0 to 2.
/// </summary>
public enum CustomAuthenticationType : byte
{
    /// <summary>
    ///     A custom service or protocol will be used -- defined by the developer/partner.
    /// </summary>
    Custom = 0,

    /// <summary>
    ///     Steam Authentiction.
    /// </summary>
    Steam = 1,

    /// <summary>
    ///     Facebook Authentiction.
    /// </summary>
    Facebook = 2,

    /// <summary>
    ///     Provides a way to skip Custom Authentication checks for a client.
    /// </summary>
    None = byte.MaxValue
}
