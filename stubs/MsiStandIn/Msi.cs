// Stand-in for Windows Installer (msi.dll): the product queries and package-database calls that
// the install plug-ins (034/067/271 CommonInstallPlugin) make, which have no Windows Installer
// under Mono. Installed products are read from the registry (Mono's registry here), one key per
// product: HKLM\SOFTWARE\MsiStandIn\Products\{ProductCode} with the string values UpgradeCode,
// ProductName, VersionString, LocalPackage and any other product property, and the DWORD
// InstallState (5, installed, when absent). A package database is a text file with one row a
// line: TableName<TAB>field<TAB>field... Results are the msi.dll error codes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace MsiStandIn
{
    public static class Msi
    {
        public const uint Success = 0;
        public const uint InvalidHandle = 6;
        public const uint InvalidParameter = 87;
        public const uint OpenFailed = 110;
        public const uint MoreData = 234;
        public const uint NoMoreItems = 259;
        public const uint UnknownProduct = 1605;
        public const uint UnknownProperty = 1608;
        public const uint BadQuerySyntax = 1615;
        public const string ProductsKey = @"SOFTWARE\MsiStandIn\Products";

        private const int InstallStateUnknown = -1;
        private const int InstallStateDefault = 5;
        private const int PersistReadOnly = 0;
        private const int PersistCreate = 3;

        private class Database
        {
            public string Path;
            public int Persist;
            public List<string[]> Rows;
        }

        private class View
        {
            public Database Database;
            public string DeleteFromTable;
        }

        private static readonly Dictionary<int, object> handles = new Dictionary<int, object>();
        private static int lastHandle;

        private static RegistryKey OpenProduct(string productCode)
        {
            return string.IsNullOrEmpty(productCode) ? null
                : Registry.LocalMachine.OpenSubKey(ProductsKey + "\\" + productCode);
        }

        /// <summary>Gives the product code at position index among the installed products of an
        /// upgrade code, in product-code order; NoMoreItems past the last.</summary>
        public static uint MsiEnumRelatedProducts(string upgradeCode, uint reserved, uint index, StringBuilder product)
        {
            if (reserved != 0 || product == null || string.IsNullOrEmpty(upgradeCode))
                return InvalidParameter;
            var related = new List<string>();
            using (RegistryKey products = Registry.LocalMachine.OpenSubKey(ProductsKey))
            {
                if (products != null)
                {
                    foreach (string code in products.GetSubKeyNames().OrderBy(c => c, StringComparer.OrdinalIgnoreCase))
                    {
                        using (RegistryKey key = products.OpenSubKey(code))
                        {
                            if (string.Equals(key.GetValue("UpgradeCode") as string, upgradeCode, StringComparison.OrdinalIgnoreCase))
                                related.Add(code);
                        }
                    }
                }
            }
            if (index >= related.Count)
                return NoMoreItems;
            product.Clear().Append(related[(int)index]);
            return Success;
        }

        /// <summary>Reads a product property. valueSize is the buffer length in characters on the
        /// way in and the length of the value on the way out; MoreData when it does not fit.</summary>
        public static uint MsiGetProductInfo(string product, string property, StringBuilder value, ref uint valueSize)
        {
            if (string.IsNullOrEmpty(property))
                return InvalidParameter;
            using (RegistryKey key = OpenProduct(product))
            {
                if (key == null)
                    return UnknownProduct;
                object found = key.GetValue(property);
                if (found == null)
                    return UnknownProperty;
                string text = found.ToString();
                bool fits = value != null && text.Length < valueSize;
                valueSize = (uint)text.Length;
                if (!fits)
                    return value == null ? Success : MoreData;
                value.Clear().Append(text);
                return Success;
            }
        }

        /// <summary>As MsiGetProductInfo; products are registered per machine, so the user and
        /// the context are not used.</summary>
        public static uint MsiGetProductInfoEx(string product, string userSid, int context, string property, StringBuilder value, ref int valueSize)
        {
            uint size = (uint)valueSize;
            uint result = MsiGetProductInfo(product, property, value, ref size);
            valueSize = (int)size;
            return result;
        }

        /// <summary>The install state of a product: -1 (unknown) when it is not registered.</summary>
        public static int MsiQueryProductState(string product)
        {
            using (RegistryKey key = OpenProduct(product))
            {
                if (key == null)
                    return InstallStateUnknown;
                object state = key.GetValue("InstallState");
                return state is int ? (int)state : InstallStateDefault;
            }
        }

        public static uint MsiOpenDatabase(string path, int persist, out IntPtr handle)
        {
            handle = IntPtr.Zero;
            if (string.IsNullOrEmpty(path))
                return InvalidParameter;
            var database = new Database { Path = path, Persist = persist, Rows = new List<string[]>() };
            if (persist < PersistCreate)
            {
                if (!File.Exists(path))
                    return OpenFailed;
                database.Rows.AddRange(File.ReadAllLines(path).Where(l => l.Length > 0).Select(l => l.Split('\t')));
            }
            handle = NewHandle(database);
            return Success;
        }

        /// <summary>Prepares a query. The stand-in knows one statement: DELETE FROM table.</summary>
        public static uint MsiDatabaseOpenView(IntPtr database, string query, out IntPtr view)
        {
            view = IntPtr.Zero;
            if (!(Find(database) is Database db))
                return InvalidHandle;
            Match delete = Regex.Match(query ?? "", @"^\s*DELETE\s+FROM\s+`?(\w+)`?\s*$", RegexOptions.IgnoreCase);
            if (!delete.Success)
                return BadQuerySyntax;
            view = NewHandle(new View { Database = db, DeleteFromTable = delete.Groups[1].Value });
            return Success;
        }

        public static uint MsiViewExecute(IntPtr view, IntPtr record)
        {
            if (!(Find(view) is View v))
                return InvalidHandle;
            v.Database.Rows.RemoveAll(row => row[0] == v.DeleteFromTable);
            return Success;
        }

        public static uint MsiViewClose(IntPtr view)
        {
            return Find(view) is View ? Success : InvalidHandle;
        }

        /// <summary>Writes the rows back to the package file, unless it was opened read-only.</summary>
        public static uint MsiDatabaseCommit(IntPtr database)
        {
            if (!(Find(database) is Database db))
                return InvalidHandle;
            if (db.Persist != PersistReadOnly)
                File.WriteAllLines(db.Path, db.Rows.Select(row => string.Join("\t", row)));
            return Success;
        }

        public static uint MsiCloseHandle(IntPtr handle)
        {
            lock (handles)
            {
                return handle == IntPtr.Zero || handles.Remove(handle.ToInt32()) ? Success : InvalidHandle;
            }
        }

        private static IntPtr NewHandle(object item)
        {
            lock (handles)
            {
                handles[++lastHandle] = item;
                return new IntPtr(lastHandle);
            }
        }

        private static object Find(IntPtr handle)
        {
            lock (handles)
            {
                handles.TryGetValue(handle.ToInt32(), out object item);
                return item;
            }
        }
    }
}
