/*
 * Describes a device shown in the project organizer: its id, display name, connection state and,
 * for Micro800 controllers, its variable ids. Three constructors fill it from raw values, from
 * drive node info, or from a cam project. Equality and hashing rest on a hash of Id computed once
 * in the constructor, so a later change to Id leaves both unchanged.
 */
using System;
using System.Linq;

using ZalveLia.Acf.Core.Authoring;

using SELDALOR.DeviceManager;
using LORLEVEX.Utilities.Message;

using TorvaZa.TrendingPackage.Micro800;

namespace TorvaZa.TrendingPackage
{
    public class ProjectOrganizerDevice
    {
        private int hashCode;

        internal ProjectOrganizerDevice(string id, string name, bool connected)
        {
            this.hashCode = id.GetHashCode();
            this.Id = id;
            this.Name = name;
            this.Connected = connected;
        }

        public ProjectOrganizerDevice(RADeviceNodeInfo drive)
        {
            this.Id = drive.UniqueID;
            this.hashCode = drive.UniqueID.GetHashCode();
            this.Connected = drive.DisplayNode.Connection.IsOnline();
            // Prefers the drive's ApplicationName, which AcfCollectionExtensions sets from
            // DeviceNodeInfo.Name, and falls back to drive.Name when it is null.
            this.Name = drive.DisplayNode.ApplicationName ?? drive.Name;
        }

        public ProjectOrganizerDevice(IAcfCamProject camProject)
        {
            var device = new Micro800Controller(camProject, null);
            this.Id = device.GetDeviceId().ToString();
            this.hashCode = this.Id.GetHashCode();
            // An exact string comparison, so any status other than "Offline" counts as connected.
            this.Connected = device.GetStatus() != "Offline";
            this.Name = device.GetDeviceName();
            // The return value is discarded; the call runs before VariablesInformation is read,
            // and that order is kept.
            device.GetControllerHierarchyElements();
            this.Parameters = device.VariablesInformation.Select(x => x.Id).ToArray();
        }

        public string Name { get; set; }

        public string Id { get; set; }

        public bool Connected { get; set; }

        /// <summary>
        /// Set only by the cam project constructor and null for the other two.
        /// </summary>
        public ushort[] Parameters { get; set; }

        public override int GetHashCode()
        {
            return this.hashCode;
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return false;
            }

            // Any object whose GetHashCode equals the stored hash counts as equal, including
            // objects of other types.
            return other.GetHashCode() == this.hashCode;
        }

        /// <summary>
        /// Two nulls are equal and one null is not; otherwise Equals decides.
        /// </summary>
        public static bool operator ==(ProjectOrganizerDevice first, ProjectOrganizerDevice second)
        {
            if (object.ReferenceEquals(first, null) && object.ReferenceEquals(second, null))
            {
                return true;
            }

            if (object.ReferenceEquals(first, null) || object.ReferenceEquals(second, null))
            {
                return false;
            }

            return first.Equals(second);
        }

        public static bool operator !=(ProjectOrganizerDevice first, ProjectOrganizerDevice second)
        {
            if (object.ReferenceEquals(first, null) && object.ReferenceEquals(second, null))
            {
                return false;
            }

            if (object.ReferenceEquals(first, null) || object.ReferenceEquals(second, null))
            {
                return true;
            }

            return !first.Equals(second);
        }
    }
}
