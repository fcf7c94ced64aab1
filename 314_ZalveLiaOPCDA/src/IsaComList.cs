/*
 * Holds the queue of pending requests for one target, the transaction each request belongs to, and
 * the signals its communication thread uses. Requests and transactions sit in two synchronized
 * ArrayLists kept index-aligned: Add appends to both, and RemoveAt removes from both at the same
 * index. Add also sets NotEmptyEvent and asks the linked thread to start. The stop flag, command
 * status and list access share one lock object, which AcquireLock hands out for multi-step
 * operations. Bad indexes are logged with a crash dump rather than thrown, while out-of-memory
 * errors are rethrown.
 */
using System;
using System.Collections;
using System.Threading;
using Softing.OPCToolbox.Server;


using ZalveLia.OPC.DA;

namespace ZalveLia.OPC.DA
{
   /// <summary>
   /// List of requests for devices
   /// one list per device
   /// </summary>
   internal class IsaComList
   {    
      //-------------------------------------------
      //--   DEVICE ATTRIBUTES Connection
      //-------------------------------------------
		public virtual string IsaTargetConnectionParameter { get; set; }
		public virtual ushort IsaTargetRsiAddress { get; set; }  	// ZalveLia target RSI Address
		public virtual uint IsaTargetResNb { get; set; }  // ZalveLia target Resource Number
            // monitoring Info
		public virtual uint NbVariableMonitored { get; set; }
		public virtual uint MaxNbVariableMonitored { get; set; }
        public virtual int MaxDuplicateInRequestList { get; set; }
		/// <summary>
		/// Add reads this flag to decide whether to start the linked thread. Nothing in this class
		/// sets it to true, so Add calls StartWorking on each add while it stays false.
		/// </summary>
		public bool ThreadStarted { get; set; }

		//-------------------------------------------
		//--   OPERATOR
		//-------------------------------------------
		public IsaRequest this[int index]
		{
			// Returns null instead of throwing when the index is out of range, after logging and
			// writing a crash dump, so callers have to check for null.
			get
			{
				IsaRequest item = null ;
				lock (lockThis)
				{
					try
					{
				item = (IsaRequest) this.theIsaComList[index];
					}
					catch (OutOfMemoryException)
					{
						throw;
					}
					catch (System.Exception exc)
					{
                 Form1.OPCLog.Error("Invalid index:" , exc);
                 OpcCrashDump.CreateMiniDump(this.ToString() + "1");
					}
				}
				return item ;
			}
		}
			
		/// <summary>
		/// Returns the transaction stored at the same index as the indexer's request, with the same
		/// null-on-error behaviour.
		/// </summary>
		public DaTransaction getTransaction(int index)
		{
			DaTransaction item = null ;
				lock (lockThis)
				{
					try
					{
				item = (DaTransaction) this.theIsaTransactionList[index];
					}
					catch (OutOfMemoryException)
					{
						throw;
					}
					catch (System.Exception exc)
					{
                 Form1.OPCLog.Error("Invalid index:" , exc);
                 OpcCrashDump.CreateMiniDump(this.ToString() + "2");
					}
				}
				return item ;
			}

		/// <summary>
		/// Counts requests only; the transaction list has the same count while the two lists stay
		/// aligned.
		/// </summary>
		public int Count
		{
			get
			{
				int count;
				lock (lockThis)
				{
					count = theIsaComList.Count;
				}
				return count;
			}
		}

		public Mutex MutexThreadEnd { get { return mutexThreadEnd; } }    // one per thread
		public ThreadCommandStatus CommandStatus   // one per thread
		{ 
			get 
			{ 
				ThreadCommandStatus status ;
				lock(lockThis)
				{
					status = commandStatus ;
				}
				return status ;
			}
	
			set 
			{ 
				lock(lockThis)
				{
					commandStatus = value ;
				}
			}
		}
		/// <summary>
		/// WaitOne with a zero timeout polls the event without blocking. Setting true signals
		/// StopThreadEvent and setting false resets it, so anything waiting on that event sees the
		/// same flag.
		/// </summary>
		public bool StopThread   // one per thread
		{ 
			get 
			{ 
				bool status ;
				lock(lockThis)
				{
					status = stopThreadEvent.WaitOne( 0 , false) ;
				}
				return status ;
			}
	
			set 
			{ 
				lock(lockThis)
				{
					if ( value)
						stopThreadEvent.Set(); 
					else
						stopThreadEvent.Reset(); }
			}
		}

		public ManualResetEvent StopThreadEvent { get { return stopThreadEvent; } } // one per thread
		public ManualResetEvent NotEmptyEvent   // one per thread
		{ 
			get 
			{ 
				ManualResetEvent returnedEvent ;
				lock(lockThis)
				{
					returnedEvent = notEmptyEvent ;
				}
				return returnedEvent ;
			}
		} 



        //-------------------------------------------
        //--   PRIVATE
        //-------------------------------------------
        private IIsaOpcThread myThreadToFeed;
        ArrayList                   theIsaComList;  // ArrayList of all Requests
        ArrayList                   theIsaTransactionList;  // ArrayList of all Transaction

	    /// <summary>
	    /// This object guards every member here and is also returned by AcquireLock. Monitor locks
	    /// are reentrant, so a caller holding it can still call these members.
	    /// </summary>
	    object                      lockThis = new object();
        Mutex                       mutexThreadEnd = new Mutex(); //for attente arret threads
        ThreadCommandStatus	        commandStatus;
        ManualResetEvent            stopThreadEvent;
        ManualResetEvent            notEmptyEvent;

        //-------------------------------------------
        //--   PUBLIC
        //-------------------------------------------
        internal void SetCommThread(IIsaOpcThread theThread) { this.myThreadToFeed = theThread; }

        /// <summary>
        /// The lists are wrapped by ArrayList.Synchronized in addition to lockThis. In this form,
        /// the connection properties keep their default values.
        /// </summary>
        public IsaComList() 
        {
		    lock (lockThis)
		    {
                ThreadStarted = false;
                this.theIsaComList = new ArrayList();
                this.theIsaComList = ArrayList.Synchronized(this.theIsaComList);
                this.theIsaTransactionList = new ArrayList();
                this.theIsaTransactionList = ArrayList.Synchronized(this.theIsaTransactionList);
            
                this.stopThreadEvent = new ManualResetEvent(false);
                this.notEmptyEvent   = new ManualResetEvent(false);
	            this.commandStatus = ThreadCommandStatus.IDLE;
        }
        }
   
        public IsaComList(string ip, uint resNb, int maxDuplicateInRequestList)
        {
		    lock (lockThis)
		    {
            ThreadStarted = false;
            this.theIsaComList = new ArrayList();
            this.theIsaComList = ArrayList.Synchronized(this.theIsaComList);
            this.theIsaTransactionList = new ArrayList();
            this.theIsaTransactionList = ArrayList.Synchronized(this.theIsaTransactionList);
            
				this.stopThreadEvent = new ManualResetEvent(false);
				this.notEmptyEvent   = new ManualResetEvent(false);

				this.IsaTargetConnectionParameter = ip;
				this.IsaTargetResNb = resNb;
				// The IP form has no RSI address, so 0 is stored; the COM-port form below takes
				// one.
				this.IsaTargetRsiAddress = 0;
				this.MaxDuplicateInRequestList = maxDuplicateInRequestList;
				
				this.commandStatus = ThreadCommandStatus.IDLE;
				this.NbVariableMonitored = 0;
				this.MaxNbVariableMonitored = 0;
			}
        }

	    public IsaComList(string theComPort , ushort theRsiAddress , uint resNb, int maxDuplicateInRequestList)
        {
		    lock (lockThis)
		    {
            ThreadStarted = false;
            this.theIsaComList = new ArrayList();
            this.theIsaComList = ArrayList.Synchronized(this.theIsaComList);
            this.theIsaTransactionList = new ArrayList();
            this.theIsaTransactionList = ArrayList.Synchronized(this.theIsaTransactionList);
            
				this.stopThreadEvent = new ManualResetEvent(false);
				this.notEmptyEvent   = new ManualResetEvent(false);

            this.IsaTargetConnectionParameter = theComPort;
				this.IsaTargetResNb = resNb;
            this.IsaTargetRsiAddress = theRsiAddress;
				this.MaxDuplicateInRequestList = maxDuplicateInRequestList;
				
				this.commandStatus = ThreadCommandStatus.IDLE;
				this.NbVariableMonitored = 0;
				this.MaxNbVariableMonitored = 0;
			}
		}

      //-------------------------------------------
      //--   ADD / Remove
      //-------------------------------------------

		public void RemoveAt(int index)
		{
			lock(lockThis)
			{
				try
				{
               // A transaction reported empty gets CompleteRequests before removal. An invalid
               // index throws on this first access, so nothing is removed and the error is only
               // logged.
               if (((DaTransaction)this.theIsaTransactionList[index]).IsEmpty)
                  ((DaTransaction)this.theIsaTransactionList[index]).CompleteRequests();

					// Both removals use the same index so the request and transaction lists stay
					// aligned.
					this.theIsaComList.RemoveAt(index);
               this.theIsaTransactionList.RemoveAt(index);
				}
				catch (OutOfMemoryException)
				{
					throw;
				}
				catch (System.Exception exc)
				{
					Form1.OPCLog.Error("Invalid index:" , exc);
                    OpcCrashDump.CreateMiniDump(this.ToString() + "3");
				}
			}
		}

		public int Add(IsaRequest newRequest , DaTransaction currentTransaction)
		{
			int returnedIndex = -1;
			lock(lockThis)
			{
				try
				{
                  // The event is set while the lock is held, so a consumer using these members
                  // reaches the list only after both items are added.
                  this.notEmptyEvent.Set();
                  returnedIndex = this.theIsaComList.Add(newRequest);
                  // The returned index comes from the transaction list. It equals the request
                  // index while the lists are aligned, and it stays -1 if adding threw.
                  returnedIndex = this.theIsaTransactionList.Add(currentTransaction);
				}
				catch (OutOfMemoryException)
				{
					throw;
				}
				catch (System.Exception exc)
				{
					Form1.OPCLog.Error("Invalid Add:" , exc);
                    OpcCrashDump.CreateMiniDump(this.ToString() + "4");
				}

               //Start the linked thread if not already done
				if (!ThreadStarted)
					{
                    // StartWorking is called while the lock is held. Without a linked thread, the
                    // method only logs, and the requests stay queued.
                    if (myThreadToFeed != null)
                        myThreadToFeed.StartWorking();
                    else
                        Form1.OPCLog.Error("This list cannot process anything, no thread associated with this list. IsaTargetConnectionParameter:" 
                                            + IsaTargetConnectionParameter + " , IsaTargetResNb" + IsaTargetResNb);
					}
			}
			return returnedIndex;
		}

      /// <summary>
      /// Usage is lock (list.AcquireLock()) { ... }, which keeps every member of this class out for
      /// the duration of the block.
      /// </summary>
      public object AcquireLock()
		{
			return this.lockThis;
		}

      /// <summary>
      /// Resets only the maximum and leaves NbVariableMonitored as it is.
      /// </summary>
      public void UpdateStatistic()
		{
			lock (lockThis)
				{
				this.MaxNbVariableMonitored = 0;
			}
		}
	}

}
