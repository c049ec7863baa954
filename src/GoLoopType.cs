/// <summary>
/// Determines the behaviour of looping GoTween animations.
/// </summary>
public enum GoLoopType
{
    /// <summary>
    /// Returns the tween to the starting values and starts the animation anew. This is useful for cycling
    /// animations or things that have a clear defined animation from start to end.
    /// </summary>
    RestartFromBeginning,

    /// <summary>
    /// The end and start position are swapped (current position <--> destination) for every half-loop.
    /// </summary>
    PingPong
}
