using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ZalveLia.Acf.ComponentModel.Composition.Hosting
{
    /// <summary>
    /// The shell's component model: one MEF container over the exported parts of the assemblies in
    /// the program's folder, composed the first time it is asked for.
    /// </summary>
    public class AcfComponentModel : IAcfComponentModel
    {
        private readonly string _folder;
        private readonly object _syncRoot = new object();
        private AggregateCatalog _catalog;
        private CompositionContainer _container;

        public AcfComponentModel(string folder)
        {
            _folder = folder;
        }

        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        public ComposablePartCatalog DefaultCatalog
        {
            get { return Container.Catalog; }
        }

        public ICompositionService DefaultCompositionService
        {
            get { return Container; }
        }

        public ExportProvider DefaultExportProvider
        {
            get { return Container; }
        }

        private CompositionContainer Container
        {
            get
            {
                lock (_syncRoot)
                {
                    if (_container == null)
                    {
                        _catalog = new AggregateCatalog();
                        foreach (string file in Directory.GetFiles(_folder, "*.dll"))
                        {
                            Type[] parts = PartTypes(file);
                            if (parts.Length > 0)
                            {
                                _catalog.Catalogs.Add(new TypeCatalog(parts));
                            }
                        }
                        _container = new CompositionContainer(_catalog);
                    }
                    return _container;
                }
            }
        }

        /// <summary>
        /// The classes of the assembly that export themselves. An assembly that does not load, or
        /// types that need assemblies which are not here, are passed over.
        /// </summary>
        private static Type[] PartTypes(string file)
        {
            Type[] types;
            try
            {
                types = Assembly.LoadFrom(file).GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            catch (Exception)
            {
                return new Type[0];
            }
            return types.Where(type => type != null && IsPart(type)).ToArray();
        }

        private static bool IsPart(Type type)
        {
            try
            {
                return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(ExportAttribute), true);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
