using System.Collections.Generic;

namespace CommonFrontEnd.Model.OtherMessageStructure
{
    public class OrderTypeMessage
    {
        /// <summary>
        /// Keyed by uint message code. It stays null until assigned, because nothing here creates
        /// the dictionary.
        /// </summary>
        public Dictionary<uint, string> MessageList { get; set; }
    }
}
