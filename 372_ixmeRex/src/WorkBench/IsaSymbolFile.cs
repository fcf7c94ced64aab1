/*
 * Reads one resource's binary IDS symbol file and turns its type and variable records into tag
 * descriptions. Load parses a fixed header and a text symbol block into typeDict and varDict,
 * filters the variables into vars, copies names and comments from the resource declarations, and
 * fills the flat tags list through FlattenTag. SaveXml writes either that flat list or a nested
 * tree built by WriteHierarchicalTag. CompileAllTags builds a separate ZalveLiaTag tree in
 * compiledTags, which the path and offset lookups search. Load must run before SaveXml or
 * CompileAllTags, and CompileAllTags must run before any lookup.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Control.Iec61131;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ixmeRex;
using ixmeRex.Utility;
using telvoTor.Utility;
using System.Xml;
using System.Windows.Forms;
using ixmeRex.ZalveLia;

namespace ixmeRex.WorkBench
{
    public class IsaSymbolFile
    {
        private string psTgtName;       // device name
        private UInt32 luRdccVers;      // compiler version used to create this symbol file
        private UInt32 luRDtaBaseCrc;   // signature
        private UInt32 luModulCrc;      // signature of last state change
        private UInt32 luParam;         // module attribute flags
        private UInt32 luModulSize;     // size of pcode file after compilation & linking, before loading
        /// <summary>
        /// Byte count of the text symbol block that Load reads right after the header strings and
        /// the 25 skipped bytes.
        /// </summary>
        private UInt32 luDataSize;
        private UInt32 luPCRNameOfs;
        private UInt32 luModNameOfs;
        private UInt32 luDataOfs;
        private UInt32 luModulCmpDate;
        private UInt32 luModulCmpVers;
        private UInt32 luModulUsVers;
        private UInt32 luTgtAutovalOfs;
        private string psResourceName;  // project/config/resource
        private string psModuleName;
        /// <summary>
        /// These three are set from the first three backslash-separated parts of psResourceName and
        /// keep their previous values when there are fewer than three parts.
        /// </summary>
        private string projectName;
        private string configName;
        private string resourceName;
        /// <summary>
        /// Copied from the resource in Load and used in both the IDS and XML file names; for
        /// example, resource 7 gives the stem IDS00701.
        /// </summary>
        private int resourceNumber;

        /// <summary>
        /// Example: compile version 3 and CRC 0x1A2B give "Ver 3, Crc 0x00001A2B".
        /// </summary>
        public String VerInfo
        {
            get
            {
                return "Ver " + luModulCmpVers.ToString() + ", Crc 0x" + luRDtaBaseCrc.ToString("X8");
            }
        }

        public uint Signature
        {
            get
            {
                // Formats the CRC as "0X" plus eight uppercase hex digits and parses that text
                // back through StringHelper.ToUInt32, passing 0 as its second argument.
                uint retval = StringHelper.ToUInt32("0X" + luRDtaBaseCrc.ToString("X8"), 0);
                return retval;
            }
        }

        public uint ResourceVersion
        {
            get
            {
                return luModulCmpVers;
            }
        }

        /// <summary>
        /// Stays empty until CompileAllTags runs, and Load does not clear it.
        /// </summary>
        public List<ZalveLiaTag> CompiledTags
        {
            get
            {
                return compiledTags;
            }
        }

        /// <summary>
        /// Keyed by the parsed Id. Records with Id 0 are never stored, and a repeated Id makes Add
        /// throw ArgumentException during Load.
        /// </summary>
        Dictionary<int, IsaType> typeDict = new Dictionary<int, IsaType>();
        Dictionary<int, IsaVar> varDict = new Dictionary<int, IsaVar>();
        /// <summary>
        /// Top-level variables left after Load's filter. Both FlattenTag and CompileTag start from
        /// these.
        /// </summary>
        List<IsaVar> vars = new List<IsaVar>();
        /// <summary>
        /// Flat leaf tags built by FlattenTag in Load. SaveXml writes them only in flat mode.
        /// </summary>
        List<IsaTag> tags = new List<IsaTag>();

        /// <summary>
        /// Root tags from CompileTag. Each holds its struct fields or array elements as Members.
        /// </summary>
        List<ZalveLiaTag> compiledTags;

        public IsaSymbolFile()
        {
            compiledTags = new List<ZalveLiaTag>();
        }

        public IsaType DerefType(int k)
        {
            // Scans every entry linearly. First throws InvalidOperationException when no stored
            // type has Id k, which includes an Id of 0 because such types are never stored.
            return typeDict.Where(x => x.Key == k).First().Value;
        }

        public void Load (IIsa5Resource isa5res, string path)
        {
            resourceNumber = isa5res.Number;
            // The file name is the resource number as three digits followed by "01"; for example,
            // path C:\X with resource 12 gives C:\X\IDS01201.
            string idsPath = path + "\\IDS" + resourceNumber.ToString ("D3") + "01";
            // All parse state is reset here, but compiledTags is not, so tags from an earlier
            // CompileAllTags stay in place.
            typeDict.Clear ();
            varDict.Clear ();
            vars.Clear ();
            tags.Clear ();

            // loading ids file
            string s;
            // BinaryReader uses UTF-8 by default, so each ReadChar consumes exactly one byte only
            // for single-byte characters.
            using (var reader = new BinaryReader (File.OpenRead (idsPath)))
            {
                // read the header, then all types and variables of the symbol block
                psTgtName = "";
                char c;
                // Fixed 16-character field. NUL characters are dropped wherever they occur, not
                // only at the end.
                for (int i = 0; i < 16; i++)
                {
                    c = reader.ReadChar();
                    if (c != '\0') psTgtName += c;
                }
                // Thirteen UInt32 header values are read in file order. BinaryReader reads them
                // little-endian.
                luRdccVers = reader.ReadUInt32();
                luRDtaBaseCrc = reader.ReadUInt32();
                luModulCrc = reader.ReadUInt32();
                luParam = reader.ReadUInt32();
                luModulSize = reader.ReadUInt32();
                luDataSize = reader.ReadUInt32();
                luPCRNameOfs = reader.ReadUInt32();
                luModNameOfs = reader.ReadUInt32();
                luDataOfs = reader.ReadUInt32();
                luModulCmpDate = reader.ReadUInt32();
                luModulCmpVers = reader.ReadUInt32();
                luModulUsVers = reader.ReadUInt32();
                luTgtAutovalOfs = reader.ReadUInt32();
                psResourceName = "";
                // NUL-terminated string of any length. A missing terminator runs to the end of the
                // file and throws EndOfStreamException.
                for (c=reader.ReadChar(); c!='\0'; c=reader.ReadChar())
                    psResourceName += c;
                // Example: "Proj\Cfg\Res" gives the project Proj, the configuration Cfg and the
                // resource Res.
                string[] resParts = psResourceName.Split('\\');
                if (resParts.Count() >= 3)
                {
                    projectName = resParts[0];
                    configName = resParts[1];
                    resourceName = resParts[2];
                }
                psModuleName = "";
                for (c=reader.ReadChar(); c!='\0'; c=reader.ReadChar())
                    psModuleName += c;
                // These 25 bytes lie between the module name and the symbol block and are not
                // interpreted.
                reader.ReadBytes(25);
                // Reads exactly luDataSize bytes and exposes them as text lines. luDataSize is
                // cast to int before the read.
                using (var symbolBlock = new StreamReader(new MemoryStream(reader.ReadBytes((int)luDataSize))))
                {
                    // first ignore all lines before [TYPE]
                    while (!symbolBlock.EndOfStream)
                    {
                        string line = symbolBlock.ReadLine();
                        // If no line starts with [TYPE], this loop consumes the whole block and
                        // the type and variable loops below read nothing.
                        if (line.StartsWith("[TYPE]"))
                            break;
                    }

                    // read remainint lines after [TYPE]
                    IsaType isaType;
                    IsaVar isaVar;
                    // Type section: runs until a line starting with [VARIABLE] or the end of the
                    // block. Lines that start with neither T nor that header are ignored.
                    while (!symbolBlock.EndOfStream)
                    {
                        s = symbolBlock.ReadLine();
                        if (s.StartsWith("[VARIABLE]"))
                            break;
                        if (s.StartsWith("T"))
                        {
                            isaType = new IsaType(s);
                            // A type with Id 0 is still parsed, and its field lines are still
                            // consumed below, but it is not stored.
                            if (isaType.Id != 0)
                                typeDict.Add(isaType.Id, isaType);
                            // type may have fields following. Parse those as well
                            // and add them to isaType.fields
                            if (isaType.Kind == IsaType.SymKind.Struct)
                            {
                                int cnt = isaType.ElementCount;
                                // Collects exactly ElementCount lines that start with F. Lines
                                // that do not start with F are read and dropped while the count is
                                // still pending.
                                while (!symbolBlock.EndOfStream && cnt > 0)
                                {
                                    s = symbolBlock.ReadLine();
                                    if (s.StartsWith("F"))
                                    {
                                        isaType.Fields.Add(new IsaField(s));
                                        cnt--;
                                    }
                                }
                            }
                        }
                    }
                    // Variable section: runs until [END] or the end of the block and keeps only
                    // lines that start with V.
                    while (!symbolBlock.EndOfStream)
                    {
                        s = symbolBlock.ReadLine();
                        // break if next section is encountered
                        if (s.StartsWith("[END]"))
                            break;
                        if (s.StartsWith("V"))
                        {
                            isaVar = new IsaVar(s);
                            if (isaVar.Id != 0)
                                varDict.Add(isaVar.Id, isaVar);
                        }
                    }
                }
            }

            // filter all variables: skip internal ones and the TRUE / FALSE constants
            vars = varDict.Values.Where(x => !x.Name.StartsWith("_") && !x.Name.Equals("TRUE") && !x.Name.Equals("FALSE") && x.Scope == 0).ToList();

            // get comments from resource for vars, types, fields
            foreach (IsaVar var in vars)
            {
                // Matches resource variable declarations by name, ignoring case. On a match, the
                // declaration's spelling replaces the parsed name and its comment is copied.
                var varDecl = ((IAcfElement)isa5res).GetCollectionsItems<IAcfVariable>().Where(x => x.Name.Equals(var.Name, StringComparison.OrdinalIgnoreCase));
                if (varDecl.Count() > 0)
                {
                    var.Name = varDecl.First().Name;
                    var.Comment = varDecl.First().Comment;
                }
            }

            // Library declarations used to find struct types by name. Only struct types and their
            // fields are matched against them.
            var dataTypesDeclarations = isa5res.Library.GetCollectionsItems<IAcfSymbolicElement>();

            foreach (IsaType type in typeDict.Values)
            {
                if (type.Kind == IsaType.SymKind.Struct)
                {
                    var typeDecl = dataTypesDeclarations.Where(x => x.Name.Equals(type.Name, StringComparison.OrdinalIgnoreCase));
                    if (typeDecl.Count() > 0)
                    {
                        type.Name = typeDecl.First().Name;
                        foreach (IsaField field in type.Fields)
                        {
                            // Field names are matched case-insensitively within the first matching
                            // type declaration. The declared spelling and comment overwrite the
                            // parsed field.
                            var fDecl = ((IAcfElement)typeDecl.First()).GetCollectionsItems<IAcfField>().Where(x => x.Name.Equals(field.Name, StringComparison.OrdinalIgnoreCase));
                            if (fDecl.Count () > 0)
                            {
                                field.Name = fDecl.First().Name;
                                field.Comment = fDecl.First().Comment;
                            }
                        }
                    }
                }
            }

            // ready to flatten all tags
            foreach (IsaVar var in vars)
            {
                // Each variable starts at offset 0 with the prefix "config.resource."; for
                // example, a variable Level in Cfg/Res yields paths beginning "Cfg.Res.Level".
                FlattenTag(isa5res, configName + "." + resourceName + ".", 0, var, tags, 0);
            }


        }

        public uint GetTagVAFromTagname(string tagname)
        {
            // Returns 0 both for a missing name and for an unknown name, and writes a line to the
            // output window. A tag whose Offset is 0 also returns 0.
            if (String.IsNullOrEmpty(tagname))
            {
                VsOutput.PrintToOutputWindow("GetTagVAFromTagname : Null Tagname", "ixmeRex");
                return 0;
            }
            ZalveLiaTag refTag = GetTagFromTagname(tagname);
            if (refTag == null)
            {
                VsOutput.PrintToOutputWindow("GetTagVAFromTagname : Tagname not found : " + tagname, "ixmeRex");
                return 0;
            }
            return refTag.Offset;
        }

        public ZalveLiaTag GetTagFromTagname(string tagname)
        {
            if (String.IsNullOrEmpty(tagname))
            {
                return null;
            }
            // Depth-first search over compiledTags in insertion order. The first tag whose full
            // Path equals tagname exactly, with case-sensitive comparison, wins.
            for (int i = 0; i < compiledTags.Count; i++)
            {
                ZalveLiaTag parentTag = compiledTags[i];
                ZalveLiaTag retval = CheckTagMemberPath(parentTag, tagname);
                if (retval != null)
                {
                    return retval;
                }
            }
            return null;
        }

        public UInt16 GetTagDataTypeSize(ZalveLiaTag refTag)
        {
            // STRING tags report their stored Size, which is the string length. Other tags report
            // the size of RawIsaType, which is the element type for arrays. Values above 65535 are
            // truncated by the cast.
            if (refTag.Type == ZalveLiaTagDataType.STRING)
            {
                return (UInt16) refTag.Size;
			}
            else
            {
                return (UInt16) refTag.RawIsaType.Size;
            }
        }

        public ZalveLiaTag GetTagFromVA(UInt32 tagVA)
        {
            // Returns the first tag in depth-first order whose Offset equals tagVA. A struct or
            // array shares its offset with its first member, so the parent is returned, not the
            // member.
            for (int i = 0; i < compiledTags.Count; i++)
            {
                ZalveLiaTag parentTag = compiledTags[i];
                ZalveLiaTag retval = CheckTagMemberVA(parentTag, tagVA);
                if (retval != null)
                {
                    return retval;
                }
            }
            return null;
        }

        public string GetTagnameFromTagVA(UInt32 tagVA)
        {
            // Offset 0 is reported as undefined before any search, so a tag at offset 0 never
            // resolves to its name here.
            if (tagVA == 0)
            {
                return "[Undefined]";
            }
            ZalveLiaTag refTag = GetTagFromVA(tagVA);
            if (refTag == null)
            {
                return "[Unresolved]";
            }
            return refTag.Path;
        }

        /// <summary>
        /// Checks the node itself before its Members, so a parent with the same Path would shadow a
        /// child.
        /// </summary>
        private ZalveLiaTag CheckTagMemberPath(ZalveLiaTag parentTag, string tagpath)
        {
            if (parentTag.Path == tagpath)
            {
                return parentTag;
            }
            for (int i = 0; i < parentTag.Members.Count; i++)
            {
                ZalveLiaTag childTag = parentTag.Members[i];
                ZalveLiaTag retval = CheckTagMemberPath(childTag, tagpath);
                if (retval != null)
                {
                    return retval;
                }
            }
            return null;
        }

        private ZalveLiaTag CheckTagMemberVA(ZalveLiaTag parentTag, UInt32 tagVA)
        {
            if (parentTag.Offset == tagVA)
            {
                return parentTag;
            }
            for (int i = 0; i < parentTag.Members.Count; i++)
            {
                ZalveLiaTag childTag = parentTag.Members[i];
                ZalveLiaTag retval = CheckTagMemberVA(childTag, tagVA);
                if (retval != null)
                {
                    return retval;
                }
            }
            return null;
        }



        public void FlattenTag (IIsa5Resource isa5res, string path, int offset,
                                object obj, List<IsaTag> list, int subStringLength)
        {
            // resolve the type, add the offset and append to path
            // if type is simple, append resolved path - offset to list
            // if struct, recursive calls for each field
            // if array, do a recursive call by element, changing the path accordingly
            IsaType type = null;
            string comment = "";
            // A variable adds its VA to the incoming offset, and a field adds its Offset relative
            // to its parent. An IsaType arrives only as an array element, whose path and absolute
            // offset the caller has already computed.
            if (obj is IsaVar)
            {
                IsaVar var = obj as IsaVar;
                path += var.Name;
                offset += var.VA;
                type = DerefType(var.TypeRef);
                comment = var.Comment;
            }
            else if (obj is IsaField)
            {
                IsaField field = obj as IsaField;
                path += field.Name;
                offset += field.Offset;
                type = DerefType(field.TypeRef);
                comment = field.Comment;
            }
            else if (obj is IsaType)
            {
                type = obj as IsaType;
            }
            else
            {
                // Objects of any other type contribute nothing to the list.
                return;
            }
            
            // Check size for padding & strings...
            int size = 0;
            // For strings, the size is the declared Length of the variable or field. For array
            // elements it is the subStringLength passed by the array branch. Otherwise the size is
            // the type's size.
            if (type.BaseType == IsaType.SymBaseType.STRING)
            {
                size = 1;
                if (obj is IsaVar)
                {
                    size = (obj as IsaVar).Length;
                }
                if (obj is IsaField)
                {
                    size = (obj as IsaField).Length;
                }
                if (obj is IsaType)
                {
                    size = subStringLength;
                }
            }
            else
            {
                size = type.Size;
            }

            // Only Simple types produce entries. Any other Kind not handled here adds nothing to
            // the flat list.
            switch (type.Kind)
            {
                case IsaType.SymKind.Simple:
                    list.Add (new IsaTag (path, offset, type, true, size, comment));
                    break;
                case IsaType.SymKind.Struct:
                    foreach (IsaField field in type.Fields)
                    {
                        // The dot joins the field name to the parent path, for example
                        // "Cfg.Res.Tank" plus ".level". The struct's absolute offset is passed on
                        // unchanged.
                        FlattenTag(isa5res, path + ".", offset, field, list, 0);
                    }
                    break;
                case IsaType.SymKind.Array:
                    // if array of string, we need to get attributes from variable to get the
                    // effective element size. if string, element size is length + 1 + padding
                    if (type.BaseType == IsaType.SymBaseType.STRING)
                    {
                        // DimList turns the array path into one path per element. Elements are
                        // laid out at increasing offsets in the order it returns them.
                        List<string> pathes = type.DimList(path);
                        int off = offset;
                        // Per-element bytes minus 3 give the string length. For example, Size 60
                        // with 3 elements gives 20 bytes per element, a length of 17 and a stride
                        // of 20. A negative result becomes 1, giving a stride of 4.
                        int elementLength = ((type.Size / type.ElementCount) - 3);
                        if (elementLength < 0)
                            elementLength = 1;
						foreach (string p in pathes)
						{
							IsaType elementType = DerefType(type.ElementRef);
							FlattenTag(isa5res, p, off, elementType, list, elementLength);
							off += elementLength + 3;
						}
                    }
                    else
                    {
                        List<string> pathes = type.DimList(path);
                        int off = offset;
                        foreach (string p in pathes)
                        {
                            IsaType elementType = DerefType(type.ElementRef);
							// For non-string elements, the stride is the element type's Size.
							// Struct elements recurse into their fields at each element's own
							// offset.
							FlattenTag(isa5res, p, off, elementType, list, 0);
                            off += elementType.Size;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes one Tag element and nests its fields inside before closing it. Offsets are the
        /// variable's VA or the field's offset relative to its parent, and an IsaType argument
        /// writes "0".
        /// </summary>
        public void WriteHierarchicalTag (string path, object tag, XmlWriter wr)
        {
            string offset = "0", comment = "";
            IsaType type = null;
            IsaVar var;
            IsaField field;
            if (tag is IsaVar)
            {
                var = tag as IsaVar;
                path += var.Name;
                offset = var.VA.ToString();
                type = DerefType(var.TypeRef);
                comment = var.Comment;
            }
            else if (tag is IsaField)
            {
                field = tag as IsaField;
                path += field.Name;
                offset = field.Offset.ToString();
                type = DerefType(field.TypeRef);
                comment = field.Comment;
            }
            else if (tag is IsaType)
            {
                type = tag as IsaType;
            }
            else
            {
                return;
            }

            wr.WriteStartElement("Tag");
            wr.WriteAttributeString("Path", path);
            wr.WriteAttributeString("Offset", offset);
            wr.WriteAttributeString("Access", "ReadWrite");
            if (comment.Length > 0)
            {
                wr.WriteAttributeString("Comment", comment);
            }
            // An array writes its Dim text and is then described by its element type. An array of
            // structs therefore lists the fields once, not once per element.
            if (type.Kind == IsaType.SymKind.Array)
            {
                wr.WriteAttributeString("Dim", type.Dim);
                type = DerefType(type.ElementRef);
            }
            if (type.Kind == IsaType.SymKind.Simple)
            {
                wr.WriteAttributeString("Type", type.Name);
                if (type.BaseType == IsaType.SymBaseType.STRING)
                {
                    // The string length comes from the variable or field being written.
                    int strLength = tag is IsaVar ? (tag as IsaVar).Length : (tag as IsaField).Length;
                    wr.WriteAttributeString("Size", strLength.ToString());
                } else
                {
                    wr.WriteAttributeString("Size", type.Size.ToString());
                }
            }
            else if (type.Kind == IsaType.SymKind.Struct)
            {
                // write complete struct: [drain_tank1.value.present_level]
                wr.WriteAttributeString("Type", "STRUCT");
                wr.WriteAttributeString("Size", type.Size.ToString());
                // Recursion writes the child Tag elements before WriteEndElement below, so fields
                // appear nested inside this struct's element.
                type.Fields.ForEach(x => WriteHierarchicalTag(".", x, wr));
            }
            else
            {
                // write Flat function blocks
                wr.WriteAttributeString("Type", "BLOCK");
                wr.WriteAttributeString("Size", type.Size.ToString());
                type.Fields.ForEach(x => WriteHierarchicalTag(".", x, wr));
            }
            wr.WriteEndElement();
        }

        /// <summary>
        /// Appends a root tag for each filtered variable. Running it again adds a second copy of
        /// every root.
        /// </summary>
        public void CompileAllTags()
        {
            foreach (IsaVar var in vars)
            {
                CompileTag("", var, null, 0);
            }
        }

        private void CompileTag(string path, object tag, ZalveLiaTag parentTag, uint arrayOffset)
        {
            // For parent tag structures, the RawIsaType member is set to the type of the field
            // prior to dereferencing, so as to preserve the type information.
            uint offset = 0;
            string comment = "";
            IsaType type = null;
            IsaVar var;
            IsaField field;
            if (tag is IsaVar)
            {
                var = tag as IsaVar;
                path += var.Name;
                // Variables use their VA as an absolute offset. Fields add their relative Offset
                // to arrayOffset, which is the parent's absolute offset. Array elements take the
                // offset computed in InitArrElements.
                offset = (uint)var.VA;
                type = DerefType(var.TypeRef);
                comment = var.Comment;
            }
            else if (tag is IsaField)
            {
                field = tag as IsaField;
                path += field.Name;
                offset = (uint) (arrayOffset + field.Offset);
                type = DerefType(field.TypeRef);
                comment = field.Comment;
            }
            else if (tag is ZalveLiaTag)
            {
                type = (tag as ZalveLiaTag).RawIsaType;
                offset = arrayOffset;
            }
            else
            {
                return;
            }
            // Only element tags created from InitArrElements arrive as an ZalveLiaTag. They reuse
            // the parent's resolved element type and skip the array and dimension handling.
            bool isArrayElement = tag is ZalveLiaTag;
            ZalveLiaTag newTag = new ZalveLiaTag();
            // An element copies the parent's already converted Type and gets its Size from the
            // element type.
            if (isArrayElement)
            {
                newTag.Type = parentTag.Type;
                newTag.Size = type.Size;
            }
            newTag.RawIsaType = type;
            newTag.Offset = offset;
            newTag.Access = ZalveLiaTagAccess.ReadWrite;
            if (tag is IsaVar || tag is IsaField)
            {
                newTag.Size = type.Size;
            }
            if (comment.Length > 0)
            {
                newTag.Comment = comment;
            }

            // A child's Path is the parent's Path plus this segment, for example "Tank" plus
            // ".level" or "Arr" plus "[2]".
            if (parentTag == null)
            {
                newTag.Path = path;
                compiledTags.Add(newTag);
            }
            else
            {
                newTag.Path = parentTag.Path + path;
                parentTag.Members.Add(newTag);
            }

            int elementCount = 1;
            if (!isArrayElement)
            {
                if (type.Kind == IsaType.SymKind.Array)
                {
                    int dsize = type.ElementCount;
                    int raw = type.Size;
                    // Example: Size 40 with ElementCount 4 gives 10 bytes per element. A remainder
                    // shows a message and returns, leaving the array tag in the tree with no
                    // element members.
                    int elementSize = raw / dsize;

                    if (raw % dsize > 0)
                    {
                        VSMessageBox.Show("Calculation of element size failed for: \r\n  " + type.Name +
                                          "\r\nTotal Size: " + raw.ToString() +
                                          "\r\n #Elements: " + dsize.ToString() +
                                          "newTag.Size % elementsCount" + (raw % dsize).ToString());
                        return;
                    }
                    // From here on the array tag describes its element type. This is why
                    // GetTagDataTypeSize returns the element size for arrays.
                    newTag.RawIsaType = DerefType(type.ElementRef);
                    newTag.Type = ConvertDataTypeStringToDataType(newTag.RawIsaType.Name);
                    CalculateDimension(ref newTag, type.Dim);
                    if (newTag.Dimensions.Count > 0)
                    {
                        UInt32 localArrayOffset = newTag.Offset;
                        string subPathRec = "";
                        // Returns the offset just past the last element. For example, 4 elements
                        // of 10 bytes starting at 100 return 140, so the array's Size is 40.
                        localArrayOffset = InitArrElements(newTag.Dimensions, subPathRec, 0, newTag, localArrayOffset, elementSize);
                        newTag.Size = (int)(localArrayOffset - newTag.Offset);
                        if (newTag.RawIsaType.BaseType == IsaType.SymBaseType.STRING)
                        {
                            // This runs after every element has been compiled, so it overrides the
                            // default string length of 1 set for elements below; 20 bytes per
                            // element gives 17.
                            foreach (ZalveLiaTag childTag in newTag.Members)
                            {
                                childTag.Size = elementSize - 3;
                            }
                        }
                    }
                    else
                    {
                        elementCount = 1;
                    }
                }
                // build the dimension string, e.g. [0..4][1..3]
                if (newTag.Dimensions.Count > 0)
                {
                    // Appends one "[start..end]" group per dimension, for example [0..4][1..3] for
                    // two dimensions.
                    for (int i = 0; i < newTag.Dimensions.Count; i++)
                    {
                        newTag.DimensionString += "[" + newTag.Dimensions[i].Start + ".." + newTag.Dimensions[i].End + "]";
                    }
                    newTag.DimensionString = newTag.DimensionString.Replace("].[", "][");
                }
            }

            // The local type still holds the array type here even for arrays. Arrays therefore
            // skip this branch and fall through to the final else.
            if (type.Kind == IsaType.SymKind.Simple)
            {
                if (!isArrayElement)
                {
                    // Enum.Parse is given the type name, and unknown names become BLOCK.
                    newTag.Type = ConvertDataTypeStringToDataType(type.Name);
                }
                if (type.BaseType == IsaType.SymBaseType.STRING)
                {
                    // Elements of string arrays keep this default until the array pass above
                    // replaces it.
                    int strLength = 1;
                    if (tag is IsaVar)
                    {
                        strLength = (tag as IsaVar).Length;
                    }
                    if (tag is IsaField)
                    {
                        strLength = (tag as IsaField).Length;
                    }
                    if (tag is IsaTag)
                    {
                        strLength = (tag as IsaTag).Size;
                    }
                    newTag.Size = strLength;
                } else
                {
                    // elementCount is 1 on every path here, so this is the type's own Size.
                    newTag.Size = type.Size * elementCount;
                }
            }
            else
            {
                if (type.Kind == IsaType.SymKind.Struct)
                {
                    if (!isArrayElement)
                    {
                        newTag.Type = ZalveLiaTagDataType.STRUCT;
                        newTag.Size = type.Size;
                    }
                    // Fields add their relative offsets to this tag's absolute offset. For an
                    // array element, that is the element's own offset.
                    arrayOffset = newTag.Offset;
                    type.Fields.ForEach(x => CompileTag(".", x, newTag, arrayOffset));
                }
                else
                {
                    if (!isArrayElement && type.Kind != IsaType.SymKind.Array)
                    {
                        // Arrays are skipped here because the array branch above already set their
                        // Type and Size.
                        newTag.Type = ZalveLiaTagDataType.BLOCK;
                        newTag.Size = type.Size;
                    }
                    arrayOffset = newTag.Offset;
                    // Non-struct, non-simple types recurse once per entry in Fields, each time
                    // with the type itself. The element branch only applies to an ZalveLiaTag, so
                    // these calls hit the final else and return at once.
                    type.Fields.ForEach(x => CompileTag(".", type, newTag, arrayOffset));
                }
            }
        }

        private UInt32 InitArrElements (List<ZalveLiaTagDimension> dims, string subPathRec, int curDim, ZalveLiaTag newTag, UInt32 localArrayOffset, int elementSize)
        {
            // The recursion visits dimensions in order, with the last dimension varying fastest.
            // For example, [0..1],[0..2] yields [0,0], [0,1], [0,2], [1,0] and so on, each
            // elementSize bytes after the previous one.
            if (curDim >= 0)
            {
                ZalveLiaTagDimension dim = dims[curDim];
                for(int j = dim.Start; j <= dim.End; j++)
                {
                    string path = subPathRec + j.ToString();
                    if (curDim < dims.Count - 1)
                    {
                        // Indices are joined with commas, and the brackets are added only at the
                        // last dimension, so element paths look like "Arr[1,2]".
                        path += ",";
                        string morePath = path;
                        localArrayOffset = InitArrElements(dims, morePath, curDim + 1, newTag, localArrayOffset, elementSize);
                    } else
                    {
                        // The array tag is passed as both the object and the parent. CompileTag
                        // therefore takes the element type from its RawIsaType and adds the
                        // element under its Members.
                        CompileTag("[" + path + "]", newTag, newTag, localArrayOffset);
                        localArrayOffset += (uint)elementSize;
                    }
                }
            }
            return localArrayOffset;
        }

        // Support for multi-dimensional arrays
        private void CalculateDimension(ref ZalveLiaTag tag, string dimensionString)
        {
            tag.Dimensions = new List<ZalveLiaTagDimension>();
            if (tag == null)
            {
                return;
            }
            if (String.IsNullOrEmpty(dimensionString))
            {
                return; // [0.. 4], [4..4], [0..10, 8..10, 2..10]
            }
            // multi-dimension array: Break into parts
            string[] parts = dimensionString.Split(',');
            // Each comma-separated part is split at dots into at most two non-empty pieces, parsed
            // by StringHelper.ToUInt16 as start and end. A part that does not give exactly two
            // pieces adds no dimension.
            for (int i = 0; i <= parts.GetUpperBound(0); i++)
            {
                var dim = parts[i];
                string[] range = dim.Split(new char[] { '.' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (range.GetUpperBound(0) == 1)
                {
                    ZalveLiaTagDimension subDim = new ZalveLiaTagDimension();
                    subDim.Start = StringHelper.ToUInt16(range[0], 0);
                    subDim.End = StringHelper.ToUInt16(range[1], 1);
                    tag.Dimensions.Add(subDim);
                }
            }
        }

        private ZalveLiaTagDataType ConvertDataTypeStringToDataType(string typeString)
        {
            try
            {
				// Enum.Parse matches the enum names case-sensitively. Any name it cannot parse,
				// including null, maps to BLOCK.
				ZalveLiaTagDataType retval = (ZalveLiaTagDataType)Enum.Parse(typeof(ZalveLiaTagDataType), typeString);
                return retval;
            } catch
            {
                return ZalveLiaTagDataType.BLOCK;
            }
        }


        public void SaveXml (string path, string extension, bool flat = false)
        {
            // save mapping as xml
            string xmlPath = path + "\\IDS" + resourceNumber.ToString("D3") + "01." + extension;
            // Dotted configuration and resource names, for example "Cfg.Res", which is the same
            // prefix FlattenTag puts in front of flat tag paths.
            string xmlPath2 = configName + "." + resourceName;
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter wr = XmlWriter.Create(xmlPath, settings))
            {
                wr.WriteStartDocument();
                wr.WriteStartElement("Mapping");
                wr.WriteAttributeString("Name", projectName);
                wr.WriteAttributeString("Version", "1");
                wr.WriteAttributeString("Kind", flat ? "Flat" : "Hierarchical");
                wr.WriteStartElement("Device");
                wr.WriteAttributeString("Name", configName);
                wr.WriteAttributeString("Target", psTgtName);
                wr.WriteStartElement("Resource");
                wr.WriteAttributeString("Name", resourceName);
                wr.WriteAttributeString("Id", resourceNumber.ToString());
                wr.WriteAttributeString("Path", xmlPath2);
                wr.WriteAttributeString("Version", luModulCmpVers.ToString());
                wr.WriteAttributeString("Signature", luRDtaBaseCrc.ToString("X8"));

                if (flat)
                {
                    // Flat mode writes the leaf list built during Load. Hierarchical mode rebuilds
                    // the nested tree from vars with a leading dot before each name.
                    foreach (IsaTag tag in tags)
                        tag.WriteXml(wr);
                } else
                {
                    foreach (IsaVar tag in vars)
                        WriteHierarchicalTag(".", tag, wr);
                }
                
                // Closes Resource, Device and Mapping, in reverse order of opening.
                wr.WriteEndElement();
                wr.WriteEndElement();
                wr.WriteEndElement();
                wr.WriteEndDocument();
            }
        }
    }
}
