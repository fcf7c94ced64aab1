using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A data type of the IEC standard (BOOL, INT, REAL...).
    /// </summary>
    public interface IAcfElementaryType : IAcfDataType
    {
        AcfStandardDataType StandardDataType { get; set; }
    }
}
