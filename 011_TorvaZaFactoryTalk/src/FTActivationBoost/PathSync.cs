/*
 * Copies the FLEXSVR_LICENSE_FILE value from HKLM into the same key under user hives in
 * HKEY_USERS, so users see the machine's license search path. Start subscribes to logon events and
 * does one pass over every user from the user list. Each logon then copies the value to the
 * logged-on user, or to all users when the user is unknown. Nothing runs on Windows versions below
 * 6. Every read-and-write pass holds pathLock, so logon events and Propagate calls do not
 * interleave.
 */
using System;
using Microsoft.Win32;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
	internal class PathSync
	{
		private ITrace tracer;
		private IUserList userList;

		private const string FLEXClientSearchPathKey = @"SOFTWARE\FLEXlm License Manager";
		private const string FLEXClientSearchPathValueName = @"FLEXSVR_LICENSE_FILE";
		private LogonDetector logonDetector;
		private object pathLock = new object();

		public PathSync(ITrace tracer, IUserList userList)
		{
			this.tracer = tracer;
			this.userList = userList;
		}

		private bool IsVistaOrHigher
		{
			// Major version 6 and above covers Vista and later.
			get { return (Environment.OSVersion.Version.Major >= 6); }
		}

		public void Start()
		{
			// NB: this won't work before vista since HKCU is not
			// accessible to the service on a globally shared basis.

			if (!IsVistaOrHigher)
				return;

			tracer.Trace("PathSync.Start");

			logonDetector = new LogonDetector(tracer);
			logonDetector.LogonEvent += LogonEventHandler;

			logonDetector.Start();

			lock (pathLock)
			{
				string clientPath = ReadClientPathFromHKLM();
				PropagateClientPathToAll(clientPath);
			}
		}

		public void Stop()
		{
			// NB: this won't work before vista since HKCU is not
			// accessible to the service on a globally shared basis.

			if (!IsVistaOrHigher)
				return;

			tracer.Trace("PathSync.Stop");

			if (logonDetector != null)
				logonDetector.Stop();
		}

		private void LogonEventHandler(object sender, LogonEventArgs args)
		{
			lock (pathLock)
			{
				string userKey = args.UserKey;
				tracer.Trace("PathSync.LogonEventHandler received logon event for user {0}", (string.IsNullOrEmpty(userKey)) ? "unknown" : userKey);

				string clientPath = ReadClientPathFromHKLM();

				// If the machine value is absent or unreadable, nothing is written to any user.
				if (String.IsNullOrEmpty(clientPath))
					return;

				// LogonDetector passes a null key when it could not resolve the session's user
				// SID. Falling back to all users still reaches that user.
				if (String.IsNullOrEmpty(userKey))
					PropagateClientPathToAll(clientPath);
				else
					PropagateClientPathToUser(userKey, clientPath);
			}
		}

		private void PropagateClientPathToUser(string userKey, string clientPath)
		{
			if (String.IsNullOrEmpty(clientPath))
				return;

			tracer.Trace("PathSync.PropagateClientPathToUser copying client path to user {0}", userKey);
			WriteClientPathToHKCU(userKey, clientPath);
		}

		private void PropagateClientPathToAll(string clientPath)
		{
			if (String.IsNullOrEmpty(clientPath))
				return;

			foreach (string userKey in userList.All())
				PropagateClientPathToUser(userKey, clientPath);
		}

		public void Propagate()
		{
			if (!IsVistaOrHigher)
				return;

			lock (pathLock)
			{
				string clientPath = ReadClientPathFromHKLM();
				PropagateClientPathToAll(clientPath);
			}
		}

		private string ReadClientPathFromHKLM()
		{
			try
			{
				using (RegistryKey topKey = Registry.LocalMachine.OpenSubKey(FLEXClientSearchPathKey, RegistryKeyPermissionCheck.ReadSubTree))
				{
					// Every failure, including a missing key, is traced and returns null. A value
					// that is not a string also returns null.
					return topKey.GetValue(FLEXClientSearchPathValueName) as string;
				}
			}
			catch (Exception e)
			{
				tracer.Trace("PathSync.ReadClientPathFromHKLM error: \"{0}\"", e.Message);
				return null;
			}
		}

		private void WriteClientPathToHKCU(string userKey, string clientPath)
		{
			try
			{
				// The user key is the first path segment, e.g. <SID>\SOFTWARE\FLEXlm License
				// Manager under HKEY_USERS.
				string path = String.Format(@"{0}\{1}", userKey, FLEXClientSearchPathKey);

				// CreateSubKey opens the key if it exists and creates any missing part. The value
				// is then written as a string, overwriting any earlier one.
				using (RegistryKey topKey = Registry.Users.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree))
				{
					topKey.SetValue(FLEXClientSearchPathValueName, clientPath);
				}
			}
			catch (Exception e)
			{
				tracer.Trace("PathSync.WriteClientPathToHKCU error: \"{0}\"", e.Message);
			}
		}
	}
}
