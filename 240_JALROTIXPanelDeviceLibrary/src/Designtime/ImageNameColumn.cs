using JALROTIX.PVcGlobalDataService.Interfaces;
using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>
    /// ImageNameColumn extends DataGridViewColumn.
    /// Mainly used for image name editing of PVccontrol in grid view.
    /// </summary>
    class ImageNameColumn : DataGridViewColumn
    {
        /// <summary>
        /// The default template is an ImageNameCell.
        /// </summary>
        public ImageNameColumn()
            : base(new ImageNameCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Ensure that the cell used for the template is a ImageCell.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(ImageNameCell)))
                {
                    // Only a non-null template is type-checked. Null goes straight to the base
                    // setter.
                    throw new System.InvalidCastException("Must be a ColorPicker");
                }
                base.CellTemplate = value;
            }
        }

        public IPVcGlobalDataService GlobalDataService 
        { 
            get;

            set;
        }
    }
}
