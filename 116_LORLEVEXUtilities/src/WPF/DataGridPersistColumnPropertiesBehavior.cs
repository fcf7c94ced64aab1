using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Utilities.WPF
{
    public static class DataGridPersistColumnPropertiesBehavior
    {
        public static readonly DependencyProperty PersistColumnPropertiesProperty =
            DependencyProperty.RegisterAttached(
                "PersistColumnProperties",
                typeof(bool),
                typeof(DataGridPersistColumnPropertiesBehavior),
                new PropertyMetadata(false, OnPersistColumnPropertiesChanged));

        /// <summary>
        /// Gets a value indicating if column properties shall to be saved and loaded.
        /// </summary>
        /// <param name="obj">The object to retrive the value from.</param>
        /// <returns>If true, properties shall to be saved and loaded.</returns>
        public static bool GetPersistColumnProperties(DependencyObject obj)
        {
            return (bool)obj.GetValue(PersistColumnPropertiesProperty);
        }

        /// <summary>
        /// Sets a value indicating if column properties shall to be saved and loaded.
        /// </summary>
        /// <param name="obj">The object to set the value on.</param>
        /// <param name="value">The value to set.</param>
        public static void SetPersistColumnProperties(DependencyObject obj, bool value)
        {
            obj.SetValue(PersistColumnPropertiesProperty, value);
        }

        /// <summary>
        /// Call back when the PersistColumnPropertiesProperty property has changed.
        /// </summary>
        /// <param name="d">The dependency object that has the property changed.</param>
        /// <param name="e">The data of the event.</param>
        private static void OnPersistColumnPropertiesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Acts only on a DataGrid and only hooks AutoGeneratingColumn. Columns generated
            // before this is enabled are therefore unaffected.
            if (d is DataGrid dataGrid && e.NewValue is bool boolNewValue)
            {
                if (boolNewValue == true)
                {
                    // Removing before adding keeps a single subscription when true is set
                    // repeatedly.
                    dataGrid.AutoGeneratingColumn -= PersistColumnProperties_AutoGeneratingColumn;
                    dataGrid.AutoGeneratingColumn += PersistColumnProperties_AutoGeneratingColumn;
                }
                else
                {
                    dataGrid.AutoGeneratingColumn -= PersistColumnProperties_AutoGeneratingColumn;
                }
            }
        }

        /// <summary>
        /// Gets called when an column of a data grid is generated.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The arguments of the event.</param>
        private static void PersistColumnProperties_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridPersistColumnPropertiesAttribute attr = AttributeRetriever
                .GetAttribute<DataGridPersistColumnPropertiesAttribute>(e.PropertyDescriptor);
            if (attr == null)
                return;

            // persist width
            if (attr.HasPersistWidth)
            {
                // A stored width wins over the resource default. With neither, the column keeps
                // its generated width.
                if (TryLoadPersistentColumnWidth(attr.RegistryKeyPath, e.PropertyName, out DataGridLength width))
                    e.Column.Width = width;
                else if (attr.HasDefaultWidth)
                    e.Column.Width = attr.DefaultWidth;

                // The width is applied before ValueChanged is hooked, so restoring it is not
                // written straight back.
                var dpcn = new DependencyPropertyChangeNotifier(e.Column, DataGridColumn.WidthProperty);
                // Add throws on an existing key, e.g. when the same column is generated again, so
                // Remove comes first. The lock keeps the pair atomic.
                lock (s_widthSaveTable)
                {
                    s_widthSaveTable.Remove(e.Column);
                    s_widthSaveTable.Add(e.Column, dpcn);
                }

                // These are copied into locals so the lambda captures fixed values instead of the
                // event args.
                var registryValueName = e.PropertyName;
                var registryKeyPath = attr.RegistryKeyPath;
                var col = e.Column;
                dpcn.ValueChanged += (o, e2) => OnColumnWidthChanged(col, e2, registryKeyPath, registryValueName);
            }
        }

        /// <summary>
        /// Call back when the width of a data grid column has been changed.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The arguments of the event.</param>
        /// <param name="registryKeyPath">The path of the registry key in the current user hive where the properties shall be persisted.</param>
        /// <param name="registryKeyValueName">The prefix name of the registry value in the registry key that specifies the width.</param>
        private static void OnColumnWidthChanged(object sender, EventArgs e, string registryKeyPath,
            string registryKeyValueName)
        {
            var col = (DataGridColumn)sender;

            try
            {
                // CreateSubKey creates the key if it is missing. The width is stored as a string
                // under the property name plus " Width", e.g. "Name Width". Any registry failure
                // is ignored so that resizing never throws.
                using (var regSubKey = Registry.CurrentUser.CreateSubKey(registryKeyPath))
                    regSubKey?.SetValue(registryKeyValueName + " Width", col.Width);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trys to load the persistent width for a column.
        /// </summary>
        /// <param name="registryKeyPath">The path of the registry key in the current user hive where the properties shall be persisted.</param>
        /// <param name="registryKeyValueName">The prefix name of the registry value in the registry key that specifies the width.</param>
        /// <param name="width">The loaded width, or default if not.</param>
        /// <returns>True, if the width does exist, else false.</returns>
        private static bool TryLoadPersistentColumnWidth(string registryKeyPath, string registryKeyValueName,
            out DataGridLength width)
        {
            // Any failure, including a string the converter cannot parse, returns false with the
            // width at its default.
            try
            {
                width = default(DataGridLength);

                string widthString = null;

                using (var regSubKey = Registry.CurrentUser.OpenSubKey(registryKeyPath))
                {
                    if (regSubKey == null)
                        return false;

                    // A missing value yields the empty default and so returns false. A non-string
                    // value throws and lands in the catch.
                    widthString = (string)regSubKey.GetValue(registryKeyValueName + " Width", string.Empty);
                }

                if (string.IsNullOrWhiteSpace(widthString))
                    return false;

                var converter = new DataGridLengthConverter();
                width = (DataGridLength)converter.ConvertFromString(widthString);
                return true;
            }
            catch
            {
                width = default(DataGridLength);
                return false;
            }
        }

        /// <summary>
        /// Keyed weakly by column: each notifier stays alive exactly as long as its column, and the
        /// column holds no reference to it.
        /// </summary>
        private static ConditionalWeakTable<DataGridColumn, DependencyPropertyChangeNotifier> s_widthSaveTable = new ConditionalWeakTable<DataGridColumn, DependencyPropertyChangeNotifier>();
    }
}
