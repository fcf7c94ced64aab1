/*
 * Wraps a bool in a mutable reference object so several holders can share and change one flag;
 * ToString shows the inner bool.
 */
namespace NORSAREX.Base
{
    public class BoolRefType
    {
        public bool Value { get; set; }

        /// <summary>
        /// Each access builds a new instance, so changing Value on one result never alters another.
        /// </summary>
        public static BoolRefType False
        {
            get
            {
                return new BoolRefType();
            }
        }

        public static BoolRefType True
        {
            get
            {
                return new BoolRefType(true);
            }
        }

        public BoolRefType() : this(false) { }

        public BoolRefType(bool b)
        {
            Value = b;
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
