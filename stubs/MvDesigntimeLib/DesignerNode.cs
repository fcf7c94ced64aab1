// Stand-in for the panel designer runtime (MvDesigntimeLib): one object of the engine's model.
// An object has an id, a type, properties, numbered items (a collection such as Screens) and
// named members (sub-objects such as TagManager or Validator, created when first addressed).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace MvDesigntimeLib
{
    internal sealed class DesignerNode
    {
        public DesignerNode(int id, string type)
        {
            Id = id;
            Type = type;
        }

        public int Id { get; set; }
        public string Type { get; set; }
        public DesignerNode Parent { get; private set; }
        /// <summary>The member name under which this object hangs in its parent, or null for an item.</summary>
        public string MemberName { get; private set; }
        public readonly Dictionary<string, JToken> Props = new Dictionary<string, JToken>();
        public readonly List<DesignerNode> Items = new List<DesignerNode>();
        private readonly Dictionary<string, DesignerNode> m_Members = new Dictionary<string, DesignerNode>();

        public DesignerNode Member(string name)
        {
            DesignerNode member;
            if (!m_Members.TryGetValue(name, out member))
            {
                member = new DesignerNode(0, name) { Parent = this, MemberName = name };
                m_Members.Add(name, member);
            }
            return member;
        }

        public DesignerNode Item(int id)
        {
            return Items.FirstOrDefault(i => i.Id == id);
        }

        public void Insert(int index, DesignerNode item)
        {
            item.Parent = this;
            item.MemberName = null;
            Items.Insert(index, item);
        }

        public string Name
        {
            get
            {
                JToken name;
                return Props.TryGetValue("Name", out name) && name.Type != JTokenType.Null ? (string)name : null;
            }
        }

        /// <summary>The collection that holds this item, named: Screens, MemoryTags ...</summary>
        public string CollectionName
        {
            get { return Parent == null ? null : Parent.MemberName; }
        }

        /// <summary>The application that holds this object, or null above the applications.</summary>
        public DesignerNode Application
        {
            get
            {
                DesignerNode node = this;
                while (node != null && node.CollectionName != "Applications")
                {
                    node = node.Parent;
                }
                return node;
            }
        }

        public IEnumerable<DesignerNode> Descendants()
        {
            foreach (DesignerNode child in Items.Concat(m_Members.Values))
            {
                yield return child;
                foreach (DesignerNode grandChild in child.Descendants())
                {
                    yield return grandChild;
                }
            }
        }

        public JObject ToJson()
        {
            var json = new JObject { ["id"] = Id, ["type"] = Type, ["props"] = new JObject() };
            foreach (KeyValuePair<string, JToken> prop in Props)
            {
                json["props"][prop.Key] = prop.Value.DeepClone();
            }
            json["items"] = new JArray(Items.Select(i => i.ToJson()));
            var members = new JObject();
            foreach (KeyValuePair<string, DesignerNode> member in m_Members)
            {
                members[member.Key] = member.Value.ToJson();
            }
            json["members"] = members;
            return json;
        }

        /// <summary>Builds an object from ToJson's form. newId gives each item its id: the saved
        /// one when it returns its argument, a fresh one for a copy.</summary>
        public static DesignerNode FromJson(JObject json, System.Func<int, int> newId)
        {
            var node = new DesignerNode(newId((int)json["id"]), (string)json["type"]);
            node.Fill(json, newId);
            return node;
        }

        private void Fill(JObject json, System.Func<int, int> newId)
        {
            foreach (JProperty prop in ((JObject)json["props"]).Properties())
            {
                Props[prop.Name] = prop.Value.DeepClone();
            }
            foreach (JObject item in (JArray)json["items"])
            {
                Insert(Items.Count, FromJson(item, newId));
            }
            foreach (JProperty member in ((JObject)json["members"]).Properties())
            {
                Member(member.Name).Fill((JObject)member.Value, newId);
            }
        }
    }
}
