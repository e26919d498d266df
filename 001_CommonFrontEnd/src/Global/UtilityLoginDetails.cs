namespace CommonFrontEnd.Global
{
    /// <summary>
    /// Who is logged on, to which servers, and the state of the session.
    /// </summary>
    public class UtilityLoginDetails
    {
        private static UtilityLoginDetails _getInstance;

        public static UtilityLoginDetails GETInstance
        {
            get
            {
                if (_getInstance == null)
                    _getInstance = new UtilityLoginDetails();
                return _getInstance;
            }
        }

        public bool IsLoggedIN { get; set; }
    }
}
