/*
 * Navigation takes any number of untyped arguments through a params array.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    
    
    public interface IWbNavigate {
        
        void NavigateTo(params object[] parameters);
    }
}
