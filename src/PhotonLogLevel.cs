/// <summary>Options for optimal level of log output for Debug and build target.</summary>
public enum PhotonLogLevel
{
    /// <summary>
    /// ErrorsOnly is 0, so an unset level is the quietest.
    /// </summary>
    ErrorsOnly,
    Informational,
    Full
}
