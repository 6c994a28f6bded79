namespace StartComp.UserInterface
{
    /// <summary>
    /// Corners of the main screen where StartComp window can be anchored to.
    /// </summary>
    public enum WindowAnchor
    {
        /// <summary>
        /// Screen upper left corner.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Screen upper right corner.
        /// </summary>
        TopRight,

        /// <summary>
        /// Screen bottom left corner.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Screen bottom right corner.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Centered on screen.
        /// </summary>
        Center
    }
}
