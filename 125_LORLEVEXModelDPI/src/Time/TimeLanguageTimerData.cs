using System;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// The text (name) of one timer in the device's language.
    /// </summary>
    public class TimeLanguageTimerData : FreezableBase, IEquatable<TimeLanguageTimerData>
    {
        private string m_text = string.Empty;

        public string Text
        {
            [DebuggerStepThrough] get { return m_text; }
            set { FailIfImmutable(); m_text = value; }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new TimeLanguageTimerData { Text = Text };
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TimeLanguageTimerData);
        }

        public bool Equals(TimeLanguageTimerData other)
        {
            return other.IsNotNull() && Text == other.Text;
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Text);
        }
    }
}
