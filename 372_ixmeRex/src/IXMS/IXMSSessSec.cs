/*
 * Unpacks four status flags from a four-byte block: set RawData, call Decode, then read the flags.
 * The flags have no setters, so Decode is the only way they change after construction.
 */
using System;

namespace ixmeRex.IXMS
{
    public class IXMSSessSec
    {
        public static byte numberOfBytes = 4;

        private byte[] rawData;

        private bool resourceExecuting;

        private bool passwordProtected;

        private bool sessionSecured;

        private bool lockDownModeEn;

        public byte[] RawData
        {
            get { return this.rawData; }
            set { this.rawData = value; }
        }

        public bool ResourceExecuting
        {
            get { return this.resourceExecuting; }
        }

        public bool PasswordProtected
        {
            get { return this.passwordProtected; }
        }

        public bool SessionSecured
        {
            get { return this.sessionSecured; }
        }

        public bool LockDownEnabled
        {
            get { return this.lockDownModeEn; }
        }

        public IXMSSessSec()
        {
            this.resourceExecuting = false;
            this.passwordProtected = false;
            this.sessionSecured = false;
            this.lockDownModeEn = false;
        }

        /// <summary>
        /// RawData must be set first; under four bytes returns false with all flags unchanged.
        /// Bytes 0 to 3 map in order to the four flags. Convert.ToBoolean treats any nonzero byte
        /// as true, unlike IXMSSerialPort, which accepts only 1.
        /// </summary>
        public bool Decode()
        {
            if (this.rawData.Length < IXMSSessSec.numberOfBytes)
            {
                return false;
            }
            int c = 0;
            this.resourceExecuting = Convert.ToBoolean(this.rawData[c]);
            ++c;
            this.passwordProtected = Convert.ToBoolean(this.rawData[c]);
            ++c;
            this.sessionSecured = Convert.ToBoolean(this.rawData[c]);
            ++c;
            this.lockDownModeEn = Convert.ToBoolean(this.rawData[c]);
            ++c;
            return true;
        }
    }
}
