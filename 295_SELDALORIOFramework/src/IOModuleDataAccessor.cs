/*
 * Adapts one raw config byte array to the IConfigDataAccessor interface, presenting it as a single
 * config item whose name is Definitions.IOConfigDataName.
 */
namespace SELDALOR.IOFramework
{
    using System;
    using System.Collections.Generic;
    using SELDALOR.DataAccessor;

    public class IOModuleDataAccessor : IConfigDataAccessor
    {
        private Byte[] configData;
        public IOModuleDataAccessor(String configObjName, Byte[] configData)
        {
            this.ConfigObjectName = configObjName;
            this.configData = configData;
        }

        public object GetConfigItemValue(String name)
        {
            // String == is ordinal and case-sensitive; any other name gives null.
            if (name == Definitions.IOConfigDataName)
            {
                // Returns the array given to the constructor itself, so later changes the caller
                // makes to it are seen here.
                return configData;
            }
            return null;
        }

        public int SetConfigItemValue(string name, object newData)
        {
            // The new data is ignored and 0 is returned.
            return 0;
        }

        public SortedList<Int32, String> GetConfigItemNameList()
        {
            return new SortedList<int, string>() { { 0, Definitions.IOConfigDataName} };
        }

        public String ConfigObjectName { get; private set; }

        public Type GetConfigItemType(String name)
        {
            if (name == Definitions.IOConfigDataName)
            {
                return typeof(Byte[]);
            }
            else
            {
                return null;
            }
        }
    }
}
