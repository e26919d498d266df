/*
 * Holds one client login record as plain get/set properties over private fields, with no
 * validation and no change notification, so a bound view would not refresh on its own when a value
 * changes. Most string fields start as string.Empty, so reading them before assignment gives an
 * empty string rather than null.
 */
using System;

namespace CommonFrontEnd.Model.Profiling
{
    public class BowClientProfilingModel
    {
        private string _firstname = string.Empty;
        public string FirstName
        {
            get { return _firstname; }
            set { _firstname = value; }
        }

        private string _lastname = string.Empty;
        public string LastName
        {
            get { return _lastname; }
            set { _lastname = value; }
        }

        private string _loginid = string.Empty;
        public string LoginId
        {
            get { return _loginid; }
            set { _loginid = value; }
        }

        private string _fullloginid = string.Empty;
        public string FullLoginId
        {
            get { return _fullloginid; }
            set { _fullloginid = value; }
        }

        /// <summary>
        /// Defaults to 0 until assigned.
        /// </summary>
        private long _uSID;
        public long USID
        {
            get { return _uSID; }
            set { _uSID = value; }
        }

        private string _backofficeId = string.Empty;
        public string BackOfficeId
        {
            get { return _backofficeId; }
            set { _backofficeId = value; }
        }

        private string _status = string.Empty;
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _type = string.Empty;
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Unlike the other string fields here, this one starts as null, so code reading it before
        /// assignment must allow for null; the time is kept as text, not a DateTime.
        /// </summary>
        private string _createdAt;
        public string CreatedAt
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }

        /// <summary>
        /// A char field defaults to '\0' until it is set.
        /// </summary>
        private char _flag;
        public char Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        
        /// <summary>
        /// Held as a string, while USID is a long, so comparing the two needs a conversion.
        /// </summary>
        private string _adminUsId = string.Empty;
        public string AdminUsId
        {
            get { return _adminUsId; }
            set { _adminUsId = value; }
        }
    }
}
