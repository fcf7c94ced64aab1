using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// IConfigObject is an abstract common interface for CIPObject and CIPFile
    /// it only provides for higher level invocation of methods, that no worry about what kind of config object used against static hardware componnets.
    /// 
    /// It provides useful information such as ClassCode, InstanceID ... for the platform of GSR.
    /// </summary>
    public interface IConfigObject
    {
        /// <summary>
        /// ClassCode and InstanceID identify the object on the device and in the saved project.
        /// </summary>
        ushort ClassCode { get; set; }
        ushort InstanceID { get; set; }
        /// <summary>
        /// Revision of the object.
        /// </summary>
        ushort MajorRev { get; set; }
        ushort MinorRev { get; set; }
        /// <summary>
        /// Categories and service codes that apply to this object.
        /// </summary>
        List<ushort> Categories { get; }
        List<int> ServiceCodes { get; }

        /// <summary>
        /// Identify the config obj as CIPFile or not
        /// </summary>
        bool IsCIPFile{ get;set;}

        /// <summary>
        /// String key of the object, used by GetCIPObj and CreateCIPObjByKey.
        /// </summary>
        String Key { get; }

        /// <summary>
        /// FromPacket fills the object from device bytes; ToPacket produces the bytes to send.
        /// </summary>
        void FromPacket(Byte[] data);
        Byte[] ToPacket();

        /// <summary>
        /// Used to save and load the project.
        /// </summary>
        void Serialize(SerializationInfo info);
        void Deserialize(SerializationInfo info);

        /// <summary>
        /// Raised after any property of the object changes.
        /// </summary>
        event EventHandler<EventArgs> PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged.
        /// </summary>
        void OnPropertyChanged(object sender, EventArgs args);

        /// <summary>
        /// Gets the value of the CIPFile (within byte of class indicated by classCodes 
        /// and the index of the field within a byte)
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        String GetValue(String fullName);

        /// <summary>
        /// Sets the value of the CIPFile (within bye of class indicted by classCodes 
        /// and the index of the field within a byte)
        /// </summary>
        /// <param name="fullName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        bool SetValue(String fullName, String value);

        /// <summary>
        /// Gets the CIPDataType of the CIPFile (within bye of class indicted by classCodes 
        /// and the index of the field within a byte)
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>  
        ICIPDataType GetCIPDataType(String fullName);

        /// <summary>
        /// Gets the DataTypeFullNames of the CIPFile (within bye of class indicted by classCodes 
        /// and the index of the field within a byte)
        /// </summary>
        /// <returns></returns>    
        List<string> DataTypeFullNames { get; }

         /// <summary>
        /// Get the byte array ready for downloading.
        /// </summary>
        /// <returns></returns>
        Byte[] GetDownloadableBuffer();

        /// <summary>
        /// Check if two objects are the same.
        /// </summary>
        /// <param name="origObj"></param>
        /// <returns></returns>
        bool Compare(IConfigObject obj);

        /// <summary>
        /// Copy data to dest object.
        /// </summary>
        /// <param name="dest"></param>
        void CopyTo(IConfigObject dest);

        /// <summary>
        /// Adds a service code to the ServiceCodes list.
        /// </summary>
        void AddServiceCode(int serviceCode);

        /// <summary>
        /// Resets the object's data to its default values.
        /// </summary>
        void SetDefaultValue();
    }
}
