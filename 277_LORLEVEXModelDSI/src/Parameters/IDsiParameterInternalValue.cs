/*
 * The internal value of a parameter, readable as changing trend data and also writable. The two
 * GetData overloads wrap a ushort or an int with a UTC timestamp into a datum.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.Model.DSI.Parameters
{
    public interface IDsiParameterInternalValue : IDsiParameterData<DsiInternalValue>, IWritableData<DsiInternalValue>
    {
        Datum<DsiInternalValue> GetData(ushort value, DateTime utcTimeStamp);
        Datum<DsiInternalValue> GetData(int value, DateTime utcTimeStamp);
    }
}
