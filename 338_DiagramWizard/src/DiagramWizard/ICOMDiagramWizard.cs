using System.Runtime.InteropServices;

namespace DiagramWizard
{
    /// <summary>
    /// What a native host asks of the diagram wizard besides ICOMWizard: whether a port has
    /// diagrams, which port the viewer opens on, and a suffix for its title.
    /// </summary>
    [Guid("60BA0D56-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface ICOMDiagramWizard
    {
        int GetPortHasDiagrams(int nPortNumber, out bool bHasDiagrams);

        int SetActivePort(int nPortNumber);

        int SetTitleSuffix(string strTitleSuffix);
    }
}
