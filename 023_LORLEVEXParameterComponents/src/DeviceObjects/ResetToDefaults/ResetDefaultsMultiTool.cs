using System.Windows.Media;
using System.Windows.Media.Imaging;
using LORLEVEX.Model.Core;
using LORLEVEX.ParameterComponents.DeviceObjects.PortInfo;
using LORLEVEX.ParameterComponents.Model;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;

namespace LORLEVEX.ParameterComponents.DeviceObjects.ResetToDefaults
{
    /// <summary>
    /// The Multi-Tool for resetting items to their defaults
    /// </summary>
    internal class ResetDefaultsMultiTool : NotifyPropertyChanged, IMultiTool
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResetDefaultsMultiTool"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public ResetDefaultsMultiTool(LORLEVEX.ParameterComponents.Model.ParameterListModel model)
        {
            m_model = model;

            IsEnabled = true;
            Name = Resources.ResetDefaults;
            this.Image = new BitmapImage(new System.Uri("/LORLEVEX.ParameterComponents;component/Resources/Undo_16x.png", System.UriKind.Relative));
            CustomToolTip = Resources.ResetDefaultsToolTip;
            model.Parameters.PropertyChanged += this.Parameters_PropertyChanged;
            // Called once by hand to fire the port branch; CollectionOfTools is then rebuilt again
            // on the next line.
            this.Parameters_PropertyChanged(null, new System.ComponentModel.PropertyChangedEventArgs(nameof(DeviceObjects.Parameter.Interfaces.IParameters.PortDescriptions)));

            CollectionOfTools = InitializeSubTools(model);
        }

        private void Parameters_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(DeviceObjects.Parameter.Interfaces.IParameters.PortDescriptions):
                    // A port list change replaces the whole collection, not its items, so the
                    // raise is needed for bindings to pick up the new object.
                    CollectionOfTools = InitializeSubTools(m_model);
                    RaisePropertyChanged(nameof(CollectionOfTools));
                    break;
            }
        }

        private System.Collections.Generic.ICollection<ITool> InitializeSubTools(ParameterListModel model)
        {
            var collection = new System.Collections.ObjectModel.ObservableCollection<ITool>();

            // Ports are read from the stored m_model, not the parameter, so the two must be the
            // same model.
            foreach (var port in m_model.Parameters.PortDescriptions)
            {
                collection.Add(new ResetDefaultsPortTool(port, model));
            }

            return collection;
        }


        /// <summary>
        /// Gets or sets the collection of toolbar buttons
        /// </summary>
        public ICollection<ITool> CollectionOfTools { get; set; }

        /// <summary>
        /// Gets or sets the toolbar button image
        /// </summary>
        public ImageSource Image { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this toolbar button is enabled
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the toolbar button name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The tooltip of the toolbar button
        /// </summary>
        public string CustomToolTip { get; set; }

        private ParameterListModel m_model;
    }
}
