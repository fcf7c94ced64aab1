/*
 * Writes and reads exchanged envelopes as binary formatter streams on the channel's Stream, and
 * reports binary as the production layout. On reading, every type name in the stream goes through
 * the nested binder, which resolves the type and rejects anything outside a fixed set of envelope
 * parts, framework values, collections and runtime holder types. Before the first read in the
 * process, the shell is asked for its installed modules. During each read, an assembly resolve
 * handler is active that matches requested assemblies by simple name against those already loaded.
 * Failures are rethrown as InvalidOperationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DataImport;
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
        /// Static, so it is shared by every channel instance, and only the first read in the
        /// process asks the shell for its modules.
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
            // Flushes so that bytes buffered by the stream are pushed on once the whole envelope
            // is written.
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
                // The binder is set before Deserialize, so each type name in the stream passes
                // through BindToType before any object of that type is created.
                formatter.Binder = new EnvelopeBinder();

                // we need to wait until all modules are loaded and then subscribe to this
                // event
                if (!_isModulesLoaded)
                {
                    if (AcfShell.Shell != null)
                    {
                        ((IAcfShell) AcfShell.Shell).GetInstalledModules();
                    }

                    // Set even when no shell exists, so later reads do not try again.
                    _isModulesLoaded = true;
                }

                // Subscribed just before the read and removed in the finally block, so the handler
                // is active only during this read, even when deserialization throws.
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                envelope = formatter.Deserialize(Stream) as IAcfEnvelope;

            }
            catch (SerializationException serEx)
            {
                // BindToType attaches a TypeLoadException only when a type name cannot be resolved
                // at all, and that case gets the more-recent-version message. A type that resolves
                // but is not allowed has no inner exception and gets the general message.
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
                // Catches any other failure, such as an error while reading the stream.
                throw new InvalidOperationException(ImportExport.ServiceUnhandledException, ex);
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            }

            return envelope;
        }

        /// <summary>
        /// Matches on simple name only, ignoring version, culture and key, so a stream naming an
        /// older version of an assembly binds to the loaded one. The first match in GetAssemblies
        /// order wins, and null lets the load fail.
        /// </summary>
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

            return null;
        }
        #endregion

        /// <summary>
        /// Binds only the types that an exported envelope holds: the envelopes, their annexes, annexed data,
        /// row identifiers, persist ids and typed data sets (of the product or of its plug-ins), the plain
        /// framework values and collections they use, and the holders of the types and handlers they keep.
        /// Any other type name in the stream makes deserialization throw instead of creating an object of that type.
        /// </summary>
        private sealed class EnvelopeBinder : SerializationBinder
        {
            /// <summary>
            /// Checked by assignability, so a type passes if it implements or derives from any of
            /// these.
            /// </summary>
            private static readonly Type[] PartTypes =
            {
                typeof(IAcfEnvelope), typeof(IAcfAnnexedData), typeof(AcfDataAnnex), typeof(AcfDataTableRowIdentifier),
                typeof(AcfPersistId), typeof(DataSet), typeof(DataTable)
            };

            private static readonly HashSet<Type> ValueTypes = new HashSet<Type>
            {
                typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid), typeof(DBNull),
                typeof(Version), typeof(ArrayList), typeof(Hashtable), typeof(BitArray), typeof(PropertyCollection),
                typeof(List<>), typeof(Collection<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>)
            };

            /// <summary>
            /// Compared by full name rather than by Type, because these are non-public types of the
            /// core library.
            /// </summary>
            private static readonly HashSet<string> HolderTypeNames = new HashSet<string>
            {
                "System.UnitySerializationHolder", "System.DelegateSerializationHolder",
                "System.DelegateSerializationHolder+DelegateEntry", "System.Reflection.MemberInfoSerializationHolder",
                "System.Collections.Generic.ObjectEqualityComparer`1", "System.Collections.Generic.GenericEqualityComparer`1",
                "System.Collections.Generic.EnumEqualityComparer`1"
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes an unknown type return null instead of throwing here.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null)
                {
                    throw new SerializationException("Unknown type in envelope: " + typeName, new TypeLoadException(typeName));
                }
                if (!IsEnvelopeType(type))
                {
                    throw new SerializationException("Unexpected type in envelope: " + typeName);
                }
                return type;
            }

            private static bool IsEnvelopeType(Type type)
            {
                if (type.IsArray)
                {
                    // Arrays are judged by their element type. For example, string[][] recurses
                    // twice and reaches string.
                    return IsEnvelopeType(type.GetElementType());
                }
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                {
                    // For example, Dictionary<string, Guid> passes because Dictionary<,>, string
                    // and Guid all pass, while List<Assembly> fails because Assembly is not among
                    // the allowed core types.
                    return IsEnvelopeType(type.GetGenericTypeDefinition()) && Array.TrueForAll(type.GetGenericArguments(), IsEnvelopeType);
                }
                if (type.IsPrimitive || type.IsEnum || ValueTypes.Contains(type))
                {
                    return true;
                }
                // Any other core library type passes only if it is one of the named holders.
                if (type.Assembly == typeof(object).Assembly)
                {
                    return HolderTypeNames.Contains(type.FullName);
                }
                // Types from the assembly that defines DataSet are rejected here, including
                // DataSet and DataTable themselves. A class from another assembly that derives
                // from DataSet or implements IAcfEnvelope passes.
                return type.Assembly != typeof(DataSet).Assembly && Array.Exists(PartTypes, part => part.IsAssignableFrom(type));
            }
        }
    }
}
