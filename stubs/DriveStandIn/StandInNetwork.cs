// Stands in for what the drive tools' communication servers find: the stand-in drives online, each
// at a path (the name the browse dialog hands back), and the drive database's device types, from
// which an offline copy (a project's device) is made.
using System;
using System.Collections.Generic;
using ZenmeTro;

namespace DriveStandIn
{
    public static class StandInNetwork
    {
        private static readonly List<KeyValuePair<string, StandInDrive>> online = new List<KeyValuePair<string, StandInDrive>>();
        private static readonly List<StandInDrive> database = new List<StandInDrive>();

        /// <summary>The path the browse dialog gives when nothing else is asked: the first drive
        /// put online.</summary>
        public static string DefaultPath
        {
            get { lock (online) return online.Count > 0 ? online[0].Key : null; }
        }

        /// <summary>Puts a drive online at a path, and its type into the database.</summary>
        public static void Connect(string path, StandInDrive drive)
        {
            lock (online)
            {
                online.RemoveAll(e => string.Equals(e.Key, path, StringComparison.OrdinalIgnoreCase));
                online.Add(new KeyValuePair<string, StandInDrive>(path, drive));
            }
            AddDeviceType(drive);
        }

        public static void Disconnect(string path)
        {
            lock (online) online.RemoveAll(e => string.Equals(e.Key, path, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The drive online at a path, or null.</summary>
        public static StandInDrive Find(string path)
        {
            lock (online)
                foreach (KeyValuePair<string, StandInDrive> e in online)
                    if (string.Equals(e.Key, path, StringComparison.OrdinalIgnoreCase)) return e.Value;
            return null;
        }

        /// <summary>The drives online, in the order they were connected.</summary>
        public static List<StandInDrive> OnlineDrives
        {
            get { lock (online) return online.ConvertAll(e => e.Value); }
        }

        /// <summary>Adds a device type to the database; its parameters' defaults are the values a
        /// new offline device starts with.</summary>
        public static void AddDeviceType(StandInDrive template)
        {
            lock (database) if (!database.Contains(template)) database.Add(template);
        }

        /// <summary>The database's device types of a family, as (configuration code, text).</summary>
        public static List<KeyValuePair<int, string>> ConfigCodes(int familyCode)
        {
            List<KeyValuePair<int, string>> codes = new List<KeyValuePair<int, string>>();
            lock (database)
                foreach (StandInDrive d in database)
                    if (d.FamilyCode == familyCode && !codes.Exists(c => c.Key == d.ConfigCode))
                        codes.Add(new KeyValuePair<int, string>(d.ConfigCode, d.ConfigurationText));
            return codes;
        }

        /// <summary>A new offline device of the database's type with this family and configuration
        /// code, every parameter at its default; null when the database has no such type.</summary>
        public static StandInDrive NewOfflineDevice(int familyCode, int configCode)
        {
            StandInDrive template;
            lock (database) template = database.Find(d => d.FamilyCode == familyCode && d.ConfigCode == configCode);
            if (template == null) return null;
            StandInDrive copy = Copy(template);
            foreach (StandInParameter p in copy.Parameters) p.Value = p.Default;
            return copy;
        }

        /// <summary>A copy of a drive: its codes, texts, ports and parameters with their values.</summary>
        public static StandInDrive Copy(StandInDrive drive)
        {
            StandInDrive copy = new StandInDrive
            {
                FamilyCode = drive.FamilyCode,
                ConfigCode = drive.ConfigCode,
                ConfigurationText = drive.ConfigurationText,
                ConnectedPort = drive.ConnectedPort
            };
            int[] ports;
            drive.GetPortsInUse(out ports);
            foreach (int port in ports)
            {
                if (port == 0) continue;
                int family, config;
                drive.GetFamilyCode(port, out family);
                drive.GetConfigCode(port, out config);
                copy.AddPort(port, family, config);
            }
            foreach (StandInParameter p in drive.Parameters)
            {
                StandInParameter c = copy.AddAt(p.Port, p.Number, p.Name, p.Unit, p.Value, p.Min, p.Max, p.Decimals, p.Choices ?? new string[0]);
                c.Default = p.Default;
                c.BinaryDigits = p.BinaryDigits;
                c.Links = p.Links;
                c.Real = p.Real;
            }
            return copy;
        }

        /// <summary>The parameter of a drive's port, or null.</summary>
        public static StandInParameter Parameter(StandInDrive drive, int port, int number)
        {
            foreach (StandInParameter p in drive.Parameters)
                if (p.Port == port && p.Number == number) return p;
            return null;
        }

        /// <summary>The parameter numbers of a drive's port, in order.</summary>
        public static List<int> ParameterNumbers(StandInDrive drive, int port)
        {
            List<int> numbers = new List<int>();
            foreach (StandInParameter p in drive.Parameters)
                if (p.Port == port) numbers.Add(p.Number);
            numbers.Sort();
            return numbers;
        }
    }
}
