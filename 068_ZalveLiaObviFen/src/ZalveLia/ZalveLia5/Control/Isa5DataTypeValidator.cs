/*
 * Declares a data type validator that adds no checks of its own, so all of its validation behavior
 * comes from the Isa5Validator base class.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.Control
{
    internal class Isa5DataTypeValidator : Isa5Validator
    {
        public Isa5DataTypeValidator()
        {
        }
    }
}
