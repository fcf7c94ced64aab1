/*
 * Message carrying a severity category and text, both set only by the constructor. Two messages
 * are equal only when they have exactly the same runtime type, the same category, and text that
 * matches through EqualsOrdinal. The hash combines the category number with the text's hash,
 * treating null text as zero.
 */
using TORLELIX.Utility;

namespace TORLELIX.ProjectConverter
{
    public class UpgradeMessage
    {
        public UpgradeMessage(MessageCategory category, string text)
        {
            Category = category;
            Text = text;
        }

        public MessageCategory Category { get; private set; }
        public string Text { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}: {1}", Category, Text);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals(obj as UpgradeMessage);
        }

        protected bool Equals(UpgradeMessage other)
        {
            return other != null && (Category == other.Category && Text.EqualsOrdinal(other.Text));
        }

        public override int GetHashCode()
        {
            return (int)Category ^ (Text != null ? Text.GetHashCode() : 0);
        }
    }
}
