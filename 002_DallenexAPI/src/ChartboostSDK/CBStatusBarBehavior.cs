namespace ChartboostSDK {
//Contains the different properties to allow the fullscreen ad to respect the status bar (iOS only)
    public enum CBStatusBarBehavior
    {
        /// <summary>
        /// Values are explicit, 0 to 2; Ignore is the default for unset fields.
        /// </summary>
        Ignore = 0, //Ignore the status bar completely
        RespectButtons = 1, //Respect the button bar but does not cover the carrier info
        Respect = 2 //Respect the Status bar but does not cover carrier status bar
    }
}
