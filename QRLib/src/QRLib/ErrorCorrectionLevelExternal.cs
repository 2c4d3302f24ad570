namespace QRLib
{
    /// <summary>
    /// To save compatibility and using previous properties and configuration - it can be changed
    /// </summary>
    public enum ErrorCorrectionLevelExternal
    {
        /// <summary>
        /// GetQrString skips L and tries only the other levels.
        /// </summary>
        L,M,Q,H
    }
}
