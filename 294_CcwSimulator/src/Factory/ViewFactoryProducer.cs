/*
 * Creates a new T on each call through its parameterless constructor; null if T isn't a
 * SimulatorViewFactory.
 */
using System;

namespace Ccw.Simulator.Factory
{
    public abstract class ViewFactoryProducer
    {
        #region Public Methods and Operators

        public static SimulatorViewFactory GetFactory<T>()
        {
            return Activator.CreateInstance<T>() as SimulatorViewFactory;
        }

        #endregion Public Methods and Operators
    }
}
