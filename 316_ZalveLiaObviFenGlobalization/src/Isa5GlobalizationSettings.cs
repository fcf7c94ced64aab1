/*
 * Exposes one lazily created, shared settings object whose AlternateResourceAssembly property
 * calls the base class's GetStringValue on every read, defaulting to an empty string. When that
 * value is empty, Isa5Globalization.GetResourceString uses only the local resource string.
 */
using System;
using ZalveLia.DotNet.Util;

namespace ZalveLia.ObviFen.Globalization
{
    public sealed class Isa5GlobalizationSettings : BaseConfigSettings
    {
        #region Private instance members

        private static readonly object _instanceLock = new object();
        private static volatile Isa5GlobalizationSettings _instance;
        private Isa5GlobalizationSettings() { }

        #endregion

        public static Isa5GlobalizationSettings Instance
        {
            get
            {
                if ( _instance == null )
                {
                    lock ( _instanceLock )
                    {
                        // Checking again under the lock stops two threads that both saw null from
                        // each creating an instance.
                        if ( _instance == null )
                        {
                            _instance = new Isa5GlobalizationSettings();
                        }
                    }
                }

                return _instance;
            }
        }

        public String AlternateResourceAssembly { get { return GetStringValue( "AlternateResourceAssembly", String.Empty ); } }
    }
}
