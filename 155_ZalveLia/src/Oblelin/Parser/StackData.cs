namespace Oblelin.Parser
{
    /// <summary>
    /// Base type of all user data stored in parser stack entries; OnReduce returns instances of it.
    /// </summary>
    public class StackData
    {
        // Cleans up internal data if it is not also available in main data. For
        // example, if StackData contains a Vector of pointers to objects that
        // are also stored on another stack. If this special behaviour is
        // implemented in subclass then PStack cannot manipulate data by its own.
        public virtual void FinalRelease()
        {
        }
    }
}
