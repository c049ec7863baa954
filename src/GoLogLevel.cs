/// <summary>
/// controls the verbosity of GoTween logs
/// </summary>
public enum GoLogLevel
{
    /// <summary>
    /// None is 0, so a field left unset means no logging.
    /// </summary>
    None,
    Info,
    Warn,
    Error
}
