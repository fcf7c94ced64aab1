using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.Compare;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.Compare.Tag;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    /// <summary>
    /// Compares two graphic terminal projects by their data (CcwGraphicTerminalProject.GetGraphicTerminalProjectData),
    /// so the two need not be open at the same time.
    /// </summary>
    public class CompareTerminalProject
    {
        /// <summary>
        /// The project's managers, in the order CcwGraphicTerminalProject.LoadInfo adds them.
        /// </summary>
        private static readonly string[] ProjectSections = { "Settings", "Tags", "Alarms", "Recipes", "Screens" };

        /// <summary>
        /// The property that names an object among its siblings when its data gives no key of its own.
        /// </summary>
        private const string DefaultKeyPropertyName = "Name";

        public CompareTerminalProject()
        {

        }

        /// <summary>
        /// Lists every difference: a property whose text differs or stands on one side only, and an
        /// object found in one project only. Objects are paired by their key property (their name);
        /// those without one by position. The same data gives an empty list.
        /// </summary>
        public IList<CompareDifference> Compare(IGraphicTerminalDataBase first, IGraphicTerminalDataBase second)
        {
            if (first == null)
                throw new ArgumentNullException("first");
            if (second == null)
                throw new ArgumentNullException("second");

            var differences = new List<CompareDifference>();
            CompareData(first, second, new List<string>(), differences);
            return differences;
        }

        private static void CompareData(IGraphicTerminalDataBase first, IGraphicTerminalDataBase second, List<string> path, List<CompareDifference> differences)
        {
            var firstProperties = first.Properties ?? new Dictionary<string, string>();
            var secondProperties = second.Properties ?? new Dictionary<string, string>();
            foreach (var name in firstProperties.Keys.Concat(secondProperties.Keys.Where(k => !firstProperties.ContainsKey(k))))
            {
                string firstValue, secondValue;
                firstProperties.TryGetValue(name, out firstValue);
                secondProperties.TryGetValue(name, out secondValue);
                if (!string.Equals(firstValue, secondValue, StringComparison.Ordinal))
                    differences.Add(CreateDifference(path, name, firstValue, secondValue, CompareState.Changed));
            }

            var secondChildren = Label(second.Children, path);
            foreach (var child in Label(first.Children, path))
            {
                var match = secondChildren.FirstOrDefault(c => c.Key == child.Key);
                var childPath = new List<string>(path) { child.Key };
                if (match.Value == null)
                {
                    differences.Add(CreateDifference(childPath, null, null, null, CompareState.OnlyInFirst));
                    continue;
                }
                secondChildren.Remove(match);
                CompareData(child.Value, match.Value, childPath, differences);
            }
            foreach (var child in secondChildren)
            {
                differences.Add(CreateDifference(new List<string>(path) { child.Key }, null, null, null, CompareState.OnlyInSecond));
            }
        }

        /// <summary>
        /// Names each child by its key property's value; a child without one by its section (the
        /// project's managers, the tag managers) or by its position, "#1" for the first.
        /// </summary>
        private static List<KeyValuePair<string, IGraphicTerminalDataBase>> Label(List<IGraphicTerminalDataBase> children, List<string> path)
        {
            var labelled = new List<KeyValuePair<string, IGraphicTerminalDataBase>>();
            if (children == null)
                return labelled;

            for (int i = 0; i < children.Count; i++)
            {
                string key;
                var properties = children[i].Properties;
                if (properties == null || !properties.TryGetValue(children[i].KeyPropertyName ?? DefaultKeyPropertyName, out key) || string.IsNullOrEmpty(key))
                {
                    if (path.Count == 0 && i < ProjectSections.Length)
                        key = ProjectSections[i];
                    else if (path.Count == 1 && path[0] == ProjectSections[1] && Enum.IsDefined(typeof(TagKind), i))
                        key = ((TagKind)i).ToString();
                    else
                        key = "#" + (i + 1);
                }
                labelled.Add(new KeyValuePair<string, IGraphicTerminalDataBase>(key, children[i]));
            }
            return labelled;
        }

        /// <summary>
        /// A difference below a tag manager ("Tags/Memory/Motor_Speed") is a tag difference.
        /// </summary>
        private static CompareDifference CreateDifference(List<string> path, string propertyName, string firstValue, string secondValue, CompareState state)
        {
            var joined = string.Join("/", path);
            TagKind kind;
            if (path.Count >= 3 && path[0] == ProjectSections[1] && Enum.TryParse(path[1], out kind))
                return new TagDifference(kind, path[2], joined, propertyName, firstValue, secondValue, state);
            return new CompareDifference(joined, propertyName, firstValue, secondValue, state);
        }
    }
}
