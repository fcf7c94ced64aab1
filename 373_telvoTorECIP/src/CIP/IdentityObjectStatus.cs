/*
 * Packs a set of device status flags into a 16-bit word and unpacks it again. Encode builds
 * StatusValue from the booleans and the extended status, and Decode sets them from StatusValue.
 * Callers set StatusValue before calling Decode, and read it only after calling Encode, as
 * IdentityObject does.
 */
namespace telvoTor.ECIP.CIP
{
    public class IdentityObjectStatus
    {
        private ushort statusValue;
        private bool owned;
        private bool configured;
        private IdentityObjectStatus.IdentityExtendedDeviceStatus extendedStatus;
        private bool minorRecoverableFault;
        private bool minorUnRecoverableFault;
        private bool majorRecoverableFault;
        private bool majorUnRecoverableFault;
        public ushort StatusValue { get { return this.statusValue; } set { this.statusValue = value; } }

        public bool Owned { get { return this.owned; } set { this.owned = value; } }

        public bool Configured { get { return this.configured; } set { this.configured = value; } }

        public IdentityObjectStatus.IdentityExtendedDeviceStatus ExtendedStatus { get { return this.extendedStatus; } set { this.extendedStatus = value; } }

        public bool MinorRecoverableFault { get { return this.minorRecoverableFault; } set { this.minorRecoverableFault = value; } }

        public bool MinorUnRecoverableFault { get { return this.minorUnRecoverableFault; } set { this.minorUnRecoverableFault = value; } }

        public bool MajorRecoverableFault { get { return this.majorRecoverableFault; } set { this.majorRecoverableFault = value; } }

        public bool MajorUnRecoverableFault { get { return this.majorUnRecoverableFault; } set { this.majorUnRecoverableFault = value; } }

        public IdentityObjectStatus()
        {
            this.statusValue = (ushort)0;
            this.owned = false;
            this.configured = false;
            // Invalid has the value 8, so a status encoded straight after construction is 0x0080.
            this.extendedStatus = IdentityObjectStatus.IdentityExtendedDeviceStatus.Invalid;
            this.minorRecoverableFault = false;
            this.minorUnRecoverableFault = false;
            this.majorRecoverableFault = false;
            this.majorUnRecoverableFault = false;
        }

        /// <summary>
        /// Bit 0 is owned, bit 2 configured, bits 4-7 the extended status, and bits 8-11 the four
        /// fault flags in the order they are declared; every other bit stays zero. For example,
        /// owned, configured and RunWithAtLeastOneIO (6) give 1 | 4 | 0x60 = 0x0065.
        /// </summary>
        public void Encode()
        {
            ushort ownedAndConfiguredBits = (ushort)0;
            if (this.owned)
                ownedAndConfiguredBits |= (byte)1;
            if (this.configured)
                ownedAndConfiguredBits |= (byte)4;
            // Masking with 15 keeps the extended status to four bits so it cannot reach the fault
            // bits, and multiplying by 16 moves it to bits 4-7.
            ushort statusBits = (ushort)(ownedAndConfiguredBits | (uint)((int)((byte)this.extendedStatus & 15) * 16));
            if (this.minorRecoverableFault)
                statusBits |= (ushort)256;
            if (this.minorUnRecoverableFault)
                statusBits |= (ushort)512;
            if (this.majorRecoverableFault)
                statusBits |= (ushort)1024;
            if (this.majorUnRecoverableFault)
                statusBits |= (ushort)2048;
            this.statusValue = statusBits;
        }

        /// <summary>
        /// Reverses Encode, ignores bits 1, 3 and 12-15, and always returns true. Bits 4-7 can hold
        /// 0 to 15, so the values 9-15 become enum values without a name.
        /// </summary>
        public bool Decode()
        {
            this.owned = ((uint)this.statusValue & 1U) > 0U;
            this.configured = ((uint)this.statusValue & 4U) > 0U;
            this.extendedStatus = (IdentityObjectStatus.IdentityExtendedDeviceStatus)(byte)(((int)this.statusValue & 240) / 16);
            this.minorRecoverableFault = ((uint)this.statusValue & 256U) > 0U;
            this.minorUnRecoverableFault = ((uint)this.statusValue & 512U) > 0U;
            this.majorRecoverableFault = ((uint)this.statusValue & 1024U) > 0U;
            this.majorUnRecoverableFault = ((uint)this.statusValue & 2048U) > 0U;
            return true;
        }

        /// <summary>
        /// Produces one indented line per field with no trailing newline; IdentityObject.ToString
        /// adds the line break after it.
        /// </summary>
        public override string ToString()
        {
            string indent = "      ";
            string withExtendedStatus = indent + "ExtendedDeviceStatus : " + this.extendedStatus.ToString() + "\n";
            string withOwned = withExtendedStatus + indent + "Owned : " + this.owned.ToString() + "\n";
            string withConfigured = withOwned + indent + "Configured : " + this.configured.ToString() + "\n";
            string withMinorRecoverableFault = withConfigured + indent + "MinorRecoverableFault : " + this.minorRecoverableFault.ToString() + "\n";
            string withMinorUnRecoverableFault = withMinorRecoverableFault + indent + "MinorUnRecoverableFault : " + this.minorUnRecoverableFault.ToString() + "\n";
            string withMajorRecoverableFault = withMinorUnRecoverableFault + indent + "MajorRecoverableFault : " + this.majorRecoverableFault.ToString() + "\n";
            return withMajorRecoverableFault + indent + "MajorUnRecoverableFault : " + this.majorUnRecoverableFault.ToString();
        }

        public enum IdentityExtendedDeviceStatus : byte
        {
            SelfTesting = 0,
            FirmwareUpdating = 1,
            IOConnectionFault = 2,
            NoIOConnections = 3,
            BadNonVolatileConfig = 4,
            MajorFault = 5,
            RunWithAtLeastOneIO = 6,
            IdleWithAtLeastOneIO = 7,
            Invalid = 8,
        }
    }
}
