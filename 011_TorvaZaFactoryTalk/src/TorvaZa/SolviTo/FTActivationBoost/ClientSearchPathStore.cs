using System;
using System.IO;

using TorvaZa.FactoryTalk.FTACommon;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// Keeps the license client search path in the FLEXSVR_LICENSE_FILE registry value and
    /// propagates every write through PathSync.
    /// </summary>
    class ClientSearchPathStore : ISearchPathStore
    {
        IRegistryOp regOp;
        ITrace tracer;

        // Reference PathSync instance required for propagation of path write changes to FlexNetClient
        private PathSync pathSync;

        const string FLEXClientSearchPathKey = @"SOFTWARE\FLEXlm License Manager";
        const string FLEXClientSearchPathValueName = @"FLEXSVR_LICENSE_FILE";

        public ClientSearchPathStore(ITrace tracer, IRegistryOp regOp, PathSync pathSync)
        {
            this.tracer = tracer;
            this.regOp = regOp;
            this.pathSync = pathSync;

            // If the path found at start does not contain the hidden dongle folder (see PathElementLocal.HiddenDongleFolder),
            // re-write it to the new 5.x format to include SN1, SN2 and NET path elements
            var flexPath = ReadFLEXClientSearchPath();
            // The comparison ignores case, so a path that already holds the hidden dongle folder
            // in any casing is left alone. A missing or empty value is never rewritten.
            if (!string.IsNullOrEmpty(flexPath) &&                     // FLEXSVR_LICENSE_FILE is NOT empty
                !flexPath.ToLower().Contains(PathElementLocal.HiddenDongleFolder.ToLower()))// and does not contain the hidden dongle folder
            {
                // re-write to FLEXSVR_LICENSE_FILE to FTA new 5.x format to include SN1, SN2 and NET path elements
                Write(Read());
            }
        }

        public void Write(PathList list)
        {
            WriteFLEXClientSearchPath(list.FullPathForFLEXnet);
            // Propagate path write change to FlexNetClient
            pathSync.Propagate();
        }

        public PathList Read()
        {
            // Full Search Path is the FLEXSVR_LICENSE_FILE
            return new PathList() { FullPath = ReadFLEXClientSearchPath() };
        }

        /// <summary>
        /// The registry is read on every Read call, so there is no cache to refresh.
        /// </summary>
        public void Refresh()
        {
        }

        public string ReadFLEXClientSearchPath()
        {
            var value = regOp.HKLMRead(FLEXClientSearchPathKey, FLEXClientSearchPathValueName);
            // A missing value, or one that is not a string, comes back as null.
            return value as string;
        }

        public void WriteFLEXClientSearchPath(string flexPath)
        {
            regOp.HKLMWrite(FLEXClientSearchPathKey, FLEXClientSearchPathValueName, flexPath, "REG_SZ", false);
            tracer.Trace("Setting client path (FLEXSVR_LICENSE_FILE) to \"{0}\"", flexPath);
        }
    }
}
