/*
 * Turns a loaded IGDB mapping into a tree of named tags with absolute offsets, then maps tag names
 * to offsets and back. The intended order is to set FilePath, call LoadZalveLiaDefinition to fill
 * the mapping, then call CompileTags to rebuild Tags from it. Each resource's top-level tag items
 * become roots in Tags; nested items and array elements hang below them in Members, and every tag
 * carries the offset of its parent plus its own local offset. Both lookups walk this tree
 * depth-first and return the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO.MemoryMappedFiles;
using System.IO;
using ixmeRex.Utility;
using telvoTor.Utility;

namespace ixmeRex.ZalveLia
{
    public class ZalveLiaTagSet
    {
        private string filePath = "";
        private IGDBMapping iGDBMapping;
        /// <summary>
        /// Overwritten by CompileTags for every resource that has tags, so after compiling it holds
        /// the last such resource's value, not one per tag.
        /// </summary>
        private uint zalveLiaSignature;
        private uint zalveLiaResourceVersion;
        /// <summary>
        /// Root tags only; nested and element tags are reached through each tag's Members.
        /// </summary>
        private List<ZalveLiaTag> tags;

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        public IGDBMapping IGDBMapping
        {
            get { return iGDBMapping; }
            set { iGDBMapping = value; }
        }
        public uint ZalveLiaSignature
        {
            get { return zalveLiaSignature; }
            set { zalveLiaSignature = value; }
        }
        public uint ZalveLiaResourceVersion
        {
            get { return zalveLiaResourceVersion; }
            set { zalveLiaResourceVersion = value; }
        }

        public List<ZalveLiaTag> Tags
        {
            get { return tags; }
            set { tags = value; }
        }

        public ZalveLiaTagSet()
        {
            filePath = "";
            iGDBMapping = new IGDBMapping();
            tags = new List<ZalveLiaTag>();
            zalveLiaSignature = 0;
        }

        /// <summary>
        /// Loads the tags from the IGDB Map for the current project
        /// </summary>
        /// <returns></returns>
        public bool LoadZalveLiaDefinition()
        {
            // Only the exact text "Ok" written back by the loader counts as success; the "?" seed
            // means anything the loader leaves untouched is reported as failure.
            string statusOutcome = "?";
            string loadTagsPath =  filePath;

            Console.WriteLine("LoadZalveLiaDefinition : Loading Path =  " + loadTagsPath);
            // The mapping is replaced whatever the outcome, so a failed load still changes what
            // CompileTags will read.
            iGDBMapping = IGDBManagement.LoadZalveLiaDefinition(loadTagsPath, ref statusOutcome);

            if (statusOutcome == "Ok")
            {
                return true;
            }
            else
            {
                Console.WriteLine("Loading ZalveLia Tag Failed : " + statusOutcome);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds Tags from scratch on each call, so earlier results are discarded even when it
        /// then returns false for a missing mapping or device list. Devices or resources with null
        /// collections are skipped rather than failing the whole compile.
        /// </summary>
        public bool CompileTags()
        {
            // Array of Device and it's resource tags
            // Each tag needs own parent
            tags = new List<ZalveLiaTag>();

            if (iGDBMapping == null)
            {
                return false;
            }
            if (iGDBMapping.Devices == null)
            {
                return false;
            }

            foreach (IGDBDevice dev in iGDBMapping.Devices)
            {
                if (dev.Resources == null)
                {
                    continue;
                }
                foreach (IGDBResource resource in dev.Resources)
                {
                    if (resource.Tags == null)
                    {
                        continue;
                    }
                    // eg 96638
                    zalveLiaResourceVersion = resource.Version;

                    // eg  Tag Signature="F878ADF0"
                    zalveLiaSignature = telvoTor.Utility.StringHelper.ToUInt32("0X" + resource.Signature, 0);

                    // Process each tag item
                    for (int i = 0; i < resource.Tags.Count; i++)
                    {
                        // eg <Tag Path=".Indications" Access="R" Hmi="None" T="struct" Src="def" />
                        IGDBTagItem tagItem = resource.Tags[i];
                        ProcessTagItem(tagItem, null);

                    } // for each tag
                } // for each resource

            } // fo each device
            return true;
        }

        public UInt32 GetTagVAFromTagname(string tagname)
        {
            // Returns 0 both for an empty name and for a name that matches no tag.
            if (string.IsNullOrEmpty(tagname)) return 0;
            ZalveLiaTag targetTag = GetTagFromTagname(tagname);
            if (targetTag == null) return 0;
            return targetTag.Offset;
        }

        public string GetTagnameFromTagVA(UInt32 tagVA)
        {
            // A VA of 0 is treated as unset and is not searched for, so this returns "[Undefined]"
            // even if some tag sits at offset 0.
            if (tagVA == 0) return "[Undefined]";
             ZalveLiaTag targetTag = GetTagFromVA(tagVA);
            if (targetTag == null) return "[Unresolved]";
            return targetTag.Path;
        }

        /// <summary>
        /// Matches the full compiled path, such as "Alarm.Ack" or "Arr[2].X", searching roots in
        /// order and each root's subtree before the next root.
        /// </summary>
        public ZalveLiaTag GetTagFromTagname(string tagname)
        {
            if (string.IsNullOrEmpty(tagname)) return null;
            for (int i = 0; i < tags.Count; i++)
            {
                ZalveLiaTag t = tags[i];
                ZalveLiaTag resultTag = CheckTagMemberPath(t, tagname);
                if (resultTag != null) return resultTag;
            }

            return null;
        }

        /// <summary>
        /// Several tags can share one offset: an array tag and its first element, or a struct and a
        /// member at local offset 0. The pre-order walk then returns the outermost one, e.g. for an
        /// array at 100 the array tag itself rather than its element at 100.
        /// </summary>
        public ZalveLiaTag GetTagFromVA(UInt32 tagVA)
        {
            for (int i = 0; i < tags.Count; i++)
            {
                ZalveLiaTag t = tags[i];
                ZalveLiaTag resultTag = CheckTagMemberVA(t, tagVA);
                if (resultTag != null) return resultTag;
            }
            return null;
        }

        /// <summary>
        /// Checks the tag itself before its members, which is what makes parents win over children
        /// at the same offset.
        /// </summary>
        private ZalveLiaTag CheckTagMemberVA(ZalveLiaTag parentTag, UInt32 tagVA)
        {
            if (parentTag.Offset == tagVA) return parentTag;

            for (int i = 0; i < parentTag.Members.Count; i++)
            {
                ZalveLiaTag t = parentTag.Members[i];
                ZalveLiaTag resultTag = CheckTagMemberVA(t, tagVA);
                if (resultTag != null) return resultTag;
            }

            return null;
        }

        private ZalveLiaTag CheckTagMemberPath(ZalveLiaTag parentTag, string tagpath)
        {
            if (parentTag.Path == tagpath) return parentTag;

            for (int i = 0; i < parentTag.Members.Count; i++)
            {
                ZalveLiaTag t = parentTag.Members[i];
                ZalveLiaTag resultTag = CheckTagMemberPath(t, tagpath);
                if (resultTag != null) return resultTag;
            }

            return null;
        }

        /// <summary>
        /// Recursive builder: creates the tag for one item, attaches it to the root list or to
        /// parentTag, then expands array elements and nested items below it. It must run after the
        /// parent's Offset is final, because every child's absolute offset is computed from it.
        /// </summary>
        private void ProcessTagItem(IGDBTagItem tagItem, ZalveLiaTag parentTag)
        {
            string path = tagItem.Path;

            if (parentTag == null)
            {
                // A leading dot is dropped only at the root, so ".Indications" becomes
                // "Indications"; child item paths keep their dot so that concatenation yields
                // "Indications.AlarmAck".
                if (path.Substring(0, 1) == ".")
                {
                    path = path.Substring(1);
                }
            }
            else
            {
                path = parentTag.Path + tagItem.Path;
            }

            // Create a new tag
            // SubtagItems need to be instantiated dependent on 
            // dim attribute
            ZalveLiaTag tag = new ZalveLiaTag();
            tag.Path = path;
            tag.Access = tagItem.Access;
            tag.Comment = tagItem.Comment;
            // The item's Offset is relative to its parent; Offset below turns it into an absolute
            // one by adding the parent's absolute Offset, e.g. local 8 under a parent at 100 gives
            // 108.
            tag.LocalOffset = tagItem.Offset;
            tag.Size = tagItem.Size;
            tag.Type = tagItem.Type;

            if (parentTag == null)
            {
                tag.Offset = tag.LocalOffset;
                // Added to its owner before dimensions are parsed and members built; members are
                // filled in afterwards through the same object.
                tags.Add(tag);
            }
            else
            {
                tag.Offset = tag.LocalOffset + parentTag.Offset;
                parentTag.Members.Add(tag);
            }

            // (Eg dim=""1"" )
            CalculateDimension(ref tag, tagItem.Dim);
            int tagCount = 0;

            // Is standalone
            if (tag.Dimensions.Count == 0)
            {
                tagCount = 1;
                AddTagMembers(tagItem, tag);
            }

            // Array like [0..x]
            if (tag.Dimensions.Count == 1)
            {
                // Elements are packed back to back using tagItem.Size as the size of one element.
                // Example: dim "0..3", Size 4, tag at 100 gives [0]..[3] at 100, 104, 108 and 112,
                // and the tag's Size later becomes 16.
                UInt32 offset = 0;
                tagCount = 0;
                for (int d = tag.Dimensions[0].Start; d <= tag.Dimensions[0].End; d++)
                {
                    ZalveLiaTag tagItemElement = new ZalveLiaTag();
                    // The Replace rewrites a "].[" sequence into "][", e.g. "A[1].[0]" becomes
                    // "A[1][0]".
                    tagItemElement.Path = (path + "[" + d + "]").Replace("].[", "][");
                    tagItemElement.Access = tagItem.Access;
                    tagItemElement.Comment = tagItem.Comment;
                    tagItemElement.LocalOffset = offset;
                    tagItemElement.Offset = tag.Offset + offset;
                    tagItemElement.Size = tagItem.Size;
                    tagItemElement.Type = tagItem.Type;

                    tag.Members.Add(tagItemElement);
                    // Each element gets its own copy of the nested items, so member offsets are
                    // relative to that element, e.g. "Arr[2].X" lies at element offset plus X's
                    // local offset.
                    AddTagMembers(tagItem, tagItemElement);
                    offset = offset + (UInt32)tagItem.Size;
                    tagCount = tagCount + 1;
                }
            }

            // Array like [0..x,0..y]
            if (tag.Dimensions.Count == 2)
            {
                UInt32 offset = 0;
                tagCount = 0;
                // The first dimension varies fastest: for dim "0..1,0..2" and Size 2 the order is
                // [0,0]@0, [1,0]@2, [0,1]@4, [1,1]@6, and so on, giving six elements.
                for (int d2 = tag.Dimensions[1].Start; d2 <= tag.Dimensions[1].End; d2++)
                {
                    for (int d1 = tag.Dimensions[0].Start; d1 <= tag.Dimensions[0].End; d1++)
                    {
                        ZalveLiaTag tagItemElement = new ZalveLiaTag();

                        tagItemElement.Path = (path + "[" + d1 + "," + d2 + "]").Replace("].[", "][");
                        tagItemElement.Access = tagItem.Access;
                        tagItemElement.Comment = tagItem.Comment;
                        tagItemElement.LocalOffset = offset;
                        tagItemElement.Offset = tag.Offset + offset;
                        tagItemElement.Size = tagItem.Size;
                        tagItemElement.Type = tagItem.Type;

                        tag.Members.Add(tagItemElement);
                        AddTagMembers(tagItem, tagItemElement);
                        offset = offset + (UInt32)tagItem.Size;
                        tagCount = tagCount + 1;
                    }
                }
            }

            // Array like [0..x,0..y,0..z]
            if (tag.Dimensions.Count == 3)
            {
                UInt32 offset = 0;
                tagCount = 0;
                // Same layout extended to three indices, with the first index innermost and the
                // third outermost.
                for (int d3 = tag.Dimensions[2].Start; d3 <= tag.Dimensions[2].End; d3++)
                {
                    for (int d2 = tag.Dimensions[1].Start; d2 <= tag.Dimensions[1].End; d2++)
                    {
                        for (int d1 = tag.Dimensions[0].Start; d1 <= tag.Dimensions[0].End; d1++)
                        {
                            ZalveLiaTag tagItemElement = new ZalveLiaTag();

                            tagItemElement.Path = (path + "[" + d1 + "," + d2 + "," + d3 + "]").Replace("].[", "][");
                            tagItemElement.Access = tagItem.Access;
                            tagItemElement.Comment = tagItem.Comment;
                            tagItemElement.LocalOffset = offset;
                            tagItemElement.Offset = tag.Offset + offset;
                            tagItemElement.Size = tagItem.Size;
                            tagItemElement.Type = tagItem.Type;

                            tag.Members.Add(tagItemElement);
                            AddTagMembers(tagItem, tagItemElement);
                            offset = offset + (UInt32)tagItem.Size;
                            tagCount = tagCount + 1;
                        }
                    }
                }
            }

            // Rewrites Size as the total over all elements. With four or more dimensions, or any
            // range whose Start exceeds its End, no elements are made, tagCount stays 0 and Size
            // becomes 0.
            tag.Size = (int)(tagItem.Size * (UInt32)tagCount);

            if (tag.Dimensions.Count > 0)
            {
                for (int index = 0; index < tag.Dimensions.Count; index++)
                {
                    // Produces text such as "[0.. 3][0.. 2]", with a space after each "..".
                    tag.DimensionString += "[" + tag.Dimensions[index].Start + ".. " + tag.Dimensions[index].End + "]";
                }
                tag.DimensionString = tag.DimensionString.Replace("].[", "][");
            }

        }

        // add any tag-item defintions within the tag item
        private void AddTagMembers(IGDBTagItem tagItem, ZalveLiaTag parentTag)
        {
            if (tagItem.Tags == null) return;
            if (tagItem.Tags.Count > 0)
            {
                for (int i = 0; i < tagItem.Tags.Count; i++)
                {
                    ProcessTagItem(tagItem.Tags[i], parentTag);
                }
            }
        }

        // Gets the dimensions of the tag we are a represent
        // Tags can have multiple dimension (e.g. [0..3,0..2])
        // ex dim="0..3,0..2"

        private void CalculateDimension(ref ZalveLiaTag tag, string dimensionString)
        {
            // Any dimensions left from earlier are replaced, and an empty dim leaves an empty
            // list, which ProcessTagItem treats as a single non-array tag.
            tag.Dimensions = new List<ZalveLiaTagDimension>();

            if (tag == null) return;

            if (string.IsNullOrEmpty(dimensionString)) return;

            // eg in="0..3,0..2"
            string[] allDimensions = dimensionString.Split(new char[] { ',' });

            // Process all the dimensions
            for (int i = 0; i <= allDimensions.GetUpperBound(0); i++)
            {
                // eg in="0..3"
                string dim = allDimensions[i];

                // Split up
                string[] limits = dim.Split(new char[] { '.' }, 2, StringSplitOptions.RemoveEmptyEntries);

                // Only an entry that splits into exactly two parts becomes a dimension; any other
                // entry is dropped without error, which lowers the dimension count.
                if (limits.GetUpperBound(0) == 1)
                {
                    ZalveLiaTagDimension t = new ZalveLiaTagDimension();
                    t.Start = StringHelper.ToUInt16(limits[0], 0);
                    t.End = StringHelper.ToUInt16(limits[1], 1);
                    tag.Dimensions.Add(t);
                }
            }
        }

        // searches for a given named tags such as .Indications.AlarmAck.Acknowlegde
        private ZalveLiaTag GetTagFromName(ZalveLiaTag parent, string name)
        {
            List<ZalveLiaTag> searchGroup;

            // If not specified, searh top level
            if (parent == null)
            {
                searchGroup = this.Tags;
            }
            else
            {
                // Else search it's members
                searchGroup = parent.Members;
            }

            if (searchGroup == null)
            {
                return null;
            }

            for (int i = 0; i < searchGroup.Count; i++)
            {
                if (searchGroup[i].Path == name) {
                    return searchGroup[i];
                }
            }
            return null;
        }


        // Returns a list of parents on a tag by springing thru it's path.
        // For example, a path named  "De.Des.AlarmAck.PrirityCode" will create 
        // a list of 3 parents, those parents being  "De", "De.Des", "De.Des.AlarmAck"
        private List<string> GetParentHeirarchy(string  path)
        {
            Console.WriteLine(" ");
            Console.WriteLine("GetParentHeirarchy on path : " + path);
            Console.WriteLine("-----------------------------------------------------------------------");

            List<string> listOfParents = new List<string>();
            // Returns an empty list when the path has no dot, since such a path is already a root.
            string parentVerbose = GetParentPathFromPath(path);

            if (parentVerbose == null)
            {
                return listOfParents;
            }
            
            string[] allParents = parentVerbose.Split(new char[] { '.' });
            string lastEntry = "";
            Console.WriteLine("Rank = " + allParents.GetUpperBound(0));
            // Each pass appends one more segment to the running prefix, so the list goes from
            // shortest to longest ancestor path.
            for (int i = 0 ; i <= allParents.GetUpperBound(0) ; i++)
            {
                if (i == 0)
                {
                    lastEntry = allParents[i];
                }
                else
                {
                    lastEntry = lastEntry + "." + allParents[i];
                }
                string l = lastEntry;
                listOfParents.Add(l);

            }
            return listOfParents;
        }

        // Returns the parent part of the path.
        // Eg. the parent of "De.Des.AlarmAck.PrirityCode" is "De.Des.AlarmAck"
        private string GetParentPathFromPath(string path)
        {
            // Cuts at the last dot only, so dots inside earlier segments stay in the parent part.
            int i = path.LastIndexOf('.');
            if (i < 0) return null;
            string parentPath = path.Substring(0, i);
            return parentPath;
        }

        // Gets the last entry in the parent of a named entry
        // Eg the path  "De.Des.AlarmAck.PrirityCode" would return  PriorityCode"
        private string GetLastMemberFromPath(string path)
        {
            int i = path.LastIndexOf('.');
            // A path without any dot is returned unchanged as its own last member.
            if (i < 0) return path;
            return path.Substring(i + 1);
        }


    }
}
