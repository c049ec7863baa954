namespace ExitGames.Client.Photon.LoadBalancing
{
    /// <summary>Options for custom Authentication.</summary>
    public enum CustomAuthenticationType : byte
    {
        /// <summary>A custom service or protocol will be used -- defined by the developer/partner.</summary>
        Custom = 0,

        /// <summary>Steam Authentiction.</summary>
        Steam = 1,

        /// <summary>Facebook Authentiction.</summary>
        Facebook = 2,

        /// <summary>skip Custom Authentication checks for a client.</summary>
        None = byte.MaxValue
    }
}
