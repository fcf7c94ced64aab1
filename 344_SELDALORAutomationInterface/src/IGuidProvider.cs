/*
 * Declares a single-method source of Guid values for code that needs them.
 */
namespace SELDALOR.AutomationInterface
{
    using System;

    internal interface IGuidProvider
    {
        Guid GetGuid();
    }
}
