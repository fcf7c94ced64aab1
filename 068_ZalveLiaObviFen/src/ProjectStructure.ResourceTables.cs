using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Schema;

namespace ZalveLia.ObviFen
{
    #region ProjectStructure

    public partial class ProjectStructure
    {
        #region BoardListDataTable

        [Serializable]
        [System.Xml.Serialization.XmlSchemaProvider("GetTypedTableSchema")]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class BoardListDataTable : TypedTableBase<BoardListRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource
        {
            private DataColumn columnRefCpxDevice;
            private DataColumn columnRefSpeDevice;
            private DataColumn columnOrder;

            #region IAcfDataConstraintSource Membres

            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint
            {
                get {
                    return new Acf.DataImport.AcfDataPrimaryKeyConstraint(
                        this, false, this.RefCpxDeviceColumn, this.RefSpeDeviceColumn);
                }
            }

            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints
            {
                get {
                    return new Acf.DataImport.AcfDataForeignKeyConstraint[] {
                        CreateForeignKeyCascade(this,
                        ((ProjectStructure)this.DataSet)._I_O_device,
                        Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional,
                        this.RefCpxDeviceColumn),
                        CreateForeignKeyCascade(this,
                        ((ProjectStructure)this.DataSet)._I_O_device,
                        Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional,
                        this.RefSpeDeviceColumn) };
                }
            }

            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint
            {
                get { return ProjectStructure.NoRelevantKeyConstraint; }
            }

            #endregion

            [DebuggerNonUserCode]
            public BoardListDataTable()
            {
                this.TableName = "BoardList";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [DebuggerNonUserCode]
            internal BoardListDataTable(DataTable table)
            {
                this.TableName = table.TableName;
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [DebuggerNonUserCode]
            protected BoardListDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                this.InitVars();
            }

            [DebuggerNonUserCode]
            public DataColumn RefCpxDeviceColumn
            {
                get { return this.columnRefCpxDevice; }
            }

            [DebuggerNonUserCode]
            public DataColumn RefSpeDeviceColumn
            {
                get { return this.columnRefSpeDevice; }
            }

            [DebuggerNonUserCode]
            public DataColumn OrderColumn
            {
                get { return this.columnOrder; }
            }

            [DebuggerNonUserCode]
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            [DebuggerNonUserCode]
            public BoardListRow this[int index]
            {
                get { return (BoardListRow)this.Rows[index]; }
            }

            public event BoardListRowChangeEventHandler BoardListRowChanging;

            public event BoardListRowChangeEventHandler BoardListRowChanged;

            public event BoardListRowChangeEventHandler BoardListRowDeleting;

            public event BoardListRowChangeEventHandler BoardListRowDeleted;

            [DebuggerNonUserCode]
            public void AddBoardListRow(BoardListRow row)
            {
                this.Rows.Add(row);
            }

            [DebuggerNonUserCode]
            public BoardListRow AddBoardListRow(int RefCpxDevice, int RefSpeDevice, int Order)
            {
                BoardListRow newRow = (BoardListRow)this.NewRow();
                object[] values = new object[] { RefCpxDevice, RefSpeDevice, Order };
                newRow.ItemArray = values;
                this.Rows.Add(newRow);
                return newRow;
            }

            [DebuggerNonUserCode]
            public override DataTable Clone()
            {
                BoardListDataTable clone = (BoardListDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            [DebuggerNonUserCode]
            protected override DataTable CreateInstance()
            {
                return new BoardListDataTable();
            }

            [DebuggerNonUserCode]
            internal void InitVars()
            {
                this.columnRefCpxDevice = this.Columns["RefCpxDevice"];
                this.columnRefSpeDevice = this.Columns["RefSpeDevice"];
                this.columnOrder = this.Columns[OrderColumnName];
            }

            [DebuggerNonUserCode]
            private void InitClass()
            {
                this.columnRefCpxDevice = new DataColumn("RefCpxDevice", typeof(int), null, MappingType.Element);
                this.Columns.Add(this.columnRefCpxDevice);
                this.columnRefSpeDevice = new DataColumn("RefSpeDevice", typeof(int), null, MappingType.Element);
                this.Columns.Add(this.columnRefSpeDevice);
                this.columnOrder = new DataColumn(OrderColumnName, typeof(int), null, MappingType.Element);
                this.Columns.Add(this.columnOrder);
            }

            [DebuggerNonUserCode]
            public BoardListRow NewBoardListRow()
            {
                return (BoardListRow)this.NewRow();
            }

            [DebuggerNonUserCode]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new BoardListRow(builder);
            }

            [DebuggerNonUserCode]
            protected override Type GetRowType()
            {
                return typeof(BoardListRow);
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.BoardListRowChanged != null)
                {
                    this.BoardListRowChanged(this, new BoardListRowChangeEvent((BoardListRow)e.Row, e.Action));
                }
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.BoardListRowChanging != null)
                {
                    this.BoardListRowChanging(this, new BoardListRowChangeEvent((BoardListRow)e.Row, e.Action));
                }
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.BoardListRowDeleted != null)
                {
                    this.BoardListRowDeleted(this, new BoardListRowChangeEvent((BoardListRow)e.Row, e.Action));
                }
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.BoardListRowDeleting != null)
                {
                    this.BoardListRowDeleting(this, new BoardListRowChangeEvent((BoardListRow)e.Row, e.Action));
                }
            }

            [DebuggerNonUserCode]
            public void RemoveBoardListRow(BoardListRow row)
            {
                this.Rows.Remove(row);
            }

            [DebuggerNonUserCode]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                ProjectStructure ds = new ProjectStructure();

                XmlSchemaAny anySchema = new XmlSchemaAny();
                anySchema.Namespace = "http://www.w3.org/2001/XMLSchema";
                anySchema.MinOccurs = 0m;
                anySchema.MaxOccurs = decimal.MaxValue;
                anySchema.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(anySchema);

                XmlSchemaAny anyDiffgram = new XmlSchemaAny();
                anyDiffgram.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                anyDiffgram.MinOccurs = 1m;
                anyDiffgram.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(anyDiffgram);

                XmlSchemaAttribute namespaceAttribute = new XmlSchemaAttribute();
                namespaceAttribute.Name = "namespace";
                namespaceAttribute.FixedValue = ds.Namespace;
                type.Attributes.Add(namespaceAttribute);

                XmlSchemaAttribute tableTypeAttribute = new XmlSchemaAttribute();
                tableTypeAttribute.Name = "tableTypeName";
                tableTypeAttribute.FixedValue = "BoardListDataTable";
                type.Attributes.Add(tableTypeAttribute);

                type.Particle = sequence;

                XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace))
                {
                    using (MemoryStream ownStream = new MemoryStream())
                    using (MemoryStream otherStream = new MemoryStream())
                    {
                        dsSchema.Write(ownStream);
                        foreach (XmlSchema schema in xs.Schemas(dsSchema.TargetNamespace))
                        {
                            otherStream.SetLength(0L);
                            schema.Write(otherStream);
                            if (ownStream.Length == otherStream.Length)
                            {
                                ownStream.Position = 0L;
                                otherStream.Position = 0L;
                                while (ownStream.Position != ownStream.Length
                                    && ownStream.ReadByte() == otherStream.ReadByte())
                                {
                                }
                                if (ownStream.Position == ownStream.Length)
                                {
                                    return type;
                                }
                            }
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }

        #endregion

        #region ComplexInstanceListDataTable

        public partial class ComplexInstanceListDataTable : ZalveLia.Acf.DataImport.IAcfDataConstraintSource
        {
            public event ComplexInstanceListRowChangeEventHandler ComplexInstanceListRowDeleted
            {
                add { anh += value; }
                remove { anh -= value; }
            }

            [DebuggerNonUserCode]
            public void AddComplexInstanceListRow(ComplexInstanceListRow row)
            {
                this.Rows.Add(row);
            }

            [DebuggerNonUserCode]
            public ComplexInstanceListRow AddComplexInstanceListRow(int RefCpxInstance, int RefSpleInstance, int Order)
            {
                ComplexInstanceListRow newRow = (ComplexInstanceListRow)this.NewRow();
                object[] values = new object[] { RefCpxInstance, RefSpleInstance, Order };
                newRow.ItemArray = values;
                this.Rows.Add(newRow);
                return newRow;
            }

            [DebuggerNonUserCode]
            public override DataTable Clone()
            {
                ComplexInstanceListDataTable clone = (ComplexInstanceListDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            [DebuggerNonUserCode]
            protected override DataTable CreateInstance()
            {
                return new ComplexInstanceListDataTable();
            }

            [DebuggerNonUserCode]
            internal void InitVars()
            {
                columnRefCpxInstance = this.Columns["RefCpxInstance"];
                columnRefSpleInstance = this.Columns["RefSpleInstance"];
                columnOrder = this.Columns[OrderColumnName];
            }

            [DebuggerNonUserCode]
            private void InitClass()
            {
                columnRefCpxInstance = new DataColumn("RefCpxInstance", typeof(int), null, MappingType.Element);
                this.Columns.Add(columnRefCpxInstance);
                columnRefSpleInstance = new DataColumn("RefSpleInstance", typeof(int), null, MappingType.Element);
                this.Columns.Add(columnRefSpleInstance);
                columnOrder = new DataColumn(OrderColumnName, typeof(int), null, MappingType.Element);
                this.Columns.Add(columnOrder);
            }

            [DebuggerNonUserCode]
            public ComplexInstanceListRow NewComplexInstanceListRow()
            {
                return (ComplexInstanceListRow)this.NewRow();
            }

            [DebuggerNonUserCode]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ComplexInstanceListRow(builder);
            }

            [DebuggerNonUserCode]
            protected override Type GetRowType()
            {
                return typeof(ComplexInstanceListRow);
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (anf != null)
                {
                    anf(this, new ComplexInstanceListRowChangeEvent((ComplexInstanceListRow)e.Row, e.Action));
                }
            }

            [DebuggerNonUserCode]
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (ane != null)
                {
                    ane(this, new ComplexInstanceListRowChangeEvent((ComplexInstanceListRow)e.Row, e.Action));
                }
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (anh != null)
                {
                    anh(this, new ComplexInstanceListRowChangeEvent((ComplexInstanceListRow)e.Row, e.Action));
                }
            }

            [DebuggerNonUserCode]
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (ang != null)
                {
                    ang(this, new ComplexInstanceListRowChangeEvent((ComplexInstanceListRow)e.Row, e.Action));
                }
            }

            [DebuggerNonUserCode]
            public void RemoveComplexInstanceListRow(ComplexInstanceListRow row)
            {
                this.Rows.Remove(row);
            }

            [DebuggerNonUserCode]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                ProjectStructure ds = new ProjectStructure();

                XmlSchemaAny anySchema = new XmlSchemaAny();
                anySchema.Namespace = "http://www.w3.org/2001/XMLSchema";
                anySchema.MinOccurs = 0m;
                anySchema.MaxOccurs = decimal.MaxValue;
                anySchema.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(anySchema);

                XmlSchemaAny anyDiffgram = new XmlSchemaAny();
                anyDiffgram.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                anyDiffgram.MinOccurs = 1m;
                anyDiffgram.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(anyDiffgram);

                XmlSchemaAttribute namespaceAttribute = new XmlSchemaAttribute();
                namespaceAttribute.Name = "namespace";
                namespaceAttribute.FixedValue = ds.Namespace;
                type.Attributes.Add(namespaceAttribute);

                XmlSchemaAttribute tableTypeAttribute = new XmlSchemaAttribute();
                tableTypeAttribute.Name = "tableTypeName";
                tableTypeAttribute.FixedValue = "ComplexInstanceListDataTable";
                type.Attributes.Add(tableTypeAttribute);

                type.Particle = sequence;

                XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace))
                {
                    using (MemoryStream ownStream = new MemoryStream())
                    using (MemoryStream otherStream = new MemoryStream())
                    {
                        dsSchema.Write(ownStream);
                        foreach (XmlSchema schema in xs.Schemas(dsSchema.TargetNamespace))
                        {
                            otherStream.SetLength(0L);
                            schema.Write(otherStream);
                            if (ownStream.Length == otherStream.Length)
                            {
                                ownStream.Position = 0L;
                                otherStream.Position = 0L;
                                while (ownStream.Position != ownStream.Length
                                    && ownStream.ReadByte() == otherStream.ReadByte())
                                {
                                }
                                if (ownStream.Position == ownStream.Length)
                                {
                                    return type;
                                }
                            }
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }

        #endregion

        #region ResParaDataTable
        
        [Serializable]
        [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [System.Xml.Serialization.XmlSchemaProvider("GetTypedTableSchema")]
        public partial class ResParaDataTable : TypedTableBase<ResParaRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource
        {
            private DataColumn columnRefPara;
            private DataColumn columnName;
            private DataColumn columnRefTarget;
            private DataColumn columnNumber;
            private DataColumn columnRefFormat;
            private DataColumn columnDefault;
            private DataColumn columnRefAccess;
            private DataColumn columnSingleTextLine;
            private ResParaRowChangeEventHandler anm;
            private ResParaRowChangeEventHandler ann;
            private ResParaRowChangeEventHandler ano;
            private ResParaRowChangeEventHandler anp;

            #region IAcfDataConstraintSource Membres

            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint
            {
                get
                {
                    return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(
                        this, true, this.RefParaColumn
                        );
                }
            }

            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints
            {
                get
                {
                    return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] { CreateForeignKey(this, ((ProjectStructure)this.DataSet).Target, this.RefTargetColumn) };
                }
            }

            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint
            {
                get
                {
                    return new ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint(this, this.NameColumn, this.RefTargetColumn);
                }
            }

            #endregion

            [DebuggerNonUserCode]
            public ResParaDataTable()
            {
                this.TableName = "ResPara";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [DebuggerNonUserCode]
            internal ResParaDataTable(DataTable table)
            {
                this.TableName = table.TableName;
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [DebuggerNonUserCode]
            protected ResParaDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                this.InitVars();
            }

            [DebuggerNonUserCode]
            public DataColumn RefParaColumn
            {
                get { return this.columnRefPara; }
            }

            [DebuggerNonUserCode]
            public DataColumn NameColumn
            {
                get { return this.columnName; }
            }

            [DebuggerNonUserCode]
            public DataColumn RefTargetColumn
            {
                get { return this.columnRefTarget; }
            }

            [DebuggerNonUserCode]
            public DataColumn NumberColumn
            {
                get { return this.columnNumber; }
            }

            [DebuggerNonUserCode]
            public DataColumn RefFormatColumn
            {
                get { return this.columnRefFormat; }
            }

            [DebuggerNonUserCode]
            public DataColumn DefaultColumn
            {
                get { return this.columnDefault; }
            }

            [DebuggerNonUserCode]
            public DataColumn RefAccessColumn
            {
                get { return this.columnRefAccess; }
            }

            [DebuggerNonUserCode]
            public DataColumn SingleTextLineColumn
            {
                get { return this.columnSingleTextLine; }
            }

            [DebuggerNonUserCode]
            [Browsable(false)]
            public int Count
            {
                get { return this.Rows.Count; }
            }

            [DebuggerNonUserCode]
            public ResParaRow this[int index]
            {
                get { return (ResParaRow)this.Rows[index]; }
            }
        }

        #endregion
    }

    #endregion
}
