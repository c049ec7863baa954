/// <summary>
/// We get three IP/Port pairs during the connect workflow. This enum is used to separate the currently used one.
/// </summary>
public enum ServerConnection
{
    // ReSharper disable InconsistentNaming

    MasterServer,
    /// <summary>
    /// GameServer is 1; NameServer, declared last, is 2.
    /// </summary>
    GameServer,

    // ReSharper restore InconsistentNaming
    NameServer
}
