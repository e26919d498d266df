/*
 * Creates database provider objects by name: CreateInstance upper-cases the requested name, looks
 * it up in a static name-to-Type dictionary, and builds the type by reflection, falling back to
 * UnknownDBProvider when nothing matches.
 */
using CommonFrontEnd.Utility.DBProvider;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonFrontEnd.Utility.Factory
{
    internal class DBProviderFactory
    {
        private DBProviderFactory()
        {
            
        }

        //STEP 1
        //So the CREATE() method does a lookup to an internal
        //dictionary and creates an instance of type I/ID/IDB....
        private static Dictionary<string, Type> IDBProvider_Types;

        static DBProviderFactory()
        {
            IDBProvider_Types = new Dictionary<string, Type>();

 
        }

        /// <summary>
        /// Without an argument the key sought is "SQLITEDBPROVIDER"; a null name throws at ToUpper.
        /// </summary>
        public static Interfaces_Abstract.IDBProvider CreateInstance(string pstrClassType = "SQLiteDBProvider")
        {
            Type typToCreate = GetTypeToCreate(pstrClassType.ToUpper());
            if (typToCreate == null)
            {
                return new UnknownDBProvider();
            }
                
            // Passing true permits a non-public parameterless constructor; the as cast returns
            // null if the type is not an IDBProvider.
            return Activator.CreateInstance(typToCreate, true) as Interfaces_Abstract.IDBProvider;
        }

        private static Type GetTypeToCreate(string pstrClassType)
        {
            if (IDBProvider_Types.ContainsKey(pstrClassType))
            {
                return IDBProvider_Types
                        ?.Where(x => x.Key == pstrClassType)
                        ?.Select(x => x.Value)
                        ?.FirstOrDefault();
            }
            else
            {
                return null;
            }

            
        }
    }
}
