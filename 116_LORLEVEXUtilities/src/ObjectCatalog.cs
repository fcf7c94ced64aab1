/*
 * Indexes a folder tree of .iux XML files and turns the XML items found in them into typed
 * results. The constructor builds the whole folder tree at once through the top
 * ObjectCatalogFolderInfo, while each file is parsed only when a lookup first matches it. A lookup
 * either walks one branch chosen by an id path, where deeper folders override items with the same
 * ID, or visits every folder and keeps all matches. Each public lookup then maps the raw
 * CatalogItem records to instances, TypeInfo records or System.Type values, and catches any
 * exception into the returned Response instead of throwing.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Markup;
using System.Xml.Schema;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Container for retrieving objects stored in a directory structure.
    /// </summary>
    public sealed class ObjectCatalog
    {
        /// <summary>
        /// Stays null when the static constructor found no installed catalog folder, until the
        /// unit-test path setter assigns it.
        /// </summary>
        public static ObjectCatalog Default { get; private set; }

        static ObjectCatalog()
        {
            // The trailing backslash matters, because folder paths are built by appending
            // SubDirectory directly to BasePath.
            var path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86) + @"\Fenlevio\IDF\Config4\";
            // Constructing a catalog on a missing folder throws from UpdateFilesFolders, so the
            // default is created only when the folder exists.
            if (Directory.Exists(path))
            {
                Default = new ObjectCatalog(path);
            }
        }

        /// <summary>
        /// The primary constructor specifies what directory to use as the root directory for the Object Catalog.
        /// </summary>
        public ObjectCatalog(string basePath)
        {
            // BasePath must end with a separator, because sub-directory names are concatenated to
            // it without one.
            BasePath = basePath;
            // Must come after the BasePath assignment: building the top folder reads BasePath,
            // recursively scans the entire directory tree, and throws if BasePath does not exist.
            TopFolderInfo = new ObjectCatalogFolderInfo(this);
        }

        public string BasePath { get; private set; }

        internal ObjectCatalogFolderInfo TopFolderInfo { get; private set; }

        /// <summary>
        /// Gets the items of one branch and instantiates each through TypeInfo.GetObject; the first
        /// item whose instantiation fails ends the call with that failure and drops the items
        /// collected so far.
        /// </summary>
        public Response<List<CatalogItem<T>>> GetObjects<T>(IList<ObjectCatalogIdPart> idPath, Func<string, ObjectCatalogFolderInfo, bool> fileNameMatches, string xmlNodeName)
        {
            try
            {
                var items = GetCatalogItems(idPath, fileNameMatches, xmlNodeName);
                var result = new List<CatalogItem<T>>();
                foreach (var catItem in items)
                {
                    var objectTypeResult = catItem.Value.ObjectType.GetObject();
                    if (!objectTypeResult.Result.IsSuccess())
                    {
                        return new Response<List<CatalogItem<T>>>(objectTypeResult.Result);
                    }
                    // A created object that is not a T makes this cast throw, and the catch turns
                    // that into the result of the whole response.
                    result.Add(new CatalogItem<T>((T)objectTypeResult.Data, catItem.Key, catItem.Value.XmlContent, catItem.Value.CatalogInstanceId));
                }
                return new Response<List<CatalogItem<T>>>(result, DateTime.MinValue);
            }
            catch (Exception ex)
            {
                return new Response<List<CatalogItem<T>>>(ex.GetAsResult());
            }
        }

        /// <summary>
        /// Unlike GetObjects, an item whose object cannot be created is skipped without failing the
        /// call, and the same ID found in different folders is kept each time.
        /// </summary>
        public Response<List<CatalogItem<T>>> GetAllObjects<T>(Func<string, ObjectCatalogFolderInfo, bool> fileNameMatches, string xmlNodeName)
        {
            try
            {
                var items = GetAllCatalogItems(fileNameMatches, xmlNodeName);
                var result = new List<CatalogItem<T>>();
                foreach (var catItem in items)
                {
                    var objectTypeResult = catItem.ObjectType.GetObject();
                    if (objectTypeResult.Result.IsSuccess())
                    {
                        result.Add(new CatalogItem<T>((T)objectTypeResult.Data, catItem.ID, catItem.XmlContent, catItem.CatalogInstanceId));
                    }
                }
                return new Response<List<CatalogItem<T>>>(result, DateTime.MinValue);
            }
            catch (Exception ex)
            {
                return new Response<List<CatalogItem<T>>>(ex.GetAsResult());
            }
        }

        /// <summary>
        /// Returns the TypeInfo of each item without creating any object, so no assembly loading or
        /// type resolution happens here.
        /// </summary>
        public Response<List<CatalogItem<TypeInfo>>> GetObjectsInfoOnly(IList<ObjectCatalogIdPart> idPath, Func<string, ObjectCatalogFolderInfo, bool> fileNameMatches, string xmlNodeName)
        {
            try
            {
                var items = GetCatalogItems(idPath, fileNameMatches, xmlNodeName);
                var result = new List<CatalogItem<TypeInfo>>();
                foreach (var catItem in items)
                {
                    result.Add(new CatalogItem<TypeInfo>(catItem.Value.ObjectType, catItem.Key, catItem.Value.XmlContent, catItem.Value.CatalogInstanceId));
                }
                return new Response<List<CatalogItem<TypeInfo>>>(result, DateTime.MinValue);
            }
            catch (Exception ex)
            {
                return new Response<List<CatalogItem<TypeInfo>>>(ex.GetAsResult());
            }
        }

        public Response<List<CatalogItem<T>>> GetAllObjectsInfoOnly<T>(Func<string, ObjectCatalogFolderInfo, bool> fileNameMatches, string xmlNodeName)
        {
            try
            {
                var items = GetAllCatalogItems(fileNameMatches, xmlNodeName);
                var result = new List<CatalogItem<T>>();
                foreach (var catItem in items)
                {
                    // No object is created: Data is always default(T), and only the ID, the XML
                    // content and the instance id are filled.
                    result.Add(new CatalogItem<T>(default(T), catItem.ID, catItem.XmlContent, catItem.CatalogInstanceId));
                }
                return new Response<List<CatalogItem<T>>>(result, DateTime.MinValue);
            }
            catch (Exception ex)
            {
                return new Response<List<CatalogItem<T>>>(ex.GetAsResult());
            }
        }

        /// <summary>
        /// Resolves the System.Type of each item; a type that cannot be resolved throws inside
        /// GetMyType and fails the whole response.
        /// </summary>
        public Response<List<CatalogItem<Type>>> GetObjectsType(IList<ObjectCatalogIdPart> idPath, Func<string, ObjectCatalogFolderInfo, bool> fileNameMatches, string xmlNodeName)
        {
            try
            {
                var items = GetCatalogItems(idPath, fileNameMatches, xmlNodeName);
                var result = new List<CatalogItem<Type>>();
                foreach (var catItem in items)
                {
                    result.Add(new CatalogItem<Type>(catItem.Value.ObjectType.GetMyType(), catItem.Key, catItem.Value.XmlContent, catItem.Value.CatalogInstanceId));
                }
                return new Response<List<CatalogItem<Type>>>(result, DateTime.MinValue);
            }
            catch (Exception ex)
            {
                return new Response<List<CatalogItem<Type>>>(ex.GetAsResult());
            }
        }

        public Response<List<CatalogItem<Type>>> GetAllObjectsType(Func<string, ObjectCatalogFolderInfo, bool> fileNameMatches, string xmlNodeName)
        {
            try
            {
                var items = GetAllCatalogItems(fileNameMatches, xmlNodeName);
                var result = new List<CatalogItem<Type>>();
                foreach (var catItem in items)
                {
                    result.Add(new CatalogItem<Type>(catItem.ObjectType.GetMyType(), catItem.ID, catItem.XmlContent, catItem.CatalogInstanceId));
                }
                return new Response<List<CatalogItem<Type>>>(result, DateTime.MinValue);
            }
            catch (Exception ex)
            {
                return new Response<List<CatalogItem<Type>>>(ex.GetAsResult());
            }
        }

        /// <summary>
        /// Appends each part's text and a backslash to BasePath, the same form
        /// ObjectCatalogFolderInfo uses for SubDirectory; two parts give BasePath, the first part's
        /// text, a backslash, the second part's text and a backslash. Whether the folder exists is
        /// not checked.
        /// </summary>
        public string GetDirectory(IEnumerable<ObjectCatalogIdPart> idPath)
        {
            var sb = new StringBuilder(BasePath);
            foreach (var idPart in idPath)
            {
                sb.Append(idPart.ToString());
                sb.Append('\\');
            }
            var directoryPath = sb.ToString();
            return directoryPath;
        }

        /// <summary>
        /// Walks from the top folder down the branch named by idPath, collecting items from
        /// matching files at every level. The folder at level n looks up idPath[n] among its
        /// children: with idPath [X, Y] the top folder, then X, then X's child Y are read, and the
        /// walk stops because Count 2 &lt;= LevelIndex 2. A missing child ends the walk early with
        /// what was found so far.
        /// </summary>
        private Dictionary<string, CatalogItem> GetCatalogItems(IList<ObjectCatalogIdPart> idPath, Func<string, ObjectCatalogFolderInfo, bool> fileNameMatches, string xmlNodeName)
        {
            var foundItems = new Dictionary<string, CatalogItem>();

            var curFolderInfo = this.TopFolderInfo;
            do
            {
                // Items are keyed by ID, so an item in a deeper folder replaces one with the same
                // ID from a higher folder.
                curFolderInfo.AddAllItemsFromFiles(idPath, fileNameMatches, xmlNodeName, foundItems);
                if (idPath.Count <= curFolderInfo.LevelIndex)
                {
                    curFolderInfo = null;
                    break;
                }

                // On a miss TryGetValue sets curFolderInfo to null, and the break leaves the loop
                // before that null could be used.
                if (!curFolderInfo.ChildFolders.TryGetValue(idPath[curFolderInfo.LevelIndex], out curFolderInfo))
                {
                    break;
                }
            }
            while (curFolderInfo.IsNotNull());

            return foundItems;
        }

        private List<CatalogItem> GetAllCatalogItems(Func<string, ObjectCatalogFolderInfo, bool> fileNameMatches, string xmlNodeName)
        {
            // This function is implemented non-recursively because recursion can fill the callstack
            // doing a depth-first exhaustive search.
            var results = new List<CatalogItem>();

            // This is a stack, so folders are visited depth-first with the last-pushed child
            // first, and the order of the results follows that traversal.
            var folderQueue = new Stack<ObjectCatalogFolderInfo>();
            folderQueue.Push(this.TopFolderInfo);
            do
            {
                var curFolder = folderQueue.Pop();
                foreach (var childFolder in curFolder.ChildFolders.Values)
                {
                    folderQueue.Push(childFolder);
                }
                // Every matching item is appended, so the same ID from different folders or files
                // can appear more than once.
                curFolder.AddAllItemsFromFiles(fileNameMatches, xmlNodeName, results);
            }
            while (folderQueue.Count > 0);

            return results;
        }

        internal static void SetDefaultCatalogForUnitTests()
        {
            SetPathToLocalObjectCatalog();
        }

        /// <summary>
        /// When the argument is omitted, CallerFilePath supplies the compile-time path of this
        /// source file, and the catalog location is derived from that path.
        /// </summary>
        private static void SetPathToLocalObjectCatalog([CallerFilePath] string path = "")
        {
            // The folder four levels above the source file supplies the configuration suffix from
            // its seventh character on; a name shorter than six characters makes Substring throw.
            string processingPath = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(path))));
            string configSuffix = Path.GetFileName(processingPath).Substring(6);
            string locWithRaCdFolder = Path.GetDirectoryName(Path.GetDirectoryName(processingPath));
            // Under a path containing Gated, the suffix comes instead from the folder above: the
            // text before its first underscore, prefixed with a dash only if it contains Team and
            // empty otherwise. A folder named Team7_x yields -Team7, while Main_x yields no
            // suffix; a name without an underscore makes Substring(0, -1) throw.
            if (locWithRaCdFolder.Contains("Gated"))
            {
                string gatedFolderName = Path.GetFileName(Path.GetDirectoryName(locWithRaCdFolder));
                int index = gatedFolderName.IndexOf('_');
                configSuffix = gatedFolderName.Substring(0, index);
                if (!configSuffix.Contains("Team"))
                {
                    configSuffix = string.Empty;
                }
                else
                {
                    configSuffix = "-" + configSuffix;
                }
            }

            // The result has the form root\RACD_Install\UDC\Config4 plus the suffix; the separator
            // is appended at construction because BasePath must end with one.
            string config4path = Path.Combine(locWithRaCdFolder, "RACD_Install", "UDC", "Config4" + configSuffix);

            Default = new ObjectCatalog(config4path + Path.DirectorySeparatorChar);
        }

        internal const string XmlFileExtension = ".iux";
        private const string s_XmlTag_Id = "ID";
    }
}
