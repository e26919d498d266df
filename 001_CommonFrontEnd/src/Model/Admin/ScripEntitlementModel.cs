/*
 * Holds the scrip entitlement settings for one level and name. These are two member-level apply
 * flags, three string lists of blocked, group-blocked and allowed entries, and seventeen
 * independent block flags: GSM0 to GSM6, SMS1, ASM_LT1 to ASM_LT4, IRP0 to IRP2 and ASM_ST1 to
 * ASM_ST2. The class inherits BaseViewModel, but no setter here raises a change notification, so
 * bound controls do not refresh when a value is changed after binding. The lists start as null and
 * the flags start as false. This class does not validate or link any combination of them.
 */
using CommonFrontEnd.ViewModel;
using System.Collections.Generic;

namespace CommonFrontEnd.Model.Admin
{
    public class ScripEntitlementModel : BaseViewModel
    {
        /// <summary>
        /// Free text. Nothing here limits which level values are allowed.
        /// </summary>
        private string _level;
        public string level
        {
            get { return _level; }
            set
            {
                _level = value;
            }
        }

        private string _name;
        public string name
        {
            get { return _name; }
            set
            {
                _name = value; 
            }
        }


        /// <summary>
        /// Kept separately from isMemberLevelApply. This class does not keep the two in step, and
        /// both start as false.
        /// </summary>
        private bool _isMemberLevelApplyAdmin;
        public bool isMemberLevelApplyAdmin
        {
            get { return _isMemberLevelApplyAdmin; }
            set { _isMemberLevelApplyAdmin = value; }
        }

        private bool _isMemberLevelApply;
        public bool isMemberLevelApply
        {
            get { return _isMemberLevelApply; }
            set { _isMemberLevelApply = value; }
        }

        /// <summary>
        /// Null until assigned, so callers must set a list before adding to it. The setter stores
        /// the caller's list reference, so later changes to that list are seen through this
        /// property.
        /// </summary>
        private List<string> _BlockedScripList;
        public List<string> BlockedScripList
        {
            get { return _BlockedScripList; }
            set { _BlockedScripList = value; }
        }

        /// <summary>
        /// Works the same as BlockedScripList: null at first, and holds a shared reference.
        /// </summary>
        private List<string> _groupBlock;
        public List<string> groupBlock
        {
            get { return _groupBlock; }
            set { _groupBlock = value; }
        }

        /// <summary>
        /// Also null until assigned. This class does not check it against the blocked lists, so the
        /// same entry can appear in both.
        /// </summary>
        private List<string> _allowScrips;
        public List<string> allowScrips
        {
            get { return _allowScrips; }
            set { _allowScrips = value; }
        }

        /// <summary>
        /// GSM0Block through GSM6Block are seven separate flags. Setting one does not change the
        /// others.
        /// </summary>
        private bool _GSM0Block;
        public bool GSM0Block
        {
            get { return _GSM0Block; }
            set
            {
                _GSM0Block = value;
            }
        }

        private bool _GSM1Block;
        public bool GSM1Block
        {
            get { return _GSM1Block; }
            set
            {
                _GSM1Block = value;
            }
        }

        private bool _GSM2Block;
        public bool GSM2Block
        {
            get { return _GSM2Block; }
            set
            {
                _GSM2Block = value;
            }
        }
        private bool _GSM3Block;
        public bool GSM3Block
        {
            get { return _GSM3Block; }
            set
            {
                _GSM3Block = value;
            }
        }
        private bool _GSM4Block;
        public bool GSM4Block
        {
            get { return _GSM4Block; }
            set
            {
                _GSM4Block = value;
            }
        }
        private bool _GSM5Block;
        public bool GSM5Block
        {
            get { return _GSM5Block; }
            set
            {
                _GSM5Block = value;
            }
        }
        private bool _GSM6Block;
        public bool GSM6Block
        {
            get { return _GSM6Block; }
            set
            {
                _GSM6Block = value;
            }
        }
        /// <summary>
        /// Stands alone between the GSM and ASM groups, with no link to the flags around it.
        /// </summary>
        private bool _SMS1Block;
        public bool SMS1Block
        {
            get { return _SMS1Block; }
            set
            {
                _SMS1Block = value;
            }
        }
        /// <summary>
        /// ASM_LT1Block through ASM_LT4Block are four separate flags that start as false.
        /// </summary>
        private bool _ASM_LT1Block;
        public bool ASM_LT1Block
        {
            get { return _ASM_LT1Block; }
            set
            {
                _ASM_LT1Block = value;
            }
        }
        private bool _ASM_LT2Block;
        public bool ASM_LT2Block
        {
            get { return _ASM_LT2Block; }
            set
            {
                _ASM_LT2Block = value;
            }
        }
        private bool _ASM_LT3Block;
        public bool ASM_LT3Block
        {
            get { return _ASM_LT3Block; }
            set
            {
                _ASM_LT3Block = value;
            }
        }
        private bool _ASM_LT4Block;
        public bool ASM_LT4Block
        {
            get { return _ASM_LT4Block; }
            set
            {
                _ASM_LT4Block = value;
            }
        }

        /// <summary>
        /// IRP0Block through IRP2Block are three separate flags. Like all the flags here, they are
        /// plain stores with no notification.
        /// </summary>
        private bool _IRP0Block;
        public bool IRP0Block
        {
            get { return _IRP0Block; }
            set
            {
                _IRP0Block = value;
            }
        }
        private bool _IRP1Block;
        public bool IRP1Block
        {
            get { return _IRP1Block; }
            set
            {
                _IRP1Block = value;
            }
        }
        private bool _IRP2Block;
        public bool IRP2Block
        {
            get { return _IRP2Block; }
            set
            {
                _IRP2Block = value;
            }
        }
        /// <summary>
        /// ASM_ST1Block and ASM_ST2Block are kept apart from the ASM_LT flags. Setting one group
        /// does not affect the other.
        /// </summary>
        private bool _ASM_ST1Block;
        public bool ASM_ST1Block
        {
            get { return _ASM_ST1Block; }
            set
            {
                _ASM_ST1Block = value;
            }
        }
        private bool _ASM_ST2Block;
        public bool ASM_ST2Block
        {
            get { return _ASM_ST2Block; }
            set
            {
                _ASM_ST2Block = value;
            }
        }
    }
}
