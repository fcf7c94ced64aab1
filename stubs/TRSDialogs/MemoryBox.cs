// Stand-in for the MemoryBox dialog of the TRSDialogs control library, which no package registry
// serves: a Yes / Yes to all / No / No to all question box that remembers a "to all" answer and
// gives it back on later calls without showing itself again.
using System.Drawing;
using System.Windows.Forms;

namespace TRSDialogs
{
    /// <summary>The answer of a MemoryBox.</summary>
    public enum MemoryBoxResult
    {
        None,
        Yes,
        YesToAll,
        No,
        NoToAll
    }

    /// <summary>A question box that remembers a "to all" answer.</summary>
    public class MemoryBox
    {
        private MemoryBoxResult remembered = MemoryBoxResult.None;

        /// <summary>The caption of the box.</summary>
        public string Text { get; set; }

        /// <summary>The question shown in the box.</summary>
        public string LabelText { get; set; }

        /// <summary>Forgets a remembered "to all" answer.</summary>
        public void Reset()
        {
            remembered = MemoryBoxResult.None;
        }

        /// <summary>Asks the question, unless a "to all" answer was given before.</summary>
        public MemoryBoxResult ShowMemoryDialog()
        {
            if (remembered != MemoryBoxResult.None)
            {
                return remembered;
            }
            MemoryBoxResult result = MemoryBoxResult.No;
            using (var form = new Form { Text = Text ?? string.Empty, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(420, 120) })
            {
                var label = new Label { Text = LabelText ?? string.Empty, Location = new Point(12, 12), Size = new Size(396, 60) };
                form.Controls.Add(label);
                int x = 12;
                foreach (MemoryBoxResult answer in new[] { MemoryBoxResult.Yes, MemoryBoxResult.YesToAll, MemoryBoxResult.No, MemoryBoxResult.NoToAll })
                {
                    MemoryBoxResult chosen = answer;
                    var button = new Button { Text = Caption(answer), Location = new Point(x, 84), Size = new Size(93, 25) };
                    button.Click += (s, e) => { result = chosen; form.Close(); };
                    form.Controls.Add(button);
                    x += 100;
                }
                form.ShowDialog();
            }
            if (result == MemoryBoxResult.YesToAll || result == MemoryBoxResult.NoToAll)
            {
                remembered = result;
            }
            return result;
        }

        private static string Caption(MemoryBoxResult answer)
        {
            switch (answer)
            {
                case MemoryBoxResult.Yes: return "Yes";
                case MemoryBoxResult.YesToAll: return "Yes to all";
                case MemoryBoxResult.No: return "No";
                default: return "No to all";
            }
        }
    }
}
