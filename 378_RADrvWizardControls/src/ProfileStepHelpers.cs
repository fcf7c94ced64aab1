using System;

namespace RADrvWizardControls
{
    /// <summary>Where a property stands among the columns of a step summary.</summary>
    public class DisplayIndexAttribute : Attribute
    {
        public DisplayIndexAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    /// <summary>Two values of a type, as a range (First to Second).</summary>
    public class Pair<T> where T : new()
    {
        public T First;
        public T Second;

        public Pair()
        {
            First = new T();
            Second = new T();
        }

        public Pair(T first, T second)
        {
            First = first;
            Second = second;
        }
    }
}
