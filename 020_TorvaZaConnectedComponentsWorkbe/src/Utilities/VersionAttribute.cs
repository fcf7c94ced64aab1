/*
 * Defines an attribute that may be applied any number of times to any target, each carrying one
 * System.Version. Every string and integer constructor builds that Version and passes it to the
 * Version constructor, which stores it in the settable property.
 */
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    [global::System.AttributeUsage(global::System.AttributeTargets.All, AllowMultiple = true)]
public class VersionAttribute : global::System.Attribute
{
    public VersionAttribute(global::System.Version version)
    {
        this.Version = version;
    }
    /// <summary>
    /// The Version string constructor throws on null or malformed text such as "1", so a bad value
    /// fails when the attribute is constructed.
    /// </summary>
    public VersionAttribute(string version) : this(new global::System.Version(version)) { }
    public VersionAttribute(int major, int minor) : this(new global::System.Version(major, minor)) { }
    public VersionAttribute(int major, int minor, int build) : this(new global::System.Version(major, minor, build)) { }
    public VersionAttribute(int major, int minor, int build, int revision) : this(new global::System.Version(major, minor, build, revision)) { }
    public global::System.Version Version { get; set; }
}
}
