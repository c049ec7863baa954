/// <summary>
///     Summarizes the connection state of a PhotonNetwork.NetworkingClient.
/// </summary>
public enum ConnectionState
{
    /// <summary>
    /// Values follow declaration order from 0, so inserting a member renumbers later ones.
    /// </summary>
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
}
