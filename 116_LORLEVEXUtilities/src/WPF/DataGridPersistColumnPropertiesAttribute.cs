/*
 * Marks a property whose generated DataGrid column should keep its settings under a registry key
 * path. Width persistence is opt-in: HasPersistWidth reports whether PersistWidth was ever set. A
 * default width can come from a named static string property of a resource type, and it is
 * converted once, when the name is assigned.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    [AttributeUsage(AttributeTargets.Property)]
    [DebuggerStepThrough]
    public class DataGridPersistColumnPropertiesAttribute : Attribute
    {
        private readonly string m_registryKeyPath;
        private readonly Type m_resourceFileType;

        /// <summary>
        /// An empty string is accepted as the key path; only null is rejected.
        /// </summary>
        public DataGridPersistColumnPropertiesAttribute(string registryKeyPath = "", Type resourceFileType = null)
        {
            if (registryKeyPath == null)
                throw new ArgumentNullException(nameof(registryKeyPath));

            m_registryKeyPath = registryKeyPath;
            m_resourceFileType = resourceFileType;
        }

        public string RegistryKeyPath => m_registryKeyPath;

        #region PersistWidth

        private bool? m_persistWidth;

        public bool HasPersistWidth => m_persistWidth != null;

        public bool PersistWidth
        {
            // Reading this before it was set throws, because the nullable has no value; check
            // HasPersistWidth first.
            get { return m_persistWidth.Value; }
            set { m_persistWidth = value; }
        }

        private string m_defaultWidthResourceName;

        public string DefaultWidthResourceName
        {
            get { return m_defaultWidthResourceName; }
            set
            {
                if (value.IsNullOrWhiteSpace())
                    throw new ArgumentException("Must not be null or whitespace.", nameof(value));
                if (m_resourceFileType == null)
                    throw new InvalidOperationException("Can't set DefaultWidthResourceName if there is no resource file type set.");

                m_defaultWidthResourceName = value;

                // The named static property, public or not, is read as a string and parsed by
                // DataGridLengthConverter, so "Auto", "120" or "2*" become auto, pixel or star
                // widths.
                var width = (string)m_resourceFileType.GetProperty(value, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty).GetValue(null);
                var converter = new DataGridLengthConverter();
                m_defaultWidth = (DataGridLength?)converter.ConvertFromString(width);
            }
        }

        private DataGridLength? m_defaultWidth;
        public bool HasDefaultWidth => m_defaultWidth != null;
        public DataGridLength DefaultWidth => m_defaultWidth.Value;

        #endregion
    }
}
