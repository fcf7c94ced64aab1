/*
 * Writes and reads envelopes with BinaryFormatter on the channel's Stream and reports the binary
 * production layout. Before the first read in the application domain it asks the shell for its
 * installed modules; each read then installs a temporary AssemblyResolve handler that matches
 * assemblies by simple name, and any failure surfaces as an InvalidOperationException with a
 * localized message.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies an implementation of the <see cref="IAcfDistributionChannel"/> interface to handle
    /// distribution of ZalveLia data in a binary format.
    /// </summary>
    public class Isa5DistributionChannelBinary : Isa5DistributionChannel
    {
        #region Fields
        /// <summary>
        /// Shared by all instances and set after the module step even when no shell exists, so
        /// later Deserialize calls skip that step.
        /// </summary>
        private static bool _isModulesLoaded;        
        #endregion

        #region Overrides        
        /// <inheritdoc/>
        protected override Guid GetProductionLayoutCore()
        {
            return AcfProductionLayout.Binary;
        }

        /// <inheritdoc/>
        protected override void SerializeCore(IAcfEnvelope envelope)
        {
            var formatter = new BinaryFormatter();
            formatter.Serialize(Stream, envelope);
            Stream.Flush();
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override IAcfEnvelope DeserializeCore()
        {
            IAcfEnvelope envelope = null;

            try
            {
                var formatter = new BinaryFormatter();


                // we need to wait until all modules are loaded and then subscribe to this
                // event
                if (!_isModulesLoaded)
                {
                    if (AcfShell.Shell != null)
                    {
                        ((IAcfShell) AcfShell.Shell).GetInstalledModules();
                    }

                    _isModulesLoaded = true;
                }

                // Attached only for this call and removed in finally, even when deserialization
                // throws.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                // The as cast yields null when the stream holds an object that is not an
                // IAcfEnvelope, and that null is returned.
                envelope = formatter.Deserialize(Stream) as IAcfEnvelope;

            }
            catch (SerializationException serEx)
            {
                // A TypeLoadException inside means a type named in the stream could not be loaded,
                // reported with the more-recent-version message; other serialization errors get
                // the generic message. What this block throws is not caught by the next catch.
                if (serEx.InnerException is TypeLoadException)
                {
                    throw new InvalidOperationException(ImportExport.MessageWarningMoreRecentVersion, 
                        serEx);
                }

                throw new InvalidOperationException(ImportExport.ServiceUnhandledException, 
                    serEx);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(ImportExport.ServiceUnhandledException, ex);
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            }

            return envelope;
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            //This handler is called only when the common language runtime tries to bind to the assembly and fails.
            AssemblyName name = new AssemblyName(args.Name);
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var assemblyVersion = assembly.GetName();
                if (assemblyVersion.Name == name.Name)
                {
                    return assembly;
                }
            }

            // Null lets the runtime report its normal load failure.
            return null;
        }
        #endregion
    }
}
