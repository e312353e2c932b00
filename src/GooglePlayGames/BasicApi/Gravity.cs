namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Gravity describes how a Popup should be aligned to the game window.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Values mirror the Android Gravity constants named beside them, so they can pass to the
        /// platform unchanged.
        /// </summary>
        TOP = (0x30 /* Gravity.TOP */),
        BOTTOM = (0x50 /* Gravity.BOTTOM */),
        LEFT = (0x03 /* Gravity.LEFT */),
        RIGHT = (0x05 /* Gravity.RIGHT */),
        CENTER_HORIZONTAL = (0x01/* Gravity.CENTER_HORIZONTAL */)
    }
}
