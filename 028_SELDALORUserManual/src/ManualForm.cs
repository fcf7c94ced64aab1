/*
 * Shows one modeless window at a time that lists the manuals as a tree. ShowManualForm creates a
 * form only when none is open, and the static FormClosed handler clears that reference so the next
 * call builds a new form. On load, the form reads a ManualList and builds the tree. Each manual's
 * first menu text becomes a root node, the remaining texts become nested nodes, and a leaf named
 * after the title holds the file path in its Tag. Double-clicking a leaf opens the file, and root
 * nodes left without children get a "not installed" suffix.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SELDALOR.UserManual.Properties;

namespace SELDALOR.UserManual
{
    public partial class ManualForm : Form
    {
        #region Static Members

        /// <summary>
        /// The single open form, or null when no form is shown.
        /// </summary>
        private static ManualForm _sManualForm;

        /// <summary>
        /// Owner from the call that created the current form; the close handler brings it back to
        /// the top.
        /// </summary>
        private static IWin32Window _sOwnerWindow;

        public static void ShowManualForm(IWin32Window owner)
        {
            // A call while a form is open does nothing and does not activate the existing window.
            if (_sManualForm == null)
            {
                _sManualForm = new ManualForm();
                _sManualForm.FormClosed += ManualForm_FormClosed;

                _sManualForm.Show(owner);
                _sOwnerWindow = owner;
            }
        }

        private static void ManualForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unhooking and clearing the reference lets the next ShowManualForm call create a
            // fresh form.
            _sManualForm.FormClosed -= ManualForm_FormClosed;
            _sManualForm = null;
            NativeMethods.BringWindowToTop(_sOwnerWindow.Handle);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a manual form dialog
        /// </summary>
        protected ManualForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void TreeViewManuals_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Folder nodes have no Tag, so the as-cast yields null for them and the method returns
            // early.
            string file = TreeViewManuals.SelectedNode.Tag as string;

            //If there is no file, this is a menu.
            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            //Making sure file exists
            if (File.Exists(file))
            {
                try
                {
                    // Opens the file with its associated application; a Win32Exception is reported
                    // as a missing-reader message.
                    Process.Start(file);
                }
                catch(Win32Exception)
                {
                    MessageBox.Show(Resources.MissingAcrobatReaderErrorText);
                }
            }
        }

        private void ManualForm_Load(object sender, EventArgs e)
        {
            // The manual list is reloaded each time a form opens, because every show creates a new
            // form.
            _mManuals = new ManualList();
            _mManuals.LoadManuals();

            LoadTreeView();
        }


        #endregion

        #region Private Methods

        private void LoadTreeView()
        {
            TreeViewManuals.Nodes.Clear();
            TreeViewManuals.BeginUpdate();

            // Roots are added first for every first menu text, even when that manual has no
            // installed file, so those roots stay empty and get the suffix later.
            AddDeviceRootNodes();

            //Go through each manual
            for (int manualNumber = 0; manualNumber < _mManuals.NumberOfManuals; manualNumber++)
            {
                // An empty path means no culture's file exists, and such a manual gets no nodes.
                if (string.IsNullOrEmpty(_mManuals.GetFilePath(manualNumber)))
                {
                    continue;
                }

                //First text should be the root
                TreeNode rootNode;
                // Node Name equals its text so ContainsKey and the indexer find existing nodes;
                // for example, {"Devices","Relays"} and {"Devices","Meters"} share one "Devices"
                // root.
                if (TreeViewManuals.Nodes.ContainsKey(_mManuals.GetMenuText(manualNumber)[0]))
                {
                    rootNode = TreeViewManuals.Nodes[_mManuals.GetMenuText(manualNumber)[0]];
                }
                else
                {
                    rootNode = new TreeNode(_mManuals.GetMenuText(manualNumber)[0])
                    {
                        Name = _mManuals.GetMenuText(manualNumber)[0]
                    };
                    TreeViewManuals.Nodes.Add(rootNode);
                }

                //From the second text add nodes until at the last one
                for (int x = 1; x < _mManuals.GetMenuText(manualNumber).Length; x++)
                {
                    if (rootNode.Nodes.ContainsKey(_mManuals.GetMenuText(manualNumber)[x]))
                    {
                        rootNode = rootNode.Nodes[_mManuals.GetMenuText(manualNumber)[x]];
                    }
                    else
                    {
                        TreeNode newRootNode = new TreeNode(_mManuals.GetMenuText(manualNumber)[x]);
                        newRootNode.Name = _mManuals.GetMenuText(manualNumber)[x];
                        rootNode.Nodes.Add(newRootNode);
                        rootNode = newRootNode;
                    }
                }

                //last node is the title and contains a link to the file.
                TreeNode nameNode = new TreeNode(_mManuals.GetTitle(manualNumber));
                // The full path in Tag marks this node as a file for the double-click handler.
                nameNode.Tag = _mManuals.GetFilePath(manualNumber);
                rootNode.Nodes.Add(nameNode);
            }

            UpdateNodeNames();

            TreeViewManuals.EndUpdate();
        }

        private void AddDeviceRootNodes()
        {
            foreach (string s in GetRootNodeNames())
            {
                if (!TreeViewManuals.Nodes.ContainsKey(s))
                {
                    TreeNode rootNode = new TreeNode(s)
                    {
                        Name = s
                    };
                    TreeViewManuals.Nodes.Add(rootNode);
                }
            }

        }

        /// <summary>
        /// Distinct first menu texts in ManualList's sorted order; null or empty menu arrays are
        /// skipped.
        /// </summary>
        private System.Collections.Generic.IEnumerable<string> GetRootNodeNames()
        {
            System.Collections.Generic.List<string> rootNodeNames = new System.Collections.Generic.List<string>();
            if (_mManuals != null)
            {
                for (int index = 0; index < _mManuals.NumberOfManuals; index++)
                {
                    string[] menuNames = _mManuals.GetMenuText(index);
                    if (menuNames != null && menuNames.Length > 0)
                    {
                        string menuName = menuNames[0];
                        if (!rootNodeNames.Contains(menuName))
                        {
                            rootNodeNames.Add(menuName);
                        }
                    }
                }
            }
            return rootNodeNames;
        }

        private void UpdateNodeNames()
        {
            foreach (TreeNode node in TreeViewManuals.Nodes)
            {
                // Only top-level nodes are checked; every added manual contributes a title leaf,
                // so zero descendants means none of that root's manuals had a file.
                if (node.GetNodeCount(true) <= 0)
                {
                    node.Text = string.Format("{0} {1}", node.Text, Resources.UserManualNotInstalledSuffixText);
                }
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Null until ManualForm_Load runs.
        /// </summary>
        private ManualList _mManuals;

        #endregion
    }
}
