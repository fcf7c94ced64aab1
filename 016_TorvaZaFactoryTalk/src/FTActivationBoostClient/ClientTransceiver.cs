using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;

using TorvaZa.FactoryTalk.FTActivationBoost;

namespace TorvaZa.FactoryTalk.FTActivationBoostClient
{
	/// <summary>
	/// ClientConnection handles the interaction with the service's rendezvous socket.
	/// This includes dealing with any ChannelData objects received from the service
	/// and pushing them to the appropriate app's channel
	/// and handling packets sent from the app to the service.
	/// </summary>
	class ClientTransceiver
	{
		// Socket handling members
		private TcpClient client = null;
		/// <summary>
		/// Created and connected only in Start, and closed and cleared in Stop, so any send between
		/// a Stop and the next Start finds it null.
		/// </summary>
		private NetworkStream stream = null;
		private Object synchronousResponseLock = new Object();
		private Object synchronousSendLock = new Object();
		private Object resetLock = new Object();
		/// <summary>
		/// Set by the receiver thread for every non-notification packet. As an auto-reset event it
		/// releases one waiter, and a Set with no waiter stays pending for the next WaitOne.
		/// </summary>
		private AutoResetEvent commandResponseReceivedEvent = new AutoResetEvent(false);
		/// <summary>
		/// With a value of 1, SendBytes tries the write at most twice, and it calls Reset after
		/// each failed try.
		/// </summary>
		private const int SendRetries = 1;

		// Service watching members
		private Boolean isWatchingForBoostStartup = false;
		private BroadcastCenter broadcastCenter = null;
		/// <summary>
		/// Static, so every instance shares it. Zero means "not yet read", and Stop sets it back to
		/// zero so the next Start reads the registry again.
		/// </summary>
		private static int tcpPort = 0;
		private ManagementEventWatcher watcher = null;

		// Member to implement receiving threads and notifications
		private ManualResetEvent stopReceiver = new ManualResetEvent(false);
		private Thread receiverThread = null;
		private Packet synchronousResponse = null;

		// Queue of notifications
		private Queue<Packet> notificationQueue = new Queue<Packet>();
		private AutoResetEvent notificationQueuedEvent = new AutoResetEvent(false);
		private AutoResetEvent notificationStopEvent = new AutoResetEvent(false);
		private Thread notificationThread = null;

		public ClientTransceiver(BroadcastCenter broadcastCenter)
		{
			this.broadcastCenter = broadcastCenter;
		}

		// Connect to the service and start threads to exchange data.
		public void Start()
		{
			// A new TcpClient is built on every Start, because Stop closes and clears the old one,
			// and Reset calls Stop and then Start.
			client = new TcpClient();
			client.SendTimeout = 10000;
			client.SendBufferSize = 65536;
			client.ReceiveBufferSize = 65536;
			client.NoDelay = true;

			// A failed connect is ignored, so stream and receiverThread can stay null. The WMI
			// watcher below still starts, so when the service process appears, a Reset tries
			// again.
			try
			{
				client.Connect(IPAddress.Loopback, TcpPort);

				// connect to stream class for net socket operations
				stream = client.GetStream();

				// Spawn a thread to handle async receipt of data from the server.
				receiverThread = new Thread(new ThreadStart(ReceivePackets));
				receiverThread.Name = "ClientTransceiver receiver thread";
				receiverThread.Start();			
			}
			catch (Exception)
			{				
			}

			// Mono has no WMI: its ManagementEventWatcher throws, even from its finalizer, which
			// ends the process. There, a failed connect is retried only by a send failure.
			if (!isWatchingForBoostStartup && Type.GetType("Mono.Runtime") == null)
			{
				isWatchingForBoostStartup = true;
				BeginWatchingForBoostStartup();
			}
		}

		public void Stop()
		{
			// Stop all our threads, close the socket and discard the client object.
			if (watcher != null)
			{
				try
				{
					watcher.Stop();
					watcher.Dispose();
					watcher = null;
					isWatchingForBoostStartup = false;
				}
				catch (Exception)
				{
				}
			}

			// The receiver checks this event only between reads. A thread blocked in Read keeps
			// running until the stream is closed below, which is why the Join is bounded.
			stopReceiver.Set();

			if (receiverThread != null)
			{
				receiverThread.Join(2000); // don't hang the calling thread too long waiting for us to die.
				receiverThread = null;
			}
			// Cleared after the join so that a following Start gets a receiver that does not exit
			// at once.
			stopReceiver.Reset();

			if (stream != null)
			{
				try
				{
					stream.Close();
				}
				catch (Exception)
				{
				}
				stream = null;
			}

			if (client != null)
			{
				try
				{
					client.Close();
				}
				catch (Exception)
				{
				}
				client = null;
			}

			StopNotifications();

			// Makes the next Start read the port from the registry again.
			tcpPort = 0;
		}

		private void Reset()
		{
			lock (resetLock)
			{
				Stop();
				Start();
			}
		}

		private void BeginWatchingForBoostStartup()
		{
			if (watcher != null)
			{
				return;
			}

			// ManagementEventWatcher is not created on an STA thread. BeginInvoke runs this same
			// method on a thread-pool (MTA) thread, and EndInvoke blocks until it has finished, so
			// the call is still synchronous.
			if (System.Threading.Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
			{
				// We need to MTA this STA-created thread ...
				// can't create the ManagementEventWatcher in a unit test thread.
				Action action = BeginWatchingForBoostStartup;
				IAsyncResult asyncResult = action.BeginInvoke(null, null);
				action.EndInvoke(asyncResult);
				return;
			}

			// The polling interval (WITHIN) is in seconds.
			// Having this at 10 seems sufficient but watch out for rapid event flow on fail troubleshooting.
			
			// Hard-coding filename alert.
			// If we keep the filename in the config file, someone is probably going to tweak the 
			// config and break things.  Hard-coding is better, I think.

			String queryString = "SELECT TargetInstance " +
										" FROM __InstanceCreationEvent WITHIN " +
										" 10 " +
										" WHERE TargetInstance ISA 'Win32_Process' " +
										"   AND TargetInstance.Name = '" + 
										"FTActivationBoost.exe"
										+ "'";

			watcher = new ManagementEventWatcher(@"\\.\root\CIMV2", queryString);
			watcher.EventArrived += new EventArrivedEventHandler(BoostStarted);
			watcher.Start();
		}

		/// <summary>
		/// Runs on a WMI callback thread and calls Stop then Start there, through Reset, which
		/// serializes it with any other Reset.
		/// </summary>
		void BoostStarted(object sender, EventArrivedEventArgs e)
		{
			// The boost process started somewhere on the system.
			// Since we get events both for boost processes in other sessions and
			// ones that started before this was running, we just do a Reset() here.
			Reset();
		}

		public static int TcpPort
		{
			// Expose the port on which the service is expected to be listening, mostly important for testing.
			get
			{
				// Cached after the first read. Zero is the "unread" marker, so a port of zero in
				// the registry would be read again on every call.
				if (0 != tcpPort)
				{
					return tcpPort;
				}

				// Read the port from the registry - it can be changed to aid in testing or conflict resolution.
				using (RegistryKey hklm = Registry.LocalMachine.OpenSubKey(@"Software\Fenlevio Software\FactoryTalk Activation", false))
				{
					try
					{
						// The cast throws if the stored value is not a DWORD. If the key is
						// missing, hklm is null and the call throws NullReferenceException. Both
						// cases are caught and fall back to 54967.
						tcpPort = (int)hklm.GetValue("Helper TCP Port", 54967);
					}
					catch
					{
						tcpPort = 54967;
					}
				}

				return tcpPort;
			}
		}

		public Packet SendPacket(Packet packet)
		{
			// Send a packet and wait for a response.  Handle timeouts by trying to restart.
			// This call is blocking, so be cautious mixing it with notification handling libraries, etc.

			Packet retPacket = null;

			try
			{
				// Sends are serialized so that one caller waits on the response event at a time,
				// and responses are matched to callers only by this order.
				lock (synchronousSendLock)
				{
					// Clears any response, and any pending signal, left from an earlier call
					// before sending.
					lock (synchronousResponseLock)
					{
						synchronousResponse = null;
						commandResponseReceivedEvent.Reset();
					}

					SendBytes(packet.GetBytes());

					// After 10 s the helper service is restarted through net.exe and the packet is
					// sent once more. In the worst case that is 10 s, plus up to 30 s for each of
					// the two net.exe calls, plus 10 s more.
					bool bGotSynchronousResponse = commandResponseReceivedEvent.WaitOne(10000);

					if (!bGotSynchronousResponse)
					{
						Trace.WriteLine(String.Format("threadid: {0} ClientTransceiver.SendPacket timed out after waiting:", Thread.CurrentThread.ManagedThreadId));

						RestartHelperService();

						SendBytes(packet.GetBytes());

						bGotSynchronousResponse = commandResponseReceivedEvent.WaitOne(10000);

						if (!bGotSynchronousResponse)
						{
							throw new Exception("ClientTransceiver.SendPacket: no valid response received from boost service");
						}
					}

					lock (synchronousResponseLock)
					{
						// backup and deserialize packet
						if (synchronousResponse != null)
						{
							// A copy is made by serializing and then parsing, so the caller's packet
							// does not share its dictionary with the receiver thread.
							retPacket = new Packet(synchronousResponse.GetBytes());
							synchronousResponse = null; // don't leak objects
						}
					}
				}
			}
			catch (Exception excep)
			{
				 // Every failure, including the timeout above, reaches the caller as
				 // BoostServiceException with code "error_connection".
				 throw new BoostServiceException("error_connection", excep); 	
			}

			return retPacket;
		}

		public void StartHelperService()
		{
			// We have to be in the administrators group for this administrative action
			using (Process p = new Process())
			{
				p.StartInfo.FileName = "net.exe";
				// Needs administrator rights. If the start fails or takes more than 30 s, that is
				// ignored, and the caller cannot tell success from failure.
				p.StartInfo.Arguments = "start \"FactoryTalk Activation Helper\"";

				p.StartInfo.UseShellExecute = false;
				p.StartInfo.CreateNoWindow = true;
				p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

				try
				{
					p.Start();
					p.WaitForExit(30000);
				}
				catch (Exception)
				{
				}
			}
		}

		public void RestartHelperService()
		{
			// We have to be in the administrators group for this administrative action
			using (Process p = new Process())
			{
				p.StartInfo.FileName = "net.exe";
				p.StartInfo.Arguments = "stop \"FactoryTalk Activation Helper\"";

				p.StartInfo.UseShellExecute = false;
				p.StartInfo.CreateNoWindow = true;
				p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

				try
				{
					p.Start();
					p.WaitForExit(30000);
				}
				catch (Exception)
				{
				}
			}

			// Runs even when the stop timed out or failed.
			StartHelperService();
		}

		private void SendBytes(byte[] packetData)
		{
			// packetData includes its leading length field.

			int sendAttempts = 0;

			// The loop ends without an error when the stream is not writable or the data is empty.
			// After the retries run out, the last exception is also swallowed. In both cases
			// SendPacket then waits out its full timeout.
			while (sendAttempts <= SendRetries)
			{
				try
				{
					if (!stream.CanWrite)
					{
						break;
					}
					if (null == packetData)
					{
						break;
					}
					if (1 > packetData.Length)
					{
						break;
					}

					stream.Write(packetData, 0, packetData.Length);
				}
				catch (Exception)
				{
					// Reset replaces stream, so the retry writes to the new connection.
					Reset();
					sendAttempts++;
					continue;
				}

				break;
			}
		}

		/// <summary>
		/// Buffer layout: a 4-byte little-endian length L, then L bytes, repeated. For example, 10
		/// bytes holding one packet with L=2 (6 bytes), followed by 4 more bytes, gives one packet
		/// and 4 leftover bytes.
		/// </summary>
		private List<Packet> GetPacketsFromBytes(byte[] inputBytes, out byte[] leftoverBytes)
		{
			// We can buffer multiple packets per TcpClient.read() for performance.
			// This method takes in a buffer from TcpClient and serially converts
			// the byte array into the desired packets.
			// Leftover bytes can be passed back out.

			List<Packet> packetList = new List<Packet>();

			int bufferLength = inputBytes.Length;
			int bufferOffset = 0;

			while (bufferLength > 0)
			{
				// four bytes minimum for packet length field.
				if (bufferLength < 4)
				{
					break;
				}

				int thisPacketDataLength = BitConverter.ToInt32(inputBytes, bufferOffset);
								
				// A negative or very large embedded length can make this sum overflow, or make the
				// Packet constructor throw. Either way the exception ends the receiver thread.
				if (bufferLength < (thisPacketDataLength + 4))
				{
					// we don't have a full packet.
					break;
				}

				// Preference to just send the whole buffer along with offset and length.
				Packet p = new Packet(inputBytes, (thisPacketDataLength + 4), bufferOffset);

				packetList.Add(p);

				bufferLength = bufferLength - (thisPacketDataLength + 4);
				bufferOffset = bufferOffset + (thisPacketDataLength + 4);				
			}

			// return the partial packet.
			if (0 < bufferLength)
			{
				leftoverBytes = new byte[bufferLength];
				// The leftover bytes are always the tail of the buffer, so the start index is
				// Length minus the bytes that remain.
				Array.ConstrainedCopy(inputBytes, (inputBytes.Length - bufferLength), leftoverBytes, 0, bufferLength);
			}
			else
			{
				leftoverBytes = new byte[]{};
			}

			return packetList;

		}

		private void ReceivePackets()
		{
			try
			{
				byte[] leftoverBytes = new Byte[]{};

				// Polls the stop event without waiting, so a stop is only seen after the current
				// read returns.
				while (!stopReceiver.WaitOne(0))
				{
					// block to read new data from the stream
					byte[] receivedBytes = ReceiveBytes(client.ReceiveBufferSize);

					// An empty result means the peer closed the connection or the stream cannot be
					// read, and the receiver exits. It does not restart on its own. Only a send
					// failure, a SendPacket timeout or a watcher event brings back a connection.
					if ( (null != receivedBytes) && (0 == receivedBytes.Length))
					{
						break;
					}

					if ((null != receivedBytes) && (0 < receivedBytes.Length))
					{
						// prepend the left over data in the packet to the first byte we just received.
						if (0 < leftoverBytes.Length)
						{
							byte[] newBuffer = new Byte[leftoverBytes.Length + receivedBytes.Length];
							leftoverBytes.CopyTo(newBuffer, 0);
							receivedBytes.CopyTo(newBuffer, leftoverBytes.Length);
							receivedBytes = newBuffer;
						}

						foreach (Packet p in GetPacketsFromBytes(receivedBytes, out leftoverBytes))
						{
							// A packet with a "notification" key is handed to the notification
							// thread. Any other packet is treated as the reply to the pending
							// SendPacket.
							if (p["notification"] != null)
							{
								EnqueueNotification(p);
							}
							else
							{
								lock (synchronousResponseLock)
								{
									// We probably only want to buffer ONE response packet.
									if (null == synchronousResponse)
									{
										synchronousResponse = p;
									}
									commandResponseReceivedEvent.Set();
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Not much to do in a thread proc, really ...
			}
		}

		/// <summary>
		/// Returns whatever bytes have been read. The result may hold several packets or part of
		/// one, and the length check below only decides when to stop reading early.
		/// </summary>
		private byte[] ReceiveBytes(int rxBufferSize)
		{
			byte[] returnBytes = new Byte[] {};

			if (!stream.CanRead)
			{
				return returnBytes;
			}

			using (MemoryStream memoryStream = new MemoryStream())
			{
				int bytesAccumulated = 0;
				int totalExpected = 0;
				Byte[] partialBuffer = new Byte[rxBufferSize];
				int read = 0;

				do
				{
					try
					{
						read = stream.Read(partialBuffer, 0, rxBufferSize);

						// totalExpected is the length field, which leaves out its own 4 bytes. The
						// header bytes are always kept in memoryStream for the caller.
						if ((0 == totalExpected) && (read >= 4))
						{
							totalExpected = BitConverter.ToInt32(partialBuffer, 0);

							if (read >= 4)
							{
								memoryStream.Write(partialBuffer, 0, read);
								bytesAccumulated = read;
							}
						}
						else if (read > 0)
						{
							memoryStream.Write(partialBuffer, 0, read);
							bytesAccumulated += read;
						}
						else
						{
							break;
						}

						if (bytesAccumulated >= totalExpected)
						{
							break;
						}
					}
					catch (IOException)
					{
						// Connection broken or timed out.
						// We might still have a full packet.
					}
					catch (Exception)
					{
						break;
					}
				} while (stream.DataAvailable);

				// If we don't see any data available
				// we're done.
				returnBytes = memoryStream.ToArray();


			}

			return returnBytes;
		}

		// Notification handling.
		// When we accept a new notification, we'll start the notification thread 
		// if it hasn't already been started.  When notifications are exhausted, we
		// kill the notification thread.
		// Notification thread and packet queue.
		private void EnqueueNotification(Packet notification)
		{
			// The queue is locked because the receiver thread adds to it while the notification
			// thread takes from it.
			lock (notificationQueue)
			{
				notificationQueue.Enqueue(notification);
			}

			// Checked without a lock. Only the receiver thread creates the worker, but
			// StopNotifications clears the field from the calling thread.
			if (null == notificationThread)
			{
				// Spawn the worker
				notificationThread = new Thread(new ThreadStart(NotificationWorker));
				notificationThread.Name = "Notification thread in ClientTransceiver";
				notificationThread.Start();
			}

			// Wake up the thread.
			notificationQueuedEvent.Set();
		}

		private void StopNotifications()
		{
			if (null != notificationThread)
			{
				notificationStopEvent.Set();
				// Join has no timeout. A PostNotification that blocks, or that calls Stop itself,
				// will hang Stop here.
				notificationThread.Join();
				notificationThread = null;
			}
		}

		private void NotificationWorker()
		{
			// Stop comes first in the array, so when both events are set, WaitAny returns 0 and
			// the stop wins.
			WaitHandle[] waitHandles = new WaitHandle[] { notificationStopEvent, notificationQueuedEvent };

			while (true)
			{
				// Wait for instructions to stop or for a new notification.
				int waitReturn = WaitHandle.WaitAny(waitHandles);

				// You'd usually want to wait after checking the queue but in this
				// app you really don't want to wait after handling a stop event as the
				// receprocal Start() from the other thread might come in ahead of some queued up 
				// notifications that you were handling, which could result in deleting the wrong 
				// notifications and handling repeated notifications.  By checking for the end event
				// first, we are probably spending some extra CPU cycles but the bug above would
				// make things too hard to track in the field.  If there is a Stop() event pending
				// but the queue is not empty, we'll just start up again immediately.
				if (0 == waitReturn)
				{
					// exit event signalled.
					break;
				}

				// Signalling event is the notification queue,
				// so we process everything we can based on a snapshot queue count,
				// but defer dequeues until right before we transmit or else we'll end
				// up with threading issues.

				Packet dequeuedPacket = null;
				// The loop runs until the queue is empty, refreshing the count on each dequeue.
				// Items added during posting are drained in the same pass.
				int queueCount = 0;

				lock (notificationQueue)
				{
					queueCount = notificationQueue.Count;
				}

				// while not empty, keep posting.
				while (queueCount > 0)
				{
					lock (notificationQueue)
					{
						dequeuedPacket = notificationQueue.Dequeue();
						queueCount = notificationQueue.Count;
					}

					if (null != dequeuedPacket)
					{
						// send it to the Broadcast center
						broadcastCenter.PostNotification(this, dequeuedPacket);
					}
				}

			}
		}
	}
}
