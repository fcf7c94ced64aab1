/*
 * Holds the parts of one CIP service request: service name and code, the class, instance and
 * attribute path, the payload, and the response callback. It returns them through virtual getters
 * that implement ICIPServiceCommand. Every value is set once in the constructor. Because the class
 * is abstract, a subclass supplies the concrete command and can override any getter, such as the
 * response flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Remoting.Messaging;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface {
    public abstract class CIPServiceCommandBase : ICIPServiceCommand {

        protected string serviceName_;
        protected byte serviceCode_;
        protected ushort classCode_;
        protected ushort instance_;
        protected ushort attribute_;
        protected byte[] dataToSend_;
        protected ResponseCallback responseCallback_;
        
        /// <summary>
        /// Initializes a new instance of the CIPServiceCommandBase class.
        /// If you don't have data to send you may pass null.
        /// </summary>
        public CIPServiceCommandBase( string serviceName, byte serviceCode,
                                      ushort classCode, ushort instance, ushort attribute,
                                      byte[] dataToSend, ResponseCallback responseCallback ) {
            serviceName_ = serviceName;
            serviceCode_ = serviceCode;
            classCode_ = classCode;
            instance_ = instance;
            attribute_ = attribute;
            responseCallback_ = responseCallback;
            // A null payload becomes an empty array. This keeps DataToSend from ever returning
            // null and makes Length return 0 instead of throwing.
            if ( dataToSend == null ) {
                dataToSend_ = new byte[0];
            }
            else {
                // The caller's array is stored by reference, not copied, so later changes to that
                // array change what this command sends.
                dataToSend_ = dataToSend;
            }
        }
        
        public virtual string ServiceName() {
            return serviceName_;
        }
        
        public virtual byte ServiceCode() {
            return serviceCode_;
        }

        ///<summary>
        /// Gets the class targeted by this service
        ///</summary>
        ///<returns>the class code</returns>
        public virtual ushort ClassCode() {
            return classCode_;
        }
        
        public virtual ushort Instance() {
            return instance_;
        }
        
        public virtual ushort Attribute() {
            return attribute_;
        }
        
        public virtual byte[] DataToSend() {
            return dataToSend_;
        }
        
        /// <summary>
        /// Defaults to no response expected; a subclass that needs a reply overrides this.
        /// </summary>
        public virtual bool IsResponseNeeded() {
            return false;
        }
        
        public virtual ResponseCallback ResponseCallback() {
            return responseCallback_;
        }
        
        /// <summary>
        /// Not virtual and not part of ICIPServiceCommand. It reads the stored field directly, so
        /// it still reports the constructor's payload length even when a subclass overrides
        /// DataToSend.
        /// </summary>
        public int Length() {
            return dataToSend_.Length;
        }
        
        
        
    };
}
