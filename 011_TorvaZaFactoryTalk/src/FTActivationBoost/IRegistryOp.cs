using System.Collections.Generic;
using Microsoft.Win32;
using System.Security.Permissions;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    ///
    /// This wrapper allows FA Registry Operations through an
    /// instantiable class that supports DI and IOC
    /// 
    public interface IRegistryOp
    {
        ///
        /// Read a value under HKLM.  
        /// Initially if has preference ot the x64 Node 
        /// (so that if this is a x86 app on a x64 machine, you have FC data)
        /// Note:
        ///  The node is PRE_PENDED for you, so you are relative to HKLM (or HKLM\x64 on x64)
        /// depending
        /// 
        /// The sub key path
        /// The value being read
        /// 
        object HKLMRead(string keyPath, string valueName);

        ///
        /// Write a value under HKLM.  
        /// Initially if has preference ot the x64 Node 
        /// (so that if this is a x86 app on a x64 machine, you have FC data)
        /// Note:
        ///  The node is PRE_PENDED for you, so you are relative to HKLM (or HKLM\x64 on x64)
        /// depending.  By NoCreate, you can decide if you want to create the FCold
        /// 
        /// The sub key path
        /// the value to write
        /// the name of the registry entry (can be "Default")
        /// The "kind" of registry entry to create (see RegistryValueKind)
        /// If True, do not create the FC entry if it does not exist.  Write will assume it has been created
        /// if the key already exists
        void HKLMWrite(string keyPath, string valueName, string value, string kind,bool noCreate);

        /// <summary>
        /// This deletes the key and all of its subkeys under the same HKLM node that the read and
        /// write methods use.
        /// </summary>
        void HKLMRecursiveDelete(string keyPath);

        /// <summary>
        /// Key paths are relative to HKLM, or the x64 node, as with HKLMRead.
        /// </summary>
        IEnumerable<string> HKLMGetSubKeyNames(string keyPath);

        bool DoesHKLMKeyExist(string keyPath);
    }
}
