using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Symbolic elements's look up table.
    /// </summary>
    /// <example>
    /// <para>
    /// Each element in the table is associated with a name.
    /// While the name itself is a key for looking up the symbolic element,
    /// the <see cref="IAcfNamedPart.Name"/> property should return the same
    /// object as the key being used to retrieve it.
    /// </para>
    /// <para>
    /// In a AAC universe, variable and function block instance don't share the same
    /// name space.  If each one is got from the lookup table, the returning object
    /// will be a variable if we search using <see cref="AcfVariable"/>'s name or
    /// a function block instance if we search using <see cref="AcfFunctionBlockInstance"/>'s name.
    /// </para>
    /// </example>
    /// <example>
    /// <para>
    /// AAC symbolic name is case insensitive.  In other words,
    /// an element named `foo' is compatible with `FOO', `Foo' and `foO'.
    /// </para>
    /// <para>
    /// Inside the lookup table, the storage behavior is case
    /// insensitive.  No duplication will be found using different
    /// letter case and, so-called, `alias' names.
    /// </para>
    /// </example>
    /// <example>
    /// <para>
    /// AAC symbolic name is composed of a list of identifier
    /// seperated by `.' characters.
    /// In other words, a name is a `path' to descent from
    /// container element to its contents.
    /// </para>
    /// <para>
    /// Due to this property, the same element in the thread variable
    /// pool, could be found with different names.  Using the following
    /// project stucture as an example,
    /// </para>
    /// <para><c>
    /// Thread Instance: THREAD_NAME_0
    ///   Actual Thread: &#160;ExecutableFB_NAME_3
    ///     Variable: VAR_NAME_0
    ///   Executable Function Block Instance: ExecutableFB_NAME_3
    ///     Actual Function Block: ExecutableFB_NAME_2
    ///       Variable: VAR_NAME_0
    ///     Executable Function Block Instance: ExecutableFB_NAME_2
    ///       Actual Function Block: ExecutableFB_NAME_1
    ///         Variable: VAR_NAME_0
    ///       Executable Function Block Instance: ExecutableFB_NAME_1
    ///         Actual Function Block: RootFB_NAME
    ///           Variable: VAR_NAME_0
    /// </c></para>
    /// <para>
    /// The variable named "VAR_NAME_0" can be searched by giving
    /// the following keys,
    /// </para>
    /// <list type="bullet">
    /// <item>VAR_NAME_0</item>
    /// <item>ExecutableFB_NAME_3.VAR_NAME_0</item>
    /// <item>ExecutableFB_NAME_3.ExecutableFB_NAME_2.VAR_NAME_0</item>
    /// <item>ExecutableFB_NAME_3.ExecutableFB_NAME_2.ExecutableFB_NAME_1.VAR_NAME_0</item>
    /// <item>ExecutableFB_NAME_3.ExecutableFB_NAME_2.ExecutableFB_NAME_1.RootFB_NAME.VAR_NAME_0</item>
    /// </list>
    /// </example>
    public class AcfSymbolicElementTable : IAcfSymbolicElementTable
    {

        /// <summary>
        /// This effectly returns an default empty lookup table.
        /// </summary>
        public static readonly AcfSymbolicElementTable Empty = new AcfSymbolicElementTable();

        /// <summary>
        /// Always true, so the shared scope cache is always used and the non-cached branch does not
        /// run.
        /// </summary>
        private static readonly bool UseCache = true;

        private static readonly IList<IAcfSymbolicElement> EmptySymbols
            = Enumerable.Empty<IAcfSymbolicElement>().ToList().AsReadOnly();

        /// <summary>
        /// Lookup table.  Each symbol can shared
        /// same name among each other.  Name by itself
        /// is a key, <see cref="AcfSymbolicElementTable"/> comment section 
        /// gives a few key examples and storing/searching behavior.
        /// </summary>
        private ILookup<string, IAcfSymbolicElement> _symbolsLookup;

        /// <summary>
        /// Creates an empty look up table.
        /// </summary>
        /// <param name="scope">Parent container element that contains symbolic element.</param>
        public AcfSymbolicElementTable(IAcfElement scope)
        {
            Scope = scope;
        }

        /// <summary>
        /// Creates an empty ZalveLia symbol lookup table.
        /// </summary>
        public AcfSymbolicElementTable()
            : this(null)
        {
        }

        /// <summary>
        /// <see cref="IAcfSymbolicElementTable.Symbols"/>
        /// </summary>
        public IEnumerable<IAcfSymbolicElement> Symbols
        {
            get
            {
                // Flattens the groups, so each symbol appears once, under its own name.
                return SymbolsLookup.SelectMany(grouping => grouping);
            }
        }

        /// <summary>
        /// <see cref="IAcfSymbolicElementTable.Symbols"/>
        /// </summary>
        public IList SymbolsList
        {
            get
            {
                // A new list is built on each call; changes to it do not reach the table.
                return Symbols.ToList();
            }
        }

        /// <summary>
        /// Retrieves the element's lookup table.
        /// </summary>
        /// <returns>Element's lookup.</returns>
        protected virtual ILookup<string, IAcfSymbolicElement> GetSymbolicElements()
        {
            IEnumerable<IAcfSymbolicElement> symbolsSourceList =
                GetSymbolicElementSourceCollections()
                .SelectMany(collection => collection.BindingList.OfType<IAcfSymbolicElement>());

            // Names compare case-insensitively, so foo and FOO share a key. Distinct drops one
            // element reached through two collections, and a null name is grouped under the empty
            // string.
            ILookup<string, IAcfSymbolicElement> result = symbolsSourceList
                .Except(GetListOfUnsupportedSymbols())
                .Distinct()
                .ToLookup(symbolicElement => symbolicElement.Name ?? String.Empty, StringComparer.InvariantCultureIgnoreCase);

            return result;
        }

        /// <summary>
        /// Gets the list of unsupported symbols
        /// </summary>
        protected virtual IEnumerable<IAcfSymbolicElement> GetListOfUnsupportedSymbols()
        {
            return Enumerable.Empty<IAcfSymbolicElement>();
        }

        /// <summary>
        /// Gets or sets the scope in which
        /// <see cref="IAcfSymbolicElement"/> is defined.
        /// </summary>
        protected IAcfElement Scope
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a collection of symbolic element source collections that provides not only symbolic
        /// elements but also dependency elements that provides symbolic element collections
        /// by their own.
        /// </summary>
        /// <returns>A collection of symbolic element source collections.</returns>
        protected virtual IEnumerable<IAcfCollection> GetSymbolicElementSourceCollections()
        {
            if (Scope == null)
            {
                // A table with no scope has no sources, so the lookup is empty.
                return Enumerable.Empty<IAcfCollection>();
            }

            // Get symbol element collections from all child elements.
            IEnumerable<IAcfCollection> acfSymbolSourceCollections = 
                Scope.GetThreadElements<IAcfElement>()
                .SelectMany(element => element.GetCollections());

            // Get dependency symbol element collections from all child elements.
            IEnumerable<IAcfCollection> dependenciesSymolicElementCollections =
                Scope.GetThreadElements<IAcfElement>()
                .OfType<IDependenciesSymbolicElementCollectionsProvider>()
                .SelectMany(element => element.GetDependenciesSymbolicElementCollections());

            // Children's own collections come first, then the collections their dependencies
            // provide.
            return acfSymbolSourceCollections.Concat(dependenciesSymolicElementCollections);
        }

        /// <summary>
        /// Gets symbol lookup table.
        /// </summary>
        private ILookup<string, IAcfSymbolicElement> SymbolsLookup
        {
            get
            {
                if (_symbolsLookup == null)
                {
                    ILookup<string, IAcfSymbolicElement> result;

                    if (UseCache)
                    {
                        // A scope-less table gets an empty lookup, built with the same comparer as
                        // the full case.
                        if (Scope == null)
                        {
                            result = Enumerable.Empty<IAcfSymbolicElement>()
                                .ToLookup(symbolicElement => symbolicElement.Name ?? string.Empty, StringComparer.InvariantCultureIgnoreCase);
                        }
                        else
                        {
                            // Tables with the same scope share one lookup. On a miss, the binding
                            // lists read here are stored with the result.
                            result = CachedLookUp.Get(Scope);
                            if (result == null)
                            {
                                List<IBindingList> bindingList = new List<IBindingList>();

                                // Get symbol element collections from all child elements.
                                IEnumerable<IAcfCollection> symbolSourceCollections =
                                    GetSymbolicElementSourceCollections();

                                foreach (IAcfCollection collection in symbolSourceCollections)
                                {
                                    bindingList.Add(collection.BindingList);
                                }

                                result = GetSymbolicElements();

                                CachedLookUp.Set(Scope, result, bindingList);
                            }
                        }
                    }
                    else
                    {
                        result = GetSymbolicElements();
                    }

                    // The lookup is kept in the instance once built, so later changes are seen
                    // only through what CachedLookUp returns on first use.
                    _symbolsLookup = result;
                }

                return _symbolsLookup;
            }
        }

        /// <summary>
        /// Trims off any preceeding bit array indices from specified string.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        /// <example>
        /// Here are a list of trim examples,
        /// <list type="table">
        /// <listheader>
        ///   <term>Input</term>
        ///   <description>Result</description>
        /// </listheader>
        /// <item>
        ///   <term>VAR.SUBVAR[1]</term>
        ///   <description>VAR.SUBVAR</description>
        /// </item>
        /// <item>
        ///   <term>VAR[1].SUBVAR</term>
        ///   <description>VAR</description>
        /// </item>
        /// <item>
        ///   <term>VAR.SUBVAR</term>
        ///   <description>VAR.SUBVAR</description>
        /// </item>
        /// <item>
        ///   <term>VAR[1]</term>
        ///   <description>VAR</description>
        /// </item>
        /// <item>
        ///   <term>[1]</term>
        ///   <description>(empty string)</description>
        /// </item>
        /// <item>
        ///   <term>[1].VAR</term>
        ///   <description>(empty string)</description>
        /// </item>
        /// </list>
        /// </example>
        private static string TrimArrayIndex(string name)
        {
            // Only the first '[' counts; everything after it, including later path parts, is
            // dropped.
            int idx = name.IndexOf('[');

            if (idx == 0)
            {
                // Unlike `.' character, `[' character must follow a string.
                // Otherwise, this is not a valid name.
                return String.Empty;
            }
            else if (idx >= 0)
            {
                // Trim anything after `['
                return name.Substring(0, idx);
            }

            // else there is no `[' character in the original string,
            // so ... does not matter.

            return name;
        }

        /// <summary>
        /// Finds direct child element.
        /// </summary>
        /// <param name="parent">Container element object.</param>
        /// <param name="childName">The child's element name being searched.</param>
        /// <returns></returns>
        private static IAcfSymbolicElement FindChild(IAcfElement parent, string childName)
        {
            // Null parents and empty names are never found.
            if (parent == null || string.IsNullOrEmpty(childName))
            {
                return null;
            }

            ILookup<string, IAcfSymbolicElement> childrenTable = parent
                .GetCollectionsItems<IAcfSymbolicElement>()
                .ToLookup(symbol => symbol.Name, StringComparer.InvariantCultureIgnoreCase);

            return childrenTable[childName].FirstOrDefault();
        }

        /// <summary>
        /// Finds access path of a AAC symbolic element.
        /// </summary>
        /// <param name="parent">Container element object.</param>
        /// <param name="subNames">A list of remaining nested name list.</param>
        /// <returns></returns>
        private static IAcfSymbolicElement FindAccessPath(IAcfElement parent, IList<string> subNames)
        {
            if (subNames == null || subNames.Count == 0)
            {
                return null;
            }

            // Each path step looks only among the direct children of the previous element.
            IAcfSymbolicElement nested = FindChild(parent, subNames[0]);
            if (nested == null)
            {
                return null;
            }

            if (subNames.Count == 1)
            {
                return nested;
            }

            // Traversal downward to find more derived child elements.
            subNames.RemoveAt(0);

            // The remainder is copied so each recursion works on its own list.
            IAcfSymbolicElement result = FindAccessPath(nested, subNames.ToList());

            // If a deeper part is not found, the deepest match so far is returned. For A.B.X where
            // X is missing, B is returned.
            return result ?? nested;
        }

        /// <summary>
        /// Finds nested element via path name.
        /// <para>
        /// The search algorithm is a little more complicated than a simple dictionary.
        /// The original name string first is split into pieces (the splitted delimeter is '.').
        /// Start from the most leftmost piece, extract the element by name from the default
        /// lookup table.  If there is more pieces left, continue the search path using the
        /// more deep nested name.
        /// </para>
        /// </summary>
        /// <param name="name">Nested name.</param>
        private IEnumerable<IAcfSymbolicElement> FindAccessPath(string name)
        {
            // An empty name splits into one empty piece, which the check below catches.
            List<string> subNames = new List<string>(name.Split('.'));

            if (subNames.Count == 0 || string.IsNullOrEmpty(subNames[0]))
            {
                return EmptySymbols;
            }

            // Fetch the root term from the default lookup table.
            IList<IAcfSymbolicElement> elements = Find(subNames[0]);

            if (subNames.Count == 1)
            {
                // If having no more nested names left, return the element
                // to the caller.
                return elements;
            }

            subNames.RemoveAt(0);

            // Once more nested names are presented, search it inside the container element.
            List<IAcfSymbolicElement> resultSymbols = elements
                .Select(symbol => FindAccessPath(symbol, subNames.ToList())).Where(child => child != null).ToList();

            if (!resultSymbols.Any())
            {
                // If no nested part resolves, the elements matched by the root piece are returned.
                return elements;
            }

            return resultSymbols;
        }

        /// <summary>
        /// Finds symbolic element in the table.  Element can be found
        /// using a partial name or just an object name.  See the comment above
        /// of the class for an full example.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private IList<IAcfSymbolicElement> Find(string name)
        {
            if (name == null)
            {
                // A null name returns every symbol, while an empty name returns none.
                return Symbols.ToList();
            }

            if (string.IsNullOrEmpty(name))
            {
                return EmptySymbols;
            }

            // Remove any trailing [...] stuffs, since we may be 
            // searching for an array element, eg. VAR[1].SUBVAR
            string actualName = TrimArrayIndex(name);

            if (string.IsNullOrEmpty(actualName))
            {
                // Shortcut.
                return EmptySymbols;
            }

            // First check if the root or global variable.
            List<IAcfSymbolicElement> resultList = SymbolsLookup[actualName].ToList();

            // Now search from declared children elements only.
            if (actualName.IndexOf('.') != -1)
            {
                // Full-name matches come first, followed by path results, so one element may
                // appear twice.
                resultList = resultList.Concat(FindAccessPath(actualName)).ToList();
            }

            return resultList;
        }

        /// <summary>
        /// <see cref="IAcfSymbolicElementTable.Find{T}(string)"/>
        /// </summary>
        /// <typeparam name="T">Symbolic element type.</typeparam>
        /// <param name="name">Symbolic element's name.</param>
        /// <returns>Found symbolic element.</returns>
        public T Find<T>(string name) where T : class, IAcfSymbolicElement
        {
            // Returns null when no element of type T matches.
            return FindAll<T>(name).FirstOrDefault();
        }

        /// <summary>
        /// <see cref="IAcfSymbolicElementTable.Find{T}(string)"/>
        /// </summary>
        /// <typeparam name="T">Symbolic element type.</typeparam>
        /// <param name="name">Symbolic element's name.</param>
        /// <returns>Found symbolic element.</returns>
        public IEnumerable<T> FindAll<T>(string name) where T : class, IAcfSymbolicElement
        {
            // Type filtering comes last, so matches of other types are dropped.
            return Find(name).OfType<T>();
        }
    }
}
