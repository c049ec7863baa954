/// <summary>
/// Sets the game play mode.
/// </summary>
public enum PlayMode
{
    /// <summary>
    /// Puts the game on Main Menu.
    /// </summary>
    Menu,

    /// <summary>
    /// Signs that the current game session initiated from an invite.
    /// </summary>
    Invite,

    /// <summary>
    /// Singleplayer mode.
    /// </summary>
    Solo,

    /// <summary>
    /// Multiplayer on one device (Hot Seat).
    /// </summary>
    OneDevice,

    /// <summary>
    /// Networking online, random matchmaking.
    /// </summary>
    NetworkRandom,

    /// <summary>
    /// Networking online, play with friends.
    /// </summary>
    NetworkFriends,

}
