/*
 * Maps enum members to the literal protocol strings they stand for, read from their Description
 * attributes by one reflection helper. It also holds an output-pane GUID and numeric download
 * result codes.
 */
using System;
using System.ComponentModel;

namespace JALROTIX.PVcFileTransferLibrary.Enumerations
{
    public static class EnumEx
    {
        /// <summary>
        /// Returns the member's Description text. It returns null when the value has no named
        /// member, such as (EnumHttpMethod)5, or when the member carries no DescriptionAttribute.
        /// </summary>
        public static string GetDescriptionFromEnum(this Enum value)
        {

            Type type = value.GetType();
            string name = Enum.GetName(type, value);
            if (name != null)
            {
                System.Reflection.FieldInfo field = type.GetField(name);
                if (field != null)
                {
                    DescriptionAttribute attr = (System.Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute))) as DescriptionAttribute;
                    if (attr != null)
                    {
                        return attr.Description;
                    }
                }
            }
            return null;
        }
    }

    public enum EnumHttpMethod
    {
        [Description("POST")]
        POST,
        [Description("GET")]
        GET
    }

    public enum EnumHttpData
    {
        [Description("Cmd=RequestSessionKey")]
        CMD_REQUEST_SESSIONKEY,
        [Description("Cmd=EndSession")]
        CMD_END_SESSION,
        [Description("Cmd=MetaObjects&InitVFS=true")]
        CMD_INIT_VFS,
        [Description("Cmd=GetProperty")]
        CMD_GETPROPERTY,
        [Description("Cmd=SetProperty")]
        CMD_SETPROPERTY,
        [Description("Cmd=GetPropertyBlock")]
        CMD_GETPROPERTYBLOCK,
        [Description("Cmd=Enum")]
        CMD_ENUM
    }
    public enum EnumHttpParam
    {
        /// <summary>
        /// Its Description is null, so GetDescriptionFromEnum returns null here, just as it does
        /// for a member with no attribute.
        /// </summary>
        [Description(null)]
        PARAM_SINGLE_NULL,
        [Description("[null,null]")]
        PARAM_DOUBLE_NULL,
        [Description("[[\"VfsInitialized\"]]")]
        PARAM_VFS_INITIALIZED,
        /// <summary>
        /// Ends inside an open JSON string. PARAM_DOWNLOAD_APP_FROM_PC_TO_DEVICE_2 starts by
        /// closing that string, so putting a file name between the two texts yields one complete
        /// nested array.
        /// </summary>
        [Description("[[\"FileName\",\"WebSelectedFileType\",\"Source\",\"Destination\",\"TargetApplicationName\",\"IsTargetAppLoaded\"],[\"")]
        PARAM_DOWNLOAD_APP_FROM_PC_TO_DEVICE,
        [Description("\",1,5,1,\"\",false]]")]
        PARAM_DOWNLOAD_APP_FROM_PC_TO_DEVICE_2,
        [Description("[[\"Status\"],[4]]")]
        PARAM_STOP_LOADED_APPLICATION
    }
    
    public class PVcGuid
    {
        public const string GuidPVcDownloadOutputWindowPaneString = "910006CB-8D3B-4ae8-9286-CB2A67DCB5B5";
        // Define GUID
        public static readonly Guid GuidPVcDownloadOutputWindowPane = new Guid(GuidPVcDownloadOutputWindowPaneString);
    }

    public static class PVcDownloadResultConstants
    {
        public const int ConnectionToServerLost = 37;
        public const int SkipDisconnection = -1;
        /// <summary>
        /// unchecked is required because these hex literals exceed int.MaxValue; the casts keep the
        /// bit pattern, so each of these constants is negative.
        /// </summary>
        public const int InsufficientDiskSpace = unchecked((int)0x80040715);
        public const int FileNotFound = unchecked((int)0x8004070B);
        public const int FileIsReadonly = unchecked((int)0x80040716);
        public const int FileAlreadyExistsOnTerminal = unchecked((int)0x8004070A);
        public const int CannotCopyOverLoadedApplication = unchecked((int)0x80040709);
    }
}
