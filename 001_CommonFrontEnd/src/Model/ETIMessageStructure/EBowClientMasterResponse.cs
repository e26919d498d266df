/*
 * Holds a batch of client records. EBowClientUMS carries a record count and a list, and
 * EBowClientDetailsUMS describes one client. Both are plain property bags with no checks, so any
 * value set is returned as it was set.
 */
using System;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.ETIMessageStructure
{
    public class EBowClientUMS : EBaseTradeReply
    {
        /// <summary>
        /// Set on its own; nothing here keeps it equal to lstEBowClientDetailsUMS.Count, so a
        /// reader should check both.
        /// </summary>
        private uint _noOfRecords;

        /// <summary>
        /// Typed as object, so entries are not checked when added and each must be cast when read;
        /// the field stays null until a list is assigned.
        /// </summary>
        private List<Object> _lstEBowClientDetailsUMS;



        public uint NoOfRecords
        {
            get { return _noOfRecords; }
            set { _noOfRecords = value; }
        }

        public List<Object> lstEBowClientDetailsUMS
        {
            get { return _lstEBowClientDetailsUMS; }
            set { _lstEBowClientDetailsUMS = value; }
        }
    }
    public class EBowClientDetailsUMS
    {
        private Int64 _uSID;

        /// <summary>
        /// These six strings start as string.Empty, whereas _status, _type, _CreatedAt and _flag
        /// start as null, so a new instance returns different defaults for the two groups.
        /// </summary>
        string _firstname = string.Empty;
        string _lastname = string.Empty;
        string _loginid = string.Empty;
        string _backofficeId = string.Empty;
        string _adminUsId = string.Empty;
        private string _status;
        private string _type;
        private string _CreatedAt;
        private string _flag;
        

        public Int64 USID
        {
            get{ return _uSID; }
            set{ _uSID = value; }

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
        public string CreatedAt
        {
            get { return _CreatedAt; }
            set { _CreatedAt = value; }
        }
        public string Flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        public string AdminUsId
        {
            get { return _adminUsId; }
            set { _adminUsId = value; }
        }

    }
}
