/*
 * Shows the configuration items of the default module on a chosen port of a DPI node. Choosing a
 * port loads that module's config class into ConfigClass. Each time the control is or becomes
 * visible, the item names and descriptors are copied into CopyCatItems. PropertyChanged is then
 * raised for CopyCatItems so bindings pick up the new list. ConfigClass must already be set by a
 * port selection before the list can be filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DpiConfigTest.xaml
    /// </summary>
    public partial class DpiConfigTest : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the node constructor; PortSelect reads its Ports dictionary to find the
        /// selected port's module.
        /// </summary>
        private IDpiNode m_dpiNode;

        public DpiConfigTest()
        {
            // Starts as an empty list so bindings see no items rather than null before any port is
            // chosen.
            this.CopyCatItems = new List<Tuple<string, DpiConfigInstanceDescriptor>>();
            this.InitializeComponent();
        }

        public DpiConfigTest(IDpiNode dpiNode)
            : this()
        {
            this.m_dpiNode = dpiNode;
            this.Ports.ItemsSource = this.m_dpiNode.Ports.Keys;
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.DpiConfigTest_IsVisibleChanged);
            // Runs the handler once directly because IsVisibleChanged fires only when visibility
            // changes, not for the current state.
            this.DpiConfigTest_IsVisibleChanged(null, new DependencyPropertyChangedEventArgs());

            // A boxed byte is used so it equals the byte keys of Ports; a boxed int 0 would not
            // match any key.
            this.Ports.SelectedItem = (byte)0;
        }

        public IDpiConfigClass ConfigClass { get; private set; }

        public List<Tuple<string, DpiConfigInstanceDescriptor>> CopyCatItems { get; private set; }

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // The selected item is unboxed straight to byte, which works because the items are the
            // byte keys of Ports.
            this.ConfigClass = this.m_dpiNode.Ports[(byte)this.Ports.SelectedItem].DefaultModule.Config;
            this.DpiConfigTest_IsVisibleChanged(null, new DependencyPropertyChangedEventArgs());
        }

        private void DpiConfigTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                // A fresh list is built and swapped in, because adding to the existing List raises
                // no notification a binding could see.
                List<Tuple<string, DpiConfigInstanceDescriptor>> copyCatItemsTemp = new List<Tuple<string, DpiConfigInstanceDescriptor>>();
                foreach (IDpiConfigItem item in this.ConfigClass.Items)
                {
                    copyCatItemsTemp.Add(new Tuple<string, DpiConfigInstanceDescriptor>(item.Name, item.Descriptor));
                }

                this.CopyCatItems = copyCatItemsTemp;
                this.OnPropertyChanged("CopyCatItems");
            }
        }

        /// <summary>
        /// This sends a notification to all who are listening to the 
        /// particular property as specified by the 'name' string
        /// </summary>
        /// <param name="name">The 'name' of the property that has changed</param>
        protected virtual void OnPropertyChanged(string name)
        {
            // Copied to a local so that a subscriber removed after the null check cannot leave a
            // null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler.IsNotNull())
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The event that is to be fired to inform the model to update
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
