/*
 * Creates a node for a device reached through an IConnection by first choosing which connection
 * type the device speaks. Each CommIdCreator from InitialIdCreator whose primary type the
 * connection supports is initialized with the connection and asked for a sample ModuleId, and the
 * first id that passes the preferred-type check sets comm.PrimaryConnectionType. CanCreateNode
 * opens the channel if needed and runs that selection with no requested type as a probe.
 * CreateNode runs it with an optional requested type, builds the node from the chosen id, uploads
 * its configuration and checks its data initialization result.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Xml;

using LORLEVEX.Model.Core.UseComm.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core.UseComm
{
    public sealed class CommNodeCreator : NodeCreator
    {
        /// <summary>
        /// Open the connection on a channel if it is not connected yet and test whether a node can be created.
        /// </summary>
        /// <param name="connection">The connection to open a channel on</param>
        /// <param name="connectionPath">The channel to open</param>
        /// <returns>A result indicating success or error</returns>
        public override Response<bool> CanCreateNode(IConnection connection, string connectionPath)
        {
            // A connected connection is reused only for the same path; otherwise it is opened on
            // connectionPath, and an open failure is returned in the response rather than thrown.
            if (connection.Status == StatusConnection.Connected)
            {
                if (connection.ConnectionPath != connectionPath)
                {
                    throw new InvalidOperationException("Cannot change the connection of an already connected Comm.");
                }
            }
            else
            {

                Result r = connection.Open(connectionPath);
                if (!r.IsSuccess())
                {
                    return new Response<bool>(r);
                }
            }

            // Once the channel is open, the single-argument overload does the actual check.
            return this.CanCreateNode(connection);
        }

        /// <summary>
        /// CommNodeCreator declares no fields, so a new instance serves as the clone.
        /// </summary>
        protected override NodeCreator CloneWithoutData()
        {
            return new CommNodeCreator();
        }

        /// <summary>
        /// Failures here are thrown rather than returned; a primaryConnectionType of Guid.Empty
        /// lets any supported type be selected.
        /// </summary>
        public override INode CreateNode(TaskToken token, IConnection comm, Guid primaryConnectionType, Action<INode> nodeInitialized)
        {
            Guard.ArgumentNotNull(comm, "comm");
            INode node = null;
            try
            {
                //make sure comm is connected before creating the node
                if (comm.Status != StatusConnection.Connected)
                {
                    CommonStrings.BrokenConnectionError().ThrowIfNotSuccess();
                }
                ModuleId id;
                // Selection must succeed before the node is built, because the ModuleId it yields
                // is what CreateInitializedNode uses.
                SetPrimaryConnectionType(comm, primaryConnectionType, out id).ThrowIfEnding(token);
                node = CreateInitializedNode(id, comm, nodeInitialized).GetIfValid(token);
                
                token.Progress.Report((string)null);

                // The configuration upload runs before the node's data initialization result is
                // checked.
                node.UploadConfigData(token);

                ((IModuleNode)node).DataInitResult.Result.ThrowIfEnding(token);

                return node;
            }
            finally
            {
                //prepare a temporary node for disposing:
                if (node.IsNull())
                {
                    // This runs only while node is still null, so if a later step such as
                    // UploadConfigData throws after node was assigned, this block does nothing.
                    TempNode tempNode = new TempNode();
                    // The TempNode gets an empty XmlDocument and a no-op callback, is bound to the
                    // same comm, and is disposed at once.
                    tempNode.Initialize(new XmlDocument(), (n) => { }, comm);
                    tempNode.Dispose();
                }
            }
        }

        /// <summary>
        /// Test that this can get communication and that it will produce
        /// something which is resolved.
        /// </summary>
        /// <param name="comm">The comm to resole with</param>
        /// <returns>An indication of success or failure.</returns>
        public Response<bool> CanCreateNode(IConnection comm)
        {
            // The null check sits outside the try; everything after it, including exceptions, is
            // reported in the returned Response.
            Guard.ArgumentNotNull(comm, "comm");

            try
            {
                if (comm.Status != StatusConnection.Connected)
                {
                    return new Response<bool>(CommonStrings.BrokenConnectionError());
                }
                ModuleId id;
                // Guid.Empty forces no type; the data is true only when a type was selected, and
                // in that case comm.PrimaryConnectionType has already been set.
                return new Response<bool>(SetPrimaryConnectionType(comm, Guid.Empty, out id).IsSuccess(), DateTime.UtcNow);
            }
            catch (Exception ex)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Unexpected exception: CanCreateNode", ex);
                }
                return new Response<bool>(ex);
            }
        }

        /// <summary>
        /// Sets the <see cref="IConnection.PrimaryConnectionType"/> to a connection type
        /// which is supported on this <see cref="IConnection"/>.
        /// </summary>
        /// <param name="comm">The connection to set</param>
        /// <param name="id">The resolved <see cref="ModuleId"/> for the resulting connection type.</param>
        /// <returns>A result indicating the success or failure.</returns>
        public Result SetPrimaryConnectionType(IConnection comm, out ModuleId id)
        {
            // Same as the three-argument overload with no requested connection type.
            return this.SetPrimaryConnectionType(comm, Guid.Empty, out id);
        }

        /// <summary>
        /// Returns success only after setting comm.PrimaryConnectionType and id; on any failure id
        /// stays null.
        /// </summary>
        public Result SetPrimaryConnectionType(IConnection comm, Guid primaryConnectionType, out ModuleId id)
        {
            id = null;
            Response<ModuleId> response = null;
            var supportedConnectionTypes = comm.SupportedConnectionTypes;
            List<CommIdCreator> initialConnections = InitialIdCreator.GetAllInitialIdCreators<CommIdCreator>();
            // Keyed by Guid, so candidates are tried in Guid order rather than in the order the
            // creators were found; Item2 is always null here.
            SortedList<Guid, Tuple<CommIdCreator, ModuleId>> applicableConnections = new SortedList<Guid, Tuple<CommIdCreator, ModuleId>>();
            foreach (var ic in initialConnections)
            {
                if( supportedConnectionTypes.Contains(ic.PrimaryConnectionType))
                {
                    // A non-empty requested type narrows the candidates to creators with exactly
                    // that primary type.
                    if(primaryConnectionType != Guid.Empty)
                    {
                        if(ic.PrimaryConnectionType != primaryConnectionType)
                        {
                            continue;
                        }
                    }

                    // When two creators share a primary type, the first is kept and the later one
                    // is logged and skipped without being initialized.
                    if (applicableConnections.ContainsKey(ic.PrimaryConnectionType))
                    {
                        if (Logger.Instance.IsErrorEnabled)
                        {
                            Logger.Instance.Error("2 InitialConnection classes support the same CommType!");
                        }
                    }
                    else
                    {
                        ic.Initialize(comm);
                        applicableConnections[ic.PrimaryConnectionType] = new Tuple<CommIdCreator, ModuleId>(ic, null);
                    }
                    
                }
            }

            // No creator matched the connection's supported types, so the device is reported as
            // unsupported using ConnectionPath.
            if (applicableConnections.Count == 0)
            {
                return new Result("no available connections for device",
                                            Resources.Unsupported_Header,
                                            string.Format(CultureInfo.CurrentCulture, Resources.Unsupported_Message, comm.ConnectionPath));
            }

            // Records whether any candidate produced a sample id, which decides between the
            // unsupported and offline results at the end.
            bool foundViableConnection = false;
            foreach (var knownCommType in applicableConnections)
            {
                try
                {
                    // Exceptions are turned into a failed response so one failing creator does not
                    // stop the remaining candidates.
                    response = knownCommType.Value.Item1.CreateSampleId();
                }
                catch (Exception ex)
                {
                    if (Logger.Instance.IsErrorEnabled)
                    {
                        Logger.Instance.Error("Unexpected exception: SetPrimaryConnectionType: CreateSampleId", ex);
                    }

                    response = new Response<ModuleId>(ex.GetAsResult());
                }
                if (response.Result.IsSuccess() && response.Data != null)
                {
                    // A failure to read the preferred types ends selection immediately with that
                    // result.
                    Response<List<Guid>> response2 = InitialIdCreator.GetPreferredConnectionTypes(response.Data);
                    if(!response2.Result.IsSuccess())
                    {
                        return response2.Result;
                    }
                    foundViableConnection = true;
                    // Example: candidates A and B; A's sample id lists preferred [B], so B creates
                    // a new sample id and, if it succeeds, PrimaryConnectionType becomes B with
                    // B's id. If no listed type succeeds, the outer loop moves on to the next
                    // candidate.
                    if(response2.Data.Count > 0)
                    {
                        //these need to be tried before accepting the id
                        // any are OK
                        foreach(var c in response2.Data)
                        {
                            Tuple<CommIdCreator, ModuleId> creator;
                            if (applicableConnections.TryGetValue(c, out creator))
                            {
                                //try to create the sample id anew
                                response = creator.Item1.CreateSampleId();
                                // This CreateSampleId call is outside a try, so its exceptions
                                // leave the method instead of being logged.
                                if (response.Result.IsSuccess() && response.Data != null)
                                {
                                    //success
                                    comm.PrimaryConnectionType = c;
                                    id = response.Data;
                                    return Result.GetSuccessResult();
                                }
                            }
                        }
                        
                    }
                    else
                    {
                        // With no preferred types, the candidate that produced the sample id is
                        // accepted as is.
                        comm.PrimaryConnectionType = knownCommType.Key;
                        id = response.Data;
                        return Result.GetSuccessResult();
                    }
                }
            }
            // A sample id was obtained but no preferred type worked, so the device is reported
            // unsupported rather than offline.
            if (foundViableConnection)
            {
                return new Result("no comm ID creator worked for device",
                                            Resources.Unsupported_Header,
                                            string.Format(CultureInfo.CurrentCulture, Resources.Unsupported_Message, comm.ConnectionPathDisplay));

            }
            else
            {
                return new Result("The device is offline",
                                           Resources.OfflineDevice_Header,
                                           string.Format(CultureInfo.CurrentCulture, Resources.OfflineDevice_Message, comm.ConnectionPathDisplay));
            }
        }
    }
}
