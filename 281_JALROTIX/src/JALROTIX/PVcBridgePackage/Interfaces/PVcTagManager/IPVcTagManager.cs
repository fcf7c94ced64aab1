/*
 * Declares a COM-visible contract for tags and global connections. External and memory tags each
 * get add, get, set-property and delete calls. Batch adds hand back new ids through a list, and
 * batch deletes return per-id bool results. System tags and global connections are read here,
 * along with the read and write tag names of a connection.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using JALROTIX.CommonLibrary.Runtime.TagManager;


namespace JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager
{
    /// <summary>
    /// Summary description for PVcTagManager.
    /// </summary>
    [ComVisibleAttribute(true), 
    Guid("2269F272-28EC-470c-ABA5-E6E455E8ED78")]
    public interface IPVcTagManager
    {
        bool AddExternalTag(ExternalTag tag, 
            out int id);

        bool GetExternalTag(int id,
            out ExternalTag tag);

        bool GetExternalTags(out List<ExternalTag> tags);

        bool SetExternalTagProperty(int id, string propName, object propValue);

        /// <summary>
        /// This returns void, so each id's outcome is reported only through the results list.
        /// </summary>
        void DeleteExternalTags(List<int> ids, out List<bool> results);

        void AddExternalTags(List<ExternalTag> tags, out List<int> ids);

        bool AddMemoryTag(MemoryTag tag, 
            out int id);

        bool GetMemoryTag(int id, 
            out MemoryTag tag);

        bool GetMemoryTags(out List<MemoryTag> tags);

        bool SetMemoryTagProperty(int id, string propName, object propValue);

        void DeleteMemoryTags(List<int> ids, out List<bool> results);

        void AddMemoryTags(List<MemoryTag> tags, out List<int> ids);


        bool GetSystemTags(out List<SystemTag> tags);

        /// <summary>
        /// This overload adds an isPVC flag to the parameterless-filter call above.
        /// </summary>
        bool GetSystemTags(bool isPVC, out List<SystemTag> tags);

        bool GetSystemTag(int id,
            out SystemTag tag);

        bool GetGlobalConnUpdateRate(out int updateRate);

        bool SetGlobalConnUpdateRate(int updateRate);


        bool GetAllTagNames(out List<string> tagNames);

        bool GetGlobalConnections(out List<GlobalConnection> connections);

        bool SetGlobalConnReadTagName(int id, string tagName);

        bool SetGlobalConnWriteTagName(int id, string tagName);

        bool GetGlobalConnection(int id, out GlobalConnection connection);

    }
}
