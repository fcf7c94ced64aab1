/*
 * Wraps two COM file-group objects, one for a device's real parameters and one for its virtual
 * parameters, and exposes the files, groups and parameter numbers they describe through integer
 * return codes and out values. Each query asks a COM object for a comma- or space-separated number
 * list and turns it into integers with ParseListOfInt. Where per-item details are needed, it
 * decodes each item's fixed-width hexadecimal info string with GetFileInfo or GetGroupInfo. The
 * ParameterType overloads consult the shared PortDeviceInfo to choose between the real and virtual
 * object, while the overloads without a type use the real one. Both objects are created by the
 * constructor, shared by every call together with the schema instance number, and released by
 * Dispose. Return code 0 means success, -1 means no usable COM object or no matching parameter
 * type, and -2 means the file number is not in the file list.
 */
namespace COMWrapperDT
{
  using System;
  using System.Collections.Generic;
  using ZenmeTro;

  /// <summary>
  /// Keeps no state beyond the constructor arguments and the two COM references, so one instance
  /// serves one port and schema instance pair for its whole life.
  /// </summary>
  public class DeviceFileGroup : IDisposable
  {
    #region Constructor

    /// <summary>
    /// The numbers are stored before the try block, so PortNumber and SchemaInstanceNumber stay
    /// valid even when COM creation fails. When SkipVirtual is true the virtual object is never
    /// created, so virtual branches later return -1, or in GetFileCount return 0 with a zero count.
    /// </summary>
    public DeviceFileGroup(int nPortNumber,
                           int nSchemaInstanceNumber,
                           PortDeviceInfo portDevice)
    {
      m_nSchemaInstanceNumber = nSchemaInstanceNumber;
      m_nPortNumber = nPortNumber;

      try
      {
        m_PortDeviceInfo = portDevice;

        // The as cast yields null instead of throwing if the created object lacks the interface,
        // and the later null checks treat that like a failed creation.
        m_IRADrvFileGroup
          = new Interop.RADrvDBMgr.RADriveFileGroupClass() as Interop.RADrvDBMgr.IRADriveFileGroup;


        if (m_PortDeviceInfo.SkipVirtual == true)
        {
          m_IRADrvVirtualFileGroup = null;
        }
        else
        {
          m_IRADrvVirtualFileGroup
            = new Interop.RADrvDBMgr.RADriveVirtualFileGroupClass() as Interop.RADrvDBMgr.IRADriveVirtualFileGroup;
        }
      }
      catch (Exception ex)
      {
        // Only the message reaches the console; the caller still gets a constructed object with
        // null COM fields and learns of the failure only from -1 return codes.
        Console.WriteLine("Unexpected COM exception: " + ex.Message);
        m_IRADrvFileGroup = null;
        m_IRADrvVirtualFileGroup = null;
      }
    }
    #endregion

    #region IDisposable members

    /// <summary>
    /// Releases each runtime-callable wrapper once and nulls its field, so a second Dispose does
    /// nothing, and later queries that need a COM object return -1.
    /// </summary>
    public void Dispose()
    {
      if (m_IRADrvFileGroup != null)
      {
        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_IRADrvFileGroup);
        m_IRADrvFileGroup = null;
      }

      if (m_IRADrvVirtualFileGroup != null)
      {
        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_IRADrvVirtualFileGroup);
        m_IRADrvVirtualFileGroup = null;
      }
    }

    #endregion

    #region member functions

    /// <summary>
    /// The reported count is not the list length. It starts from the next-file number the COM call
    /// returns and is raised to the highest file number among entries whose decoded type is Drive.
    /// For example, a next-file number of 5 and Drive files numbered 3 and 7 give 7. Entries of
    /// other types, or entries whose info string is too short to carry a type, do not raise it.
    /// Each listed file costs one extra COM call for its info string.
    /// </summary>
    public int GetFileCount(out int nFileCount)
    {
      nFileCount = 0;
      if (m_IRADrvFileGroup != null)
      {
        string strFileNumberList = string.Empty;
        string strFileInfo = string.Empty;
        int nNextFileNumber = 0;
        FileInfoStruct fileInfoStruct;

        m_IRADrvFileGroup.GetFileList(m_nSchemaInstanceNumber,
                                      out nNextFileNumber,
                                      out strFileNumberList);

        List<int> listFileNumber = ParseListOfInt(strFileNumberList);

        foreach (int nFileNumber in listFileNumber)
        {
          m_IRADrvFileGroup.GetDriveFileInfo(m_nSchemaInstanceNumber,
                                             nFileNumber,
                                             out strFileInfo);

          fileInfoStruct = GetFileInfo(strFileInfo);

          if (fileInfoStruct.Type == FileGroupType.Drive)
          {
            nNextFileNumber = Math.Max(nNextFileNumber, fileInfoStruct.usFileNumber);
          }
        }

        nFileCount = nNextFileNumber;

        return 0;
      }

      return -1;
    }

    /// <summary>
    /// Branches are tested in the order diagnostic, real, virtual, so a type for which several
    /// PortDeviceInfo predicates hold takes the first. Diagnostic types report zero files with
    /// success. So do real types when virtual parameters are skipped and no real ones exist, and
    /// virtual types when virtual parameters are skipped. Each COM branch computes the count the
    /// same way as the untyped overload, against its own object. A null object in the chosen
    /// branch, or a type matching no branch, gives -1.
    /// </summary>
    public int GetFileCount(ParameterType type,
                            out int nFileCount)
    {
      nFileCount = 0;

      if (m_PortDeviceInfo.UseDiagnostic(type))
      {
        return 0;
      }

      if (m_PortDeviceInfo.UseReal(type))
      {
        if ((m_PortDeviceInfo.SkipVirtual == true)
          &&
          (m_PortDeviceInfo.HasReal == false))
        {
          return 0;
        }

        if (m_IRADrvFileGroup != null)
        {
          string strFileNumberList = string.Empty;
          string strFileInfo = string.Empty;
          int nNextFileNumber = 0;
          FileInfoStruct fileInfoStruct;

          m_IRADrvFileGroup.GetFileList(m_nSchemaInstanceNumber,
                                        out nNextFileNumber,
                                        out strFileNumberList);

          List<int> listFileNumber = ParseListOfInt(strFileNumberList);

          foreach (int nFileNumber in listFileNumber)
          {
            m_IRADrvFileGroup.GetDriveFileInfo(m_nSchemaInstanceNumber,
                                               nFileNumber,
                                               out strFileInfo);

            fileInfoStruct = GetFileInfo(strFileInfo);

            if (fileInfoStruct.Type == FileGroupType.Drive)
            {
              nNextFileNumber = Math.Max(nNextFileNumber, fileInfoStruct.usFileNumber);
            }
          }

          nFileCount = nNextFileNumber;

          return 0;
        }

        return -1;
      }

      if (m_PortDeviceInfo.UseVirtual(type))
      {
        if (m_PortDeviceInfo.SkipVirtual == true)
        {
          return 0;
        }

        if (m_IRADrvVirtualFileGroup != null)
        {
          string strFileNumberList = string.Empty;
          string strFileInfo = string.Empty;
          int nNextFileNumber = 0;
          FileInfoStruct fileInfoStruct;

          m_IRADrvVirtualFileGroup.GetFileList(m_nSchemaInstanceNumber,
                                               out nNextFileNumber,
                                               out strFileNumberList);

          List<int> listFileNumber = ParseListOfInt(strFileNumberList);

          foreach (int nFileNumber in listFileNumber)
          {
            m_IRADrvVirtualFileGroup.GetDriveFileInfo(m_nSchemaInstanceNumber,
                                                      nFileNumber,
                                                      out strFileInfo);

            fileInfoStruct = GetFileInfo(strFileInfo);

            if (fileInfoStruct.Type == FileGroupType.Drive)
            {
              nNextFileNumber = Math.Max(nNextFileNumber, fileInfoStruct.usFileNumber);
            }
          }

          nFileCount = nNextFileNumber;

          return 0;
        }
        return -1;
      }

      return -1;
    }

    /// <summary>
    /// A file number missing from the real file list is not an error: it is named "Reserved" and
    /// returns 0. Otherwise the name is the trimmed 16-character text field of the file's info
    /// string, or empty if that string is shorter than 48 characters. The file list is fetched
    /// again on every call, so each lookup makes two COM round trips.
    /// </summary>
    public int GetFileName(int nFileNumber,
                           out string strFileName)
    {
      strFileName = "";
      if (m_IRADrvFileGroup != null)
      {
        List<int> listFileNumber = GetFileList();

        if (listFileNumber.Contains(nFileNumber) == false)
        {
          strFileName = "Reserved";
          return 0;
        }

        string strFileInfo;
        m_IRADrvFileGroup.GetDriveFileInfo(m_nSchemaInstanceNumber,
                                           nFileNumber, out strFileInfo);

        FileInfoStruct fileInfo = GetFileInfo(strFileInfo);

        strFileName = fileInfo.strFileText;

        return 0;
      }
      return -1;
    }

    /// <summary>
    /// Unlike GetFileCount, this tests virtual before real and has no diagnostic branch, so a type
    /// for which neither UseVirtual nor UseReal holds gets -1. Each branch applies the untyped
    /// overload's Reserved rule and name decoding to its own COM object.
    /// </summary>
    public int GetFileName(ParameterType type,
                           int nFileNumber,
                           out string strFileName)
    {
      strFileName = "";

      if (m_PortDeviceInfo.UseVirtual(type))
      {
        if (m_IRADrvVirtualFileGroup != null)
        {
          List<int> listFileNumber = GetVirtualFileList();

          if (listFileNumber.Contains(nFileNumber) == false)
          {
            strFileName = "Reserved";
            return 0;
          }

          string strFileInfo;
          m_IRADrvVirtualFileGroup.GetDriveFileInfo(m_nSchemaInstanceNumber,
                                                    nFileNumber, out strFileInfo);

          FileInfoStruct fileInfo = GetFileInfo(strFileInfo);

          strFileName = fileInfo.strFileText;

          return 0;
        }
        return -1;
      }

      if (m_PortDeviceInfo.UseReal(type))
      {
        if (m_IRADrvFileGroup != null)
        {
          List<int> listFileNumber = GetFileList();

          if (listFileNumber.Contains(nFileNumber) == false)
          {
            strFileName = "Reserved";
            return 0;
          }

          string strFileInfo;
          m_IRADrvFileGroup.GetDriveFileInfo(m_nSchemaInstanceNumber,
                                             nFileNumber, out strFileInfo);

          FileInfoStruct fileInfo = GetFileInfo(strFileInfo);

          strFileName = fileInfo.strFileText;

          return 0;

        }
        return -1;
      }

      return -1;
    }

    /// <summary>
    /// Mirrors GetFileCount one level down. The count starts at the next-group number returned for
    /// the file and is raised to the highest Drive-type group number, so a next-group number of 2
    /// with Drive groups 1 and 4 gives 4. A file number not in the file list gives a zero count
    /// with return code 0 instead of an error.
    /// </summary>
    public int GetGroupCount(int nFileNumber,
                             out int nGroupCount)
    {
      nGroupCount = 0;
      if (m_IRADrvFileGroup != null)
      {
        List<int> listFileNumber = GetFileList();

        if (listFileNumber.Contains(nFileNumber) == false)
        {
          return 0;
        }

        string strGroupNumberList = string.Empty;
        string strGroupInfo = string.Empty;
        int nNextGroupNumber = 0;
        GroupInfoStruct groupInfoStruct;

        m_IRADrvFileGroup.GetGroupList(m_nSchemaInstanceNumber,
                                       nFileNumber,
                                       out nNextGroupNumber,
                                       out strGroupNumberList);

        List<int> listGroupNumber = ParseListOfInt(strGroupNumberList);

        foreach (int nGroupNumber in listGroupNumber)
        {
          m_IRADrvFileGroup.GetDriveGroupInfo(m_nSchemaInstanceNumber,
                                              nFileNumber,
                                              nGroupNumber,
                                              out strGroupInfo);

          groupInfoStruct = GetGroupInfo(strGroupInfo);

          if (groupInfoStruct.Type == FileGroupType.Drive)
          {
            nNextGroupNumber = Math.Max(nNextGroupNumber, groupInfoStruct.usGroupNumber);
          }
        }

        nGroupCount = nNextGroupNumber;

        return 0;
      }
      return -1;
    }

    /// <summary>
    /// Tests virtual before real, and each branch follows the untyped overload against its own
    /// object. A null object in either branch, or a type matching neither, ends in -1.
    /// </summary>
    public int GetGroupCount(ParameterType type,
                             int nFileNumber,
                             out int nGroupCount)
    {
      nGroupCount = 0;

      if (m_PortDeviceInfo.UseVirtual(type))
      {
        if (m_IRADrvVirtualFileGroup != null)
        {
          List<int> listFileNumber = GetVirtualFileList();

          if (listFileNumber.Contains(nFileNumber) == false)
          {
            return 0;
          }

          string strGroupNumberList = string.Empty;
          string strGroupInfo = string.Empty;
          int nNextGroupNumber = 0;
          GroupInfoStruct groupInfoStruct;

          m_IRADrvVirtualFileGroup.GetGroupList(m_nSchemaInstanceNumber,
                                                nFileNumber,
                                                out nNextGroupNumber,
                                                out strGroupNumberList);

          List<int> listGroupNumber = ParseListOfInt(strGroupNumberList);

          foreach (int nGroupNumber in listGroupNumber)
          {
            m_IRADrvVirtualFileGroup.GetDriveGroupInfo(m_nSchemaInstanceNumber,
                                                       nFileNumber,
                                                       nGroupNumber,
                                                       out strGroupInfo);

            groupInfoStruct = GetGroupInfo(strGroupInfo);

            if (groupInfoStruct.Type == FileGroupType.Drive)
            {
              nNextGroupNumber = Math.Max(nNextGroupNumber, groupInfoStruct.usGroupNumber);
            }
          }

          nGroupCount = nNextGroupNumber;

          return 0;
        }
        return -1;
      }

      if (m_PortDeviceInfo.UseReal(type))
      {
        if (m_IRADrvFileGroup != null)
        {
          List<int> listFileNumber = GetFileList();

          if (listFileNumber.Contains(nFileNumber) == false)
          {
            return 0;
          }

          string strGroupNumberList = string.Empty;
          string strGroupInfo = string.Empty;
          int nNextGroupNumber = 0;
          GroupInfoStruct groupInfoStruct;

          m_IRADrvFileGroup.GetGroupList(m_nSchemaInstanceNumber,
                                         nFileNumber,
                                         out nNextGroupNumber,
                                         out strGroupNumberList);

          List<int> listGroupNumber = ParseListOfInt(strGroupNumberList);

          foreach (int nGroupNumber in listGroupNumber)
          {
            m_IRADrvFileGroup.GetDriveGroupInfo(m_nSchemaInstanceNumber,
                                                nFileNumber,
                                                nGroupNumber,
                                                out strGroupInfo);

            groupInfoStruct = GetGroupInfo(strGroupInfo);

            if (groupInfoStruct.Type == FileGroupType.Drive)
            {
              nNextGroupNumber = Math.Max(nNextGroupNumber, groupInfoStruct.usGroupNumber);
            }
          }

          nGroupCount = nNextGroupNumber;

          return 0;
        }
      }

      return -1;
    }

    /// <summary>
    /// Validation has two steps: a file missing from the file list is an error (-2), while a group
    /// missing from that file's group list is named "Reserved" with success. The name is the
    /// trimmed 16-character text at offset 16 of the group info string, or empty when that string
    /// is under 52 characters. Each call makes three COM round trips.
    /// </summary>
    public int GetGroupName(int nFileNumber,
                            int nGroupNumber,
                            out string strGroupName)
    {
      strGroupName = "";

      if (m_IRADrvFileGroup != null)
      {
        List<int> listFileNumber = GetFileList();

        if (listFileNumber.Contains(nFileNumber) == false)
        {
          return -2;
        }

        listFileNumber = GetGroupList(nFileNumber);

        if (listFileNumber.Contains(nGroupNumber) == false)
        {
          strGroupName = "Reserved";
          return 0;
        }

        string strGroupInfo;
        m_IRADrvFileGroup.GetDriveGroupInfo(m_nSchemaInstanceNumber,
                                            nFileNumber,
                                            nGroupNumber,
                                            out strGroupInfo);

        GroupInfoStruct groupInfo = GetGroupInfo(strGroupInfo);

        strGroupName = groupInfo.strGroupText;

        return 0;
      }

      return -1;
    }

    /// <summary>
    /// Applies the same checks and decoding as the untyped overload, using the virtual object when
    /// UseVirtual holds, else the real one when UseReal holds, else returning -1.
    /// </summary>
    public int GetGroupName(ParameterType type,
                            int nFileNumber,
                            int nGroupNumber,
                            out string strGroupName)
    {
      strGroupName = "";

      if (m_PortDeviceInfo.UseVirtual(type))
      {
        if (m_IRADrvVirtualFileGroup != null)
        {
          List<int> listFileNumber = GetVirtualFileList();

          if (listFileNumber.Contains(nFileNumber) == false)
          {
            return -2;
          }

          listFileNumber = GetVirtualGroupList(nFileNumber);

          if (listFileNumber.Contains(nGroupNumber) == false)
          {
            strGroupName = "Reserved";
            return 0;
          }

          string strGroupInfo;
          m_IRADrvVirtualFileGroup.GetDriveGroupInfo(m_nSchemaInstanceNumber,
                                                     nFileNumber,
                                                     nGroupNumber,
                                                     out strGroupInfo);

          GroupInfoStruct groupInfo = GetGroupInfo(strGroupInfo);

          strGroupName = groupInfo.strGroupText;

          return 0;
        }
        return -1;
      }

      if (m_PortDeviceInfo.UseReal(type))
      {
        if (m_IRADrvFileGroup != null)
        {
          List<int> listFileNumber = GetFileList();

          if (listFileNumber.Contains(nFileNumber) == false)
          {
            return -2;
          }

          listFileNumber = GetGroupList(nFileNumber);

          if (listFileNumber.Contains(nGroupNumber) == false)
          {
            strGroupName = "Reserved";
            return 0;
          }

          string strGroupInfo;
          m_IRADrvFileGroup.GetDriveGroupInfo(m_nSchemaInstanceNumber,
                                              nFileNumber,
                                              nGroupNumber,
                                              out strGroupInfo);

          GroupInfoStruct groupInfo = GetGroupInfo(strGroupInfo);

          strGroupName = groupInfo.strGroupText;

          return 0;
        }
        return -1;
      }

      return -1;
    }

    /// <summary>
    /// Returns the parameter numbers the COM object lists for a file and group, in the listed
    /// order, with unparseable tokens dropped by ParseListOfInt. ParameterNumbers stays null on the
    /// -1 and -2 paths, so callers must check the return code before using it.
    /// </summary>
    public int GetGroupParameters(int nFileNumber,
                                  int nGroupNumber,
                                  out int[] ParameterNumbers)
    {
      ParameterNumbers = null;

      if (m_IRADrvFileGroup != null)
      {
        List<int> listFileNumber = GetFileList();

        if (listFileNumber.Contains(nFileNumber) == false)
        {
          return -2;
        }

        listFileNumber = GetGroupList(nFileNumber);

        if (listFileNumber.Contains(nGroupNumber) == false)
        {
          // Must return success since some devices indicate elements exist
          //            in some groups, but the group itself is undefined.

          ParameterNumbers = new int[0];
          return 0;
        }

        string strParameterNumberList;
        int nNextElementNumber;
        m_IRADrvFileGroup.GetParameterList(m_nSchemaInstanceNumber,
                                           nFileNumber,
                                           nGroupNumber,
                                           out nNextElementNumber,
                                           out strParameterNumberList);

        ParameterNumbers = ParseListOfInt(strParameterNumberList).ToArray();

        return 0;
      }
      return -1;
    }

    /// <summary>
    /// Wraps each listed number in a ParameterID built from this object's port number and the
    /// requested type. The virtual branch asks GetVirtualParameterList and the real branch asks
    /// GetParameterList. Both return an empty array with success for an undefined group, and both
    /// leave parameterIDs null on -1 or -2.
    /// </summary>
    public int GetGroupParameters(ParameterType type,
                                  int nFileNumber,
                                  int nGroupNumber,
                                  out ParameterID[] parameterIDs)
    {
      parameterIDs = null;

      if (m_PortDeviceInfo.UseVirtual(type))
      {
        if (m_IRADrvVirtualFileGroup != null)
        {
          List<int> listFileNumber = GetVirtualFileList();

          if (listFileNumber.Contains(nFileNumber) == false)
          {
            return -2;
          }

          listFileNumber = GetVirtualGroupList(nFileNumber);

          if (listFileNumber.Contains(nGroupNumber) == false)
          {
            // Must return success since some devices indicate elements exist
            //            in some groups, but the group itself is undefined.

            parameterIDs = new ParameterID[0];
            return 0;
          }

          string strParameterNumberList;
          int nNextElementNumber;
          m_IRADrvVirtualFileGroup.GetVirtualParameterList(m_nSchemaInstanceNumber,
                                                           nFileNumber,
                                                           nGroupNumber,
                                                           out nNextElementNumber,
                                                           out strParameterNumberList);

          int[] ParameterNumbers = ParseListOfInt(strParameterNumberList).ToArray();
          parameterIDs = new ParameterID[ParameterNumbers.Length];

          for (int i = 0; i < ParameterNumbers.Length; ++i)
          {
            parameterIDs[i] = new ParameterID(m_nPortNumber, ParameterNumbers[i], type);
          }
          return 0;
        }
        return -1;
      }

      if (m_PortDeviceInfo.UseReal(type))
      {
        if (m_IRADrvFileGroup != null)
        {
          List<int> listFileNumber = GetFileList();

          if (listFileNumber.Contains(nFileNumber) == false)
          {
            return -2;
          }

          listFileNumber = GetGroupList(nFileNumber);

          if (listFileNumber.Contains(nGroupNumber) == false)
          {
            // Must return success since some devices indicate elements exist
            //            in some groups, but the group itself is undefined.

            parameterIDs = new ParameterID[0];
            return 0;
          }

          string strParameterNumberList;
          int nNextElementNumber;
          m_IRADrvFileGroup.GetParameterList(m_nSchemaInstanceNumber,
                                             nFileNumber,
                                             nGroupNumber,
                                             out nNextElementNumber,
                                             out strParameterNumberList);

          int[] ParameterNumbers = ParseListOfInt(strParameterNumberList).ToArray();
          parameterIDs = new ParameterID[ParameterNumbers.Length];

          for (int i = 0; i < ParameterNumbers.Length; ++i)
          {
            parameterIDs[i] = new ParameterID(m_nPortNumber, ParameterNumbers[i], type);
          }

          return 0;
        }
        return -1;
      }

      return -1;
    }

    #endregion

    #region Helper functions

    /// <summary>
    /// Returns null only when the real object is missing. Every caller in this class checks that
    /// object first, so the callers use Contains on the result without a null test. The next-file
    /// number is discarded here.
    /// </summary>
    protected List<int> GetFileList()
    {
      if (m_IRADrvFileGroup != null)
      {
        string strFileNumberList;
        int nNextFileNumber;
        m_IRADrvFileGroup.GetFileList(m_nSchemaInstanceNumber,
                                      out nNextFileNumber,
                                      out strFileNumberList);

        List<int> listFileNumber = ParseListOfInt(strFileNumberList);
        return listFileNumber;
      }
      return null;
    }

    /// <summary>
    /// Virtual counterpart of GetFileList with the same null rule, used by the virtual branches of
    /// the typed overloads.
    /// </summary>
    protected List<int> GetVirtualFileList()
    {
      if (m_IRADrvVirtualFileGroup != null)
      {
        string strFileNumberList;
        int nNextFileNumber;
        m_IRADrvVirtualFileGroup.GetFileList(m_nSchemaInstanceNumber,
                                             out nNextFileNumber,
                                             out strFileNumberList);

        List<int> listFileNumber = ParseListOfInt(strFileNumberList);
        return listFileNumber;
      }
      return null;
    }

    /// <summary>
    /// Lists the group numbers of one file on the real object; it returns null only when that
    /// object is missing.
    /// </summary>
    protected List<int> GetGroupList(int nFileNumber)
    {
      if (m_IRADrvFileGroup != null)
      {
        string strGroupNumberList;
        int nNextGroup;
        m_IRADrvFileGroup.GetGroupList(m_nSchemaInstanceNumber,
                                     nFileNumber,
                                     out nNextGroup,
                                     out strGroupNumberList);

        List<int> listGroupNumber = ParseListOfInt(strGroupNumberList);
        return listGroupNumber;
      }
      return null;
    }

    protected List<int> GetVirtualGroupList(int nFileNumber)
    {
      if (m_IRADrvVirtualFileGroup != null)
      {
        string strGroupNumberList;
        int nNextGroup;
        m_IRADrvVirtualFileGroup.GetGroupList(m_nSchemaInstanceNumber,
                                            nFileNumber,
                                            out nNextGroup,
                                            out strGroupNumberList);

        List<int> listGroupNumber = ParseListOfInt(strGroupNumberList);
        return listGroupNumber;
      }
      return null;
    }

    /// <summary>
    /// Accepts commas, spaces or both as separators and drops empty entries, so "3, 5,,7" yields 3,
    /// 5 and 7. Tokens that do not parse as Int32, such as hexadecimal text or values beyond its
    /// range, are skipped instead of failing the call. Empty input yields an empty list, and
    /// duplicates are kept.
    /// </summary>
    protected List<int> ParseListOfInt(string strIntList)
    {
      string[] tokens = strIntList.Split(new Char[] { ',', ' ' },
                                           StringSplitOptions.RemoveEmptyEntries);
      List<int> listInt = new List<int>();

      int nValue;
      foreach (string token in tokens)
      {
        if (Int32.TryParse(token, out nValue) == true)
        {
          listInt.Add(nValue);
        }
      }

      return listInt;
    }

    /// <summary>
    /// Decodes a fixed-width text record in which every numeric field is four hexadecimal digits at
    /// a fixed offset, and the 16-character text at offset 12 is trimmed. Strings under 48
    /// characters yield a default struct with empty text and type Undefined instead of throwing. A
    /// non-hex character in any numeric field makes UInt16.Parse throw FormatException, and no
    /// caller in this class catches it.
    /// </summary>
    protected FileInfoStruct GetFileInfo(
      string strFileInfo)
    {
      FileInfoStruct fileInfo = new FileInfoStruct();

      if (strFileInfo.Length < 48)
      {
        fileInfo.usStructureVersion = 0;
        fileInfo.usFileNumber = 0;
        fileInfo.strFileText = "";
        return fileInfo;
      }

      // Example: a record starting "0001", "0000", "000C" sets version 1 and file number 12;
      // because the digits are hexadecimal, "0010" would give 16, not 10.
      fileInfo.usStructureVersion = UInt16.Parse(strFileInfo.Substring(0, 4), System.Globalization.NumberStyles.HexNumber);
      fileInfo.usObjectClassSupport = UInt16.Parse(strFileInfo.Substring(4, 4), System.Globalization.NumberStyles.HexNumber);
      fileInfo.usFileNumber = UInt16.Parse(strFileInfo.Substring(8, 4), System.Globalization.NumberStyles.HexNumber);
      fileInfo.strFileText = strFileInfo.Substring(12, 16).Trim();
      fileInfo.usNumberOfGroups = UInt16.Parse(strFileInfo.Substring(28, 4), System.Globalization.NumberStyles.HexNumber);
      fileInfo.usNextFile = UInt16.Parse(strFileInfo.Substring(32, 4), System.Globalization.NumberStyles.HexNumber);
      fileInfo.usPreviousFile = UInt16.Parse(strFileInfo.Substring(36, 4), System.Globalization.NumberStyles.HexNumber);
      fileInfo.usFileDescriptor = UInt16.Parse(strFileInfo.Substring(40, 4), System.Globalization.NumberStyles.HexNumber);
      fileInfo.usFirstGroup = UInt16.Parse(strFileInfo.Substring(44, 4), System.Globalization.NumberStyles.HexNumber);

      // The type field is optional. A record of 48 to 51 characters parses every other field but
      // reports Undefined, which keeps that file out of the Drive-only maximum in the count
      // methods.
      if (strFileInfo.Length >= 52)
      {
        // Values outside the named members still cast without error and compare unequal to Drive.
        fileInfo.Type = (FileGroupType)UInt16.Parse(strFileInfo.Substring(48, 4), System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        fileInfo.Type = FileGroupType.Undefined;
      }

      return fileInfo;
    }

    /// <summary>
    /// Uses the same scheme as GetFileInfo, with the group number inserted at offset 12. That
    /// shifts the text to offset 16 and raises the minimum length to 52, and the optional type
    /// field needs 56 characters. Short records produce group number 0, empty text and type
    /// Undefined.
    /// </summary>
    protected GroupInfoStruct GetGroupInfo(
      string strGroupInfo)
    {
      GroupInfoStruct groupInfo = new GroupInfoStruct();

      if (strGroupInfo.Length < 52)
      {
        groupInfo.usStructureVersion = 0;
        groupInfo.usFileNumber = 0;
        groupInfo.usGroupNumber = 0;
        groupInfo.strGroupText = "";

        return groupInfo;
      }

      groupInfo.usStructureVersion = UInt16.Parse(strGroupInfo.Substring(0, 4), System.Globalization.NumberStyles.HexNumber);
      groupInfo.usObjectClassSupport = UInt16.Parse(strGroupInfo.Substring(4, 4), System.Globalization.NumberStyles.HexNumber);
      groupInfo.usFileNumber = UInt16.Parse(strGroupInfo.Substring(8, 4), System.Globalization.NumberStyles.HexNumber);
      groupInfo.usGroupNumber = UInt16.Parse(strGroupInfo.Substring(12, 4), System.Globalization.NumberStyles.HexNumber);
      groupInfo.strGroupText = strGroupInfo.Substring(16, 16).Trim();
      groupInfo.usNumberOfElements = UInt16.Parse(strGroupInfo.Substring(32, 4), System.Globalization.NumberStyles.HexNumber);
      groupInfo.usNextGroup = UInt16.Parse(strGroupInfo.Substring(36, 4), System.Globalization.NumberStyles.HexNumber);
      groupInfo.usPreviousGroup = UInt16.Parse(strGroupInfo.Substring(40, 4), System.Globalization.NumberStyles.HexNumber);
      groupInfo.usGroupDescriptor = UInt16.Parse(strGroupInfo.Substring(44, 4), System.Globalization.NumberStyles.HexNumber);
      groupInfo.usFirstElement = UInt16.Parse(strGroupInfo.Substring(48, 4), System.Globalization.NumberStyles.HexNumber);

      if (strGroupInfo.Length >= 56)
      {
        groupInfo.Type = (FileGroupType)UInt16.Parse(strGroupInfo.Substring(52, 4), System.Globalization.NumberStyles.HexNumber);
      }
      else
      {
        groupInfo.Type = FileGroupType.Undefined;
      }

      return groupInfo;
    }

    #endregion

    #region Helper structures and enums

    /// <summary>
    /// Only Drive affects results in this class, since the count methods take their maxima over
    /// Drive entries alone.
    /// </summary>
    protected enum FileGroupType
    {
      Undefined = 0,
      Drive = 1,
      Custom = 2,
      COmmunication = 3
    }

    /// <summary>
    /// Field order follows the character offsets decoded by GetFileInfo; this class reads
    /// usFileNumber, strFileText and Type.
    /// </summary>
    protected struct FileInfoStruct
    {
      public UInt16 usStructureVersion;
      public UInt16 usObjectClassSupport;
      public UInt16 usFileNumber;
      public String strFileText;
      public UInt16 usNumberOfGroups;
      public UInt16 usNextFile;
      public UInt16 usPreviousFile;
      public UInt16 usFileDescriptor;
      public UInt16 usFirstGroup;
      public FileGroupType Type;
    }

    /// <summary>
    /// Filled by GetGroupInfo; this class reads usGroupNumber, strGroupText and Type.
    /// </summary>
    protected struct GroupInfoStruct
    {
      public UInt16 usStructureVersion;
      public UInt16 usObjectClassSupport;
      public UInt16 usFileNumber;
      public UInt16 usGroupNumber;
      public String strGroupText;
      public UInt16 usNumberOfElements;
      public UInt16 usNextGroup;
      public UInt16 usPreviousGroup;
      public UInt16 usGroupDescriptor;
      public UInt16 usFirstElement;
      public FileGroupType Type;
    }

    #endregion

    # region Properties

    public int PortNumber
    {
      get
      {
        return m_nPortNumber;
      }
    }

    public int SchemaInstanceNumber
    {
      get
      {
        return m_nSchemaInstanceNumber;
      }
    }

    #endregion

    #region Attributes

    /// <summary>
    /// Identifies the device schema in every COM call made by this class.
    /// </summary>
    protected int m_nSchemaInstanceNumber;
    /// <summary>
    /// Exposed through PortNumber and copied into each ParameterID.
    /// </summary>
    protected int m_nPortNumber;

    /// <summary>
    /// Real-parameter COM object, used by every untyped query; it is null when creation failed or
    /// after Dispose.
    /// </summary>
    public Interop.RADrvDBMgr.IRADriveFileGroup m_IRADrvFileGroup;
    /// <summary>
    /// Virtual-parameter COM object; it is also null when SkipVirtual was true at construction.
    /// </summary>
    protected Interop.RADrvDBMgr.IRADriveVirtualFileGroup m_IRADrvVirtualFileGroup;

    /// <summary>
    /// Supplies the SkipVirtual and HasReal flags and the UseDiagnostic, UseReal and UseVirtual
    /// predicates that route the typed overloads.
    /// </summary>
    private PortDeviceInfo m_PortDeviceInfo;
    #endregion
  }
}
