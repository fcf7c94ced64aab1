namespace ZalveLia.ObviFen.Control.Imperative
{
    /// <summary>
    /// Defines ma identifier max generator with a unique identifier.
    /// </summary>
    public interface IIsa5IdMaxGenerator : ZalveLia.Acf.IAcfElement
    {
        /// <summary>
        /// Gets a value indicating whether can generate the unique identifier.
        /// </summary>
        /// <value>true if can generate the unique identifier; false otherwise.</value>
        bool HasIdMax { get; }

        /// <summary>
        /// Method call to generate the unique Id Max. 
        /// </summary> 
        /// <returns>The unique id.</returns>
        int GenerateIdMax();

        /// <summary>
        /// Provides access to get the unique Id Max.
        /// </summary> 
        int IdMax { get; }
    }
}
