using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace TorvaZa.FactoryTalk.FTACommon
{
    /// <summary>
    /// Models the FLEXnet search path, consisting of Local and Server items.
    /// </summary>
    public class PathList : List<PathElement>
    {
        public PathList()
        {
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <param name="other"></param>
        public PathList(PathList other)
            : base(other)
        {
            // preserve the BaseVersion when cloning
            BaseVersion = other.BaseVersion;
        }

        public string BaseVersion { get; set; }
        /// <summary>
        /// Takes the other list's BaseVersion only when both lists are equivalent, so the version
        /// stays tied to identical content.
        /// </summary>
        public void UpdateBaseVersionFromEquivalentPathList(PathList other)
        {
            if (this.IsEquivalent(other))
            {
                this.BaseVersion = other.BaseVersion;
            }
        }
        /// <summary>
        /// Compares position by position: the order, the Selected flags and the destinations must
        /// all match. Equal but reordered lists are not equivalent.
        /// </summary>
        public bool IsEquivalent(PathList other)
        {
            // Are they equal in every way, except perhaps the timestamps?
            if (other == null)
            {
                return false;
            }
            if (this.Count != other.Count)
            {
                return false;
            }
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Selected != other[i].Selected)
                {
                    return false;
                }
                if (!this[i].EquivalentDestination(other[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsLocalPathJustDefault()
        {
            // True only when every local element is the default path and at least one exists;
            // server elements are ignored.
            bool seenDefault = false;
            foreach (PathElement element in this)
            {
                if (element is PathElementLocal)
                {
                    PathElementLocal elementLocal = (PathElementLocal)element;
                    if (elementLocal.IsLocalDefault)
                    {
                        seenDefault = true;
                    }
                    else
                    {
                        return false;
                    }
                } 
            }
            return seenDefault;
        }

        /// <summary>
        /// Changing the local path list requires a restart of FlexLM, in every way except for changing the order of some search paths.
        /// </summary>
        /// <param name="proposedPath">The new local paths that will be set</param>
        /// <returns>False if only the order of the paths changes, true otherwise</returns>
        public bool WouldRequireServerRestart(PathList proposedPath) {
            PathList local = new PathList();
            foreach (PathElement pe in this)
            {
                // Only selected local elements affect the restart decision; server changes never
                // require one.
                if (pe is PathElementLocal &&
                    pe.Selected)
                {
                    local.Add(pe);
                }
            }
            PathList proposedLocal = new PathList();
            foreach (PathElement pe in proposedPath)
            {
                if (pe is PathElementLocal &&
                    pe.Selected)
                {
                    proposedLocal.Add(pe);
                }
            }
            // After filtering, any difference in count or any path missing from the proposal means
            // a restart is needed.
            if (local.Count != proposedLocal.Count)
            {
                return true;
            }
            int i = 0;
            foreach (PathElement pe in local)
            {
                if (!proposedLocal.ContainsThisElement(pe))
                {
                    return true;
                }
                i++;
            }
            return false;
        }

        /// <summary>
        /// A subset that contains only the elements that are selected.
        /// </summary>
        public PathList Selected
        {
            get
            {
                PathList selected = new PathList();
                // The elements are shared with this list, not cloned, so changes to them show up
                // in both lists.
                selected.AddRange(FindAll(
                        delegate(PathElement path) { return path.Selected; }
                    ));
                return selected;
            }
        }

        /// <summary>
        /// A subset that contains only the elements that are not selected.
        /// </summary>
        public PathList Unselected
        {
            get
            {
                PathList unselected = new PathList();
                unselected.AddRange(FindAll(
                        delegate(PathElement path) { return !path.Selected; }
                    ));
                return unselected;
            }
        }

        /// <summary>
        /// Creates a deep copy of the PathList and all of its references.
        /// </summary>
        /// <returns>A clone of the path list object in its current state.</returns>
        public PathList Clone()
        {
            // Each element is cloned, so changing the copy never changes this list.
            PathList clonedPath = new PathList();
            clonedPath.BaseVersion = this.BaseVersion;
            this.ForEach(delegate(PathElement element)
            {
                clonedPath.Add(element.Clone());
            });

            return clonedPath;
        }

        /// <summary>
        /// Adds new PathElement objects to the collection. 
        /// Ignores hidden elements.
        /// </summary>
        /// <param name="paths">A variable set of PathElement objects.</param>
        public void Add(params PathElement[] paths)
        {
            foreach (PathElement path in paths)
            {
                // Hidden elements are silently dropped, so the hidden dongle folder never enters
                // the list through this method; it is appended only by FullPathForFLEXnet.
                if (!path.IsHiddenElement)
                {
                    base.Add(path);
                }
            }
        }

        public bool ContainsThisElement(PathElement pathElement)
        {
            foreach (PathElement p in this)
            {
                if (p.EquivalentDestination(pathElement))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The combined FLEXnet search path.
        /// </summary>
        public string FullPath
        {
            get
            {
                StringBuilder pathBuilder = new StringBuilder();
                foreach (PathElement element in this)
                {
                    if (element.Selected)
                    {
                        if (element.Text.Length > 0)
                        {
                            if (pathBuilder.Length > 0)
                            {
                                pathBuilder.Append(';');
                            }
                            // Server entries are written with a leading '@'. "27000@host" already
                            // contains one, so it is written as it is.
                            if ((element is PathElementServer) && 
                                (!element.Text.Contains("@")))
                            {
                                pathBuilder.Append('@');
                            }
                            pathBuilder.Append(element.Text);
                        }
                    }
                }
                return pathBuilder.ToString();
            }
            set
            {
                // The list is cleared first, and entries that fail validation are silently
                // dropped, so invalid input can leave the list empty. A null value throws after
                // clearing.
                this.Clear();
                foreach (string element in value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // A leading '@' marks a server, and the rest must validate as a server name.
                    if (element.StartsWith("@"))
                    {
                        if (element.Length > 1)
                        {
                            string stripped = element.Remove(0, 1);
                            PathElementServer pathElement = new PathElementServer();
                            if (pathElement.Validate(stripped) == PathElement.ValidationError.None)
                            {
                                pathElement.Text = stripped;
                                this.Add(pathElement);
                            }
                        }
                    }
                    else
                    {
                        // Without the '@' prefix, only the port@host form with a port in range is
                        // treated as a server; everything else is tried as a local path.
                        if (IsPortAtHostFormat(element))
                        {
                            PathElementServer pathElement = new PathElementServer();
                            if (pathElement.Validate(element) == PathElement.ValidationError.None)
                            {
                                pathElement.Text = element;
                                this.Add(pathElement);
                            }
                        }
                        else
                        {
                            PathElementLocal pathElement = new PathElementLocal();
                            if (pathElement.Validate(element) == PathElement.ValidationError.None)
                            {
                                pathElement.Text = element;
                                this.Add(pathElement);
                            }
                        }
                    }
                }
            }
        }

        private string AppendHiddenDongleFolder(string path)
        {
            if (path == null)
            {
                path = string.Empty;
            }
            // With an empty or blank path, only the hidden folder is used, so no leading ';'
            // appears.
            if (path.Trim().Length > 0)
            {
                return string.Format("{0};{1}", path, PathElementLocal.HiddenDongleFolder);
            }
            else
            {
                return PathElementLocal.HiddenDongleFolder;
            }
        }

        /// <summary>
        /// The combined search path with the hidden dongle folder appended.
        /// </summary>
        /// <returns>a path string ending with the hidden dongle folder</returns>
        public string FullPathForFLEXnet
        {
            get
            {
                return AppendHiddenDongleFolder(FullPath);
            }
        }

        internal List<string> LocalPathForRehost(IEnumerable<string> removablePaths)
        {
            List<string> path = new List<string>();
            foreach (PathElement element in this)
            {
                // Only selected local entries are kept; the Text of each is already cleaned.
                if ( !(element is PathElementServer) &&
                    element.Selected)
                {
                    if (element.Text.Length > 0)
                    {
                        path.Add(element.Text);
                    }
                }
            }
            // Removable paths follow the fixed local paths in the order given.
            foreach (string p in removablePaths) 
            {
                path.Add(p);
            }
            return path;
        }
        /// <summary>
        /// Create a local search path suitable only for rehosting from removable drives.
        /// We also need to save the unremovable local paths already used.
        /// </summary>
        /// <returns>the selected local paths followed by the activation folders found on removable drives</returns>
        public List<string> LocalPathForRehost()
        {
            List<string> removablePaths = new List<string>();
            foreach (DriveInfoPlus di in DriveInfoPlus.GetRemovableDrives())
            {
                String fullPathToActivations = Path.Combine(di.Name, PathElementLocal.RemovableActivationsFolder);
                // A removable drive is included only when it has an Activations folder at its
                // root.
                if (Directory.Exists(fullPathToActivations))
                {
                    removablePaths.Add(fullPathToActivations);
                }
            }
            return LocalPathForRehost(removablePaths);
        }

        private bool IsPortAtHostFormat(string elementString)
        {
            if (string.IsNullOrEmpty(elementString))
            {
                return false;
            }
            // Text containing a colon is never treated as port@host, so IPv6 forms and drive paths
            // fall through to local validation.
            if (elementString.Contains(":"))
            {
                // IPV6 colon notation
                return false;
            }

            string[] portHostPair = elementString.Split('@');
            if (portHostPair.Length != 2)
            {
                return false;
            }
            try
            {
                // NumberStyles.None rejects signs and whitespace, so "+27000" or " 27000" do not
                // count as a port.
                int port = int.Parse(portHostPair[0], NumberStyles.None);
                if (port >= PathElementServer.MinFLEXPort && port <= PathElementServer.MaxFLEXPort)
                {
                    return true;
                }
            }
            catch
            {
                // fall through to return false; no exceptions can be allowed
            }
            return false;
        }
    }
}
