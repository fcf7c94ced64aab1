/*
 * Stores a function-key choice as a number, 0 for none or 1 to 12 for F1 to F12, and converts it
 * to and from text such as "F5". KeyName parses text into KeyValue and rejects out-of-range keys,
 * while KeyNameDisplay and ToString show an unset key as the localized None text. Each key also
 * carries a device data service reference.
 */
using System;
using PVC = JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Properties;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class FunctionKey
    {
        public static readonly string NONE_KEY = PVcPanelDeviceLibStrRes.None;
        public const int NUM_OF_FUNC_KEY = 12;  // f1 - f12

        private IDeviceDataService m_DevDataSvc;

        // The Key Value property. 0 = "None".
        public int KeyValue { get; set; }

        public FunctionKey()
        {
            KeyValue = 0;
        }

        /// <summary>
        /// Copies the key number and the same service reference, so the copy and the source share
        /// one IDeviceDataService object.
        /// </summary>
        public FunctionKey(FunctionKey key)
        {
            this.m_DevDataSvc = key.m_DevDataSvc;
            this.KeyValue = key.KeyValue;
        }

        // The Key Name property. "F1", "F2", ... "F12", "".
        public string KeyName
        {
            get
            {
                // Values outside 1 to 12, including 0 and negatives, give an empty string; 7 gives
                // "F7" and 13 gives "".
                if ((KeyValue >= 1) && (KeyValue <= NUM_OF_FUNC_KEY))
                {
                    return "F" + KeyValue.ToString();
                }
                return "";
            }
            set
            {
                string m_Value = value;
                if (m_Value.Length > 0)
                {
                    int iKeyValue;
                    // The first character is skipped unchecked and the rest parsed, so "F7" and
                    // "G7" both set 7, while "F", "Fx" and "F13" throw.
                    if (int.TryParse(m_Value.Substring(1), out iKeyValue))
                    {
                        if ((iKeyValue >= 1) && (iKeyValue <= NUM_OF_FUNC_KEY))
                        {
                            KeyValue = iKeyValue;
                            return;
                        }
                        throw new Exception("Invalid Function Key.");
                    }
                    throw new Exception("Invalid Function Key.");
                }
                // Only an empty string clears the key to 0; a null value fails earlier, on the
                // Length call.
                KeyValue = 0;
            }
        }

        // The Display Key Name property. "F1", "F2", ... "F12", "None".
        public string KeyNameDisplay
        {
            get
            {
                if (KeyName.Length == 0)
                {
                    return NONE_KEY;
                }
                return KeyName;
            }
        }

        public void SetDeviceDataService(IDeviceDataService svc)
        {
            m_DevDataSvc = svc;
        }

        public IDeviceDataService GetDeviceDataService()
        {
            return m_DevDataSvc;
        }

        // Display the key name on the PVc Designer UI Property Editor.
        public override string ToString()
        {
            return KeyNameDisplay;
        }
    }
}
