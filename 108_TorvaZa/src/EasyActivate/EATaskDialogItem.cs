/*
 * Holds an immutable headline and optional description for one EATaskDialog row; a null or empty
 * description gives a single-line row.
 */
namespace TorvaZa.EasyActivate
{
    public class EATaskDialogItem
    {
        private string text;
        private string description;

        public string Text
        {
            get { return this.text; }
        }

        public string Description
        {
            get { return this.description; }
        }

        public EATaskDialogItem(string text, string description)
        {
            this.text = text;
            this.description = description;
        }
    }
}
