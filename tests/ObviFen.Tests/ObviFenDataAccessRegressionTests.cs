using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;
using ZalveLia.Acf.DataImport;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.DataAccess;
using ZalveLia.ObviFen.DataImport;
using ZalveLia.ObviFen.DataImport.Xml;

namespace ObviFen.Tests
{
    public class ObviFenDataAccessRegressionTests
    {
        // Update writes the project database's tables in this order: each table comes after every
        // other table that its foreign keys point at, so a parent's new key reaches its children.
        [Fact]
        public void EachTableIsWrittenAfterTheTablesItRefersTo()
        {
            var database = new ProjectStructure();
            Type sortingType = typeof(DBConnection).GetNestedType("DataTableSorting", BindingFlags.NonPublic);
            object sorting = Activator.CreateInstance(sortingType, true);
            List<DataTable> sorted = ((IEnumerable<DataTable>)sortingType.GetMethod("SortTables").Invoke(sorting, new object[] { database })).ToList();

            Assert.Equal(database.Tables.Count, sorted.Count);
            foreach (IAcfDataConstraintSource table in sorted.OfType<IAcfDataConstraintSource>())
            {
                foreach (AcfDataForeignKeyConstraint foreignKey in table.ForeignKeyConstraints)
                {
                    Assert.True(foreignKey.Foreign.Table == table || sorted.IndexOf(foreignKey.Foreign.Table) < sorted.IndexOf((DataTable)table), ((DataTable)table).TableName + " before " + foreignKey.Foreign.Table.TableName);
                }
            }
        }

        private static bool IsDatabaseVersionCompatible(string sourceVersion, string destinationVersion)
        {
            var session = (Isa5DataImportSession)FormatterServices.GetUninitializedObject(typeof(Isa5DataImportSession));
            var source = new ProjectStructure();
            var destination = new ProjectStructure();
            source.EnforceConstraints = false;
            destination.EnforceConstraints = false;
            var sourceRow = source.Project.NewProjectRow();
            sourceRow.DBVersion = sourceVersion;
            source.Project.Rows.Add(sourceRow);
            var destinationRow = destination.Project.NewProjectRow();
            destinationRow.DBVersion = destinationVersion;
            destination.Project.Rows.Add(destinationRow);
            typeof(AcfDataImportSession).GetField("Source").SetValue(session, source);
            typeof(AcfDataImportSession).GetField("Destination").SetValue(session, destination);
            return (bool)typeof(Isa5DataImportSession).GetMethod("CheckDatabaseVersionCompatibility", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(session, null);
        }

        // An import source older in its first segment is accepted even when a later segment is
        // larger; a source newer in the first segment that differs is still refused.
        [Fact]
        public void OlderSourceDatabaseVersionIsCompatible()
        {
            Assert.True(IsDatabaseVersionCompatible("04.40.27", "05.30.27"));
            Assert.False(IsDatabaseVersionCompatible("05.31.27", "05.30.27"));
        }

        // Reading an imported number out of range, or an unknown enum name, gives the default;
        // writing an unset (null) attribute or element gives empty text.
        [Fact]
        public void XmlValuesOutOfRangeReadAsDefaultAndNullWritesAsEmpty()
        {
            var xml = new XConnection();

            Assert.Equal(7, xml.ConvertValue("99999999999", 7));
            Assert.Equal(DayOfWeek.Monday, xml.ConvertValue("Someday", DayOfWeek.Monday));

            xml.WriteAttribute("NetworkName", null);
            xml.WriteElement("Comment", null);
            Assert.Equal(string.Empty, xml.Element.Attribute("NetworkName").Value);
            Assert.Equal(string.Empty, xml.Element.Element("Comment").Value);
        }
    }
}
