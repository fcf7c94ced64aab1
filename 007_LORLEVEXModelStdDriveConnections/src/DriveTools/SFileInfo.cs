using System.Collections.Generic;
using System.Globalization;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// File Info object
    /// </summary>
    internal class SFileInfo
    {
        /// <summary>
        /// data that makes up the drive file
        /// </summary>
        public Dictionary<int, SGroupInfo> GroupData;
        /// <summary>
        /// raw file information data
        /// </summary>
        public string strRawFileInfoData;
        /// <summary>
        /// file structure version number
        /// </summary>
        public int nStructureVersion;
        /// <summary>
        /// what object class is the file built to support
        /// </summary>
        public int nObjectClassSupport;
        /// <summary>
        /// what numnber file it is.
        /// </summary>
        public int nFileNumber;
        /// <summary>
        /// what text describes the file
        /// </summary>
        public string strFileText;
        /// <summary>
        /// how many group structures are in this file.
        /// </summary>
        public int nNumberOfGroups;
        /// <summary>
        /// what is the next file
        /// </summary>
        public int nNextFile;
        /// <summary>
        /// what is the previous file
        /// </summary>
        public int nPreviousFile;
        /// <summary>
        /// the file descriptor used to driver the file.
        /// </summary>
        public int nFileDescriptor;
        /// <summary>
        /// what group structure is the entry group
        /// </summary>
        public int nFirstGroup;
        /// <summary>
        /// what type of file is it
        /// </summary>
        public int nType;
        /// <summary>
        /// construtor
        /// </summary>
        /// <param name="strFileInfoData"></param>
        public SFileInfo(string strFileInfoData)
        {
            strRawFileInfoData = strFileInfoData;
            // The descriptor is semicolon separated with empty entries dropped, so an empty field
            // shifts every later field.
            string[] strParameters = strRawFileInfoData.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);

            // An empty descriptor leaves every field at its default; fewer than ten fields throws
            // IndexOutOfRangeException.
            if (strParameters.Length == 0)
            {
                return;
            }

            nStructureVersion = int.Parse(strParameters[0], CultureInfo.InvariantCulture);
            nObjectClassSupport = int.Parse(strParameters[1], CultureInfo.InvariantCulture);
            nFileNumber = int.Parse(strParameters[2], CultureInfo.InvariantCulture);
            strFileText = strParameters[3];
            nNumberOfGroups = int.Parse(strParameters[4], CultureInfo.InvariantCulture);
            nNextFile = int.Parse(strParameters[5], CultureInfo.InvariantCulture);
            nPreviousFile = int.Parse(strParameters[6], CultureInfo.InvariantCulture);
            nFileDescriptor = int.Parse(strParameters[7], CultureInfo.InvariantCulture);
            nFirstGroup = int.Parse(strParameters[8], CultureInfo.InvariantCulture);
            nType = int.Parse(strParameters[9], CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Group Info object
    /// </summary>
    public class SGroupInfo
    {
        /// <summary>
        /// raw view of the parameter list contained in GroupInfo
        /// </summary>
        public string strRawParameterList;
        /// <summary>
        /// parsed list of parameters
        /// </summary>
        public List<int> nParameterList;
        /// <summary>
        /// raw group information data
        /// </summary>
        public string strRawGroupInfoData;
        /// <summary>
        /// group structure version
        /// </summary>
        public int nStructureVersion;
        /// <summary>
        /// what type of object class( DSI/DPI/MDI) is the group built for
        /// </summary>
        public int nObjectClassSupport;
        /// <summary>
        /// what file number does this group belong in
        /// </summary>
        public int nFileNumber;
        /// <summary>
        /// what group number is it
        /// </summary>
        public int nGroupNumber;
        /// <summary>
        /// what user defined text describes this group
        /// </summary>
        public string strGroupText;
        /// <summary>
        /// how many elements are in this structure
        /// </summary>
        public int nNumberOfElements;
        /// <summary>
        /// what is the next group in this file
        /// </summary>
        public int nNextGroup;
        /// <summary>
        /// what is the previous group in this file
        /// </summary>
        public int nPreviousGroup;
        /// <summary>
        /// group descriptor
        /// </summary>
        public int nGroupDescriptor;
        /// <summary>
        /// link to the firtst element in the list of elements in this group
        /// </summary>
        public int nFirstElement;
        /// <summary>
        /// type of group
        /// </summary>
        public int nType;
        /// <summary>
        /// construtor
        /// </summary>
        /// <param name="strGroupInfoData"></param>
        public SGroupInfo(string strGroupInfoData)
        {
            strRawGroupInfoData = strGroupInfoData;
            // Eleven semicolon fields are expected; empty entries are dropped, so a blank group
            // text shifts the rest.
            string[] strParameters = strRawGroupInfoData.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);

            // An empty descriptor leaves the group at defaults with nParameterList still null
            // until SetParameterList is called.
            if (strParameters.Length == 0)
            {
                return;
            }

            nStructureVersion = int.Parse(strParameters[0], CultureInfo.InvariantCulture);
            nObjectClassSupport = int.Parse(strParameters[1], CultureInfo.InvariantCulture);
            nFileNumber = int.Parse(strParameters[2], CultureInfo.InvariantCulture);
            nGroupNumber = int.Parse(strParameters[3], CultureInfo.InvariantCulture);
            strGroupText = strParameters[4];
            nNumberOfElements = int.Parse(strParameters[5], CultureInfo.InvariantCulture);
            nNextGroup = int.Parse(strParameters[6], CultureInfo.InvariantCulture);
            nPreviousGroup = int.Parse(strParameters[7], CultureInfo.InvariantCulture);
            nGroupDescriptor = int.Parse(strParameters[8], CultureInfo.InvariantCulture);
            nFirstElement = int.Parse(strParameters[9], CultureInfo.InvariantCulture);
            nType = int.Parse(strParameters[10], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// sets the parameter list should include a comma spearated file and start with a GroupInfo Parameter list tag
        /// </summary>
        /// <param name="strParameterList"></param>
        /// <returns></returns>
        public bool SetParameterList(string strParameterList)
        {
            strRawParameterList = strParameterList;

            // A list with no comma, even a single number, yields an empty parameter list.
            if (!strParameterList.Contains(","))
            {
                nParameterList = new List<int>();
                return true;
            }

            string[] strParameters = strRawParameterList.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            List<int> list = new List<int>();

            foreach (string param in strParameters)
            {
                int parameterNumber;

                // Entries that fail to parse become zero and are dropped, as is a literal
                // parameter 0; duplicates are kept in order.
                int.TryParse(param, out parameterNumber);

                if (parameterNumber != default(int))
                {
                    list.Add(parameterNumber);
                }
            }

            this.nParameterList = list;
            // The method always returns true.
            return true;
        }
    }
}
