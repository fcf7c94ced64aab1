/*
 * Routes the read and write requests of one OPC DA transaction to shared worker lists
 * (IsaComList). Before queuing a request, it tags it with an EtcpRequestCode chosen from the
 * item's network, element kind, element name and read/write direction. HandleReadRequests and
 * HandleWriteRequests lock the CIP lists, mark each request as a plain read or write, and pass it
 * to AddRequestToComList. On the custom driver network, AddRequestToComList tries the CIP read,
 * others, CMG and IXD lists in that order. On any other network it tries the RSI lists, and on
 * both paths it then tries the load-project list. A request that no stage takes is completed at
 * once with S_OK. The ref flag requestProcessed, shared by every helper, records whether any stage
 * has taken the request.
 */
using System;
using System.Collections;
using Softing.OPCToolbox.Server;
using Softing.OPCToolbox;

namespace ZalveLia.OPC.DA
{
	/// <summary>
	/// A DaTransaction that hands its requests over instead of answering them itself. Each routed
	/// request is added to a list together with this transaction (list.Add(request, this)). The few
	/// requests that are answered or left unrouted are completed in this class, which calls
	/// CompleteRequests when IsEmpty holds.
	/// </summary>
	public class CcwIsaTransaction : DaTransaction
	{
		#region constructors - destructors
		/////////////////////////////////////////////////////////////
		// initialization
		/////////////////////////////////////////////////////////////
		#region initialization
		public CcwIsaTransaction(EnumTransactionType aTransactionType, DaRequest[] requestList, IntPtr aSessionKey, ArrayList TheComETCPResReadVarQueue,
			ArrayList TheComETCPCmgRequestQueue, ArrayList TheComETCPIxdRequestQueue, ArrayList TheComETCPResOthersRequestQueue,
			ArrayList TheComCIPResReadVarQueue, ArrayList TheComCIPCmgRequestQueue, ArrayList TheComCIPIxdRequestQueue, 
			ArrayList TheComCIPResOthersRequestQueue, ArrayList TheComRSIManagerQueue, ArrayList ThecomRSICmgIxdQueue, object TheLoadProjectRequestQueue)
			: base(aTransactionType, requestList, aSessionKey)
		{
            // Initialization, copy Thread Lists
            comETCPResourceReadVarQueue = TheComETCPResReadVarQueue;
            // Each field holds the very ArrayList object the caller passed, not a copy. Lists that
            // their owners add to or remove from are therefore seen by this transaction on its
            // next pass.
            comETCPResOthersRequestQueue = TheComETCPResOthersRequestQueue;

            // The CIP groups are ArrayLists whose elements are enumerated as IsaComList. An
            // element of any other type throws InvalidCastException in the foreach loops that walk
            // them.
            comCIPReadRequestQueue = TheComCIPResReadVarQueue;
            comCIPCmgRequestQueue = TheComCIPCmgRequestQueue;
            comCIPIxdRequestQueue = TheComCIPIxdRequestQueue;
            comCIPOthersRequestQueue = TheComCIPResOthersRequestQueue;

            // The RSI manager group is matched against the item's RSI port when a read is routed.
            comRSIManagerQueue = TheComRSIManagerQueue;

            // This single RSI group serves the roles that the CIP side splits across its others,
            // CMG and IXD groups.
            comRSICmgIxdQueue = ThecomRSICmgIxdQueue;
            
            // The parameter is typed object, so this cast needs an IsaComList or null. Any other
            // object throws InvalidCastException here, while the transaction is being built.
            // Unlike the other queues, this field is one list rather than a collection of lists.
            loadProjectRequestQueue = (IsaComList) TheLoadProjectRequestQueue;
            
		}
		#endregion
		#endregion

        /// <summary>
        /// ETCP read lists. In this class they are only enumerated to log each list's Count after a
        /// read pass.
        /// </summary>
        private readonly ArrayList comETCPResourceReadVarQueue;
        /// <summary>
        /// ETCP others lists. They are enumerated only for the size log at the end of
        /// HandleWriteRequests.
        /// </summary>
        private readonly ArrayList comETCPResOthersRequestQueue;


        /// <summary>
        /// CIP read lists. AddRequestToComList offers a custom-driver request to every list in this
        /// group, with no target match. HandleReadRequests resets each list's monitored count and
        /// keeps its high-water mark.
        /// </summary>
        private readonly ArrayList comCIPReadRequestQueue;
        /// <summary>
        /// CIP others lists. They take resource-management commands and non-resource writes. Once
        /// one list accepts a request, the remaining lists are skipped.
        /// </summary>
        private readonly ArrayList comCIPOthersRequestQueue;
        /// <summary>
        /// CIP CMG lists. They take target-level requests such as TARGET ALIVE, CREATE RESOURCE and
        /// resource-number-0 custom commands. Every list in the group receives a matching request.
        /// </summary>
        private readonly ArrayList comCIPCmgRequestQueue;
        /// <summary>
        /// CIP IXD lists. They take the password and routing-table writes that no earlier CIP stage
        /// accepted.
        /// </summary>
        private readonly ArrayList comCIPIxdRequestQueue;

        /// <summary>
        /// RSI manager lists. A list takes a request when its IsaTargetConnectionParameter equals
        /// the item's RSI port, ignoring case.
        /// </summary>
        private readonly ArrayList comRSIManagerQueue;

        /// <summary>
        /// RSI command lists. They are matched by port with a case-sensitive comparison and serve
        /// COMMAND STATUS, TARGET ALIVE, resource-management commands and variable writes.
        /// </summary>
        private readonly ArrayList comRSICmgIxdQueue;

        /// <summary>
        /// Single list that receives LOAD PROJECT writes from either network path.
        /// </summary>
        private readonly IsaComList loadProjectRequestQueue;

		/// <summary>
		/// Locks all four CIP groups and resets their monitored counts, then routes every request
		/// as an IsaRead through AddRequestToComList and fills property reads. In finally it
		/// records the read lists' high-water marks and releases the locks group by group. Other
		/// code that locks the same objects cannot interleave with this pass while it runs. Returns
		/// 0 whatever happened.
		/// </summary>
		public override int HandleReadRequests()
		{
            // Acquire Lock on Threads that will be registered with the transaction
            foreach (IsaComList list in comCIPReadRequestQueue)
            {
                // Monitor.Exit in the finally block must receive the same object this Enter got,
                // or it throws SynchronizationLockException. AcquireLock therefore has to return
                // one fixed lock object per list.
                System.Threading.Monitor.Enter(list.AcquireLock());
                // Setting the count to 0 makes NbVariableMonitored count only the additions of
                // this call. The finally block then compares it with MaxNbVariableMonitored.
                list.NbVariableMonitored = 0;
            }
            foreach (IsaComList list in comCIPOthersRequestQueue)
            {

                // The others, CMG and IXD lists are locked and reset too, although in this class
                // only CIP read lists and RSI manager lists ever raise the count.
                System.Threading.Monitor.Enter(list.AcquireLock());
                list.NbVariableMonitored = 0;
            }
            foreach (IsaComList list in comCIPCmgRequestQueue)
            {
                // Monitor is reentrant, so the lock(list.AcquireLock()) statements in the CMG and
                // IXD routines succeed at once on this thread while these locks are held.
                System.Threading.Monitor.Enter(list.AcquireLock());
                list.NbVariableMonitored = 0;
            }
            foreach (IsaComList list in comCIPIxdRequestQueue)
            {
                System.Threading.Monitor.Enter(list.AcquireLock());
                list.NbVariableMonitored = 0;
            }

            // The ArrayList(ICollection) constructor copies the elements, so the loop walks a
            // fixed snapshot whose count and order stay the same for this call.
            ArrayList requestList = new ArrayList(this.Requests);
		    Form1.OPCLog.DebugFormat("HandleReadRequests : TransactionKey={0}, number of reads to process={1}", Key, requestList.Count);
		    // Counts the requests for which AddRequestToComList returned true, meaning they were
		    // answered or completed inline rather than queued. It appears only in the out-of-range
		    // error log.
		    var requestCount = 0;

	        // Declared outside the try so that the catch blocks can report the index at which
	        // processing stopped.
	        var i = 0;
	        try
	        {

	            for (; i < requestList.Count; i++)
	            {
	                Form1.OPCLog.DebugFormat("HandleReadRequests : TransactionKey={0}, Processing Request #{1}", Key, i);
	                // Every element must be an IsaRequest. Anything else throws
	                // InvalidCastException, which the general catch logs and turns into a mini
	                // dump, ending the loop at that index.
	                var req = (IsaRequest) requestList[i];

	                // Tags the request as a plain read before routing. The CIP and RSI read loops
	                // accept non-resource items only while the tag is exactly IsaRead. Many
	                // branches overwrite the tag with a more specific code.
	                req.IsaTransactionType = EtcpRequestCode.IsaRead;

	                // True means the request was not queued on any list: either COMMAND STATUS was
	                // answered or the request was completed with S_OK. The request is counted and
	                // the loop moves on.
	                if (AddRequestToComList(req))
	                {
	                    Form1.OPCLog.Debug("HandleReadRequests, Request has not been sent to any Thread");
	                    requestCount++;
	                }

	                // Property reads are handled after routing, so the request has already been
	                // offered to the lists when the element fills in the property value or the
	                // fixed error code is set.
	                if (req.PropertyId != 0)
	                {
	                    // Only ZalveLiaDaAddressSpaceElement knows how to supply property values.
	                    // Any other element type gets the fixed error result below.
	                    var store = req.AddressSpaceElement as ZalveLiaDaAddressSpaceElement;
	                    if (store != null)
	                        store.GetPropertyValue(req);
	                    else
	                        req.Result = unchecked((EnumResultCode) 0x80040005);
	                }

	                Form1.OPCLog.DebugFormat("HandleReadRequests : TransactionKey={0}, Processing Request #{1} - DONE", Key, i);
	            }


	            // Builds a string of Count values separated by two spaces. For example, lists
	            // holding 3 and 0 requests give "3  0  ".
	            var sb = "";
	            foreach (IsaComList list in comETCPResourceReadVarQueue)
	            {
	                sb = sb + list.Count;
	                sb += "  ";
	            }
	            Form1.OPCLog.Debug("HandleReadRequests ETCP Completed, number of reads=" + requestList.Count + ", lists sizes =" + sb);

	            foreach (IsaComList list in comCIPReadRequestQueue)
	            {
	                sb = sb + list.Count;
	                sb += "  ";
	            }
	            Form1.OPCLog.Debug("HandleReadRequests CIP Completed, number of reads=" + requestList.Count + ", lists sizes =" + sb);
	        }
	        catch (ArgumentOutOfRangeException e)
	        {
	            // Reports the snapshot size, the index reached and how many requests had been
	            // answered inline. The finally block still runs and releases every lock.
	            Form1.OPCLog.Error("ArgumentOutOfRangeException Error in Read. Request Count:" + requestList.Count + ", index:" + i + ", request not dispatched:" + requestCount,e);
	        }
	        catch (Exception e)
	        {
	            Form1.OPCLog.Error("Unexpected Error in Read",e);
	            // Besides logging, an unexpected failure writes a mini dump described by this
	            // transaction's ToString() output, before finally releases the locks.
	            OpcCrashDump.CreateMiniDump(ToString());
	        }
	        finally
	        {
	            // Update the MaxNbVariableMonitored
	            // Release Lock on Threads that were registered with the transaction
	            foreach (IsaComList list in comCIPReadRequestQueue)
	            {
	                // Keeps a high-water mark. With MaxNbVariableMonitored at 5 and 7 additions
	                // this call, it becomes 7. A later call that adds 3 leaves it at 7.
	                if (list.NbVariableMonitored > list.MaxNbVariableMonitored)
	                {
	                    list.MaxNbVariableMonitored = list.NbVariableMonitored;
	                }
	                // Each list entered at the top is exited exactly once here, in the same group
	                // order, whether the loop finished or threw.
	                System.Threading.Monitor.Exit(list.AcquireLock());
	            }
	            foreach (IsaComList list in comCIPOthersRequestQueue)
	            {
	                System.Threading.Monitor.Exit(list.AcquireLock());
	            }
	            foreach (IsaComList list in comCIPCmgRequestQueue)
	            {
	                System.Threading.Monitor.Exit(list.AcquireLock());
	            }
	            foreach (IsaComList list in comCIPIxdRequestQueue)
	            {
	                System.Threading.Monitor.Exit(list.AcquireLock());
	            }
	        }
	        // The caller always gets 0. Failures show only in request results and the log.
	        return 0;
		}

		/// <summary>
		/// Follows the read pattern without the CIP read lists. Those are not locked for writes,
		/// although AddRequestToComList still walks them. Each request is tagged IsaWrite and
		/// routed; a request whose routing throws is failed with E_FAIL and completed on its own.
		/// Returns 0 whatever happened.
		/// </summary>
		public override int HandleWriteRequests()
		{
            // Acquire Lock on Threads that will be registered with the transaction
            
            foreach (IsaComList list in comCIPOthersRequestQueue)
            {
                // Same Enter/Exit pairing as in HandleReadRequests. These locks also let the CMG
                // and IXD routines re-enter on this thread without blocking.
                System.Threading.Monitor.Enter(list.AcquireLock());
            }
            foreach (IsaComList list in comCIPCmgRequestQueue)
            {
                System.Threading.Monitor.Enter(list.AcquireLock());
            }
            foreach (IsaComList list in comCIPIxdRequestQueue)
            {
                System.Threading.Monitor.Enter(list.AcquireLock());
            }

            // Unlike the read path, writes are not snapshotted. Count is read from the live
            // Requests collection here and on every loop test.
            Form1.OPCLog.Debug("HandleWriteRequests, number of writes to process="+Requests.Count);

	        try
	        {

	            // Because Requests.Count is re-read on each pass, the loop bound follows whatever
	            // the collection holds at that moment.
	            for (int i = 0; i < Requests.Count; i++)
	            {
	                // Processing Request : Send request to proper OpcComList (It depends from the transaction type)
	                var req = (IsaRequest) Requests[i];
	                try
	                {
	                // With IsaWrite set, the CIP and RSI read loops skip non-resource items, so
	                // variable writes move on to the others lists. The LOAD PROJECT check later
	                // sees IsaWrite only if no earlier branch replaced the tag.
	                req.IsaTransactionType = EtcpRequestCode.IsaWrite;

	                // The cast assumes every element is a ZalveLiaDaAddressSpaceElement. Any other
	                // element type throws InvalidCastException, which lands in the catch below.
	                Form1.OPCLog.Debug("Write requested for item:" + ((ZalveLiaDaAddressSpaceElement) req.AddressSpaceElement).ItemId);

	                // True means the request was answered or completed inline rather than queued
	                // on any list.
	                if (AddRequestToComList(req))
	                {
	                    // Decrementing i makes the next i++ land on the same index. The element
	                    // examined next is whatever occupies position i in Requests at that point.
	                    i--;
	                }
	                }
	                catch (Exception e)
	                {
	                    Form1.OPCLog.Error("Unexpected Error in Write", e);
	                    // Failing only this request with E_FAIL and completing it keeps one bad
	                    // item from stopping the remaining writes.
	                    req.Result = EnumResultCode.E_FAIL;
	                    req.Complete();
	                    // The same index step-back as after an inline completion, so the loop
	                    // re-reads position i.
	                    i--;
	                    // If this failure left the transaction empty, it is finished here, because
	                    // no list holds any of its requests.
	                    if (IsEmpty)
	                        CompleteRequests();
	                }
	            }

	            // Traces, analyze result
	            var sb = "";
	            // Logs only the ETCP others lists' sizes. The CIP lists used by this method are
	            // not included.
	            foreach (IsaComList list in comETCPResOthersRequestQueue)
	            {
	                sb = sb + list.Count;
	                sb += "  ";
	            }
	            Form1.OPCLog.Debug("HandleWriteRequests Completed, number of writes=" + Requests.Count + ", lists sizes =" + sb);
	        }
	        catch (Exception e)
	        {
	            // Reached only for failures outside the per-request try, such as in the size
	            // trace. A mini dump is written before the locks are released.
	            Form1.OPCLog.Error("Unexpected Error in Write",e);
                OpcCrashDump.CreateMiniDump(ToString());
	        }
	        finally
	        {
	            // Release Lock on Threads that were registered with the transaction
	            foreach (IsaComList list in comCIPOthersRequestQueue)
	            {
	                // Releases exactly the three groups entered at the top, in the same order, on
	                // every exit path.
	                System.Threading.Monitor.Exit(list.AcquireLock());
	            }
	            foreach (IsaComList list in comCIPCmgRequestQueue)
	            {
	                System.Threading.Monitor.Exit(list.AcquireLock());
	            }
	            foreach (IsaComList list in comCIPIxdRequestQueue)
	            {
	                System.Threading.Monitor.Exit(list.AcquireLock());
	            }
	        }
	        Form1.OPCLog.Debug("HandleWriteRequests CompleteRequests");

	        // The caller always gets 0, as in HandleReadRequests.
	        return 0;
		}

		/// <summary>
		/// This method check if the item is an ZalveLia item and which type of ZalveLia item it is. 
		/// According to the type of item it will add the request to the proper Thread.
		/// </summary>
		/// <param name="request"></param>
		/// <returns>Returns true if no thread was found for this Request</returns>
		public bool AddRequestToComList(IsaRequest request)
		{
			// Stays false unless a helper answers COMMAND STATUS inline or the request reaches the
			// final inline completion. The CMG and IXD helpers always return false.
			var response = false;
            // Passed by ref to every helper. Once any branch queues or answers the request it
            // becomes true, and each later stage checks it before trying its own lists.
            bool requestProcessed = false;
            
         	// Networks starting with the custom driver name use the CIP lists. Every other
         	// network, ETCP included, goes to the RSI helper, which acts only on ISARSI and
         	// otherwise leaves the request untouched.
         	if (request.AddressSpaceElement.IsaNetwork.StartsWith(IDeviceConnect.GetDriverName))
			{

					#region Resource Management Queues treatment

						// Every list in the CIP read group is visited, with no target match and no
						// early exit. A matching request is therefore added to each of them, and
						// each list's count rises by one.
						foreach (IsaComList list in comCIPReadRequestQueue)
						{
							string spreadString = request.AddressSpaceElement.ItemId;
							spreadString.ToLowerInvariant();
							
							// Resource-management items are matched by element name, ignoring
							// case. A name not in this table leaves requestProcessed false, and
							// the request moves on to the others lists.
							if (request.AddressSpaceElement.IsaProjectElement == EnumIsaProjectElement.RESOURCE_MANAGEMENT)
							{

								// For example, an element named "scheduled reads / MINUTES"
								// matches here under OrdinalIgnoreCase and is queued as
								// IsaRequestNumber. The tests are separate ifs, but the names
								// differ, so at most one matches.
								if (string.Compare(request.AddressSpaceElement.Name, "Scheduled reads / minutes", StringComparison.OrdinalIgnoreCase) == 0)
								{
									Form1.OPCLog.Debug("IsaTransaction: Send CIP CommAverageTimes");

									request.IsaTransactionType = EtcpRequestCode.IsaRequestNumber;

									list.Add(request, this);
									
									// Adds to the count that HandleReadRequests compares against
									// MaxNbVariableMonitored in its finally block.
									list.NbVariableMonitored += 1;
									requestProcessed = true;
								}

								if (string.Compare(request.AddressSpaceElement.Name, "Scheduled reads pending", StringComparison.OrdinalIgnoreCase) == 0)
								{
									Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaRequestNumberPending");

									request.IsaTransactionType = EtcpRequestCode.IsaRequestNumberPending;

									list.Add(request, this);
									
									list.NbVariableMonitored += 1;
									requestProcessed = true;
								}

								if (string.Compare(request.AddressSpaceElement.Name, "Compilation Date", StringComparison.OrdinalIgnoreCase) == 0)
								{
									Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetCompileDate");

									request.IsaTransactionType = EtcpRequestCode.IsaGetCompileDate;

									list.Add(request, this);
									
									list.NbVariableMonitored += 1;
									requestProcessed = true;
								}

								if (string.Compare(request.AddressSpaceElement.Name, "Compilation CRC", StringComparison.OrdinalIgnoreCase) == 0)
								{
									Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetCompileCrc");

									request.IsaTransactionType = EtcpRequestCode.IsaGetCompileCrc;

									list.Add(request, this);
									
									list.NbVariableMonitored += 1;
									requestProcessed = true;
								}
								if (string.Compare(request.AddressSpaceElement.Name, "Compilation Version",
									StringComparison.OrdinalIgnoreCase) == 0)
								{
									Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetCompileVersion");

									request.IsaTransactionType = EtcpRequestCode.IsaGetCompileVersion;

									list.Add(request, this);
									
									list.NbVariableMonitored += 1;
									requestProcessed = true;
								}

								// The download progress names report file and percentage values
								// through the read lists, like the other status names.
								if (string.Compare(request.AddressSpaceElement.Name, "DOWNLOADING RESOURCE FILE", StringComparison.OrdinalIgnoreCase) == 0)
								{
									Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetDownloadResFile");

									request.IsaTransactionType = EtcpRequestCode.IsaGetDownloadResFile;

									list.Add(request, this);
									
									list.NbVariableMonitored += 1;
									requestProcessed = true;
								}

								if (string.Compare(request.AddressSpaceElement.Name, "DOWNLOADING RESOURCE PERCENTAGE",
									StringComparison.OrdinalIgnoreCase) == 0)
								{
									Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetDownloadResPercentage");

									request.IsaTransactionType = EtcpRequestCode.IsaGetDownloadResPercentage;

									list.Add(request, this);
									
									list.NbVariableMonitored += 1;
									requestProcessed = true;
								}

								if (string.Compare(request.AddressSpaceElement.Name, "DOWNLOADING PROJECT FILE",
									StringComparison.OrdinalIgnoreCase) == 0)
								{
									Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetDownloadProjectFile");

									request.IsaTransactionType = EtcpRequestCode.IsaGetDownloadProjectFile;

									list.Add(request, this);
									
									list.NbVariableMonitored += 1;
									requestProcessed = true;
								}

								if (string.Compare(request.AddressSpaceElement.Name, "DOWNLOADING PROJECT PERCENTAGE",
									StringComparison.OrdinalIgnoreCase) == 0)
								{
									Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetDownloadProjectPercentage");

									request.IsaTransactionType = EtcpRequestCode.IsaGetDownloadProjectPercentage;

									list.Add(request, this);
									
									list.NbVariableMonitored += 1;
									requestProcessed = true;
								}

								if (string.Compare(request.AddressSpaceElement.Name, "Execution Cycle Time (ms)",
									StringComparison.OrdinalIgnoreCase) == 0)
								{
									// Only a read of the cycle time goes to the read list. A write
									// of the same name stays unprocessed here, and the others-list
									// routine turns it into IsaSetCycleTime.
									if (request.TransactionType == EnumTransactionType.READ)
									{
										Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetCycleTime");

										request.IsaTransactionType = EtcpRequestCode.IsaGetCycleTime;

										list.Add(request, this);
										
										list.NbVariableMonitored += 1;
										requestProcessed = true;
									}
								}
								if (string.Compare(request.AddressSpaceElement.Name, "Current Breakpoint FB name",
									StringComparison.OrdinalIgnoreCase) == 0)
								{
									// The trace shows the receiving list's resource number, not
									// the element's.
									Form1.OPCLog.Debug("IsaTransaction: Send IsaGetCurrentBreakFBname to R: " + list.IsaTargetResNb);

									request.IsaTransactionType = EtcpRequestCode.IsaGetCurrentBreakFBname;

									list.Add(request, this);
									
									list.NbVariableMonitored += 1;
									requestProcessed = true;
								}
							}
							else
							{
								// Non-resource items are taken only while still tagged IsaRead.
								// Writes carry IsaWrite, skip this loop entirely and reach the
								// others lists.
								if (request.IsaTransactionType == EtcpRequestCode.IsaRead)
								{
									requestProcessed = true;
									// A locked variable is read with IsaGetLock instead. Because
									// the tag then differs from IsaRead, later lists in this same
									// loop skip the request, so a locked item reaches only the
									// first read list.
									if (request.AddressSpaceElement.IsaProjectElement == EnumIsaProjectElement.VARIABLE_LOCKED)
									{
										request.IsaTransactionType = EtcpRequestCode.IsaGetLock;
									}

									list.Add(request, this);
									
									list.NbVariableMonitored += 1;
								}
							}
						}

						// The others lists come next for anything not yet taken, whatever its
						// element kind. Variable writes are queued there.
						if (!requestProcessed)
						{
							// The helper returns true only when it answered COMMAND STATUS inline.
							// That value becomes this method's response.
							response = AddRequestToCipOthersRequestQueue(request, ref requestProcessed);
						}
						// CMG lists see only resource-management items that neither the read lists
						// nor the others lists accepted, such as TARGET ALIVE or CREATE RESOURCE.
						if (!requestProcessed && request.AddressSpaceElement.IsaProjectElement == EnumIsaProjectElement.RESOURCE_MANAGEMENT)
						{
							response = AddRequestToCipCmgRequestQueue(request, ref requestProcessed);
						}
						// IXD lists are the last CIP stage, for resource-management names that the
						// CMG lists also left, such as CHANGE PASSWORD or DOWNLOAD ROUTING TABLE.
						if (!requestProcessed && request.AddressSpaceElement.IsaProjectElement == EnumIsaProjectElement.RESOURCE_MANAGEMENT)
						{
							response = AddRequestToCipIxdRequestQueue(request, ref requestProcessed);
						}


					#endregion
			}
				else
				// RSI Communication
				{
                    // ETCP requests also land here. The RSI helper returns false for them, so they
                    // continue to the load-project check and then the unprocessed path.
                    response = AddRSIRequestToQueue(request, ref requestProcessed);
				}

				#region Add request to loadProject thread

			// LOAD PROJECT is checked on both network paths, but only while the tag is still
			// IsaWrite, that is, for a write that no earlier stage retagged.
			if (requestProcessed == false)
			{
				if (string.Compare(request.AddressSpaceElement.Name, "LOAD PROJECT", StringComparison.OrdinalIgnoreCase) == 0 && (request.IsaTransactionType == EtcpRequestCode.IsaWrite))
				{
					Form1.OPCLog.Debug("IsaTransaction: Send LoadProject request to LoadProject Thread");

					request.IsaTransactionType = EtcpRequestCode.IsaLoadProject;

					// The request is added to the single load-project list without changing any
					// count or command status. Neither Handle method locks this list.
					loadProjectRequestQueue.Add(request, this);
						requestProcessed = true;
				}
			}

			#endregion

			// Anything still unprocessed is traced and then completed at once. Reads are traced at
			// debug level; other transaction types are traced as errors, except on the custom
			// driver network, which stays at debug.
			if (!requestProcessed)
			{
				// if request is a read, only trace it
                if (request.TransactionType == EnumTransactionType.READ)
                {
                    // The network prefix decides which connection details go into the trace: IP
                    // and resource number for ETCP, port and resource number for ISARSI, nothing
                    // extra for the custom driver.
                    if (request.AddressSpaceElement.IsaNetwork.StartsWith("ETCP"))
                        Form1.OPCLog.Debug("This request cannot be processed by OPC Server:" + request.AddressSpaceElement.ItemId + "  Type=" + request.TransactionType +
                                      ", IP" + request.AddressSpaceElement.IsaTargetIp + ", ResNumber" + request.AddressSpaceElement.IsaTargetResNb);
                    else if (request.AddressSpaceElement.IsaNetwork.StartsWith("ISARSI"))
                        Form1.OPCLog.Debug("This request cannot be processed by OPC Server:" + request.AddressSpaceElement.ItemId + "  Type=" + request.TransactionType +
                                               ", RSI port:" + request.AddressSpaceElement.IsaRSIParameter.port + ", ResNumber" +
                                               request.AddressSpaceElement.IsaTargetResNb);
                    else if (request.AddressSpaceElement.IsaNetwork.StartsWith(IDeviceConnect.GetDriverName))
                        Form1.OPCLog.Debug("This request cannot be processed by OPC Server:" + request.AddressSpaceElement.ItemId + "  Type=" + request.TransactionType +
                                               ", Custom Driver Connection Parameter:");
                }
                else // else log error
                {
                    // The error-level ISARSI trace shows only the port, without the resource
                    // number that the read trace adds.
                    if (request.AddressSpaceElement.IsaNetwork.StartsWith("ETCP"))
                        Form1.OPCLog.Error("This request cannot be processed by OPC Server:" + request.AddressSpaceElement.ItemId + "  Type=" + request.TransactionType +
                            ", IP" + request.AddressSpaceElement.IsaTargetIp + ", ResNumber" + request.AddressSpaceElement.IsaTargetResNb);
                    else if (request.AddressSpaceElement.IsaNetwork.StartsWith("ISARSI"))
                        Form1.OPCLog.Error("This request cannot be processed by OPC Server:" + request.AddressSpaceElement.ItemId + "  Type=" + request.TransactionType +
                            ", RSI port:" + request.AddressSpaceElement.IsaRSIParameter.port);
                    else if (request.AddressSpaceElement.IsaNetwork.StartsWith(IDeviceConnect.GetDriverName))
                        Form1.OPCLog.Debug("This request cannot be processed by OPC Server:" + request.AddressSpaceElement.ItemId + "  Type=" + request.TransactionType +
                                               ", Custom Driver Connection Parameter:");
                }
				// sets request as complete, with Result = 0, does not treat it
				request.Result = EnumResultCode.S_OK;
				// Completion here is final for this request. No list receives it, so this method
				// must also finish the transaction when it was the last one.
				request.Complete();
				
				// CompleteRequests is called when the last Request in the transaction is processed
                // ETCPRequests are processed in the ETCP corresponding thread and the thread calls CompleteRequests 
                //      after having handled its last etcpRequest
                if (IsEmpty)
                    CompleteRequests();

                // Tells the caller the request was not queued. HandleReadRequests counts it;
                // HandleWriteRequests steps its index back.
                response = true;
			}

			return response;
		}

        /// <summary>
        /// Acts only on ISARSI networks. For any other network it returns false and leaves
        /// requestProcessed unchanged. It mirrors the CIP read loop but selects lists by port.
        /// Unclaimed requests go to the RSI command lists.
        /// </summary>
        private bool AddRSIRequestToQueue(IsaRequest request, ref bool requestProcessed)
        {
            var response = false;

            // The prefix test is case-sensitive (default StartsWith), so the network string must
            // begin exactly with "ISARSI".
            if (request.AddressSpaceElement.IsaNetwork.StartsWith("ISARSI"))
            {
                foreach (IsaComList list in comRSIManagerQueue)
                {
                    // The port match ignores case; a port "com3" matches a list whose
                    // IsaTargetConnectionParameter is "COM3". Every matching list receives a
                    // matching request, because the loop never stops early.
                    if (
                        string.Equals(list.IsaTargetConnectionParameter, request.AddressSpaceElement.IsaRSIParameter.port,
                                      StringComparison.OrdinalIgnoreCase))
                    {
                        // Uses the same name table as the CIP read loop. Each match raises
                        // NbVariableMonitored on the RSI list, which HandleReadRequests neither
                        // resets nor tracks.
                        if (request.AddressSpaceElement.IsaProjectElement == EnumIsaProjectElement.RESOURCE_MANAGEMENT)
                        {
                            if (string.Compare(request.AddressSpaceElement.Name, "Scheduled reads / minutes", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                Form1.OPCLog.Debug("IsaTransaction: RSI Send CommAverageTimes");

                                request.IsaTransactionType = EtcpRequestCode.IsaRequestNumber;

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                                requestProcessed = true;
                            }

                            if (string.Compare(request.AddressSpaceElement.Name, "Scheduled reads pending", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                Form1.OPCLog.Debug("IsaTransaction: RSI Send IsaRequestNumberPending");

                                request.IsaTransactionType = EtcpRequestCode.IsaRequestNumberPending;

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                                requestProcessed = true;
                            }

                            if (string.Compare(request.AddressSpaceElement.Name, "Compilation Date", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                Form1.OPCLog.Debug("IsaTransaction: RSI Send IsaGetCompileDate");

                                request.IsaTransactionType = EtcpRequestCode.IsaGetCompileDate;

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                                requestProcessed = true;
                            }

                            if (string.Compare(request.AddressSpaceElement.Name, "Compilation CRC", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                Form1.OPCLog.Debug("IsaTransaction: RSI Send IsaGetCompileCrc");

                                request.IsaTransactionType = EtcpRequestCode.IsaGetCompileCrc;

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                                requestProcessed = true;
                            }
                            if (string.Compare(request.AddressSpaceElement.Name, "Compilation Version",
                                               StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                Form1.OPCLog.Debug("IsaTransaction: RSI Send IsaGetCompileVersion");

                                request.IsaTransactionType = EtcpRequestCode.IsaGetCompileVersion;

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                                requestProcessed = true;
                            }

                            if (string.Compare(request.AddressSpaceElement.Name, "DOWNLOADING RESOURCE FILE", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                Form1.OPCLog.Debug("IsaTransaction: RSI Send IsaGetDownloadResFile");

                                request.IsaTransactionType = EtcpRequestCode.IsaGetDownloadResFile;

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                                requestProcessed = true;
                            }

                            if (string.Compare(request.AddressSpaceElement.Name, "DOWNLOADING RESOURCE PERCENTAGE",
                                               StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                Form1.OPCLog.Debug("IsaTransaction: RSI Send IsaGetDownloadResPercentage");

                                request.IsaTransactionType = EtcpRequestCode.IsaGetDownloadResPercentage;

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                                requestProcessed = true;
                            }

                            if (string.Compare(request.AddressSpaceElement.Name, "DOWNLOADING PROJECT FILE",
                                               StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                Form1.OPCLog.Debug("IsaTransaction: RSI Send IsaGetDownloadProjectFile");

                                request.IsaTransactionType = EtcpRequestCode.IsaGetDownloadProjectFile;

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                                requestProcessed = true;
                            }

                            if (string.Compare(request.AddressSpaceElement.Name, "DOWNLOADING PROJECT PERCENTAGE",
                                               StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                Form1.OPCLog.Debug("IsaTransaction: RSI Send IsaGetDownloadProjectPercentage");

                                request.IsaTransactionType = EtcpRequestCode.IsaGetDownloadProjectPercentage;

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                                requestProcessed = true;
                            }

                            if (string.Compare(request.AddressSpaceElement.Name, "Execution Cycle Time (ms)",
                                               StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // As on the CIP side, only a read of the cycle time is queued
                                // here. A write continues to the RSI command lists, where it
                                // becomes IsaSetCycleTime.
                                if (request.TransactionType == EnumTransactionType.READ)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: RSI Send IsaGetCycleTime");

                                    request.IsaTransactionType = EtcpRequestCode.IsaGetCycleTime;

                                    list.Add(request, this);
                                    
                                    list.NbVariableMonitored += 1;
                                    requestProcessed = true;
                                }
                            }
                            if (string.Compare(request.AddressSpaceElement.Name, "Current Breakpoint FB name",
                                               StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Unlike the CIP version, this trace shows the element's resource
                                // number rather than the list's.
                                Form1.OPCLog.Debug("IsaTransaction: Send IsaGetCurrentBreakFBname to R: " +
                                                   request.AddressSpaceElement.IsaTargetResNb);

                                request.IsaTransactionType = EtcpRequestCode.IsaGetCurrentBreakFBname;

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                                requestProcessed = true;
                            }
                        }
                        else
                        {
                            // Only items still tagged IsaRead are taken. A VARIABLE_LOCKED item
                            // becomes IsaGetLock, after which further port-matching lists skip it.
                            if (request.IsaTransactionType == EtcpRequestCode.IsaRead)
                            {
                                requestProcessed = true;
                                if (request.AddressSpaceElement.IsaProjectElement == EnumIsaProjectElement.VARIABLE_LOCKED)
                                {
                                    request.IsaTransactionType = EtcpRequestCode.IsaGetLock;
                                }

                                list.Add(request, this);
                                
                                list.NbVariableMonitored += 1;
                            }
                        }
                    }
                }

                // ISARSI requests not claimed by a manager list, including all variable writes, go
                // to the RSI command lists. That helper's result becomes this method's response.
                if (!requestProcessed)
                {
                    response = AddToRsiOthersRequestQueue(request, ref requestProcessed);
                }
            }

            return response;
        }

        /// <summary>
        /// Combined RSI command routine covering what the CIP side splits across the others, CMG
        /// and IXD lists. Lists are matched with ordinal, case-sensitive string.Equals, so "com3"
        /// and "COM3" do not match here although they do in AddRSIRequestToQueue. Returns true only
        /// when COMMAND STATUS is answered inline.
        /// </summary>
        private bool AddToRsiOthersRequestQueue(IsaRequest request, ref bool requestProcessed)
        {
            var response = false;
            foreach (IsaComList list in comRSICmgIxdQueue)
            {
                if (string.Equals(list.IsaTargetConnectionParameter, request.AddressSpaceElement.IsaRSIParameter.port))
                {
                    // COMMAND STATUS is answered at once from the list's own CommandStatus, with
                    // GOOD quality and the current UTC time. Nothing is queued, and the
                    // transaction is finished if that left it empty.
                    if (string.Compare(request.AddressSpaceElement.Name, "COMMAND STATUS", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        request.Value = new ValueQT(list.CommandStatus, EnumQuality.GOOD, DateTime.UtcNow);

                        request.Result = EnumResultCode.S_OK;
                        request.Complete();
                        if (IsEmpty)
                            CompleteRequests();

                        // True tells AddRequestToComList that the request was completed inline.
                        response = true;
                        requestProcessed = true;
                    }

                    // Once a list has taken or answered the request, further port-matching lists
                    // skip it, so only the first matching list acts.
                    if (!requestProcessed)
                    {
                        // Neither Handle method locks the RSI lists, so this is the only lock
                        // taken on them. It keeps the RUNNING status update and the Add together
                        // under the list's lock.
                        lock (list.AcquireLock())
                        {
                            // TARGET ALIVE is queued in either direction, without going through
                            // the RUNNING tail.
                            if (string.Compare(request.AddressSpaceElement.Name, "TARGET ALIVE",
                                StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                request.IsaTransactionType = EtcpRequestCode.IsaIsTargetAlive;
                                list.Add(request, this);
                                requestProcessed = true;
                            }
                            else if (request.AddressSpaceElement.IsaProjectElement == EnumIsaProjectElement.RESOURCE_MANAGEMENT)
                            {
                                // Starts true, so the shared tail after the chain sets
                                // CommandStatus to RUNNING and queues the request. Branches that
                                // queue at once set it false to skip the tail: statistics, running
                                // and stored CRC/date/version, call stack, and the running-state
                                // read. Plain reads therefore never change the status. Names that
                                // match nothing also set it false and leave the request
                                // unprocessed.
                                var sendThisRequestToList = true;
                                // Command names like this one are accepted only as writes. A read
                                // of OFF-LINE DOWNLOAD fails this test, matches nothing further
                                // down, reaches the final else and stays unprocessed.
                                if ((string.Compare(request.AddressSpaceElement.Name, "OFF-LINE DOWNLOAD", StringComparison.OrdinalIgnoreCase) == 0) &&
                                     (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaDownloadProject");

                                    request.IsaTransactionType = EtcpRequestCode.IsaDownloadProject;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "OFF-LINE DOWNLOAD AND SAVE",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaDownloadProjectAndSave");

                                    request.IsaTransactionType = EtcpRequestCode.IsaDownloadProjectAndSave;
                                }

                                else if ((string.Compare(request.AddressSpaceElement.Name, "ON-LINE CHANGE-CONFIGURE",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaDownloadModification");

                                    request.IsaTransactionType = EtcpRequestCode.IsaDownloadModification;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "OFF-LINE UPLOAD-CONFIGURE",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaUploadFiles");

                                    request.IsaTransactionType = EtcpRequestCode.IsaUploadFiles;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "LOAD SYMBOLS",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send Load Symbols");

                                    request.IsaTransactionType = EtcpRequestCode.IsaLoadSymbols;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "HOT-RESTART FREEZE",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaHotRestartFreeze");

                                    request.IsaTransactionType = EtcpRequestCode.IsaHotRestartFreeze;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "HOT-RESTART RESTORE",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaHotRestartRestore");

                                    request.IsaTransactionType = EtcpRequestCode.IsaHotRestartRestore;
                                }

                                else if ((string.Compare(request.AddressSpaceElement.Name, "RESTORE",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaRestoreResource");

                                    request.IsaTransactionType = EtcpRequestCode.IsaRestoreResource;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "request-response AVG (ms)",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // The communication statistics are queued directly without
                                    // changing CommandStatus. The trace text is the same for all
                                    // four of them, but each sets a different code.
                                    Form1.OPCLog.Debug("IsaTransaction: Send CommAverageTimes");

                                    request.IsaTransactionType = EtcpRequestCode.IsaCommAverageTime;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "request-response MAX (ms)",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send CommAverageTimes");

                                    request.IsaTransactionType = EtcpRequestCode.IsaCommMaxTime;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "request-response MIN(ms)",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send CommAverageTimes");

                                    request.IsaTransactionType = EtcpRequestCode.IsaCommMinTime;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "total etcp messages / minutes",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send CommAverageTimes");

                                    request.IsaTransactionType = EtcpRequestCode.IsaCommNumber;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "Scheduled others requests pending",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send ScheduledOthersRequestsPending");

                                    request.IsaTransactionType = EtcpRequestCode.IsaScheduledOthersRequestsPending;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "INFO2",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send IsaGetResourceInfo");

                                    request.IsaTransactionType = EtcpRequestCode.IsaGetResourceInfo;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "Running CRC",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send IsaGetRunningCrc");

                                    request.IsaTransactionType = EtcpRequestCode.IsaGetRunningCrc;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "Running Date",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send IsaGetRunningDate");

                                    request.IsaTransactionType = EtcpRequestCode.IsaGetRunningDate;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "Running Version",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send IsaGetRunningVersion");

                                    request.IsaTransactionType = EtcpRequestCode.IsaGetRunningVersion;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "RESOURCE CRC MISMATCH",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // CRC mismatch and capability requests are accepted in either
                                    // direction and pass through the tail, so they do set RUNNING.
                                    Form1.OPCLog.Debug("IsaTransaction: Send ResourceCrcMismatch");

                                    request.IsaTransactionType = EtcpRequestCode.IsaIsResourceCrcMismatch;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "GET RESOURCE CAPABILITIES",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaGetResourceCapabilities");

                                    request.IsaTransactionType = EtcpRequestCode.IsaGetResourceCapabilities;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "SET BREAK-POINT",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaSetBreakPoint");

                                    request.IsaTransactionType = EtcpRequestCode.IsaSetBreakpoint;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "REMOVE ALL BREAKPOINT",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    request.IsaTransactionType = EtcpRequestCode.IsaRemoveAllBreakpoint;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "REMOVE BREAKPOINT",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaRemoveBreakpoint");


                                    request.IsaTransactionType = EtcpRequestCode.IsaRemoveBreakpoint;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "GET BREAKPOINT LIST",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // GET BREAKPOINT LIST splits by direction: a write selects
                                    // IsaSetToGetResourceBreakList and a read selects
                                    // IsaGetResourceBreakList. Both go through the RUNNING tail.
                                    if (request.TransactionType == EnumTransactionType.WRITE)
                                    {
                                        Form1.OPCLog.Info("IsaTransaction: Send IsaGetResourceBreakpointList");
                                        request.IsaTransactionType = EtcpRequestCode.IsaSetToGetResourceBreakList;
                                    }
                                    else
                                    {
                                        request.IsaTransactionType = EtcpRequestCode.IsaGetResourceBreakList;
                                    }
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "POU INFO",
                                    StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // POU INFO is accepted in either direction and goes through
                                    // the tail.
                                    request.IsaTransactionType = EtcpRequestCode.IsaGetPouInfo;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "GET CALL STACK",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send GetCallStack");

                                    // A call-stack request is queued at once in either direction,
                                    // skipping the RUNNING tail.
                                    request.IsaTransactionType = EtcpRequestCode.IsaGetResourceCallStack;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "DOWNLOAD SYMBOL TABLE",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaDownloadSymbolTable");

                                    request.IsaTransactionType = EtcpRequestCode.IsaDownloadSymbolTable;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "RUNNING STATUS",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // A RUNNING STATUS write picks a command from the written
                                    // value. The value 6 gives IsaStopResource, 8 gives
                                    // IsaStartResource, and 1 through 5 give IsaStepCommand, each
                                    // queued with status RUNNING. Any other value, such as 7,
                                    // queues nothing and leaves the request unprocessed.
                                    if (request.TransactionType == EnumTransactionType.WRITE)
                                    {
                                        if ((sbyte) ((ValueData) request.Value).Data == 6)
                                        {
                                            Form1.OPCLog.Info("IsaTransaction: Send IsaStopResource");

                                            request.IsaTransactionType = EtcpRequestCode.IsaStopResource;
                                        }
                                        else if ((sbyte) ((ValueData) request.Value).Data == 8)
                                        {
                                            Form1.OPCLog.Info("IsaTransaction: Send IsaStartResource");

                                            request.IsaTransactionType = EtcpRequestCode.IsaStartResource;
                                        }
                                        else if ((sbyte) ((ValueData) request.Value).Data == 3 ||
                                                 (sbyte) ((ValueData) request.Value).Data == 1 ||
                                                 (sbyte) ((ValueData) request.Value).Data == 2 ||
                                                 (sbyte) ((ValueData) request.Value).Data == 4 ||
                                                 (sbyte) ((ValueData) request.Value).Data == 5)
                                        {
                                            Form1.OPCLog.Info("IsaTransaction: Send IsaStepCommand");

                                            request.IsaTransactionType = EtcpRequestCode.IsaStepCommand;
                                        }
                                        else
                                        {
                                            sendThisRequestToList = false;
                                        }
                                    }
                                    else
                                    {
                                        // A read of RUNNING STATUS skips the tail and is queued as
                                        // IsaGetResourceRunningState without touching
                                        // CommandStatus.
                                        sendThisRequestToList = false;

                                        request.IsaTransactionType = EtcpRequestCode.IsaGetResourceRunningState;

                                        Form1.OPCLog.Debug("IsaTransaction: Send IsaGetResourceRunningState");

                                        list.Add(request, this);
                                        requestProcessed = true;
                                    }
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "Execution Cycle Time (ms)",
                                                        StringComparison.OrdinalIgnoreCase) == 0
                                         && request.TransactionType == EnumTransactionType.WRITE)
                                {
                                    // Only the write direction reaches this branch. A read of the
                                    // cycle time was already taken by the RSI manager lists.
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaSetCycleTime");

                                    request.IsaTransactionType = EtcpRequestCode.IsaSetCycleTime;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "CREATE RESOURCE",
                                                      StringComparison.OrdinalIgnoreCase) == 0) &&
                                      (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    // Resource creation, custom commands, kill and user-file
                                    // downloads go to the port's list; on the CIP side the CMG
                                    // lists handle them.
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaCreateResource to Cmg:" +
                                                       list.IsaTargetConnectionParameter);

                                    request.IsaTransactionType = EtcpRequestCode.IsaCreateResource;
                                }

                                else if (( string.Compare(request.AddressSpaceElement.Name, "CUSTOM COMMAND", StringComparison.OrdinalIgnoreCase) == 0)
                                     && (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaCustomCommand to Cmg:" +
                                    list.IsaTargetConnectionParameter );

                                    request.IsaTransactionType = EtcpRequestCode.IsaCustomCommand;
                                }

                                else if ((string.Compare(request.AddressSpaceElement.Name, "KILL RESOURCE",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaKillResource to Cmg:"+list.IsaTargetConnectionParameter);

                                    request.IsaTransactionType = EtcpRequestCode.IsaKillResource;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "DOWNLOAD USER FILES",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaDownloadUserFiles to Cmg:" +
                                                       list.IsaTargetConnectionParameter);

                                    request.IsaTransactionType = EtcpRequestCode.IsaDownloadUserFiles;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "Stored CRC",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send IsaGetStoredCrc");

                                    // Stored CRC, date and version are queued directly as reads.
                                    // Here they skip the tail, unlike on the CIP CMG path.
                                    request.IsaTransactionType = EtcpRequestCode.IsaGetStoredCrc;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "Stored Date",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send IsaGetStoredDate");

                                    request.IsaTransactionType = EtcpRequestCode.IsaGetStoredDate;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "Stored Version",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send IsaGetStoredVersion");

                                    request.IsaTransactionType = EtcpRequestCode.IsaGetStoredVersion;

                                    sendThisRequestToList = false;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "GET ACTIVE RESOURCE LIST",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {

                                    // Both resource-list queries are accepted in either direction
                                    // and go through the RUNNING tail.
                                    request.IsaTransactionType = EtcpRequestCode.IsaGetActiveResList;
                                }
                                else if (string.Compare(request.AddressSpaceElement.Name, "GET STORED RESOURCE LIST",
                                                        StringComparison.OrdinalIgnoreCase) == 0)
                                {

                                    request.IsaTransactionType = EtcpRequestCode.IsaGetStoredResList;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "CLEAN STORAGE",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaStorageCleanup to Cmg:" +
                                                       list.IsaTargetConnectionParameter);

                                    request.IsaTransactionType = EtcpRequestCode.IsaStorageCleanup;
                                }

                                else if ((string.Compare(request.AddressSpaceElement.Name, "GET SYSTEM EVENTS",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Debug("IsaTransaction: Send GetSystemEvents to Cmg:" +
                                                       list.IsaTargetConnectionParameter);

                                    // GET SYSTEM EVENTS is write-only here and is traced at debug
                                    // level rather than info.
                                    request.IsaTransactionType = EtcpRequestCode.IsaGetSystemEvents;
                                }

                                else if ((string.Compare(request.AddressSpaceElement.Name, "CHANGE PASSWORD",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaChangePassword to Cmg:" +
                                                       list.IsaTargetConnectionParameter);

                                    request.IsaTransactionType = EtcpRequestCode.IsaChangePassword;
                                }
                                else if ((string.Compare(request.AddressSpaceElement.Name, "ENTER PASSWORD",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send EnterPassword to IXD:" +
                                                       list.IsaTargetConnectionParameter);


                                    // ENTER PASSWORD is sent as IsaCheckPassword.
                                    request.IsaTransactionType = EtcpRequestCode.IsaCheckPassword;
                                }

                                else if ((string.Compare(request.AddressSpaceElement.Name, "DOWNLOAD ROUTING TABLE",
                                                         StringComparison.OrdinalIgnoreCase) == 0) &&
                                         (request.TransactionType == EnumTransactionType.WRITE))
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send IsaDownloadNetworkConf to IXD:" +
                                                       list.IsaTargetConnectionParameter);

                                    request.IsaTransactionType = EtcpRequestCode.IsaDownloadNetworkConf;
                                }

                                else
                                {
                                    // An unknown name, or a known name in the wrong direction,
                                    // leaves requestProcessed false. AddRequestToComList then
                                    // tries LOAD PROJECT and otherwise completes the request with
                                    // S_OK.
                                    sendThisRequestToList = false;
                                }

                                if (sendThisRequestToList)
                                {
                                    // Marking the list RUNNING before the Add means a following
                                    // COMMAND STATUS read from this list reports RUNNING.
                                    list.CommandStatus = ThreadCommandStatus.RUNNING;

                                    list.Add(request, this);
                                    requestProcessed = true;
                                }
                            }
                            else
                            {
                                // Non-resource items, such as variable writes, go to the first
                                // port-matching list. A locked variable is retagged IsaChangeLock.
                                requestProcessed = true;
                                if (request.AddressSpaceElement.IsaProjectElement == EnumIsaProjectElement.VARIABLE_LOCKED)
                                {
                                    request.IsaTransactionType = EtcpRequestCode.IsaChangeLock;
                                }

                                list.Add(request, this);
                            }
                        }
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Walks the CIP others lists until one takes the request; after that, the remaining lists
        /// are skipped. It takes no lock of its own, because both Handle methods already hold these
        /// lists' locks. Returns true only when COMMAND STATUS was answered inline.
        /// </summary>
        private bool AddRequestToCipOthersRequestQueue(IsaRequest request, ref bool requestProcessed)
        {
            var response = false;

            foreach (IsaComList list in comCIPOthersRequestQueue)
            {

                // "COMMAND STATUS" is answered by the first list only, with that list's status.
                if (!requestProcessed && string.Compare(request.AddressSpaceElement.Name, "COMMAND STATUS", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    request.Value = new ValueQT(list.CommandStatus, EnumQuality.GOOD, DateTime.UtcNow);

                    request.Result = EnumResultCode.S_OK;
                    request.Complete();
                    // The inline answer may complete the last outstanding request, so the
                    // transaction is finished here in that case.
                    if (IsEmpty)
                        CompleteRequests();

                    response = true;
                    requestProcessed = true;
                }

                if (!requestProcessed)
                {
                    // Resource-management names go through the command table. Every other element
                    // kind is taken by the first list in the else branch below.
                    if (request.AddressSpaceElement.IsaProjectElement == EnumIsaProjectElement.RESOURCE_MANAGEMENT)
                    {
                        // Same role as in the RSI routine. Branches that queue at once clear it to
                        // bypass the RUNNING tail, and unmatched names clear it to leave the
                        // request unprocessed.
                        var sendThisRequestToList = true;

                        if (string.Compare(request.AddressSpaceElement.Name, "OFF-LINE DOWNLOAD",
                            StringComparison.OrdinalIgnoreCase) == 0 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaDownloadProject");

                            request.IsaTransactionType = EtcpRequestCode.IsaDownloadProject;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "OFF-LINE DOWNLOAD AND SAVE",
                            StringComparison.OrdinalIgnoreCase) == 0 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaDownloadProjectAndSave");

                            request.IsaTransactionType = EtcpRequestCode.IsaDownloadProjectAndSave;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "ON-LINE CHANGE-CONFIGURE",
                            StringComparison.OrdinalIgnoreCase) == 0 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaDownloadModification");

                            request.IsaTransactionType = EtcpRequestCode.IsaDownloadModification;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "ON-LINE CHANGE-CONFIGURE AND SAVE",
                            StringComparison.OrdinalIgnoreCase) == 0 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            // The CIP table adds the save variants and the for-agreement and
                            // accept steps of an online change, plus SAVE RESOURCE CODE. The RSI
                            // table does not have these.
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaDownloadModificationAndSave");

                            request.IsaTransactionType = EtcpRequestCode.IsaDownloadModificationAndSave;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "ON-LINE CHANGE DOWNLOAD FOR AGREEMENT",
                            StringComparison.OrdinalIgnoreCase) == 0 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP DownloadModificationForAgreement");

                            request.IsaTransactionType = EtcpRequestCode.IsaDownloadModificationForAgreement;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "ON-LINE CHANGE ACCEPT",
                            StringComparison.OrdinalIgnoreCase) == 0 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP OnLineChangeAccept");

                            request.IsaTransactionType = EtcpRequestCode.IsaDownloadedModificationAccept;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "SAVE RESOURCE CODE",
                            StringComparison.OrdinalIgnoreCase) == 0 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            // The trace names the resource number of the list that will carry the
                            // save.
                            Form1.OPCLog.Info("IsaTransaction: Send SaveResourceCode to R:" + list.IsaTargetResNb);

                            request.IsaTransactionType = EtcpRequestCode.IsaSaveResourceCode;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name,
                                                "ON-LINE CHANGE ACCEPT AND SAVE",
                                                StringComparison.OrdinalIgnoreCase) == 0
                                 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP OnLineChangeAcceptAndSave");

                            request.IsaTransactionType = EtcpRequestCode.IsaDownloadedModificationAcceptAndSave;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "OFF-LINE UPLOAD-CONFIGURE",
                            StringComparison.OrdinalIgnoreCase) == 0 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaUploadFiles");

                            request.IsaTransactionType = EtcpRequestCode.IsaUploadFiles;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "HOT-RESTART FREEZE",
                            StringComparison.OrdinalIgnoreCase) == 0 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaHotRestartFreeze");

                            request.IsaTransactionType = EtcpRequestCode.IsaHotRestartFreeze;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "HOT-RESTART RESTORE",
                            StringComparison.OrdinalIgnoreCase) == 0 && request.TransactionType == EnumTransactionType.WRITE)
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaHotRestartRestore");

                            request.IsaTransactionType = EtcpRequestCode.IsaHotRestartRestore;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "RESTORE",
                                                StringComparison.OrdinalIgnoreCase) == 0 &&
                                 (request.TransactionType == EnumTransactionType.WRITE))
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaRestoreResource");

                            request.IsaTransactionType = EtcpRequestCode.IsaRestoreResource;
                        }

                        else if (string.Compare(request.AddressSpaceElement.Name, "request-response AVG (ms)", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // Statistics reads are queued at once without changing CommandStatus,
                            // as in the RSI routine.
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP CommAverageTimes");

                            request.IsaTransactionType = EtcpRequestCode.IsaCommAverageTime;

                            sendThisRequestToList = false;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "request-response MAX (ms)", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP CommAverageTimes");

                            request.IsaTransactionType = EtcpRequestCode.IsaCommMaxTime;

                            sendThisRequestToList = false;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "request-response MIN(ms)", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP CommAverageTimes");

                            request.IsaTransactionType = EtcpRequestCode.IsaCommMinTime;

                            sendThisRequestToList = false;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "total etcp messages / minutes", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP CommAverageTimes");

                            request.IsaTransactionType = EtcpRequestCode.IsaCommNumber;

                            sendThisRequestToList = false;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "Scheduled others requests pending", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP ScheduledOthersRequestsPending");

                            request.IsaTransactionType = EtcpRequestCode.IsaScheduledOthersRequestsPending;

                            sendThisRequestToList = false;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "INFO2", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetResourceInfo");

                            request.IsaTransactionType = EtcpRequestCode.IsaGetResourceInfo;

                            sendThisRequestToList = false;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "Running CRC", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetRunningCrc");

                            request.IsaTransactionType = EtcpRequestCode.IsaGetRunningCrc;

                            sendThisRequestToList = false;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "Running Date", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetRunningDate");

                            request.IsaTransactionType = EtcpRequestCode.IsaGetRunningDate;

                            sendThisRequestToList = false;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "Running Version", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetRunningVersion");

                            request.IsaTransactionType = EtcpRequestCode.IsaGetRunningVersion;

                            sendThisRequestToList = false;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "RESOURCE CRC MISMATCH", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // The CRC mismatch and capability queries accept either direction and
                            // pass through the RUNNING tail.
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP ResourceCrcMismatch");

                            request.IsaTransactionType = EtcpRequestCode.IsaIsResourceCrcMismatch;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "GET RESOURCE CAPABILITIES", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaGetResourceCapabilities");

                            request.IsaTransactionType = EtcpRequestCode.IsaGetResourceCapabilities;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "SET BREAK-POINT", StringComparison.OrdinalIgnoreCase) == 0 && (request.TransactionType == EnumTransactionType.WRITE))
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaSetBreakPoint");

                            request.IsaTransactionType = EtcpRequestCode.IsaSetBreakpoint;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "REMOVE ALL BREAKPOINT", StringComparison.OrdinalIgnoreCase) == 0 && (request.TransactionType == EnumTransactionType.WRITE))
                        {
                            request.IsaTransactionType = EtcpRequestCode.IsaRemoveAllBreakpoint;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "REMOVE BREAKPOINT", StringComparison.OrdinalIgnoreCase) == 0 && (request.TransactionType == EnumTransactionType.WRITE))
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaRemoveBreakpoint");

                            request.IsaTransactionType = EtcpRequestCode.IsaRemoveBreakpoint;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "GET BREAKPOINT LIST", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // A write asks the resource to prepare its breakpoint list
                            // (IsaSetToGetResourceBreakList); a read fetches it
                            // (IsaGetResourceBreakList).
                            if (request.TransactionType == EnumTransactionType.WRITE)
                            {
                                Form1.OPCLog.Info("IsaTransaction: Send CIP IsaGetResourceBreakpointList");
                                request.IsaTransactionType = EtcpRequestCode.IsaSetToGetResourceBreakList;
                            }
                            else
                            {
                                request.IsaTransactionType = EtcpRequestCode.IsaGetResourceBreakList;
                            }

                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "GET CALL STACK", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Form1.OPCLog.Debug("IsaTransaction: Send CIP GetCallStack");

                            request.IsaTransactionType = EtcpRequestCode.IsaGetResourceCallStack;

                            sendThisRequestToList = false;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "Execution Cycle Time (ms)", StringComparison.OrdinalIgnoreCase) == 0
                                 && (request.TransactionType == EnumTransactionType.WRITE))
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaSetCycleTime");

                            // Reaches here only as a write, because a cycle-time read was taken by
                            // the CIP read lists.
                            request.IsaTransactionType = EtcpRequestCode.IsaSetCycleTime;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "DOWNLOAD SYMBOL TABLE", StringComparison.OrdinalIgnoreCase) == 0 && (request.TransactionType == EnumTransactionType.WRITE))
                        {
                            Form1.OPCLog.Info("IsaTransaction: Send CIP IsaDownloadSymbolTable");

                            request.IsaTransactionType = EtcpRequestCode.IsaDownloadSymbolTable;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "RUNNING STATUS", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // Same value mapping as on RSI: 6 stops, 8 starts, 1 through 5 step.
                            // For example, a write of 7 stays unprocessed, falls through the CMG
                            // and IXD stages with no match, and is completed with S_OK and an
                            // error-level trace.
                            if (request.TransactionType == EnumTransactionType.WRITE)
                            {
                                if ((sbyte)((ValueData)request.Value).Data == 6)
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send CIP IsaStopResource");

                                    request.IsaTransactionType = EtcpRequestCode.IsaStopResource;
                                }
                                else if ((sbyte)((ValueData)request.Value).Data == 8)
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send CIP IsaStartResource");

                                    request.IsaTransactionType = EtcpRequestCode.IsaStartResource;
                                }
                                else if ((sbyte)((ValueData)request.Value).Data == 3 ||
                                         (sbyte)((ValueData)request.Value).Data == 1 ||
                                         (sbyte)((ValueData)request.Value).Data == 2 ||
                                         (sbyte)((ValueData)request.Value).Data == 4 ||
                                         (sbyte)((ValueData)request.Value).Data == 5)
                                {
                                    Form1.OPCLog.Info("IsaTransaction: Send CIP IsaStepCommand");

                                    request.IsaTransactionType = EtcpRequestCode.IsaStepCommand;
                                }
                                else
                                {
                                    sendThisRequestToList = false;
                                }
                            }
                            else
                            {
                                sendThisRequestToList = false;

                                // A read of RUNNING STATUS is queued directly and leaves
                                // CommandStatus as it was.
                                request.IsaTransactionType = EtcpRequestCode.IsaGetResourceRunningState;

                                Form1.OPCLog.Debug("IsaTransaction: Send CIP IsaGetResourceRunningState");

                                list.Add(request, this);
                                requestProcessed = true;
                            }
                        }

                        else if (string.Compare(request.AddressSpaceElement.Name, "CUSTOM COMMAND", true, System.Globalization.CultureInfo.InvariantCulture) == 0
                                    && (request.AddressSpaceElement.IsaTargetResNb != 0)
                                    && (request.TransactionType == EnumTransactionType.WRITE))
                        {
                            // CUSTOM COMMAND goes to the resource here only when the element has a
                            // nonzero resource number. With resource number 0, the same write is
                            // left for the CMG lists, which accept it only in that case.
                            Form1.OPCLog.Info("IsaTransaction: Send IsaCustomCommand to Resource");

                            request.IsaTransactionType = EtcpRequestCode.IsaCustomCommand;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "GET CUSTOM COMMAND SERVER STATE", StringComparison.OrdinalIgnoreCase) == 0 && (request.TransactionType == EnumTransactionType.READ))
                        {
                            // The three custom-command status queries are read-only. A write of
                            // these names matches nothing and stays unprocessed.
                            request.IsaTransactionType = EtcpRequestCode.IsaGetCustomCommandServerState;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "GET CUSTOM COMMAND RETURN CODE", StringComparison.OrdinalIgnoreCase) == 0 && (request.TransactionType == EnumTransactionType.READ))
                        {
                            request.IsaTransactionType = EtcpRequestCode.IsaGetCustomCommandReturnCode;
                        }
                        else if (string.Compare(request.AddressSpaceElement.Name, "GET CUSTOM COMMAND RETURN CODE STRING", StringComparison.OrdinalIgnoreCase) == 0 && (request.TransactionType == EnumTransactionType.READ))
                        {
                            request.IsaTransactionType = EtcpRequestCode.IsaGetCustomCommandReturnCodeString;
                        }

                        else if (string.Compare(request.AddressSpaceElement.Name, "POU INFO", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            // POU INFO is accepted in either direction and goes through the
                            // RUNNING tail.
                            request.IsaTransactionType = EtcpRequestCode.IsaGetPouInfo;
                        }

                        else if (string.Compare(request.AddressSpaceElement.Name, "GET POU INFO BY NUMBER", StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            // GET POU INFO BY NUMBER follows the breakpoint-list pattern: a write
                            // prepares the request and a read fetches the result.
                            if (request.TransactionType == EnumTransactionType.WRITE)
                            {
                                Form1.OPCLog.Info("IsaTransaction: Send IsaSetToGetPouInfoByNumber to R:" + request.AddressSpaceElement.IsaTargetResNb);

                                request.IsaTransactionType = EtcpRequestCode.IsaSetToGetPouInfoByNumber;
                            }
                            else
                            {
                                request.IsaTransactionType = EtcpRequestCode.IsaGetPouInfoByNumber;
                            }
                        }
                        else
                        {
                            // Leaves requestProcessed false, so the next list in the loop tries
                            // the same table and fails the same way. AddRequestToComList then
                            // moves on to the CMG stage.
                            sendThisRequestToList = false;
                        }

                        if (sendThisRequestToList)
                        {
                            // Setting RUNNING before queuing lets COMMAND STATUS reads report the
                            // command as in progress.
                            list.CommandStatus = ThreadCommandStatus.RUNNING;

                            list.Add(request, this);
                            requestProcessed = true;
                        }
                    }
                    else
                    {
                        // Non-resource items are queued on the first others list. These are
                        // variable writes and any non-resource item the read lists did not take.
                        // VARIABLE_LOCKED items become IsaChangeLock.
                        requestProcessed = true;
                        if (request.AddressSpaceElement.IsaProjectElement == EnumIsaProjectElement.VARIABLE_LOCKED)
                        {
                            request.IsaTransactionType = EtcpRequestCode.IsaChangeLock;
                        }

                        list.Add(request, this);
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Offers the request to each CIP CMG list under that list's lock. Both Handle methods
        /// already hold these locks on the same thread, and Monitor is reentrant, so the lock
        /// statement does not block there. The loop never stops early, so every list in the group
        /// receives a matching request. Always returns false.
        /// </summary>
        private bool AddRequestToCipCmgRequestQueue(IsaRequest request, ref bool requestProcessed)
        {
            var response = false;
            // Check whether the request is of this type

	        foreach (IsaComList list in comCIPCmgRequestQueue)
	        {
		        lock (list.AcquireLock())
		        {
	                {
			        

                        // TARGET ALIVE, password-protection and RDCC queries are queued directly
                        // in either direction, without setting RUNNING.
                        if (string.Compare(request.AddressSpaceElement.Name, "TARGET ALIVE",
			                         StringComparison.InvariantCultureIgnoreCase) == 0)
	                        {
	                            request.IsaTransactionType = EtcpRequestCode.IsaIsTargetAlive;
	                            list.Add(request, this);
	                            requestProcessed = true;
	                        }
	                        else if (string.Compare(request.AddressSpaceElement.Name, "Is Target Password Protected",
	                                                StringComparison.OrdinalIgnoreCase) == 0)
	                        {
	                            request.IsaTransactionType = EtcpRequestCode.IsaIsPasswordProtected;
	                            list.Add(request, this);
	                            requestProcessed = true;
	                        }
	                        else if (string.Compare(request.AddressSpaceElement.Name, "TARGET RDCC", StringComparison.OrdinalIgnoreCase) == 0)
	                        {
	                            request.IsaTransactionType = EtcpRequestCode.IsaTargetRdcc;
	                            list.Add(request, this);
	                            requestProcessed = true;
	                        }
	                        else
	                        {
	                            // Starts true, so that a recognised command passes through the
	                            // RUNNING tail below. Only an unmatched name clears it.
	                            var sendThisRequestToList = true;

	                            if ((string.Compare(request.AddressSpaceElement.Name, "CREATE RESOURCE",
	                                                StringComparison.InvariantCultureIgnoreCase) == 0) &&
	                                (request.TransactionType == EnumTransactionType.WRITE))
	                            {
	                                Form1.OPCLog.Info("IsaTransaction: Send IsaCreateResource to CIP CMG:" +
	                                                   list.IsaTargetConnectionParameter);

	                                request.IsaTransactionType = EtcpRequestCode.IsaCreateResource;
	                            }

	                            else if ((string.Compare(request.AddressSpaceElement.Name, "LOAD SYMBOLS",
	                                                     StringComparison.InvariantCultureIgnoreCase) == 0) &&
	                                     (request.TransactionType == EnumTransactionType.WRITE))
	                            {
	                                Form1.OPCLog.Info("IsaTransaction: Send Load Symbols to Cmg:" +
	                                                   list.IsaTargetConnectionParameter);

	                                request.IsaTransactionType = EtcpRequestCode.IsaLoadSymbols;
	                            }

	                            else if (( string.Compare(request.AddressSpaceElement.Name, "CUSTOM COMMAND", StringComparison.InvariantCultureIgnoreCase) == 0)
	                                     && (request.AddressSpaceElement.IsaTargetResNb == 0)
	                                     && (request.TransactionType == EnumTransactionType.WRITE))
	                            {
	                                // Takes only custom commands whose element has resource number
	                                // 0. Those with a nonzero number were already claimed by the
	                                // others lists.
	                                Form1.OPCLog.Info("IsaTransaction: Send IsaCustomCommand to CIP CMG:"+
	                                    list.IsaTargetConnectionParameter );

	                                request.IsaTransactionType = EtcpRequestCode.IsaCustomCommand;
	                            }

	                            else if ((string.Compare(request.AddressSpaceElement.Name, "KILL RESOURCE",
	                                                     StringComparison.InvariantCultureIgnoreCase) == 0) &&
	                                     (request.TransactionType == EnumTransactionType.WRITE))
	                            {
	                                Form1.OPCLog.Info("IsaTransaction: Send IsaKillResource to CIP CMG:" +
	                                                   list.IsaTargetConnectionParameter);

	                                request.IsaTransactionType = EtcpRequestCode.IsaKillResource;
	                            }
	                            else if ((string.Compare(request.AddressSpaceElement.Name, "DOWNLOAD USER FILES",
	                                                     StringComparison.InvariantCultureIgnoreCase) == 0) &&
	                                     (request.TransactionType == EnumTransactionType.WRITE))
	                            {
	                                Form1.OPCLog.Info("IsaTransaction: Send IsaDownloadUserFiles to CIP CMG:" +
	                                                   list.IsaTargetConnectionParameter);

	                                request.IsaTransactionType = EtcpRequestCode.IsaDownloadUserFiles;
	                            }
	                            else if (string.Compare(request.AddressSpaceElement.Name, "GET ACTIVE RESOURCE LIST", StringComparison.InvariantCultureIgnoreCase) == 0)
	                            {
	                                request.IsaTransactionType = EtcpRequestCode.IsaGetActiveResList;
	                            }
	                            else if (string.Compare(request.AddressSpaceElement.Name, "GET STORED RESOURCE LIST", StringComparison.InvariantCultureIgnoreCase) == 0)
	                            {
	                                request.IsaTransactionType = EtcpRequestCode.IsaGetStoredResList;
	                            }
	                            else if (string.Compare(request.AddressSpaceElement.Name, "Stored CRC", StringComparison.InvariantCultureIgnoreCase) == 0)
	                            {
	                                // On the CMG path, stored CRC, date and version go through the
	                                // RUNNING tail, unlike the RSI routine, which queues them
	                                // directly.
	                                request.IsaTransactionType = EtcpRequestCode.IsaGetStoredCrc;
	                            }
	                            else if (string.Compare(request.AddressSpaceElement.Name, "Stored Date", StringComparison.InvariantCultureIgnoreCase) == 0)
	                            {
	                                request.IsaTransactionType = EtcpRequestCode.IsaGetStoredDate;
	                            }
	                            else if (string.Compare(request.AddressSpaceElement.Name, "Stored Version", StringComparison.InvariantCultureIgnoreCase) == 0)
	                            {
	                                request.IsaTransactionType = EtcpRequestCode.IsaGetStoredVersion;
	                            }
	                            else if ((string.Compare(request.AddressSpaceElement.Name, "GET SYSTEM EVENTS",
	                                                     StringComparison.InvariantCultureIgnoreCase) == 0) &&
	                                     (request.TransactionType == EnumTransactionType.WRITE))
	                            {
	                                request.IsaTransactionType = EtcpRequestCode.IsaGetSystemEvents;
	                            }
	                            else if ((string.Compare(request.AddressSpaceElement.Name, "CLEAN STORAGE",
	                                                     StringComparison.InvariantCultureIgnoreCase) == 0) &&
	                                     (request.TransactionType == EnumTransactionType.WRITE))
	                            {
	                                Form1.OPCLog.Info("IsaTransaction: Send IsaStorageCleanup to CIP CMG:" +
	                                                   list.IsaTargetConnectionParameter);

	                                request.IsaTransactionType = EtcpRequestCode.IsaStorageCleanup;
	                            }
	                            else if (string.Compare(request.AddressSpaceElement.Name, "ENABLE REDUNDANCY", StringComparison.InvariantCultureIgnoreCase) == 0)
	                            {
	                                // ENABLE REDUNDANCY and CONNECT TO SECONDARY IP ADDRESS map
	                                // writes and reads to separate codes. Both directions go
	                                // through the RUNNING tail.
	                                if (request.TransactionType == EnumTransactionType.WRITE)
	                                    request.IsaTransactionType = EtcpRequestCode.IsaWriteRedundancy;
	                                else
	                                    request.IsaTransactionType = EtcpRequestCode.IsaReadRedundancy;

	                            }
	                            else if (string.Compare(request.AddressSpaceElement.Name, "CONNECT TO SECONDARY IP ADDRESS", StringComparison.InvariantCultureIgnoreCase) == 0)
	                            {
	                                if (request.TransactionType == EnumTransactionType.WRITE)
	                                    request.IsaTransactionType = EtcpRequestCode.IsaUseSecondaryIP;
	                                else
	                                    request.IsaTransactionType = EtcpRequestCode.IsaReadUseSecondaryIP;
	                            }
	                            else
	                            {
	                                // Leaves requestProcessed false, so the IXD stage is tried
	                                // next if the element is resource management.
	                                sendThisRequestToList = false;
	                            }

	                            if (sendThisRequestToList)
	                            {
		                            // Marks the list RUNNING before the Add, while this thread
		                            // still holds the list's lock.
		                            list.CommandStatus = ThreadCommandStatus.RUNNING;
		                            list.Add(request, this);
	                                requestProcessed = true;
	                            }
	                        }
                        }
	        }
		        
	        }
	        // Always false. This stage never answers inline; it only sets requestProcessed.
	        return response;
        }

        /// <summary>
        /// Final CIP stage, with the same reentrant locking and no-early-exit pattern as the CMG
        /// routine. It covers three write-only commands, and each IXD list receives a match. Always
        /// returns false.
        /// </summary>
        private bool AddRequestToCipIxdRequestQueue(IsaRequest request, ref bool requestProcessed)
        {
            var response = false;
	        foreach (IsaComList list in comCIPIxdRequestQueue)
	        {
		        lock (list.AcquireLock())
		        {
			        {
				        var sendThisRequestToList = true;

				        if ((string.Compare(request.AddressSpaceElement.Name, "CHANGE PASSWORD",
				                            StringComparison.OrdinalIgnoreCase) == 0) &&
				            (request.TransactionType == EnumTransactionType.WRITE))
				        {
					        Form1.OPCLog.Info("IsaTransaction: Send IsaChangePassword to CIP IXD:" +
					                          list.IsaTargetConnectionParameter);

					        request.IsaTransactionType = EtcpRequestCode.IsaChangePassword;
				        }
				        else if ((string.Compare(request.AddressSpaceElement.Name, "ENTER PASSWORD",
				                                 StringComparison.OrdinalIgnoreCase) == 0) &&
				                 (request.TransactionType == EnumTransactionType.WRITE))
				        {
					        Form1.OPCLog.Info("IsaTransaction: Send EnterPassword to CIP IXD:" +
					                          list.IsaTargetConnectionParameter);

					        // ENTER PASSWORD is sent as IsaCheckPassword, as on the RSI path.
					        request.IsaTransactionType = EtcpRequestCode.IsaCheckPassword;
				        }

				        else if ((string.Compare(request.AddressSpaceElement.Name, "DOWNLOAD ROUTING TABLE",
				                                 StringComparison.OrdinalIgnoreCase) == 0) &&
				                 (request.TransactionType == EnumTransactionType.WRITE))
				        {
					        Form1.OPCLog.Info("IsaTransaction: Send IsaDownloadNetworkConf to CIP IXD:" +
					                          list.IsaTargetConnectionParameter);

					        request.IsaTransactionType = EtcpRequestCode.IsaDownloadNetworkConf;
				        }

				        else
				        {
					        // Anything else, including reads of these three names, stays
					        // unprocessed, and AddRequestToComList completes it inline.
					        sendThisRequestToList = false;
				        }

				        if (sendThisRequestToList)
				        {
					        // Sets RUNNING before queuing, as in the other command tails.
					        list.CommandStatus = ThreadCommandStatus.RUNNING;
					        list.Add(request, this);
					        requestProcessed = true;
				        }
			        }
		        }
	        }
	        return response;
        }
	}
}
