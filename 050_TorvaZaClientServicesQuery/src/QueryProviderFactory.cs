/*
 * Builds IQuery objects through a single process-wide, lazily created instance. It loads a fixed
 * assembly by name and creates an instance of a configurable class name from it. SetProvider and
 * SetType change the class name and the resource service type used by later Create calls. Create
 * logs any load or creation failure and rethrows it as a TargetInvocationException.
 */
using System;
using System.Reflection;
using TorvaZa.Logging;

namespace TorvaZa.Client.Services.Query
{
    public class QueryProviderFactory
    {
        private const string DefaultQueryClass = "TorvaZa.Client.Services.Query.Query";
        private const string DefaultQueryRuntimeAssemblyName = "TELVEVIO.ViewDesigner.DIB.Data";

        private ResourceServiceType _resourceServiceType;

        private static QueryProviderFactory _self;


        //This what is used by default.
        private string _runTimeClassName = DefaultQueryClass;

        protected QueryProviderFactory()
        {
        }

        /// <summary>
        /// On a static method, Synchronized locks on the type, so concurrent first calls create
        /// only one instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static QueryProviderFactory Instance()
        {
            if (_self == null)
            {
                _self = new QueryProviderFactory();
            }
            return _self;
        }


        public IQuery Create()
        {
            return CreateViaReflection(GetProvider());
        }

        private IQuery CreateViaReflection(string dotNetClassName)
        {
            // The list holds one assembly, and the loop stops at the first assembly that yields an
            // IQuery.
            string[] dllLocations = { DefaultQueryRuntimeAssemblyName };
            IQuery query = null;
            try
            {
                foreach (string dllLocation in dllLocations)
                {
                    Assembly assembly = Assembly.Load(dllLocation);

                    // CreateInstance returns null when the type is not found, and the as cast
                    // gives null when the object does not implement IQuery. In both cases Create
                    // returns null rather than throwing.
                    query = assembly.CreateInstance(dotNetClassName) as IQuery;

                    if (query != null)
                    {
                        // Each new query gets the type last passed to SetType, or the enum's
                        // default value if SetType was never called.
                        query.SetResourceServiceType(_resourceServiceType);
                        break;
                    }
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                LogWrapper.LogException(MethodBase.GetCurrentMethod().ToString() + ": FileNotFound Exception thrown during class instance creation:", ex);
                    // Each catch logs, then rethrows as TargetInvocationException with the
                    // original as the inner exception. The file-specific catches come first,
                    // because the general catch would also match them.
                    throw new TargetInvocationException("FileNotFound Exception thrown during class instance creation:", ex);
            }
            catch (System.IO.FileLoadException ex)
            {
                LogWrapper.LogException(MethodBase.GetCurrentMethod().ToString() + ": FileLoad Exception thrown during class instance creation:", ex);
                    throw new TargetInvocationException("FileLoad Exception thrown during class instance creation:", ex);
            }
            catch (Exception ex)
            {
                LogWrapper.LogException(MethodBase.GetCurrentMethod().ToString() + ": Exception thrown during class instance creation:", ex);
                    throw new TargetInvocationException("Exception thrown during class instance creation:", ex);
            }
            return query;
        }

        public void SetType(ResourceServiceType resourceServiceType)
        {
            _resourceServiceType = resourceServiceType;
        }


        public string GetProvider()
        {
            return _runTimeClassName;
        }

        public void SetProvider(string queryRunTime)
        {
            // Null or empty names are ignored, and the previous class name is kept.
            if (!string.IsNullOrEmpty(queryRunTime))
            {
                _runTimeClassName = queryRunTime;
            }
        }

    }
}
