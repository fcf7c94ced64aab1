/*
 * Exposes one shared client that turns each public call into a string-keyed packet with a
 * "command" entry, sends it through a transceiver, and checks the returned reply for errors before
 * reading any result fields. The constructor runs Initialize, which creates the broadcast center
 * first and passes it to the transceiver, so incoming notifications reach observers registered
 * through the Broadcast methods. Lists travel as indexed keys such as feature_0, feature_1, and
 * replies are read back the same way until a key is missing or a cap is reached. After Shutdown,
 * any request call fails on the null transceiver until Initialize runs again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Principal;
using TorvaZa.FactoryTalk.FTACommon;

namespace TorvaZa.FactoryTalk.FTActivationBoostClient
{
    /// <summary>
    /// Each request method uses the reply returned by SendPacket directly. A reply carrying an
    /// error raises either BoostServiceException or BoostServiceFlexException, depending on which
    /// check the method runs.
    /// </summary>
    public class ActivationBoostClient : Singleton<ActivationBoostClient>
    {
        /// <summary>
        /// Set by Initialize and cleared by Shutdown. Every request method dereferences it without
        /// a null check.
        /// </summary>
        private ClientTransceiver transceiver;
        /// <summary>
        /// Shared with the transceiver when it is built. The observer methods of this class forward
        /// to it, and Shutdown does not clear it.
        /// </summary>
        private BroadcastCenter broadcastCenter;
        /// <summary>
        /// Upper bound on the indexed entries ReadSearchPath scans. Reply entries at index 100 or
        /// above are ignored.
        /// </summary>
        private const int MaxPathElements = 100;

        public int TcpPort
        {
            // Reads a static member of ClientTransceiver, so the value does not depend on this
            // instance having started.
            get { return ClientTransceiver.TcpPort; }
        }

        /// <summary>
        /// Private, so outside code cannot create further instances directly. The connection is
        /// started during construction.
        /// </summary>
        private ActivationBoostClient()
        {
            Initialize();
        }

        /// <summary>
        /// Order matters here, because the broadcast center must exist before the transceiver is
        /// built with it. Calling this again replaces both objects, so observers registered on the
        /// previous center are no longer reached.
        /// </summary>
        public void Initialize()
        {
            broadcastCenter = new BroadcastCenter();
            transceiver = new ClientTransceiver(broadcastCenter);
            transceiver.Start();
        }

        public void Shutdown()
        {
            // A second call does nothing, because the field is null after the first.
            if (transceiver != null)
            {
                transceiver.Stop();
                transceiver = null;
            }
        }

        /// <summary>
        /// Sends getinfo. An error reply throws, and a reply without a version entry yields an
        /// empty string rather than null.
        /// </summary>
        public string GetBoostServiceVersion()
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "getinfo";

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);

            string value = response["version"];
            if (value != null)
            {
                return value;
            }

            return "";
        }

        public void WriteProductNameCache(string featureName, string productName)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "writeproductnamecache";
            request["feature"] = featureName;
            request["product"] = productName;

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);
        }

        public void StartFlexService()
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "startflexservice";

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);
        }

        public void StopFlexService()
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "stopflexservice";

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);
        }

        public void RereadFlexService()
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "rereadflexservice";

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);
        }

        public void RereadFlexServiceImmediate()
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "rereadflexservicenow";

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);
        }

        /// <summary>
        /// When serveOnLan is null, the serveonlan key is left out entirely. Otherwise it is sent
        /// as lowercase "true" or "false".
        /// </summary>
        public void RestartCodeMeter(bool? serveOnLan = null)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "restartcodemeter";

            if (serveOnLan != null)
            {
                string serveOnLanStr = "false";
                // Comparing the nullable directly is false for null, but null is already excluded
                // by the enclosing check.
                if (true == serveOnLan)
                {
                    serveOnLanStr = "true";
                }
                request["serveonlan"] = serveOnLanStr;
            }

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);
        }

        /// <summary>
        /// Sends the caller's domain-qualified user name with the batch and numbers items from 0 in
        /// enumeration order. For two items, the packet holds feature_0 through servername_0 and
        /// then feature_1 through servername_1. An empty sequence sends only the header fields. A
        /// flex error surfaces as BoostServiceFlexException.
        /// </summary>
        public void BorrowList(string client, string dateString, int days, int hours, IEnumerable<BorrowItem> borrowItems)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "borrowlist";
            request["client"] = client;
            request["username"] = UserName;
            request["datestring"] = dateString;
            request["days"] = days.ToString();
            request["hours"] = hours.ToString();

            int index = 0;
            foreach (var borrowItem in borrowItems)
            {
                string indexString = index.ToString();
                request[String.Format("feature_{0}", indexString)] = borrowItem.FeatureName;
                request[String.Format("version_{0}", indexString)] = borrowItem.Version;
                request[String.Format("serialnumber_{0}", indexString)] = borrowItem.SerialNumber;
                request[String.Format("servername_{0}", indexString)] = borrowItem.ServerName;

                index++;
            }

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceFlexExceptionCheck(response);
        }

        public void BorrowCancel(string client)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "borrowcancel";
            request["client"] = client;

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            // This uses only the general check, so an "error_flex" reply arrives as a
            // BoostServiceException whose ErrorCode is "error_flex".
            BoostServiceExceptionCheck(response);
        }

        /// <summary>
        /// Uses the same indexed layout as BorrowList, except that each item's ServerName is not
        /// sent.
        /// </summary>
        public void ReturnList(string client, IEnumerable<BorrowItem> borrowItems)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "returnlist";
            request["client"] = client;
            request["username"] = UserName;

            int index = 0;
            foreach (var borrowItem in borrowItems)
            {
                string indexString = index.ToString();
                request[String.Format("feature_{0}", indexString)] = borrowItem.FeatureName;
                request[String.Format("version_{0}", indexString)] = borrowItem.Version;
                request[String.Format("serialnumber_{0}", indexString)] = borrowItem.SerialNumber;

                index++;
            }

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceFlexExceptionCheck(response);
        }

        public void ReturnCancel(string client)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "returncancel";
            request["client"] = client;

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);
        }

        /// <summary>
        /// Identifies the caller by the SID of the current Windows identity. Reads indexed entries
        /// from the reply until one of feature, starttime or endtime is missing, stopping at 1000
        /// entries at most.
        /// </summary>
        public List<FlexBorrowInfo> EnumerateBorrows()
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "enumflexborrows";

            WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
            request["sid"] = currentIdentity.User.ToString();

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceFlexExceptionCheck(response);

            List<FlexBorrowInfo> infos = new List<FlexBorrowInfo>();
            for (int index = 0; index < 1000; ++index)
            {
                string indexString = index.ToString();
                string featureName = response[String.Format("feature_{0}", indexString)];
                string startTime = response[String.Format("starttime_{0}", indexString)];
                string endTime = response[String.Format("endtime_{0}", indexString)];

                // A gap ends the scan. If entry 2 lacks any of the three keys, entries 3 onward
                // are ignored even when present.
                if (null == featureName || null == startTime || null == endTime)
                {
                    break;
                }

                // A missing or unrecognised context, including a value that differs only in letter
                // case, stays Unknown.
                FlexBorrowContext context = FlexBorrowContext.Unknown;
                string contextString = response[String.Format("context_{0}", indexString)];
                switch (contextString)
                {
                case "shared":
                    context = FlexBorrowContext.Shared;
                    break;
                case "user":
                    context = FlexBorrowContext.User;
                    break;
                case "system":
                    context = FlexBorrowContext.System;
                    break;
                }

                // Both times must parse as 32-bit integers. A non-numeric value throws
                // FormatException and an out-of-range one throws OverflowException, either of
                // which leaves this method.
                FlexBorrowInfo borrowInfo = new FlexBorrowInfo(featureName, Convert.ToInt32(startTime), Convert.ToInt32(endTime), context);
                infos.Add(borrowInfo);
            }

            return infos;
        }

        public void PropagateSharedBorrow(string featureName)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "propagatesharedborrow";

            WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
            request["sid"] = currentIdentity.User.ToString();
            request["feature"] = featureName;

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceFlexExceptionCheck(response);
        }

        public void ReturnCleanup(string featureName)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "returncleanup";

            WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
            request["sid"] = currentIdentity.User.ToString();
            request["feature"] = featureName;

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceFlexExceptionCheck(response);
        }

        /// <summary>
        /// Unlike the other request methods, any exception here, whether a service error or a
        /// transport failure, is caught and returned as null, so callers must test the result for
        /// null.
        /// </summary>
        public PathList ReadSearchPath()
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "readsearchpath";

            try
            {
                FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

                BoostServiceFlexExceptionCheck(response);

                PathList returnList = new PathList();

                // WriteSearchPath sends this value back unchanged with the edited list. It may be
                // null if the reply lacks the key.
                returnList.BaseVersion = response["baseversion"];
                for (int index = 0; index < MaxPathElements; ++index )
                {
                    string indexString = index.ToString();
                    string type = response[String.Format("type_{0}", indexString)];
                    string text = response[String.Format("text_{0}", indexString)];
                    string selected = response[String.Format("selected_{0}", indexString)];

                    // An entry needs a non-empty type and a non-empty selected value; its text may
                    // be empty but not missing. Entries failing this, or with selected other than
                    // yes or no, are skipped without ending the scan, so gaps in the numbering are
                    // tolerated.
                    if (!string.IsNullOrEmpty(type) && null != text && !string.IsNullOrEmpty(selected))
                    {
                        if ("yes" != selected && "no" != selected)
                        {
                            continue;
                        }

                        PathElement element = null;
                        switch (type)
                        {
                        case "local":
                            element = new PathElementLocal(text, "yes" == selected); 
                            break;

                        case "server":
                            element = new PathElementServer(text, "yes" == selected);
                            break;
                        }
                        returnList.Add(element);
                    }
                }

                return returnList;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reverses ReadSearchPath. The list order sets the indices from 0, any element that is not
        /// PathElementLocal is written as server, and Selected becomes yes or no. Errors propagate
        /// as exceptions rather than being swallowed.
        /// </summary>
        public void WriteSearchPath(PathList list)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "writesearchpath";
            request["baseversion"] = list.BaseVersion;

            int index = 0;
            foreach (PathElement item in list)
            {
                string indexString = index.ToString();
                request[String.Format("type_{0}", indexString)] = item is PathElementLocal ? "local" : "server";
                request[String.Format("text_{0}", indexString)] = item.Text;
                request[String.Format("selected_{0}", indexString)] = item.Selected ? "yes" : "no";

                index++;
            }

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceFlexExceptionCheck(response);
        }

        public void ConfigureCMServer(bool secureServer)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "configurecmserver";
            // bool.ToString yields "True" or "False" with a capital letter, unlike the lowercase
            // strings RestartCodeMeter builds.
            request["secureserver"] = secureServer.ToString();

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceFlexExceptionCheck(response);
        }

        public void ConfigureAutoRenewal(bool autoRenewalEnabled)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "configureautorenewal";
            request["autorenewalenabled"] = autoRenewalEnabled.ToString();

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceFlexExceptionCheck(response);
        }

        public void ConfigureAutoRenewTimer(int periodicCheckRenewalInMinutes)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "configureautorenewaltimer";
            // Sent as a decimal string with no range check on the client side.
            request["periodiccheckrenewalinminutes"] = periodicCheckRenewalInMinutes.ToString();

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceFlexExceptionCheck(response);
        }

        public void WriteAutomaticRenewalNotificationInfo(string productName, string serialNumber)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "autorenewinfo";
            request["productname"] = productName;
            request["serialnumber"] = serialNumber;

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceFlexExceptionCheck(response);
        }

        /// <summary>
        /// Returns the number checked out and passes the service's errorstatus out separately. Both
        /// read as 0 when the reply lacks the key, so 0 can mean either that none were granted or
        /// that no value was sent.
        /// </summary>
        public int CheckOut(string featureName, int count, out int errorStatus)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "checkout";
            request["feature"] = featureName;
            request["count"] = count.ToString();

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);

            int checkedOut = GetResponseInt(response, "numcheckedout");
            errorStatus = GetResponseInt(response, "errorstatus");

            return checkedOut;
        }

        public int CheckIn(string featureName, int count)
        {
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "checkin";
            request["feature"] = featureName;
            request["count"] = count.ToString();

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);

            // A missing numcheckedin entry reads as 0.
            return GetResponseInt(response, "numcheckedin");
        }

        /// <summary>
        /// Copies each indexed feature record from the reply into its own native block allocated
        /// with Marshal.AllocHGlobal. This method does not free those blocks, so the caller owns
        /// them and must release each with Marshal.FreeHGlobal.
        /// </summary>
        public int GetFeatureInfo(string featureName, out int count, out IntPtr[] featureInfos)
        {
            int featureInfoSize = 0;
            FactoryTalk.FTActivationBoost.Packet request = new FactoryTalk.FTActivationBoost.Packet();
            request["command"] = "getfeatureinfo";
            request["feature"] = featureName;

            FactoryTalk.FTActivationBoost.Packet response = transceiver.SendPacket(request);

            BoostServiceExceptionCheck(response);

            // This default leaves a one-element array holding IntPtr.Zero when count is 0,
            // negative or missing, so callers never receive a null array.
            featureInfos = new IntPtr[1];
            featureInfos[0] = IntPtr.Zero;

            count = GetResponseInt(response, "count");

            if (0 < count)
            {
                featureInfos = new IntPtr[count];
                FeatureInfoWrapper.FeatureInfoStruct[] tempFeatureInfoBuffer = new FeatureInfoWrapper.FeatureInfoStruct[count];
                for (int index = 0; index < count; ++index)
                {
                    string indexString = index.ToString();
                    string feature = response[String.Format("feature_{0}", indexString)];
                    string expirydate = response[String.Format("expirydate_{0}", indexString)];
                    string startdate = response[String.Format("startdate_{0}", indexString)];
                    string version = response[String.Format("version_{0}", indexString)];
                    string serial = response[String.Format("serial_{0}", indexString)];
                    string numlic = response[String.Format("numlic_{0}", indexString)];
                    string usercnt = response[String.Format("usercnt_{0}", indexString)];
                    string totalinuse = response[String.Format("totalinuse_{0}", indexString)];
                    string demo = response[String.Format("demo_{0}", indexString)];
                    string floatinuse = response[String.Format("floatinuse_{0}", indexString)];
                    string dup = response[String.Format("dup_{0}", indexString)];
                    string borrowed = response[String.Format("borrowed_{0}", indexString)];

                    FeatureInfoWrapper.FeatureInfoStruct featureInfo = new FeatureInfoWrapper.FeatureInfoStruct(feature, expirydate, startdate, version, serial, numlic, usercnt, totalinuse, demo, floatinuse, dup, borrowed);
                    tempFeatureInfoBuffer[index] = featureInfo;

                    featureInfos[index] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FeatureInfoWrapper.FeatureInfoStruct)));
                    // Passing false skips freeing old contents, because the block is freshly
                    // allocated and holds no earlier structure.
                    Marshal.StructureToPtr(featureInfo, featureInfos[index], false);
                }
            }

            return featureInfoSize;
        }

        public void BroadcastAddObserver(BroadcastHandler observer, string notificationName)
        {
            broadcastCenter.AddObserver(observer, notificationName);
        }

        /// <summary>
        /// Removes the target's handlers under every notification name.
        /// </summary>
        public void BroadcastRemoveObserver(object target)
        {
            broadcastCenter.RemoveObserver(target);
        }

        public void BroadcastRemoveObserver(object target, string notificationName)
        {
            broadcastCenter.RemoveObserver(target, notificationName);
        }

        private string UserName
        {
            get 
            {
                if (System.Environment.UserDomainName.Length > 0)
                {
                    return String.Format("{0}\\{1}", System.Environment.UserDomainName, System.Environment.UserName);
                }
                return System.Environment.UserName;
            }
        }

        /// <summary>
        /// Holds one line of a borrow or return request. Its ServerName is sent only by BorrowList.
        /// </summary>
        public class BorrowItem
        {
            private string featureName;
            private string version;
            private string serialNumber;
            private string serverName;

            public BorrowItem(string featureName, string version, string serialNumber, string serverName)
            {
                this.featureName = featureName;
                this.version = version;
                this.serialNumber = serialNumber;
                this.serverName = serverName;
            }

            public string FeatureName
            {
                get { return featureName; }
            }

            public string Version
            {
                get { return version; }
            }

            public string SerialNumber
            {
                get { return serialNumber; }
            }

            public string ServerName
            {
                get { return serverName; }
            }
        }

        /// <summary>
        /// Detects the first item by an empty builder, so leading empty strings add no delimiter.
        /// With "," as the delimiter, the list "", "a", "b" gives "a,b".
        /// </summary>
        private string Combine(string delimiter, List<string> strings)
        {
            StringBuilder builder = new StringBuilder();
            foreach (string s in strings)
            {
                if (builder.Length == 0)
                {
                    builder.Append(s);
                }
                else
                {
                    builder.Append(String.Format("{0}{1}", delimiter, s));
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// A missing key reads as 0. A present value that is empty or non-numeric throws
        /// FormatException.
        /// </summary>
        private int GetResponseInt(FactoryTalk.FTActivationBoost.Packet response, string key)
        {
            if (null == response[key])
            {
                return 0;
            }

            return Convert.ToInt32(response[key]);
        }

        /// <summary>
        /// Runs before the general check because an error_flex reply also has a non-empty error and
        /// would otherwise become a plain BoostServiceException. Each numeric field of the flex
        /// exception is 0 when its key is absent.
        /// </summary>
        private void BoostServiceFlexExceptionCheck(FactoryTalk.FTActivationBoost.Packet response)
        {
            if (null == response)
            {
                // A null reply becomes an explicit NullReferenceException before any key is read.
                throw new NullReferenceException();
            }

            if ("error_flex" == response["error"])
            {
                throw new BoostServiceFlexException(GetResponseInt(response, "status"), 
                                                    GetResponseInt(response, "context"), 
                                                    GetResponseInt(response, "errorinfomajor"), 
                                                    GetResponseInt(response, "errorinfominor"), 
                                                    GetResponseInt(response, "errorinfosystem"), 
                                                    response["errorinfostring"]);
            }

            BoostServiceExceptionCheck(response);
        }

        /// <summary>
        /// Any non-empty error string throws. The message is the bare error, or "error:
        /// exceptionmsg" when extra text came back, while ErrorCode holds the bare error in both
        /// cases.
        /// </summary>
        private void BoostServiceExceptionCheck(FactoryTalk.FTActivationBoost.Packet response)
        {
            if (null == response)
            {
                throw new NullReferenceException();
            }

            string error = response["error"];
            string additionalInfo = response["exceptionmsg"];

            if (!string.IsNullOrEmpty(error))
            {
                if (string.IsNullOrEmpty(additionalInfo))
                {
                    throw new BoostServiceException(error);
                }
                else
                {
                    throw new BoostServiceException(error, additionalInfo);
                }
            }
        }
    }
}
