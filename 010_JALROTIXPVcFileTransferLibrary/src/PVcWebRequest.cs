/*
 * Drives an HTTP session with a terminal at a given IP address, and logs progress to a Visual
 * Studio output pane. Each command fills the shared HttpMethod, HttpUrl, HttpData and HttpParam
 * properties and hands them to a new PVcHttpRequest, whose response method parses the reply.
 * ConnectPVcTerminal must run first: the session key it stores is appended as "&key=" to every
 * later command. An application upload has two steps. A SETPROPERTY request announces the file,
 * then WebClient uploads it in the background. The completion handler parses the device's status
 * code, may prompt to overwrite and upload again, refreshes the application list and ends the
 * session.
 */
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PVcFileTransferLibrary.Enumerations;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Newtonsoft.Json;

namespace JALROTIX.PVcFileTransferLibrary
{
    /// <summary>
    /// Holds one terminal session plus the parts of the last request built; because every command
    /// overwrites the four Http properties, they describe only the most recent call.
    /// </summary>
    public class PVcWebRequest
    {
        /// <summary>
        /// Only the session key and the four request strings start empty; the IP address,
        /// application path and name, culture name and output window stay null until the caller
        /// sets them.
        /// </summary>
        public PVcWebRequest()
        {
            SessionKey = string.Empty;
            HttpUrl = string.Empty;
            HttpMethod = string.Empty;
            HttpData = string.Empty;
            HttpParam = string.Empty;
        }
        #region Properties
        private string sessionKey;
        private string httpUrl;
        private string httpMethod;
        private string httpData;
        private string httpParam;
        /// <summary>
        /// Read by the upload completion handler to refresh the list and disconnect, so it must be
        /// set through WebRequestIPAddress before an upload finishes.
        /// </summary>
        private string ipAddress;
        private string applicationSourcePath;
        private string applicationName;
        /// <summary>
        /// May stay null; OutputToWindowPane then returns without writing anything.
        /// </summary>
        private IVsOutputWindow vsOutputWindow;
        /// <summary>
        /// Culture name applied to the thread's UI culture when an upload completes, so the
        /// localized messages written there follow it; a null value makes the CultureInfo
        /// constructor throw.
        /// </summary>
        private string cultureInfo;

        public string SessionKey
        {
            get { return sessionKey; }
            set { sessionKey = value; }
        }

        public string HttpUrl
        {
            get { return httpUrl; }
            set { httpUrl = value; }
        }

        public string HttpMethod
        {
            get { return httpMethod; }
            set { httpMethod = value; }
        }

        public string HttpData
        {
            get { return httpData; }
            set { httpData = value; }
        }

        public string HttpParam
        {
            get { return httpParam; }
            set { httpParam = value; }
        }

        public string CultureInfoString
        {
            get { return cultureInfo; }
            set { this.cultureInfo = value; }
        }

        public IVsOutputWindow WebRequestVsOutputWindow
        {
            get { return vsOutputWindow; }
            set { this.vsOutputWindow = value; }
        }

        public string WebRequestIPAddress
        {
            get { return ipAddress; }
            set { this.ipAddress = value; }
        }

        /// <summary>
        /// Together with WebRequestIPAddress and WebRequestApplicationName, this is read only when
        /// the user agrees to overwrite, to repeat the upload with the same file.
        /// </summary>
        public string WebRequestApplicationSourcePath
        {
            get { return applicationSourcePath; }
            set { this.applicationSourcePath = value; }
        }

        public string WebRequestApplicationName
        {
            get { return applicationName; }
            set { this.applicationName = value; }
        }

        #endregion

        #region Connect Terminal
        //connect to Terminal and store the session key
        public bool ConnectPVcTerminal(string ip_address, out int iError)
        {
            // The session key request carries the command both in the URL query and as request
            // data, with a single-null parameter.
            bool result = false;

            //connecting... 
            HttpMethod = EnumEx.GetDescriptionFromEnum(EnumHttpMethod.POST);
            HttpUrl = "http://" + ip_address + "//NXS?" + EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_REQUEST_SESSIONKEY); ;
            HttpData = EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_REQUEST_SESSIONKEY);
            HttpParam = EnumEx.GetDescriptionFromEnum(EnumHttpParam.PARAM_SINGLE_NULL);

            //http request
            PVcHttpRequest pvcGetSessionKeyHttpRequest = new PVcHttpRequest(HttpUrl, HttpMethod, HttpData, HttpParam);
            // iError is filled by StartSessionKeyResponse; the returned key replaces any earlier
            // one, and an empty key means no session.
            SessionKey = pvcGetSessionKeyHttpRequest.StartSessionKeyResponse(out iError);
            result = SessionKey == string.Empty ? false : true;

            return result;
        }

        /// <summary>
        /// Asks whether the device's VFS is initialized, calls InitVfs if not, then polls the
        /// status until it reports true or 120 seconds pass.
        /// </summary>
        public bool InitializePVcVFS(string ip_address)
        {
            bool result = false;

            // The key goes into both the URL and the data, so every later request depends on
            // ConnectPVcTerminal having stored it.
            string sessionKey = "&key=" + SessionKey;

            HttpMethod = EnumEx.GetDescriptionFromEnum(EnumHttpMethod.POST);
            HttpUrl = "http://" + ip_address + "//NXS?" + EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_GETPROPERTY) + sessionKey;
            HttpData = EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_GETPROPERTY) + sessionKey;
            HttpParam = EnumEx.GetDescriptionFromEnum(EnumHttpParam.PARAM_VFS_INITIALIZED);

            PVcHttpRequest pvcGetVfsStatusHttpRequest = new PVcHttpRequest(HttpUrl, HttpMethod, HttpData, HttpParam);
            result = pvcGetVfsStatusHttpRequest.GetVfsStatusResponse();

            // A true first answer skips InitVfs but still goes through the polling loop below,
            // which then normally ends after one request.
            if (result == false)
                result = InitVfs(ip_address);


            // Rebuilt because InitVfs overwrote the shared request properties with its own GET
            // request.
            HttpMethod = EnumEx.GetDescriptionFromEnum(EnumHttpMethod.POST);
            HttpUrl = "http://" + ip_address + "//NXS?" + EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_GETPROPERTY) + sessionKey;
            HttpData = EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_GETPROPERTY) + sessionKey;
            HttpParam = EnumEx.GetDescriptionFromEnum(EnumHttpParam.PARAM_VFS_INITIALIZED);

            //time stamp
            int start_TickCount = Environment.TickCount;
            int elapse_TickCount;

            //http request
            PVcHttpRequest pvcGetVfsStatus2ndHttpRequest = new PVcHttpRequest(HttpUrl, HttpMethod, HttpData, HttpParam);

            // The do-while sends at least one status request, with no pause between tries, and
            // reuses one request object; each try prints a dot so the user sees progress.
            do
            {
                result = pvcGetVfsStatus2ndHttpRequest.GetVfsStatusResponse();
                WriteToOutputWindowGeneralPane(this.WebRequestVsOutputWindow, ".", false);
                elapse_TickCount = Environment.TickCount;
            } while (((elapse_TickCount - start_TickCount) <= 120000) && (result == false));   //120 secs

            return result;
        }

        //disconnect from Terminal and end the session
        public bool DisconnectPVcTerminal(string ip_address)
        {
            bool result = false;
            // Uses the key stored by ConnectPVcTerminal; the end-session command is sent with a
            // single-null parameter.
            string sessionKey = "&key=" + this.SessionKey;

            //connecting... 
            HttpMethod = EnumEx.GetDescriptionFromEnum(EnumHttpMethod.POST);
            HttpUrl = "http://" + ip_address + "//NXS?" + EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_END_SESSION) + sessionKey;
            HttpData = EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_END_SESSION) + sessionKey;
            HttpParam = EnumEx.GetDescriptionFromEnum(EnumHttpParam.PARAM_SINGLE_NULL);

            //http request
            PVcHttpRequest pvcGetSessionKeyHttpRequest = new PVcHttpRequest(HttpUrl, HttpMethod, HttpData, HttpParam);
            // SessionKey is replaced by whatever EndSessionKeyResponse returns; success is judged
            // by that value being non-empty, as in ConnectPVcTerminal.
            SessionKey = pvcGetSessionKeyHttpRequest.EndSessionKeyResponse();
            result = SessionKey == string.Empty ? false : true;

            return result;
        }
        #endregion

        #region Download
        /// <summary>
        /// Sends SETPROPERTY to the application's own path, /NXS/Applications/ plus its id, with
        /// the stop parameter; the id can come from GetLoadedAppName.
        /// </summary>
        public bool StopLoadApplication(string ip_address, string loaded_app_id)
        {
            bool result = false;
            string sessionKey = "&key=" + this.SessionKey;

            HttpMethod = EnumEx.GetDescriptionFromEnum(EnumHttpMethod.POST);
            HttpUrl = "http://" + ip_address + "//NXS//Applications//" +
                      loaded_app_id + "?" + EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_SETPROPERTY) + sessionKey;
            HttpData = EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_SETPROPERTY) + sessionKey;
            HttpParam = EnumEx.GetDescriptionFromEnum(EnumHttpParam.PARAM_STOP_LOADED_APPLICATION);

            //http request
            PVcHttpRequest pvcStopLoadAppRequest = new PVcHttpRequest(HttpUrl, HttpMethod, HttpData, HttpParam);
            result = pvcStopLoadAppRequest.GetStopLoadedAppResponse();

            return result;
        }

        /// <summary>
        /// First asks the AppManager to accept the file, then starts an asynchronous upload; the
        /// outcome is reported later by wc_UploadFileCompleted, not by the return value.
        /// </summary>
        public int DownloadAppFromPCToDevice(string ip_address, string application_path_source, string application_name, bool bOverwriteFile)
        {
            bool result = false;
            string sessionKey = "&key=" + this.SessionKey;
            int count = 0;

            HttpMethod = EnumEx.GetDescriptionFromEnum(EnumHttpMethod.POST);
            HttpUrl = "http://" + ip_address + "/NXS/AppManager?" + EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_SETPROPERTY) + sessionKey;
            HttpData = EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_SETPROPERTY) + sessionKey;
            // The file name sits between two fixed parameter parts; for application_name "Demo"
            // the middle becomes "Demo.cha".
            HttpParam = EnumEx.GetDescriptionFromEnum(EnumHttpParam.PARAM_DOWNLOAD_APP_FROM_PC_TO_DEVICE) + application_name + ".cha" + EnumEx.GetDescriptionFromEnum(EnumHttpParam.PARAM_DOWNLOAD_APP_FROM_PC_TO_DEVICE_2);

            //http request
            PVcHttpRequest pvcDownloadAppFileToDeviceRequest = new PVcHttpRequest(HttpUrl, HttpMethod, HttpData, HttpParam);
            // The upload starts only if the device accepts this announcement; otherwise nothing is
            // sent and no completion handler runs.
            result = pvcDownloadAppFileToDeviceRequest.GetResponseDownloadAppFromPCToDevice();

            if (result)
            {
                System.Net.WebClient response = new System.Net.WebClient();

                // Both handlers are attached before the upload starts, so progress dots and the
                // final result reach the output pane.
                response.UploadProgressChanged += new UploadProgressChangedEventHandler(wc_UploadProgressChanged);
                response.UploadFileCompleted += new UploadFileCompletedEventHandler(wc_UploadFileCompleted);
                response.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                // Passed as OverwriteExisting in the query: true gives "1", false gives "0".
                string val = bOverwriteFile ? "1" : "0";
                string httpRequestToDeleteFile = "http://" + ip_address + "/NXS?OverwriteExisting=" + val;
                // For source "src" and name "Demo" the uploaded file is "src\Demo.cha".
                string applicationFullPath = application_path_source + "\\" + application_name + ".cha";
                Uri downloadAppFileUri = new Uri(httpRequestToDeleteFile);

                try
                {
                    // The field httpMethod still holds the POST set above; UploadFileAsync returns
                    // at once and the result arrives through UploadFileCompleted.
                    response.UploadFileAsync(downloadAppFileUri, httpMethod, applicationFullPath);
                }
                catch (Exception e)
                {
                    // Only exceptions that carry an inner exception are shown, in a WPF message
                    // box.
                    if (e.InnerException != null)
                    {
                        System.Windows.MessageBox.Show(e.InnerException.Message);
                    }
                }
                response.Dispose();
                response = null;
            }

            return count;
        }
        #endregion

        #region Application List
        /// <summary>
        /// Sends the same ENUM request as GetAppList, with a double-null parameter, and discards
        /// the parsed reply; the upload completion handler calls it after every upload.
        /// </summary>
        public void RefreshAppList(string ip_address)
        {
            string sessionKey = "&key=" + this.SessionKey;

            HttpMethod = EnumEx.GetDescriptionFromEnum(EnumHttpMethod.POST);
            HttpUrl = "http://" + ip_address + "/NXS/Applications?" + EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_ENUM) + sessionKey;
            HttpData = EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_ENUM) + sessionKey;
            HttpParam = EnumEx.GetDescriptionFromEnum(EnumHttpParam.PARAM_DOUBLE_NULL);

            //http request
            PVcHttpRequest pvcRefreshAppListRequest = new PVcHttpRequest(HttpUrl, HttpMethod, HttpData, HttpParam);
            string result = pvcRefreshAppListRequest.GetRefreshAppListResponse();
        }

        /// <summary>
        /// GetAppListResponse fills ApplicationList from the device's reply to the ENUM command.
        /// </summary>
        public void GetAppList(string ip_address, out List<Device> ApplicationList)
        {
            string sessionKey = "&key=" + this.SessionKey;

            HttpMethod = EnumEx.GetDescriptionFromEnum(EnumHttpMethod.POST);
            HttpUrl = "http://" + ip_address + "/NXS/Applications?" + EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_ENUM) + sessionKey;
            HttpData = EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_ENUM) + sessionKey;
            HttpParam = EnumEx.GetDescriptionFromEnum(EnumHttpParam.PARAM_DOUBLE_NULL);

            //http request
            PVcHttpRequest pvcGetAppInfoRequest = new PVcHttpRequest(HttpUrl, HttpMethod, HttpData, HttpParam);
            pvcGetAppInfoRequest.GetAppListResponse(out ApplicationList);
        }

        /// <summary>
        /// Asks for ApplicationName and Status of every given device id in one property-block
        /// request, and returns the name and id of the entry whose Status is 1. With no devices, or
        /// no such entry, both outputs stay empty; if several entries have Status 1, the last one
        /// wins.
        /// </summary>
        public void GetLoadedAppName(string ip_address, List<Device> devices, out string LoadedApplicationName, out string LoadedApplicationId)
        {
            string sessionKey = "&key=" + this.SessionKey;
            string propertyBlockParam = string.Empty;
            LoadedApplicationName = string.Empty;
            LoadedApplicationId = string.Empty;

            if (devices.Count > 0)
            {
                List<PVcApplicationInfo> ApplicationList;

                List<string> propertyNameList = new List<string>();
                propertyNameList.Add("ApplicationName");
                propertyNameList.Add("Status");

                List<int> originalObjectIdList = new List<int>();
                PVcHttpRequest pvcGetLoadedAppNameRequest;

                foreach (Device device in devices)
                {
                    originalObjectIdList.Add(device.Id);
                }

                // For ids 3 and 7 this gives [[3,7],["ApplicationName","Status"]]: numbers are
                // written in invariant form and strings are JSON-quoted.
                propertyBlockParam = "[[" + ConvertCommaSeparatedString(originalObjectIdList) + "],[" + ConvertCommaSeparatedString(propertyNameList) + "]]";

                HttpMethod = EnumEx.GetDescriptionFromEnum(EnumHttpMethod.POST);
                HttpUrl = "http://" + ip_address + "/NXS/Applications?" + EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_GETPROPERTYBLOCK) + sessionKey;
                HttpData = EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_GETPROPERTYBLOCK) + sessionKey;
                HttpParam = propertyBlockParam;

                //http request
                pvcGetLoadedAppNameRequest = new PVcHttpRequest(HttpUrl, HttpMethod, HttpData, HttpParam);
                pvcGetLoadedAppNameRequest.GetAppInfoListResponse(out ApplicationList);
                if (ApplicationList.Count > 0)
                {
                    // Replies are matched to ids by position, so entry i is taken to belong to the
                    // i-th requested id.
                    for (int i = 0; i < ApplicationList.Count; i++)
                    {
                        if (ApplicationList[i].Status == 1)
                        {
                            LoadedApplicationName = ApplicationList[i].ApplicationName;
                            LoadedApplicationId = originalObjectIdList[i].ToString();
                        }
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Writes one dot per progress event, so the output pane shows the upload advancing.
        /// </summary>
        void wc_UploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            WriteToOutputWindowGeneralPane(this.WebRequestVsOutputWindow, ".", false);
        }
        /// <summary>
        /// Runs when the background upload ends. It reports the device's result, may start a second
        /// upload with overwrite, and otherwise ends the session.
        /// </summary>
        void wc_UploadFileCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            // Set on the thread that runs the handler, so the localized messages below use the
            // configured culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.CultureInfoString);

            byte[] responseArray = null;

            try
            {
                // Reading Result rethrows a failed or cancelled upload as a
                // TargetInvocationException, whose inner exception holds the real error.
                responseArray = e.Result;
            }
            catch (Exception ex)
            {
                if (ex.InnerException.Message != string.Empty)
                {
                    string outputMessage = "\n" + ex.InnerException.Message;
                    PVcWebRequest.OutputToWindowPane(PVcGuid.GuidPVcDownloadOutputWindowPane, this.vsOutputWindow, outputMessage, false);
                }

                // On failure the session is ended at once, and no list refresh is made.
                PVcWebRequest.OutputToWindowPane(PVcGuid.GuidPVcDownloadOutputWindowPane, this.vsOutputWindow, PVcFileTransferLibrary.DisconnectFromTerminal, false);
                bool diconnect = this.DisconnectPVcTerminal(this.ipAddress);
                return;
            }

            //display the response
            string responseText = Encoding.ASCII.GetString(responseArray);
            string downloadResultMessage = string.Empty;

            int dlResult = this.GetDownloadResult(responseText, out downloadResultMessage);

            //overwrite option
            if (-2147219702 == dlResult)
            {
                string message = PVcFileTransferLibrary.FileOverwrite;
                string caption = PVcFileTransferLibrary.Confirm;

                // Wrapping the process's main window handle makes it the owner of the question
                // dialog.
                NativeWindow windowWrapper = new NativeWindow();
                windowWrapper.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);

                if (System.Windows.Forms.MessageBox.Show(windowWrapper, message, caption, MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Starts a new upload with overwrite set; its own completion handler will
                    // report and disconnect.
                    dlResult = this.DownloadAppFromPCToDevice(this.WebRequestIPAddress, this.WebRequestApplicationSourcePath, this.WebRequestApplicationName, true);
                    // Set to -1 so this handler keeps the session open for the second upload
                    // instead of disconnecting.
                    dlResult = -1;
                }
                else
                {
                    PVcWebRequest.OutputToWindowPane(PVcGuid.GuidPVcDownloadOutputWindowPane, this.vsOutputWindow, PVcFileTransferLibrary.DownloadAborted, false);
                }
            }
            else
            {
                // For codes other than the overwrite one, the message chosen by GetDownloadResult
                // is written, including the success text when no status was found.
                PVcWebRequest.OutputToWindowPane(PVcGuid.GuidPVcDownloadOutputWindowPane, this.vsOutputWindow, downloadResultMessage, false);
            }

            // Runs after every reply that reached this point, including one that has started a
            // second upload.
            this.RefreshAppList(this.ipAddress);

            // -1 is only assigned after a second upload starts; every other result ends the
            // session, and a failed disconnect is reported.
            if (dlResult != -1)
            {
                bool diconnect = this.DisconnectPVcTerminal(this.ipAddress);
                if (!diconnect)
                {
                    PVcWebRequest.OutputToWindowPane(PVcGuid.GuidPVcDownloadOutputWindowPane, this.vsOutputWindow, PVcFileTransferLibrary.UnableToDisconnect, false);
                }
            }
        }

        /// <summary>
        /// Finds status divs such as &lt;div id="Status"&gt;-2147219701&lt;/div&gt; and maps the
        /// number to a localized message. The pattern needs an explicit sign, so "+0" matches but
        /// "0" does not. When several divs match, the last one decides both the code and the
        /// message. With no match the code stays 0 and the success message is returned.
        /// </summary>
        private int GetDownloadResult(string responseText, out string downloadResultMessage)
        {
            int result = 0;
            downloadResultMessage = string.Empty;

            string decodedText = HttpUtility.HtmlDecode(responseText);

            string lessThan = "(<)";
            string startDiv = "(div)";
            string space = "( )";
            string id = "(id)";
            string equal = "(=)";
            string status = "(\"Status\")";
            string greaterThan = "(>)";
            string errorNumber = "([-+]\\d+)";
            string closingDiv = "(<\\/div>)";

            // The pattern runs on the raw response text. Each literal is its own group, so the
            // signed number is group 8.
            MatchCollection mc = Regex.Matches(responseText, lessThan + startDiv + space + id + equal + status + greaterThan + errorNumber + closingDiv, RegexOptions.Singleline);

            foreach (Match m in mc)
            {
                string errorNum = m.Groups[8].Value;
                result = 0;

                // TryParse accepts the leading sign, so "+5" gives 5. A number outside the int
                // range fails, leaves 0, and reaches the default message as "[0]".
                bool convertResult = Int32.TryParse(errorNum, out result);

                switch (result)
                {
                    case -2147219703:
                        downloadResultMessage = PVcFileTransferLibrary.CannotOverwriteLoadedApplication;
                        break;
                    // Both codes give an empty message; the caller handles -2147219702 itself with
                    // the overwrite prompt.
                    case -2147219702:
                    case -2147219690:
                        downloadResultMessage = string.Empty;
                        break;
                    case -2147219701:
                        downloadResultMessage = PVcFileTransferLibrary.FileNotFound;
                        break;
                    case 37:
                        downloadResultMessage = PVcFileTransferLibrary.ConnectionToServerLost;
                        break;
                    case -2147219691:
                    case -2147024891:
                        downloadResultMessage = PVcFileTransferLibrary.InsufficientDiskSpace;
                        break;
                    case -2147467259:
                        downloadResultMessage = PVcFileTransferLibrary.ErrorHasOccurred;
                        break;
                    default:
                        // Unknown codes are shown in brackets inside the generic message, for
                        // example "[5]".
                        downloadResultMessage = string.Format(PVcFileTransferLibrary.AnErrorHasOccurred, "[" + result + "]");
                        break;
                }
            }

            if (mc.Count == 0)
            {
                downloadResultMessage = PVcFileTransferLibrary.AppDownloadedSuccessfully;
            }

            return result;
        }

        /// <summary>
        /// Despite its name it writes to the download pane, whose GUID is
        /// GuidPVcDownloadOutputWindowPane.
        /// </summary>
        public void WriteToOutputWindowGeneralPane(IVsOutputWindow iVsOutputWindow, string localizedStringToOutput, bool clearWindow)
        {
            OutputToWindowPane(PVcGuid.GuidPVcDownloadOutputWindowPane, iVsOutputWindow, localizedStringToOutput, clearWindow);
        }

        #region Private Methods
        /// <summary>
        /// Finds the pane by GUID and creates it if it is missing. CreatePane's two 1 arguments
        /// make the pane visible at first and cleared with the solution. A null window, or a pane
        /// that cannot be found or created, makes the call do nothing.
        /// </summary>
        internal static void OutputToWindowPane(Guid guid, IVsOutputWindow vsOutputWindow, string localizedStringToOutput, bool clearWindow)
        {
            if (vsOutputWindow == null)
                return;

            IVsOutputWindowPane windowPane = null;
            if (ErrorHandler.Failed(vsOutputWindow.GetPane(ref guid, out windowPane)))
            {
                if (ErrorHandler.Succeeded(vsOutputWindow.CreatePane(ref guid, PVcFileTransferLibrary.GraphicTerminal, 1, 1)))
                {
                    vsOutputWindow.GetPane(ref guid, out windowPane);
                }
            }

            if (windowPane == null)
                return;

            // first clear the window if desired
            if (clearWindow)
                windowPane.Clear();

            if (localizedStringToOutput == null)
                return;

            windowPane.OutputString(localizedStringToOutput);
        }

        /// <summary>
        /// Overwrites the shared request properties with a GET to the device root carrying the
        /// init-VFS command, and builds a request from them; it returns true every time.
        /// </summary>
        private bool InitVfs(string ip_address)
        {
            HttpMethod = EnumEx.GetDescriptionFromEnum(EnumHttpMethod.GET);
            HttpUrl = "http://" + ip_address + "/";
            HttpData = EnumEx.GetDescriptionFromEnum(EnumHttpData.CMD_INIT_VFS);
            HttpParam = EnumEx.GetDescriptionFromEnum(EnumHttpParam.PARAM_SINGLE_NULL);

            //http request
            PVcHttpRequest pvcGetInitVfsHttpRequest = new PVcHttpRequest(HttpUrl, HttpMethod, HttpData, HttpParam);
            return true;
        }

        /// <summary>
        /// Joins the items with commas and no spaces. A null item becomes "", a string becomes a
        /// JSON string literal, and any other value goes through ConvertPropValueToString. For
        /// example, {"Status", null, 5} gives "Status","",5.
        /// </summary>
        private string ConvertCommaSeparatedString<T>(List<T> objects)
        {
            string result = string.Empty;
            // Holds typeof(string); the exact type match below sends only strings through JSON
            // quoting.
            Type stringType = result.GetType();

            bool first = true;
            StringBuilder sb = new StringBuilder();

            foreach (T objectValue in objects)
            {
                object obj = objectValue;
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(",");
                }

                if (obj == null)
                {
                    sb.Append("\"");
                    sb.Append("\"");
                    continue;
                }

                if (obj.GetType() == stringType)
                {
                    string stringValue = (string)obj;
                    stringValue = this.ConvertToJsonValue(stringValue);
                    sb.Append(stringValue);
                }
                else
                {
                    string stringValue = this.ConvertPropValueToString(obj);
                    sb.Append(stringValue);
                }
            }

            result = sb.ToString();
            return result;
        }

        /// <summary>
        /// JsonTextWriter writes the value as a quoted, escaped JSON string, so a"b becomes "a\"b".
        /// The using block disposes the writer, which flushes it into the StringBuilder before that
        /// is read.
        /// </summary>
        private string ConvertToJsonValue(string value)
        {
            var stringBuilder = new StringBuilder();
            var stringWriter = new StringWriter(stringBuilder);
            using (JsonWriter jsonWriter = new JsonTextWriter(stringWriter))
            {
                jsonWriter.WriteValue(value);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Formattable values use the invariant culture, so 1.5 becomes "1.5" whatever the UI
        /// culture. Other values use plain ToString, so true becomes "True".
        /// </summary>
        private string ConvertPropValueToString(object propValue)
        {
            string result = string.Empty;
            IFormattable propertyValue = propValue as IFormattable;
            if (propertyValue != null)
            {
                if (propValue is Enum)
                {
                    // The cast unboxes the enum, so it works for enums whose underlying type is
                    // int and writes their number, not their name.
                    result = ((Int32)propValue).ToString((string)null, CultureInfo.InvariantCulture);
                }
                else
                {
                    result = propertyValue.ToString((string)null, CultureInfo.InvariantCulture);
                }
            }
            else
            {
                result = propValue.ToString();
            }

            return result;
        }
        #endregion
    }
}
