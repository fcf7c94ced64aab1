/*
 * Defines contracts for a single changing data item: its manager, current Datum, read source and
 * path ID, plus typed, saved, trend, validated and writable variants. Each builds on
 * IChangingData, and SetData returns a bool as it applies a Datum through an UpdatedDataSet.
 */
using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    public interface IChangingData
    {
        IDataManager Manager { get; }
        string Description { get; }
        Datum Data { get; }
        bool IsSupported { get; }
        IReadable ReadSource { get; }
        string PathId { get; }
        bool SetData(Datum data, UpdatedDataSet updater);
        object SyncRoot { get; }
    }

    public interface IChangingData<T> : IChangingData
    {
        /// <summary>
        /// The new modifier hides the untyped Data with a typed Datum&lt;T&gt;, so implementers
        /// expose both views of the same value.
        /// </summary>
        new Datum<T> Data { get; }
        Datum<T> GetData(T value, DateTime utcTimeStamp);
        Datum<T> Default { get; }
    }

    public interface IChangingSaveLoad : IChangingData
    {
        Datum<string> GetDataForSaving();
        /// <summary>
        /// Reverses GetDataForSaving: the saved string and a UTC time stamp give back a Datum.
        /// </summary>
        Datum GetDataFromSave(string saveValue, DateTime utcTimeStamp);
    }

    public interface ISetReadSource : IChangingData
    {
        /// <summary>
        /// Re-declares ReadSource with a setter, so code holding this interface can swap the source
        /// that IChangingData only exposes for reading.
        /// </summary>
        new IReadable ReadSource { get; set; }
    }

    public interface ITrendData : IChangingData
    {
        DatumVariantType DataUsage { get; }
        Datum Minimum { get; }
        Datum Maximum { get; }
        Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data);
    }

    public interface IValidateData<T> : IChangingData<T>, IChangingData
    {
        ValidateResponse<T> Validate(T value);
    }

    public interface IWritableData<T> : IChangingData<T>, IChangingData, IValidateData<T>
    {
        ValidateResponse<T> TryGetValue(string valueString);
        IWritable<T> WriteSource { get; }
        Result CanWrite { get; }
    }

    public interface ISavedConnectionChange : IChangingData<ConnectionInfo>, IChangingData
    {
        /// <summary>
        /// Narrows Manager to INode, so the saved connection's manager is always a node.
        /// </summary>
        new INode Manager { get; }
    }
}
