namespace ValnoZa
{
	using ZenmeTro;
	using DALMELIO.DrvAPI;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Drawing.Drawing2D;
	using System.Threading;
	using System.Windows.Forms;

	/// <summary>
	/// A tree node for one diagram and its children. From outside it reads as a read only list;
	/// only this assembly changes the children, through the internal Add, Remove and Clear.
	/// </summary>
	public class DiagramTreeNode : IDiagramTreeNode
	{
		#region IDiagramTreeNode Members

		private IDiagramTreeNode m_Parent;
		public IDiagramTreeNode Parent
		{
			get { return m_Parent; }
		}

		private IDiagramDoc m_DiagramDoc;
		public IDiagramDoc DiagramDoc
		{
			get { return m_DiagramDoc; }
		}

		List<IDiagramTreeNode> m_ChildList = new List<IDiagramTreeNode>();
		internal DiagramTreeNode(IDiagramTreeNode parent, IDiagramDoc diagramDoc)
		{
			m_Parent = parent;
			m_DiagramDoc = diagramDoc;
		}

		public int IndexOf(IDiagramTreeNode item)
		{
			return m_ChildList.IndexOf(item);
		}

		void IList<IDiagramTreeNode>.Insert(int index, IDiagramTreeNode item)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		void IList<IDiagramTreeNode>.RemoveAt(int index)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public IDiagramTreeNode this[int index]
		{
			get { return m_ChildList[index]; }
		}

		IDiagramTreeNode IList<IDiagramTreeNode>.this[int index]
		{
			get { return m_ChildList[index]; }
			set { throw new Exception("not implemented"); }
		}

		void ICollection<IDiagramTreeNode>.Add(IDiagramTreeNode item)
		{
			m_ChildList.Add(item);
		}

		internal void Add(IDiagramTreeNode item)
		{
			m_ChildList.Add(item);
		}

		internal void Remove(IDiagramTreeNode item)
		{
			m_ChildList.Remove(item);
		}

		void ICollection<IDiagramTreeNode>.Clear()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal void Clear()
		{
			m_ChildList.Clear();
		}

		public bool Contains(IDiagramTreeNode item)
		{
			return m_ChildList.Contains(item);
		}

		void ICollection<IDiagramTreeNode>.CopyTo(IDiagramTreeNode[] array, int arrayIndex)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int Count
		{
			get { return m_ChildList.Count; }
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		bool ICollection<IDiagramTreeNode>.Remove(IDiagramTreeNode item)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public IEnumerator<IDiagramTreeNode> GetEnumerator()
		{
			return (m_ChildList as IEnumerable<IDiagramTreeNode>).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return (m_ChildList as IEnumerable).GetEnumerator();
		}
		#endregion
	}

	/// <summary>
	/// Maps each device and port to the root of its diagram tree. All access to the dictionary is
	/// serialized by locking the owning DiagramSet, and a null value marks a root that is still
	/// being read.
	/// </summary>
	public class DiagramRootCollection : IDiagramRootCollection
	{
		private DiagramSet m_diagramSet;
		internal DiagramRootCollection(DiagramSet diagramSet)
		{
			m_diagramSet = diagramSet;
		}

		Dictionary<DiagramRootID, IDiagramTreeNode> m_Dict = new Dictionary<DiagramRootID, IDiagramTreeNode>();

		#region IDictionary<DiagramRootID,IDiagramTreeNode> Members

		void IDictionary<DiagramRootID, IDiagramTreeNode>.Add(DiagramRootID key, IDiagramTreeNode value)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		int m_AddLevel;
		public bool Add(DiagramRootID key)
		{
			return DoAdd_v2(key, new ThreadID());
		}

		public bool Add(DeviceAccess deviceAccess)
		{
			// bGoodAdd turns true after the first port that succeeds, so the final EndAdd reports
			// success even if a later port fails.
			bool bGoodAdd = false;
			StartAdd();
			try
			{
				int[] ports;
				int nRes;
				nRes = deviceAccess.GetPortsInUse(out ports);
				// When the port list cannot be read, nothing is added; the finally block still
				// balances StartAdd.
				if (nRes != 0)
					return false;

				foreach (int port in ports)
				{
					if (!Add(new DiagramRootID(deviceAccess, port)))
						return false;
					bGoodAdd = true;
				}
				return true;
			}
			finally 
			{
				EndAdd( bGoodAdd, null, true );
			}
		}
		public bool Add(DeviceAccess deviceAccess, int port)
		{
			return Add(new DiagramRootID(deviceAccess, port));
        }
        /// <summary>
        /// Ports are added on a background STA thread; the caller's ThreadID is captured here,
        /// before the start, so the worker can hand it to DoAdd_v2.
        /// </summary>
        public void BeginAdd(DeviceAccess deviceAccess)
        {
            Thread t = new Thread(new ParameterizedThreadStart(Add_Async));
            t.SetApartmentState(ApartmentState.STA);
            t.Name = "DiagramSet Add";
            t.IsBackground = true;
            ThreadID mainThreadID = new ThreadID();
            t.Start(new AddAsyncClass(deviceAccess, mainThreadID));
        }
        public void BeginAdd(DeviceAccess deviceAccess, int port)
        {
            BeginAdd(new DiagramRootID(deviceAccess, port));
        }
        public void BeginAdd(DiagramRootID key)
        {
            Thread t = new Thread(new ParameterizedThreadStart(Add_Async2));
            t.SetApartmentState(ApartmentState.STA);
            t.Name = "DiagramSet Add";
            t.IsBackground = true;
            ThreadID mainThreadID = new ThreadID();
            t.Start(new AddAsyncClass2(key, mainThreadID));
        }
		public bool ContainsKey(DiagramRootID key)
		{
			lock (m_diagramSet)
			{
				return m_Dict.ContainsKey(key);
            }
        }

		public ICollection<DiagramRootID> Keys
		{
			get
			{
				lock (m_diagramSet)
				{
					return new List<DiagramRootID>(m_Dict.Keys);
				}
			}
		}

        private class AddAsyncClass
        {
            public DeviceAccess da;
            public ThreadID mainThreadID;

            public AddAsyncClass(DeviceAccess devAcc, ThreadID ID)
            {
                da = devAcc;
                mainThreadID = ID;
            }
            public AddAsyncClass()
            {
            }
        }

        private class AddAsyncClass2
        {
            public DiagramRootID key;
            public ThreadID mainThreadID;
            public AddAsyncClass2(DiagramRootID k, ThreadID ID)
            {
                key = k;
                mainThreadID = ID;
            }

            public AddAsyncClass2()
            {
            }
        }
        /// <summary>
        /// CancelDiagramAdd is checked before each port so a cancel stops the loop between device
        /// reads; the finally block then reports nothing new.
        /// </summary>
        private void Add_Async(object obj)
        {
            DeviceAccess d = (obj as AddAsyncClass).da;
            ThreadID mainThreadID = (obj as AddAsyncClass).mainThreadID;

            bool bGoodAdd = false;
            StartAdd();
            try
            {
                int[] ports;
                int nRes;
                nRes = d.GetPortsInUse(out ports);
                if (nRes != 0)
                    return;

                foreach (int port in ports)
                {
                    if (m_diagramSet.CancelDiagramAdd)
                        return;
                    DiagramRootID key = new DiagramRootID(d, port);
                    if (!DoAdd_v2(key, mainThreadID))
                        return;
                    bGoodAdd = true;
                }
            }
            finally
            {
                EndAdd(bGoodAdd && !m_diagramSet.CancelDiagramAdd, null, false); 
            }
      	}

        private void Add_Async2(object obj)
        {
            DiagramRootID key = (obj as AddAsyncClass2).key;
            ThreadID mainThreadID = (obj as AddAsyncClass2).mainThreadID;

            bool bGoodAdd = false;
            try
            {
                StartAdd();
                bGoodAdd = DoAdd_v2(key, mainThreadID);
            }
            finally
            {
                EndAdd(bGoodAdd && !m_diagramSet.CancelDiagramAdd, null, false);
            }
       }

        /// <summary>
        /// Called by all of the Add() methods. This method creates and initializes
        /// the diagram tree node hierarchy.
        /// </summary>
        /// <param name="key">
        /// The identifier of the diagrams being added. The identifier is a device
        /// identifier (DeviceAccess/serial number) and a port number. The device
        /// identifier usually specifies a TDU or a universal device, but it can
        /// identify a single 8 port device or a Remote I/O Splitter as well.
        /// </param>
        /// <returns>
        /// Returns true if this methods call DiagramAccess2.CreateDiagrams().
        /// CreateDiagrams() performs a socket-based read of all the diagrams
        /// associated with the specified device and port.It's possible for
        /// CreateDiagrams() to return true, and yet still add no diagrams. 
        /// If the specified device doesn't exist, or the specified port doesn't
        /// exist on the specified device, CreateDiagrams() still returns true,
        /// but creates no new nodes. In the case where the diagrams "already exist"
        /// in the collection (that is, key has already been added), the method
        /// returns true immediately without waiting for the result of CreateDiagrams().
        /// If the read of the diagrams fails, or if the read succeeds, but nothing
        /// is returned, a false return value is likely (but not guaranteed).
        /// </returns>
        private bool DoAdd_v2(DiagramRootID key, ThreadID mainThreadID)
        {
            // The lock on m_diagramSet is taken by hand, not with a lock block, because it is
            // released around CreateDiagrams() and taken again afterwards; bHoldingLock records
            // which state the finally block must undo.
            Monitor.Enter(m_diagramSet);
            bool bHoldingLock = true;
            bool bGoodAdd = false;
            // Every exit path, including the early return for an existing key, pairs this StartAdd
            // with the EndAdd in the finally block, so m_AddLevel stays balanced.
            StartAdd();
            try
            {
                // A key that maps to null is also found here, so a second caller for the same
                // device and port returns true at once instead of reading the same diagrams again.
                if (m_Dict.ContainsKey(key))
                    return true;

                try
                {
                    // The new DiagramAccess2 object is typically created in order
                    // to lock down the device so a socket can be used to quickly 
                    // read of all the diagram data in a single call to CreateDiagrams().
                    // Think of it as an optimization rather than a vital operation.
                    // RADrv's remote device clean up memory should similarly be viewed
                    // as an optimization rather than a vital operation.

                    m_diagramSet.SetMainThreadDA(key.DeviceAccess, mainThreadID);
                    DiagramAccess2 da2 = new DiagramAccess2(m_diagramSet.GetDeviceAccess(key.DeviceAccess),
                        key.Port, true);

                    // This call returns true for a device that doesn't exist, or for an existing
                    // device, but an invalid port. It might also return true if no diagrams are 
                    // defined for a particular device. Compare the DiagramAccess2.DiagramExists 
                    // property to the result returned by CreateDiagrams() to find out if the 
                    // diagram insert actually occurred or not.
                    if (!da2.DiagramExists)
                        return true;
                    
                    // If the entry exists, but the DiagramTreeNode is null, it means another thread is 
                    // in CreateDiagrams(). There's no point in processing the same diagrams in two 
                    // threads.
                    m_Dict.Add(key, null);
                    // The lock is dropped for the slow device read so other threads can use the
                    // collection meanwhile; they see the null placeholder and wait in
                    // TryGetValue_Wait.
                    Monitor.Exit(m_diagramSet);
                    bHoldingLock = false;
                    DiagramTreeNode rootNode = da2.CreateDiagrams(m_diagramSet, key, mainThreadID);

                    // On cancel the placeholder is left as null, and the finally block removes it,
                    // so no half-built root stays in the dictionary.
                    if (m_diagramSet.CancelDiagramAdd)
                        return true;

                    if (rootNode == null)
                        return true;

                    Monitor.Enter(m_diagramSet);
                    bHoldingLock = true;
                    // Replacing the null placeholder with the finished tree is what releases
                    // threads polling in TryGetValue_Wait.
                    m_Dict[key] = rootNode;
                    bGoodAdd = true;
                    return true;

                }
                // the catch is here since it was possible for the device to be unplugged
                // while RADrv 4.0 is going thru all of its diagram clean up.
                catch
                {
                    return false;
                }
            }
            finally
            {
                // Any path that leaves the null placeholder in place (cancel, no root node,
                // exception) must remove it here; otherwise readers of this key would wait the
                // full 20 seconds and then fail.
                lock (m_diagramSet)
                {
                    IDiagramTreeNode nodeTest;
                    if (m_Dict.TryGetValue(key, out nodeTest))
                    {
                        if (nodeTest == null)
                            m_Dict.Remove(key);
                    }
                }
                // Exit only when this thread still owns the lock, because Monitor.Exit without
                // ownership throws.
                if (bHoldingLock)
                    Monitor.Exit(m_diagramSet);
                // The key is reported as added only when the tree was stored and no cancel was
                // asked for.
                EndAdd(bGoodAdd && !m_diagramSet.CancelDiagramAdd, key, true);
            }
        }

        /// <summary>
        /// Add calls nest (Add(DeviceAccess) calls Add(key), which calls DoAdd_v2), so m_AddLevel
        /// counts depth and only the outermost start, when the count reaches 1, forces collection.
        /// </summary>
        void StartAdd()
        {
            if( Interlocked.Increment(ref m_AddLevel) == 1)
            {
                GC.Collect();
                GC.Collect();
            }
        }

        /// <summary>
        /// Added roots are gathered across nested calls; one DiagramsAdded notification goes out
        /// when the outermost call ends, for example three ports added under one Add(DeviceAccess)
        /// give one event with three IDs.
        /// </summary>
        void EndAdd(bool bGoodAdd, DiagramRootID rootID, bool bIsSynchronous)
        {
            lock (m_diagramSet)
            {
                // The decrement happens under the lock so the check for zero and the clearing of
                // m_AddedRoots cannot interleave with another thread adding to the list.
                int nThisLevel = Interlocked.Decrement(ref m_AddLevel);
                if (bGoodAdd && rootID != null)
                {
                    if (!m_AddedRoots.Contains(rootID))
                        m_AddedRoots.Add(rootID);
                }
                if (nThisLevel == 0)
                {
                    // Have most of the Win32Exceptions been dealt with at this point?
                    // At this point the only RADrv API calls should be to handle 
                    // the notifications of the diagrams added, which may in fact be 
                    // nothing at all. 
                    if (!bIsSynchronous)
                        m_diagramSet.CleanUpDeviceAccessOnCurrentThread();

                    // A copy is passed because m_AddedRoots is cleared right after the
                    // notification.
                    List<DiagramRootID> list = new List<DiagramRootID>(m_AddedRoots);
                    m_diagramSet.OnDiagramsAdded(new DiagramSetCollectionChange(list));
                    m_AddedRoots.Clear();

            // This counts on two conditions:
            // 1) The window message activity has been processed to the point where
            //	  the IEventSubscriber.NotifyChange() has already been called, and
            //    the temporary strong references to our objects have already been 
            //    cleared.
            // 2) Any third party subscribers properly clean up their own objects at 
            //    this point.
                    GC.Collect();
                    GC.Collect();
                }
            }
        }

        int m_RemoveLevel;
        void StartRemove()
        {
            Interlocked.Increment(ref m_RemoveLevel);
        }

        /// <summary>
        /// Like EndAdd, this batches removed IDs and notifies once when m_RemoveLevel drops back to
        /// zero.
        /// </summary>
        void EndRemove(bool bGoodRemove, DiagramRootID rootID)
        {
            int nThisLevel = Interlocked.Decrement(ref m_RemoveLevel);
            if (bGoodRemove && rootID != null)
            {
                if (!m_RemovedRoots.Contains(rootID))
                    m_RemovedRoots.Add(rootID);
            }
            if (nThisLevel == 0)
            {
                // The outer call decides whether anything is reported: Clear passes true, and
                // Remove passes false when the key was already gone, in which case the collected
                // IDs are dropped.
                if (bGoodRemove)
                {
                    m_diagramSet.OnDiagramsRemoved(new DiagramSetCollectionChange(
                        new List<DiagramRootID>(m_RemovedRoots)));
                }
                m_RemovedRoots.Clear();
            }
        }

        List<DiagramRootID> m_AddedRoots = new List<DiagramRootID>();
        List<DiagramRootID> m_RemovedRoots = new List<DiagramRootID>();

        public bool Remove(DiagramRootID key)
        {
            lock (m_diagramSet)
            {
                if (!m_Dict.ContainsKey(key))
                    return true;

                bool bGoodRemove = false;
                StartRemove();

				try
				{
					if (m_Dict.Remove(key))
						bGoodRemove = true;
					return true;
				}
				finally
				{
					EndRemove(bGoodRemove, key);
				}
			}
		}
			
		public List<DiagramObjectID> FindObjects(DeviceAccess deviceAccess, ParameterID parameter)
		{
			List<DiagramObjectID> outList = new List<DiagramObjectID>();
            Dictionary<DiagramRootID, IDiagramTreeNode>.ValueCollection DictValues;
            // Pull this out as a variable so the lock isn't held too long.
            lock (m_diagramSet)
            {
                // Only the Values are taken under the lock; they come from a copy of the
                // dictionary, so the walk below runs without the lock.
                DictValues = new Dictionary<DiagramRootID, IDiagramTreeNode>(m_Dict).Values;
            }

			foreach (IDiagramTreeNode rootNode in DictValues)
			{
				// Null values are roots still being read by another thread and are skipped instead
				// of waited for.
				if ((rootNode != null) && (rootNode.DiagramDoc.DeviceAccess == deviceAccess))
					GetControlsInTreeForParam(rootNode, parameter, ref outList);
			}
			return outList;
		}

		private void GetControlsInTreeForParam(IDiagramTreeNode node, ParameterID parameter, 
			ref List<DiagramObjectID> output)
		{
			if (node.DiagramDoc != null)
			{
				output.AddRange(node.DiagramDoc.GetObjectsUsingParameter(parameter));
			}
			foreach(IDiagramTreeNode child in node)
			{
				GetControlsInTreeForParam(child, parameter, ref output);
			}
		}

		public IDiagramDoc FindDiagram(DiagramID diagramID)
		{
			IDiagramTreeNode findNode;
			DiagramRootID dRID;
			lock (m_diagramSet)
			{
				dRID = new DiagramRootID(diagramID.DeviceAccess, diagramID.Port);
			}
			// TryGetValue_Wait can block for up to 20 seconds and takes the lock itself, so it
			// is called after the lock is released.
			if (!TryGetValue_Wait(dRID, out findNode))
				return null;
			return FindDiagram(findNode, diagramID.Diagram);
		}

		/// <summary>
		/// Depth first search; the first node whose DiagramNumber matches wins, so with duplicate
		/// numbers the one nearest the root on the earliest branch is returned.
		/// </summary>
		private IDiagramDoc FindDiagram(IDiagramTreeNode node, int DiagramNumber)
		{
			if ((node.DiagramDoc != null) && (node.DiagramDoc.DiagramNumber == DiagramNumber))
			{
				return node.DiagramDoc;
			}
			foreach(IDiagramTreeNode child in node)
			{
				IDiagramDoc resultFromRecursiveCall = FindDiagram(child, DiagramNumber);
				if (resultFromRecursiveCall != null)
					return resultFromRecursiveCall;
			}
			return null;
		}

		private IDiagramTreeNode FindDiagramNode(IDiagramTreeNode node, int DiagramNumber)
		{
			if ((node.DiagramDoc != null) && (node.DiagramDoc.DiagramNumber == DiagramNumber))
			{
				return node;
			}

			IDiagramTreeNode returnNode = null;
			foreach (IDiagramTreeNode child in node)
			{
				returnNode = FindDiagramNode(child, DiagramNumber);
				if (returnNode != null)
					return returnNode;
			}
			return returnNode;
		}


		public bool TryGetValue(DiagramRootID key, out IDiagramTreeNode value)
		{
			return TryGetValue_Wait(key, out value);
		}

		public ICollection<IDiagramTreeNode> Values
		{
			get 
			{
				lock (m_diagramSet)
				{
					return new List<IDiagramTreeNode>(m_Dict.Values);
				}
			}
		}

		IDiagramTreeNode IDictionary<DiagramRootID, IDiagramTreeNode>.this[DiagramRootID key]
		{
			get 
			{
				IDiagramTreeNode DiagramTreeNode;
				if (TryGetValue_Wait(key, out DiagramTreeNode))
					return DiagramTreeNode;
				else
					return null;
			}

			set 
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public IDiagramTreeNode this[DiagramRootID key]
		{
			get
			{
				IDiagramTreeNode DiagramTreeNode;
				if (TryGetValue_Wait(key, out DiagramTreeNode))
					return DiagramTreeNode;
				else
					return null;
			}
		}

		public IDiagramTreeNode this[DiagramID key]
		{
			get
			{
				IDiagramTreeNode DiagramTreeNode = this[new DiagramRootID(key.DeviceAccess, key.Port)];
				if (DiagramTreeNode == null)
					return null;
				return FindDiagramNode(DiagramTreeNode, key.Diagram);
			}
		}

		#endregion

		#region ICollection<KeyValuePair<DiagramRootID,IDiagramTreeNode>> Members

		void ICollection<KeyValuePair<DiagramRootID, IDiagramTreeNode>>.Add(KeyValuePair<DiagramRootID, IDiagramTreeNode> item)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void Clear()
		{
			lock (m_diagramSet)
			{
				StartRemove();
				bool bGoodRemove = true;
				try
				{
					// Each key gets its own nested Start/EndRemove pair so it is added to
					// m_RemovedRoots, while the outer level keeps the count above zero until every
					// key is recorded; a single notification with all keys goes out from the
					// finally block.
					foreach (DiagramRootID key in m_Dict.Keys)
					{
						StartRemove();
						EndRemove(true, key);
					}
					m_Dict.Clear();
				}
				finally
				{
					EndRemove(bGoodRemove, null);
				}
			}
		}

		bool ICollection<KeyValuePair<DiagramRootID, IDiagramTreeNode>>.Contains(KeyValuePair<DiagramRootID, IDiagramTreeNode> item)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		void ICollection<KeyValuePair<DiagramRootID, IDiagramTreeNode>>.CopyTo(KeyValuePair<DiagramRootID, IDiagramTreeNode>[] array, int arrayIndex)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int Count
		{
			get 
			{
				lock (m_diagramSet)
				{
					return m_Dict.Count;
				}
			}
		}

		bool ICollection<KeyValuePair<DiagramRootID, IDiagramTreeNode>>.IsReadOnly
		{
			get { return false; }
		}

		bool ICollection<KeyValuePair<DiagramRootID, IDiagramTreeNode>>.Remove(KeyValuePair<DiagramRootID, IDiagramTreeNode> item)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion

		#region IEnumerable<KeyValuePair<DiagramRootID,IDiagramTreeNode>> Members

		public IEnumerator<KeyValuePair<DiagramRootID, IDiagramTreeNode>> GetEnumerator()
		{
			lock (m_diagramSet)
			{
				return new List<KeyValuePair<DiagramRootID, IDiagramTreeNode>>(m_Dict).GetEnumerator();
			}
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			lock (m_diagramSet)
			{
				return new List<KeyValuePair<DiagramRootID, IDiagramTreeNode>>(m_Dict).GetEnumerator();
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			lock (m_diagramSet)
			{
				foreach (IDiagramTreeNode value in m_Dict.Values)
				{
					if (value != null)
					{
						DisposeNodes(value);
					}
				}

				m_Dict.Clear();
			}
		}

		private void DisposeNodes(IDiagramTreeNode node)
		{
			if (node.DiagramDoc != null)
			{
				node.DiagramDoc.Dispose();
			}
			foreach(IDiagramTreeNode child in node)
			{
				DisposeNodes(child);
			}
		}

		#endregion

		#region TryGetValue_Wait()
		/// <summary>
		/// Blocks until a diagram tree node for the specified device-port combination 
		/// has been completely read and structured. The semantics are different than 
		/// conventional implementations of TryGetValue().Please observe the special 
		/// semantic consequences.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private bool TryGetValue_Wait(DiagramRootID key, out IDiagramTreeNode value)
		{
			// A null value means another thread is still reading this key; poll every 50 ms for at
			// most 20000 ms, giving about 400 tries. false means the key is missing or still null
			// when time runs out.
			Stopwatch sw = Stopwatch.StartNew();

			do
			{
				lock (m_diagramSet)
				{
					// A missing key returns false at once with no waiting, because nothing is
					// loading it.
					if (!m_Dict.TryGetValue(key, out value))
						return false;
				}
				if (value == null)
				{
					// Using Monitor.Wait() gets jammed if two threads manage to get through
					// the m_Dict.TryGetValue. One thread is waiting on Monitor.Wait(), shares
					// the lock, and runs to completion. The process then shuts down but the
					// thread stays alive despite it's IsBackground == true. And so the operation
					// is mostly non-deterministic: if the thread 1 completes first, it's fine.
					// If it gets bumped off the in Wait() complete more than once, the only way
					// to shut things down is to turn on IsBackground. The Monitor/Wait() doesn't
					// put out a message if IsBackground==true the way the thread entry point does, 
					// and as soon as you turn IsBackground on, there's no way to turn it off.
					Thread.Sleep(50);
				}
			} while (sw.ElapsedMilliseconds < 20000 && (value == null));
			return value != null;
		}
		#endregion

		~DiagramRootCollection()
		{
			// Note that Dispose() could conceivably be called by GC on two different 
			// threads at the same time - the main thread for this collection, but also a 
			// worker thread that might have done a Add() method earlier. However, the  
			// lock statement is here to prevent a thread from trying to nuke the 
			// m_diagramSet at the same time it's trying to populate the dictionary.
			lock (m_diagramSet)
			{
				m_Dict.Clear();
			}
		}
	}

	internal class DiagramArchive : CArchive
	{
		#region DiagramArchive Members
		DiagramAccess2 m_DiagramAccess;

		public DiagramAccess2 DiagramAccess
		{
			get { return m_DiagramAccess; }
		}

		DiagramDoc m_Diagram;
		public DiagramArchive(DiagramAccess2 diagramAccess, DiagramDoc diagram)
		{
			m_DiagramAccess = diagramAccess;
			m_Diagram = diagram;
		}

		/// <summary>
		/// Records with these class names are created with the diagram being loaded as owner and -1
		/// as the second argument; all other names go to the base lookup.
		/// </summary>
		protected override object GetClass(string name, string namespaceToSearch)
		{
			switch (name)
			{
				case "CDrawText":
					return new CDrawText();
				case "CAboutItem":
					return new CAboutItem();
				case "CContact":
					return new ContactDoc(m_Diagram, -1);
				case "CShowDiagramButton":
					return new ShowDiagramButtonDoc(m_Diagram, -1);
				case "CLinkParm":
					return new LinkParameterDoc(m_Diagram, -1);
				default:
					return base.GetClass(name, namespaceToSearch);
			}
		}
		#endregion
	}
}
