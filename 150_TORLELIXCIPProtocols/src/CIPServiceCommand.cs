/*
 * Holds the address, payload and reply callback of one CIP service request and hands them out
 * through the ICIPServiceCommand accessors that the connection wrappers read.
 */
using System;

using TORLELIX.ModelInterface.Common;

namespace TORLELIX.CIPProtocols
{
    public class CIPServiceCommand : ICIPServiceCommand
    {
        #region constructors & destructor
        /// <summary>
        /// A null payload becomes an empty array, so the DataToSend and Length of this class never
        /// return null; the callback may stay null, and ExecuteAction then skips it.
        /// </summary>
        public CIPServiceCommand(string serviceName, byte serviceCode, UInt16 classCode,
            UInt16 instance, UInt16 attribute, byte[] dataToSend, TORLELIX.ModelInterface.Common.ResponseCallback responseCallback)
        {
            this.serviceName_  = serviceName;
            this.serviceCode_  = serviceCode;
            this.classCode_    = classCode;
            this.instance_     = instance;
            this.attribute_    = attribute;
            this.responseCallback_ = responseCallback;
            if (null == dataToSend)
            {
                this.dataToSend_ = new byte[0];
            }
            else
            {
                this.dataToSend_   = dataToSend;
            }
        }

        #endregion

        #region public methods

        public virtual string ServiceName()
        {
            return this.serviceName_;
        }

        public virtual byte ServiceCode()
        {
            return this.serviceCode_;
        }

        public virtual UInt16 ClassCode()
        {
            return this.classCode_;
        }

        public virtual UInt16 Instance()
        {
            return this.instance_;
        }

        public virtual UInt16 Attribute()
        {
            return this.attribute_;
        }
        
        public virtual byte[] DataToSend()
        {
            return this.dataToSend_;
        }

        public virtual bool IsResponseNeeded()
        {
            // Always false here; derived commands can override it.
            return false;
        }

        public virtual ResponseCallback ResponseCallback()
        {
            return this.responseCallback_;
        }

        // length of data
        public int Length()
        {
            // Reads the field directly, so an override of DataToSend does not change the length
            // reported.
            return this.dataToSend_.Length;
        }

        public override string ToString()
        {
            // Numbers print as hex of at least two digits. Example: class 0x64, instance 1,
            // attribute 3 and service code 0x0E give Command:(0x64-0x01-0x03)-Name(0E).
            return string.Format("Command:(0x{0:X2}-0x{1:X2}-0x{2:X2})-{3}({4:X2})",
                classCode_, instance_, attribute_, serviceName_, serviceCode_);
        }

        #endregion

        #region protected fields

        protected string  serviceName_;
        protected byte    serviceCode_;
        protected UInt16  classCode_;
        protected UInt16  instance_;
        protected UInt16  attribute_;
        protected byte[]  dataToSend_;
        protected ResponseCallback responseCallback_;

        #endregion
    }
}
