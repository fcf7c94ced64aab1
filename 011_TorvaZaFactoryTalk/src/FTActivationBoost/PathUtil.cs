/*
 * Reads semicolon-separated license path lists from HKLM values and returns them as sets of
 * normalized local paths. Client paths come from FLEXSVR_LICENSE_FILE, and server paths come from
 * the License value under the activation service key. The combined variant puts the server paths
 * into the client set and returns that set. A missing key or value makes HKLMRead return null, so
 * ToString throws; the exception is traced and an empty set is returned.
 */
using System;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    internal static class PathUtil
    {
        public static Set<string> GetClientLocalActivationPaths(IRegistryOp regOp, ITrace tracer)
        {
            return GetLocalActivationPaths(regOp, tracer, "Software\\FLEXlm License Manager", "FLEXSVR_LICENSE_FILE");
        }

        public static Set<string> GetServerLocalActivationPaths(IRegistryOp regOp, ITrace tracer)
        {
            return GetLocalActivationPaths(regOp, tracer, "Software\\FLEXlm License Manager\\FactoryTalk Activation Service", "License");
        }

        public static Set<string> GetAllLocalActivationPaths(IRegistryOp regOp, ITrace tracer)
        {
            var paths = GetClientLocalActivationPaths(regOp, tracer);

            paths.Add(GetServerLocalActivationPaths(regOp, tracer));

            return paths;
        }

        private static Set<string> GetLocalActivationPaths(IRegistryOp regOp, ITrace tracer, string regKey, string regValue)
        {
            // Trailing backslashes and dots are trimmed, so " c:\lic\. " becomes "C:\LIC" after
            // Trim and ToUpper.
            char[] normalize = new char[] { '\\', '.' };

            Set<string> paths = new Set<string>();

            string[] separators = new string[] { ";" };

            try
            {
                // StringSplitOptions.None keeps empty entries, such as the one after a trailing
                // ';'; the length check below drops them.
                string[] pathsArray = regOp.HKLMRead(regKey, regValue).ToString().Split(separators, StringSplitOptions.None);

                foreach (string p in pathsArray)
                {
                    // The length is tested before trimming, so surrounding spaces count toward the
                    // three-character minimum.
                    if (p.Length > 2) // "[drive]:" minimum
                    {
                        string normalizedPath = p.Trim().ToUpper().TrimEnd(normalize);

                        // ignore any paths that look like "27000@SERVERNAME"

                        if (!normalizedPath.Contains("@"))
                        {
                            // Uppercasing makes paths that differ only in case produce the same
                            // string.
                            paths.Add(normalizedPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                tracer.Trace("PathUtil: Exception reading {0} path: {1}", regValue, ex.Message);
            }

            return paths;
        }

    }
}
