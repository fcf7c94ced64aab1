/*
 * Registration attribute that records a network target type in the package's registry hive. It
 * writes a key under AcfNetworkTargetTypes named by the type's GUID, holding the type's full name
 * and the GUID of the package class that carries the attribute. Several can be placed on one
 * class, one per target type, and unregistering deletes the same key.
 */
using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.Win32;
using StorageKey = Microsoft.VisualStudio.Shell.RegistrationAttribute.Key;
using StorageRegistrationContext = Microsoft.VisualStudio.Shell.RegistrationAttribute.RegistrationContext;

namespace ZalveLia.Acf.DeploymentView
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class AcfNetworkTargetAttribute : RegistrationAttribute {
        public static readonly string RegKeyName = "AcfNetworkTargetTypes";
        public static readonly string FullName = "FullName";
        public static readonly string Package = "Package";

        public Type NetworkTarget { get; private set; }
        public Guid NetworkTargetGuid { get; private set; }
        public AcfNetworkTargetAttribute(Type networkTarget) {
            NetworkTarget = networkTarget;
            NetworkTargetGuid = networkTarget.GUID;
        }

        /// <summary>
        /// The B format wraps the GUID in braces, giving a path of the form
        /// AcfNetworkTargetTypes\{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
        /// </summary>
        private string RegKeyNameFormat {
            get { return string.Format("{0}\\{1}",RegKeyName,NetworkTargetGuid.ToString("B")); }
        }

        /// <summary>
        /// Package holds the GUID of context.ComponentType, the class being registered, in the same
        /// braced format.
        /// </summary>
        public override void Register(StorageRegistrationContext context) {
            context.Log.WriteLine(string.Format("Register {0} {1}", RegKeyName, NetworkTarget.FullName));
            using (StorageKey key = context.CreateKey(RegKeyNameFormat)) {
                key.SetValue(FullName, NetworkTarget.FullName);
                key.SetValue(Package, context.ComponentType.GUID.ToString("B"));
            }
        }

        public override void Unregister(StorageRegistrationContext context) {
            context.RemoveKey(RegKeyNameFormat);
        }
    }
}
