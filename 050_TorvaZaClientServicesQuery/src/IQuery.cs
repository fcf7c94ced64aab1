using System.ComponentModel;
using System.Linq;

using TorvaZa.Client.Services.Query.AbstractItem;

using TorvaZa.ServiceFramework.DataTypes;


namespace TorvaZa.Client.Services.Query
{
    /// <summary>
    /// The Query Service Provider uses the IQuery interface. This delegate interface defines the Query Service Provider's methods.
    /// </summary>
    public interface IQuery
    {
        /// <summary>
        /// Invokes Resource Service connect. Must be called first before Execute(...) method and must include a valid package, project and locale.
        /// </summary>
        /// <param name="packageContext">package context to connect to Resource Service with</param>
        /// <param name="projectContext">project context to run the Execute(...) query against</param>
        /// <param name="locale">locale codename to return data in</param>
        void Initialize(UUID packageContext, UUID projectContext, string locale);

        /// <summary>
        /// Invoke a Query Service Provider cancel request. If this is invoked from a different process, and CancelRequestFromAnotherProcess in Configuration file is turned on, inbetween 
        /// chunks being loaded,  invoking Cancel is the way qsp excution in another process is meant to be interrupted.
        /// </summary> This only works between chunks being loaded
        ///<returns> Returns true of cancel is sucessfuly. Otherwise, returns false, indicating that the qsp is not busy anylonger </returns>
        bool Cancel();

        /// <summary>
        /// Determine is the Query Service Provider is busy and cannot take another request
        /// </summary>
        /// <returns>Returns true if busy, otherwise false</returns>
        bool IsBusy();

        /// <summary>
        /// This method must be called after  the query has been executed and the UI is no longer using this service. This method brings qsp back into a state to accept another request.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Chooses between REAL and MOCK_ROA service access.
        /// </summary>
        void SetResourceServiceType(ResourceServiceType resourceServiceType);
        /// <summary>
        /// Raised when loading has finished.
        /// </summary>
        event PropertyChangedEventHandler DataLoadComplete;
        /// <summary>
        /// Results go into the given collection; the request's chunk callbacks and sizes control
        /// how the data is delivered.
        /// </summary>
        void Execute(QueryRequest queryRequest, IObservableCollection<DataItemBase> collectionResult);
    }
}
