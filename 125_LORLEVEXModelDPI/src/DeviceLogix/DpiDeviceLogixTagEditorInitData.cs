/*
 * Plain data holder grouping a DeviceLogix class, a MaxTags count, a tag list and a parent window
 * value.
 */
namespace LORLEVEX.Model.DPI.DeviceLogix
{
using System.Collections.Generic;
using BasicParameters;

/// <summary>
/// Tag Editor Initial Data
/// </summary>
public class DpiDeviceLogixTagEditorInitData
{
    public IDpiDeviceLogixClass DeviceLogixClass
    {
        get;
        set;
    }

    public int MaxTags
    {
        get;
        set;
    }

    /// <summary>
    /// The list has no setter; it exists from construction, so callers fill it in place.
    /// </summary>
    public List<DpiIndirect> Tags
    {
        get;
    } = new List<DpiIndirect>();

    public int ParentWindow { get; set; }
}
}
