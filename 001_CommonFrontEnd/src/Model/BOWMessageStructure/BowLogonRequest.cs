/*
 * Carries the user id, password and a date-time sent with a logon.
 */
using System;

namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowLogonRequest
    {
        public string BowUserID { get; set; }
        public string BowPassword { get; set; }
        public DateTime BOWTodaysDateTime { get; set; }
    }
}
