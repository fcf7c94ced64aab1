using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.FactoryTalk.FTActivationBoost.UnitTests
{
    /// <summary>
    ///     Represents a shallow emulation of the original system registry access code.
    ///     See the original system class for the rest of the details.
    /// </summary>
    internal sealed class RegistryOpMock : IRegistryOp
    {
        /// <summary>
        /// Keyed by the last path segment only, so two paths ending in the same key name share one
        /// entry.
        /// </summary>
        private Dictionary<string, RegistryKey> fakeRegistry;

        /// <summary>
        /// Defaults to a registry that already holds the CodeMeter keys.
        /// </summary>
        public RegistryOpMock() : this( true ) { }

        /// <summary>
        ///     Construct a mock registry object that may or may not include a save copy of the CodeMeter registry keys.
        /// </summary>
        public RegistryOpMock( bool hasCodeMeterRegistry )
        {
            fakeRegistry = new Dictionary<string, RegistryKey>();

            // Without this branch the store starts empty, so reads return null until something is
            // written.
            if ( hasCodeMeterRegistry )
            {
                // create CodeMeter registry keys
                var currentVersionRegistryKey = new RegistryKey( "CurrentVersion" );
                currentVersionRegistryKey.Keys.Add( new RegistryKey( "BorrowClient" ) );
                currentVersionRegistryKey.Keys.Add( new RegistryKey( "CmAct" ) );
                currentVersionRegistryKey.Keys.Add( new RegistryKey( "IsNetworkServer" ) );

                fakeRegistry.Add( "CurrentVersion", currentVersionRegistryKey );
            }
        }

        public object HKLMRead( string keyPath, string valueName )
        {
            // split the path up and get the last key of the path
            string last = keyPath.Split( '\\' ).Last();

            // does the keyPath exists and does the key contains the valueName?
            if ( fakeRegistry.ContainsKey( last ) )
            {
                RegistryValue registryValue = fakeRegistry[ last ].Values.FirstOrDefault( rv => rv.Name == valueName );
                if ( registryValue != null )
                {
                    return registryValue.Value;
                }
            }

            // Null covers both an unknown key and a known key without that value.
            return null;
        }

        public void HKLMWrite( string keyPath, string valueName, string value, string kind, bool noCreate )
        {
            // Keeps the last two segments, child then parent; for "...\\Server\\CurrentVersion"
            // that is "CurrentVersion" then "Server".
            var pathHierarchy = keyPath.Split( '\\' ).Reverse().Take( 2 );

            string currentKey = pathHierarchy.FirstOrDefault();
            var childrenRegistryKey = new RegistryKey( currentKey );
            childrenRegistryKey.Values.Add(
                new RegistryValue
                {
                    Name = valueName,
                    Value = value,
                    Kind = kind
                } );

            string parentKey = pathHierarchy.LastOrDefault();
            var parentRegistryKey = new RegistryKey( parentKey );
            parentRegistryKey.Keys.Add( childrenRegistryKey );

            // update registry work space
            if ( fakeRegistry.ContainsKey( currentKey ) )
            {
                // The child entry is replaced outright, so earlier values under that key are
                // dropped and only the value just written remains.
                fakeRegistry[ currentKey ] = childrenRegistryKey;
            }
            else
            {
                fakeRegistry.Add( currentKey, childrenRegistryKey );
            }

            if ( fakeRegistry.ContainsKey( parentKey ) )
            {
                // Merge uses reference equality for Union, so an existing entry gains a fresh
                // child object each write rather than deduplicating by name.
                fakeRegistry[ parentKey ].Merge( parentRegistryKey );
            }
            else
            {
                // A one-segment path makes parent and child the same name; this Add then throws
                // because the key was just added above.
                fakeRegistry.Add( parentKey, parentRegistryKey );
            }
        } // HKLMWrite

        public void HKLMRecursiveDelete( string keyPath )
        {
            var pathHierarchy = keyPath.Split( '\\' ).Reverse().Take( 2 );

            // Only the last two segments are touched, and only their child lists are cleared;
            // their values stay.
            foreach ( string key in pathHierarchy )
            {
                if ( fakeRegistry.ContainsKey( key ) )
                {
                    // flush all the sub-keys
                    fakeRegistry[ key ].Keys.Clear();
                }
            }
        }

        public IEnumerable<string> HKLMGetSubKeyNames( string keyPath )
        {
            var subKeyNames = new List<string>();
            string last = keyPath.Split( '\\' ).Last();
            // Unknown paths yield an empty list rather than null.
            if ( fakeRegistry.ContainsKey( last ) )
            {
                subKeyNames.AddRange( fakeRegistry[ last ].Keys.Select( rk => rk.Name ) );
            }

            return subKeyNames;
        }

        public bool DoesHKLMKeyExist( string keyPath )
        {
            // Always false, whatever was written.
            return false;
        }

        /// <summary>
        ///     A value of a key within the Windows registry.
        /// </summary>
        private sealed class RegistryValue
        {
            public string Name { get; set; }
            public string Value { get; set; }
            public string Kind { get; set; }
        }

        /// <summary>
        ///     A registry key with well defined name and key values.
        /// </summary>
        private sealed class RegistryKey
        {
            public RegistryKey() : this( string.Empty ) { }

            /// <summary>
            ///     Create a new registry key with the given name, no children and no values.
            /// </summary>
            /// <param name="name">The name or path of the registry key</param>
            public RegistryKey( string name ) : this( name, new List<RegistryKey>(), new List<RegistryValue>() ) { }

            /// <summary>
            ///     Name of the registry key
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            ///     A collection of children registry keys.
            /// </summary>
            public IList<RegistryKey> Keys { get; set; }

            /// <summary>
            ///     A collection of registry values.
            /// </summary>
            public IList<RegistryValue> Values { get; set; }

            /// <summary>
            ///     Create a new registry key with the given name, children and values.
            /// </summary>
            /// <param name="name">The name or path of the registry key</param>
            /// <param name="registryKeys">A collection of children registry keys.</param>
            /// <param name="registryValues">A collection of registry values.</param>
            public RegistryKey( string name, IList<RegistryKey> registryKeys, IList<RegistryValue> registryValues )
            {
                Name = name;
                Keys = registryKeys;
                Values = registryValues;
            }

            /// <summary>
            ///     Combine two registry keys to make one. Both key names must be the same.
            /// </summary>
            /// <param name="otherRegistryKey">The registry key to merge.</param>
            public void Merge( RegistryKey otherRegistryKey )
            {
                // Union compares object references, so two keys with the same name both stay in
                // the list.
                Keys = Keys.Union( otherRegistryKey.Keys ).ToList();
                Values = Values.Union( otherRegistryKey.Values ).ToList();
            }
        }
    }
}
