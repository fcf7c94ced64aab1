using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ZalveLia5.ComponentModel;
using ZalveLia.ZalveLia5.Core.Authoring;
using ZalveLia.ZalveLia5.Globalization;
using ZalveLia.ZalveLia5.Primitives;
using ZalveLia.DotNet.Util;
using ZalveLia.ZalveLia5.Control.Iec61131;
using ZalveLia.ZalveLia5.Control.Iec60848;

namespace ZalveLia.ZalveLia5.Control
{
    /// <summary>
    /// Has no rules of its own; all checks come from Isa5Validator.
    /// </summary>
    internal class Isa5DataTypeValidator : Isa5Validator
    {
        public Isa5DataTypeValidator()
        {
        }
    }
}
