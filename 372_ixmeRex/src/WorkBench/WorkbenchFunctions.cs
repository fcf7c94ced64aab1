/*
 * Gets the ACF solution from the Visual Studio automation object and walks it down to projects,
 * configurations (used here as devices) and resources. It also builds a list of tags, with their
 * types, sizes and array dimensions, from a resource's dictionary viewpoint. GetSolution supplies
 * the solution that the collection getters navigate. The resource helpers find the owning
 * configuration through the resource's thread elements and reuse it for the name, prefix and
 * connection lookups. GetResourceTagList converts each top-level variable and hands its sub-fields
 * to a recursive helper, which places members on 32-bit boundaries to work out the parent's size.
 * The class keeps no fields, so its methods share no state.
 */
using System;
using System.Linq;
using ixmeRex.Utility;
using telvoTor.Utility;
using ixmeRex.ZalveLia;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;

namespace ixmeRex.WorkBench
{
    /// <summary>
    /// Stateless helpers. The collection getters swallow exceptions and return null, while the path
    /// and connection helpers let exceptions reach the caller.
    /// </summary>
    public static class WorkbenchFunctions
    {

        /// <summary>
        /// Passes the application object held by BuildHelper to the overload below, so the result
        /// is null whenever that object is null.
        /// </summary>
        public static IAcfSolution GetSolution()
        {
            IAcfSolution solution = null;
            EnvDTE80.DTE2 application = BuildHelper.Instance.ApplicationObject;
            solution = GetSolution(application);
            return solution;

        }
        /// <summary>
        /// Returns null when no application is given or when the host does not offer an
        /// IAcfSolution service.
        /// </summary>
        public static IAcfSolution GetSolution(EnvDTE80.DTE2 application)
        {
            IAcfSolution solution = null;
            if (application != null)
            {
                // The DTE object is cast to the OLE service provider interface so that the managed
                // ServiceProvider wrapper can query the Visual Studio host for services.
                Microsoft.VisualStudio.Shell.ServiceProvider serviceProvider = new Microsoft.VisualStudio.Shell.ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)application);
                // The `as` cast on the next line turns a missing or unrelated service object into
                // null instead of an exception.
                object service = serviceProvider.GetService(typeof(IAcfSolution));
                solution = service as IAcfSolution;
            }
            return solution;


        }
        /// <summary>
        /// Returns null when the solution cannot be cast to IAcfProjectCollectionProvider,
        /// including a null solution, because the exception is caught and discarded.
        /// </summary>
        public static IAcfCollection<IAcfProject> GetSolutionIAcfProjects(IAcfSolution solution)
        {
            IAcfCollection<IAcfProject> returnList = null;
            // The empty catch makes every failure look the same as "no projects", so callers must
            // null-check the result.
            try
            {
                returnList = ((IAcfProjectCollectionProvider)solution).Projects;
            }
            catch
            {

            }
            return returnList;

        }
        /// <summary>
        /// Reads the same project collection as the method above and returns it only if the
        /// collection object itself also implements the CAM project collection type.
        /// </summary>
        public static IAcfCollection<IAcfCamProject> GetSolutionIAcfCamProjects(IAcfSolution solution)
        {
            IAcfCollection<IAcfCamProject> returnList = null;
            try
            {
                // Here the `as` yields null when the collection has the wrong element type, while
                // a failing cast of the solution throws and is caught below; both cases end in a
                // null result.
                returnList = ((IAcfProjectCollectionProvider)solution).Projects as IAcfCollection<IAcfCamProject>;
            }
            catch
            {

            }
            return returnList;
        }
        /// <summary>
        /// Returns the configurations that the rest of this class treats as devices. A null
        /// project, or one that is not a configuration provider, ends in a caught
        /// NullReferenceException and a null result.
        /// </summary>
        public static IAcfCollection<IAcfConfiguration> GetCamProjectDevices(IAcfCamProject project)
        {
            IAcfCollection<IAcfConfiguration> returnList = null;
            try
            {
                returnList = (project as IAcfConfigurationCollectionProvider).Configurations;
            }
            catch
            {
            }
            return returnList;
        }
        /// <summary>
        /// A null device throws inside the try and comes back as a null collection.
        /// </summary>
        public static IAcfCollection<IAcfResource> GetDeviceResources(IAcfConfiguration device)
        {
            IAcfCollection<IAcfResource> returnList = null;
            try
            {
                returnList = device.Resources;
            }
            catch
            {
            }
            return returnList;
        }
        /// <summary>
        /// The owning configuration is found by asking the resource for thread elements of
        /// configuration type. The first one found is returned, or null when there are none.
        /// </summary>
        public static IAcfConfiguration GetDeviceFromResource(IAcfResource resource)
        {
            string result = string.Empty;
            IEnumerable<IAcfConfiguration> configurations = resource.GetThreadElements<IAcfConfiguration>();
            // Count() enumerates the sequence once to test for emptiness, and FirstOrDefault then
            // reads its first element.
            if (configurations.Count() > 0)
            {
                return configurations.FirstOrDefault();
            }
            return null;
        }
        /// <summary>
        /// Returns the build-binding path of the resource. Unlike the collection getters, this
        /// method catches nothing, so a resource that is not file-system bound throws to the
        /// caller.
        /// </summary>
        public static string GetResourceFileSystemPath(IAcfResource resource)
        {
            string fullName = string.Empty;

            var resFile = resource as global::ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource;
            // AcfFileSystemBindingKind.Build selects the build location rather than any other
            // binding of the same resource.
            System.IO.FileSystemInfo fsPath = ((IAcfFileSystemBound)resFile).GetFileSystemPath(AcfFileSystemBindingKind.Build);

            return fsPath.FullName;
        }
        /// <summary>
        /// Works out a project folder from the build path of the first resource of the first
        /// configuration in the project's CAM project.
        /// </summary>
        public static string GetProjectFileSystemPath(IAcfProject project)
        {

            string fullName = string.Empty;
            // Indexing [0] on the next line throws when the project has no configurations or the
            // first configuration has no resources, because nothing here is caught.
            var resCol = (project.CamProject as IAcfConfigurationCollectionProvider).Configurations;
            var resource = resCol[0].Resources[0];
           
            var resFile = resource as global::ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource;
            // The build path is wrapped in a FileInfo so that its parent directories can be
            // walked.
            System.IO.FileSystemInfo fsPath = ((IAcfFileSystemBound)resFile).GetFileSystemPath(AcfFileSystemBindingKind.Build);
            System.IO.FileInfo fInfo = new System.IO.FileInfo(fsPath.FullName);
            // Returns the directory two levels above the folder that holds the build file. For a
            // build file at Root/A/B/file, Directory is B, its Parent is A, and that Parent is
            // Root.
            return fInfo.Directory.Parent.Parent.FullName;
        }

        /// <summary>
        /// Returns an empty string, never null, when the resource has no owning configuration.
        /// </summary>
        public static string GetDeviceName(IAcfResource resource)
        {
            IAcfConfiguration device = GetDeviceFromResource(resource);
            if (device != null)
            {
                return device.Name;
            }
            return "";
        }

        /// <summary>
        /// Combines the configuration lookup with the name test below and returns false for
        /// resources that have no configuration.
        /// </summary>
        public static bool IsResourceIXMSDevice(IAcfResource resource)
        {
            IAcfConfiguration device = GetDeviceFromResource(resource);
            if (device != null)
            {
                return IsDevice_IXMSDevice(device);

            }
            return false;

        }
        /// <summary>
        /// True only for an Isa5Configuration whose Info.Name is longer than four characters and
        /// starts with "IXMS" in any letter case.
        /// </summary>
        public static bool IsDevice_IXMSDevice(IAcfConfiguration device)
        {
            if (device != null)
            {
                if (device is global::ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration)
                {
                    global::ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration isa5Device = (global::ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration)device;
                    string deviceName = isa5Device.Info.Name;
                    // Because the length must be greater than 4, a name of exactly "IXMS" does not
                    // match, while "ixms1" does, since the prefix is upper-cased before the
                    // comparison.
                    if (deviceName.Length > 4)
                    {
                        if (deviceName.Substring(0, 4).ToUpper() == "IXMS")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Repeats the configuration lookup of GetDeviceFromResource and then reads connection
        /// data. It returns an empty string when there is no configuration or when that
        /// configuration is not an Isa5Configuration.
        /// </summary>
        public static string GetIXMSIPAddress(IAcfResource resource)
        {
            string result = string.Empty;
            IEnumerable<IAcfConfiguration> configurations = resource.GetThreadElements<IAcfConfiguration>();
            if (configurations.Count() > 0)
            {
                IAcfConfiguration acfConfig = configurations.FirstOrDefault();
                if (acfConfig != null)
                {
                    if (acfConfig is global::ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration)
                    {
                        global::ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration isa5Device = (global::ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration)acfConfig;
                        // Takes the first connection and casts it directly. An empty Connections
                        // collection or a different connection type throws to the caller.
                        global::ZalveLia.ObviFen.DeviceManagement.Isa5Connection conn = (global::ZalveLia.ObviFen.DeviceManagement.Isa5Connection)isa5Device.Connections[0];
                        // The value returned is the string form of the first connection parameter,
                        // so the order of the connection parameters decides what comes back.
                        string ip = conn.ConnectionParameters[0].Value.ToString();
                        return ip;
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Always returns a list, which is empty when the resource is not an element, has no
        /// dictionary viewpoint, or has no variables. Each variable becomes one top-level tag;
        /// variables whose relative path starts with an underscore are left out.
        /// </summary>
        public static List<ZalveLiaTag> GetResourceTagList(IAcfResource resource)
        {
            List<ZalveLiaTag> tagList = new List<ZalveLiaTag>();
            // Tags are only built from the Dictionary Editor viewpoint, so elements without it
            // produce an empty list.
            IAcfElement res = (resource as IAcfElement);
            if (res != null)
            {


                // HasViewpoint is checked first so that GetViewpoint is only asked for a viewpoint
                // the element reports having.
                if (res.HasViewpoint(global::ZalveLia.Acf.AcfViewpoint.DictionaryEditor))
                {
                    var d = res.GetViewpoint(global::ZalveLia.Acf.AcfViewpoint.DictionaryEditor);
                    global::ZalveLia.ObviFen.Viewpoints.Dictionary.Resource viewPointResource = (global::ZalveLia.ObviFen.Viewpoints.Dictionary.Resource)d;
                    if (viewPointResource == null) return tagList;
                    // Adding 1 skips the resource's full name and one separator character. For a
                    // resource named "R1" the prefix length is 3, so the variable "R1.Speed"
                    // becomes "Speed".
                    int resourcePrefixLength = viewPointResource.FullName.Length + 1;
                    if (viewPointResource.Variables == null) return tagList;
                    for (int i = 0; i < viewPointResource.Variables.Count; i++)
                    {
                        global::ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables.VariableField v = (global::ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables.VariableField)viewPointResource.Variables[i];
                        // Each entry is cast straight to VariableField, so any other kind of entry
                        // in Variables throws.
                        string tagPath = v.FullName.Substring(resourcePrefixLength);
                        // Variables whose relative path starts with an underscore are skipped and
                        // are not added to the list.
                        if (tagPath.Substring(0, 1) == "_")
                        {
                            continue;
                        }
                        ZalveLiaTag IGTag = new ZalveLiaTag();
                        IGTag.Path = tagPath;
                        // Access rights outside Read, ReadWrite and Write fall back to Read in
                        // ConvertTagAccess.
                        IGTag.Access = ConvertTagAccess(v.AccessRights);
                        IGTag.Type = ConvertDNP3Type(v.DataType.Name);
                        // DNP3 types are checked first by exact name. Anything that maps below
                        // DNP3_Value8Time48 in enum order, including the BOOL that ConvertDNP3Type
                        // returns by default, is mapped again by the general type converter. This
                        // relies on the DNP3 values following the plain types in
                        // ZalveLiaTagDataType.
                        if (IGTag.Type<ZalveLiaTagDataType.DNP3_Value8Time48) IGTag.Type = ConvertTagType(v.DataType);
                        // STRING is the one type whose size comes from the variable's declared
                        // string size rather than from the fixed size table.
                        if (IGTag.Type == ZalveLiaTagDataType.STRING)
                        {//for type string need to get the string length, from the data type string
                            IGTag.Size = StringHelper.ToInt16(v.StringSize, 0);
                        }
                        else
                        {
                            // GetAtomicTagTypeSize returns 0 for structures, blocks and any name
                            // it does not know. Such tags get their real size from their children
                            // further down.
                            IGTag.Size = GetAtomicTagTypeSize(v.DataType);
                        }
                        IGTag.DimensionString = v.Dimension;
                        // Fills Dimensions from the dimension text. A tag without dimension text
                        // still gets an empty Dimensions list.
                        CalculateDimension(ref IGTag, IGTag.DimensionString);
                        tagList.Add(IGTag);
                        // The tag is already in the list at this point, and the block below then
                        // overwrites its Size with the laid-out total of its members.
                        global::ZalveLia.ObviFen.Viewpoints.Dictionary.Collections.VariableSubFieldCollectionBase childList = v.Children;
                        if (childList.Count > 0)
                        {
                            int childSize = 0;
                            GetTagBaseChildren(viewPointResource, childList, IGTag, out childSize);
                            // The parent's size is the running total returned by
                            // GetTagBaseChildren. For members BOOL then DINT that total is 8: one
                            // byte, padding up to offset 4, then four bytes.
                            IGTag.Size = childSize;
                        }
                    }
                }
            }
            return tagList;
        }

        /// <summary>
        /// Parses dimension text into start/end pairs. Square brackets are removed, the text is
        /// split on commas, and each piece is split at its first '.' into at most two non-empty
        /// parts.
        /// </summary>
        private static void CalculateDimension(ref ZalveLiaTag tag, string dimensionString)
        {
            tag.Dimensions = new List<ZalveLiaTagDimension>();
            if (tag == null) return;
            if (string.IsNullOrEmpty(dimensionString)) return;
            string tempString2 = dimensionString.Replace("[", "");
            tempString2 = tempString2.Replace("]", "");
            // Every comma-separated piece is handled separately, so a two-dimensional declaration
            // adds two entries to Dimensions in declaration order.
            string[] dimensions = tempString2.Split(',');
            for (int i = 0; i <= dimensions.GetUpperBound(0); i++)
            {
                string dim = dimensions[i];
                // The limit of 2 keeps any text after the first '.' together as the second part,
                // and RemoveEmptyEntries drops empty pieces.
                string[] dimParts = dim.Split(new char[] { '.' }, 2, StringSplitOptions.RemoveEmptyEntries);
                // Only pieces that give exactly two parts produce a dimension; any other piece is
                // skipped without an error.
                if (dimParts.GetUpperBound(0) == 1)
                {
                    ZalveLiaTagDimension d = new ZalveLiaTagDimension();
                    d.Start = StringHelper.ToUInt16(dimParts[0], 0);
                    d.End = StringHelper.ToUInt16(dimParts[1], 1);
                    tag.Dimensions.Add(d);
                }
            }
        }
        /// <summary>
        /// Builds a member tag for each VariableSubFieldModel in the collection and adds it to the
        /// parent's Members. It walks nested members recursively and returns through size the
        /// running byte offset after the last member. Entries of any other type are ignored.
        /// </summary>
        static void GetTagBaseChildren(global::ZalveLia.ObviFen.Viewpoints.Dictionary.Resource vpResource, global::ZalveLia.ObviFen.Viewpoints.Dictionary.Collections.VariableSubFieldCollectionBase subFieldBase, ZalveLiaTag parentTag, out int size)
        {
            size = 0;
            int childSize = 0;
            if (subFieldBase == null) return;
            if (subFieldBase.Count == 0) return;
            // Member paths are also made relative to the resource, not to the parent, so a member
            // path keeps the parent's name in front of it.
            int parentLength = vpResource.FullName.Length + 1;
            for (int i = 0; i < subFieldBase.Count; i++)
            {
                if (subFieldBase[i] is global::ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables.VariableSubFieldModel)
                {
                    global::ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables.VariableSubFieldModel child = (global::ZalveLia.ObviFen.Viewpoints.Dictionary.Customization.Variables.VariableSubFieldModel)subFieldBase[i];
                    // childSize is the running byte offset inside the parent. Each member is
                    // aligned against it before the member's size is added.
                    string childPath = child.FullName.Substring(parentLength);
                    ZalveLiaTag childtag = new ZalveLiaTag();
                    childtag.Path = childPath;
                    childtag.Access = ConvertTagAccess(child.AccessRights);
                    childtag.Type = ConvertTagType(child.DataType);
                    childtag.Size = GetAtomicTagTypeSize(child.DataType);

                    size = childtag.Size;
                    parentTag.Members.Add(childtag);
                    bool hasChildren = false;
                    global::ZalveLia.ObviFen.Viewpoints.Dictionary.Collections.VariableSubFieldCollectionBase childSubBase = null;
                    if (child.Children != null)
                    {

                        if (child.Children != null)
                        {
                            childSubBase = child.Children;
                            if (childSubBase != null)
                            {
                                if (childSubBase.Count > 0)
                                {
                                    hasChildren = true;
                                }
                            }
                        }
                    }
                    // Members that have their own sub-fields are sized by recursing. Leaf members
                    // are sized from their type or string length.
                    if (hasChildren)
                    {
                        int childTotal = 0;
                        // The recursive call fills childtag.Members and returns that nested
                        // member's laid-out size in childTotal.
                        GetTagBaseChildren(vpResource, childSubBase, childtag, out childTotal);

                        #region "size change"
                        // Only the nested structure's own total is rounded up to a multiple of 4.
                        // Example: a nested total of 5 becomes 8. The running offset is also
                        // aligned to a multiple of 4 before this total is added.
                        if (childtag.Type == ZalveLiaTagDataType.BLOCK || childtag.Type == ZalveLiaTagDataType.STRUCT)
                        {
                            //force the structure to align to the next 32 bit
                            int offsetBorders = (childSize % 4);
                            if (offsetBorders > 0)
                            {
                                childSize = childSize + (4 - offsetBorders);
                            }
                            int borders = (childTotal % 4);
                            if (borders > 0)
                            {
                                childTotal = childTotal + (4 - borders);
                            }
                        }
                        #endregion

                        // The nested member's Size is replaced by its laid-out total (rounded for
                        // STRUCT and BLOCK), and that total moves the parent's offset forward.
                        childtag.Size = childTotal;
                        childSize += childTotal;
                    }
                    else
                    {
                        // For a string member, the declared string size is stored as its Size, and
                        // the 4-byte length prefix is counted in the offset before the text
                        // itself.
                        if (childtag.Type == ZalveLiaTagDataType.STRING)
                        {
                            childtag.Size = StringHelper.ToInt16(child.StringSize, 0);
                            childSize += 4; //a string has a leading 32bit value detailing the max allowed characters
                        }
                        //force alignment to 32bit bounderies
                        if (childtag.Size > 0)
                        {
                            int alignment = 4;
                            // Plain types are aligned to their own size and strings, structures
                            // and blocks to 4. A BOOL at offset 3 stays at 3, but a DINT at offset
                            // 3 moves to 4.
                            if (childtag.Type != ZalveLiaTagDataType.STRING && childtag.Type != ZalveLiaTagDataType.STRUCT && childtag.Type != ZalveLiaTagDataType.BLOCK)
                            {
                                alignment = childtag.Size;
                            }
                            // Example for a string with string size 10 at offset 1: the prefix
                            // takes the offset to 5, alignment to 4 raises it to 8, and adding 10
                            // ends at 18.
                            int borders = (childSize % alignment);
                            if (borders > 0)
                            {
                                childSize = childSize + (alignment - borders);
                            }
                        }
                        size = childtag.Size;
                        // Members of size 0, such as unknown types, skip the alignment step and
                        // add nothing to the offset.
                        childSize += childtag.Size;
                    }
                }
            }
            // The total is not rounded here, so a parent with a single BOOL member gets size 1
            // unless a caller higher up rounds it.
            size = childSize;
        }
        /// <summary>
        /// Matches the upper-cased ToString() of the data type against IEC 61131 type names. Any
        /// name not listed is treated as STRUCT.
        /// </summary>
        private static ZalveLiaTagDataType ConvertTagType(global::ZalveLia.Acf.Control.IAcfDataType acfDataType)
        {
            switch (acfDataType.ToString().ToUpper())
            {
                case "BOOL":
                    {
                        return ZalveLiaTagDataType.BOOL;
                    }
                case "SINT":
                    {
                        return ZalveLiaTagDataType.SINT;
                    }
                case "USINT":
                    {
                        return ZalveLiaTagDataType.USINT;
                    }
                case "INT":
                    {
                        return ZalveLiaTagDataType.INT;
                    }
                case "UINT":
                    {
                        return ZalveLiaTagDataType.UINT;
                    }
                case "DINT":
                    {
                        return ZalveLiaTagDataType.DINT;
                    }
                case "UDINT":
                    {
                        return ZalveLiaTagDataType.UDINT;
                    }
                case "REAL":
                    {
                        return ZalveLiaTagDataType.REAL;
                    }
                case "TIME":
                    {
                        return ZalveLiaTagDataType.TIME;
                    }
                case "DATE":
                    {
                        return ZalveLiaTagDataType.DATE;
                    }

                case "LINT":
                    {
                        return ZalveLiaTagDataType.LINT;
                    }
                case "ULINT":
                    {
                        return ZalveLiaTagDataType.ULINT;
                    }
                case "LREAL":
                    {
                        return ZalveLiaTagDataType.LREAL;
                    }
                case "STRING":
                {
                    return ZalveLiaTagDataType.STRING;
                }
                // Some string data types report a fully qualified type name from ToString(), and
                // this case maps that name to STRING as well.
                case "ZALVELIA.ZALVELIA5.CONTROL.ISA5STRINGTYPE":
                {
                    return ZalveLiaTagDataType.STRING;
                }
                case "STRUCT":
                    {
                        return ZalveLiaTagDataType.STRUCT;
                    }
                case "BLOCK":
                    {
                        return ZalveLiaTagDataType.BLOCK;
                    }
                case "WORD":
                    {
                        return ZalveLiaTagDataType.WORD;
                    }
                case "DWORD":
                    {
                        return ZalveLiaTagDataType.DWORD;
                    }
                case "LWORD":
                    {
                        return ZalveLiaTagDataType.LWORD;
                    }
                case "BYTE":
                    {
                        return ZalveLiaTagDataType.BYTE;
                    }
                // Unknown names, including user-defined structure types, become STRUCT, which the
                // layout code aligns to 4 bytes.
                default:
                    {
                        return ZalveLiaTagDataType.STRUCT;
                    }
            }
        }

        /// <summary>
        /// Maps the ACF read/write access to the tag access enum by matching names.
        /// </summary>
        private static ZalveLiaTagAccess ConvertTagAccess(global::ZalveLia.Acf.Core.Authoring.AcfReadWriteAccess access)
        {
            switch (access)
            {
                case global::ZalveLia.Acf.Core.Authoring.AcfReadWriteAccess.Read:
                    {
                        return ZalveLiaTagAccess.Read;
                    }
                case global::ZalveLia.Acf.Core.Authoring.AcfReadWriteAccess.ReadWrite:
                    {
                        return ZalveLiaTagAccess.ReadWrite;
                    }
                case global::ZalveLia.Acf.Core.Authoring.AcfReadWriteAccess.Write:
                    {
                        return ZalveLiaTagAccess.Write;
                    }
                // Any value other than the three listed becomes Read.
                default:
                    return ZalveLiaTagAccess.Read;
            }
        }

        /// <summary>
        /// Returns the byte size of atomic IEC 61131 types, matched the same way as in
        /// ConvertTagType. It returns 0 for STRING, STRUCT, BLOCK and unknown names, whose sizes
        /// are worked out elsewhere.
        /// </summary>
        private static int GetAtomicTagTypeSize(global::ZalveLia.Acf.Control.IAcfDataType acfDataType)
        {

            switch (acfDataType.ToString().ToUpper())
            {
                case "BOOL":
                    {
                        return 1;
                    }
                case "SINT":
                    {
                        return 1;
                    }
                case "USINT":
                    {
                        return 1;
                    }
                case "INT":
                    {
                        return 2;
                    }
                case "UINT":
                    {
                        return 2;
                    }
                case "DINT":
                    {
                        return 4;
                    }
                case "UDINT":
                    {
                        return 4;
                    }
                case "REAL":
                    {
                        return 4;
                    }
                case "TIME":
                    {
                        return 4;
                    }
                case "DATE":
                    {
                        return 4;
                    }

                case "LINT":
                    {
                        return 8;
                    }
                case "ULINT":
                    {
                        return 8;
                    }
                case "WORD":
                    {
                        return 2;
                    }
                case "DWORD":
                    {
                        return 4;
                    }
                case "LWORD":
                    {
                        return 8;
                    }
                case "BYTE":
                    {
                        return 1;
                    }
                case "LREAL":
                    {
                        return 8;
                    }
                
                // A 0 here tells the layout code in GetTagBaseChildren that the member has no
                // fixed size to align.
                default:
                    {
                        return 0;
                    }
            }
        }
        /// <summary>
        /// Maps DNP3 structure type names exactly, and case-sensitively, unlike ConvertTagType,
        /// which upper-cases the name first.
        /// </summary>
        private static ZalveLiaTagDataType ConvertDNP3Type(string acfDataType)
        {
            //this is applicable for DNP3 mapping
            switch (acfDataType)
            {
                case "DNP3_Value8Time48":
                    {
                        return ZalveLiaTagDataType.DNP3_Value8Time48;
                    }
                case "DNP3_Value8Time16":
                    {
                        return ZalveLiaTagDataType.DNP3_Value8Time16;
                    }
                case "DNP3_Value2":
                    {
                        return ZalveLiaTagDataType.DNP3_Value2;
                    }
                case "DNP3_CROB":
                    {
                        return ZalveLiaTagDataType.DNP3_CROB;
                    }
                case "DNP3_PCB":
                    {
                        return ZalveLiaTagDataType.DNP3_PCB;
                    }
                case "DNP3_Status8Time48":
                    {
                        return ZalveLiaTagDataType.DNP3_Status8Time48;
                    }
                case "DNP3_Flag8Value32":
                    {
                        return ZalveLiaTagDataType.DNP3_Flag8Value32;
                    }
                case "DNP3_Flag8Value16":
                    {
                        return ZalveLiaTagDataType.DNP3_Flag8Value16;
                    }
                case "DNP3_Flag8Value32Time48":
                    {
                        return ZalveLiaTagDataType.DNP3_Flag8Value32Time48;
                    }
                case "DNP3_Flag8Value16Time48":
                    {
                        return ZalveLiaTagDataType.DNP3_Flag8Value16Time48;
                    }
                case "DNP3_Flag8ValueSingle":
                    {
                        return ZalveLiaTagDataType.DNP3_Flag8ValueSingle;
                    }
                case "DNP3_Flag8ValueDouble":
                    {
                        return ZalveLiaTagDataType.DNP3_Flag8ValueDouble;
                    }
                case "DNP3_Flag8ValueSingleTime48":
                    {
                        return ZalveLiaTagDataType.DNP3_Flag8ValueSingleTime48;
                    }
                case "DNP3_Flag8ValueDoubleTime48":
                    {
                        return ZalveLiaTagDataType.DNP3_Flag8ValueDoubleTime48;
                    }
                case "DNP3_Value32Control8":
                    {
                        return ZalveLiaTagDataType.DNP3_Value32Control8;
                    }
                case "DNP3_Value16Control8":
                    {
                        return ZalveLiaTagDataType.DNP3_Value16Control8;
                    }
                case "DNP3_ValueSingleControl8":
                    {
                        return ZalveLiaTagDataType.DNP3_ValueSingleControl8;
                    }
                case "DNP3_ValueDoubleControl8":
                    {
                        return ZalveLiaTagDataType.DNP3_ValueDoubleControl8;
                    }
                case "DNP3_AbsTime48Interval32":
                    {
                        return ZalveLiaTagDataType.DNP3_AbsTime48Interval32;
                    }
                case "DNP3_StartTime48Value32Units8":
                    {
                        return ZalveLiaTagDataType.DNP3_StartTime48Value32Units8;
                    }
                // BOOL is used as the "not a DNP3 type" result, which makes GetResourceTagList run
                // the general type converter for such variables.
                default:
                    {
                        return ZalveLiaTagDataType.BOOL;
                    }
            }
        }
    }
}
