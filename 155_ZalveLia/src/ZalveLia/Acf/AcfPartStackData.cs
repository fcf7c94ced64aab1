/*
 * Wraps an IAcfPart for the parse stack. The non-generic abstract base lets callers read PartType
 * without knowing T. The generic subclass supplies typeof(T) and always holds a non-null part.
 */
using System;

namespace ZalveLia.Acf
{
    using Oblelin.Parser;

    public abstract class AcfPartStackData
        : StackData
    {
        //--------------------------------------------------------------------
        // Construction:
        //--------------------------------------------------------------------

        protected AcfPartStackData()
        {
        }
        
        //--------------------------------------------------------------------
        // Properties:
        //--------------------------------------------------------------------

        protected abstract Type GetPartType();

        public Type PartType
        {
            get
            {
                return GetPartType();
            }
        }
    }

    /// <summary>
    /// PartType reports the type argument T, not the runtime type of the part. For example,
    /// AcfPartStackData&lt;IAcfPart&gt; wrapping a more derived part still reports IAcfPart.
    /// </summary>
    public class AcfPartStackData<T>
        : AcfPartStackData
        where T : IAcfPart
    {
        //--------------------------------------------------------------------
        // Construction:
        //--------------------------------------------------------------------
        
        public AcfPartStackData(T part)
        {
            // If T is a value type, this comparison is never true, so the check only guards
            // reference types.
            if (part == null)
            {
                throw new ArgumentNullException("part");
            }

            _part = part;
        }

        protected override Type GetPartType()
        {
            return typeof(T);
        }

        //--------------------------------------------------------------------
        // Properties:
        //--------------------------------------------------------------------

        public T Part
        {
            get
            {
                return _part;
            }
        }

        //--------------------------------------------------------------------
        // Fields:
        //--------------------------------------------------------------------

        private T _part;
    }
}
