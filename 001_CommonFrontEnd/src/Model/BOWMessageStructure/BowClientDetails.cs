/*
 * Holds one client's details: numeric id, names, login and back-office ids, status, type, creation
 * time, a one-character flag and an admin id. Every string field starts as an empty string rather
 * than null, so reads made before assignment return "". Properties are plain pass-throughs that
 * store exactly what they are given, including null if a caller assigns it.
 */
using System;

namespace CommonFrontEnd.Model.BOWMessageStructure
{
    public class BowClientDetails
    {
        /// <summary>
        /// USID defaults to 0 until assigned.
        /// </summary>
        private long _uSID;
        private string _firstname = string.Empty;
        private string _lastname = string.Empty;
        private string _loginid = string.Empty;
        private string _backofficeId = string.Empty;
        private string _status = string.Empty;
        private string _type = string.Empty;
        /// <summary>
        /// Left unset, CreatedAt is DateTime.MinValue, so code that treats it as a real time should
        /// check for that value.
        /// </summary>
        private DateTime _createdAt;
        /// <summary>
        /// The flag defaults to the null character '\0' when never assigned.
        /// </summary>
        private char _flag;
        /// <summary>
        /// The admin id is text here, while USID is a long. The two are not converted or linked.
        /// </summary>
        private string _adminUsId = string.Empty;
        public long USID
        {
            get { return _uSID; }
            set { _uSID = value; }
        }
        public string FirstName
        {
            get { return _firstname; }
            set { _firstname = value; }
        }
        public string LastName
        {
            get { return _lastname; }
            set { _lastname = value; }
        }
        public string LoginId
        {
            get { return _loginid; }
            set { _loginid = value; }
        }
        public string BackOfficeId
        {
            get { return _backofficeId; }
            set { _backofficeId = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public DateTime CreatedAt
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }
        public char Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        public string AdminUsId
        {
            get { return _adminUsId; }
            set { _adminUsId = value;}
        }

    }
}
