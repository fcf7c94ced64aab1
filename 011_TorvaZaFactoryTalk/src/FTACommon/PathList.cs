using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections;
using System.Globalization;

namespace TorvaZa.FactoryTalk.FTACommon
{
    ///
    /// Container for a list of elements (path elements) that can be
    /// combined into a *search path (laf_path, lic_path).
    /// 
    public class PathList : List<PathElement>
    {
        ///
        /// Gets and sets the base version of this search path.
        /// 
        public string BaseVersion { get; set; }

        #region public void UpdateBaseVersionFromEquivalentPathList(PathList other)
        ///
        /// Updates the BaseVersion of this object if it is equivalent 
        /// to the passed in path
        /// 
        /// PathList to compare
        /// 
        public void UpdateBaseVersionFromEquivalentPathList(PathList other)
        {
            // BaseVersion is copied only when the lists match element by element, including the
            // Selected flags.
            if (!IsEquivalent(other)) return;
            BaseVersion = other.BaseVersion;
        }
        #endregion

        #region Constructors
        ///
        /// Initializes a new instance of the  class.
        /// 
        public PathList() : base() { }

        ///
        /// Initializes a new instance of the  class.
        /// 
        /// The other.
        /// 
        public PathList(PathList other)
            : base(other)
        {
            // The base constructor copies element references, so both lists share the same
            // PathElement objects.
            BaseVersion = other.BaseVersion;
        }
        #endregion
        #region public bool IsEquivalent(PathList other)
        ///
        /// Compares two lists of PathElements for equivalence.
        /// 
        /// Another list of PathElements.
        /// True if the path destinations and the Selected values of all 
        /// elements are the same and in the same order.
        /// 
        public bool IsEquivalent(PathList other)
        {
            if (other == null) return false;
            if (this.Count != other.Count) return false;
            for (int i = 0; i < this.Count; i++)
            {
                // Order matters: the same elements in a different order are not equivalent.
                if (this[i].Selected != other[i].Selected) return false;
                if (!this[i].EquivalentDestination(other[i])) return false;
            }
            return true;
        }
        #endregion

        #region public bool IsLocalPathJustDefault()
        ///
        /// Determines whether just the default local path is currently selected.
        /// 
        /// True if the default local path is selected and all other paths 
        /// are removed.
        /// 
        public bool IsLocalPathJustDefault()
        {
            bool localDefaultPathSelected = false;

            foreach (PathElement element in this)
            {
                // Server elements are ignored; an empty list or one with no local elements returns
                // false.
                if (element is PathElementLocal)
                {
                    if (element.IsLocalDefault)
                        localDefaultPathSelected = true;
                    else return false;  //there is a non-default path selected.. return false
                }
            }
            return localDefaultPathSelected;
        }
        #endregion

        #region public bool WouldRequireServerRestart(PathList proposedPath)
        ///
        /// Determines if the local licenses in the two paths are the same and
        /// will match in the same order.  If they do not match, this returns 
        /// true, otherwise, FALSE, meaning that no restart required.
        /// 
        /// Path being made
        /// True if the local path differs and a restart is required.
        /// 
        public bool WouldRequireServerRestart(PathList proposedPath)
        {
            // get just the selected path elements
            PathList localPathElements = new PathList();
            foreach (PathElement element in this)
            {
                // Only selected local elements affect the result, because server and unselected
                // changes need no restart.
                if (element is PathElementLocal && element.Selected)
                    localPathElements.Add(element);
            }

            // get just the selected path elements
            PathList newPathElements = new PathList();
            foreach (PathElement element in proposedPath)
            {
                if (element is PathElementLocal && element.Selected)
                    newPathElements.Add(element);
            }

            // a non-selected local path can always change on the fly
            // so we'll just worry about selected local paths
            if (localPathElements.Count != newPathElements.Count)
                return true;

            // Elements are compared pairwise by position, so reordering local folders does require
            // a restart.
            int i = 0;
            foreach (PathElement localElement in localPathElements)
            {
                if (!localElement.EquivalentDestination(newPathElements[i]))
                    return true;

                i++;
            }
            return false;
        }
        #endregion

        #region public PathList Selected...
        ///
        /// Gets the path elements that are selected (turned on).
        /// 
        public PathList Selected
        {
            get
            {
                PathList selected = new PathList();
                // The result is a new list, but it holds the same element instances, so editing an
                // element changes the original too.
                selected.AddRange(this.FindAll(path => path.Selected));
                return selected;
            }
        }
        #endregion

        #region public PathList Unselected...
        ///
        /// Gets the path elements that are NOT selected (turned off).
        /// 
        public PathList Unselected
        {
            get
            {
                PathList unselected = new PathList();
                unselected.AddRange(this.FindAll(path => !path.Selected));
                return unselected;
            }
        }
        #endregion

        #region public PathList Clone()
        ///
        /// Clones the current PathList
        /// 
        /// 
        public PathList Clone()
        {
            PathList clonedPath = new PathList();

            clonedPath.BaseVersion = this.BaseVersion;
            // Unlike the copy constructor, this deep-copies every element, and it bypasses the
            // hidden filter in Add because it calls the single-item overload.
            this.ForEach(element => { clonedPath.Add(element.Clone()); });
            return clonedPath;
        }
        #endregion

        #region public new void Add(params PathElement[] paths)
        ///
        /// Adds one or more path elements to the list.
        /// 
        /// The path elements to add.
        /// Won't add hidden elements
        /// 
        public new void Add(params PathElement[] paths)
        {
            // Hidden elements are dropped silently, which also applies to elements parsed in the
            // FullPath setter.
            foreach (PathElement element in paths)
                if (!element.IsHiddenElement)
                    base.Add(element);
        }
        #endregion

        #region ContainsThisElement
        ///
        /// Determines whether this path list insance contains this PathElement
        /// using an equivalence check
        /// 
        /// 
        /// 
        public bool ContainsThisElement(PathElement pathElement)
        {
            foreach (PathElement pe in this)
            {
                if (pe.EquivalentDestination(pathElement))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region public string FullPath {get}
        ///
        /// Gets the selected elements as a FLEXnet path (LIC_PATH, LM_LICENSE_FILE)
        /// form 
        /// Note that leading '@' are bad and removed if found.  
        /// We are converting to FTA pathing, which does not allow closed ports and stream sockets 
        /// (the "@" portion of REMOTE_PATH), so those options are invalid.
        /// 
        public string FullPath
        {
            get
            {
                StringBuilder pathBuilder = new StringBuilder();

                foreach (PathElement element in this)
                {
                    if (element.Selected && element.Text.Length > 0)
                    {
                        // For example, local "C:\Lic" plus server "host" gives "C:\Lic;@host",
                        // while "27000@host" is written unchanged.
                        if (pathBuilder.Length > 0) pathBuilder.Append(';');
                        // Server elements without a port are written in @COMPUTER form.
                        if (element is PathElementServer && !element.Text.Contains("@"))
                            pathBuilder.Append('@');

                        pathBuilder.Append(element.Text);
                    }
                }
                return pathBuilder.ToString();
            }

            set
            {
                // A null value throws after the list has already been cleared.
                this.Clear();   //if someone overrides the whole path, we don't need the preloaded path
                string[] segments = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string segment in segments)
                {
                    // A legacy "@name" entry is added as a server without its '@'; the getter puts
                    // it back on output.
                    if (segment.StartsWith("@"))
                    {
                        if (segment.Length > 1)
                        {
                            //This is a server path element that is legacy (we disallow these elements earlier
                            //but not all lci.config files will match this syntax -- some in the wild will have
                            //the form @path. We will check and see if we can save the server
                            //but strip off the leading @.  if it checks it will be added as a server path element

                            string segment1 = segment.Remove(0, 1);
                            PathElementServer serverElement = new PathElementServer();
                            // Segments that fail validation are dropped silently and do not stop
                            // parsing.
                            if (serverElement.Validate(segment1) == PathElement.ValidationError.None)
                            {
                                serverElement.Text = segment1;
                                Add(serverElement);
                            }
                        }
                    }
                    else if (IsPortAtHostFormat(segment))
                    {
                        PathElementServer serverElement = new PathElementServer();
                        if (serverElement.Validate(segment) == PathElement.ValidationError.None)
                        {
                            serverElement.Text = segment;
                            Add(serverElement);
                        }
                    }
                    else
                    {
                        PathElementLocal pathElement = new PathElementLocal();
                        if (pathElement.Validate(segment) == PathElement.ValidationError.None)
                        {
                            pathElement.Text = segment;
                            Add(pathElement);
                        }
                    }
                }
            }
        }
        #endregion
    #region AppendHiddenDongleFolder
        private string AppendHiddenDongleFolder(string path)
        {
            if (path == null)
                path = String.Empty;

            // For example, "" gives just the hidden folder, while "a;b" gives "a;b;" followed by
            // that folder.
            if (path.Trim().Length > 0)
                return String.Format("{0};{1}", path, PathElementLocal.HiddenDongleFolder);
            else
                return PathElementLocal.HiddenDongleFolder;
        }
        #endregion
    #region public string FullPathForFLEXnet...
        ///
        /// Gets the selected elements as a FLEXnet path (LIC_PATH, LM_LICENSE_FILE).
        /// So we use this to always add the hidden dongle path
        /// 
        public string FullPathForFLEXnet
        {
            get
            {
                return AppendHiddenDongleFolder(FullPath);
            }
        }
        #endregion
    #region internal List<string> LocalPathForRehost(IEnumerable<string> removablePaths)
        ///
        /// converts the list of path elements in an PathList object
        /// to a list of strings that represent the local paths.
        /// Handles two kinds of paths:
        /// a) local dir
        /// b) any removable folder passed in
        /// 
        /// 
        /// 
        internal List<string> LocalPathForRehost(IEnumerable<string> removablePaths)
        {
            List<string> pathList = new List<string>();
            //add in local dir
            foreach (PathElement element in this)
            {
                // This takes any non-server element, not only PathElementLocal, so long as it is
                // selected and has text.
                if (!(element is PathElementServer) && element.Selected && element.Text.Length > 0)
                {
                    pathList.Add(element.Text);
                }
            }
            foreach (string removablePath in removablePaths)
                pathList.Add(removablePath);
            
            return pathList;
        }
        #endregion
    #region public List<string> LocalPathForRehost()
        ///
        /// converts the list of path elements in an PathList object
        /// to a list of strings that represent the local paths.
        /// Handles two kinds of paths:
        /// a) local dir
        /// b) the activations folder on each removable drive
        /// 
        /// 
        /// 
        public List<string> LocalPathForRehost()
        {
            List<string> removablePaths = new List<string>();
            
            //add removable paths
            IEnumerable<DriveInfoPlus> drives = DriveInfoPlus.GetRemovableDrives();

            foreach (DriveInfoPlus drive in drives)
            {
                // Only drives that already have an "Activations" folder are included; the folder
                // is not created.
                string foldername = Path.Combine(drive.Name, "Activations");
                if (Directory.Exists(foldername))
                    removablePaths.Add(foldername);
            }

            return LocalPathForRehost(removablePaths);
         }
        #endregion
    #region private bool IsPortAtHostFormat(string elementString)
        private bool IsPortAtHostFormat(string elementString)
        {
            //FTA does not want paths without any @ symbols in them.
            //they also do not like ':' 
            if (String.IsNullOrEmpty(elementString))
                return false;

            if (elementString.Contains(":"))
                return false;

            string[] splitparts = elementString.Split(new char[] { '@' });
            if (splitparts.Length != 2)
                return false;

            try
            {
                // NumberStyles.None rejects signs, spaces and separators, so "+27000@h" and "
                // 27000@h" do not match.
                int port = int.Parse(splitparts[0], System.Globalization.NumberStyles.None);
                if (port >= PathElementServer.MinFLEXPort && port <= PathElementServer.MaxFLEXPort)
                    return true;
            }
            catch
            {}

            return false;
        }
        #endregion
    }
}
