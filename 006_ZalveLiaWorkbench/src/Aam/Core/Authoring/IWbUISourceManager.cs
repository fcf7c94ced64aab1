/*
 * A COM-visible contract with a fixed Guid that enumerates UI sources without any filter argument.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Collections.Generic;
    using System.Runtime.InteropServices;


    [ComVisibleAttribute(true)]
    [GuidAttribute("9fd428df-f98d-437d-89a5-bb99946cded2")]
    public interface IWbUISourceManager {
        IEnumerable<IWbUISource> GetUISources();

    }
}
