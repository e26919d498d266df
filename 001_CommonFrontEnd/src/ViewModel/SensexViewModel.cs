/*
 * Holds one Sensex index broadcast as plain settable properties, raising no change notifications
 * unlike BaseViewModel.
 */
namespace CommonFrontEnd.ViewModel {
    public class SensexViewModel {
        public int broadcast { get; set; }
        public string broadcastTime { get; set; }
        public int broadcastCounter { get; set; }
        public bool isShrink { get; set; }
        /// <summary>
        /// Time is held as text and as separate hour, minute and second fields; nothing here keeps
        /// them consistent.
        /// </summary>
        public int broadcastHour { get; set; }
        public int broadcastMinute { get; set; }
        public int broadcastSecond { get; set; }
        public int broadcastSessionIdentifier { get; set; }
        public double previousCloseSensex { get; set; }
        public double currentBroadcast { get; set; }
        public int broadcastIndexCode { get; set; }
        public bool isDummy { get; set; }
    }
}
