/*
 * Runs CheckActivationServers.exe on a background worker and turns its output into a
 * ServerStatusList and an OperationState for binding. BeginCheckServers starts the worker, and
 * CheckServers parses the program output on that thread. CheckServersCompleted then copies the
 * rows into the shared list and sets the final state before releasing the worker.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;


namespace TorvaZa.ActivationNotifier
    {
    public class ServerQuery : INotifyPropertyChanged
        {
        public enum OpState
            {
            NotStarted,
            Pending,
            AllGood,            
            MayNeedUpdate,
            ShellFailed
            }

		/// <summary>
		/// Milliseconds the checker may run before Runner gives up: one minute.
		/// </summary>
		private const int CheckTimeout = 60000;

        private OpState operationState;

        BackgroundWorker worker;

        ServerStatusList serverStatusList = new ServerStatusList();

        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public OpState OperationState 
        {
            get { return this.operationState; }
            private set
                {
                if (value != this.operationState)
                    {
                    this.operationState = value;
                    NotifyPropertyChanged("OperationState");
                    }
                }
        }

        public ServerStatusList ServerStatus
            {
            get
                {
                return this.serverStatusList;
                }
            }
        //Constructor
		public ServerQuery()
			{
			}

		/// <summary>
		/// A positive exit code means rows were printed and zero yields an empty list. A negative
		/// code yields null, which also covers a timeout or a failed start, since Runner returns -1
		/// then.
		/// </summary>
		ServerStatusList CheckServers()
			{
			ServerStatusList statusList = new ServerStatusList();

			string output;
			Runner r = new Runner();
			int retcode = r.Run("CheckActivationServers.exe", null, CheckTimeout, out output );

			if( retcode > 0 )
				{
				// Process the results.  Expecting activation server name and then status html ID
				// separated by pipe ( | ). Multiple server name | errorID pairs will be returned
				// separated by line breaks.
				string[] strServerErrCount = output.Split('\n');

				foreach (string strServerErrorPair in strServerErrCount)
					{
					// Lines are split on '\n' only, so the Trim calls below remove the '\r' of a
					// CRLF line: "SrvA|2\r" gives server SrvA, Unresponsive. Lines without exactly
					// one pipe, such as a trailing empty line, are skipped.
					string[] pair = strServerErrorPair.Split('|');
					if (pair.Length == 2)
						{
						// Any code other than 1 or 2 stays Unknown but still adds a row.
						ServerStatusItem.StatusValue statusValue = ServerStatusItem.StatusValue.Unknown;
						switch( pair[1].Trim() )
							{
							case "1":
								statusValue = ServerStatusItem.StatusValue.NeedsUpdate;
								break;

							case "2":
								statusValue = ServerStatusItem.StatusValue.Unresponsive;
								break;
							}

						statusList.Add( new ServerStatusItem(pair[0].Trim(),statusValue) );
						}
					}
				}
			else if( retcode < 0 )
				{
				// Something very bad happpened.
				return null;
				}

			return statusList;
			}

		private void CheckServersAsync( object sender, DoWorkEventArgs e )
			{
			e.Result = CheckServers();
			}

		private void CheckServersCompleted( object sender, RunWorkerCompletedEventArgs e )
			{
			try
				{
				this.serverStatusList.Clear();
				// A worker exception and a null result both end as ShellFailed; any row, even an
				// Unknown one, makes the state MayNeedUpdate.
				ServerStatusList statusList = e.Error == null ? e.Result as ServerStatusList : null;
				if( statusList != null )
					{
					foreach( ServerStatusItem item in statusList )
						{
						this.serverStatusList.Add( item );
						}

					this.OperationState = this.serverStatusList.Count > 0 ? OpState.MayNeedUpdate : OpState.AllGood;
					}
				else
					{
					// Something bad happened with the CheckServers application.  Exit code was negative.
					this.OperationState = OpState.ShellFailed;
					}
				}
			finally
				{
				// Clearing the worker in finally lets the next BeginCheckServers call start a
				// fresh check.
				worker.DoWork -= CheckServersAsync;
				worker.RunWorkerCompleted -= CheckServersCompleted;
				worker.Dispose();
				worker = null;
				}
			}

		/// <summary>
		/// A call made while a check is still running starts nothing and leaves the state as it is.
		/// </summary>
		public void BeginCheckServers()
			{
			Debug.WriteLine( "BeginCheckServers: starting" );

			if( worker == null )
				{
				this.worker = new BackgroundWorker();
				this.worker.DoWork += CheckServersAsync;
				this.worker.RunWorkerCompleted += CheckServersCompleted;

				this.OperationState = OpState.Pending;

				this.worker.RunWorkerAsync();
				}

			Debug.WriteLine( "BeginCheckServers: now checking asynchronously" );
			}
        
        }
    }
