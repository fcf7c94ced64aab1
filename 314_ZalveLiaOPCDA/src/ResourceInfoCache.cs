/*
 * Keeps a copy of one resource's info reply, filled from either an EtcpResourceGetInfo or an
 * RsiResourceGetInfo, and reports when it should be fetched again. IsExpired is true before the
 * first UpdateContent. It is also true after an update whose resource name contains no backslash,
 * and once the expiration time has passed since the last update. Both UpdateContent overloads copy
 * the same fields and apply the same name check.
 */
namespace ZalveLia.OPC.DA
{
    using System;

    /// <summary>
    /// Summary description for ResourceInfoCache.
    /// </summary>
    internal class ResourceInfoCache
    {
        #region Private Fields

            // EtcpResourceGetInfo

            private UInt16 resourceNumber;
            private string resourceName;
            private UInt32 resourceCrc;
            private UInt32 resourceRdcc;
            private UInt32 moduleCrc;
            private UInt32 moduleSize;
            private UInt32 compileDate;
            private UInt32 compileVersion;
            private UInt32 userVersion;
            private Byte codeType;
            private bool isModified;
            private IsaResourceMode resourceMode;
            private UInt32 extendedFlags;
            private UInt64 targetStartTime;
            /// <summary>
            /// UTC time of construction or of the last UpdateContent, whichever is later.
            /// </summary>
            private DateTime timestamp;
            /// <summary>
            /// Maximum age of the content before IsExpired reports true.
            /// </summary>
            private TimeSpan expirationTime;
            /// <summary>
            /// False until the first UpdateContent, so a new instance always reads as expired.
            /// </summary>
            private bool initOnce;
            /// <summary>
            /// Set by each UpdateContent from the resource name check; nothing else changes it.
            /// </summary>
            private bool invalidated;

        #endregion

        #region Public Properties

            /// <summary>
            /// These properties read and write the cached copies directly. Setting one changes
            /// neither the timestamp nor the result of IsExpired.
            /// </summary>
            public UInt16 ResourceNumber
            {
                get
                {
                    return resourceNumber;
                }
                set
                {
                    resourceNumber = value;
                }
            }

            public string ResourceName
            {
                get
                {
                    return resourceName;
                }
                set
                {
                    resourceName = value;
                }
            }

            public UInt32 ResourceCrc
            {
                get
                {
                    return resourceCrc;
                }
                set
                {
                    resourceCrc = value;
                }
            }

            public UInt32 ResourceRdcc
            {
                get
                {
                    return resourceRdcc;
                }
                set
                {
                    resourceRdcc = value;
                }
            }

            public UInt32 ModuleCrc
            {
                get
                {
                    return moduleCrc;
                }
                set
                {
                    moduleCrc = value;
                }
            }

            public UInt32 ModuleSize
            {
                get
                {
                    return moduleSize;
                }
                set
                {
                    moduleSize = value;
                }
            }

            public UInt32 CompileDate
            {
                get
                {
                    return compileDate;
                }
                set
                {
                    compileDate = value;
                }
            }

            public UInt32 CompileVersion
            {
                get
                {
                    return compileVersion;
                }
                set
                {
                    compileVersion = value;
                }
            }

            public UInt32 UserVersion
            {
                get
                {
                    return userVersion;
                }
                set
                {
                    userVersion = value;
                }
            }

            public Byte CodeType
            {
                get
                {
                    return codeType;
                }
                set
                {
                    codeType = value;
                }
            }

            public bool IsModified
            {
                get
                {
                    return isModified;
                }
                set
                {
                    isModified = value;
                }
            }

            public IsaResourceMode ResourceMode
            {
                get
                {
                    return resourceMode;
                }
                set
                {
                    resourceMode = value;
                }
            }

            public UInt32 ExtendedFlags
            {
                get
                {
                    return extendedFlags;
                }
                set
                {
                    extendedFlags = value;
                }
            }

            public UInt64 TargetStartTime
            {
                get
                {
                    return targetStartTime;
                }
                set
                {
                    targetStartTime = value;
                }
            }

        #endregion

        #region Constructor

            /// <summary>
            /// The timestamp is set here too, but initOnce stays false, so the object reads as
            /// expired until it is filled.
            /// </summary>
            public ResourceInfoCache(TimeSpan theExpirationTime)
            {
                expirationTime = theExpirationTime;
                timestamp      = DateTime.UtcNow;
                initOnce       = false;
            }

        #endregion

        #region Public Methods

            public bool IsExpired()
            {
                if (!initOnce)
                    return true;
                
                if (invalidated)
                    return true;

                // UTC time is not affected by local daylight-saving shifts. The comparison is
                // strict: with a 30 s expiration, content is still valid at exactly 30 s and
                // expired at 31 s.
                if ((DateTime.UtcNow - timestamp) > expirationTime)
                    return true;

                return false;
            }

            /// <summary>
            /// Copies every field and restarts the expiration clock, even when the name check below
            /// then marks the content invalid.
            /// </summary>
            public void UpdateContent(EtcpResourceGetInfo theInfo)
            {
                resourceNumber       = theInfo.ResourceNumber;
                resourceName         = theInfo.ResourceName;
                resourceCrc          = theInfo.ResourceCrc;
                resourceRdcc         = theInfo.ResourceRdcc;
                moduleCrc            = theInfo.ModuleCrc;
                moduleSize           = theInfo.ModuleSize;
                compileDate          = theInfo.CompileDate;
                compileVersion       = theInfo.CompileVersion;
                userVersion          = theInfo.UserVersion;
                codeType             = theInfo.CodeType;
                isModified           = theInfo.IsModified;
                resourceMode         = theInfo.ResourceMode;
                extendedFlags        = theInfo.ExtendedFlags;
                targetStartTime      = theInfo.TargetStartTime;
                initOnce             = true;
                // The clock restarts on every update, but the invalidated flag still makes
                // IsExpired true for a name that fails the check.
                timestamp            = DateTime.UtcNow;

                // Check if the GetInfo resp has been filled
                int backSlashIndex = resourceName.IndexOf("\\");
                // A name without a backslash marks the content invalid, so IsExpired stays true
                // until an update brings a name that contains one. A null name throws
                // NullReferenceException at IndexOf.
                if (backSlashIndex == -1)
                    invalidated = true;
                else
                    invalidated = false;
            }

            /// <summary>
            /// Same steps as the EtcpResourceGetInfo overload, reading from the other reply type.
            /// </summary>
            public void UpdateContent(RsiResourceGetInfo theInfo)
            {
                resourceNumber       = theInfo.ResourceNumber;
                resourceName         = theInfo.ResourceName;
                resourceCrc          = theInfo.ResourceCrc;
                resourceRdcc         = theInfo.ResourceRdcc;
                moduleCrc            = theInfo.ModuleCrc;
                moduleSize           = theInfo.ModuleSize;
                compileDate          = theInfo.CompileDate;
                compileVersion       = theInfo.CompileVersion;
                userVersion          = theInfo.UserVersion;
                codeType             = theInfo.CodeType;
                isModified           = theInfo.IsModified;
                resourceMode         = theInfo.ResourceMode;
                extendedFlags        = theInfo.ExtendedFlags;
                targetStartTime      = theInfo.TargetStartTime;
                initOnce             = true;
                timestamp            = DateTime.UtcNow;

                // Check if the GetInfo resp has been filled
                int backSlashIndex = resourceName.IndexOf("\\");
                // Same rule as the other overload: no backslash in the name means the content
                // counts as expired.
                if (backSlashIndex == -1)
                    invalidated = true;
                else
                    invalidated = false;
            }

        #endregion
    }
}
