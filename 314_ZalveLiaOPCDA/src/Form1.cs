/*
 * Hosts the OPC DA server process. Main reads the log and application data folders from product
 * info, makes sure a log4net configuration file exists and points at the right log folder, and
 * checks for the OPC redistributable files. It then takes the server through Initialize, Prepare,
 * command line processing, Start, namespace building and Ready. The main thread then blocks on the
 * static close event, polling every five seconds, until Shutdown sets it. Only after that are the
 * COM threads closed and the server stopped and terminated. Messages gathered before logging
 * exists are buffered and replayed once log4net is configured.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using Softing.OPCToolbox;

using log4net;
using System.IO;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using Softing.OPCToolbox.Server;
using System.Security.Principal;
using System.Security.AccessControl;
using ZalveLia.Opc.ProductInfo;
using ZalveLia.Opc.Api;
using System.Linq;
using ZalveLia.Opc.ProductInfo.Api;

namespace ZalveLia.OPC.DA
{
   /// <summary>
   /// Keeps references to the server wrapper and its IsaOpcServer. Main constructs one after
   /// start-up but never shows it or runs a message loop for it.
   /// </summary>
   public class Form1 : System.Windows.Forms.Form
   {
      // Each spawned instance will wait up to this maximum duration before auto-destructing itself
      private const long MULTIPLE_INSTANCES_MAX_MILLISEC = 10000;

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components;
      private EvvoLor m_outProc;
      private IsaOpcServer m_opcServer;

      private System.Windows.Forms.Label label1;
      /// <summary>
      /// Shared by the whole process, but it writes nothing until Main has configured log4net,
      /// which is why Main buffers early messages instead of logging them.
      /// </summary>
      public static readonly ILog OPCLog = LogManager.GetLogger(typeof(Form1));
      /// <summary>
      /// Starts true, and Main clears it at the first missing redistributable file. It is public
      /// and static so other code can read the result.
      /// </summary>
      public static bool opcRedistributableInstalled = true;
      /// <summary>
      /// Created at the start of Main and set by Shutdown; Main's wait loop keeps the process alive
      /// until it is signalled, and being an AutoResetEvent it resets after releasing that one
      /// wait.
      /// </summary>
      public static AutoResetEvent m_closeEvent;

      /// <summary>
      /// Win32 import that reads a key from an INI-style file into retVal, copying at most size
      /// characters and returning how many were copied.
      /// </summary>
      [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
      static extern int GetPrivateProfileString
         (string section,
         string key,
         string def,
         System.Text.StringBuilder retVal,
         int size,
         string filePath
         );

      /// <summary>
      /// Any failure other than out-of-memory is logged and swallowed. For example, a null
      /// anOutProc throws on the property read, which leaves both fields null while construction
      /// still completes.
      /// </summary>
      public Form1( EvvoLor anOutProc )
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();

         try
         {
            m_outProc = anOutProc;
            m_opcServer = m_outProc.IsaOpcServer;
         }
         catch (OutOfMemoryException)
         {
            // Out-of-memory is rethrown so the general clause below cannot swallow it. The same
            // ordering recurs throughout this class, because the specific clause must come before
            // the one that catches Exception.
            throw;
         }
         catch (Exception ex)
         {
            OPCLog.Error("Error in Form1:" + ex.ToString());
         }
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if ( disposing )
         {
            if ( components != null )
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }


      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
         this.label1 = new System.Windows.Forms.Label();
         this.SuspendLayout();
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point(63, 9);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(142, 13);
         this.label1.TabIndex = 1;
         this.label1.Text = " (Alpha Version 2009/05/13)";
         
         // 
         // Form1
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(272, 39);
         this.Controls.Add(this.label1);
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.Name = "Form1";
         this.Text = "ZalveLia OPC DA";
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion

      #region Entry Points

      [STAThread]
      static void Main()
      {
         // For the Close Application 
         m_closeEvent = new AutoResetEvent(false);

         // Holds product info messages produced before logging is configured; they are written to
         // the log once log4net is ready.
         ArrayList msgArray = new ArrayList();

         // The following are the default value 
         string logPath = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "SOFTWARE\\\\Fenlevio Automation\\\\CCW");
         // Stays empty if product info fails with anything other than IOException, while logPath
         // keeps the fallback above. An empty path makes the access-control call in the regserver
         // branch throw, and that branch catches it.
         string applicationDataPath = string.Empty;
         try
         {
            // Specify the file path where you want to save the configuration
            IProductInfo prodInfo = ProductInfoInstance.ProductInfo; //NEWORIG
            logPath = prodInfo.LogPath;
            applicationDataPath = prodInfo.ApplicationDataPath;

            // We may get information messages during the product info instanciation
            if (ProductInfoInstance.ProviderMessages != null &&
                ProductInfoInstance.ProviderMessages.Count > 0)
            {
               msgArray.AddRange(ProductInfoInstance.ProviderMessages.ToList());
            }

         }
         catch (IOException e)
         {
            // An IOException while reading product info is treated as an installation error: the
            // user sees the message, and the process exits before any logging or server set-up.
            string caption = "OPC Server Installation Error";
            System.Windows.Forms.MessageBox.Show(e.Message, caption, System.Windows.Forms.MessageBoxButtons.OK);
            return;
         }
         catch
         {
            // Any other failure is recorded as a crash dump, and start-up continues with the
            // fallback paths.
            OpcCrashDump.CreateMiniDump("OpcForm1");
         }

         try
         {
            // Configure Logging first in order to have something for errors
            string logConfigXML = logPath;
            string logConfigFileName = "RA.IxlGateway.Config.xml";
            // The configuration file sits in the log folder itself, so both the file's location
            // and the log paths written into it come from logPath.
            string loggerConfigFile = Path.Combine(logConfigXML, logConfigFileName);

            //  The following test on the command line should not be changed because CCW uses it to register the OPC Server above the WOW 64
            // Use the same convention in order not to break backward compatibility
            string tmpX = Environment.CommandLine;
            // Lowercasing makes the match case-insensitive. Because this is a substring test, an
            // unregserver command also enters this branch.
            tmpX = tmpX.ToLower();
            if (tmpX.Contains("regserver"))
            {
               // We have two ways : Trusted Software Users can request RegServer thru RsLinx
               //                    or SYSTEM User can request RegServer thru OPC server GUI
               // To be sure to have write access to the log config file in all cases  we have to open it to all users
               try
               {
                  // WorldSid is the Everyone group. The rule gives it full control of the
                  // application data folder, inherited by its subfolders and files.
                  SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                  DirectorySecurity dSecurity = Directory.GetAccessControl(applicationDataPath);

                  FileSystemAccessRule dSecurityRule = new FileSystemAccessRule(
                     sid,
                     FileSystemRights.FullControl,
                     InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                     PropagationFlags.None,
                     AccessControlType.Allow);

                  dSecurity.AddAccessRule(dSecurityRule);
                  Directory.SetAccessControl(applicationDataPath, dSecurity);
                  // Forced substitution rewrites the appender file paths even when the
                  // configuration file already exists, so an existing file is pointed at the
                  // current log folder.
                  PrepareLoggerConfigFile(loggerConfigFile, logConfigXML, true); // Specifies to re-route the log configuration
               }
               catch (OutOfMemoryException)
               {
                  throw;
               }
               catch (Exception Ex)
               {
                  Ex.GetHashCode();
                  OpcCrashDump.CreateMiniDump("OpcForm3");
               }
            }
            else
            {
               PrepareLoggerConfigFile(loggerConfigFile, logConfigXML, false); // Does not redirect the log config file
            }

            // Set up the level information level to avoid registering logs up to five times in the log file
            string INFOFINENAME = "InfoFine";
            INFOFINENAME = INFOFINENAME.ToUpperInvariant();
            // The custom level must be added to the repository's level map before Configure below,
            // so that a configuration file naming INFOFINE can resolve it.
            log4net.Core.Level INFOFINE = new log4net.Core.Level(35000, INFOFINENAME);
            log4net.LogManager.GetRepository().LevelMap.Add(INFOFINE);

            // To be able to identify log entries even in a multi server process environment
            log4net.GlobalContext.Properties["pid"] = System.Diagnostics.Process.GetCurrentProcess().Id;
            // Configure Logging now as we should have valid paths , maybe in default values if xml parse failed            
            log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo(loggerConfigFile));

            // Logging info messages if any
            foreach (string s in msgArray)
            {
               OPCLog.Warn(s);
            }

            // Make sure the OPC Foundation redistributable has correctly been installed
            {
               // Make sure we look for proper version of files, on Win64 the Environment.SystemDirectory
               // returns different folders depending of platform and architecture (process is 32 or 64)
               string osSystemDirectory = Environment.SystemDirectory;
               if (osSystemDirectory.Length > 0)
               {
                  osSystemDirectory += "\\";

                  if (!File.Exists(osSystemDirectory + "opcproxy.dll"))
                  {
                     // Should corresponds to opcproxy_ps component
                     Form1.OPCLog.Error("OPC Foundation redistributable not installed");
                     opcRedistributableInstalled = false;
                  }
                  // Each later check is guarded by the flag, so only the first missing file is
                  // logged and at most one error line is written.
                  if (opcRedistributableInstalled && !File.Exists(osSystemDirectory + "opccomn_ps.dll"))
                  {
                     // Should corresponds to opcomn_ps component
                     Form1.OPCLog.Error("OPC Foundation redistributable not installed");
                     opcRedistributableInstalled = false;
                  }
                  if (opcRedistributableInstalled && !File.Exists(osSystemDirectory + "opcsec_ps.dll"))
                  {
                     // Should corresponds to opcsec_ps component
                     Form1.OPCLog.Error("OPC Foundation redistributable not installed");
                     opcRedistributableInstalled = false;
                  }
                  if (opcRedistributableInstalled && !File.Exists(osSystemDirectory + "opcenum.exe"))
                  {
                     // Should corresponds to opc foundation Enumerator 
                     Form1.OPCLog.Error("OPC Foundation redistributable not installed");
                     opcRedistributableInstalled = false;
                  }
               }
            }
         }
         catch (OutOfMemoryException)
         {
            throw;
         }
         catch (Exception)
         {
            // A failure in the logging set-up or the file checks produces a crash dump, and
            // start-up still goes on to create the server.
            OpcCrashDump.CreateMiniDump("OpcForm4");
         }

         // Created outside the try block, so an exception from this constructor is not caught in
         // Main.
         EvvoLor zalveliaOPC = new EvvoLor();
         int ocmdLn = 0;

         try
         {
            // CreateOpcServer must run before the IsaOpcServer property is read on the next line.
            zalveliaOPC.CreateOpcServer(); // NEWORIG
            IsaOpcServer zalveliaOPCSrvr = zalveliaOPC.IsaOpcServer;  // NEWORIG

            // initialize the Server
            if (zalveliaOPCSrvr.Initialize() != ResultCode.S_OK)
            {
               // Initialize must return exactly S_OK, whereas Prepare and Start below accept any
               // success code through SUCCEEDED.
               OPCLog.Error("IsaOpcServer : Fatal Error while initializing, will terminate");
               zalveliaOPCSrvr = null;
               return;
            }

            // The same creator is passed to Prepare and used again at shutdown to wait for the COM
            // threads.
            MyCreator creator = new MyCreator();

            if (!ResultCode.SUCCEEDED(zalveliaOPCSrvr.Prepare(creator)))
            {
               OPCLog.Error("IsaOpcServer : Fatal Error while preparing, will terminate");
               zalveliaOPCSrvr = null;
               return;
            }

            // process the command line
            string cmdLn = Environment.CommandLine;
            // S_OK means the server runs normally. S_FALSE is logged as a completed command such
            // as registration, and any other code as a failed one. Both non-S_OK cases terminate
            // the server and return without entering the wait loop.
            ocmdLn = zalveliaOPCSrvr.ProcessCommandLine(cmdLn);
            // if the server was issued with the unregserver or the regserver exit
            if (ocmdLn != ResultCode.S_OK)
            {
               if (ocmdLn == ResultCode.S_FALSE)
               {
                  // Unlike the lowercased check earlier, this test is case-sensitive. unregserver
                  // is tested first because regserver is a substring of it.
                  if (cmdLn.Contains("unregserver"))
                  {
                     OPCLog.Info("OpcForm Main Unregistration succeeded");
                  }
                  else if (cmdLn.Contains("regserver"))
                  {
                     OPCLog.Info("OpcForm Main Registration succeeded");
                  }
                  else
                  {
                     OPCLog.Info("Command " + cmdLn + " succeeded");
                  }
               }
               else
               {
                  if (cmdLn.Contains("unregserver"))
                  {
                     OPCLog.Info("OpcForm Main Unregistration failed");
                  }
                  else if (cmdLn.Contains("regserver"))
                  {
                     OPCLog.Info("OpcForm Main Registration failed");
                  }
                  else
                  {
                     OPCLog.Info("Command " + cmdLn + " failed");
                  }
               }
               zalveliaOPCSrvr.Terminate();
               zalveliaOPCSrvr = null;
               return;
            }

            if (OPCLog.IsInfoEnabled)
            {
               zalveliaOPCSrvr.LogDllUsed();
            }

            // start the server
            if (ResultCode.SUCCEEDED(zalveliaOPCSrvr.Start()))
            {
               // Reached only when Start succeeds. If Start fails, namespace building and Ready
               // are skipped, but Main still goes on to the wait loop.
               zalveliaOPCSrvr.BuildNameSpaceGateway(logPath, applicationDataPath);

               zalveliaOPCSrvr.Ready(); //NEWORIG
            }

            // The form is constructed but not stored or shown.
            new Form1(zalveliaOPC);  //NEWORIG

            // Keep server running mechanism 
            bool b_closeIt = false;
            while (b_closeIt == false)
            {
               // == binds tighter than =, so b_closeIt receives the result of each five-second
               // wait. Example: if Shutdown sets the event 12 s after the loop starts, the first
               // two waits time out and the third returns true as soon as the event is set, which
               // ends the loop.
               if (b_closeIt = m_closeEvent.WaitOne(5000 /* 5 secs */, false) == true)
               {
                  Form1.OPCLog.Info("CloseEvent called");
               }
            }
            OPCLog.Info("Closing ZalveLia OPC Server");

            // wait for the COM Threads
            creator.CloseComThreads();

            // stop the server
            zalveliaOPCSrvr.Stop();

            // terminate the server 
            zalveliaOPCSrvr.Terminate();

            OPCLog.Info("OPC Server Closed");
            zalveliaOPCSrvr = null;
         }
         catch (OutOfMemoryException ex)
         {
            OPCLog.Error("Out of memory " + ex);
            // Here out-of-memory is logged and ends in Application.Instance.Terminate instead of
            // being rethrown.
            Application.Instance.Terminate();
         }
         catch (Exception err)
         {
            OPCLog.Error("Error in main:" + err.ToString());
            // Any other failure during server start, running or shutdown is logged with a crash
            // dump, and Main returns.
            OpcCrashDump.CreateMiniDump("OpcForm5");
         }

      }
      /// <summary>
      /// Counts running processes whose name equals GALVETO, ignoring case; process names carry no
      /// .exe extension, and the calling process counts too if its name matches. Any failure other
      /// than out-of-memory returns 0, which cannot be told apart from finding no matching process.
      /// </summary>
      public static int GetOpcServerRunningCount()
      {
         try
         {
            int count = 0;
            foreach ( System.Diagnostics.Process myProcess in System.Diagnostics.Process.GetProcesses())
            {
               if ( myProcess.ProcessName.Equals( "GALVETO", System.StringComparison.OrdinalIgnoreCase))
               {
                  count++;
               }
            }
            return count;
         }
         catch (OutOfMemoryException)
         {
            throw;
         }
         catch (Exception)
         {
         }
         return 0;
      }
      /// <summary>
      /// A missing file is written from the embedded default and always has its paths substituted,
      /// while an existing file is rewritten only when forcePathSubstitution is true. The listed
      /// argument and file-system exceptions become message boxes; any other exception propagates
      /// to the caller.
      /// </summary>
      private static void PrepareLoggerConfigFile(string theXmlFileName, string theLoggerPath, bool forcePathSubstitution)
      {
         try
         {
            // Creation du répertoire si nécéssaire
            Log.CreateLogFolder(Path.GetDirectoryName(theXmlFileName));

            // Vérification de l'existence du fichier XML de la configuration des logs
            FileInfo f = new FileInfo(theXmlFileName);
            if (f.Exists == false)
            {
               File.WriteAllBytes(theXmlFileName, StaticResource.LogConfig);
               // modifier le noeud appender/file en fonction du chemin fourni
               SubstituteFilePathInXmlConfigFile(theXmlFileName, theLoggerPath);
            }
            else
            {
               if (forcePathSubstitution)
               {
                  SubstituteFilePathInXmlConfigFile(theXmlFileName, theLoggerPath);
               }
            }
         }
         catch (System.ArgumentException)
         {
            string caption = "OPC Server Installation Error";
            string msg = "Logger configuration XML file : Path is null, empty or contain invalid characters";
            System.Windows.Forms.MessageBox.Show(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
         }
         catch (System.IO.PathTooLongException)
         {
            string caption = "OPC Server Installation Error";
            string msg = "Logger configuration XML file : Path, filename or both exceed maximum length";
            System.Windows.Forms.MessageBox.Show(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
         }
         catch (System.IO.DirectoryNotFoundException)
         {
            string caption = "OPC Server Installation Error";
            string msg = "Logger configuration XML file : The specified path is invalid";
            System.Windows.Forms.MessageBox.Show(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
         }
         catch (System.UnauthorizedAccessException)
         {
            string caption = "OPC Server Installation Error";
            string msg = "Logger configuration XML file : Authorization error";
            System.Windows.Forms.MessageBox.Show(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
         }
         catch (System.IO.FileNotFoundException)
         {
            string caption = "OPC Server Installation Error";
            string msg = "Logger configuration XML file : The file specified in path was not found";
            System.Windows.Forms.MessageBox.Show(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
         }
         catch (System.NotSupportedException)
         {
            string caption = "OPC Server Installation Error";
            string msg = "Logger configuration XML file : Path is in an invalid format";
            System.Windows.Forms.MessageBox.Show(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
         }
         catch (System.Security.SecurityException)
         {
            string caption = "OPC Server Installation Error";
            string msg = "Logger configuration XML file : The caller does not have the required permission";
            System.Windows.Forms.MessageBox.Show(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
         }
      }
      /// <summary>
      /// Rewrites the value attribute of every file element directly under an appender of the
      /// log4net root, keeping each file name and replacing its folder. Example: C:\old\opc.log
      /// with D:\logs becomes D:\logs\opc.log. A document whose root is not log4net matches
      /// nothing, but the file is still saved.
      /// </summary>
      private static void SubstituteFilePathInXmlConfigFile(string theXmlFile, string thePathToInsert)
      {
         try
         {
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities that the file
            // references.
            xmlDoc.XmlResolver = null;

            xmlDoc.Load(theXmlFile);
            XmlNodeList nodeList = xmlDoc.DocumentElement.SelectNodes("/log4net/appender/file");
            foreach (XmlNode file in nodeList)
            {
               XmlNode attrVal = file.Attributes.GetNamedItem("value");
               if (attrVal != null)
               {
                  attrVal.InnerXml = Path.Combine(thePathToInsert, Path.GetFileName(attrVal.InnerXml));
               }
            }
            xmlDoc.Save(theXmlFile);
         }
         catch (UnauthorizedAccessException)
         {
            string msg = "You don't have access rights to file : " + theXmlFile;
            // Access denial is reported to the user; other failures are only logged, with a crash
            // dump.
            System.Windows.Forms.MessageBox.Show(msg, "Fenlevio IXLCIP Gateway OPC DA30.2");
         }
         catch (OutOfMemoryException)
         {
            throw;
         }
         catch (Exception ex)
         {
            OPCLog.Warn("SubstituteFilePathInXmlConfigFile: Exception:" + ex.ToString());
            OpcCrashDump.CreateMiniDump("OpcForm6");
         }
      }
      #endregion

      #region Public Static Methods
      /// <summary>
      /// Sets the close event and returns S_OK at once, without waiting for the server to stop;
      /// Main's pending wait returns as soon as the event is set. Main must have created the event
      /// first, otherwise Set is called on null and throws.
      /// </summary>
      public static uint Shutdown()
      {
         OPCLog.Info("OPCForm Shutdown called");
         m_closeEvent.Set();
         return ResultCode.S_OK;
      }

      #endregion

   }
}
