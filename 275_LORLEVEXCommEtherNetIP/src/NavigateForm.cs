/*
 * Shows a dialog that lists devices found by a broadcast list-identity request. When the form is
 * first shown it starts the broadcast, and each reply adds a node under the tree's first root.
 * Nodes are kept in ascending IPv4 order and are labelled with the address and product name read
 * from the reply bytes. The chosen node's Tag becomes the connection path.
 */
namespace LORLEVEX.Comm.EtherNetIP
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Class for navigate form
    /// </summary>
    public partial class NavigateForm : Form
    {
        /// <summary>
        /// Owns the UDP socket used for discovery; the form's Dispose disposes it, which closes the
        /// socket.
        /// </summary>
        private Navigate m_navigator = new Navigate();
        private IPAddressComparer m_ipaddressComparer = new IPAddressComparer();

        /// <summary>
        /// Initializes a new instance of the NavigateForm class
        /// </summary>
        public NavigateForm()
        {
            this.InitializeComponent();
        }

        public string ConnectionPath
        {
            get
            {
                string connectionPath = string.Empty;
                if (this.networkTreeView.SelectedNode.Tag != null)
                {
                    connectionPath = this.networkTreeView.SelectedNode.Tag.ToString();
                }

                return connectionPath;
            }
        }

        /// <summary>
        /// Shown event handler for NavigateForm
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event arg</param>
        private void NavigateForm_Shown(object sender, EventArgs e)
        {
            this.m_navigator.SendListIdentity(this.ListIdentityHandler);
        }

        /// <summary>
        /// The handler for ListIdentity
        /// </summary>
        /// <param name="listIdentitiesResponseData">List identities response data</param>
        private void ListIdentityHandler(byte[] listIdentitiesResponseData)
        {
            // Replies arrive on the socket's callback thread, so they are re-run on the UI thread;
            // a reply that comes once the form is closing is dropped.
            if (this.InvokeRequired)
            {
                if (!this.Disposing && !this.IsDisposed)
                {
                    Action<byte[]> action = new Action<byte[]>(this.ListIdentityHandler);
                    Invoke(action, new object[] { listIdentitiesResponseData });
                }

                return;
            }

            byte[] ipaddress = new byte[4];
            // The address is read from offsets 36 to 39, and the name length is the byte at offset
            // 62, so at least 63 bytes are needed.
            if (listIdentitiesResponseData.Length > 62)
            {
                Array.Copy(listIdentitiesResponseData, 36, ipaddress, 0, 4);
                var ipAddress = new System.Net.IPAddress(ipaddress);
                string productName = ipAddress.ToString() + " - ";
                // The name starts at offset 63, so a length of 10 needs 73 bytes; a shorter reply
                // shows only the address.
                if ((listIdentitiesResponseData[62] + 63) <= listIdentitiesResponseData.Length)
                {
                    productName += System.Text.Encoding.GetEncoding(1252).GetString(listIdentitiesResponseData, 63, listIdentitiesResponseData[62]);
                }

                TreeNode treeNode = new TreeNode(productName.Trim());
                treeNode.Tag = ipAddress;

                // The first reply expands the root and selects it.
                if (this.networkTreeView.Nodes[0].Nodes.Count == 0)
                {
                    this.networkTreeView.Nodes[0].Nodes.Add(treeNode);
                    this.networkTreeView.Nodes[0].Expand();
                    this.networkTreeView.SelectedNode = this.networkTreeView.Nodes[0];
                }
                else
                {
                    int i = 0;
                    for (i = 0; i < this.networkTreeView.Nodes[0].Nodes.Count; i++)
                    {
                        // newnode < current node
                        if (this.m_ipaddressComparer.Compare((System.Net.IPAddress)this.networkTreeView.Nodes[0].Nodes[i].Tag, (System.Net.IPAddress)treeNode.Tag) > 0)
                        {
                            break;
                        }
                    }

                    this.networkTreeView.Nodes[0].Nodes.Insert(i, treeNode);
                }
            }
        }

        /// <summary>
        /// CheckedChanged event handler for useRoutePathCheckBox
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event argument</param>
        private void UseRoutePathCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.routePathGroupBox.Enabled = this.useRoutePathCheckBox.Checked;
        }

        /// <summary>
        /// DoubleClick event handler for networkTreeView
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event argument</param>
        private void NetworkTreeView_DoubleClick(object sender, EventArgs e)
        {
            // Closes the modal dialog with OK, the same result as the OK button.
            this.DialogResult = DialogResult.OK;
        }
    }
}
