using System.Data;
using ZalveLia.Acf;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// A parameter row as Isa5ResourceTargetParameter reads and writes it: the columns that a ResPara
    /// row and an OEM_parameter row both hold, and the key that links the row to its parent.
    /// </summary>
    internal interface IIsa5ParameterRow
    {
        DataRowState RowState { get; }
        DataTable Table { get; }
        void Delete();
        bool IsNameNull();
        string Name { get; set; }
        bool IsSingleTextLineNull();
        string SingleTextLine { get; set; }
        bool IsNumberNull();
        int Number { get; set; }
        bool IsRefFormatNull();
        int RefFormat { get; set; }
        bool IsDefaultNull();
        string Default { get; set; }
        bool IsRefAccessNull();
        int RefAccess { get; set; }

        /// <summary>Takes the parent's key and adds the row to its table.</summary>
        void AttachTo(IAcfElement parent, ProjectStructure database);

        void SetParentKeyNull();
    }
}

namespace ZalveLia.ObviFen
{
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.DeviceManagement;

    public partial class ProjectStructure
    {
        // A target's parameter: the row takes the target's RefTarget key.
        public partial class ResParaRow : IIsa5ParameterRow
        {
            void IIsa5ParameterRow.AttachTo(IAcfElement parent, ProjectStructure database)
            {
                RefTarget = ((Isa5Target)parent).GetRow().RefTarget;
                database.ResPara.AddResParaRow(this);
            }

            void IIsa5ParameterRow.SetParentKeyNull()
            {
                SetRefTargetNull();
            }
        }

        // An I/O device's OEM parameter: the row takes the device's RefDevice key.
        public partial class OEM_parameterRow : IIsa5ParameterRow
        {
            void IIsa5ParameterRow.AttachTo(IAcfElement parent, ProjectStructure database)
            {
                RefDevice = ((Isa5IODevice)parent).GetRow().RefDevice;
                database.OEM_parameter.AddOEM_parameterRow(this);
            }

            void IIsa5ParameterRow.SetParentKeyNull()
            {
                SetRefDeviceNull();
            }
        }
    }
}
