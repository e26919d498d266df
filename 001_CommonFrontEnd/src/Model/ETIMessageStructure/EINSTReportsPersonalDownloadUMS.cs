/*
 * Holds one report entry: InstId and DealerId ints, an AUDFlag, a ShareFlag, a last-updated time,
 * a report name and a Fields string, all plain properties.
 */
namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EINSTReportsPersonalDownloadUMS
    {
        private int _InstId;
        private int _DealerId;
        private string _AUDFlag;
        private string _ShareFlag;
        /// <summary>
        /// LastUpdatedTime is a string, not a DateTime, so sorting or comparing by it compares
        /// text.
        /// </summary>
        private string _LastUpdatedTime;
        private string _ReportName;
        private string _Fields;



        public int InstId { get => _InstId; set => _InstId = value; }
        public int DealerId { get => _DealerId; set => _DealerId = value; }
        public string AUDFlag { get => _AUDFlag; set => _AUDFlag = value; }
        public string ShareFlag { get => _ShareFlag; set => _ShareFlag = value; }
        public string LastUpdatedTime { get => _LastUpdatedTime; set => _LastUpdatedTime = value; }
        public string ReportName { get => _ReportName; set => _ReportName = value; }
        public string Fields { get => _Fields; set => _Fields = value; }
    }
}
