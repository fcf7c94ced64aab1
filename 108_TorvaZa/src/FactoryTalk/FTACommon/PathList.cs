/*
 * Ordered activation path list of local and server entries that converts to and from a
 * semicolon-separated string. The FullPath setter parses each segment into a PathElementServer
 * (leading "@" or port@host form) or a PathElementLocal and keeps only those that validate; the
 * getter writes the selected entries back. The hiding Add overload drops the hidden dongle folder,
 * and FullPathForFLEXnet appends that folder at the end instead. Comparison helpers check whether
 * two lists point to the same places with the same selections. LocalPathForRehost combines
 * selected local paths with existing Activations folders on removable drives.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TorvaZa.FactoryTalk.FTACommon
{
    public class PathList : List<PathElement>
    {
        /// <summary>
        /// The copy constructor and Clone carry this value along;
        /// UpdateBaseVersionFromEquivalentPathList copies it from another list only when
        /// IsEquivalent holds.
        /// </summary>
        public string BaseVersion { get; set; }

        public void UpdateBaseVersionFromEquivalentPathList(PathList other)
        {
            if (other == null || !IsEquivalent(other))
                return;

            BaseVersion = other.BaseVersion;
        }

        // Constructors
        public PathList() { }
        /// <summary>
        /// Copies the element references, not the elements themselves, whereas Clone copies each
        /// element.
        /// </summary>
        public PathList(PathList other)
            : base(other)
        {
            BaseVersion = other.BaseVersion;
        }

        /// <summary>
        /// Equivalent means the same count and, index by index, the same Selected flag and an
        /// equivalent destination. Order matters, so [A, B] and [B, A] are not equivalent, while
        /// two empty lists are.
        /// </summary>
        public bool IsEquivalent(PathList other)
        {
            if (null == other)
            {
                return false;                       // Can't be equivalent if comparing against null
            }

            // Const: special case (empty path) means the lists are same size, but contain no elements
            if (Count != other.Count)
            {
                return false;                       // Quick test for trivially equivalent.
            }

            for (int i = 0; i < Count; i++) // Paths are equivalent if the just named dirs are equiv.
            {
                if (this[i].Selected != other[i].Selected)
                {
                    return false;                   // Selection must match at every index
                }
                if (!(this[i].EquivalentDestination(other[i])))
                {
                    return false;                   // Named destinations must match
                }
            }
            return true;
        }

        /// <summary>
        /// True only when at least one local element exists and every local element is the default
        /// folder; server elements are ignored. An empty list, or one holding only servers, gives
        /// false.
        /// </summary>
        public bool IsLocalPathJustDefault()
        {
            bool hasElement = false;

            foreach (var element in this)
            {
                if (!(element is PathElementLocal))
                    continue;

                if (element.IsLocalDefault)
                    hasElement = true;
                else
                    return false;
            }

            return hasElement;
        }

        /// <summary>
        /// Compares only the selected local elements of both lists, in order. A difference in count
        /// or destination returns true, while changes to server or unselected entries return false.
        /// proposedPath must not be null.
        /// </summary>
        public bool WouldRequireServerRestart(PathList proposedPath)
        {
            // Don't include network paths
            PathList localPaths = new PathList();
            foreach (PathElement pathElement in this)
            {
                // This goes through the hiding Add, so an element for the hidden dongle folder is
                // left out of the comparison.
                if (pathElement is PathElementLocal && pathElement.Selected)
                    localPaths.Add(pathElement);
            }

            // Don't include network paths
            PathList localProposedPaths = new PathList();
            foreach (PathElement pathElement in proposedPath)
            {
                if (pathElement is PathElementLocal && pathElement.Selected)
                    localProposedPaths.Add(pathElement);
            }

            if (localPaths.Count != localProposedPaths.Count)
                return true;

            int i = 0;
            foreach (PathElement pathElement in localPaths)
            {
                if (!pathElement.EquivalentDestination(localProposedPaths[i]))
                    return true;

                i++;
            }

            return false;
        }

        /// <summary>
        /// A subset of this activation path that includes only selected paths
        /// </summary>
        public PathList Selected
        {
            // Returns a new list that shares the element instances; BaseVersion is not copied.
            get
            {
                var selected = new PathList();
                selected.AddRange(FindAll(x => x.Selected));
                return selected;
            }
        }

        public PathList Unselected
        {
            get
            {
                var unselected = new PathList();
                unselected.AddRange(FindAll(x => x.Selected == false));
                return unselected;
            }
        }

        /// <summary>
        /// Deep copy: each element's Clone is called, so changing Selected on the copy leaves this
        /// list alone. Elements go through the hiding Add, so hidden-folder elements are not
        /// copied.
        /// </summary>
        public PathList Clone()
        {
            var clonedPath = new PathList();
            clonedPath.BaseVersion = BaseVersion;
            this.ForEach(element => clonedPath.Add(element.Clone()));
            return clonedPath;
        }

        // this wrapper must be used to suppress UI visibility of the hidden dongle folder
        public new void Add(params PathElement[] paths)
        {
            foreach (PathElement path in paths)
            {
                if (!path.IsHiddenElement)
                    base.Add(path);
            }
        }

        /// <summary>
        /// Uses each element's EquivalentDestination, so a local element never matches a server
        /// element; Selected is not considered.
        /// </summary>
        public bool ContainsThisElement(PathElement pathElement)
        {
            foreach (PathElement se in this)
            {
                if (se.EquivalentDestination(pathElement))
                {
                    return true;
                }
            }
            return false;
        }

        public string FullPath
        {
            set
            {
                // Setting replaces the whole contents, and segments that fail validation are
                // dropped without notice.
                Clear();

                // For "@host1;1700@srv;;d:\act", each entry that validates becomes a server
                // "host1", a server "1700@srv" and a local "d:\act"; the empty segment is removed.
                string[] rawpath = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string element in rawpath)
                {
                    if (element.StartsWith("@"))
                    {
                        if (element.Length > 1)
                        {
                            string addstring = element.Remove(0, 1);
                            var pathElement = new PathElementServer();
                            if (pathElement.Validate(addstring) == PathElement.ValidationError.None)
                            {
                                pathElement.Text = addstring;
                                Add(pathElement);
                            }
                        }
                    }
                    else if (IsPortAtHostFormat(element))
                    {
                        PathElementServer serverElement = new PathElementServer();
                        // The element text is in the port-at-address format
                        if (serverElement.Validate(element) == PathElement.ValidationError.None)
                        {
                            serverElement.Text = element;
                            Add(serverElement);
                        }
                    }
                    else
                    {
                        // Add here is the hiding overload, so a segment naming the hidden dongle
                        // folder is not kept.
                        var pathElement = new PathElementLocal();
                        if (pathElement.Validate(element) == PathElement.ValidationError.None)
                        {
                            // Text is set only after validation because the setter runs
                            // LocalClean, which throws on an invalid path.
                            pathElement.Text = element;
                            Add(pathElement);
                        }
                    }
                }
            }

            // Joins selected, non-empty entries with ';', prefixing '@' to server text that has no
            // '@'. A server "host1" is written as "@host1", while "1700@srv" is written unchanged.
            get
            {
                StringBuilder path = new StringBuilder();
                foreach (PathElement element in this)
                {
                    if (element.Selected && element.Text.Length > 0)
                    {
                        if (path.Length > 0)
                            path.Append(';');

                        if ((element is PathElementServer) && (!element.Text.Contains("@")))
                            path.Append('@');

                        path.Append(element.Text);
                    }
                }
                return path.ToString();
            }
        }

        private string AppendHiddenDongleFolder(string path)
        {
            if (path == null)
                path = string.Empty;

            if (path.Trim().Length > 0)
                return string.Format("{0};{1}", path, PathElementLocal.HiddenDongleFolder);

            return PathElementLocal.HiddenDongleFolder;
        }

        /// <summary>
        /// Puts the hidden folder last in the returned string, even though Add keeps it out of the
        /// list itself.
        /// </summary>
        public string FullPathForFLEXnet
        {
            get
            {
                return AppendHiddenDongleFolder(FullPath);
            }
        }

        /// <summary>
        /// Returns the selected, non-empty local entries in list order, followed by the given
        /// removable paths; server entries are skipped.
        /// </summary>
        internal List<string> LocalPathForRehost(IEnumerable<string> removablePaths)
        {
            var pathList = new List<string>();

            foreach (PathElement element in this)
            {
                if ((element is PathElementServer) || !element.Selected || (element.Text.Length <= 0))
                {
                    continue;
                }
                pathList.Add(element.Text);
            }

            foreach (string removablePath in removablePaths)
            {
                pathList.Add(removablePath);
            }

            return pathList;
        }
        /// <summary>
        /// Returns local paths only with subfolder 'Activations' added for removable drives, i.e. <drive>:\Activations
        /// </summary>
        /// <returns>List of local paths for rehost paramenter.</returns>
        public List<string> LocalPathForRehost()
        {
            var removableDrives = new List<string>();

            // Each call runs a fresh WMI drive scan, and only Activations folders that already
            // exist on a removable drive are included.
            foreach (var drive in DriveInfoPlus.GetRemovableDrives())
            {
                string potentialActivationFolder = Path.Combine(drive.Name, PathElementLocal.RemovableActivationsFolder);

                if (Directory.Exists(potentialActivationFolder))
                {
                    removableDrives.Add(potentialActivationFolder);
                }
            }

            return LocalPathForRehost(removableDrives);
        }

        /// <summary>
        /// Accepts port@host text with a decimal port from MinFLEXPort to MaxFLEXPort inclusive and
        /// no ':' anywhere. "27000@srv" passes, "80@srv" is out of range, "27000@srv@x" has three
        /// tokens, and "+27000@srv" fails because NumberStyles.None allows digits only.
        /// </summary>
        private bool IsPortAtHostFormat(string elementString)
        {
            if (string.IsNullOrEmpty(elementString))
                return false;

            // The port@host format has exactly one else one and only one "@"
            if (elementString.Contains(":"))
                return false;

            string[] tokens = elementString.Split('@');

            if (tokens.Length != 2)
                return false;

            // The first token is the port
            try
            {
                // Format errors and overflow both land in the catch and give false.
                int number = Int32.Parse(tokens[0], System.Globalization.NumberStyles.None);
                if ((number >= PathElementServer.MinFLEXPort) && (number <= PathElementServer.MaxFLEXPort))
                    return true;
            }
            catch
            {
            }

            return false;
        }
    }
}
