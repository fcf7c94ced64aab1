/*
 * Handles the SD-card panel of the control: formatting the card, refreshing the file list, copying
 * selected files from the device into a local folder, and deleting selected files on the device.
 * Formatting and deleting both read the security settings from iXMSDevice first. When the device
 * is password protected and the session is not yet secured, they ask for a password with
 * PasswordForm and send it before the device command. Copying and deleting take names from the
 * DgvTbCol_Name cell of the selected rows of gridSDCard and work through them one at a time. On
 * each failure the user can skip that file or stop, and PrintFileActionReport then lists which
 * names were done and which were not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;


namespace ixmeRex.IXMS
{
    public partial class IXMSStatusUC : UserControl
    {
        #region DelGrd_Upload_Events
        #region btnSDCardFromating_Click
        /// <summary>
        /// Checks run in this order before anything reaches the card: security settings can be
        /// read, no resource is executing, the password is accepted if needed, the session is still
        /// secured, and the user confirms. Only then is FormatSDCard sent.
        /// </summary>
        private void btnSDCardFromating_Click(object sender, EventArgs e)
        {
            //Check if password is active:
            IXMSSessSec SecSettings = new IXMSSessSec();
            // GetSecuritySettings fills SecSettings by ref; a false return means the flags in it
            // cannot be relied on, so nothing further is attempted.
            if (!iXMSDevice.GetSecuritySettings(ref SecSettings))
            {
                MessageBox.Show("Error retrieving current security settings from target", "Error");
                return;
            }

            //Check if device is executing:
            if (SecSettings.ResourceExecuting)
            {
                MessageBox.Show("The SD-Card can NOT be formatted while a resource is busy executing", "Error");
                return;
            }

            // The prompt appears only when a password exists and the current session has not been
            // secured yet; otherwise this whole block is skipped.
            if ((SecSettings.PasswordProtected) && (!SecSettings.SessionSecured))
            {
                PasswordForm Pwd_Frm = new PasswordForm();
                // If the dialog is cancelled, no password is sent and the code falls through. The
                // second settings read below then stops the format, because the session is still
                // unsecured.
                if (Pwd_Frm.ShowDialog() == DialogResult.OK)
                {
                    // These one-element arrays are placeholders: PassToSend is replaced by the
                    // encoded password, and the device call fills PassWResult by ref, whose first
                    // byte is read as the response.
                    byte[] PassToSend = new byte[1] { 0x00 };
                    byte[] PassWResult = new byte[1] { 0x00 };

                    // Encoding.ASCII turns any character outside 7-bit ASCII into '?', so such
                    // passwords reach the device altered.
                    PassToSend = System.Text.Encoding.ASCII.GetBytes(Pwd_Frm.GetUserResponse());
                    if (!iXMSDevice.SecureSessionWithPassword(PassToSend, ref PassWResult))
                    {
                        MessageBox.Show("Error applying password target", "Error");
                        return;
                    }

                    // Only the first result byte is used; it is cast straight to
                    // IXMSPswSetResponses, and any value other than success counts as a mismatch.
                    IXMSPswSetResponses response = (IXMSPswSetResponses)PassWResult[0];
                    if (response != IXMSPswSetResponses.PSW_SET_RESPONSE_SUCCESS)
                    {
                        MessageBox.Show("Error Password Mismatch", "Error");
                        return;
                    }
                }
                Pwd_Frm.Close();
                Pwd_Frm.Dispose();
            }

            //Check if secure session still valid:
            iXMSDevice.GetSecuritySettings(ref SecSettings);
            // The settings are read again just above this check. A cancelled password dialog, or a
            // session that has lapsed in the meantime, still shows protected and unsecured here
            // and ends the handler.
            if ((SecSettings.PasswordProtected) && (!SecSettings.SessionSecured))
            {
                MessageBox.Show("Error, secure session expired", "Error");
                return;
            }

            // With OKCancel buttons, closing the box also returns Cancel, so only an explicit OK
            // goes on to format.
            if (MessageBox.Show("Confirm SD Card Formatting (Contents will be lost, and current connection will be broken)",
                "WARNING", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            { return; }

            // BitConverter.ToUInt32 below reads four bytes from index 0, so the buffer that
            // FormatSDCard leaves in FormattingResult must hold at least four bytes.
            byte[] FormattingResult = new byte[1] { 0x00 };

            if (!iXMSDevice.FormatSDCard(ref FormattingResult))
            {
                MessageBox.Show("Error with formatting command", "Error");
                return;
            }

            // The bytes are read in machine byte order; on a little-endian PC,
            // {0x05,0x00,0x00,0x00} gives 5.
            uint ResponseCode = BitConverter.ToUInt32(FormattingResult, 0);
            string Result_Msg = "";
            try
            {
                // The text is worked out before the switch, whatever the code is. Any exception
                // from the conversion is replaced by a generic message, so an unrecognised code
                // never stops the handler.
                Result_Msg = FileErrorMsgConversion.FileError_ConvertToString((FILE_ERRORS)ResponseCode);
            }
            catch
            {
                Result_Msg = "Unknown error message";
            }

            // A code of 0 is read as the device having started formatting, and "Busy Formatting"
            // is shown. Any other value is reported as a failure with the converted text, for
            // example code 5 shows whatever FileError_ConvertToString gives for (FILE_ERRORS)5.
            switch (ResponseCode)
            {
                case 0u:
                    MessageBox.Show("Busy Formatting", "Warning");
                    break;
                default:
                    MessageBox.Show("Format Failure - returned message: \r\n" + Result_Msg, "Error");
                    break;
            }
        }
        #endregion btnSDCardFromating_Click

        #region btnFileLstRefresh_Click
        /// <summary>
        /// Does nothing when SDFileList has not been created; otherwise ForceRefresh on the
        /// existing list does the work.
        /// </summary>
        private void btnFileLstRefresh_Click(object sender, EventArgs e)
        {
            //Attempt to reuse if existing:
            if (iXMSDevice.SDFileList != null)
                iXMSDevice.SDFileList.ForceRefresh();
        }
        #endregion btnFileLstRefresh_Click
        #region btnDownloadFiles_Click
        /// <summary>
        /// Copies each selected device file into a chosen local folder through
        /// CIPUploadFileFromDev. The final report uses the FileAction_Upload wording. Confirmation,
        /// folder choice and selection are all checked before any transfer starts.
        /// </summary>
        private void btnDownloadFiles_Click(object sender, EventArgs e)
        {
            //Confirm user choice:
            if (MessageBox.Show("Confirm copy of file/s (existing files will be replaced)", "WARNING",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            { return; }

            #region ValidateFileSettings
            //Get destination folder:
            FolderBrowserDialog FBrowserDlg = new FolderBrowserDialog();
            // Any result other than OK, such as Cancel, aborts the whole copy.
            DialogResult result = FBrowserDlg.ShowDialog();
            String DestinationFolder = "";

            if (result == DialogResult.OK)
            { DestinationFolder = FBrowserDlg.SelectedPath; }
            else //either Abort or Cancel
            {
                MessageBox.Show("A valid and existing Folder must be selected, current selection: \r\n" + FBrowserDlg.SelectedPath,
                     "Operation Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //Check file selection:
            if (gridSDCard.SelectedRows.Count == 0)
            {
                MessageBox.Show("There are currently no files selected for uploading, please select files.\r\n",
                     "Invalid File Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Convert selected files into list:
            List<String> FilesToDownload = new List<string>();
            try
            {
                // A row whose name cell is null makes ToString throw, and a missing column name
                // throws as well. Either case is caught below and aborts before any file is sent.
                FilesToDownload = gridSDCard.SelectedRows.Cast<DataGridViewRow>()
                            .Select(x => x.Cells["DgvTbCol_Name"].Value.ToString()).ToList();
            }
            catch (Exception ee)
            {
                MessageBox.Show("An error occurred while generating the file names to be transferred: \r\n" + ee.Message,
                     "File Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            #endregion ValidateFileSettings

            //Download local loop:
            List<String> DownLFiles = new List<string>();
            // Starts as a full copy of the selection. Each name is removed from it only after a
            // successful transfer, so whatever is left at a stop or at the end is reported as not
            // done. With duplicate names, Remove takes out one occurrence per success.
            List<String> RemainingDFiles = new List<string>(FilesToDownload);
            foreach (String curRemoteFL in FilesToDownload)
            {

                //Extract file name:
                String FileNameToDown = "";
                try
                {
                    // Strips the device path down to its last part; both '/' and '\' act as
                    // separators, so "logs/run1.csv" gives "run1.csv". An invalid path can make it
                    // throw, which leads to the skip-or-stop prompt.
                    FileNameToDown = Path.GetFileName(curRemoteFL);
                }
                catch
                {
                    DialogResult res = MessageBox.Show("An error occurred while extracting a file Name from: \r\n" + curRemoteFL
                        + "\r\n\r\nSkip this file and continue?", "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    // OK skips this file and leaves it in the remaining list; Cancel shows the
                    // report for the work so far and ends the handler.
                    if (res == DialogResult.OK)
                        continue;
                    else
                    {
                        PrintFileActionReport(DownLFiles, RemainingDFiles, FileAction.FileAction_Upload);
                        return;
                    }
                }

                //Download:
                FileTxfrStatCls StatusResult = new FileTxfrStatCls();
                // Joins the folder and file name with a backslash, for example "C:\Data" and
                // "run1.csv" give "C:\Data\run1.csv". The device-side name passed next is the full
                // grid string, not the stripped one.
                String DestinationFile = DestinationFolder + "\\" + FileNameToDown;
                // A false return means StatusResult.StatusCode holds the reason, which the switch
                // turns into text.
                if (!iXMSDevice.CIPUploadFileFromDev(DestinationFile, curRemoteFL, ref StatusResult))
                {
                    #region RetransferMessageHandler:
                    String ErrorMsg = "";
                    switch (StatusResult.StatusCode)
                    {
                        case FileTxfrRetCodes.FL_TXFR_RET_DstFldrNotExist:
                            ErrorMsg = "Destination folder does not exist";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_DstFlFailCreate:
                            ErrorMsg = "Destination file could not be created";
                            break;

                        case FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailInitiate:
                            ErrorMsg = "Either the source file does not exist in its current form, or the interface to be used is occupied";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailPptAcq:
                            ErrorMsg = "Source file properties could not be acquired from target";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailSizeMismatch:
                            ErrorMsg = "There was a difference in the reported sizes of this file (possibly changed...?)";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailSize:
                            ErrorMsg = "Source file size is too large";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_UploadInitFail:
                            ErrorMsg = "Upload initiation failure";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_TxfrFailPartComms:
                            ErrorMsg = "Upload chunk failure - communication";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_TxfrFailPartTooLittle:
                            ErrorMsg = "Upload chunk failure - too little bytes received in chunk";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_TxfrFailPartAbort:
                            ErrorMsg = "Upload chunk failure - aborted by target device";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_TxfrFailPartSynch:
                            ErrorMsg = "Upload chunk failure - Out of synchronization";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_SrcFlFailAcqChecksum:
                            ErrorMsg = "Upload chunk failure - Checksum Mismatch";
                            break;
                        case FileTxfrRetCodes.FL_TXFR_RET_DstFlFailWrite:
                            ErrorMsg = "Writing to destination file Failure";
                            break;
                        default:
                            // Codes without their own case are shown as four lowercase hex digits,
                            // so a code of 26 appears as "001a".
                            ErrorMsg = "Unknown error: " + ((int)StatusResult.StatusCode).ToString("x4") + "(code)";
                            break;
                    }
                    #endregion RetransferMessageHandler
                    DialogResult res = MessageBox.Show("The following error has occurred: \r\n" + ErrorMsg
                        + "\r\n\r\nSkip this file and continue?", "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    if (res == DialogResult.OK)
                    { continue; }
                    else
                    {
                        PrintFileActionReport(DownLFiles, RemainingDFiles, FileAction.FileAction_Upload);
                        return;
                    }
                }
                // Reached only on success: the name moves from the remaining list to the done
                // list.
                RemainingDFiles.Remove(curRemoteFL);
                DownLFiles.Add(curRemoteFL);
            }
            // Reached after every name has been tried; names that were skipped are still in
            // RemainingDFiles.
            PrintFileActionReport(DownLFiles, RemainingDFiles, FileAction.FileAction_Upload);
        }
        #endregion btnDownloadFiles_Click

        #region btnDelFiles_Click
        /// <summary>
        /// Unlike formatting, the selection is read before the security check. The password step is
        /// followed straight away by the deletion loop, with no second settings read and no
        /// confirmation prompt.
        /// </summary>
        private void btnDelFiles_Click(object sender, EventArgs e)
        {
            //Check file selection:
            if (gridSDCard.SelectedRows.Count == 0)
            {
                MessageBox.Show("There are currently no files selected for deleting, please select files.\r\n",
                     "Invalid File Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Convert selected files into list:
            List<String> FilesToDelete = new List<string>();
            try
            {
                FilesToDelete = gridSDCard.SelectedRows.Cast<DataGridViewRow>()
                            .Select(x => x.Cells["DgvTbCol_Name"].Value.ToString()).ToList();
            }
            catch (Exception ee)
            {
                MessageBox.Show("An error occurred while generating the file names to be deleted: \r\n" + ee.Message,
                     "File Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //Check if password is active:
            IXMSSessSec SecSettings = new IXMSSessSec();
            if (!iXMSDevice.GetSecuritySettings(ref SecSettings))
            {
                MessageBox.Show("Error retrieving current security settings from target", "Error");
                return;
            }

            if ((SecSettings.PasswordProtected) && (!SecSettings.SessionSecured))
            {
                PasswordForm Pwd_Frm = new PasswordForm();
                // If this dialog is cancelled, nothing returns, so deletion goes ahead in whatever
                // session state the device is in.
                if (Pwd_Frm.ShowDialog() == DialogResult.OK)
                {
                    byte[] PassToSend = new byte[1] { 0x00 };
                    byte[] PassWResult = new byte[1] { 0x00 };

                    PassToSend = System.Text.Encoding.ASCII.GetBytes(Pwd_Frm.GetUserResponse());
                    if (!iXMSDevice.SecureSessionWithPassword(PassToSend, ref PassWResult))
                    {
                        MessageBox.Show("Error applying password target", "Error");
                        return;
                    }

                    IXMSPswSetResponses response = (IXMSPswSetResponses)PassWResult[0];
                    if (response != IXMSPswSetResponses.PSW_SET_RESPONSE_SUCCESS)
                    {
                        MessageBox.Show("Error Password Mismatch", "Error");
                        return;
                    }
                }
                Pwd_Frm.Close();
                Pwd_Frm.Dispose();
            }


            //Deletion local loop:
            List<String> DeletedFiles = new List<string>();
            List<String> RemainingFiles = new List<string>(FilesToDelete);
            foreach (String curFileToDeleteLookup in FilesToDelete)
            {
                //Extract file name:
                String FileNameToDelete = "";
                try
                {
                    // The extracted name is not passed on; CIPDeleteFileFromDev receives the full
                    // grid string. This step only sends names that Path.GetFileName rejects to the
                    // skip-or-stop prompt.
                    FileNameToDelete = Path.GetFileName(curFileToDeleteLookup);
                }
                catch
                {
                    DialogResult res = MessageBox.Show("An error occurred while extracting a file Name from: \r\n" + curFileToDeleteLookup
                        + "\r\n\r\nSkip this file and continue?", "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    if (res == DialogResult.OK)
                        continue;
                    else
                    {
                        PrintFileActionReport(DeletedFiles, RemainingFiles, FileAction.FileAction_Delete);
                        return;
                    }
                }

                //Deletion call:
                int FileOpenReference = 0;
                // FileOpenReference is filled by ref. For FL_DEL_RET_FileError it carries the
                // device file-error code that is decoded below.
                FileDelRetCodes DeletionResult = iXMSDevice.CIPDeleteFileFromDev(curFileToDeleteLookup, ref FileOpenReference);
                if (DeletionResult != FileDelRetCodes.FL_DEL_RET_SUCCESS)
                {
                    #region DeleteErrorMessageHandler
                    String CustomFileErrorMsg = "";
                    switch (DeletionResult)
                    {
                        case FileDelRetCodes.FL_DEL_RET_FileNotExist:
                            CustomFileErrorMsg = "Requested file does not exist";
                            break;
                        case FileDelRetCodes.FL_DEL_RET_DynRefNotSet:
                            CustomFileErrorMsg = "Dynamic file reference could not be set";
                            break;
                        case FileDelRetCodes.FL_DEL_RET_FileError:
                            String trueFileErrorMsg = "";
                            try
                            {
                                // The int is cast to FILE_ERRORS and converted to text; any
                                // exception from that falls back to a generic message.
                                trueFileErrorMsg = FileErrorMsgConversion.FileError_ConvertToString((FILE_ERRORS)FileOpenReference);
                            }
                            catch
                            {
                                trueFileErrorMsg = "Unknown error message";
                            }
                            CustomFileErrorMsg = "Custom file error: " + trueFileErrorMsg + "(code)";
                            break;
                        default:
                            // Uses uppercase hex, unlike the copy path, so 26 appears here as
                            // "001A".
                            CustomFileErrorMsg = "Unknown error: " + ((int)DeletionResult).ToString("X4") + "(code)";
                            break;
                    }
                    #endregion DeleteErrorMessageHandler
                    DialogResult res = MessageBox.Show("The following error has occurred: \r\n" + CustomFileErrorMsg
                        + "\r\n\r\nSkip this file and continue?", "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                    if (res == DialogResult.OK)
                        continue;
                    else
                    {
                        PrintFileActionReport(DeletedFiles, RemainingFiles, FileAction.FileAction_Delete);
                        return;
                    }
                }

                // Reached only when deletion returned FL_DEL_RET_SUCCESS.
                RemainingFiles.Remove(curFileToDeleteLookup);
                DeletedFiles.Add(curFileToDeleteLookup);
            }
            PrintFileActionReport(DeletedFiles, RemainingFiles, FileAction.FileAction_Delete);
        }
        #endregion btnDelFiles_Click

        #region PrintFileActionReport
        /// <summary>
        /// Shows one message box that lists the names in FilesTransferred as done and those in
        /// FilesToTransfer as not done. The action value only picks the wording, and any value
        /// other than delete or upload gets the generic text.
        /// </summary>
        private void PrintFileActionReport(List<String> FilesTransferred, List<String> FilesToTransfer, FileAction action)
        {
            switch (action)
            {
                case FileAction.FileAction_Delete:
                    // Aggregate joins the names with CRLF, so ["a","b"] gives "a\r\nb". It throws
                    // on an empty list, which is why each list is checked with Count > 0 and shown
                    // as empty text when there is nothing in it.
                    MessageBox.Show("Files deleted successfully:\r\n" + (FilesTransferred.Count > 0 ? FilesTransferred.Aggregate((i, j) => i + "\r\n" + j) : "") + "\r\n\r\nFiles not deleted:\r\n"
                        + (FilesToTransfer.Count > 0 ? FilesToTransfer.Aggregate((i, j) => i + "\r\n" + j) : "") + "\r\n", "Delete session results...", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case FileAction.FileAction_Upload:
                    MessageBox.Show("Files uploaded successfully:\r\n" + (FilesTransferred.Count > 0 ? FilesTransferred.Aggregate((i, j) => i + "\r\n" + j) : "") + "\r\n\r\nFiles not uploaded:\r\n"
                        + (FilesToTransfer.Count > 0 ? FilesToTransfer.Aggregate((i, j) => i + "\r\n" + j) : "") + "\r\n", "Upload session results...", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                default:
                    MessageBox.Show("Files successfully actioned:\r\n" + (FilesTransferred.Count > 0 ? FilesTransferred.Aggregate((i, j) => i + "\r\n" + j) : "") + "\r\n\r\nFiles not actioned:\r\n"
                        + (FilesToTransfer.Count > 0 ? FilesToTransfer.Aggregate((i, j) => i + "\r\n" + j) : "") + "\r\n", "Action session results...", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }
        }
        #endregion PrintFileActionReport
        #endregion DelGrd_Upload_Events        

        #region Form_Construction
        /// <summary>
        /// Standard control disposal: the components container is disposed only on an explicit
        /// dispose call, and base.Dispose always runs after it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion Form_Construction
    }
}
