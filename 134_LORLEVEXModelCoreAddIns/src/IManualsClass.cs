/*
 * Contract for a module that lists manuals; each one is looked up by number for its file path and
 * menu text.
 */
using System;
using System.Runtime.InteropServices;

namespace LORLEVEX.Model.Core.AddIns
{
    [Guid("2AD6E144-C481-4C7F-8CD4-2961010C8DAC")]
    public interface IManualsClass : IModuleData
    {
        int NumberOfManuals { get; }

        string GetFilepath(int manualNumber);
        string GetMenuText(int manualNumber);
    }
}
