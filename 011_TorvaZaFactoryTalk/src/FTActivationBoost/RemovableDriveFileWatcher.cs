/*
 * Mirrors the .lic files from the Activations folder of one removable drive into a local folder.
 * Each copy gets a $<drive>. prefix, so every drive's copies can be found and removed separately.
 * A polled watcher on the drive root notices the Activations folder appearing or vanishing, and
 * then starts or stops a second polled watcher on its .lic files. Changes there restart a 2000 ms
 * inactivity timer whose handler resyncs by deleting the drive's local copies and copying again.
 * The drive root is also registered for device notifications against the service handle, which
 * Dispose or the finalizer unregisters.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using TorvaZa.FactoryTalk.FTACommon;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
	internal class RemovableDriveFileWatcher : IDisposable
	{
		private string driveName;
		private IntPtr deviceNotifyHandle;
		private string sourceFolder;
		private string localSearchPattern;
		private ITrace tracer;
		private PolledFileWatcher rootWatcher;
		private PolledFileWatcher activationsWatcher;
		private InactivityTimer inactivityTimer;

		public IntPtr DeviceNotifyHandle
		{
			get { return deviceNotifyHandle; }
		}

		public string DriveName
		{
			get { return driveName; }
		}

		public RemovableDriveFileWatcher(string driveName, ITrace tracer)
		{
			if (driveName == null)
				throw new ArgumentNullException("RemovableDriveFileWatcher constructed with null driveName");

			if (driveName.Length != 1)
				throw new ArgumentException("RemovableDriveFileWatcher requires driveName.Length to be 1");

			// Upper-casing before the range check lets a lower-case letter through: "e" becomes
			// "E".
			driveName = driveName.ToUpper();
			if (driveName[0] < 'A' || driveName[0] > 'Z')
				throw new ArgumentException("RemovableDriveFileWatcher requires driveName to be letter A through Z");

			this.driveName = driveName;
			this.tracer = tracer;
			
			inactivityTimer = new InactivityTimer(2000, DoFileSync, tracer);

			sourceFolder = string.Format("{0}:\\{1}", driveName, "Activations");
			// For drive E this is $E.*.lic, matching only the copies FormatDestFileForDrive made
			// from this drive.
			localSearchPattern = string.Format("${0}.*.lic", driveName);
			// Runs before rootWatcher exists. rootWatcher's first hash already includes any
			// Activations folder and would report no change, so without this call an existing
			// folder would never be copied or watched.
			CheckForRootChanges();

            string rootPath = string.Format(@"{0}:\", driveName);
			// The filter is the folder name, so the root hash changes only when the Activations
			// entry appears, disappears or changes its times.
			rootWatcher = new PolledFileWatcher(rootPath, "Activations", RootChangeHandler, tracer);
			RegisterForDeviceMessages(rootPath);

			tracer.Trace("RemovableDriveFileWatcher constructed for drive {0}", driveName);
		}

		private bool RegisterForDeviceMessages(string rootPath)
		{
			Win32Service.DEV_BROADCAST_HANDLE devBroadcastHandle = new Win32Service.DEV_BROADCAST_HANDLE();
			int usedSize = Marshal.SizeOf(devBroadcastHandle);
			devBroadcastHandle.dbch_size = usedSize;
			devBroadcastHandle.dbch_devicetype = Win32Service.DBT_DEVTYP_HANDLE;

			// CreateFile needs FILE_FLAG_BACKUP_SEMANTICS to open a directory such as a drive
			// root.
			IntPtr driveHandle = CreateFileHandle(rootPath);
			devBroadcastHandle.dbch_handle = driveHandle;

			IntPtr buffer = IntPtr.Zero;
			try
			{
			    buffer = Marshal.AllocHGlobal(usedSize);
			    Marshal.StructureToPtr(devBroadcastHandle, buffer, true);

				deviceNotifyHandle = Win32Service.RegisterDeviceNotification(Win32Service.ServiceHandle, buffer, Win32Service.DEVICE_NOTIFY_SERVICE_HANDLE);
			}
			finally
			{
				// The marshalled buffer and the drive handle are both freed once registration
				// returns, whether it succeeded or threw.
				if (buffer != IntPtr.Zero)
					Marshal.FreeHGlobal(buffer);

				if (driveHandle != IntPtr.Zero)
					Win32Service.CloseHandle(driveHandle);
			}

			// True when the system returned a notification handle. That handle stays in
			// deviceNotifyHandle, is exposed through DeviceNotifyHandle and is used for
			// unregistering.
			return deviceNotifyHandle != IntPtr.Zero;
		}

		private static IntPtr CreateFileHandle(string rootPath)
		{
			IntPtr driveHandle = Win32Service.CreateFile(rootPath,
				Win32Service.GENERIC_READ, // open for reading 
				Win32Service.FILE_SHARE_READ | Win32Service.FILE_SHARE_WRITE, // share for reading and writing 
				0, // no security 
				Win32Service.OPEN_EXISTING, // existing file only 
				Win32Service.FILE_ATTRIBUTE_NORMAL | Win32Service.FILE_FLAG_BACKUP_SEMANTICS,
				0); // no attr. template 

			if (Win32Service.INVALID_HANDLE_VALUE == driveHandle)
				return IntPtr.Zero;

			return driveHandle;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this );
		}

		protected virtual void Dispose(bool disposing)
		{
			// Managed parts are touched only from Dispose; the finalizer path skips them and only
			// unregisters the device notification.
			if (disposing)
			{
				inactivityTimer.Stop();
				if (rootWatcher != null)
					rootWatcher.Dispose();

				rootWatcher = null;

				if (activationsWatcher != null)
					activationsWatcher.Dispose();

				activationsWatcher = null;

				// Removes this drive's local copies so they do not outlive the watcher.
				DeleteFromLocalDrive();
			}

			if (deviceNotifyHandle != IntPtr.Zero)
				Win32Service.UnregisterDeviceNotification(deviceNotifyHandle);
		}

		~RemovableDriveFileWatcher()
		{
			Dispose(false);
		}

		private void CheckForRootChanges()
		{
			if (Directory.Exists(sourceFolder))
			{
				// if there is already an active watcher watching the removable drive
				// this subfolder activations stuff, do nothing more

				if (activationsWatcher != null)
					return;

				// Deleting first drops copies of files no longer on the drive before the fresh
				// copy.
				DeleteFromLocalDrive();
				CopyToLocalDrive();

				activationsWatcher = new PolledFileWatcher(sourceFolder, "*.lic", ActivationsChangeHandler, tracer);
				tracer.Trace("RemovableDriveFileWatcher.CheckForRootChanges started watching drive {0}", driveName);
			}
			else
			{
				// if the removable drive does not have the magic subfolder and there
				// is an active watcher on it, get rid of the watcher and any
				// pending sync actions, and remove the copied files

				if (activationsWatcher == null)
					return;

				activationsWatcher.Dispose();
				activationsWatcher = null;

				DeleteFromLocalDrive();
				tracer.Trace("RemovableDriveFileWatcher.CheckForRootChanges stopped watching drive {0}", driveName);
			}
		}

		private void RootChangeHandler(object sender, FileSystemEventArgs e)
		{
			CheckForRootChanges();
		}

		private void ActivationsChangeHandler(object sender, FileSystemEventArgs e)
		{
		    // Restarts the inactivity timer, whose handler is DoFileSync.
		    inactivityTimer.Reset();
		}

		private void DoFileSync(object sender, EventArgs e)
		{
			tracer.Trace("RemovableDriveFileWatcher.DoFileSync synchronizing drive {0}", driveName);

			DeleteFromLocalDrive();
			CopyToLocalDrive();
		}

		private string FormatDestFileForDrive(string fileName)
		{
            // E.g. drive E and site.lic give $E.site.lic, which the pattern $E.*.lic matches.
            return String.Format("${0}.{1}", driveName, fileName);
		}

		private void CopyToLocalDrive()
		{
			if (!Directory.Exists(sourceFolder))
				return;

			if (!Directory.Exists(PathElementLocal.HiddenDongleFolder))
			{
				try
				{
					// If creating the folder fails, the failure is traced and copying still goes
					// ahead, and each File.Copy below then fails and is traced per file.
					Directory.CreateDirectory(PathElementLocal.HiddenDongleFolder);
				}
				catch (Exception e)
				{
					tracer.Trace("RemovableDriveFileWatcher.CopyToLocalDrive couldn't create \"{0}\": {1}", PathElementLocal.HiddenDongleFolder, e.Message);
				}
			}

			string[] sourceFiles = Directory.GetFiles(sourceFolder, "*.lic", SearchOption.TopDirectoryOnly);
			foreach (string sourceFile in sourceFiles)
			{
				try
				{
					string destFile = FormatDestFileForDrive(Path.GetFileName(sourceFile));
					string destPath = Path.Combine(PathElementLocal.HiddenDongleFolder, destFile);

					// Overwrite is true, so a copy left by an earlier sync is replaced.
					File.Copy(sourceFile, destPath, true);
					tracer.Trace("RemovableDriveFileWatcher.CopyToLocalDrive copied \"{0}\"", sourceFile);
				}
				catch (Exception e)
				{
					tracer.Trace("RemovableDriveFileWatcher.CopyToLocalDrive failed for \"{0}\"; {1}", sourceFile, e.Message);
				}
			}
		}

		private void DeleteFromLocalDrive()
		{
			if (!Directory.Exists(PathElementLocal.HiddenDongleFolder))
				return;

			// Searches only the top level and matches only this drive's prefix, so copies from
			// other drives stay.
			string[] destFiles = Directory.GetFiles(PathElementLocal.HiddenDongleFolder, localSearchPattern, SearchOption.TopDirectoryOnly);
			foreach(string destFile in destFiles)
			{
				try
				{
					File.Delete(destFile);
					tracer.Trace("RemovableDriveFileWatcher.DeleteFromLocalDrive deleted \"{0}\"", destFile);
				}
				catch (Exception e)
				{
					tracer.Trace("RemovableDriveFileWatcher.DeleteFromLocalDrive failed for \"{0}\"; {1}", destFile, e.Message);
				}
			}
		}
	}
}
