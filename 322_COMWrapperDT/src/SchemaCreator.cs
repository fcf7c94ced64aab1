using System;
using Interop.RADrvParmPropertiesLib;

namespace COMWrapperDT
{
    public class SchemaCreator
    {
        /// <summary>
        /// A failed COM creation leaves the manager null instead of throwing, so callers must
        /// expect -1 from the methods that check it.
        /// </summary>
        public SchemaCreator()
        {
            try
            {
                Interop.RADrvDBMgr.RADriveSchemaManager schemaManager =
                    new Interop.RADrvDBMgr.RADriveSchemaManagerClass();
                m_RADrvSchemaMan = schemaManager;
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Unexpected COM exception: " + e.Message);
                m_RADrvSchemaMan = null;
            }
        }

        public int CreateHostSchemaInstance(String strPath,Boolean bIsHarmonyPath)
        {
            if (m_RADrvSchemaMan != null)
            {

                String strCatPN = "";
                int nAppCatFilter = 1; // new Application Catalog Filter Mode
                int iHASchemaInstance = -1;
                int iRC = -1;
                int nCreationPathType;
                
                if (bIsHarmonyPath)
                    nCreationPathType = (int)eSchemaInstanceCreationPathFilterType.eHarmonyPath;
                else
                    nCreationPathType = (int)eSchemaInstanceCreationPathFilterType.eComPortPath;

                try
                {
                    m_RADrvSchemaMan.CreateSchemaInstance(
                    nCreationPathType,
                    strPath,
                    strCatPN,
                    nAppCatFilter,
                    out iHASchemaInstance,
                    out iRC);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("Unexpected COM exception: " + e.Message);
                    // After one failed call the manager is dropped, so later calls to this method
                    // return -1 without touching COM.
                    m_RADrvSchemaMan = null;
                }

                // Stays -1 when the COM call throws; the returned code in iRC is not checked.
                return iHASchemaInstance;

            }


            return (-1);
        }


        protected Interop.RADrvDBMgr.IRADriveSchemaManager m_RADrvSchemaMan;
    


        public int GetPortSchemaInstance(int nHostSchemaInstanceNumber, int nPortNumber)
        {
            // Port zero stands for the host itself, so the adapter port list is never queried for
            // it.
            if (nPortNumber == 0)
            {
                /* basically, same as asking for the Switch itself but just return the schema
                 * instance as we know it  */
                return nHostSchemaInstanceNumber;
            }

            String strAdapterPorts = "";
            // This call has no try block, so a COM failure reaches the caller, and a null manager
            // fails here too.
            m_RADrvSchemaMan.GetAdapterPortList(nHostSchemaInstanceNumber, out strAdapterPorts);

            /* bail out if we cannot find any port at all */
            if (strAdapterPorts.Length == 0)
                return (-1);

            /* do some parsing */
            System.Text.RegularExpressions.Regex theREGEX = new System.Text.RegularExpressions.Regex("([0-9]*),",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            System.Text.RegularExpressions.MatchCollection theMatchs = theREGEX.Matches(strAdapterPorts);
            // Steps by two so each pass reads one port and its paired schema instance; the first
            // port whose number matches wins, so duplicates after it are never seen.
            for (int i = 0; i < theMatchs.Count; i = i + 2)
            {
                // The match list alternates port number, then schema instance; each match includes
                // its trailing comma, which Substring drops. An odd match count makes the i + 1
                // index run past the end.
                String portNumber = theMatchs[i].Value.Substring(0, theMatchs[i].Value.Length - 1);
                String portSchemaInstance = theMatchs[i + 1].Value.Substring(0, theMatchs[i + 1].Value.Length - 1);

                if (Convert.ToInt32(portNumber, 10) == nPortNumber)
                    return Convert.ToInt32(portSchemaInstance, 10);
            }

            /* bail out if we cannot find the requested port */
            return -1;
        }


        public virtual int ValidateSchemaInstance(int nSchemaInstanceValue, out String strPath, out int nPortValue, out int nHostSchemaInstanceValue, out Boolean IsOnline)
        {
            int nHASchemaInstanceValue = -1;
            int IsValidSchemaInstance = -1;
            // Outputs get defaults first so every early return of -1 still leaves them assigned.
            IsOnline = true;
            strPath = null;
            nPortValue = 0;
            nHostSchemaInstanceValue = -1;
            int nTmpSchemaInstanceValue;

            try
            {
                m_RADrvSchemaMan.IsValidSchemaInstance(nSchemaInstanceValue, out IsValidSchemaInstance);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("ValidateSchemaInstance_1, Unexpected COM exception: " + e.Message);
                return (-1);
            }

            // if the schema instance value is not valid, we are out of luck
            if (IsValidSchemaInstance == 0)
                return (-1);

            // time to see if we are dealing with host or port
            m_RADrvSchemaMan.GetDeviceAttributeFlag(nSchemaInstanceValue, (int)eAttributeFlags.kIsPort, out IsValidSchemaInstance);
            // A zero port flag leads to reading the host instance and port number from the record;
            // a nonzero flag treats the record as the host, with port zero.
            if (IsValidSchemaInstance == 0)
            {
                /* read the host schema instance and the port number */
                m_RADrvSchemaMan.GetDeviceAttribute(nSchemaInstanceValue, (int)ePF7COMAttributes.kHostSchemaInstance, out nHASchemaInstanceValue);
                nHostSchemaInstanceValue = nHASchemaInstanceValue;
            
                m_RADrvSchemaMan.GetDeviceAttribute(nSchemaInstanceValue, (int)ePF7COMAttributes.kPortNumber, out nPortValue);
            }
            else  /* the schema instance is the host itself */
            {
                nHASchemaInstanceValue = nHostSchemaInstanceValue = nSchemaInstanceValue;
                nPortValue = 0;
            }

            // adjust are we are talking host schema or not
            nTmpSchemaInstanceValue = nHASchemaInstanceValue;
            if (nTmpSchemaInstanceValue <= 0)
                nTmpSchemaInstanceValue = nSchemaInstanceValue;

            // find out if its safe to access the drive
            try
            {
                m_RADrvSchemaMan.GetDeviceAttributeFlag(nTmpSchemaInstanceValue, (int)eAttributeFlags.kSpecialDevice, out IsValidSchemaInstance);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("ValidateSchemaInstance_2, COM exception: " + e.Message);
                return (-1);
            }

            // A zero special-device flag means the record is read from offline files rather than
            // the live drive, and the path type follows that choice.
            if (IsValidSchemaInstance == 0)
            {
                // offline access to information.
                IsOnline = false;
                m_RADrvSchemaMan.GetPath(nTmpSchemaInstanceValue, (int)eSchemaInstancePathType.eOfflineSchemaPath, out strPath);
            }
            else
            {
                // getting the information for online case
                IsOnline = true;
                m_RADrvSchemaMan.GetPath(nTmpSchemaInstanceValue, (int)eSchemaInstancePathType.eOnlineSchemaPath, out strPath);
            }

            return (0);
        }

        /// <summary>
        /// Releases the COM object once; later calls do nothing because the field is cleared.
        /// </summary>
        public void Dispose()
        {
            if (m_RADrvSchemaMan != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_RADrvSchemaMan);
                m_RADrvSchemaMan = null;
            }
        }

    } // ** end of class ** //

	/// <summary>
	/// Two names share each of the two manager values, so converting a number back to a name can
	/// give either one. PowerFlexVirtual is the first version with virtual ports and ratings,
	/// between the two.
	/// </summary>
	public enum DBManagerVersion
	{
        PowerFlex = 5,
        v404 = 5,
        PowerFlexVirtual = 7,
        Rhino = 10,
        v501 = 10,
	};
}
