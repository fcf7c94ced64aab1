using System;
using System.Collections.Generic;

using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using SELDALOR.ControlFlash;

namespace TORLELIX.ModelInterface.CIP
{
    /// <summary>
    /// Interface for communication service which will convert the communication command
    /// to client side service type and uses the lowest layer message for information exchange.
    /// </summary>
    public abstract partial class ICommunicationService
    {
        #region Constants

        /// <summary>
        /// CIP request byte length
        /// </summary>
        protected const int MESSAGE_REQUEST_HEADER_LEN = 2;

        /// <summary>
        /// CIP response byte length
        /// </summary>
        protected const int MESSAGE_RESPONSE_HEADER_LEN = 4;

        /// <summary>
        /// Explicit response header byte length
        /// </summary>
        protected const int EXPLICIT_RESPONSE_HEADER_LEN = 1;

        /// <summary>
        /// Max packet interval with micro-second unit
        /// </summary>
        protected const int MAX_PACKET_INTERVAL = 35000;

        #endregion

        #region Custom Events
        /// <summary>
        /// Event handled to notice update redistribution begin by ControlFlash
        /// </summary>
        public event EventHandler<DownloadEventArgs> UpdatedFileRedistributionEvent;
        #endregion

        #region Construction

        /// <summary>
        /// Communication service constructor
        /// </summary>
        protected ICommunicationService()
        {
            // Every service gets its own update context. Derived constructors run after this
            // point, so the context is always ready for them.
            ContorlFlashContext = new SSContext();
            ContorlFlashContext.ErrorModeHandler = new ErrorModeHandler();
            // Error dialogs from the update are parented to the main frame. That frame must
            // already exist when any service is constructed.
            ContorlFlashContext.ErrorModeHandler.Control = UICoreObjects.MainFrame;
            // The handler is attached once and never detached, so the context keeps a reference to
            // this service.
            ContorlFlashContext.ProcessEvent += OnProcessEvent;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Context for update
        /// </summary>
        public SSContext ContorlFlashContext
        {
            get;
            private set;
        }

        /// <summary>
        /// Indicate communication is active or not;
        /// </summary>
        /// <value>The online.</value>
        public virtual bool Online 
        {
            set;
            get;

        }
        #endregion

        #region Public Operation


        /// <summary>
        /// Cancels the update.
        /// </summary>
        public void CancelUpdate()
        {
            // Cancellation is skipped while offline, so calling this on an offline service does
            // nothing.
            if (Online)
            {
                ContorlFlashContext.Cancel();
            }
        }

        /// <summary>
        /// Executes the get all bboxs.
        /// </summary>
        /// <param name="cipClass">The CIP class.</param>
        public abstract List<IConfigObject>   ExecuteGetAllInstances(UInt16 cipClass);

        /// <summary>
        /// Executes the get all CIP properties.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public abstract CIPGetAllReply ExecuteGetAll(IConfigObject obj);

        /// <summary>
        /// Executes the send file.
        /// </summary>
        /// <param name="updateStream">The update file stream.</param>
        /// <param name="targetObj">The target obj.</param>
        public abstract void ExecuteSendFile(System.IO.Stream updateStream, IConfigObject targetObj);

        /// <summary>
        /// Executes the get CIP fragment attributes.
        /// </summary>
        /// <param name="targetObj">The obj.</param>
        /// <param name="reqGetAttr">The req get attr.</param>
        public abstract void ExecuteGetProperty(IConfigObject targetObj, 
            Dictionary<int, object> reqGetAttr );

        /// <summary>
        /// Executes the set CIP fragment attributes.
        /// </summary>
        /// <param name="targetObj">The obj.</param>
        /// <param name="reqSetAttrFrag">The req set attr frag.</param>
        public abstract void ExecuteSetProperty(IConfigObject targetObj, 
            Dictionary<int, ICIPDataType> reqSetAttrFrag);

        /// <summary>
        /// Executes the set all.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="reqData">The req data.</param>
        public abstract bool ExecuteSetAll(IConfigObject obj, System.IO.MemoryStream reqData);
        #endregion

        #region Explicist Messaging

        /// <summary>
        /// Sends the explicit CIP messages.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="servicePath">The service path.</param>
        /// <param name="serviceData">The service data.</param>
        public abstract TransferPayload SendExplicitCIPMessages(byte operation, byte[] servicePath, byte[] serviceData);

        /// <summary>
        /// Sends the explicit CIP messages.
        /// </summary>
        /// <param name="req">Explicit request</param>
        /// <returns>Response for explicit request</returns>
        public TransferPayload SendExplicitCIPMessages(TransferPayload req)
        {
            // This forwards the request's three parts to the abstract overload.
            return SendExplicitCIPMessages(req.Operation, req.ServicePath, req.ServiceData);
        }

        /// <summary>
        /// Sends the explicit CIP messages.
        /// Explicit messages use comm service ID.
        /// </summary>
        /// <param name="req">The req.</param>
        public TransferPayload SendExplicitCIPHeader(TransferPayload req)
        {
            // Sends only the operation and path. Service data is passed as null.
            return SendExplicitCIPMessages(req.Operation, req.ServicePath, null);
        }

        #endregion
    }
}
