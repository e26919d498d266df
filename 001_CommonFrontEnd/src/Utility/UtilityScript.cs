/*
 * Holds application-wide shared state behind a lazily created single instance: GetInstance builds
 * the object on first access and returns that same object afterwards, while static fields keep an
 * expiry-date holder and a name-keyed cache of IScript objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonFrontEnd.Utility
{
    //This class will help in functionality that is used from across the application
    [Serializable]
    public class UtilityScript
    {
        private static UtilityScript mobjInstance;
        
        #region Constructor

        /// <summary>
        /// Private, so GetInstance is the only way to obtain an instance from outside.
        /// </summary>
        private UtilityScript() { }

        #endregion 

        #region Public Methods

        public static UtilityScript GetInstance
        {
            get
            {
                if (mobjInstance == null)
                {
                    mobjInstance = new UtilityScript();
                }

                return mobjInstance;
            }
        }

        private Hashtable mobjSecureServletList = null;//To store the list of secure servlets.

        public System.Collections.Hashtable SecureServlets
        {
            // Returns the field itself rather than a copy, so callers share and can modify the
            // same Hashtable.
            get { return mobjSecureServletList; }
        }

        [Serializable]
        public class MyExpiryDatesHash
        {
            

            public MyExpiryDatesHash()
            {
               
            }
        }

        public static MyExpiryDatesHash mobjMyExpiryDates = new MyExpiryDatesHash();
        private static Dictionary<string, IScript> mobjFrequentlyUsedScrips = new Dictionary<string, IScript>();
        #endregion
            
    }

}
