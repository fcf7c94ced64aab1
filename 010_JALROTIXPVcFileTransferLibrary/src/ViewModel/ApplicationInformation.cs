/*
 * View-model data for one application on a device, with helpers that turn raw numeric codes into a
 * source enum and a status text.
 */
using System;
using JALROTIX.PVcPrjOrgPackage.Interfaces.Events;


namespace JALROTIX.PVcFileTransferLibrary.ViewModel
{
    public enum AppSource : int
    {
        Internal = 1,
        External_USB = 2
    }

    public enum AppStatus : int
    {
        Running = 0,
        Stopped = 1
    }
    
    public class ApplicationInformation
    {
        public ApplicationInformation()
        {

        }

        public string Name { get; set; }
        public string Status { get; set; }
        public AppSource Location { get; set; }
        public string Revision
        {
            get
            {
                // Major version 1 prints the minor number as is; other majors pad it to three
                // digits. Major 1 and minor 5 give "1.5"; major 2 and minor 5 give "2.005".
                if(MajorVersion == 1)
                    return string.Format("{0:d}.{1:d}", MajorVersion, MinorVersion);
                else
                    return string.Format("{0:d}.{1:d3}", MajorVersion, MinorVersion);
            }
        }
        public uint MajorVersion { get; set; }
        public uint MinorVersion { get; set; }
        public string DevicePath { get; set; }
        public string TargetFolder { get; set; }

        public EventHandler<WorkflowEventArgs> CallBack { get; set; }

        public static AppSource Convert2AppSource(uint value)
        {
            // The cast isn't range-checked, so values other than 1 and 2 become unnamed AppSource
            // values such as (AppSource)0.
            return (AppSource)value;
        }

        public static string Convert2AppStatus(uint value)
        {
            // 0 maps to the stopped text, 1 to the running text, and any other value falls back to
            // stopped.
            string strValue = PVcFileTransferLibrary.StatusStopped;

            switch(value)
            {
                case 0:
                    strValue = PVcFileTransferLibrary.StatusStopped;
                    break;

                case 1:
                    strValue = PVcFileTransferLibrary.StatusRunning;
                    break;

                default:
                    strValue = PVcFileTransferLibrary.StatusStopped;
                    break;
            }

            return strValue;
        }
    }
}
