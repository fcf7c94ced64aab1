/*
 * Marks types with a version through TypeVersionAttribute, reads that version back through
 * extension methods on Type and object, and builds an exception message comparing a type's version
 * with an expected one. The attribute cannot repeat and is not inherited, and GetVersion also
 * looks only at the type itself. As a result, a subclass of a versioned type without its own
 * attribute reports null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    [AttributeUsage(AttributeTargets.Class |
                    AttributeTargets.Struct |
                    AttributeTargets.Enum |
                    AttributeTargets.Interface |
                    AttributeTargets.Delegate,
                    AllowMultiple = false,
                    Inherited = false)]
    [TypeVersion("1.0")]
    public class TypeVersionAttribute : VersionAttribute
    {
        public TypeVersionAttribute(Version version)
            : base(version)
        {
        }

        /// <summary>
        /// The string must parse as a Version, such as "1.0" or "2.1.3"; a malformed string makes
        /// the Version constructor throw before the attribute exists.
        /// </summary>
        public TypeVersionAttribute(String version)
            : this(new Version(version))
        {
        }

        public TypeVersionAttribute(Int32 major, Int32 minor)
            : this(new Version(major, minor))
        {
        }

        public TypeVersionAttribute(Int32 major, Int32 minor, Int32 build)
            : this(new Version(major, minor, build))
        {
        }

        public TypeVersionAttribute(Int32 major, Int32 minor, Int32 build, Int32 revision)
            : this(new Version(major, minor, build, revision))
        {
        }
    }

    public static class TypeVersionAttributeUtils
    {
        public static Version GetVersion(this Type type)
        {
            Version version = null;
            if(type != null)
            {
                // FirstOrDefault gives null when the attribute is absent, which leaves version
                // null.
                TypeVersionAttribute versionAttribute =
                    type.GetCustomAttributes(typeof(TypeVersionAttribute), false).FirstOrDefault() as TypeVersionAttribute;
                if(versionAttribute != null)
                {
                    version = versionAttribute.Version;
                }
            }
            return version;
        }

        public static Version GetTypeVersion(this Object obj)
        {
            // Uses the object's runtime type, so a null object gives null rather than throwing.
            return (obj != null)
                    ? obj.GetType().GetVersion()
                    : null;
        }
    }

    public class TypeVersionException : ApplicationException
    {
        public TypeVersionException(Type type, Version expectedVersion)
            : base(MakeMessage(type, expectedVersion))
        {
        }

        private static String MakeMessage(Type type, Version expectedVersion)
        {
            // A type without the attribute shows as "<undefined>", for example "The version of
            // type 'Foo' (<undefined>) does not match the specified version (1.2)."
            return String.Format(
                "The version of type '{0}' ({1}) does not match the specified version ({2}).",
                type.Name,
                type.GetVersion() != null
                    ? type.GetVersion().ToString()
                    : "<undefined>",
                expectedVersion);
        }
    }
}
