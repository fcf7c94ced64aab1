/*
 * An object bound to a component through Init that reports a class name.
 */
namespace ZalveLia.ObviFen.ComponentModel
{
    public interface ITypeProxy
    {
        void Init(object component);
        string GetClassName();
    }
}
