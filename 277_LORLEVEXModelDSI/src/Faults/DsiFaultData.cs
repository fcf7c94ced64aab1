/*
 * Holds one fault's code and text as a freezable value. Both setters call FailIfImmutable, so
 * neither can change once the object is frozen. CloneUnfrozen gives an editable copy. Equality and
 * hashing use both fields, so separate instances with the same code and text compare equal.
 */
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Faults
{
    public class DsiFaultData : FreezableBase
    {
        /// <summary>
        /// A new instance starts as NoFault with empty text.
        /// </summary>
        DsiFaultCode m_code = DsiFaultCode.NoFault;
        public DsiFaultCode Code
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_code; }
            set
            {
                FailIfImmutable();
                m_code = value;
            }
        }

        string m_faultText = string.Empty;
        public string FaultText
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_faultText; }
            set
            {
                FailIfImmutable();
                m_faultText = value;
            }
        }

        public DsiFaultData()
        {
        }

        public DsiFaultData(DsiFaultCode code, string faultText)
            : this()
        {
            Code = code;
            FaultText = faultText;
        }

        public override IFreezable CloneUnfrozen()
        {
            // The initializer runs the setters on a new instance that is not frozen, so
            // FailIfImmutable does not stop the copy.
            return new DsiFaultData() { Code = Code, FaultText = FaultText };
        }

        public override bool Equals(object obj)
        {
            var temp = obj as DsiFaultData;
            // Equal if they are the same object
            if (ReferenceEquals(this, temp)) return true;

            // A null argument or one of another type makes temp null and returns false. Otherwise
            // both fields must match.
            return temp.IsNotNull() && temp.Code == Code && temp.FaultText == FaultText;
        }

        public override int GetHashCode()
        {
            // The hash uses the same two fields as Equals, which keeps equal instances hashing
            // alike.
            return IntHashAlgorithm.GetHashCode(Code, FaultText);
        }
    }
}
