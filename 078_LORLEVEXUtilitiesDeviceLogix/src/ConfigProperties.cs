/*
 * Immutable holder for a DeviceLogix configuration's author, revision and description strings,
 * none of which is ever null.
 */
using System;

namespace LORLEVEX.Utilities.DeviceLogix
{
    public class ConfigProperties
    {
        public ConfigProperties()
        {
            Author = String.Empty;
            Revision = String.Empty;
            Description = String.Empty;
        }

        public ConfigProperties(
            string author,
            string revision,
            string description)
        {
            // The parameterized constructor rejects null for any field, while the parameterless
            // one uses empty strings, so all three properties are always non-null.
            Guard.ArgumentNotNull(author, nameof(author));
            Guard.ArgumentNotNull(revision, nameof(revision));
            Guard.ArgumentNotNull(description, nameof(description));
            Author = author;
            Revision = revision;
            Description = description;
            
        }

        public string Author { get; }
        public string Revision { get; }
        public string Description { get; }
    }
}
