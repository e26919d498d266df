namespace CommonFrontEnd.Common
{
    /// <summary>
    /// Interface for any Event Args converters.
    /// </summary>
    public interface IEventArgsConverter
    {
        /// <summary>
        /// Turns an event argument into the value passed on, optionally shaped by a parameter.
        /// </summary>
        object Convert(object value, object parameter);
    }
}
