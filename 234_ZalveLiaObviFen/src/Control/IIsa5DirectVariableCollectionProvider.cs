using ZalveLia.Acf;
using ZalveLia.Acf.Control;


namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// Manages the life cycle of direct variables for the container.
    /// </summary>
    public interface IIsa5DirectVariableCollectionProvider : IAcfDirectVariableCollectionProvider
    {
        /// <summary>
        /// Creates a direct variable from its text form.
        /// </summary>
        IAcfPartialDirectVariable AddNewDirectVariable(string text);

        /// <summary>
        /// Creates a direct variable from its address parts, location and size.
        /// </summary>
        IAcfPartialDirectVariable AddNewDirectVariable(uint[] address, AcfDirectVariableLocation location, AcfDirectVariableSize size);
        
        /// <summary>
        /// Removes a direct variable that this container created.
        /// </summary>
        void RemoveDirectVariable(IAcfPartialDirectVariable directVariable);
   }
}
