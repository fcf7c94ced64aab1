/*
 * Base class for the simulator's view models. It raises PropertyChanged through OnPropertyChanged
 * and gives every subclass a controller model. By default that model is the static Instance; any
 * caller can replace it through the setter, but only subclasses can read it.
 */
using System.ComponentModel;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        private IControllerModel controllerModel = Micro800ControllerModel.Instance;

        public IControllerModel ControllerModel
        {
            protected get { return controllerModel; }
            set { controllerModel = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
