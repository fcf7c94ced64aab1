namespace NORSAREX.Enums
{
    /// <summary>A member of an enum as a selection list offers it: the value and the text shown for it.</summary>
    public class EnumItem<T> where T : struct
    {
        public EnumItem(T value)
        {
            EnumValue = value;
        }

        public T EnumValue { get; private set; }

        public string DisplayString
        {
            get { return EnumUtil<T>.GetDisplayText(EnumValue); }
        }

        public override string ToString()
        {
            return DisplayString;
        }
    }
}
