using System;
using System.Collections.Generic;
using System.Reflection;
using CommonFrontEnd.Utility.Entity;

namespace CommonFrontEnd.Utility.Factory
{
    public class IScripFactory
    {
        //STEP 1
        //So the CREATE() method does a lookup to an internal
        //dictionary and creates an instance of type IScrip...
        private static Dictionary<string,Type> IScrip_Types;

        //STEP 2
        //We need to find all 'candidate' Types so we use reflection
        //to examine the assembly (we could examine just the main
        //executible)
        static IScripFactory()
        {
            LoadTypesICanReturn();
        }

        /// <summary>
        /// Registers every type in this assembly that implements IScript, keyed by upper-cased
        /// simple name. Two such types whose names differ only by namespace or case make Add throw.
        /// The type initializer then fails, and every later use of this factory throws.
        /// </summary>
        private static void LoadTypesICanReturn()
        {
            //clear the dictionary...
            IScrip_Types = new Dictionary<string, Type>();
            Type[] types = Assembly.GetExecutingAssembly().GetTypes();
            foreach (Type t in types)
            {
                if (t.GetInterface(typeof(IScript).ToString()) != null)
                {

                    IScrip_Types.Add(t.Name.ToUpper(), t);
                }
            }
        }

        /// <summary>
        /// A null name throws. An unknown name returns UnknownScrip rather than null.
        /// </summary>
        public static IScript CreateInstance(string pstrClassType)
        {
            Type typToCreate = GetTypeToCreate(pstrClassType.ToUpper());
            if (typToCreate == null)
            {
                return new Entity.UnknownScrip();
            }

            // Throws if the matched type is abstract or has no parameterless constructor.
            return Activator.CreateInstance(typToCreate, true) as IScript;
        }

        private static Type GetTypeToCreate(string pstrClassType)
        {
            if (IScrip_Types.ContainsKey(pstrClassType))
            {
                return IScrip_Types[pstrClassType];
            }
            else
            {
                return null;
            }
        }
    }
}
