using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace ZalveLia.ObviFen.Build {

  /// <summary>
  /// Propi's named pipe.
  /// </summary>
  internal class PropiPipe : IDisposable {

    private NamedPipeServerStream   _pipeServer;
    private Process                 _processToWatch;
    private Thread                  _thread;
    private ConcurrentQueue<String> _messages   = new ConcurrentQueue<string>();
    private Encoding                _encoding;
    private ManualResetEvent        _evtReader  = new ManualResetEvent(false);
    private Exception               _lastError;

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <param name="processToWatch">Process to wath (when it is dead we close the pipe automatically.)</param>
    public PropiPipe(Process processToWatch) {
      Construct(processToWatch, Encoding.Default);
    }

    /// <summary>
    /// Construct with a specific encoding.
    /// </summary>
    /// <param name="processToWatch">Process to wath (when it is dead we close the pipe automatically.)</param>
    /// <param name="encoding">Information encoding.</param>
    public PropiPipe(Process processToWatch, Encoding encoding) {
      Construct(processToWatch, encoding);
    }

    /// <summary>
    /// Construct the object.
    /// </summary>
    /// <param name="processToWatch">Process to wath (when it is dead we close the pipe automatically.)</param>
    /// <param name="encoding">Information encoding.</param>
    private void Construct(Process processToWatch, Encoding encoding) {
      _processToWatch = processToWatch;
      _encoding = encoding;
      Name = "propipipe";
      _pipeServer = null;
      // Tries the names "propipipe0" to "propipipe98" in turn; the first name that can be created
      // becomes Name, so a busy name from another instance is skipped.
      for (int i = 0; i < 99; i++) {
        _pipeServer = NewPipe(Name + i.ToString());
        if (_pipeServer != null) {
          Name += i.ToString();
          break;
        }
      }
      // Reached only when all 99 names failed; the inner exception is the error from the last
      // attempt, since NewPipe clears _lastError on each call.
      if (_pipeServer == null) {
        throw new InvalidOperationException("Cannot create \"propipipe\".", _lastError);
      }
      _thread = new Thread(ThreadStart);
      _thread.Start(this);
    }

    /// <summary>
    /// Read a message.
    /// </summary>
    /// <returns>A message.</returns>
    public String Read() {
      String ret = null;
      if (_messages.TryDequeue(out ret)) {
        return ret;
      }
      // Blocks while the watched process lives, or while the reader thread still reads bytes
      // it left in the pipe, waking at least every 10 seconds to recheck; after that, a null
      // return means no more messages.
      while (!_processToWatch.HasExited || (_thread.IsAlive && _pipeServer.IsConnected)) {
        // The event is never reset, so after the first message this wait returns at once and the
        // loop polls TryDequeue without blocking until a message arrives or the process exits.
        if (_evtReader.WaitOne(10000)) {
          if (_messages.TryDequeue(out ret)) {
            return ret;
          }
        }
      }
      // A message queued just before the process exited is still returned; otherwise ret is null.
      _messages.TryDequeue(out ret);
      return ret;
    }

    /// <summary>
    /// The pipe's name.
    /// </summary>
    public String Name {
      get;
      private set;
    }
    
    /// <summary>
    /// The pipe's name for win32.
    /// </summary>
    public String Win32Name {
      get {
        return @"\\.\pipe\" + Name;
      }
    }

    /// <summary>
    /// Thread exception.
    /// </summary>
    public Exception Error {
      get;
      private set;
    }

    /// <summary>
    /// Thread start method.
    /// </summary>
    /// <param name="obj">A PropiPipe object.</param>
    [SuppressMessage("Microsoft.Design", "CA1031")] // Catch a general exception to set the Error property.
    private static void ThreadStart(object obj) {
      PropiPipe pipe = obj as PropiPipe;
      if (pipe != null) {
        try {
          pipe.Start();
        } catch (ThreadAbortException) {
        } catch (Exception e) {
          pipe.Error = e;
        }
      }
    }

    /// <summary>
    /// Start reading.
    /// </summary>
    private void Start() {
      try {
        _pipeServer.WaitForConnection();
        List<Byte> singleMessage = new List<Byte>();
        // The loop also ends when Dispose sets _pipeServer to null from another thread.
        while (_pipeServer != null) {
          int b = _pipeServer.ReadByte();
          // End of stream means the client closed its end; the server disconnects and waits for a
          // new client, so one watched process may connect several times.
          if (b == -1) {
            _pipeServer.Disconnect();
            if (!_processToWatch.HasExited) {
              _pipeServer.WaitForConnection();
            } else {
              break;
            }
          } else if (b == 0) {
            String message = _encoding.GetString(singleMessage.ToArray());
            // Only one trailing "\n" is removed, so "abc\r\n" becomes "abc\r".
            if (message.EndsWith("\n")) {
              message = message.Remove(message.Length - 1);
            }
            _messages.Enqueue(message);
            _evtReader.Set();
            singleMessage.Clear();
          } else {
            singleMessage.Add((Byte)b);
          }
        }
      } catch (ObjectDisposedException) {
        /* Catch silently, because a process running on an other thread can dispose the object at any moment */
        return;
      } catch (InvalidOperationException) {
        /* Catch silently, because a process running on an other thread can dispose the object at any moment */
        return;
      } catch (IOException e1) {
        /* The pipe is opened again before we have finish the job.  We can probaly do nothing with this execption. */
        Debug.WriteLine(e1.Message);
        return;
      }
    }

    /// <summary>
    /// New instance of a NamedPipeServerStream.
    /// </summary>
    /// <param name="pipeName">Name of the pipe.</param>
    /// <returns>A actif NamedPipeServerStream.</returns>
    private NamedPipeServerStream NewPipe(String pipeName) {
      NamedPipeServerStream ret = null;
      _lastError = null;
      try {
        // Inbound only, and with a single instance, so a second creation of the same name fails
        // and Construct moves on to the next suffix.
        ret = new NamedPipeServerStream(pipeName, PipeDirection.In, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous);
      } catch (ArgumentNullException e) {
        /* Display only in debug */
        Debug.WriteLine(e.Message);
        _lastError = e;
      } catch (ArgumentException e1) {
        /* Display only in debug */
        Debug.WriteLine(e1.Message);
        _lastError = e1;
      } catch (PlatformNotSupportedException e2) {
        /* Display only in debug */
        Debug.WriteLine(e2.Message);
        _lastError = e2;
      } catch (IOException e3) {
        /* Display only in debug */
        Debug.WriteLine(e3.Message);
        _lastError = e3;
      }
      return ret;
    }

    #region IDisposable member

    /// <summary>
    /// Dispose the object.
    /// </summary>
    public void Dispose() {
      if (_pipeServer != null) {
        _pipeServer.Dispose();
        _pipeServer = null;
      }
      if (_evtReader != null) {
        _evtReader.Dispose();
        _evtReader = null;
      }
      // The reader thread is not stopped or joined; it ends through the exceptions caught in Start
      // once the pipe is disposed.
      if (_thread != null) {
        _thread = null;
      }
    }

    #endregion IDisposable member
  }
}
