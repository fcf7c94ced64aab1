/*
 * Node in a tree of port groups: each keeps display text, the given parameter list and its own
 * collection of child groups.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.WpfDriveViews
{
    public class PortGroupItemViewModel
    {
        public string Text { get; }
        public List<IDpiBasicParameterItem> Parameters { get; }
        /// <summary>
        /// Starts empty; being an ObservableCollection, it raises change notifications as children
        /// are added or removed.
        /// </summary>
        public ObservableCollection<PortGroupItemViewModel> Children { get; } = new ObservableCollection<PortGroupItemViewModel>();

        public PortGroupItemViewModel(string text, List<IDpiBasicParameterItem> parameters)
        {
            Text = text;
            Parameters = parameters;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
