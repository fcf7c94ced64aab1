/*
 * Names a .NET type by type name and assembly name, read from or written to XML attributes, and
 * turns that name into a Type or an object. Assembly loading goes through a shared cache and
 * accepts only assemblies whose public key token matches this assembly's or that of the assembly
 * defining int. GetObject creates one instance per TypeInfo, caches it when it is an
 * ICatalogObject and hands callers clones, and it caches failures too. Both static caches are
 * guarded by locks on themselves, and the object cache is keyed by equality of the type and
 * assembly names.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace LORLEVEX.Utilities
{
    public class TypeInfo : IEquatable<TypeInfo>
    {
        /// <summary>
        /// Token of the assembly containing TypeInfo, one of the two keys GetAssembly accepts.
        /// </summary>
        private static readonly byte[] s_FenlevioPublicKeyToken = typeof(TypeInfo).Assembly.GetName().GetPublicKeyToken();
        /// <summary>
        /// Token of the assembly that defines int, the other accepted key.
        /// </summary>
        private static readonly byte[] s_MicrosoftPublicKeyToken = typeof(int).Assembly.GetName().GetPublicKeyToken();
        private static Dictionary<string, Assembly> m_assemblies = new Dictionary<string, Assembly>();
        /// <summary>
        /// Keyed by value equality of TypeInfo, so two instances naming the same type share one
        /// entry; holds failed responses as well as successes.
        /// </summary>
        private static Dictionary<TypeInfo, Response<ICatalogObject>> m_cachedObjects = new Dictionary<TypeInfo, Response<ICatalogObject>>();
        public string Type { get; private set; }
        public string Assembly { get; private set; }
        public TypeInfo(string type, string assembly)
        {
            Type = type;
            Assembly = assembly;
        }

        /// <summary>
        /// The reader must be on the element; both attributes are required, and the reader is left
        /// positioned on the Assembly attribute.
        /// </summary>
        public TypeInfo(XmlReader readerAtElement)
        {
            if (!readerAtElement.MoveToAttribute(m_StrXmlTag_Type))
            {
                throw new Exception("No Type saved in Element");
            }
            Type = readerAtElement.Value;

            if (!readerAtElement.MoveToAttribute(m_StrXmlTag_Assembly))
            {
                throw new Exception("No Assembly saved in Element");
            }
            Assembly = readerAtElement.Value;
        }

        public TypeInfo(XmlNode node)
        {
            var typeAttr = node.Attributes[m_StrXmlTag_Type];
            if (typeAttr == null)
            {
                throw new Exception("No Type saved in Node");
            }
            Type = typeAttr.Value;

            var assemblyAttr = node.Attributes[m_StrXmlTag_Assembly];
            if (assemblyAttr == null)
            {
                throw new Exception("No Assembly saved in Node");
            }
            Assembly = assemblyAttr.Value;
        }

        public TypeInfo(System.Type type)
        {
            Type = type.FullName;
            // The assembly's FullName is its display name with version and key, the form
            // GetAssembly loads later.
            Assembly = type.Assembly.FullName;
        }

        private string TypeAssemblyKey
        {
            get
            {
                return Type + '#' + Assembly;
            }
        }

        private System.Reflection.Assembly GetAssembly()
        {
            return GetAssembly(this.Assembly);
        }

        /// <summary>
        /// Checks the cache first; on a miss it loads the assembly reflection-only just to read its
        /// public key token, and fully loads and caches it only when that token matches one of the
        /// two accepted tokens. A rejected or unloadable assembly throws and is not cached, so the
        /// next call tries again.
        /// </summary>
        private static System.Reflection.Assembly GetAssembly(string assemblyName)
        {
            lock (m_assemblies)
            {
                Assembly assembly;
                if (m_assemblies.TryGetValue(assemblyName, out assembly))
                {
                    return assembly;
                }
                var publicKeyToken = System.Reflection.Assembly.ReflectionOnlyLoad(assemblyName).GetName().GetPublicKeyToken();
                if (publicKeyToken.SequenceEqual(s_FenlevioPublicKeyToken) || publicKeyToken.SequenceEqual(s_MicrosoftPublicKeyToken))
                {
                    assembly = System.Reflection.Assembly.Load(assemblyName);
                    m_assemblies[assemblyName] = assembly;
                    return assembly;
                }
                else
                {
                    throw new Exception("Assembly \"" + assemblyName + "\" is signed with the wrong key - must be TELVEVIO key.");
                }
            }
        }

        public Type GetMyType()
        {
            // The assembly resolver sends assembly names found inside the type string through
            // GetAssembly so the token check applies to them as well; when the type string names
            // no assembly, the type resolver falls back to this TypeInfo's Assembly.
            var type = System.Type.GetType(Type,
                (assemName) => GetAssembly(assemName.FullName),
                (assem, name, ignore) =>
                {
                    if (assem.IsNull())
                    {
                        assem = this.GetAssembly();
                    }
                    return assem.GetType(name);
                }, true);
            // Raises an exception naming both type and assembly if no type came back.
            if (type.IsNull())
            {
                throw new Exception(string.Format(CultureInfo.InvariantCulture,
                    "Type {0} does not exist in assembly {1}", Type, Assembly));
            }
            return type;
        }

        /// <summary>
        /// Caches the ICatalogObject created by this TypeInfo and returns a copy of it.
        /// </summary>
        public Response<object> GetObject()
        {
            lock (m_cachedObjects)
            {
                Response<ICatalogObject> result;
                // Everything runs under one lock, so object creation for all TypeInfos is
                // serialized. A cached failure is returned again without a retry, and a cached
                // success yields a fresh CloneWithoutData of the stored instance.
                if (m_cachedObjects.TryGetValue(this, out result))
                {
                    if (!result.Result.IsSuccess())
                    {
                        return new Response<object>(result.Result);
                    }
                    return new Response<object>(result.Data.CloneWithoutData(), DateTime.MinValue);
                }
                try
                {
                    // The true argument lets a non-public parameterless constructor be used.
                    object obj = Activator.CreateInstance(this.GetMyType(), true);
                    ICatalogObject catalogObject = obj as ICatalogObject;
                    // An object that is not an ICatalogObject is neither cached nor cloned, so
                    // each call creates a new one.
                    if (catalogObject.IsNotNull())
                    {
                        // Only cache ICataloselmeBex.
                        m_cachedObjects[this] = new Response<ICatalogObject>(catalogObject, DateTime.MinValue);
                        // Caller gets a clone
                        obj = catalogObject.CloneWithoutData();
                    }
                    return new Response<object>(obj, DateTime.MinValue);
                }
                catch (Exception ex)
                {
                    // Caching the failure means a type that cannot be created keeps failing for
                    // the rest of the process.
                    m_cachedObjects[this] = new Response<ICatalogObject>(ex.GetAsResult());
                    return new Response<object>(ex.GetAsResult());
                }
            }
        }

        /// <summary>
        /// Casts the object from GetObject to T; a failed creation keeps its result with Data set
        /// to default(T), and an object of the wrong type becomes an exception result instead of
        /// throwing.
        /// </summary>
        public Response<T> GetObject<T>()
        {
            var obj = GetObject();
            if (!obj.Result.IsSuccess())
            {
                return new Response<T>(null, obj.Result, default(T), DateTime.MinValue);
            }
            try
            {
                T result = (T)obj.Data;
                return new Response<T>(null, result, DateTime.MinValue);
            }
            catch (Exception ex)
            {
                return new Response<T>(ex.GetAsResult());
            }
        }

        /// <summary>
        /// Writes the same two attributes the XML constructors read, so a saved element can be read
        /// back into an equal TypeInfo.
        /// </summary>
        public void Save(XmlWriter writerAtElement)
        {
            writerAtElement.WriteAttributeString(m_StrXmlTag_Type, Type);
            writerAtElement.WriteAttributeString(m_StrXmlTag_Assembly, Assembly);
        }

        public bool Equals(TypeInfo other)
        {
            return other.IsNotNull() && Type == other.Type && Assembly == other.Assembly;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TypeInfo);
        }

        /// <summary>
        /// Hashes the same two fields Equals compares, which keeps lookups in the object cache
        /// consistent.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Type, Assembly);
        }

        private const string m_StrXmlTag_Type = "Type";
        private const string m_StrXmlTag_Assembly = "Assembly";
    }
}
