/*
 * Wraps another set of port arguments for the XML import, adding the source file name and a table
 * of wirings while passing most settings straight through to the wrapped object. Members that only
 * the concrete AcfCorePortArguments type offers are reached by a type test. When the wrapped
 * object is of another kind, they fall back to an empty list, null, false or an empty string.
 * Wrappers may be nested: ProjectFilePath and GetInnerOptions look through an inner
 * Isa5XmlPortOptions to reach the object beneath it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZalveLia.Acf;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class Isa5XmlPortOptions : IAcfCorePortArguments
    {
        /// <summary>
        /// Wirings are held here, not in the wrapped arguments, so each wrapper has its own table.
        /// </summary>
        private Dictionary<Isa5Symbol, Isa5ComplexBodyValue> _wirings = new Dictionary<Isa5Symbol, Isa5ComplexBodyValue>();
        private readonly IAcfCorePortArguments _innerOptions;
        private readonly string _fileName;

        public Isa5XmlPortOptions(string fileName, IAcfCorePortArguments innerOptions)
        {
            _fileName = fileName;
            _innerOptions = innerOptions;
        }

        public IAcfCorePortArguments InnerOptions
        {
            get { return _innerOptions; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Directory part of FileName, which is null when FileName is null or a root path.
        /// </summary>
        public string FileDirectory
        {
            get { return Path.GetDirectoryName(FileName); }
        }

        public string FilePath
        {
            get { return InnerOptions.FilePath; }
            set { InnerOptions.FilePath = value; }
        }

        public bool IsIncludingAnnex
        {
            get { return InnerOptions.IsIncludingAnnex; }
            set { InnerOptions.IsIncludingAnnex = value; }
        }

        public IList<string> DependentFiles
        {
            get { return InnerOptions.DependentFiles; }
        }

        public IList<string> ModifiedFiles
        {
            get { return InnerOptions.ModifiedFiles; }
        }

        public IList<string> MissingFiles
        {
            get { return InnerOptions.MissingFiles; }
        }

        public bool Recursive
        {
            get { return InnerOptions.Recursive; }
            set { InnerOptions.Recursive = value; }
        }

        public IList<string> Messages
        {
            get { return InnerOptions.Messages; }
        }

        public bool PreserveIdentity
        {
            get { return InnerOptions.PreserveIdentity; }
            set { InnerOptions.PreserveIdentity = value; }
        }

        /// <summary>
        /// Checks the concrete type first, then recurses into a nested wrapper, so a chain of
        /// wrappers ends at the first AcfCorePortArguments; any other inner type gives an empty
        /// string.
        /// </summary>
        public string ProjectFilePath
        {
            get
            {
                var options = InnerOptions as AcfCorePortArguments;
                if (options != null)
                {
                    return options.ProjectFilePath;
                }

                var isa5Options = InnerOptions as Isa5XmlPortOptions;
                if (isa5Options != null)
                {
                    return isa5Options.ProjectFilePath;
                }
                return string.Empty;
            }
        }

        public IList<IAcfSymbolicElement> RootElements
        {
            get
            {
                // A new empty list is returned when the inner object is not AcfCorePortArguments,
                // so items added to it are lost and IsPartialProject stays false.
                var options = InnerOptions as AcfCorePortArguments;
                if (options == null)
                {
                    return new List<IAcfSymbolicElement>();
                }

                return options.RootElements;
            }
        }

        public AcfCorePortFilter ContentFilterCallback
        {
            get
            {
                var options = InnerOptions as AcfCorePortArguments;
                if (options == null)
                {
                    return null;
                }

                return options.ContentFilterCallback;
            }
            // Setting has no effect unless the inner object is AcfCorePortArguments.
            set
            {
                var options = InnerOptions as AcfCorePortArguments;
                if (options != null)
                {
                    options.ContentFilterCallback = value;
                }
            }
        }

        /// <summary>
        /// The callback answers whether to filter an item out, so its result is inverted; with no
        /// callback every item is included.
        /// </summary>
        public bool IsIncluding(object context, string flag)
        {
            if (ContentFilterCallback == null)
            {
                return true;
            }

            return !ContentFilterCallback(context, flag);
        }

        public bool IsPartialProject
        {
            get { return RootElements.Count > 0; }
        }

        /// <summary>
        /// The setter ignores its value, because the flag comes only from a concrete inner object.
        /// </summary>
        public bool IsAppend
        {
            get
            {
                var options = InnerOptions as AcfCorePortArguments;
                return options != null && options.IsAppend;
            }
            set { }
        }

        /// <summary>
        /// For each root, walks up the parent chain and yields every element of type T, the root
        /// included. It stops after an IAcfLibrary, which is still yielded first if it is a T.
        /// Ancestors shared by several roots are yielded once per root; for example, two roots in
        /// the same library give that library twice.
        /// </summary>
        public IEnumerable<T> GetUsedElements<T>() where T : IAcfSymbolicElement
        {
            foreach (var element in RootElements)
            {
                var current = element;
                while (current != null)
                {
                    if (current is T)
                        yield return (T)current;

                    if (current is ZalveLia.Acf.Core.Authoring.IAcfLibrary)
                        break;

                    current = current.ParentSymbolicElement;
                }
            }
        }

        /// <summary>
        /// Records three entries per exception: source, message and stack trace. Inner exceptions
        /// are not written.
        /// </summary>
        public void WriteException(Exception ex)
        {
            Messages.Add(ex.Source);
            Messages.Add(ex.Message);
            Messages.Add(ex.StackTrace);
        }

        /// <summary>
        /// Returns the inner object if it is a T, and otherwise searches down through nested
        /// wrappers; the result is null when no object in the chain is a T.
        /// </summary>
        internal T GetInnerOptions<T>() where T : class, IAcfCorePortArguments
        {
            if (InnerOptions is T)
            {
                return InnerOptions as T;
            }
            var options = InnerOptions as Isa5XmlPortOptions;
            if (options != null)
            {
                return options.GetInnerOptions<T>();
            }
            return default(T);
        }

        public Dictionary<Isa5Symbol, Isa5ComplexBodyValue> Wirings
        {
            get { return _wirings; }
        }
    }
}
