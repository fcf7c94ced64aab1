/*
 * Moves file-group data between the device and the live record. On upload, it reads writable
 * groups' names and custom elements piecemeal, or builds live data from parsed configuration
 * entries. On download, it turns group names and element lists into configuration pieces, or
 * writes a live record back group by group. Progress is counted with one unit per group name plus
 * one per element, both in the load ratios and in the piecemeal read and write steps. GetGroup
 * splits a configuration instance number into a file number and a group number, creating any
 * entries that are missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.FileGroups
{
    class FileGroupsUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        public IDsiFileGroupsClass Manager { get; private set; }

        public FileGroupsUploadDownloadAdapter(IDsiFileGroupsClass owner)
        {
            Manager = owner;
        }

    #region IUploadAdapter Members

        /// <summary>
        /// Returns null when nothing is to be read, which happens when the record type lacks
        /// ConfigNvsData or no group is writable.
        /// </summary>
        public uint? GetUploadPiecemealLoadRatio(RecordTypes recordType)
        {
            uint count = 0;
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                foreach (var file in Manager.Files.Values)
                {
                    foreach (var group in file.Groups.Values)
                    {
                        if (group.Descriptor.HasFlag(DPI.FileGroups.DpiFileGroupDescriptor.Writable))
                        {
                            // Each writable group counts one unit for its name plus one for each
                            // default element. For example, groups with 3 and 0 default elements
                            // give 4 + 1 = 5.
                            count += (uint)(group.CustomElements.Default.Value.Count + 1);
                        }
                    }
                }
            }
            return count == 0 ? null : (uint?)count;
        }

        public void UploadPiecemeal(TaskToken token, RecordTypes recordType)
        {
            // Загружать только разрешенные для загрузки параметры
            List<IChangingData> tasks = new List<IChangingData>();

            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                foreach (var file in Manager.Files.Values)
                {
                    foreach (var group in file.Groups.Values)
                    {
                        // Groups whose name does not support the connected communication are
                        // skipped, even if they are writable.
                        if (group.Descriptor.HasFlag(DPI.FileGroups.DpiFileGroupDescriptor.Writable) && group.GroupName.ConnectedCommSupports)
                        {
                            // For each group, the name is queued before the custom elements.
                            // ReadAllRetry then reads the whole queue with the given token.
                            tasks.Add(group.GroupName);
                            tasks.Add(group.CustomElements);
                        }
                    }

                }
            }
            tasks.ReadAllRetry(token);

        }

        public void SetDataFromUpload(DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            FileGroupsLiveData liveData = new FileGroupsLiveData();
            liveData.RecordType = RecordTypes.ConfigNvsData;

            // List of extra Element data
            var elementData = new Dictionary<ushort, List<ushort>>();

            // Значения из файла
            var dataList = data.GetAllNormalData(17).ToList();
            dataList.AddRange(data.GetAllNormalData(42));
            foreach (var datum in dataList)
            {
                // For class 42 the parse flag is true, and for class 17 it is false. The parse
                // offset is not used after the call.
                if (datum.Location.AttributeNumber == 1) // Group Name
                {
                    string groupName;
                    int dummy = 0;
                    NameDpiAdapter.TryParseData(datum.Data.ToArray(), (datum.Location.ClassNumber == 42), ref dummy, out groupName).ThrowIfNotSuccess();
                    GetGroup(datum.Location, liveData).Name = groupName;
                }
                else if (datum.Location.AttributeNumber > 6) // Element data
                {
                    List<ushort> groupElementData;
                    if (!elementData.TryGetValue(datum.Location.InstanceNumber, out groupElementData))
                    {
                        groupElementData = new List<ushort>();
                        elementData.Add(datum.Location.InstanceNumber, groupElementData);
                    }
                    // Only the first two bytes of each entry are read, as a ushort.
                    groupElementData.Add(BitConverter.ToUInt16(datum.Data.ToArray(), 0));
                }
            }

            foreach (var item in elementData)
            {
                // GetGroup reads only the instance number, so the class and attribute are given as
                // 0 here.
                GetGroup(new DpiConfigId(0, item.Key, 0), liveData).Elements = item.Value;
            }

            Manager.SetLiveData(liveData, SetLiveDataOptions.None, utcTimeStamp, updater);
        }
    #endregion

    #region IDownloadAdapter Members

        /// <summary>
        /// Groups whose custom elements do not support writes produce nothing. Otherwise, a name
        /// piece and element pieces are emitted only when the value differs from its default or
        /// includeDefaultData is set.
        /// </summary>
        public List<DpiConfigDataPieceDownload> GetDownloadData(bool includeDefaultData)
        {
            var retval = new List<DpiConfigDataPieceDownload>();

            foreach (var fileItem in Manager.Files)
            {
                foreach (var groupItem in fileItem.Value.Groups)
                {
                    if (! groupItem.Value.CustomElements.SupportsWrites.IsSuccess())
                    {
                        continue;
                    }
                    // первый проход делает запись групп
                    string name = groupItem.Value.GroupName.Data.Value;
                    if ((name != groupItem.Value.GroupName.Default.Value) || includeDefaultData)
                    {
                        DpiMessage message
                            = DPI.FileGroups.FileGroupsLanguageDpiAdapter.MessageReadFileGroupText(Manager.PortNumber, false, fileItem.Key, groupItem.Key, Manager.DeviceInfo.IsUnicode);
                        byte[] data = NameDpiAdapter.GetBytes(name, Manager.DeviceInfo.IsUnicode);
                        DpiConfigDataPieceDownload download = new DpiConfigDataPieceDownload(
                            (DpiConfigId)message,
                            data,
                            groupItem.Value.GroupName.DownloadingLine(),
                            groupItem.Value.GroupName.ErrorWritingHeader(),
                            groupItem.Value.GroupName.ErrorWritingMessage(name));

                        retval.Add(download);
                    }

                    // второй проход - запись Elements
                    var elementData = groupItem.Value.CustomElements.Data.Value;
                    // Elements are compared as a sequence, so a changed order also counts as
                    // different from the default.
                    if (! elementData.SequenceEqual2(groupItem.Value.CustomElements.Default.Value) || includeDefaultData)
                    {
                        DpiMessage message
                            = DPI.FileGroups.FileGroupsDefinitionDpiAdapter.MessageReadElementData(Manager.PortNumber, false, fileItem.Key, groupItem.Key, 0);

                        var data = new byte[4];
                        
                        foreach (var elementDatum in elementData)
                        {
                            // The attribute number is raised before each element, so every element
                            // gets its own consecutive attribute.
                            message.AttributeNumber++;
                            // The element's two bytes fill the low half of the four-byte payload,
                            // and the upper two bytes stay zero.
                            Buffer.BlockCopy(BitConverter.GetBytes(elementDatum), 0, data, 0, 2);
                            DpiConfigDataPieceDownload download = new DpiConfigDataPieceDownload(
                                (DpiConfigId)message,
                                data,
                                groupItem.Value.CustomElements.DownloadingLine(),
                                groupItem.Value.CustomElements.ErrorWritingHeader(),
                                groupItem.Value.CustomElements.ErrorWritingMessage(elementDatum.ToString(CultureInfo.CurrentCulture)));

                            retval.Add(download);
                        }
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// The instance number carries the file in its high byte and the group in its low byte. For
        /// example, 0x0203 gives file 2, group 3.
        /// </summary>
        FileGroupsLiveGroupData GetGroup( DpiConfigId dpiConfigId, FileGroupsLiveData liveData)
        {
            ushort fileNumber =(ushort)(dpiConfigId.InstanceNumber >> 8);
            ushort groupNumber = (ushort)(dpiConfigId.InstanceNumber & 0xFF);

            FileGroupsLiveFileData fileGroupFileDatum;
            if (!liveData.FileData.TryGetValue(fileNumber, out fileGroupFileDatum))
            {	
                fileGroupFileDatum = new FileGroupsLiveFileData();
                liveData.FileData.Add(fileNumber, fileGroupFileDatum);
            }
            FileGroupsLiveGroupData fileGroupGroupDatum;
            if (!fileGroupFileDatum.GroupData.TryGetValue(groupNumber, out fileGroupGroupDatum))
            {
                fileGroupGroupDatum = new FileGroupsLiveGroupData();
                fileGroupFileDatum.GroupData.Add(groupNumber, fileGroupGroupDatum);
            }

            return fileGroupGroupDatum;
        }
    #endregion

    #region ILiveDownloadAdapter Members

        /// <summary>
        /// This uses the same cost rule as the upload ratio, one per group plus one per element,
        /// but here it is counted from the record being downloaded.
        /// </summary>
        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            FileGroupsLiveData liveData = (FileGroupsLiveData)data;

            if (! liveData.FileData.IsNullOrEmpty())
            {
                return
                    (uint)liveData.FileData.Sum(x => x.Value.GroupData.Sum(y => y.Value.Elements.Count + 1));
            }
            return 0;
        }

        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            IDsiFileGroupsClass manager = (IDsiFileGroupsClass)target;
            FileGroupsLiveData liveData = (FileGroupsLiveData)data;

            // One sub-token is made per group in the record. Each branch below uses up exactly
            // one, so the index never runs past the array.
            var subTokens = token.Split(liveData.FileData.Sum(x => x.Value.GroupData.Count));
            int subTokenNumber = 0;

            // Значения из файла
            foreach (var fileDatum in liveData.FileData)
            {
                foreach (var groupDatum in fileDatum.Value.GroupData)
                {
                    // A group is written only if its file and group exist on the manager and its
                    // descriptor equals Writable.
                    if (manager.Files.ContainsKey(fileDatum.Key) &&
                        manager.Files[fileDatum.Key].Groups.ContainsKey(groupDatum.Key) &&
                        (manager.Files[fileDatum.Key].Groups[groupDatum.Key].Descriptor == DPI.FileGroups.DpiFileGroupDescriptor.Writable))
                    {
                        // The name and the elements are written with the same sub-token. Only the
                        // elements write passes true as the last argument.
                        manager.Files[fileDatum.Key].Groups[groupDatum.Key].GroupName.WriteSource.WriteRetry(subTokens[subTokenNumber], liveData.FileData[fileDatum.Key].GroupData[groupDatum.Key].Name, false);

                        // Запись Elements
                        manager.Files[fileDatum.Key].Groups[groupDatum.Key].CustomElements.WriteSource.WriteRetry(subTokens[subTokenNumber], liveData.FileData[fileDatum.Key].GroupData[groupDatum.Key].Elements.AsReadOnly(), true);

                        subTokenNumber++;
                    }
                    else
                    {
                        // A skipped group still reports its sub-token as complete, so the overall
                        // progress reaches its end.
                        subTokens[subTokenNumber++].Progress.Report(1);
                    }
                }
            }

            token.Progress.Report(1.0);
        }

    #endregion
    }
}
