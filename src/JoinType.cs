/// <summary>
/// Kinds of room join operations.
/// </summary>
internal enum JoinType
{
    /// <summary>
    /// Explicit values 0 to 3; internal, so only this assembly sees it.
    /// </summary>
    CreateGame = 0,
    JoinGame = 1,
    JoinRandomGame = 2,
    JoinOrCreateOnDemand = 3
}
