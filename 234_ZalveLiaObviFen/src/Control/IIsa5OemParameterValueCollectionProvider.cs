/*
 * Holds parameter values for an element such as an I/O device instance. It can create a value
 * empty, or from a parameter, a default flag and a value.
 */
using System;
using ZalveLia.Acf;


namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5OemParameterValueCollectionProvider : IAcfCollectionProvider
    {

        IAcfCollection<IIsa5OemParameterValue> OemParameterValues { get; }

        IIsa5OemParameterValue CreateOemParameterValue();
        IIsa5OemParameterValue AddNewOemParameterValue(IIsa5OemParameter parameter, bool defaultValue, string value);


        #region deprecated

        /// <summary>
        /// Has the same arguments as AddNewOemParameterValue, which replaces it. It overloads the
        /// empty CreateOemParameterValue, so the argument list is what selects it.
        /// </summary>
        [Obsolete("Redundant with AddNewOemParameterValue()")]
        IIsa5OemParameterValue CreateOemParameterValue(IIsa5OemParameter parameter, bool defaultValue, string value);

        #endregion
    }
}
