/*
 * Holds one named filter: an ID, display text and a space-free form of that text, all set only by
 * the constructor.
 */
namespace LORLEVEX.Utilities.Search
{
    public class FilterItem
    {
        public string DisplayText { get; private set; }

        public string DisplayTextWithoutSpaces { get; private set; }

        public string ID { get; private set; }

        public FilterItem(string id, string displaytext, string displayTextWithoutSpaces)
        {
            ID = id;
            DisplayText = displaytext;
            DisplayTextWithoutSpaces = displayTextWithoutSpaces;
        }
    }
}
