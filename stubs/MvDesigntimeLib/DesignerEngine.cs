// Stand-in for the panel designer runtime (the COM server behind MvDesigntimeLib.AxDesigner): a
// design-time engine that keeps applications as trees of objects and answers the bridge's
// requests from what it was sent. Paths address objects ("/Applications/1/Screens/4"), the query
// names the command ("Cmd=Add&key=..."), the body carries JSON arguments, and every answer is
// JSON. Applications are saved to and found in the engine's data folder, one folder per
// application under Applications (the folder that the designer packs into and unpacks from .cha
// files): <common documents>\CHMI_01\Applications\<name>\Application.json, or under the temp
// folder where the system has no common documents folder (Mono).
// Not rebuilt: images and thumbnails (no renderer; their requests answer an empty path) and the
// validation rules (validation finds nothing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MvDesigntimeLib
{
    public sealed class DesignerEngine
    {
        public static readonly DesignerEngine Instance = new DesignerEngine();

        private const string SavedApplicationFile = "Application.json";
        // The one runtime process of this engine; it names the data folder (CHMI_01).
        private const int ProcessNumber = 1;
        // Properties that describe the state of an application rather than its content: setting
        // them does not mark the application modified.
        private static readonly string[] StateProperties =
        {
            "Modified", "Valid", "Status", "AppEngineMode", "AppSaveToLocation", "Save", "CurrentScreenNumber"
        };

        // What a new tag holds where the bridge leaves a property out (or sends it empty) on
        // adding it: the bridge reads every property of a tag back as a value of its type.
        private static readonly Dictionary<string, JObject> Defaults = new Dictionary<string, JObject>
        {
            ["MemoryTags"] = new JObject { ["Description"] = "", ["DataType"] = 0, ["Retentive"] = false, ["InitialValue"] = 0 },
            ["ExternalTags"] = new JObject
            {
                ["Description"] = "", ["Controller"] = "", ["Address"] = "", ["DataType"] = 0, ["AccessType"] = 0,
                ["UpdateRate"] = 0, ["Scaling"] = false, ["MinValue"] = 0, ["MaxValue"] = 0,
                ["LowRawVal"] = 0, ["HighRawVal"] = 100, ["LowEU"] = 0, ["HighEU"] = 100
            },
            // A recipe's ingredient starts numeric (data type 2; 1 is text) with no limits.
            ["Ingredients"] = new JObject { ["DataType"] = 2 }
        };

        private readonly object m_Lock = new object();
        private DesignerNode m_Root;
        private bool m_Running;
        private string m_SessionKey;
        private int m_NextId = 1;

        public DesignerEngine()
        {
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            string folder = string.Format(CultureInfo.InvariantCulture, "CHMI_{0:00}", ProcessNumber);
            DataFolder = Path.Combine(string.IsNullOrEmpty(documents) ? Path.GetTempPath() : documents, folder);
        }

        /// <summary>The engine's data folder; saved applications are in its Applications folder.</summary>
        public string DataFolder { get; set; }

        public string ApplicationsFolder
        {
            get { return Path.Combine(DataFolder, "Applications"); }
        }

        public string ProcessRequest(string path, string qry, string request, string requestMethod)
        {
            lock (m_Lock)
            {
                try
                {
                    Dictionary<string, string> query = ParseQuery(qry);
                    string command;
                    query.TryGetValue("Cmd", out command);
                    object answer = Process(command ?? string.Empty, query, path ?? string.Empty, request);
                    var json = answer as JToken;
                    return json != null ? json.ToString(Formatting.None) : (string)answer;
                }
                catch (Exception e)
                {
                    return Error(e.Message).ToString(Formatting.None);
                }
            }
        }

        private object Process(string command, Dictionary<string, string> query, string path, string request)
        {
            switch (command)
            {
                case "MetaObjects":
                    if (!m_Running)
                    {
                        m_Root = new DesignerNode(0, "Root");
                        m_Running = true;
                    }
                    return Ok();
                case "Shutdown":
                    // Whatever was not saved goes with the runtime.
                    m_Running = false;
                    m_Root = null;
                    m_SessionKey = null;
                    return Ok();
            }
            if (!m_Running)
            {
                return Error("The runtime engine is not started.");
            }
            if (command == "RequestSessionKey")
            {
                m_SessionKey = Guid.NewGuid().ToString("N");
                return new JObject { ["sessionKey"] = m_SessionKey };
            }
            string key;
            if (m_SessionKey == null || !query.TryGetValue("key", out key) || key != m_SessionKey)
            {
                return Error("No edit session for this key.");
            }
            if (command == "EndSession")
            {
                m_SessionKey = null;
                return new JObject { ["sessionEndStatus"] = "OK" };
            }

            DesignerNode node = Resolve(path);
            if (node == null)
            {
                return Error("No object at " + path + ".");
            }
            JToken body = string.IsNullOrEmpty(request) ? new JArray() : JToken.Parse(BareBooleans(request));
            switch (command)
            {
                case "Enum": return Enumerate(node);
                case "GetProperty": return GetProperties(node, (JArray)body[0]);
                case "SetProperty": return SetProperties(node, (JArray)body[0], (JArray)body[1]);
                case "GetPropertyBlock": return GetPropertyBlock(node, (JArray)body[0], (JArray)body[1]);
                case "Add": return Add(node, Items(node).Count(), (JArray)body);
                case "Insert": return Insert(node, (JArray)body);
                case "Remove": return Remove(node);
                case "BlockAdd":
                case "BlockSetProperty":
                case "BlockRemove":
                case "GetObject":
                case "SetObject":
                    return Block(node, command, (JObject)body[0]);
                case "MoveSubElement": return Move(node, (JArray)body[0], (JArray)body[1]);
                case "Authenticate": return Authenticate(node, (string)body[0], (string)body[1]);
                case "GetThumbnail":
                case "GetImage":
                    return string.Empty;
            }
            return Error("Unknown command " + command + ".");
        }

        #region Objects

        private DesignerNode Resolve(string path)
        {
            DesignerNode node = m_Root;
            foreach (string segment in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                if (int.TryParse(segment, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    if (node.MemberName == "Applications")
                    {
                        FindSavedApplications(node);
                    }
                    DesignerNode item = node.Item(id);
                    // A recipe value of an ingredient is addressed by the 1-based index of its
                    // data set, and stands from the first time that it is addressed.
                    if (item == null && node.MemberName == "RecipeValueproxy" && id > 0)
                    {
                        item = new DesignerNode(id, "RecipeValue");
                        node.Insert(node.Items.Count, item);
                    }
                    node = item;
                }
                else
                {
                    node = node.Member(segment);
                }
                if (node == null)
                {
                    return null;
                }
            }
            return node;
        }

        /// <summary>The items of a collection; AllTags holds the tags of every kind.</summary>
        private IEnumerable<DesignerNode> Items(DesignerNode collection)
        {
            if (collection.MemberName == "AllTags" && collection.Parent != null)
            {
                DesignerNode tags = collection.Parent;
                return tags.Member("MemoryTags").Items.Concat(tags.Member("ExternalTags").Items)
                    .Concat(tags.Member("SystemTags").Items);
            }
            if (collection.MemberName == "Applications")
            {
                FindSavedApplications(collection);
            }
            return collection.Items;
        }

        private JObject Enumerate(DesignerNode collection)
        {
            var devices = new JArray(Items(collection).Select(Device));
            return new JObject { ["startIndex"] = 0, ["endIndex"] = devices.Count, ["devices"] = devices };
        }

        private static JObject Device(DesignerNode item)
        {
            // A screen is added under its class (Panels.MvScreen) and listed under its interface
            // (IMvScreen), the name the bridge's callers pick screens by.
            const string panels = "Panels.Mv";
            string type = item.Type != null && item.Type.StartsWith(panels, StringComparison.Ordinal) ? "IMv" + item.Type.Substring(panels.Length) : item.Type;
            return new JObject { ["devId"] = item.Id, ["devType"] = type };
        }

        private JToken GetProperty(DesignerNode node, string name)
        {
            name = RecipeKey(node, LanguageKey(node, name));
            if (node.CollectionName == "Products" && (name == "IngredientCount" || name == "DataColumnCount"))
            {
                return node.Member(name == "IngredientCount" ? "Ingredients" : "Recipes").Items.Count;
            }
            JToken value;
            if (node.Props.TryGetValue(name, out value))
            {
                return value.DeepClone();
            }
            if (node == m_Root)
            {
                switch (name)
                {
                    case "RTEProcessCount": return ProcessNumber;
                    case "FontList": return new JArray(FontFamilies());
                }
            }
            if (node.CollectionName == "Applications")
            {
                switch (name)
                {
                    case "Id": return node.Id;
                    case "AppImages": return new JArray(node.Member("Images").Items.Select(i => i.Name));
                    // The engine ships no images of its own.
                    case "SystemImages": return new JArray();
                }
            }
            if (name == "Id")
            {
                return node.Id;
            }
            return JValue.CreateNull();
        }

        private static IEnumerable<string> FontFamilies()
        {
            try
            {
                return new System.Drawing.Text.InstalledFontCollection().Families.Select(f => f.Name).ToList();
            }
            catch (Exception)
            {
                return Enumerable.Empty<string>();
            }
        }

        private JObject GetProperties(DesignerNode node, JArray names)
        {
            return new JObject { ["propvals"] = new JArray(names.Select(n => GetProperty(node, (string)n))) };
        }

        private JObject SetProperties(DesignerNode node, JArray names, JArray values)
        {
            if (values == null || names.Count != values.Count)
            {
                return Error("Each property needs one value.");
            }
            bool content = false;
            for (int i = 0; i < names.Count; i++)
            {
                string name = (string)names[i];
                JObject refused = SetProperty(node, name, values[i]);
                if (refused != null)
                {
                    return refused;
                }
                content |= !(node.CollectionName == "Applications" && StateProperties.Contains(name)) && node.MemberName != "Validator";
            }
            if (content)
            {
                Changed(node);
            }
            return Ok();
        }

        private JObject SetProperty(DesignerNode node, string name, JToken value)
        {
            if (node.CollectionName == "Applications")
            {
                switch (name)
                {
                    case "Status":
                        // Status 0 unloads the application: what was not saved is lost.
                        if (ToInt(value) == 0)
                        {
                            node.Parent.Items.Remove(node);
                            return null;
                        }
                        break;
                    case "Save":
                        return Save(node, (string)value);
                    case "ApplicationName":
                        if (!IsFreeApplicationName((string)value, node))
                        {
                            return Error("An application named " + value + " exists.");
                        }
                        break;
                }
            }
            if (name == "LoadLastSaved" && node.MemberName != null)
            {
                return LoadLastSaved(node);
            }
            name = RecipeKey(node, LanguageKey(node, name));
            if (name == "Name" && node.Parent != null && node.CollectionName != null
                && !IsFreeName(node.Parent, (string)value, node))
            {
                return Error("The name " + value + " is in use.");
            }
            node.Props[name] = value.DeepClone();
            if (node.MemberName == "Validator" && name == "ValidationTypeFilter")
            {
                Validate(node);
            }
            return null;
        }

        private JObject GetPropertyBlock(DesignerNode collection, JArray ids, JArray names)
        {
            List<DesignerNode> items = Items(collection).ToList();
            var block = new JArray();
            foreach (JToken id in ids)
            {
                DesignerNode item = items.FirstOrDefault(i => i.Id == ToInt(id));
                if (item == null)
                {
                    return Error("No object " + id + " in " + collection.MemberName + ".");
                }
                block.Add(new JArray(names.Select(n => GetProperty(item, (string)n))));
            }
            return new JObject { ["valBlock"] = block };
        }

        /// <summary>Adds an object to a collection at the index given. The body is [kind] or
        /// [kind, names, values]: the kind is the type of the new object (for a user, its name),
        /// the names and values its first properties.</summary>
        private JObject Add(DesignerNode collection, int index, JArray body)
        {
            if (collection.MemberName == null)
            {
                return Error("Objects are added to a collection.");
            }
            string kind = body.Count > 0 && body[0].Type == JTokenType.String ? (string)body[0] : null;
            var names = body.Count > 1 ? body[1] as JArray : null;
            var values = body.Count > 2 ? body[2] as JArray : null;
            if (names != null && (values == null || values.Count != names.Count))
            {
                return Error("Each property needs one value.");
            }
            var item = new DesignerNode(m_NextId++, string.Empty);
            JObject defaults;
            if (Defaults.TryGetValue(collection.MemberName, out defaults))
            {
                foreach (JProperty prop in defaults.Properties())
                {
                    item.Props[prop.Name] = prop.Value.DeepClone();
                }
            }
            if (names != null)
            {
                for (int i = 0; i < names.Count; i++)
                {
                    JToken kept;
                    bool emptyForValue = values[i].Type == JTokenType.String && (string)values[i] == string.Empty
                        && item.Props.TryGetValue((string)names[i], out kept) && kept.Type != JTokenType.String;
                    if (!emptyForValue)
                    {
                        item.Props[(string)names[i]] = values[i].DeepClone();
                    }
                }
            }
            if (collection.MemberName == "Users")
            {
                item.Props["Name"] = kind;
                kind = null;
            }
            JToken deviceType;
            item.Type = item.Props.TryGetValue("DeviceType", out deviceType) && deviceType.Type == JTokenType.String
                ? (string)deviceType
                : string.IsNullOrEmpty(kind) ? DefaultType(collection.MemberName) : kind;
            JObject refused = Name(collection, item);
            if (refused != null)
            {
                return refused;
            }
            collection.Insert(Math.Min(index, collection.Items.Count), item);
            if (collection.MemberName == "Products")
            {
                // A recipe holds one data set from the start: its ingredients' values.
                Add(item.Member("Recipes"), 0, new JArray());
            }
            if (collection.MemberName == "Applications")
            {
                NewApplication(item);
            }
            else
            {
                Changed(collection);
            }
            return new JObject { ["cmdReqResult"] = "OK", ["devId"] = collection.Parent.Id, ["devices"] = new JArray(Device(item)) };
        }

        private JObject Insert(DesignerNode collection, JArray body)
        {
            int before = collection.Items.FindIndex(i => i.Id == ToInt(body[0]));
            if (before < 0)
            {
                return Error("No object " + body[0] + " to insert before.");
            }
            return Add(collection, before, new JArray(body.Skip(1)));
        }

        private JObject Remove(DesignerNode item)
        {
            if (item.Parent == null || item.MemberName != null)
            {
                return Error("Only the objects of a collection are removed.");
            }
            DesignerNode collection = item.Parent;
            collection.Items.Remove(item);
            Changed(collection);
            return new JObject { ["cmdReqResult"] = "OK", ["deviceData"] = item.ToJson() };
        }

        /// <summary>Moves each object before its reference object (to the end where the reference
        /// is null): the order of a collection is the drawing order of its objects.</summary>
        private JObject Move(DesignerNode collection, JArray references, JArray ids)
        {
            for (int i = 0; i < ids.Count; i++)
            {
                DesignerNode item = collection.Item(ToInt(ids[i]));
                if (item == null)
                {
                    return Error("No object " + ids[i] + " to move.");
                }
                collection.Items.Remove(item);
                int before = references[i].Type == JTokenType.Null
                    ? collection.Items.Count
                    : collection.Items.FindIndex(o => o.Id == ToInt(references[i]));
                collection.Insert(before < 0 ? collection.Items.Count : before, item);
            }
            Changed(collection);
            return Ok();
        }

        /// <summary>One request per object: {"params":[...],"blockRequests":[{"subElem":id,
        /// "cmdData":...}]}; an empty subElem stands for the collection itself.</summary>
        private JObject Block(DesignerNode collection, string command, JObject block)
        {
            var responses = new JArray();
            foreach (JObject request in (JArray)block["blockRequests"])
            {
                JToken subElem = request["subElem"];
                JToken data = request["cmdData"];
                // SetObject builds each object in the collection itself: its subElem only labels
                // the request (the id of the object that was copied or removed).
                DesignerNode item = (string)subElem == string.Empty || command == "SetObject" ? collection : collection.Item(ToInt(subElem));
                JObject answer;
                if (item == null)
                {
                    answer = Error("No object " + subElem + ".");
                }
                else
                {
                    switch (command)
                    {
                        case "BlockAdd": answer = Add(item, item.Items.Count, (JArray)data); break;
                        case "BlockSetProperty": answer = SetProperties(item, (JArray)data[0], (JArray)data[1]); break;
                        case "BlockRemove": answer = Remove(item); break;
                        case "GetObject": answer = new JObject { ["deviceData"] = item.ToJson() }; break;
                        default: answer = Recreate(item, (JObject)data[0]["deviceData"], ToInt(data[1])); break;
                    }
                }
                var response = new JObject { ["subElem"] = subElem, ["cmdData"] = answer };
                if (answer["error"] != null)
                {
                    response["error"] = answer["error"];
                }
                responses.Add(response);
            }
            return new JObject { ["blockResponses"] = responses };
        }

        /// <summary>Builds an object again from the data that GetObject or Remove gave: with new
        /// ids, and with a free name where a copy (create flag 0) meets the name of another.</summary>
        private JObject Recreate(DesignerNode collection, JObject data, int createFlag)
        {
            DesignerNode item = DesignerNode.FromJson(data, id => m_NextId++);
            if (createFlag == 0 || !IsFreeName(collection, item.Name, null))
            {
                item.Props.Remove("Name");
            }
            Name(collection, item);
            collection.Insert(collection.Items.Count, item);
            Changed(collection);
            return new JObject { ["devId"] = item.Id, ["devType"] = item.Type };
        }

        private JObject Authenticate(DesignerNode application, string userName, string password)
        {
            bool known = application.Member("SecuritySession").Member("Users").Items.Any(
                u => u.Name == userName && (string)GetProperty(u, "Password") == password);
            return known ? Ok() : Error("Unknown user name or wrong password.");
        }

        #endregion

        #region Names and types

        private static string DefaultType(string collection)
        {
            switch (collection)
            {
                case "Applications": return "ApplicationManager.Application";
                case "Screens": return "Panels.MvScreen";
                case "TextRecords": return "IMvTextRecord";
                case "Users": return "SecurityManager.User";
                default: return collection.EndsWith("s", StringComparison.Ordinal) ? collection.Substring(0, collection.Length - 1) : collection;
            }
        }

        /// <summary>The base of the names that the engine gives to new objects of a collection; null
        /// where its objects have no name of their own.</summary>
        private static string NameBase(string collection, DesignerNode item)
        {
            switch (collection)
            {
                case "Screens": return "Screen";
                case "MemoryTags": return "MemoryTag";
                case "ExternalTags": return "ExternalTag";
                case "PanelDevices": return item.Type.Substring(item.Type.LastIndexOf('.') + 1);
                case "Products": return "Recipe";
                case "Recipes": return "DataSet";
                case "Ingredients": return "Ingredient";
                default: return null;
            }
        }

        /// <summary>The objects whose names must differ from one another: all tags of an
        /// application are one name space, the objects of any other collection another.</summary>
        private IEnumerable<DesignerNode> NameSpace(DesignerNode collection)
        {
            string name = collection.MemberName;
            if ((name == "MemoryTags" || name == "ExternalTags" || name == "SystemTags") && collection.Parent != null)
            {
                return Items(collection.Parent.Member("AllTags"));
            }
            return collection.Items;
        }

        private bool IsFreeName(DesignerNode collection, string name, DesignerNode self)
        {
            return string.IsNullOrEmpty(name) || !NameSpace(collection).Any(
                o => o != self && string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Gives a new object the next free name where it has none; a taken name is
        /// refused. Screens also take the lowest free screen number.</summary>
        private JObject Name(DesignerNode collection, DesignerNode item)
        {
            string name = item.Name;
            if (!string.IsNullOrEmpty(name) && !IsFreeName(collection, name, null))
            {
                return Error("The name " + name + " is in use.");
            }
            if (collection.MemberName == "Screens" && ToInt(GetProperty(item, "ScreenNum")) == 0)
            {
                int number = 1;
                while (collection.Items.Any(s => ToInt(GetProperty(s, "ScreenNum")) == number))
                {
                    number++;
                }
                item.Props["ScreenNum"] = number;
            }
            string nameBase = NameBase(collection.MemberName, item);
            if (string.IsNullOrEmpty(name) && nameBase != null)
            {
                int n = 1;
                while (!IsFreeName(collection, nameBase + "_" + n, null))
                {
                    n++;
                }
                item.Props["Name"] = nameBase + "_" + n;
            }
            return null;
        }

        #endregion

        #region Applications

        private void NewApplication(DesignerNode application)
        {
            if (!application.Props.ContainsKey("ApplicationName"))
            {
                string name = "Untitled_App";
                for (int n = 1; !IsFreeApplicationName(name, null); n++)
                {
                    name = "Untitled_App" + n.ToString(CultureInfo.InvariantCulture);
                }
                application.Props["ApplicationName"] = name;
            }
            var version = new MvVersionClass();
            application.Props["PlatformType"] = GetProperty(m_Root, "PlatformType");
            application.Props["EngineMajorVersion"] = version.EngineMajorVersion;
            application.Props["EngineMinorVersion"] = version.EngineMinorVersion;
            application.Props["SecuredDesign"] = false;
            application.Props["Status"] = 1;
            application.Props["Modified"] = true;
            application.Props["PreviouslySaved"] = false;
            application.Props["Valid"] = false;
        }

        private bool IsFreeApplicationName(string name, DesignerNode self)
        {
            return !string.IsNullOrEmpty(name)
                && !m_Root.Member("Applications").Items.Any(a => a != self && string.Equals((string)GetProperty(a, "ApplicationName"), name, StringComparison.OrdinalIgnoreCase))
                && (self != null || !File.Exists(Path.Combine(Path.Combine(ApplicationsFolder, name), SavedApplicationFile)));
        }

        /// <summary>Saves the application to its folder; a name other than its own saves it
        /// under that name (save as).</summary>
        private JObject Save(DesignerNode application, string name)
        {
            string current = (string)GetProperty(application, "ApplicationName");
            if (string.IsNullOrEmpty(name))
            {
                name = current;
            }
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return Error("An application can't be saved as " + name + ".");
            }
            if (!string.Equals(name, current, StringComparison.OrdinalIgnoreCase))
            {
                // A saved application of that name that is not loaded is saved over.
                List<DesignerNode> others = application.Parent.Items.Where(a => a != application
                    && string.Equals((string)GetProperty(a, "ApplicationName"), name, StringComparison.OrdinalIgnoreCase)).ToList();
                if (others.Any(a => ToInt(GetProperty(a, "Status")) != 0))
                {
                    return Error("An application named " + name + " is loaded.");
                }
                others.ForEach(a => application.Parent.Items.Remove(a));
            }
            application.Props["ApplicationName"] = name;
            application.Props["Modified"] = false;
            application.Props["PreviouslySaved"] = true;
            string folder = Path.Combine(ApplicationsFolder, name);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, SavedApplicationFile), application.ToJson().ToString(Formatting.Indented));
            return null;
        }

        /// <summary>A text record holds one text per language: its TextString is the text in the
        /// language that the text manager's LanguageFilter names (where one is named).</summary>
        /// <summary>A recipe (product), its data sets (recipes) and its ingredients each keep their
        /// name under a name of their own kind: it is the name by which the engine tells them
        /// apart.</summary>
        private static string RecipeKey(DesignerNode node, string name)
        {
            switch (node.CollectionName)
            {
                case "Products": return name == "ProductName" ? "Name" : name;
                case "Recipes": return name == "RecipeName" ? "Name" : name;
                case "Ingredients": return name == "IngredientName" ? "Name" : name;
                default: return name;
            }
        }

        private static string LanguageKey(DesignerNode node, string name)
        {
            JToken filter;
            if (name == "TextString" && node.CollectionName == "TextRecords"
                && node.Parent.Parent.Props.TryGetValue("LanguageFilter", out filter) && filter.Type != JTokenType.Null)
            {
                return name + "." + filter;
            }
            return name;
        }

        /// <summary>Takes the properties of a part of an application (its communication setting,
        /// for one) back to what the application was last saved with.</summary>
        private JObject LoadLastSaved(DesignerNode member)
        {
            var names = new Stack<string>();
            DesignerNode node = member;
            for (; node != null && node.CollectionName != "Applications"; node = node.Parent)
            {
                if (node.MemberName == null)
                {
                    return Error("Only the parts of an application are loaded again.");
                }
                names.Push(node.MemberName);
            }
            string file = node == null ? null
                : Path.Combine(Path.Combine(ApplicationsFolder, (string)GetProperty(node, "ApplicationName")), SavedApplicationFile);
            if (file == null || !File.Exists(file))
            {
                return Error("The application was never saved.");
            }
            DesignerNode saved = DesignerNode.FromJson(JObject.Parse(File.ReadAllText(file)), id => id);
            while (names.Count > 0)
            {
                saved = saved.Member(names.Pop());
            }
            member.Props.Clear();
            foreach (KeyValuePair<string, JToken> prop in saved.Props)
            {
                member.Props[prop.Key] = prop.Value;
            }
            return null;
        }

        /// <summary>Each application saved in (or unpacked into) the Applications folder and not
        /// loaded is loaded, unchanged, under the name of its folder.</summary>
        private void FindSavedApplications(DesignerNode applications)
        {
            if (!Directory.Exists(ApplicationsFolder))
            {
                return;
            }
            foreach (string folder in Directory.GetDirectories(ApplicationsFolder).OrderBy(f => f, StringComparer.Ordinal))
            {
                string file = Path.Combine(folder, SavedApplicationFile);
                string name = Path.GetFileName(folder);
                if (!File.Exists(file) || applications.Items.Any(a => string.Equals((string)GetProperty(a, "ApplicationName"), name, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                DesignerNode application = DesignerNode.FromJson(JObject.Parse(File.ReadAllText(file)), id =>
                {
                    m_NextId = Math.Max(m_NextId, id + 1);
                    return id;
                });
                application.Id = m_NextId++;
                application.Props["ApplicationName"] = name;
                application.Props["Modified"] = false;
                application.Props["PreviouslySaved"] = true;
                application.Props["Status"] = 0;
                applications.Insert(applications.Items.Count, application);
            }
        }

        private void Changed(DesignerNode node)
        {
            DesignerNode application = node.Application;
            if (application != null)
            {
                application.Props["Modified"] = true;
                application.Props["Valid"] = false;
            }
        }

        /// <summary>The runtime's rule set is not rebuilt: validation completes at once and finds
        /// nothing, so the application is valid.</summary>
        private static void Validate(DesignerNode validator)
        {
            validator.Member("ValidationMsgs").Items.Clear();
            validator.Props["ValidationProgress"] = 100;
            validator.Props["ValidationStage"] = 0;
            validator.Parent.Props["Valid"] = true;
        }

        #endregion

        private static Dictionary<string, string> ParseQuery(string qry)
        {
            var query = new Dictionary<string, string>();
            foreach (string pair in (qry ?? string.Empty).Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                {
                    query[pair.Substring(0, equals)] = pair.Substring(equals + 1);
                }
            }
            return query;
        }

        /// <summary>The bridge writes booleans as .NET prints them (True, False) where it builds a
        /// body by hand; the engine reads them as the JSON words.</summary>
        private static string BareBooleans(string body)
        {
            var text = new System.Text.StringBuilder(body.Length);
            bool inString = false;
            for (int i = 0; i < body.Length; i++)
            {
                char c = body[i];
                if (inString)
                {
                    text.Append(c);
                    if (c == '\\' && i + 1 < body.Length)
                    {
                        text.Append(body[++i]);
                    }
                    else if (c == '"')
                    {
                        inString = false;
                    }
                    continue;
                }
                inString = c == '"';
                string word = string.CompareOrdinal(body, i, "True", 0, 4) == 0 ? "true"
                    : string.CompareOrdinal(body, i, "False", 0, 5) == 0 ? "false" : null;
                if (word != null)
                {
                    text.Append(word);
                    i += word.Length - 1;
                    continue;
                }
                text.Append(c);
            }
            return text.ToString();
        }

        private static int ToInt(JToken value)
        {
            if (value == null || value.Type == JTokenType.Null || (string)value == string.Empty)
            {
                return 0;
            }
            return Convert.ToInt32((object)((JValue)value).Value, CultureInfo.InvariantCulture);
        }

        private static JObject Ok()
        {
            return new JObject { ["cmdReqResult"] = "OK" };
        }

        private static JObject Error(string message)
        {
            return new JObject { ["error"] = message };
        }
    }
}
