/*
 * Sends one HTTP request and turns its JSON reply into typed results. A constructor builds the
 * request: for POST with a parameter it writes the body, and for GET it sends a request at once
 * and discards the reply. The caller then calls one of the response methods, which gets the reply
 * through GetResponseFromServer and parses the text with Newtonsoft JObject. Network and HTTP
 * errors are swallowed there, so a parser sees an empty reply and returns its default.
 */
using Newtonsoft.Json.Linq;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PVcFileTransferLibrary.Enumerations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace JALROTIX.PVcFileTransferLibrary
{
    public class PVcHttpRequest
    {     
        /// <summary>
        /// The GET constructor replaces this request, so the settings made in the url constructor
        /// don't apply to GET requests; only Timeout is set on the replacement.
        /// </summary>
        HttpWebRequest request;
        /// <summary>
        /// In milliseconds; applied to POST requests without a parameter and to GET requests.
        /// </summary>
        private const int Timeout = 8000;
        public string Status { get; set; }
        public PVcHttpRequest(string url)
        {
            request = (HttpWebRequest)WebRequest.Create(url);
            request.KeepAlive = false;
            // This is a process-wide ServicePointManager setting, so it changes every later
            // HttpWebRequest in the process, not just this one.
            ServicePointManager.Expect100Continue = false;
            request.PreAuthenticate = true;
            request.Proxy = WebRequest.DefaultWebProxy;
        }
        public PVcHttpRequest(string url, string method) : this(url)
        {
            // The comparison is ordinal and case-sensitive, so only exactly "GET" or "POST" is
            // accepted; "get" throws.
            if (method == EnumHttpMethod.GET.GetDescriptionFromEnum() || method == EnumHttpMethod.POST.GetDescriptionFromEnum())
            {
                request.Method = method;
            }
            else
            {
                throw new Exception("Invalid Method Type");
            }
        }
        public PVcHttpRequest(string url, string method, string data, string param) : this(url, method)
        {
            if (request.Method == EnumHttpMethod.POST.GetDescriptionFromEnum())
            {
                byte[] sendData;
                // Without a parameter no body is sent: ContentLength is 0 and the request stream
                // is never opened.
                if (param == null)
                {
                    sendData = Encoding.UTF8.GetBytes(data);
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.ContentLength = 0;
                    request.Timeout = Timeout;
                }
                else
                {
                    byte[] sendParam = Encoding.UTF8.GetBytes(param);
                    request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
                    request.ContentLength = sendParam.Length;
                    // Opening the request stream connects and sends the body here, inside the
                    // constructor. This branch leaves Timeout at the HttpWebRequest default rather
                    // than 8000 ms.
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(sendParam, 0, sendParam.Length);
                        stream.Close();
                    }
                }
            }
            else if (request.Method == EnumHttpMethod.GET.GetDescriptionFromEnum())
            {
                // The url should end in '/': with data "Cmd=EndSession" the result is url followed
                // by "NXS?Cmd=EndSession". Without the trailing slash, NXS is glued onto the last
                // path segment.
                string completeURL = string.Format("{0}{1}", url, "NXS?" + data);                
                // The new request has the default Method GET and none of the KeepAlive or
                // PreAuthenticate settings made earlier.
                request = (HttpWebRequest)WebRequest.Create(completeURL);
                request.Timeout = Timeout;
                try
                {
                    // The reply is fetched and dropped right away. A WebException, including an
                    // HTTP error status, is ignored, so construction succeeds even when the device
                    // is unreachable.
                    WebResponse response = request.GetResponse();
                    Stream stream = response.GetResponseStream();
                    stream.Close();
                }
                catch (WebException)
                {
                    // do nothing since only to trigger IXLApp/NXS
                }
            }
        }
        /// <summary>
        /// Returns the sessionKey text: empty when there's no reply and null when the reply lacks
        /// the key. iErrorCode stays 0 unless an error array exists. Every loop pass reads element
        /// 0, so the first error's code wins: error [{code:2},{code:9}] gives 2.
        /// </summary>
        public string StartSessionKeyResponse(out int iErrorCode)
        {
            string sResponseFromServer = string.Empty;
            string sSessionKey = string.Empty;
            GetResponseFromServer(ref sResponseFromServer);

            iErrorCode = 0;
            string strMessage = string.Empty;
            if (sResponseFromServer != null && sResponseFromServer != string.Empty)
            {
                JObject jObject = JObject.Parse(sResponseFromServer);
                sSessionKey = (string)jObject.SelectToken("sessionKey");
                JArray jArray = (JArray)jObject["error"];
                if (jArray != null)
                {
                    for (int i = 0; i < jArray.Count; i++)
                    {
                        iErrorCode = (int)jArray[0].SelectToken("code");
                        strMessage = (string)jArray[0].SelectToken("message");
                    }
                }
            }
            return sSessionKey;
        }
        /// <summary>
        /// Returns sessionEndStatus from the reply, empty when nothing came back and null when the
        /// key is missing.
        /// </summary>
        public string EndSessionKeyResponse()
        {
            string sResponseFromServer = string.Empty;
            string sSessionEndStatus = string.Empty;
            GetResponseFromServer(ref sResponseFromServer);
            if (sResponseFromServer != null && sResponseFromServer != string.Empty)
            {
                JObject jObject = JObject.Parse(sResponseFromServer);
                sSessionEndStatus = (string)jObject.SelectToken("sessionEndStatus");
            }
            return sSessionEndStatus;
        }
        public bool GetVfsStatusResponse()
        {
            // set to false first as default value
            bool bInitVfsStatus = false;
            String sResponseFromServer = string.Empty;
            // Unlike GetInitVfsResponse, this swallows any exception from sending, not just
            // WebException. Parsing still happens outside the try, so a non-JSON reply throws.
            try
            {
                GetResponseFromServer(ref sResponseFromServer);
            }
            catch (Exception)
            {
            }
            if (sResponseFromServer != string.Empty)
            {
                JObject jObject = JObject.Parse(sResponseFromServer);
                JArray jArray = (JArray)jObject["propvals"];
                if (jArray != null)
                {
                    // The first propvals element must be a JSON boolean; an empty array throws
                    // when indexed.
                    bInitVfsStatus = (bool)jArray[0];
                }
            }
            return bInitVfsStatus;
        }
        /// <summary>
        /// Parses the same way as GetVfsStatusResponse, but exceptions other than WebException
        /// raised while sending reach the caller.
        /// </summary>
        public bool GetInitVfsResponse()
        {
            bool bInitVfsStatus = false;
            string sResponseFromServer = string.Empty;
            GetResponseFromServer(ref sResponseFromServer);
            if (sResponseFromServer != string.Empty)
            {
                JObject jObject = JObject.Parse(sResponseFromServer);
                JArray jArray = (JArray)jObject["propvals"];
                if (jArray != null)
                {
                    bInitVfsStatus = (bool)jArray[0];
                }
            }
            return bInitVfsStatus;
        }
        /// <summary>
        /// Returns "0" for no reply, no devices array or endIndex 0. Otherwise it returns the first
        /// device's devId: {"devices":[{"devId":7}],"endIndex":3} gives "7".
        /// </summary>
        public string GetRefreshAppListResponse()
        {
            int endIndex = 0;
            string sResponseFromServer = string.Empty;
            GetResponseFromServer(ref sResponseFromServer);
            if (sResponseFromServer != string.Empty)
            {
                JObject jObject = JObject.Parse(sResponseFromServer);
                JArray jArray = (JArray)jObject["devices"];
                if (jArray != null)
                {
                    endIndex = (int)jObject.SelectToken("endIndex");
                    if (endIndex != 0)
                    {
                        endIndex = (int)jArray[0].SelectToken("devId");
                    }
                }
            }
            return endIndex.ToString();
        }
        /// <summary>
        /// Builds one Device per devices entry from its devId and devType. The list is empty, never
        /// null, when no reply or no array arrives.
        /// </summary>
        public void GetAppListResponse(out List<Device> ApplicationList)
        {
            string responseFromServer = string.Empty;
            ApplicationList = new List<Device>();
            GetResponseFromServer(ref responseFromServer);
            if (responseFromServer != string.Empty)
            {
                JObject jObject = JObject.Parse(responseFromServer);
                JArray jArray = (JArray)jObject["devices"];

                if (jArray != null)
                {
                    for (int i = 0; i < jArray.Count; i++)
                    {
                        int devId = (int)jArray[i].SelectToken("devId");
                        string devType = (string)jArray[i].SelectToken("devType");
                        ApplicationList.Add(new Device { Id = devId, DeviceType = devType });
                    }
                }
            }
        }
        public void GetAppInfoListResponse(out List<PVcApplicationInfo> ApplicationInfoList)
        {
            ApplicationInfoList = new List<PVcApplicationInfo>();
            string responseFromServer = string.Empty;
            GetResponseFromServer(ref responseFromServer);
            if (responseFromServer != string.Empty)
            {                
                JObject jObject = JObject.Parse(responseFromServer);
                JArray jArray = (JArray)jObject["valBlock"];
                // A response without "valBlock" leaves the list empty.
                if (jArray != null)
                {
                    for (int i = 0; i < jArray.Count; i++)
                    {
                        // Each valBlock entry is a [name, state] pair: ["App1",1] becomes
                        // PVcApplicationInfo("App1", 1).
                        JArray app = (JArray)jArray[i];
                        string appName = (string)app[0];
                        int iAppState = (int)app[1];                    
                        ApplicationInfoList.Add(new PVcApplicationInfo(appName, iAppState));
                    }
                }
            }
        }
        public bool GetResponseDownloadAppFromPCToDevice()
        {
            bool bDownloadReadyStatus = false;
            string sResponseFromServer = string.Empty;
            GetResponseFromServer(ref sResponseFromServer);
            // Only the exact text "{ }" with one space counts as success; "{}" or a reply with a
            // trailing newline returns false.
            if (sResponseFromServer == @"{ }")
            {
                bDownloadReadyStatus = true;
            }
            return bDownloadReadyStatus;
        }
        public bool GetStopLoadedAppResponse()
        {
            bool bStopLoadedAppStatus = false;
            string sResponseFromServer = string.Empty;            
            GetResponseFromServer(ref sResponseFromServer);
            // Uses the same exact "{ }" match as GetResponseDownloadAppFromPCToDevice.
            if (sResponseFromServer == @"{ }")
            {
                bStopLoadedAppStatus = true;
            }
            return bStopLoadedAppStatus;
        }
        /// <summary>
        /// Reads the whole reply body into responseFromServer. HttpWebRequest raises WebException
        /// for timeouts, refused connections and non-success statuses; it is swallowed and leaves
        /// the ref argument as the caller's empty string. Callers therefore can't tell a failure
        /// from an empty body.
        /// </summary>
        private void GetResponseFromServer(ref string responseFromServer)
        {
            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                using (Stream dataStream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(dataStream))
                {
                    responseFromServer = reader.ReadToEnd();
                    reader.Close();
                }
                response.Close();
            }
            catch (WebException)
            {
            }
        }
    }
}
