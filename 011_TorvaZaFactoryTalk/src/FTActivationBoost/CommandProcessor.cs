/*
 * Turns request packets into response packets. ProcessPacket reads the "command" key and hands the
 * packet to one handler per command. Each handler checks its keyed fields, calls a collaborator
 * (registry writer, service controllers, license wrapper, borrow and path sync objects, command
 * queues) and returns a data packet, a packet with an "error" key, or a packet with an empty
 * "success" key. Every collaborator is a static field filled through a set-only property, so the
 * host must assign them all before the first packet arrives; only the tracer has a default, a
 * NullTracer that drops output. Borrow and return lists are serialized by borrowReturnCommandLock
 * and refused while earlier work is still queued.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Security;
using System.ServiceProcess;

using TorvaZa.FactoryTalk.FTACommon;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// Main business logic of FTActivationBoost. Given requests as strings (from
    /// any source), produces response as strings.
    /// </summary>
    internal static class CommandProcessor
    {
        // Maximum lengths of strings we will accept as input.
        private const int MaxFeatureLength = 30;
        /// <summary>
        /// A serial number longer than 20 characters is cut to its first 20 rather than rejected. A
        /// feature longer than MaxFeatureLength (30) is rejected, so a 31-character feature name
        /// produces "error_feature_unspecified" in every handler that checks it.
        /// </summary>
        private const int MaxSerialNumberLength = 20;
        /// <summary>
        /// Borrow versions longer than 10 characters are rejected with "error_version_unspecified".
        /// Returns use the wider 50-character limit on the next line, so a 12-character version can
        /// be returned but not borrowed.
        /// </summary>
        private const int MaxVersionNumberLength = 10;
        private const int MaxVersionNumberLengthForReturns = 50;
        /// <summary>
        /// Upper bound on the indexed "feature_N" entries read from one borrow or return list. With
        /// this value, indices 0 to 999 are scanned and any entries after index 999 are ignored
        /// without an error.
        /// </summary>
        private const int MaxBorrows = 1000;
        /// <summary>
        /// Upper bound on the "type_N" entries read by writesearchpath. Only indices 0 to 99 are
        /// looked at, so a 101st path element is dropped without any error being reported.
        /// </summary>
        private const int MaxPathElements = 100;
        /// <summary>
        /// The product name is cut to 500 characters. Server names are cut to 100 characters rather
        /// than rejected.
        /// </summary>
        private const int MaxProductLength = 500;
        private const int MaxServerNameLength = 100;

        //=====================================================================
        // Static variables

        /// <summary>
        /// The tracing object that we send error output to.
        /// </summary>
        static ITrace tracer = new NullTracer();

        /// <summary>
        /// A wrapper that we use to check out, check in and query
        /// features.
        /// </summary>
        static FTACommonWrapper ftaCommon = null;

        /// <summary>
        /// Object we use to access the various FTA registry values in the 
        /// registry.
        /// </summary>
        static IRegistryOp registryOp = null;

        /// <summary>
        /// Object that we use to control the FLEX Service.
        /// </summary>
        static IFlexControl flexControl = null;

        /// <summary>
        /// Object that we use to control the CodeMeter Service.
        /// </summary>
        public static ICodeMeterControl CodeMeterController { get; set; }

        /// <summary>
        /// Object we use to manage the BorrowSync feature, which synchronizes
        /// user borrows with ftasvc.exe processes belonging to the local
        /// console user.
        /// </summary>
        static BorrowSync borrowSync = null;

        /// <summary>
        /// Object we use to read and write the product search path, and
        /// keep it synchronized with ftasvc.exe processes.
        /// </summary>
        static PathSync pathSync = null;

        /// <summary>
        /// Object we use to push messages to ftasvc.exe processes.
        /// </summary>
        static Broadcast broadcast = null;

        /// <summary>
        /// The ProductSearchPath.
        /// </summary>
        static ISearchPathStore searchPathStore = null;

        /// <summary>
        /// Our borrow queue.
        /// </summary>
        static CommandQueue borrowQueue = null;

        /// <summary>
        /// Our pre-borrow queue.
        /// </summary>
        static CommandQueue preBorrowQueue = null;

        /// <summary>
        /// Our post-borrow queue.
        /// </summary>
        static CommandQueue postBorrowQueue = null;

        /// <summary>
        /// Our return queue.
        /// </summary>
        static CommandQueue returnQueue = null;

        /// <summary>
        /// Our post-return queue.
        /// </summary>
        static CommandQueue postReturnQueue = null;

        /// <summary>
        /// Lock to protect the borrow and return queues and their associated
        /// commands in ProcessPacket().
        /// </summary>
        static object borrowReturnCommandLock = new object();



        //=====================================================================
        // Static accessor methods

        /// <summary>
        /// A wrapper that we use to check out, check in and query
        /// features.
        /// </summary>
        public static FTACommonWrapper FTACommonWrapper
        {
            // Every setter below only stores its reference and nothing reads it back through the
            // property. A handler that runs before its collaborator is assigned dereferences null.
            // Inside a try block, that NullReferenceException becomes an "error_unknown" packet.
            set { ftaCommon = value; }
        }

        /// <summary>
        /// Object we use to read and write the product search path, and
        /// keep it synchronized with ftasvc.exe processes.
        /// </summary>
        public static PathSync PathSync
        {
            // Holds the assigned path synchronizer. No handler shown here reads this field.
            set { pathSync = value; }
        }

        /// <summary>
        /// Object we use to push messages to ftasvc.exe processes.
        /// </summary>
        public static Broadcast Broadcast
        {
            // The stored Broadcast is handed to every BorrowCommand and ReturnCommand built by the
            // list handlers. It must therefore be set before borrowlist or returnlist is
            // processed.
            set { broadcast = value; }
        }

        /// <summary>
        /// The tracer for any output for debugging.
        /// </summary>
        public static ITrace Tracer
        {
            // Assigning a tracer replaces the NullTracer default. From then on, every command
            // trace and every error or success packet is written to the new tracer.
            set { tracer = value; }
        }

        /// <summary>
        /// The wrapper object for registry operations.
        /// </summary>
        public static IRegistryOp RegistryOp
        {
            // Used by the product name cache, CodeMeter bind address and auto-renewal handlers. It
            // is not used by restartcodemeter, which builds its own RegistryOp for each request.
            set { registryOp = value; }
        }

        /// <summary>
        /// The controller for the FLEX service.
        /// </summary>
        public static IFlexControl FlexControl
        {
            set { flexControl = value; }
        }

        /// <summary>
        /// Object we use to manage the BorrowSync feature, which synchronizes
        /// user borrows with ftasvc.exe processes belonging to the local
        /// console user.
        /// </summary>
        public static BorrowSync BorrowSync
        {
            // The same BorrowSync instance is passed into every queued pre-borrow, borrow and
            // return command. The enumerate, propagate and cleanup handlers also call it directly.
            set { borrowSync = value; }
        }

        /// <summary>
        /// Object we use to store the search path strings.
        /// </summary>
        public static ISearchPathStore SearchPathStore
        {
            // Both search path commands and both list commands read this store. The list commands
            // take the store's FullPath once per request and pass it to every command they queue.
            set { searchPathStore = value; }
        }

        /// <summary>
        /// The borrow queue to use.
        /// </summary>
        public static CommandQueue BorrowQueue
        {
            // This queue and the return queue are tested and locked in IsBorrowingOrReturning. As
            // long as either one is non-empty, a new borrow or return list is refused.
            set { borrowQueue = value; }
        }

        /// <summary>
        /// The pre-borrow queue to use.
        /// </summary>
        public static CommandQueue PreBorrowQueue
        {
            // The first stage of a borrow. CommandBorrowList fills it together with the borrow
            // queue, then starts only this queue.
            set { preBorrowQueue = value; }
        }

        /// <summary>
        /// The post-borrow queue to use.
        /// </summary>
        public static CommandQueue PostBorrowQueue
        {
            // Not filled here. It is handed to each BorrowCommand when that command is built.
            set { postBorrowQueue = value; }
        }

        /// <summary>
        /// The return queue to use.
        /// </summary>
        public static CommandQueue ReturnQueue
        {
            // Filled and started by CommandReturnList, and emptied for a client by
            // CommandReturnCancel.
            set { returnQueue = value; }
        }

        /// <summary>
        /// The post-return queue to use.
        /// </summary>
        public static CommandQueue PostReturnQueue
        {
            // Like the post-borrow queue, this one is only passed into each ReturnCommand and is
            // never filled by this class.
            set { postReturnQueue = value; }
        }


        //=====================================================================
        // Packet processing

        /// <summary>
        /// Processes a packet.
        /// 
        /// Returns true if the server should keep running; false if it should 
        /// stop (because the request was a request to stop our server).
        /// </summary>
        /// 
        public static bool ProcessPacket(Packet request, out Packet response)
        {
            // Set first so that every early return below leaves the out parameter null rather than
            // unassigned. The caller must therefore be ready for a null response.
            response = null;

            // A null request produces no response and still returns true, so a bad read does not
            // stop the server.
            if (request == null)
            {
                // We were unable to read a valid request from the caller.
                return true;
            }

            // Find the command in the request.
            string command = request["command"];

            // A missing or empty "command" key also produces a null response and keeps the server
            // running. Only the first 80 characters of the packet text are traced.
            if (  string.IsNullOrEmpty(command) == true  )
            {
                // Truncate stops a very long malformed packet from flooding the trace. For
                // example, a 500-character packet string is cut to its first 80 characters.
                tracer.Trace("received invalid packet \"{0}\"", 
                        Truncate(request.ToString(), 80));

                // We simply ignore this malformed packet.
                return true;
            }

            // Now process the command.
            switch (command)
            {
                // Each case traces the command name first and then stores the handler's packet in
                // response. Command names are matched exactly and are case-sensitive, so "GetInfo"
                // falls through to the default case.
                case "getinfo":
                    tracer.Trace("received a getinfo command");
                    response = CommandGetInfo();
                    break;

                case "startflexservice":
                    tracer.Trace("received a startflexservice command");
                    response = CommandStartFlexService();
                    break;

                case "stopflexservice":
                    tracer.Trace("received a stopflexservice command");
                    response = CommandStopFlexService();
                    break;

                case "rereadflexservice":
                    tracer.Trace("received a rereadflexservice command");
                    response = CommandRereadFlexService();
                    break;

                case "rereadflexservicenow":
                    tracer.Trace("received a rereadflexservicenow command");
                    response = CommandRereadFlexServiceNow();
                    break;

                case "restartcodemeter":
                    tracer.Trace("received a restart CodeMeter command");
                    // A new RegistryOp is built for each request, with the 64-bit flag taken from
                    // the running operating system. It is passed in explicitly instead of the
                    // static registryOp, which lets CommandRestartCodeMeter be called with any
                    // IRegistryOp.
                    IRegistryOp registryOpEnv = new RegistryOp(
                            Environment.Is64BitOperatingSystem);
                    response = CommandRestartCodeMeter(registryOpEnv, request);
                    break;

                case "enumflexborrows":
                    tracer.Trace("received an enumflexborrows command");
                    response = CommandEnumerateFlexBorrows(request);
                    break;

                case "propagatesharedborrow":
                    tracer.Trace("received a propagatesharedborrow command");
                    response = CommandPropagateSharedBorrow(request);
                    break;

                case "returncleanup":
                    tracer.Trace("received a returncleanup command");
                    response = CommandReturnCleanup(request);
                    break;

                case "readsearchpath":
                    tracer.Trace("received a readsearchpath command");
                    response = CommandReadSearchPath(request);
                    break;

                case "writesearchpath":
                    tracer.Trace("received a writesearchpath command");
                    response = CommandWriteSearchPath(request);
                    break;

                case "borrowlist":
                    tracer.Trace("received a borrowlist command");
                    response = CommandBorrowList(request);
                    break;

                case "borrowcancel":
                    tracer.Trace("received a borrowcancel command");
                    response = CommandBorrowCancel(request);
                    break;

                case "returnlist":
                    tracer.Trace("received a returnlist command");
                    response = CommandReturnList(request);
                    break;

                case "returncancel":
                    tracer.Trace("received a returncancel command");
                    response = CommandReturnCancel(request);
                    break;

                case "writeproductnamecache":
                    tracer.Trace("received a writeproductnamecache command");
                    response = CommandWriteProductNameCache(request);
                    break;

                case "configurecmserver":
                    tracer.Trace("received a configurecmserver command");
                    response = CommandConfigureCMServer(request);
                    break;

                case "autorenewinfo":
                    tracer.Trace("received a autorenewinfo command");
                    response = WriteAutomaticRenewalNotificationInfo(request);
                    break;

                case "configureautorenewal":
                    tracer.Trace("received a configureautorenewal command");
                    response = ConfigureAutoRenewal(request);
                    break;

                case "configureautorenewaltimer":
                    tracer.Trace("received a configureautorenewaltimer command");
                    response = ConfigureAutoRenewalTimer(request);
                    break;

                // The only path that returns false. No response packet is built, so response stays
                // null for the stop request.
                case "stop":
                    tracer.Trace("received a stop command");
                    // We return false to shut our server down.
                    return false;

                case "checkout":
                    tracer.Trace("received a checkout command");
                    response = CommandCheckOut(request);
                    break;

                case "checkin":
                    tracer.Trace("received a checkin command");
                    response = CommandCheckIn(request);
                    break;

                case "getfeatureinfo":
                    tracer.Trace("received a getfeatureinfo command");
                    response = CommandGetFeatureInfo(request);
                    break;
                
                // An unknown command still gets an answer, a packet whose "error" key is
                // "error_unknown_command", and the server keeps running.
                default:
                    response = ErrorCodePacket("error_unknown_command");
                    tracer.Trace("received unrecognized command \"{0}\"", command);
                    break;
            }

            // Every command except stop ends here, so a handler's error packet never stops the
            // server.
            return true;
        }


        //=====================================================================
        // Implementation of the "getinfo" command.

        /// <summary>
        /// Returns the version of the executing assembly, or "?",
        /// if unable to determine the version.
        /// </summary>
        private static Packet CommandGetInfo()
        {
            // "?" is the fallback reported when the assembly version cannot be read.
            string version = "?";

            // Any exception while reading the assembly name or version is swallowed, so getinfo
            // always returns a packet with a "version" key.
            try
            {
                Assembly assemblyInfo = Assembly.GetExecutingAssembly();
                version = assemblyInfo.GetName().Version.ToString();
            }
            catch
            {
                // We will silently ignore this.
            }

            // The answer carries only the "version" key, with no "success" key. Callers must read
            // the version field itself rather than look for success.
            Packet response = new Packet();

            response["version"] = version;

            tracer.Trace("CommandGetInfo returning version {0}", version);

            return response;
        }


        //=====================================================================
        // Implementation of the "writeproductnamecache" command.

        /// <summary>
        /// Writes the "ProductName" registry cache value.
        /// </summary>
        private static Packet CommandWriteProductNameCache(Packet request)
        {
            // The command requires the feature name; the product name is optional.
            string feature = request["feature"];
            // Both a missing feature and an over-long feature map to the same error code, so the
            // caller cannot tell the two cases apart.
            if (  string.IsNullOrEmpty(feature) == true  )
            {
                return ErrorCodePacket("error_feature_unspecified");
            }
            // Ensure the feature string is bounded.
            if (feature.Length > MaxFeatureLength)
            {
                return ErrorCodePacket("error_feature_unspecified");
            }

            string product = request["product"];
            // A missing product is stored as an empty string rather than refused, which writes an
            // empty value for the feature.
            if (product == null)
            {
                product = string.Empty;
            }
            // Ensure the product string is bounded.
            if (product.Length > MaxProductLength)
            {
                // Over-long products are cut to 500 characters rather than rejected, so the write
                // still succeeds with the shortened text.
                product = product.Substring(0, MaxProductLength);
            }

            // Normalize the feature to lower case for simpler writing and reading of the
            // "ProductName" cache.
            string feature_lower = feature.ToLower();
            // The feature is lower-cased with the current culture, so "ABC" and "abc" write the
            // same value name, "abc". The lookup side must lower-case the same way to find the
            // entry again.
            try
            {
                // The lower-cased feature is the value name and the product is the string data
                // under the cache key. Writing again for the same feature overwrites the earlier
                // product.
                registryOp.HKLMWrite(
                    "SOFTWARE\\Fenlevio Software\\FactoryTalk Activation\\Product Name Cache",
                    feature_lower,
                    product,
                    "REG_SZ",
                    false
                    );
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandWriteProductNameCache");
        }

        /// <summary>
        /// Writes the CodeMeter "BindAddress" registry value.
        /// </summary>
        private static Packet CommandConfigureCMServer(Packet request)
        {
            // The command requires the "secureserver" parameter
            string sSecureServer = request["secureserver"];
            // The flag must be present. An empty or missing value is refused before any parsing
            // happens.
            if (string.IsNullOrEmpty(sSecureServer) == true) {
                return ErrorCodePacket("error_secureserver_unspecified");
            }

            // Must be able to parse secureserver from a string to a bool
            bool bSecureServer = false;
            try {
                // bool.Parse accepts "true" or "false" in any letter case, with surrounding white
                // space. "yes" or "1" throw FormatException and give "error_bad_parameter" without
                // touching the registry.
                bSecureServer = bool.Parse(sSecureServer);
            }
            catch (System.FormatException) {
                return ErrorCodePacket("error_bad_parameter");
            }

            try
            {
                if (bSecureServer)
                {
                    registryOp.HKLMWrite(
                        "SOFTWARE\\WIBU-SYSTEMS\\CodeMeter\\Server\\CurrentVersion",
                        "BindAddress",
                        "localhost",
                        "REG_SZ",
                        true);
                }
                else
                {
                    registryOp.HKLMWrite(
                        "SOFTWARE\\WIBU-SYSTEMS\\CodeMeter\\Server\\CurrentVersion",
                        "BindAddress",
                        "0.0.0.0",
                        "REG_SZ",
                        true);
                }
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandConfigureCMServer");
        }

        /// <summary>
        /// Write the "AutoRenewalsEnabled" registry value.
        /// </summary>
        private static Packet ConfigureAutoRenewal(Packet request)
        {
            // The command requires the "autorenewalenabled" parameter
            string sAutoRenewalEnabled = request["autorenewalenabled"];
            // The flag is required in the same way as in CommandConfigureCMServer, with its own
            // missing-value error code.
            if (string.IsNullOrEmpty(sAutoRenewalEnabled) == true)
            {
                return ErrorCodePacket("error_autorenewal_unspecified");
            }

            // Must be able to parse autorenewalenabled from a string to a bool
            bool bAutoRenewalEnabled = false;
            try
            {
                // The same bool.Parse rules apply: "True" is accepted, while "on" yields
                // "error_bad_parameter".
                bAutoRenewalEnabled = bool.Parse(sAutoRenewalEnabled);
            }
            catch (System.FormatException)
            {
                return ErrorCodePacket("error_bad_parameter");
            }

            try
            {
                // The DWORD is written as the string "1" or "0", and HKLMWrite is given the
                // "REG_DWORD" type alongside the data.
                if (bAutoRenewalEnabled)
                {
                    registryOp.HKLMWrite(
                        "SOFTWARE\\Fenlevio Software\\FactoryTalk Activation",
                        "AutoRenewalsEnabled",
                        "1",
                        "REG_DWORD",
                        false);
                }
                else
                {
                    registryOp.HKLMWrite(
                        "SOFTWARE\\Fenlevio Software\\FactoryTalk Activation",
                        "AutoRenewalsEnabled",
                        "0",
                        "REG_DWORD",
                        false);
                }
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("ConfigureAutoRenewal");
        }

        /// <summary>
        /// Write the "CheckRenewalMinutes" registry value.
        /// </summary>
        private static Packet ConfigureAutoRenewalTimer(Packet request)
        {
            // The command requires the "periodiccheckrenewalinminutes" parameter
            string sPeriodicCheckRenewalInMinutes = request["periodiccheckrenewalinminutes"];
            // The minute count is required. An empty value gives
            // "error_checkrenewaltime_unspecified".
            if (string.IsNullOrEmpty(sPeriodicCheckRenewalInMinutes) == true)
            {
                return ErrorCodePacket("error_checkrenewaltime_unspecified");
            }

            // Must be able to parse periodiccheckrenewalinminutes from a string to an int
            try
            {
                // The parse result is thrown away; the call only checks that the text is an
                // integer. The original string is what gets written, so "15" is stored as "15" and
                // "fifteen" is refused with "error_bad_parameter".
                int.Parse(sPeriodicCheckRenewalInMinutes);
            }
            catch (System.FormatException)
            {
                return ErrorCodePacket("error_bad_parameter");
            }

            try
            {
                // The caller's string goes straight into the "CheckRenewalMinutes" DWORD, with the
                // same string-plus-type form used by the auto-renewal flag.
                registryOp.HKLMWrite(
                    "SOFTWARE\\Fenlevio Software\\FactoryTalk Activation",
                    "CheckRenewalMinutes",
                    sPeriodicCheckRenewalInMinutes,
                    "REG_DWORD",
                    false);
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("ConfigureAutoRenewalTimer");
        }

        /// <summary>
        /// Writes the product name associated with automatic renewal
        /// under its serial number as a value in the registry.
        /// </summary>
        private static Packet WriteAutomaticRenewalNotificationInfo(Packet request)
        {
            // The command requires the product name.
            string featureName = request["productname"];
            // The "productname" field is stored in featureName. A missing value reports the
            // feature error code.
            if (string.IsNullOrEmpty(featureName) == true)
            {
                return ErrorCodePacket("error_feature_unspecified");
            }

            // The command requires the serial number, which is used as the value name.
            string serialNumber = request["serialnumber"];
            // The serial number becomes the registry value name, so each serial holds one product
            // name, and writing the same serial again replaces the earlier name.
            if (string.IsNullOrEmpty(serialNumber) == true)
            {
                return ErrorCodePacket("error_feature_unspecified");
            }

            // A failed registry write is returned as "error_unknown" with the exception message
            // attached.
            try
            {
                // Store the automatic renewal info to the registry
                registryOp.HKLMWrite(
                    "SOFTWARE\\Fenlevio Software\\FactoryTalk Activation\\AutomaticRenewal",
                    serialNumber,
                    featureName,
                    "REG_SZ",
                    false
                    );
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("WriteAutomaticRenewalNotificationInfo");
        }



        //=====================================================================
        // Implementation of the "readsearchpath" command.

        /// <summary>
        /// Reads the Product Search Path from the Registry, and
        /// returns to the caller.
        /// </summary>
        private static Packet CommandReadSearchPath(Packet request)
        {
            try
            {
                Packet response = new Packet();

                // The stored list is read fresh on every request, so the answer reflects the
                // latest write.
                PathList pathList = searchPathStore.Read();

                response["baseversion"] = pathList.BaseVersion;

                // Elements are numbered from 0 in list order, which is the same "type_N", "text_N"
                // and "selected_N" numbering that CommandWriteSearchPath expects. A packet read
                // here can therefore be written back unchanged.
                int i = 0;
                foreach (PathElement pathElement in pathList)
                {
                    string num = i.ToString();

                    // Anything that is not a PathElementLocal is reported as "server", so the
                    // answer only ever holds the two type strings the writer accepts.
                    response[string.Format
                            ("type_{0}", num)] = pathElement is PathElementLocal ?
                                    "local" : "server";
                    response[string.Format
                            ("text_{0}", num)] = pathElement.Text;
                    response[string.Format
                            ("selected_{0}", num)] = pathElement.Selected ? "yes" :
                                    "no";

                    i++;
                } // for each path element

                // An empty stored list returns just "baseversion" with no indexed keys, and no
                // "success" key is added.
                return response;
            }
            catch (SecurityException e)
            {
                return ErrorCodePacket("error_security", e.Message);
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }
        } // CommandReadSearchPath()



        //=====================================================================
        // Implementation of the "writesearchpath" command.

        /// <summary>
        /// Reads input from the caller and writes the Product Search List to the
        /// Registry, then restarts or rereads the FLEX service.
        /// </summary>
        private static Packet CommandWriteSearchPath(Packet request)
        {
            try
            {
                // Read the version sent for the base version
                string baseVersion = request["baseversion"];
                // The base version is required and is stored on the new list as given.
                if (  string.IsNullOrEmpty(baseVersion) == true  )
                {
                    return ErrorCodePacket("error_baseversion_unspecified");
                }

                // Build a path list object from path elements in the packet
                PathList pathList = new PathList();

                pathList.BaseVersion = baseVersion;

                // Reading stops at the first missing index. For example, with type_0 and type_1
                // present and type_2 missing, the list has two elements and any type_3 is never
                // read.
                for (int i = 0; i < MaxPathElements; i++)
                {
                    string num = i.ToString();

                    // We think we've seen all the path elements if the
                    // "type" field for a particular element number is missing.
                    string type = request[string.Format("type_{0}", num)];
                    // A missing type ends the list rather than being an error. That is how the
                    // caller marks the end of the element array.
                    if (  string.IsNullOrEmpty(type) == true  )
                    {
                        break;
                    }

                    // Validate type.
                    if (type != "local" && type != "server")
                    {
                        return ErrorCodePacket("error_invalid_type");
                    }

                    // Ensure the selection value exists.
                    string select = request[string.Format("selected_{0}", num)];
                    // A missing "selected_N" also ends the list quietly. The element that has a
                    // type but no selection is not added.
                    if (  string.IsNullOrEmpty(select) == true  )
                    {
                        break;
                    }

                    // Validate selection.
                    if (select != "yes" && select != "no")
                    {
                        return ErrorCodePacket("error_invalid_select_state");
                    }

                    // Process the selection.
                    bool selected = "yes" == select;

                    // Process the text value. 
                    // If the Text field is missing or empty,
                    // set Selected field to false and Text field empty.
                    string text = request[string.Format("text_{0}", num)];
                    // An element with no text is still added, but it is forced to unselected with
                    // empty text. For example, type_0=local, selected_0=yes and no text_0 gives an
                    // unselected local element with empty text.
                    if (  string.IsNullOrEmpty(text) == true  )
                    {
                        text = string.Empty;
                        selected = false;
                    }


                    // OK, add this now.
                    PathElement pathElement;
                    // The type was already limited to "local" or "server" above, so the else
                    // branch only ever builds a server element.
                    if ("local" == type)
                    {
                        pathElement = new PathElementLocal(text, selected);
                    }
                    else
                    {
                        pathElement = new PathElementServer(text, selected);
                    }

                    // Elements are added in index order, so the position of each element in the
                    // packet becomes its position in the stored list.
                    pathList.Add(pathElement);
                } // for each path element in the packet

                // Get the current path list to decide if it would require a
                // server restart.
                bool requireRestart = searchPathStore.Read().
                        WouldRequireServerRestart(pathList);

                // Now that we've validated the path list, write it to the
                // registry.
                searchPathStore.Write(pathList);

                // requireRestart was computed from the list stored before the Write above; reading
                // after the Write would compare the new list with itself. True restarts the
                // service, false asks for a lazy reread.
                if (requireRestart == true)
                {
                    // Stop and start the server. This calls Reread() for
                    // us, so we don't have to manually synchronize and tell
                    // ftasvc processes what the new sequence number is.
                    flexControl.Restart();
                }
                else
                {
                    // When no restart is needed, LazyReread is requested. The list has already
                    // been written either way.
                    flexControl.LazyReread();
                }
            }
            catch (SearchPathSyncException e)
            {
                // Sync failures get their own "error_sync" code. This catch comes before the
                // general Exception catch, which would otherwise take them.
                return ErrorCodePacket("error_sync", e.Message);
            }
            catch (SecurityException e)
            {
                return ErrorCodePacket("error_security", e.Message);
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }       

            return SuccessPacket("writesearchpath");
        } // CommandWriteSearchPath()

        //=====================================================================
        // Implementation of the "startflexservice" command.

        /// <summary>
        /// Executes the command that starts the flex service.
        /// </summary>
        private static Packet CommandStartFlexService()
        {
            try
            {
                // A Win32Exception from the controller is reported as "error_not_found"; any other
                // failure becomes "error_unknown" with its message. The stop and reread handlers
                // below use the same mapping.
                flexControl.Start();
            }
            catch (Win32Exception)
            {
                return ErrorCodePacket("error_not_found");
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandStartFlexService");
        }


        //=====================================================================
        // Implementation of the "stopflexservice" command.

        /// <summary>
        /// Executes the command that stops the flex service.
        /// </summary>
        private static Packet CommandStopFlexService()
        {
            try
            {
                flexControl.Stop();
            }
            catch (Win32Exception)
            {
                return ErrorCodePacket("error_not_found");
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandStopFlexService");
        }


        //=====================================================================
        // Implementation of the "rereadflexservice" command.

        /// <summary>
        /// Executes the command that rereads the product database.
        /// </summary>
        private static Packet CommandRereadFlexService()
        {
            try
            {
                // Differs from rereadflexservicenow only in calling Reread instead of
                // ImmediateReread; the error mapping is the same.
                flexControl.Reread();
            }
            catch (Win32Exception)
            {
                return ErrorCodePacket("error_not_found");
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandRereadFlexService");
        }


        //=====================================================================
        // Implementation of the "rereadflexservicenow" command.

        /// <summary>
        /// Executes the command that immediately rereads the product database.
        /// </summary>
        private static Packet CommandRereadFlexServiceNow()
        {
            try
            {
                flexControl.ImmediateReread();
            }
            catch (Win32Exception)
            {
                return ErrorCodePacket("error_not_found");
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandRereadFlexServiceNow");
        }


        //=====================================================================
        // Implementation of the restart Codemeter command.

        internal static Packet CommandRestartCodeMeter(IRegistryOp regOpEnv, Packet request)
        {
            try
            {
                // The optional "serveonlan" parameter
                string serveOnLan = request["serveonlan"];
                // serveonlan is optional. When it is absent, the registry is left as it is and
                // only the restart runs.
                if (  string.IsNullOrEmpty(serveOnLan) == false  )
                {
                    try
                    {
                        string regVal = "0";
                        // Only the exact lower-case string "true" writes 1; "True", "yes" or any
                        // other non-empty value writes 0.
                        if ("true" == serveOnLan){
                            regVal = "1";
                        }
                        // A failed write returns "error_writeserveonlan" at once, so the restart
                        // below is skipped whenever the new setting could not be stored.
                        regOpEnv.HKLMWrite(
                                "SOFTWARE\\WIBU-SYSTEMS\\CodeMeter\\Server\\CurrentVersion",
                                "IsNetworkServer",
                                regVal,
                                "REG_DWORD",
                                true);
                    }
                    catch (Exception e) {
                        return ErrorCodePacket("error_writeserveonlan", e.Message);
                    }
                }
                // The restart is started without waiting for it to finish, so success here means
                // it was requested, not that the service is back. Throws from the call itself
                // become "error_unknown".
                CodeMeterController.RestartAsync();
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandRestartCodeMeter");
        }



        //=====================================================================
        // Implementation of the "borrowlist" command

        /// <summary>
        /// Returns true if we are borrowing or returning a feature already.
        /// </summary>
        private static bool IsBorrowingOrReturning()
        {
            // The borrow queue is locked before the return queue. Any other code that holds both
            // must take them in this order, or two threads can deadlock.
            lock (borrowQueue)
            {
                lock (returnQueue)
                {
                    // True while either queue still holds a command. A pending borrow therefore
                    // blocks a new return list, and the reverse as well.
                    return !borrowQueue.IsEmpty || !returnQueue.IsEmpty;
                }
            }
        }

        /// <summary>
        /// Adds one or more new borrows to the command queue, which starts
        /// the pre-borrow processing sequence.
        /// </summary>
        private static Packet CommandBorrowList(Packet request)
        {
            // Holding this lock from the busy check until the queues are filled means two
            // concurrent borrowlist or returnlist requests cannot both pass IsBorrowingOrReturning
            // and enqueue at once.
            lock (borrowReturnCommandLock)
            {
                try
                {
                    // A second borrow list sent while any borrow or return is queued is refused as
                    // a whole; nothing from it is enqueued.
                    if (IsBorrowingOrReturning() == true)
                    {
                        return ErrorCodePacket("error_already_in_progress");
                    }

                    // Get the client id, if present.
                    string client = request["client"];
                    // The client id is optional here and becomes an empty string, whereas the
                    // cancel handlers turn a missing client into null.
                    if (  string.IsNullOrEmpty(client) == true  )
                    {
                        client = string.Empty;
                    }

                    // Get the username.
                    string username = request["username"];
                    if (  string.IsNullOrEmpty(username) == true  )
                    {
                        return ErrorCodePacket("error_username_unspecified");
                    }

                    // Get the date/time string.
                    string dateString = request["datestring"];
                    if (  string.IsNullOrEmpty(dateString) == true  )
                    {
                        return ErrorCodePacket("error_datestring_unspecified");
                    }

                    // Get the number of borrow days.
                    string sDays = request["days"];
                    if (  string.IsNullOrEmpty(sDays) == true  )
                    {
                        return ErrorCodePacket("error_days_unspecified");
                    }
                    // int.Parse throws on non-numeric days or hours. The catch below turns that
                    // into "error_unknown", and nothing has been enqueued yet at that point.
                    int days = int.Parse(sDays);

                    // Get the number of borrow hours.
                    string sHours = request["hours"];
                    if (  string.IsNullOrEmpty(sHours) == true  )
                    {
                        return ErrorCodePacket("error_hours_unspecified");
                    }
                    int hours = int.Parse(sHours);

                    // Get the search path ("path to products").
                    string searchPath = searchPathStore.Read().FullPath;

                    // Run through the arrays of features, server names,
                    // and serial numbers.
                    for (int j = 0; j < MaxBorrows; j++)
                    {
                        // Get the next array element. No more array
                        // elements are indicated by a missing feature
                        // field.

                        string num = j.ToString();

                        // A missing "feature_N" marks the end of the list. With feature_0 and
                        // feature_1 present, two borrows are queued.
                        string feature = request["feature_" + num];
                        if (  string.IsNullOrEmpty(feature) == true  )
                        {
                            break;
                        }

                        // Ensure the feature string is bounded.
                        if (feature.Length > MaxFeatureLength)
                        {
                            // A feature or version error found at index N returns at once, but the
                            // commands already queued for indices below N stay in the queues and
                            // are not started.
                            return ErrorCodePacket("error_feature_unspecified");
                        }

                        string version = request["version_" + num];
                        if (  string.IsNullOrEmpty(version) == true  )
                        {
                            return ErrorCodePacket("error_version_unspecified");
                        }
                        // Ensure the version string is bounded.
                        if (version.Length > MaxVersionNumberLength)
                        {
                            return ErrorCodePacket("error_version_unspecified");
                        }

                        string serial = request["serialnumber_" + num];
                        if (  string.IsNullOrEmpty(serial) == true  )
                        {
                            serial = string.Empty;
                        }
                        // Ensure the serial number string is bounded.
                        if (serial.Length > MaxSerialNumberLength)
                        {
                            // Serial and server name are optional and are shortened rather than
                            // refused. A 25-character serial keeps its first 20 characters.
                            serial = serial.Substring(0, MaxSerialNumberLength);
                        }

                        string serverName = request["servername_" + num];
                        if (  string.IsNullOrEmpty(serverName) == true  )
                        {
                            serverName = string.Empty;
                        }
                        // Ensure the server name string is bounded.
                        if (serverName.Length > MaxServerNameLength)
                        {
                            serverName = serverName.Substring(0, MaxServerNameLength);
                        }

                        // Queue the individual borrow commands.
                        PreBorrowCommand preBorrowCommand = new PreBorrowCommand(
                                borrowSync, client, feature, version, serial, username, 
                                searchPath);

                        // Each feature produces a pair: a pre-borrow command and a borrow command
                        // built from the same client, feature, version, serial, username and
                        // search path.
                        preBorrowQueue.Enqueue(preBorrowCommand);

                        // The borrow command also carries the broadcaster, the post-borrow queue,
                        // the server name, the date string and the day and hour counts, none of
                        // which the pre-borrow command receives.
                        BorrowCommand borrowCommand = new BorrowCommand(
                                broadcast, borrowSync, postBorrowQueue, client, 
                                feature, version, serial, serverName, username, 
                                dateString, days, hours, searchPath);

                        // After the loop, only preBorrowQueue.Start is called; this method never
                        // starts the borrow queue. If no feature_0 is present, nothing is queued,
                        // the pre-borrow queue is still started, and success is returned.
                        borrowQueue.Enqueue(borrowCommand);
                    } // for each borrow

                    // Send to the first queue.
                    preBorrowQueue.Start();
                }
                catch (Exception e)
                {
                    return ErrorCodePacket("error_unknown", e.Message);
                }

                return SuccessPacket("CommandBorrowList");
            } // lock
        } // CommandBorrowList()


        //=====================================================================
        // Implementation of the "borrowcancel" command

        /// <summary>
        /// Cancels all borrows that are queued for a particular client id,
        /// if present.
        /// </summary>
        private static Packet CommandBorrowCancel(Packet request)
        {
            // Cancel does not take borrowReturnCommandLock, so it can run while a borrow list is
            // being queued.
            try
            {
                // Get the client id, if present.
                string client = request["client"];
                if (  string.IsNullOrEmpty(client) == true  )
                {
                    // An empty or missing client is passed on as null, unlike the list handlers,
                    // which use an empty string.
                    client = null;
                }

                // The pre-borrow queue is cleared before the borrow queue. Only these two queues
                // are touched; post-borrow work is left as it is.
                preBorrowQueue.CancelAllForClient(client);
                borrowQueue.CancelAllForClient(client);
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandBorrowCancel");
        }


        //=====================================================================
        // Implementation of the "returnlist" command

        /// <summary>
        /// Adds one or more new returns to the command queue, which starts
        /// the return processing sequence.
        /// </summary>
        private static Packet CommandReturnList(Packet request)
        {
            lock (borrowReturnCommandLock)
            {
                try
                {
                    // Uses the same busy check and lock as CommandBorrowList, so returns and
                    // borrows never overlap in the queues.
                    if (IsBorrowingOrReturning() == true)
                    {
                        return ErrorCodePacket("error_already_in_progress");
                    }

                    // Get the client id, if present.
                    string client = request["client"];
                    if (  string.IsNullOrEmpty(client) == true  )
                    {
                        client = string.Empty;
                    }

                    // Get the username.
                    string username = request["username"];
                    if (  string.IsNullOrEmpty(username) == true  )
                    {
                        return ErrorCodePacket("error_username_unspecified");
                    }

                    // Get the search path ("path to products").
                    string searchPath = searchPathStore.Read().FullPath;

                    // Run through the arrays of features
                    // and serial numbers.
                    for (int j = 0; j < MaxBorrows; j++)
                    {
                        // Get the next array element. No more array
                        // elements are indicated by a missing feature
                        // field.

                        string num = j.ToString();

                        string feature = request["feature_" + num];
                        if (  string.IsNullOrEmpty(feature) == true  )
                        {
                            break;
                        }
                        // Ensure the feature string is bounded.
                        if (feature.Length > MaxFeatureLength)
                        {
                            return ErrorCodePacket("error_feature_unspecified");
                        }

                        // Returns accept versions up to MaxVersionNumberLengthForReturns (50). A
                        // 20-character version that borrowlist would refuse passes here.
                        string version = request["version_" + num];
                        if (  string.IsNullOrEmpty(version) == true  )
                        {
                            return ErrorCodePacket("error_version_unspecified");
                        }
                        // Ensure the version string is bounded.
                        if (version.Length > MaxVersionNumberLengthForReturns)
                        {
                            return ErrorCodePacket("error_version_unspecified");
                        }

                        // Serial handling matches the borrow path: optional, and cut to 20
                        // characters.
                        string serial = request["serialnumber_" + num];
                        if (  string.IsNullOrEmpty(serial) == true  )
                        {
                            serial = string.Empty;
                        }
                        // Ensure the serial number string is bounded.
                        if (serial.Length > MaxSerialNumberLength)
                        {
                            serial = serial.Substring(0, MaxSerialNumberLength);
                        }

                        // Queue the return command.
                        ReturnCommand returnCommand = new ReturnCommand(
                                broadcast, borrowSync, postReturnQueue, 
                                client, feature, 
                                searchPath, version, serial, username);

                        // One ReturnCommand per feature, each holding the post-return queue, the
                        // broadcaster and the search path read once before the loop. The return
                        // queue is then started after the loop.
                        returnQueue.Enqueue(returnCommand);
                    } // for each return

                    // Send to the first queue.
                    returnQueue.Start();
                }
                catch (Exception e)
                {
                    return ErrorCodePacket("error_unknown", e.Message);
                }

                return SuccessPacket("CommandReturnList");
            } // lock
        } // CommandReturnList()


        //=====================================================================
        // Implementation of the "returncancel" command

        /// <summary>
        /// Cancels all returns that are queued for a particular client id,
        /// if present.
        /// </summary>
        private static Packet CommandReturnCancel(Packet request)
        {
            try
            {
                // Get the client id, if present.
                string client = request["client"];
                if (  string.IsNullOrEmpty(client) == true  )
                {
                    client = null;
                }

                // Only the return queue is cancelled; post-return work is not touched. The same
                // null-for-empty client rule applies as in borrow cancel.
                returnQueue.CancelAllForClient(client);
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandBorrowCancel");
        }


        //=====================================================================
        // Implementation of the "enumflexborrows" command.

        private static Packet CommandEnumerateFlexBorrows(Packet request)
        {
            try
            {
                // Get the user sid, if present.
                string sid = request["sid"];
                // A user sid is required; borrows are listed for that one user.
                if (  string.IsNullOrEmpty(sid) == true  )
                {
                    return ErrorCodePacket("error_user_unspecified");
                }

                // We have valid input.
                Set<BorrowInfo> borrows = borrowSync.EnumerateBorrowsForUser(sid);

                // With no borrows, the answer is a plain success packet with no "feature_0" key,
                // not an empty listing.
                if (borrows.Count == 0)
                {
                    return SuccessPacket("CommandEnumerateFlexBorrows");
                }

                Packet response = new Packet();

                int j = 0;
                // Keys are numbered from 0 in enumeration order. Each borrow adds feature,
                // starttime, endtime and context keys with the same index.
                foreach (BorrowInfo borrow in borrows)
                {
                    string featureKey = string.Format("feature_{0}", j.ToString());
                    string startTimeKey = string.Format("starttime_{0}", j.ToString());
                    string endTimeKey = string.Format("endtime_{0}", j.ToString());
                    string contextKey = string.Format("context_{0}", j.ToString());

                    response[featureKey] = borrow.FeatureName;
                    response[startTimeKey] = borrow.StartTime.ToString();
                    response[endTimeKey] = borrow.EndTime.ToString();

                    string context = null;
                    // Only the Shared, User and System contexts map to text. Any other value
                    // leaves context null, so that borrow's "context_N" key is left out.
                    switch (borrow.Context)
                    {
                        case BorrowContext.Shared:
                            context = "shared";
                            break;

                        case BorrowContext.User:
                            context = "user";
                            break;

                        case BorrowContext.System:
                            context = "system";
                            break;

                        default:
                            // Nothing.
                            break;
                    }

                    // A caller must treat a missing "context_N" as an unknown context, not as the
                    // end of the list, because feature_N is still present for that borrow.
                    if (context != null)
                    {
                        response[contextKey] = context;
                    }

                    j++;
                }

                return response;
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }
        }



        //=====================================================================
        // Implementation of the "propagatesharedborrow" command.

        private static Packet CommandPropagateSharedBorrow(Packet request)
        {
            try
            {
                // Get the user sid, if present.
                string sid = request["sid"];
                // Both sid and feature are required. The feature is checked against the same
                // 30-character limit as the other handlers.
                if (  string.IsNullOrEmpty(sid) == true  )
                {
                    return ErrorCodePacket("error_user_unspecified");
                }

                // Get the feature name, if present.
                string featureName = request["feature"];
                // A missing feature and an over-long feature share "error_feature_unspecified", as
                // elsewhere in this class.
                if (  string.IsNullOrEmpty(featureName) == true  )
                {
                    return ErrorCodePacket("error_feature_unspecified");
                }
                // Ensure the feature string is bounded.
                if (featureName.Length > MaxFeatureLength)
                {
                    return ErrorCodePacket("error_feature_unspecified");
                }

                // We have valid input.
                borrowSync.PropagateSharedBorrow(sid, featureName);
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandPropagateSharedBorrow");
        }


        //=====================================================================
        // Implementation of the "returncleanup" command.

        private static Packet CommandReturnCleanup(Packet request)
        {
            try
            {
                // Get the user sid, if present.
                string sid = request["sid"];
                // Validation matches CommandPropagateSharedBorrow exactly; the two differ only in
                // which BorrowSync method they call.
                if (  string.IsNullOrEmpty(sid) == true  )
                {
                    return ErrorCodePacket("error_user_unspecified");
                }

                // Get the feature name, if present.
                string featureName = request["feature"];
                // The feature name must be present and at most 30 characters before
                // ForceReturnCleanup is called.
                if (  string.IsNullOrEmpty(featureName) == true  )
                {
                    return ErrorCodePacket("error_feature_unspecified");
                }
                // Ensure the feature string is bounded.
                if (featureName.Length > MaxFeatureLength)
                {
                    return ErrorCodePacket("error_feature_unspecified");
                }

                // We have valid input.
                borrowSync.ForceReturnCleanup(sid, featureName);
            }
            catch (Exception e)
            {
                return ErrorCodePacket("error_unknown", e.Message);
            }

            return SuccessPacket("CommandReturnCleanup");
        }



        //=====================================================================
        // Implementation of the check out command

        private static Packet CommandCheckOut(Packet request)
        {
            // Get the feature name
            string featureName = request["feature"];
            if (  string.IsNullOrEmpty(featureName) == true  )
            {
                return ErrorCodePacket("error_feature_unspecified");
            }
            // Ensure the feature string is bounded.
            if (featureName.Length > MaxFeatureLength)
            {
                return ErrorCodePacket("error_feature_unspecified");
            }

            // Get the number of copies to check out
            int count = int.Parse(request["count"]);
            // A count of zero is refused with "error_no_checkouts" before ftaCommon is called.
            if (count == 0)
            {
                return ErrorCodePacket("error_no_checkouts");
            }

            // Perform the checkout
            int error;
            // CheckOut returns how many copies were checked out and reports a status through its
            // out parameter.
            int responseCount = ftaCommon.CheckOut(featureName,
                    count, out error);

            // The answer always carries both numbers, even when errorstatus is non-zero. The
            // caller must read errorstatus, because no "error" key is set here.
            return new Packet()
            {
                ["numcheckedout"] = responseCount.ToString(),
                ["errorstatus"] = error.ToString()
            };
        }


        //=====================================================================
        // Implementation of the check in command

        private static Packet CommandCheckIn(Packet request)
        {
            // Get the feature name
            string featureName = request["feature"];
            if (string.IsNullOrEmpty(featureName) == true)
            {
                return ErrorCodePacket("error_feature_unspecified");
            }
            // Ensure the feature string is bounded.
            if (featureName.Length > MaxFeatureLength)
            {
                return ErrorCodePacket("error_feature_unspecified");
            }

            // Get the number of copies to check in
            int count = int.Parse(request["count"]);
            // As with checkout, zero copies are refused before ftaCommon is called.
            if (count == 0)
            {
                return ErrorCodePacket("error_no_checkins");
            }

            // Perform the checkin
            int responseCount = ftaCommon.CheckIn(featureName, count);

            // Only the count returned by CheckIn is reported; no status is added.
            return new Packet()
            {
                ["numcheckedin"] = responseCount.ToString()
            };
        }



        //=====================================================================
        // Implementation of the get feature info command

        private static Packet CommandGetFeatureInfo(Packet request)
        {
            // Get the feature name
            string featureName = request["feature"];
            if (string.IsNullOrEmpty(featureName) == true)
            {
                return ErrorCodePacket("error_feature_unspecified");
            }
            // Ensure the feature string is bounded.
            if (featureName.Length > MaxFeatureLength)
            {
                return ErrorCodePacket("error_feature_unspecified");
            }

            // Get the feature info
            int numFeatures;
            FeatureInfoWrapper[] featureInfo;
            // Fills the count and the array through out parameters. The loop below reads
            // featureInfo[0] through featureInfo[numFeatures - 1].
            ftaCommon.GetFeatureInfo(featureName, out numFeatures,
                    out featureInfo);

            // Create packet to return to caller
            Packet response = new Packet();
            response["count"] = numFeatures.ToString();

            // "count" tells the caller how many indexed groups follow. With a count of 2, keys
            // such as feature_0 and feature_1, expirydate_0 and expirydate_1, and so on are
            // written.
            for (int f = 0; f < numFeatures; f++)
            {
                string num = f.ToString();

                response[string.Format("feature_{0}", num)] =
                        featureInfo[f].FeatureName;
                response[string.Format("expirydate_{0}", num)] =
                        featureInfo[f].ExpiryDate;
                response[string.Format("startdate_{0}", num)] =
                        featureInfo[f].StartDate;
                response[string.Format("version_{0}", num)] =
                        featureInfo[f].Version;
                response[string.Format("serial_{0}", num)] =
                        featureInfo[f].Serial;
                response[string.Format("numlic_{0}", num)] =
                        featureInfo[f].NumLic.ToString();
                response[string.Format("usercnt_{0}", num)] =
                        featureInfo[f].UserCnt.ToString();
                response[string.Format("totalinuse_{0}", num)] =
                        featureInfo[f].TotalInUse.ToString();
                response[string.Format("demo_{0}", num)] =
                        featureInfo[f].Demo.ToString();
                response[string.Format("floatinuse_{0}", num)] =
                        featureInfo[f].FloatInUse.ToString();
                response[string.Format("dup_{0}", num)] =
                        featureInfo[f].Dup.ToString();
                response[string.Format("borrowed_{0}", num)] =
                        featureInfo[f].Borrowed.ToString();
            }

            return response;
        }


        //=====================================================================
        // Helpers

        /// <summary>
        /// Returns the leftmost substring of a string of length no more maxLength.
        /// </summary>
        private static string Truncate(string s, int maxLength)
        {
            // Math.Min keeps the length in range, so a 40-character string with a limit of 80
            // comes back whole and a 200-character one is cut to 80.
            return s.Substring(0, Math.Min(s.Length, maxLength));
        }


        //=====================================================================
        // Creating response packets

        /// <summary>
        /// Returns a packet containing the error code that matches the 
        /// supplied argument.
        /// </summary>
        private static Packet ErrorCodePacket(string errorCode)
        {
            tracer.Trace("error code: {0}", errorCode);

            // Callers tell failure from success by the presence of the "error" key; every error is
            // also traced.
            return new Packet()
            {
                ["error"] = errorCode
            };
        }

        /// <summary>
        /// Returns a packet containing the error code that matches the 
        /// supplied argument, as well as the exception message if there
        /// is one.
        /// </summary>
        private static Packet ErrorCodePacket(string errorCode,
                string exceptionMsg)
        {
            tracer.Trace("error code: {0}, message: {1}", errorCode, exceptionMsg);

            // Adds "exceptionmsg" next to the code so the caller can show the underlying exception
            // text.
            return new Packet()
            {
                ["error"] = errorCode,
                ["exceptionmsg"] = exceptionMsg
            };
        }

        /// <summary>
        /// Returns a packet indicating success.
        /// </summary>
        private static Packet SuccessPacket(string command)
        {
            Packet response = new Packet();
            // The "success" key holds an empty string, so callers must check that the key is
            // present, not what it holds.
            response["success"] = "";

            tracer.Trace("{0} returning success.", command);
            return response;
        }


        //=====================================================================
        // Default tracer

        /// <summary>
        /// A tracer that discards all output.
        /// </summary>
        private class NullTracer : TraceBase
        {
            /// <summary>
            /// The empty override discards every message, so tracing works before a real tracer is
            /// assigned.
            /// </summary>
            public override void Trace(string message)
            {
            }
        }
    }
}
