using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Reflection;



namespace SELDALOR.AutomationInterface.MEF
{
    using System;
    using System.Collections.Generic;
    internal class MefImporter<T> : IDisposable
    {
        protected readonly DirectoryCatalog DirectoryCatalog;

        private MefImporter()
        {
        }

        public MefImporter(string path)
            : this()
        {
            //Catalog
            DirectoryCatalog = new DirectoryCatalog(path, "SELDALOR.AutomationInterface.*.dll");
        }

        #region Implementation of MEF

        [ImportMany(AllowRecomposition = true)]
        private IEnumerable<Lazy<T, IDictionary<string, object>>> Imports { get; set; }

        /// <summary>
        /// Do the import.
        /// </summary>
        /// <param name="path"></param>
        protected void DoImport(string path)
        {
            var catalog = new AggregateCatalog
            {
                Catalogs =
                {
                    DirectoryCatalog
                }
            };

            //Adds all the parts found in the executing assembly.
            var assemblyCatalog = new AssemblyCatalog(Assembly.GetExecutingAssembly());
            // The executing assembly's own exports are included next to the plug-ins.
            catalog.Catalogs.Add(assemblyCatalog);

            //Create the CompositionContainer with the parts in the catalog.
            var container = new CompositionContainer(catalog);

            //Fill the imports of this object.
            container.ComposeParts(this);
        }

        #endregion

        /// <summary>
        /// Loads MEF compiled plug-ins 
        /// </summary>
        /// <param name="path">the path</param>
        /// <param name="name">the name</param>
        public ICollection<T> LoadByMef(string path, string name)
        {
            var returnVal = new List<T>();
            DoImport(path);

            foreach (var import in Imports)
            {
                // Any non-empty name throws, so only the empty tag is usable.
                if (string.IsNullOrEmpty(name))
                {
                    // Accessing Value creates the part here, so a failing plug-in throws out of
                    // the load.
                    returnVal.Add(import.Value);
                }
                else
                {
                    throw new NotImplementedException("Filter on metadata name not implemented.");
                }

            }

            return returnVal;
        }

        /// <summary>
        /// true --> Dispose (this<see cref="MefImporter{T}" />) has already been called.
        /// </summary>
        private readonly bool _disposed;

        /// <summary>
        /// HELPER FUNCTION
        /// Perform the common tasks for object cleanup such as
        /// ... object closure, property resetting
        /// </summary>
        /// <param name="disposing">true = release all resources; false = only unmanaged resources are released</param>
        protected virtual void Dispose(bool disposing)
        {
            // _disposed is readonly and never set, so this guard never stops a second call.
            // DirectoryCatalog.Dispose runs on every call.
            if (_disposed)
                return;

            if (disposing)
            {
                // Dispose any disposable objects here.
                DirectoryCatalog.Dispose();
            }
        }

        public void Dispose()
        {
            // Call the disposable object(s)
            Dispose(true);

            // Tell the GC to not bother finalizing
            GC.SuppressFinalize(this);
        }
    }
}
