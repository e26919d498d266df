using System;

namespace CommonFrontEnd.Model
{
    /// <summary>
    /// One broadcast message as queued for the all-indices window.
    /// </summary>
    public class MessageArrivedEventArgs : EventArgs
    {
    }
}
