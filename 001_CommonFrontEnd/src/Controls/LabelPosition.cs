namespace CommonFrontEnd.Controls
{
    /// <summary>
    /// Left is the first member, so a default value places labels left of the textbox.
    /// </summary>
    public enum LabelPosition
    {
        /// <summary>
        /// Labels are Left of the Textbox
        /// </summary>
        Left,
        /// <summary>
        /// Labels are Above the Textbox
        /// </summary>
        Top
    }
}
