/*
 * Client subclass that runs controller operations as fixed sequences of IXLMessageTransaction
 * objects. Each sequence is built from IXLPacketBuilder payloads, usually start dialog, one or two
 * working packets, then stop dialog. Each operation wraps its list in a PipeMultiTransaction and
 * sends it through a new Client instance. Success needs a successful send, one AdditionalStatus
 * entry per list item, and success of the working transaction at a fixed index. GetControllerMode
 * maps the raw mode and switch bytes to ControllerOperatingState, and QueryTargetCatalogID sends a
 * single CIPMessageTransaction through this instance.
 */
using SELDALOR.Logger;
using SELDALOR.PipeBase;
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Text;
using IXLStandard = TorvaZa.ConnectedComponentsWorkbench.IXL.IXLStandard;

namespace SELDALOR.PipeClient
{
    public class IXLClient : Client
    {
        /// <summary>
        /// Static, so all IXLClient instances share one logger named after the declaring type.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        public IXLClient()  : base()
        {

        }        

        /// <summary>
        /// Stays IsNull whenever the private read timed out. Otherwise modes 1, 2 and 8 map to
        /// Program, modes 3, 4, 5, 7 and 9 map to Run, and 0 maps to NotKnown; a switch byte of
        /// exactly 1 turns the first two into their Remote forms. For example, mode 3 with switch 1
        /// gives RemoteRun, while mode 3 with the default switch 0xff gives Run.
        /// </summary>
        public IXLStandard.ControllerOperatingState GetControllerMode()
        {
            IXLStandard.ControllerOperatingState controllerState =
                IXLStandard.ControllerOperatingState.IsNull;

            Int32 mode;
            Byte switchPos;
            Boolean bTimedOut;

            GetControllerMode(out mode, out switchPos, out bTimedOut);

            if (!bTimedOut)
            {
                switch (mode)
                {
                    #region Program (Idle Proging) Mode
                    case 1:
                    case 2:
                    case 8:
                        controllerState = IXLStandard.ControllerOperatingState.Program;
                        if (switchPos == 1)
                        {
                            controllerState = IXLStandard.ControllerOperatingState.RemoteProgram;
                        }
                        break;
                    #endregion

                    #region Run (Executing Program) Mode
                    case 3:
                    case 4:
                    case 5:
                    case 7:
                    case 9:
                        controllerState = IXLStandard.ControllerOperatingState.Run;
                        if (switchPos == 1)
                        {
                            controllerState = IXLStandard.ControllerOperatingState.RemoteRun;
                        }
                        break;
                    #endregion

                    #region Unknown Mode
                    case 0:
                        controllerState = IXLStandard.ControllerOperatingState.NotKnown;
                        break;
                    #endregion

                    #region Test
                    // Any other value, such as 6 or 10, leaves the state at IsNull.
                    default:
                        break;
                    #endregion
                }
            }

            return controllerState;
        }



        /// <summary>
        /// Runs start dialog, check password and stop dialog for the resource, and reports only
        /// whether index 1, the check-password step, succeeded. Because the send goes through a
        /// temporary Client, any error it records is not visible through this instance's
        /// ErrorObject.
        /// </summary>
        public Boolean CheckControllerPassword(UInt16 resourceID, Byte[] encryptedPasswd)
        {
            List<PipeTransaction> transactionList = CheckControllerPasswordStartTransactionList(resourceID, encryptedPasswd);

            PipeTransaction cipParam = new PipeMultiTransaction(transactionList);

            if (new Client().SendMessage(ref cipParam))
            {
                // Needs one status entry per transaction sent, so a list of 3 needs Count 3.
                if ((cipParam as PipeMultiTransaction).AdditionalStatus.Count == transactionList.Count)
                {
                    PipeMultiTransaction multiTransaction = (cipParam as PipeMultiTransaction);

                    if (multiTransaction.TransactionList[1].Succeeded() == true)
                    {
                        return true;
                    }
                }
            }

            return false;            
        }

        /// <summary>
        /// Same shape as CheckControllerPassword, but the working packet at index 1 carries both
        /// the old and the new password.
        /// </summary>
        public Boolean SetControllerPassword(UInt16 resourceID, Byte[] oldPasswd,  Byte[] newPassword)
        {
            List<PipeTransaction> transactionList = SetControllerPasswordStartTransactionList(resourceID, oldPasswd, newPassword);

            PipeTransaction cipParam = new PipeMultiTransaction(transactionList);

            if (new Client().SendMessage(ref cipParam))
            {
                if ((cipParam as PipeMultiTransaction).AdditionalStatus.Count == transactionList.Count)
                {
                    PipeMultiTransaction multiTransaction = (cipParam as PipeMultiTransaction);

                    if (multiTransaction.TransactionList[1].Succeeded() == true)
                    {
                        return true;
                    }
                }
            }

            return false;
           
        }

        /// <summary>
        /// Starts from mode 0, switch 0xff and timed-out true. Sends the four-item list, and once
        /// every item has reported status, clears bTimedOut and reads byte 19 of the replies at
        /// index 1 (mode) and index 2 (switch), each only if that step succeeded.
        /// </summary>
        private void GetControllerMode(out Int32 mode, out Byte switchPos, out Boolean bTimedOut)
        {
            mode = 0;
            switchPos = 0xff;
            bTimedOut = true;


            List<PipeTransaction> transactionList = GetControllerModeTransactionList();

            PipeTransaction cipParam = new PipeMultiTransaction(transactionList);

            if (new Client().SendMessage(ref cipParam))
            { 
                if ((cipParam as PipeMultiTransaction).AdditionalStatus.Count == transactionList.Count)
                {
                    bTimedOut = false;

                    PipeMultiTransaction multiTransaction = (cipParam as PipeMultiTransaction);

                    if (multiTransaction.TransactionList[1].Succeeded() == true)
                    {
                        // Byte 19 of the reply is widened to Int32; the reply must be at least 20
                        // bytes long.
                        mode = (multiTransaction.TransactionList[1] as CIPMessageTransaction).Data[19];
                    }

                    if (multiTransaction.TransactionList[2].Succeeded() == true)
                    {
                        switchPos = (multiTransaction.TransactionList[2] as CIPMessageTransaction).Data[19];
                    }
                }
            }
            else
            {
                logger_.DebugFormat("GetControllerMode timed out: {0:d} transactions returned status.", cipParam.AdditionalStatus.Count);
                // When the send fails but step 1 carries an error with code 0xffffffff and no
                // ResponseFailed, the controller still answered, because IXLMessageTransaction
                // uses that code for a mismatched reply byte. bTimedOut is then cleared while mode
                // stays 0, so the public overload returns NotKnown instead of IsNull.
                if (cipParam.AdditionalStatus.Count > 0 && (cipParam as PipeMultiTransaction).TransactionList[1].ErrorObject != null)
                {
                    PipeTransaction errorTrans = (cipParam as PipeMultiTransaction).TransactionList[1];
                    logger_.DebugFormat("GetControllerMode get resource: general status=0x{0:x4} error code=0x{1:x8} response failed={2}.", 
                        errorTrans.GeneralStatus, errorTrans.ErrorObject.ErrorCode, errorTrans.ErrorObject.ResponseFailed.ToString());

                    // If there is some general status on the controller, it is not timed-out, it has responded.  The generalStatus
                    // does not have to be correct.
                    if (!errorTrans.ErrorObject.ResponseFailed && errorTrans.ErrorObject.ErrorCode == 0xffffffff)
                    {
                        bTimedOut = false;
                    }
                }
            }
        }

        /// <summary>
        /// Uses resource 0xfff and four steps: start dialog, check password, stop resource, stop
        /// dialog. Success is judged only by index 2, the stop-resource step.
        /// </summary>
        public Boolean DownloadMode(Byte[] encryptedPasswd)
        {
            logger_.Debug("DownloadMode");

            Boolean retVal = false;

            List<PipeTransaction> transactionList = SetDownloadTransactionList(encryptedPasswd);

            PipeTransaction cipParam = new PipeMultiTransaction(transactionList);

            if (new Client().SendMessage(ref cipParam))
            {
                if ((cipParam as PipeMultiTransaction).AdditionalStatus.Count == transactionList.Count)
                {
                    if ((cipParam as PipeMultiTransaction).TransactionList[2].Succeeded() == true)
                    {
                        retVal = true;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Mode 8 falls in the Program group of GetControllerMode; success is judged by index 1,
        /// the set-mode step.
        /// </summary>
        public Boolean ProgramMode()
        {
            logger_.Debug("ProgramMode");

            Boolean retVal = false;

            List<PipeTransaction> transactionList = SetControllerModeTransactionList(8);

            PipeTransaction cipParam = new PipeMultiTransaction(transactionList);

            if (new Client().SendMessage(ref cipParam))
            {
                if ((cipParam as PipeMultiTransaction).AdditionalStatus.Count == transactionList.Count)
                {
                    if ((cipParam as PipeMultiTransaction).TransactionList[1].Succeeded() == true)
                    {
                        retVal = true;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Mode 3 falls in the Run group of GetControllerMode; success is judged by index 1 as in
        /// ProgramMode.
        /// </summary>
        public Boolean RunMode()
        {
            logger_.Debug("RunMode");

            Boolean retVal = false;

            List<PipeTransaction> transactionList = SetControllerModeTransactionList(3);

            PipeTransaction cipParam = new PipeMultiTransaction(transactionList);

            if (new Client().SendMessage(ref cipParam))
            {
                if ((cipParam as PipeMultiTransaction).AdditionalStatus.Count == transactionList.Count)
                {
                    if ((cipParam as PipeMultiTransaction).TransactionList[1].Succeeded() == true)
                    {
                        retVal = true;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Unlike the other operations it sends through this instance, so a reply error lands in
        /// this instance's ErrorObject. It returns "" when IsConnected fails. Otherwise it trusts
        /// GeneralStatus alone and reads byte 0 of the reply as a length followed by that many
        /// ASCII bytes; a length over 20 gives "". Example: reply [3, 'A', 'B', 'C'] gives "ABC".
        /// </summary>
        public String QueryTargetCatalogID()
        {
            UInt32 ATTR_TARGET_CATALOG_ID = 0x0003;
            UInt32 TARGET_CATALOG_MSG_SIZE = 20;


            if (IsConnected() == false)
            {
                return "";
            }

            String retVal = "";

            PipeTransaction transaction = new CIPMessageTransaction(
                0x350, // classCode
                1, // instance
                ATTR_TARGET_CATALOG_ID, // attrib
                0x0E); // service code

            SendMessage(ref transaction);

            // Copies the reply before the status check; the bytes are only decoded when
            // GeneralStatus is 0.
            Byte[] reply = (transaction as CIPMessageTransaction).Data.ToArray();

            if (transaction.GeneralStatus == 0)
            {
                UInt16 targetCatalogSize = reply[0];
                if (targetCatalogSize <= TARGET_CATALOG_MSG_SIZE)
                {
                    retVal = Encoding.ASCII.GetString(reply, 1, targetCatalogSize);
                }
            }

            return retVal;
        }


        #region Transaction List Body
        /// <summary>
        /// Callers pick results by position, so index 1 must stay the check-password step; the
        /// resource id is widened to UInt32 for every packet.
        /// </summary>
        private static List<PipeTransaction> CheckControllerPasswordStartTransactionList(UInt16 resourceID, Byte[] encryptedPasswd)
        {
            return new List<PipeTransaction>()
            {
                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code
                    IXL.IXLPacketBuilder.GetStartDialogPacket((UInt32)resourceID)),

                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                    IXL.IXLPacketBuilder.CheckPasswordPacket((UInt32)resourceID, encryptedPasswd)),

               new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                    IXL.IXLPacketBuilder.GetStopDialogPacket((UInt32)resourceID))
            };
        }

        /// <summary>
        /// Same order as the check-password list, with the set-password packet at index 1.
        /// </summary>
        private static List<PipeTransaction> SetControllerPasswordStartTransactionList(UInt16 resourceID, Byte[] oldPassword, Byte[] newPassword)
        {
            return new List<PipeTransaction>()
            {
                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code
                    IXL.IXLPacketBuilder.GetStartDialogPacket((UInt32)resourceID)),

                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                    IXL.IXLPacketBuilder.SetPasswordPacket((UInt32)resourceID,


                    oldPassword, newPassword)),

               new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                    IXL.IXLPacketBuilder.GetStopDialogPacket((UInt32)resourceID))
            };
        }
        /// <summary>
        /// All four steps target resource 1; GetControllerMode reads index 1 as the mode and index
        /// 2 as the switch value, so the order must not change.
        /// </summary>
        private static List<PipeTransaction> GetControllerModeTransactionList()
        {
            return new List<PipeTransaction>()
            {
                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code
                    IXL.IXLPacketBuilder.GetStartDialogPacket(1)),

                new IXLMessageTransaction(
	                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                    IXL.IXLPacketBuilder.GetGetSYSResModeValuePacket(1)),

                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code
                    IXL.IXLPacketBuilder.GetGetSysRemoteValuePacket(1)),

                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                    IXL.IXLPacketBuilder.GetStopDialogPacket(1)),
            };
        }

        /// <summary>
        /// The mode argument goes only into the set-mode packet at index 1, which ProgramMode and
        /// RunMode test.
        /// </summary>
        private static List<PipeTransaction> SetControllerModeTransactionList(uint mode)
        {
            return new List<PipeTransaction>()
            {
                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code
                    IXL.IXLPacketBuilder.GetStartDialogPacket(1)),

                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                    IXL.IXLPacketBuilder.GetSetSYSResModePacket(1, mode)),

                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                   IXL.IXLPacketBuilder.GetStopDialogPacket(1)),
            };
        }

        /// <summary>
        /// Four steps on resource 0xfff; DownloadMode checks only index 2, the stop-resource step.
        /// </summary>
        private static List<PipeTransaction> SetDownloadTransactionList(Byte[] encryptedPassword)
        {
            return new List<PipeTransaction>()
            {
                new IXLMessageTransaction(
                    0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code
                    IXL.IXLPacketBuilder.GetStartDialogPacket(0xfff)),

                new IXLMessageTransaction(
                     0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                    IXL.IXLPacketBuilder.CheckPasswordPacket(0xfff, encryptedPassword)),

                new IXLMessageTransaction(
                     0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                    IXL.IXLPacketBuilder.GetStopResourcePacket(0xfff)),


                new IXLMessageTransaction(
                     0x350, // classCode
                    1, // instance
                    0xffff, // attrib, 
                    0x4B, // service code 
                    IXL.IXLPacketBuilder.GetStopDialogPacket(0xfff))
            };
        }

        #endregion
    }
}
