using System;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    ///   defines an object which can get data from an external source
    ///   this includes the node or a module itself
    /// </summary>
    public interface IReadable
    {
        /// <summary>
        /// Asynchronous: the result comes back through the callback, together with the userToken.
        /// </summary>
        void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback);
    }

    /// <summary>
    ///   defines an object which can write an External resource
    ///   generally, this is also the source for that data, but it doesn't have to be
    /// </summary>
    public interface IWritable<T>
    {
        void BeginWrite(T value, object userToken, Action<Response> callback);
    }

    /// <summary>
    /// Objects which take a long time to perform can also implement this interface
    /// to allow users to receive feedback about how long they will take (rough estimate)
    /// and to receive feedback about their status to interrupt if needed
    /// </summary>
    public interface ILongReadable : IReadable
    {
        void Read(TaskToken token, UpdatedDataSet updater);
        /// <summary>
        /// A rough cost weight used in progress estimates.
        /// </summary>
        uint MessageRatio { get; }
    }

    /// <summary>
    /// Similar to the long read in that it can provide feedback, just set in
    /// a different direction for writable tasks
    /// </summary>
    public interface ILongWritable<T> : IWritable<T>
    {
        /// <summary>
        /// Blocking write that reports through the token, as opposed to the callback-based
        /// BeginWrite.
        /// </summary>
        void Write(TaskToken token, T value);
    }
}
