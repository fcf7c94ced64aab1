/*
 * The common base of every diagram part: a unique id, a string-keyed context dictionary for
 * attaching arbitrary data, an object handed to the properties editor, validation error messages
 * and a highlight flag, all observable through PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbDiagramElement : INotifyPropertyChanged
  {
    /// <summary>
    /// Unique Id.
    /// </summary>
    IWbDiagramId Id { get; }

    /// <summary>
    /// Context.
    /// </summary>
    IDictionary<string, object> Context { get; }

    /// <summary>
    /// Gets the property object (for the properties editor).
    /// </summary>
    object PropertyObject { get; }

    /// <summary>
    /// Gets or sets the validation errors.
    /// </summary>
    /// <value>
    /// The validation errors.
    /// </value>
    string[] Errors { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="IWbDiagramElement"/> is highlighted.
    /// </summary>
    /// <value>
    /// <c>true</c> if hilighted; otherwise, <c>false</c>.
    /// </value>
    bool Highlighted { get; set; }
  }
}
