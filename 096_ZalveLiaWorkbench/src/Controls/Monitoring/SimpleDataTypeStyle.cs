/*
 * Six simple-value styles: text, integer, real, date-time, time span and Boolean.
 */
namespace ZalveLia.Workbench.Controls.Monitoring
{
    public enum SimpleDataTypeStyle
    {
        Text,
        Integer,
        Real,
        DateTime,
        TimeSpan,
        Boolean
    }
}
