/*
 * Carries one value of type T on the parse stack together with a list of tokens. The value is
 * fixed at construction. Tokens starts empty and is meant to be filled in place by callers.
 */
using System.Collections.Generic;

namespace ZalveLia.Acf
{
    using Oblelin.Parser;

    public class AcfValueStackData<T>
        : StackData
    {
        //------------------------------------------------------------
        // Construction:
        //------------------------------------------------------------

        public AcfValueStackData(T value)
        {
            _value = value;
        }

        //------------------------------------------------------------
        // Properties:
        //------------------------------------------------------------

        public T Value
        {
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// The getter always returns the same list instance. readonly stops the list from being
        /// replaced, not its contents from changing.
        /// </summary>
        public List<AcfTokenStackData> Tokens
        {
            get
            {
                return _tokens;
            }
        }

        //------------------------------------------------------------
        // Fields:
        //------------------------------------------------------------

        private readonly T _value;

        private readonly List<AcfTokenStackData> _tokens = new List<AcfTokenStackData>();
    }
}
