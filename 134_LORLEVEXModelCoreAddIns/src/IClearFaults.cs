namespace LORLEVEX.Model.Core.AddIns
{
    /// <summary>
    /// Marks a device's clear-faults command, so add-ins can find it among the device's values.
    /// </summary>
    public interface IClearFaults
    {
    }
}
