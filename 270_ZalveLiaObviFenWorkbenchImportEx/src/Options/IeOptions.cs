/*
 * Exposes import/export switches as read-only booleans. Each one calls GetBoolValue with a key
 * from Const and a fixed fallback on every read, and nothing is cached here. The fallbacks are
 * true for ExportProtectedVariables and ValidateConfigurationTarget and false for the rest.
 */
using ZalveLia.DotNet.Util;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.Options
{
    public class IeOptions : BaseConfigSettings
    {
        /// <summary>
        /// The shared instance read elsewhere, for example by ImportedItem for
        /// MonoDeviceAndResource. It is a plain public static field, so it can be reassigned.
        /// </summary>
        public static IeOptions Instance = new IeOptions();

        public IeOptions() { }

        public bool ExportProtectedVariables
        {
            get
            {
                return this.GetBoolValue(Const.ExportProtectedVariables, true);
            }
        }

        public bool AutomaticClosing
        {
            get
            {
                return this.GetBoolValue(Const.AutomaticClosing, false);
            }
        }

        public bool MorphingImportExport
        {
            get
            {
                return this.GetBoolValue(Const.MorphingImportExport, false);
            }
        }

        public bool ValidateConfigurationTarget
        {
            get
            {
                return this.GetBoolValue(Const.ValidateConfigurationTarget, true);
            }
        }

        public bool MonoDeviceAndResource
        {
            get
            {
                return this.GetBoolValue(Const.MonoDeviceAndResource, false);
            }
        }

        public bool DeviceAsProject
        {
            get
            {
                return this.GetBoolValue(Const.DeviceAsProject, false);
            }
        }

        public bool HideExportVariablesOnly
        {
            get
            {
                return this.GetBoolValue(Const.HideExportVariablesOnly, false);
            }
        }
    }
}
