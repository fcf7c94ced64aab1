using System.Xml.Serialization;

// The report definition (RDL 2005) elements that the report library writes, in the shape of
// classes generated from the RDL schema: a choice of child elements is an Items array with,
// where the element names alone tell the items apart, a parallel ItemsElementName array.
namespace Rdl
{
    [XmlRoot("Report", Namespace = RdlNamespace.Uri)]
    public class Report
    {
        [XmlElement("DataSets", typeof(DataSetsType))]
        [XmlElement("Body", typeof(BodyType))]
        [XmlElement("Width", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlIgnore]
        public ItemsChoiceType37[] ItemsElementName;
    }

    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType37 { DataSets, Body, Width }

    public class DataSetsType
    {
        [XmlElement("DataSet")]
        public DataSetType[] DataSet;
    }

    public class DataSetType
    {
        [XmlAttribute]
        public string Name;

        [XmlElement("Fields", typeof(FieldsType))]
        public object[] Items;
    }

    public class FieldsType
    {
        [XmlElement("Field")]
        public FieldType[] Field;
    }

    public class FieldType
    {
        [XmlAttribute]
        public string Name;

        [XmlElement("DataField", typeof(string))]
        public object[] Items;
    }

    public class BodyType
    {
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        [XmlElement("Height", typeof(string))]
        public object[] Items;
    }

    public class ReportItemsType
    {
        [XmlElement("Textbox", typeof(TextboxType))]
        [XmlElement("Table", typeof(TableType))]
        public object[] Items;
    }

    public class TableType
    {
        [XmlAttribute]
        public string Name;

        [XmlElement("TableColumns", typeof(TableColumnsType))]
        [XmlElement("Header", typeof(HeaderType))]
        [XmlElement("Details", typeof(DetailsType))]
        [XmlElement("NoRows", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlIgnore]
        public ItemsChoiceType21[] ItemsElementName;
    }

    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType21 { TableColumns, Header, Details, NoRows }

    public class TableColumnsType
    {
        [XmlElement("TableColumn")]
        public TableColumnType[] TableColumn;
    }

    public class TableColumnType
    {
        [XmlElement("Width", typeof(string))]
        public object[] Items;
    }

    public class HeaderType
    {
        [XmlElement("TableRows", typeof(TableRowsType))]
        [XmlElement("RepeatOnNewPage", typeof(bool))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlIgnore]
        public ItemsChoiceType20[] ItemsElementName;
    }

    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType20 { TableRows, RepeatOnNewPage }

    public class DetailsType
    {
        [XmlElement("TableRows", typeof(TableRowsType))]
        public object[] Items;
    }

    public class TableRowsType
    {
        [XmlElement("TableRow")]
        public TableRowType[] TableRow;
    }

    public class TableRowType
    {
        [XmlElement("TableCells", typeof(TableCellsType))]
        [XmlElement("Height", typeof(string))]
        public object[] Items;
    }

    public class TableCellsType
    {
        [XmlElement("TableCell")]
        public TableCellType[] TableCell;
    }

    public class TableCellType
    {
        [XmlElement("ReportItems", typeof(ReportItemsType))]
        public object[] Items;
    }

    public class TextboxType
    {
        [XmlAttribute]
        public string Name;

        [XmlElement("Value", typeof(string))]
        [XmlElement("Style", typeof(StyleType))]
        [XmlElement("CanGrow", typeof(bool))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlIgnore]
        public ItemsChoiceType14[] ItemsElementName;
    }

    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType14 { Value, Style, CanGrow }

    public class StyleType
    {
        [XmlElement("FontWeight", typeof(string))]
        [XmlElement("FontSize", typeof(string))]
        [XmlElement("BorderStyle", typeof(BorderColorStyleWidthType))]
        [XmlElement("BackgroundColor", typeof(string))]
        [XmlElement("TextAlign", typeof(string))]
        [XmlElement("VerticalAlign", typeof(string))]
        [XmlElement("FontFamily", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlIgnore]
        public ItemsChoiceType5[] ItemsElementName;
    }

    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType5 { FontWeight, FontSize, BorderStyle, BackgroundColor, TextAlign, VerticalAlign, FontFamily }

    public class BorderColorStyleWidthType
    {
        [XmlElement("Default", typeof(string))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;

        [XmlIgnore]
        public ItemsChoiceType3[] ItemsElementName;
    }

    [XmlType(IncludeInSchema = false)]
    public enum ItemsChoiceType3 { Default }

    internal static class RdlNamespace
    {
        public const string Uri = "http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition";
    }
}
