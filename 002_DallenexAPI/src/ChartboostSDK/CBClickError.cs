namespace ChartboostSDK
{
    /// <summary>
    /// Contains the different types of clicking errors supported
    /// </summary>
    public enum CBClickError
    {
        /// <summary>
        /// UriInvalid is zero, so a default value reads as UriInvalid.
        /// </summary>
        UriInvalid,
        UriUnrecognized,
        AgeGateFailure,
        Internal
    }
}
