namespace Ccw.Simulator
{
    /// <summary>
    /// Usability feature to auto set bad delay values as good.
    /// 0 means no delay, no blink output.
    /// value between 100 and 10s are effective, other values will be set as above.
    /// </summary>
    public class DelayValueBehavior : InputBaseBehavior
    {
        private const int NoDelay = 0;
        private const int MinDelay = 100;
        private const int MaxDelay = 10000;

        /// <summary>
        /// While typing, anything from 0 to 10000 is kept, so "1" survives on its way to "150".
        /// Values from 1 to 99 are only rejected on commit.
        /// </summary>
        public override string ValidateOnTextChanged(string value, string previewValue)
        {
            if (value.Length == 0)
            {
                return "0";
            }

            int convertValue;

            if (int.TryParse(value, out convertValue) && convertValue >= 0 && convertValue <= MaxDelay)
            {
                    return convertValue.ToString();
            }

            return !previewValue.Equals("") ? previewValue : "0";
        }

        /// <summary>
        /// A commit accepts only 0 or 100..10000. For example, 50 or 20000 revert to the value held
        /// at focus, or to "0" if that is empty.
        /// </summary>
        public override string ValidateOnUpdateSource(string value, string previewValue)
        {
            if (value.Length == 0)
            {
                return "0";
            }

            int convertValue;

            if (int.TryParse(value, out convertValue))
            {
                if (convertValue == NoDelay || (convertValue >= MinDelay && convertValue <= MaxDelay))
                {
                    return convertValue.ToString();
                }
            }

            return !previewValue.Equals("") ? previewValue : "0";
        }
    }
}
