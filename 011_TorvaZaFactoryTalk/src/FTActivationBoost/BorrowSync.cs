using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /****
     * This class is responsible for synchronizing borrowed FLEXlm features among the individual user
     * registry hives. FLEXlm stores borrowed licenses in per user registry hives, under
     * "Software\FLEXlm License Manager\Borrow". Borrows made under the system user (S-1-5-18) are
     * shared with all other users on the computer by copying the "infoborrow" line and the feature's
     * binary borrow data into each user's hive, and are removed from those hives again when the
     * borrow is returned. Only features prefixed with the identifier "flexsvr+++" are affected.
     */
    public class BorrowSync
    {
        /// <summary>
        /// Receives the diagnostic messages emitted by the sharing, removal, timer and registry
        /// helper paths.
        /// </summary>
        ITrace tracer;
        /// <summary>
        /// Performs the actual FLEXlm borrow and return calls and supplies DiskVSN, the value
        /// written as Borrower and compared by ThisComputerMatchesBorrower.
        /// </summary>
        ICrutch crutch;
        /// <summary>
        /// Supplies registry user keys: AllExcept(SystemUserKey) for propagation, logon fallback
        /// and timer scans, and All() when a returned feature is removed.
        /// </summary>
        IUserList userList;

        /// <summary>
        /// Created and subscribed in Start so that each logon reaches LogonEventHandler; Stop calls
        /// its Stop when one exists.
        /// </summary>
        LogonDetector logonDetector;

        // An internal class to represent an item in a lines of an "infoborrow" value, such as "flexsvr+++PMA7000+++cafe babe-00000f21- 1 25924452- 2592000 1 1 4750 25248417 2592000"
        class InfoborrowItem
        {
            /// <summary>
            /// Parsing happens once here, so every property afterwards is a cached value.
            /// ExpirationFromInfoborrowLine also sets the start and end second counts as a side
            /// effect; when the line cannot be parsed, Expiration is null and both counts stay 0.
            /// </summary>
            public InfoborrowItem(string infoborrowLine)
            {
                this.infoborrowLine = infoborrowLine;
                this.expiration = ExpirationFromInfoborrowLine(infoborrowLine);
                this.featureName = NameFromInfoborrowLine(infoborrowLine);
                this.isFenlevioFeature = infoborrowLine.StartsWith("flexsvr+++");
            }

            /// <summary>
            /// The unchanged source line; FeatureSet uses it as its key and
            /// AppendInfoborrowItemsToInfoborrowData writes it back verbatim, so edits to a list
            /// never alter surviving lines.
            /// </summary>
            public string Text
            {
                get
                {
                    return infoborrowLine;
                }
            }

            public override string ToString()
            {
                return infoborrowLine;   
            }

            public long StartTimeSeconds
            {
                get
                {
                    return startTimeSeconds;
                }
            }

            public long EndTimeSeconds
            {
                get
                {
                    return endTimeSeconds;
                }
            }

            /// <summary>
            /// Reads the text after the last "+++" as hex fields: the first is the borrow start in
            /// seconds since the time_t origin and the second is the duration in seconds. For
            /// fields "5f5e1000" and "278d00", the start is 1600000000 and the duration 2592000 (30
            /// days), so the end is 1602592000 seconds after the origin. Any parse error is caught
            /// and yields null rather than throwing out of the constructor.
            /// </summary>
            public DateTime? ExpirationFromInfoborrowLine(string infoborrowLine)
            {
                DateTime? expiration = null;

                try
                {
                    // If the line holds no "+++", LastIndexOf returns -1 and parsing starts at
                    // index 2 of the whole line.
                    int startSeconds = infoborrowLine.LastIndexOf("+++") + 3;
                    // Both '-' and ' ' act as separators and empty pieces are dropped, so runs
                    // such as "- " between values do not produce blank fields.
                    string[] fields = infoborrowLine.Substring(startSeconds).Split(new[] { '-', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Fewer than seven fields leaves expiration null and the second counts at 0;
                    // only fields 0 and 1 are read.
                    if (fields.Length >= 7)
                    {
                        this.startTimeSeconds = Convert.ToInt64(fields[0], 16);
                        Int64 borrowDurationSeconds = Convert.ToInt64(fields[1], 16);
                        this.endTimeSeconds = startTimeSeconds + borrowDurationSeconds;
                        expiration = TIME_T_ORIGIN.AddSeconds(endTimeSeconds);
                    }
                }
                catch
                {
                    expiration = null;
                }
 
                return expiration;
            }

            /**
             * Given a string such as "flexsvr+++PMA7000+++cafe babe-00000f21- 1 25924452- 2592000 1 1 4750 25248417 2592000",
             * return the substring after the first "+++" and before the next "+++"; in this case, "PMA7000".
             * If the first "+++" isn't found, null is returned. If the second "+++" isn't found,
             * the rest of the string after the first "+++" is returned.
             */
            static public string NameFromInfoborrowLine(string infoborrowLine)
            {
                // Limiting the split to three parts keeps any later "+++" inside the third part,
                // so "a+++b+++c+++d" gives "b". A line without "+++" splits into one part and
                // returns null.
                string[] items = infoborrowLine.Split(new[] { "+++" }, 3, StringSplitOptions.None);
                if (items.Length < 2)
                {
                    return null;
                }

                return items[1];
            }

            public DateTime? Expiration
            {
                get
                {
                    return expiration;
                }
            }

            public string FeatureName
            {
                get
                {
                    return featureName;
                }
            }

            /// <summary>
            /// A line whose expiration could not be parsed counts as not expired, so such lines are
            /// never dropped by ClearExpired or RemoveExpired.
            /// </summary>
            public bool IsExpired
            {
                get
                {
                    DateTime? expiration = Expiration;
                    DateTime now = DateTime.UtcNow;

                    // Compares against DateTime.UtcNow, so an end time equal to the current
                    // instant is not yet expired.
                    return expiration == null ? false : expiration < now;
                }
            }

            public bool IsFenlevioFeature
            {
                get
                {
                    return isFenlevioFeature;
                }
            }

            private string infoborrowLine;
            private static DateTime TIME_T_ORIGIN = new DateTime(1970, 1, 1);
            private DateTime? expiration;
            string featureName;
            bool isFenlevioFeature;
            Int64 startTimeSeconds;
            Int64 endTimeSeconds;
        }

        // An internal class that represents a feature from the license infoborrow value and its
        // associated feature-specific binary data. It's constructed with line or item from the infoborrow
        // value and associated binary data, extracted from the key's respective registry value. It's
        // immutable, and can be expired.
        class Feature
        {
            /// <summary>
            /// Builds a fresh InfoborrowItem from the line; the byte array is stored as given, not
            /// copied.
            /// </summary>
            public Feature(string infoborrowLine, byte[] featureValueData)
                : this(new InfoborrowItem(infoborrowLine), featureValueData)
            {
            }

            /// <summary>
            /// Lets callers that already parsed a line reuse that InfoborrowItem instead of parsing
            /// it again.
            /// </summary>
            public Feature(InfoborrowItem infoborrowItem, byte[] featureValueData)
            {
                this.infoborrowItem = infoborrowItem;
                this.featureValueData = featureValueData;
            }

            public string Name
            {
                get
                {
                    return infoborrowItem.FeatureName;
                }
            }

            public string InfoborrowLine
            {
                get
                {
                    return infoborrowItem.Text;
                }
            }

            public InfoborrowItem InfoborrowItem
            {
                get
                {
                    return infoborrowItem;
                }
            }

            public byte[] FeatureValueData
            {
                get
                {
                    return featureValueData;
                }
            }

            public DateTime? Expiration
            {
                get
                {
                    return infoborrowItem.Expiration;
                }
            }

            public bool IsExpired
            {
                get
                {
                    return infoborrowItem.IsExpired;
                }
            }

            // Item passed in is primarily a key item
            public bool IsSameFeature(InfoborrowItem infoborrowItem)
            {
                // A null item never matches, which lets this method serve directly as a predicate
                // for List.Exists.
                if (infoborrowItem == null)
                {
                    return false;
                }

                // Names are compared after lower-casing both sides, so "PMA7000" and "pma7000"
                // count as the same feature even though their infoborrow lines differ.
                return Name.ToLower() == infoborrowItem.FeatureName.ToLower();
            }

            private InfoborrowItem infoborrowItem;
            private byte[] featureValueData;
        }

        // An internal class that wraps a Dictionary and can remove expired Feature instances; this
        // is the central storage for what features are shared, as well as storing copies of the registry
        // binary blobs. It's storing a string copy of the infoborrow line as a key, so that less
        // constructing and searching needs to be done on the InfoborrowItem and Feature classes.
        class FeatureSet : IEnumerable<Feature>
        {
            /// <summary>
            /// Keeps the first Feature stored for a given line; a second Add with identical text
            /// leaves the existing byte data untouched.
            /// </summary>
            public void Add(string infoborrowLine, byte[] featureValueData)
            {
                if (!featureDictionary.ContainsKey(infoborrowLine))
                {
                    featureDictionary[infoborrowLine] = new Feature(infoborrowLine, featureValueData);
                }
            }

            /// <summary>
            /// Unlike the string overload, this one overwrites any Feature already stored under the
            /// same line.
            /// </summary>
            public void Add(Feature feature)
            {
                featureDictionary[feature.InfoborrowLine] = feature;
            }

            public void Remove(Feature feature)
            {
                featureDictionary.Remove(feature.InfoborrowLine);
            }

            /// <summary>
            /// Membership uses the exact line text, so a line for the same feature name with
            /// different start or duration values is not contained.
            /// </summary>
            public bool Contains(InfoborrowItem infoborrowItem)
            {
                return featureDictionary.ContainsKey(infoborrowItem.Text);
            }

            public int Count
            {
                get
                {
                    return featureDictionary.Count;
                }
            }

            public void Clear()
            {
                featureDictionary.Clear();
            }

            /// <summary>
            /// Expired entries are gathered into a separate list first, because removing from the
            /// Dictionary while enumerating its values would make the enumerator throw
            /// InvalidOperationException.
            /// </summary>
            public void ClearExpired()
            {
                List<Feature> deleteList = new List<Feature>();
                foreach (Feature feature in this)
                {
                    if (feature.IsExpired)
                    {
                        deleteList.Add(feature);
                    }
                }

                foreach (Feature feature in deleteList)
                {
                    Remove(feature);
                }
            }

            /// <summary>
            /// Enumerates the live Dictionary values, so callers must not Add or Remove during a
            /// foreach over the set.
            /// </summary>
            public IEnumerator<Feature> GetEnumerator()
            {
                return featureDictionary.Values.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return featureDictionary.Values.GetEnumerator();
            }

            private Dictionary<string, Feature> featureDictionary = new Dictionary<string, Feature>();
        }

        /// <summary>
        /// Guards sharedBorrows, the expiration timer and the read-modify-write sequences on
        /// registry values; Monitor locks are reentrant, so nested calls such as PreBorrow into
        /// ForceReturnCleanup do not deadlock.
        /// </summary>
        object borrowSyncLock = new object();
        /// <summary>
        /// The system user's key under HKEY_USERS; its hive holds the borrows that are shared, and
        /// it is excluded whenever copies are pushed to other users.
        /// </summary>
        const string SystemUserKey = "S-1-5-18";
        /// <summary>
        /// One-shot timer armed for the earliest expiry among users' own borrows; null whenever no
        /// such expiry exists.
        /// </summary>
        System.Threading.Timer expirationTimer;
        /// <summary>
        /// Features borrowed under the system user on this computer, keyed by infoborrow line; the
        /// source of every copy PropagateSharedBorrows writes into other hives.
        /// </summary>
        FeatureSet sharedBorrows = new FeatureSet();
        FeatureSet lonelyBorrows = new FeatureSet();
        private const string ValueNameInfoborrow = "infoborrow";
        private const string BorrowerValueName = "Borrower";

        /// <summary>
        /// Only stores the collaborators; no registry access, logon detection or timer starts until
        /// Start is called.
        /// </summary>
        public BorrowSync(ITrace tracer, ICrutch crutch, IUserList userList)
        {
            this.tracer = tracer;
            this.crutch = crutch;
            this.userList = userList;
        }

        /// <summary>
        /// Seeds sharedBorrows and pushes them out before the logon detector starts, so logon
        /// events only ever see an initialized set.
        /// </summary>
        public void Start()
        {
            lock (borrowSyncLock)
            {
                InitSharedBorrows();
                logonDetector = new LogonDetector(tracer);
                logonDetector.LogonEvent += LogonEventHandler;
                logonDetector.Start();

                // Runs last so the first timer interval reflects hives that InitSharedBorrows may
                // just have rewritten.
                StartExpirationTimerIfNeeded();
            }
        }

        /// <summary>
        /// Stops the timer first so no expiration callback can start after the detector has been
        /// stopped; both steps run under the lock.
        /// </summary>
        public void Stop()
        {
            lock (borrowSyncLock)
            {
                StopExpirationTimer();

                if (logonDetector != null)
                {
                    logonDetector.Stop();
                }
            }
        }

        /// <summary>
        /// Clears the set first so a second Start rebuilds it from the registry instead of merging
        /// stale entries.
        /// </summary>
        private void InitSharedBorrows()
        {
            // One-time initial reading of the registry to pick up shared borrows that are already
            // present under the system user.
            sharedBorrows.Clear();

            // Opened read-only, so a system hive without the FLEXlm Borrow key is reported and
            // skipped rather than created.
            using (RegistryKey borrowKey = OpenBorrowSubKeyForUser(SystemUserKey, false))
            {
                if (borrowKey == null)
                {
                    tracer.Trace("BorrowSync.InitSharedBorrows completed because FLEXlm Borrow subkey could not be opened.");
                    return;
                }

                // A null here means the read threw; a missing value comes back as an empty array
                // and simply yields no items.
                byte[] infoborrowData = ReadInfoborrowFromRegistry(borrowKey);
                if (infoborrowData == null)
                {
                    return;
                }

                // Passing false keeps only "flexsvr+++" lines, so only those features are ever
                // shared.
                List<InfoborrowItem> infoborrowItems = InfoborrowItemsFromData(infoborrowData, false);
                if (infoborrowItems == null)
                {
                    return;
                }

                foreach (var infoborrowItem in infoborrowItems)
                {
                    byte[] featureValueData = ReadFeatureValueFromRegistry(borrowKey, infoborrowItem.FeatureName);
                    if (featureValueData != null)
                    {
                        // The Borrower value marks a system borrow as made through PostBorrow.
                        // Entries without one, or whose Borrower names a different disk VSN, are
                        // not added to the shared set.
                        string borrower = ReadBorrowerOfSharedFeatureFromUser(SystemUserKey, infoborrowItem.FeatureName);
                        if (borrower != null && ThisComputerMatchesBorrower(borrower))
                        {
                            this.sharedBorrows.Add(new Feature(infoborrowItem.Text, featureValueData));
                        }
                        
                    }
                }
            }

            // If there are any borrows we got, share them with all users
            if (sharedBorrows.Count > 0)
            {
                // Every non-system user receives the recovered borrows at once, instead of waiting
                // for their next logon.
                List<string> otherUserKeys = userList.AllExcept(BorrowSync.SystemUserKey);
                this.PropagateSharedBorrows(otherUserKeys);
            }
        }

        /// <summary>
        /// Runs on whatever thread LogonDetector raises events on; the lock is taken per user
        /// inside OnUserLogOn, not across the whole loop.
        /// </summary>
        private void LogonEventHandler(object sender, LogonEventArgs args)
        {
            string userKey = args.UserKey;
            tracer.Trace("BorrowSync.LogonEventHandler received logon event for user {0}", string.IsNullOrEmpty(userKey) ? "unknown" : userKey);

            // If the key is unknown, we need to run this logic against all user keys
            if (string.IsNullOrEmpty(userKey))
            {
                // With no user key in the event, every non-system user is refreshed, each under
                // its own lock acquisition.
                foreach (var loopUserKey in userList.AllExcept(SystemUserKey))
                {
                    OnUserLogOn(loopUserKey);
                }
            }
            else
            {
                OnUserLogOn(userKey);
            }
        }

        /// <summary>
        /// Stale copies are removed before fresh ones are pushed. PropagateSharedBorrows skips any
        /// feature whose name already appears, so a leftover line for the same name would otherwise
        /// block the current one.
        /// </summary>
        private void OnUserLogOn(string userKey)
        {
            lock (borrowSyncLock)
            {
                tracer.Trace("BorrowSync.OnUserLogOn will initialize user {0}", userKey);

                // Remove shared borrows that are no longer shared from this user
                RemoveAllSharedBorrowsFromUser(userKey);

                // Share borrows from the system user with this user
                PropagateSharedBorrows(userKey);

                // The user's own borrows may have changed since the last scan, so the earliest
                // expiry is recomputed and the timer re-armed or stopped.
                StartExpirationTimerIfNeeded();
            }
        }

        // Enumerate all borrows for the given user, including borrows to the system user that are shared
        // with all non-system users.
        internal Set<BorrowInfo> EnumerateBorrowsForUser(string userKey)
        {
            // Both hives are read under the lock, so a concurrent propagation cannot interleave
            // between the two passes.
            lock (borrowSyncLock)
            {
                Set<BorrowInfo> set = new Set<BorrowInfo>();

                // Start with borrows that belong to the user, ignoring borrows that are shared from
                // the system key
                using (RegistryKey borrowKey = OpenBorrowSubKeyForUser(userKey, false))
                {
                    if (borrowKey != null)
                    {
                        byte[] infoborrowData = ReadInfoborrowFromRegistry(borrowKey);
                        if (infoborrowData != null)
                        {
                            List<InfoborrowItem> infoborrowItems = InfoborrowItemsFromData(infoborrowData, false);
                            if (infoborrowItems != null)
                            {
                                foreach (InfoborrowItem infoborrowItem in infoborrowItems)
                                {
                                    if (!infoborrowItem.IsExpired)
                                    {
                                        // A Borrower value in this user's FTA key means the line
                                        // is a copy of a system borrow; such lines are skipped
                                        // here so they are reported once, in the system pass.
                                        string borrower = ReadBorrowerOfSharedFeatureFromUser(userKey, infoborrowItem.FeatureName);
                                        if (borrower == null)
                                        {
                                            set.Add(new BorrowInfo(infoborrowItem.FeatureName, infoborrowItem.StartTimeSeconds, infoborrowItem.EndTimeSeconds, BorrowContext.User));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Count the borrows from the system key as borrows for the current user
                using (RegistryKey borrowKey = OpenBorrowSubKeyForUser(BorrowSync.SystemUserKey, false))
                {
                    if (borrowKey != null)
                    {
                        byte[] infoborrowData = ReadInfoborrowFromRegistry(borrowKey);
                        if (infoborrowData != null)
                        {
                            List<InfoborrowItem> infoborrowItems = InfoborrowItemsFromData(infoborrowData, false);
                            if (infoborrowItems != null)
                            {
                                foreach (InfoborrowItem infoborrowItem in infoborrowItems)
                                {
                                    if (!infoborrowItem.IsExpired)
                                    {
                                        // Without a Borrower value the system borrow was not
                                        // shared and is reported as System; with one it is
                                        // reported as Shared.
                                        if (ReadBorrowerOfSharedFeatureFromUser(BorrowSync.SystemUserKey, infoborrowItem.FeatureName) == null)
                                        {
                                            set.Add(new BorrowInfo(infoborrowItem.FeatureName, infoborrowItem.StartTimeSeconds, infoborrowItem.EndTimeSeconds, BorrowContext.System));
                                        }
                                        else
                                        {
                                            set.Add(new BorrowInfo(infoborrowItem.FeatureName, infoborrowItem.StartTimeSeconds, infoborrowItem.EndTimeSeconds, BorrowContext.Shared));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return set;
            }
        }

        /// <summary>
        /// The arguments other than featureName are only passed through to the return call. When
        /// the system user holds no Borrower for the feature, a return is attempted first so that a
        /// lingering earlier borrow does not collide with the new one; every exception from that
        /// attempt is discarded.
        /// </summary>
        public void PreBorrow(string featureName, string version, string serialNumber, string userName, string flexPath)
        {
            lock (borrowSyncLock)
            {
                string borrower = this.ReadBorrowerOfSharedFeatureFromUser(SystemUserKey, featureName);
                if (string.IsNullOrEmpty(borrower))
                {
                    try
                    {
                        // Do cleanup return in case the license is still lingering on this machine
                        ReturnWithCleanup(featureName, flexPath, version, serialNumber, userName);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs without the lock and adds nothing to the FLEXlm call besides tracing; sharing
        /// happens only when PostBorrow is called afterwards.
        /// </summary>
        public void Borrow(string featureName, string version, string serialNumber, string userName, string dateString, int days, int hours, string flexPath)
        {
            tracer.Trace("BorrowSync.Borrow attempting borrow of \"{0}\"", featureName);

            crutch.Borrow(featureName, version, serialNumber, userName, dateString, days, hours, flexPath);
        }

        /// <summary>
        /// Must follow a successful Borrow, since it expects the new feature's infoborrow line and
        /// binary value to be present in the system hive.
        /// </summary>
        public void PostBorrow(string featureName)
        {
            lock (borrowSyncLock)
            {
                // The Borrower value is written before anything is shared. If it cannot be
                // written, the borrow stays private to the system user and no exception is raised.
                if (!WriteBorrowerOfSharedFeatureToUser(SystemUserKey, featureName))
                {
                    tracer.Trace("BorrowSync.PostBorrow FLEXlm borrow succeeded, but couldn't write Borrower value to registry; can't share");
                    return;
                }

                // Once the Borrower is written, each missing piece throws instead of returning, so
                // the caller learns that the borrow exists but was not shared.
                using (RegistryKey borrowKey = OpenBorrowSubKeyForUser(SystemUserKey, false))
                {
                    if (borrowKey == null)
                    {
                        tracer.Trace("BorrowSync.PostBorrow FLEXlm borrow succeeded, but couldn't open FLEXlm Borrow key");
                        throw new Exception("Unable to open FLEXlm Borrow subkey after successful borrow");
                    }

                    byte[] infoborrowData = ReadInfoborrowFromRegistry(borrowKey);
                    if (infoborrowData == null)
                    {
                        tracer.Trace("BorrowSync.PostBorrow FLEXlm borrow succeeded, but unable to read infoborrow value");
                        throw new Exception("Unable to read infoborrow value after successful borrow");
                    }

                    // The infoborrow line is matched by feature name ignoring case; the first
                    // matching line is the one shared.
                    InfoborrowItem infoborrowItem = InfoborrowItemsFromData(infoborrowData, false).Find(item => string.Compare(item.FeatureName, featureName, true) == 0);
                    if (infoborrowItem == null)
                    {
                        tracer.Trace("BorrowSync.PostBorrow FLEXlm borrow succeeded, but unable to find feature {0} in infoborrow value", featureName);
                        throw new Exception(string.Format("Unable to find feature {0} in infoborrow value after successful borrow", featureName));
                    }

                    byte[] featureData = ReadFeatureValueFromRegistry(borrowKey, featureName);
                    if (featureData == null)
                    {
                        tracer.Trace("BorrowSync.PostBorrow FLEXlm borrow succeeded, but unable to find data for feature {0}", featureName);
                        throw new Exception(string.Format("Unable to find data for feature {0} after successful borrow", featureName));
                    }
                   
                    // Stores the line text and byte data, then pushes every shared feature, not
                    // only this one, to each non-system user.
                    sharedBorrows.Add(infoborrowItem.Text, featureData);

                    List<string> otherUserKeys = userList.AllExcept(BorrowSync.SystemUserKey);
                    PropagateSharedBorrows(otherUserKeys);
                }
            }
        }

        /// <summary>
        /// Runs without taking the lock itself; any cleanup needed after a status -5 takes it
        /// inside ForceReturnCleanup.
        /// </summary>
        public void Return(string featureName, string flexPath, string version, string serialNumber, string userName)
        {
            ReturnWithCleanup(featureName, flexPath, version, serialNumber, userName);
        }

        /// <summary>
        /// Expected after a successful Return; it removes copies only for features marked with a
        /// Borrower in the system user's FTA key.
        /// </summary>
        public void PostReturn(string featureName)
        {
            lock (borrowSyncLock)
            {
                // No Borrower value means the feature was never shared, so there are no copies to
                // remove.
                string borrower = ReadBorrowerOfSharedFeatureFromUser(SystemUserKey, featureName);
                if (string.IsNullOrEmpty(borrower))
                {
                    return;
                }

                // Remove from all users
                RemoveSharedBorrowFromAllUsers(featureName);

                // Remove from sharedBorrows, and stop sharing to any non-system user
                Feature actualFeature = null;
                // Only the first Feature whose name matches, ignoring case, is removed from the
                // shared set.
                foreach (Feature feature in sharedBorrows)
                {
                    if (string.Compare(featureName, feature.Name, true) == 0)
                    {
                        actualFeature = feature;
                        break;
                    }
                }

                if (actualFeature != null)
                {
                    sharedBorrows.Remove(actualFeature);
                }
            }
        }

        // Return a FLEXlm feature. If the code determines that the license subkey is already gone, cleanup
        // in case it's lingering somewhere in a users registry.
        void ReturnWithCleanup(string featureName, string flexPath, string version, string serialNumber, string userName)
        {
            try
            {
                // Any exception other than CrutchException passes straight to the caller.
                crutch.Return(featureName, flexPath, version, serialNumber, userName);
            }
            catch (CrutchException e)
            {
                // Status -5 means license subkey already gone
                if (-5 == e.Status)
                {
                    ForceReturnCleanup(SystemUserKey, featureName);
                }
                else
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Removes the feature's line from the user's infoborrow value and deletes its binary value
        /// directly, without going through FLEXlm. The FTA Borrower key is left in place.
        /// </summary>
        public void ForceReturnCleanup(string userKey, string featureName)
        {
            lock (borrowSyncLock)
            {
                // Opened writable, which creates the FLEXlm Borrow key if it is absent; return
                // happens only when no key object comes back.
                using (RegistryKey key = this.OpenBorrowSubKeyForUser(userKey, true))
                {
                    if (key == null)
                    {
                        return;
                    }

                    byte[] infoborrowData = ReadInfoborrowFromRegistry(key);
                    if (infoborrowData != null)
                    {
                        // Reading with returnAll true keeps lines without the "flexsvr+++" prefix,
                        // so rewriting the value does not drop other vendors' borrows.
                        List<InfoborrowItem> infoborrowItems = InfoborrowItemsFromData(infoborrowData, true);
                        if (infoborrowItems != null)
                        {
                            // Only the first line whose name matches, ignoring case, is removed.
                            InfoborrowItem infoborrowItem = infoborrowItems.Find(item => string.Compare(item.FeatureName, featureName, true) == 0);
                            if (infoborrowItem != null)
                            {
                                infoborrowItems.Remove(infoborrowItem);
                                // Rebuilt from scratch; with no remaining lines the result is the
                                // single zero placeholder byte.
                                infoborrowData = AppendInfoborrowItemsToInfoborrowData(null, infoborrowItems);
                                this.WriteInfoborrowToRegistry(key, infoborrowData);
                            }
                        }
                    }

                    // Harmless if the value doesn't exist; don't take its status into account
                    RemoveFeatureValueFromRegistry(key, featureName);
                }
            }
        }

        /// <summary>
        /// Writes into one user's hive every shared feature that user lacks, together with its
        /// binary value and Borrower marker. The infoborrow value is rewritten once at the end, and
        /// only if something changed. The caller must hold borrowSyncLock.
        /// </summary>
        private void PropagateSharedBorrows(string userKey)
        {
            // A constant true, OR-ed into the write flag whenever a feature is added.
            const bool valueIsNeededForSharing = true;

            // Expire old shared borrows
            sharedBorrows.ClearExpired();

            // Writable open creates the FLEXlm Borrow key for users who have never borrowed, so
            // they can still receive copies.
            using (RegistryKey userBorrowKey = OpenBorrowSubKeyForUser(userKey, true))
            {
                if (userBorrowKey == null)
                {
                    return;
                }

                bool writeInfoborrowData = false;
                // An empty array means no lines yet and propagation proceeds; null means the read
                // threw, and this user is skipped.
                byte[] infoborrowData = ReadInfoborrowFromRegistry(userBorrowKey);
                if (infoborrowData == null)
                {
                    tracer.Trace("BorrowSync.PropagateSharedBorrows couldn't read infoborrow from \"{0}\"; skipping", userBorrowKey.Name);
                    return;
                }

                // All lines are kept, not only "flexsvr+++" ones, because this same list is
                // written back and must preserve the user's other entries.
                List<InfoborrowItem> infoborrowItems = InfoborrowItemsFromData(infoborrowData, true);
                foreach (Feature sharedBorrowFeature in sharedBorrows)
                {
                    // Remove expired borrows for Fenlevio features with the same name from the list we write
                    int count = infoborrowItems.Count;
                    // Expired lines with this shared feature's name are dropped and their binary
                    // values deleted. For example, if the user has one expired PMA7000 line and
                    // PMA7000 is shared, the count falls from 1 to 0, the write flag is set, and
                    // the Exists check below then adds the shared line.
                    infoborrowItems = this.RemoveExpired(userBorrowKey, infoborrowItems, sharedBorrowFeature);
                    writeInfoborrowData |= infoborrowItems.Count != count;

                    //  See if the shared borrow is not in the infoborrow list already
                    if (!infoborrowItems.Exists(sharedBorrowFeature.IsSameFeature))
                    {
                        tracer.Trace("BorrowSync.PropagateSharedBorrows pushing borrow \"{0}\" to \"{1}\"", sharedBorrowFeature.Name, userBorrowKey.Name);

                        // This feature isn't represented in the list we're writing; write it
                        infoborrowItems.Add(sharedBorrowFeature.InfoborrowItem);
                        writeInfoborrowData |= valueIsNeededForSharing;
                        // Binary data is written before the infoborrow rewrite. If this write
                        // throws, the exception leaves the method and the user's infoborrow value
                        // is not rewritten.
                        WriteFeatureValueToRegistry(userBorrowKey, sharedBorrowFeature.Name, sharedBorrowFeature.FeatureValueData);

                        // A Borrower write failure is only traced; the copy stays in place without
                        // its marker, so later passes treat it as the user's own borrow.
                        if (!WriteBorrowerOfSharedFeatureToUser(userKey, sharedBorrowFeature.Name))
                        {
                            tracer.Trace("BorrowSync.PropagateSharedBorrows failed to write Borrower value for feature \"{0}\", user \"{1}\"", sharedBorrowFeature.Name, userKey);
                        }
                    }
                }

                //  Write the infoborrow value if we've done stuff
                if (writeInfoborrowData)
                {
                    // Built from the edited list alone rather than appended to the old bytes, so
                    // removed lines really disappear.
                    infoborrowData = AppendInfoborrowItemsToInfoborrowData(null, infoborrowItems);
                    WriteInfoborrowToRegistry(userBorrowKey, infoborrowData);
                }
            }
        }

        /// <summary>
        /// Each user is processed independently; an exception from one user's writes stops the loop
        /// for the remaining users.
        /// </summary>
        private void PropagateSharedBorrows(List<string> userKeys)
        {
            foreach (string userKey in userKeys)
            {
                PropagateSharedBorrows(userKey);
            }
        }

        /// <summary>
        /// The featureName argument is not used: the whole shared set is pushed to the given user
        /// under the lock.
        /// </summary>
        public void PropagateSharedBorrow(string userKey, string featureName)
        {
            lock (borrowSyncLock)
            {
                PropagateSharedBorrows(userKey);
            }
        }

        // Remove the shared borrows from the user's subkey
        private void RemoveAllSharedBorrowsFromUser(string userKey)
        {
            // Opened writable, so the FLEXlm Borrow key is created if absent; such a key has no
            // lines and nothing is removed.
            using (RegistryKey userBorrowKey = OpenBorrowSubKeyForUser(userKey, true))
            {
                if (userBorrowKey == null)
                {
                    return;
                }

                // Get all the infoborrow items that are ours ("Borrower" subkey is present), but where
                // the sharedBorrows collection doesn't have enty for them
                Set<InfoborrowItem> unfoundSharedBorrowItems = new Set<InfoborrowItem>();

                byte[] infoborrowData = ReadInfoborrowFromRegistry(userBorrowKey);
                if (infoborrowData == null)
                {
                    tracer.Trace("BorrowSync.RemoveAllSharedBorrowsFromUser couldn't read infoborrow from \"{0}\"; skipping", userBorrowKey.Name);
                    return;
                }

                // All lines are read because the survivors are written back, and lines of other
                // vendors must be preserved.
                List<InfoborrowItem> infoborrowItems = InfoborrowItemsFromData(infoborrowData, true);
                foreach (InfoborrowItem infoborrowItem in infoborrowItems)
                {
                    string borrower = this.ReadBorrowerOfSharedFeatureFromUser(userKey, infoborrowItem.FeatureName);
                    if (borrower != null)
                    {
                        // A marked line is dropped when its Borrower is a different disk VSN, or
                        // when sharedBorrows lacks its exact text. For example, a copy left from
                        // an earlier borrow of the same feature with other start values no longer
                        // matches and is removed.
                        if (!ThisComputerMatchesBorrower(borrower) || !sharedBorrows.Contains(infoborrowItem))
                        {
                            unfoundSharedBorrowItems.Add(infoborrowItem);
                        }
                    }
                }

                // For all the unfoundSharedBorrowItems items, delete the feature subkey and the infoborrow subkey
                if (unfoundSharedBorrowItems.Count > 0)
                {
                    foreach (InfoborrowItem loopInfoborrowItem in unfoundSharedBorrowItems)
                    {
                        // Each removal also deletes the binary value and the feature's FTA Borrow
                        // subtree, so no Borrower marker remains to mislead later passes.
                        infoborrowItems.Remove(loopInfoborrowItem);

                        RemoveFeatureValueFromRegistry(userBorrowKey, loopInfoborrowItem.FeatureName);
                        RemoveSharedFeatureForUser(userKey, loopInfoborrowItem.FeatureName);

                        tracer.Trace("BorrowSync.RemoveAllSharedBorrowsFromUser removing {0} from user {1}", loopInfoborrowItem.FeatureName, userKey);
                    }

                    // Rewritten only when at least one line was removed, so a hive without stale
                    // copies is left untouched.
                    infoborrowData = AppendInfoborrowItemsToInfoborrowData(null, infoborrowItems);
                    WriteInfoborrowToRegistry(userBorrowKey, infoborrowData);
                }
            }
        }

        /// <summary>
        /// Removes one feature's copy from a user only when that user holds a Borrower marker for
        /// it; a user's own borrow of the same name, without a marker, is kept.
        /// </summary>
        private void RemoveSharedBorrowFromUser(string userKey, string featureName)
        {
            using (RegistryKey userBorrowKey = OpenBorrowSubKeyForUser(userKey, true))
            {
                if (userBorrowKey == null)
                {
                    return;
                }

                byte[] infoborrowData = ReadInfoborrowFromRegistry(userBorrowKey);
                if (infoborrowData == null)
                {
                    tracer.Trace("BorrowSync.RemoveSharedBorrowFromUser couldn't read infoborrow from \"{0}\"; skipping", userBorrowKey.Name);
                    return;
                }

                List<InfoborrowItem> infoborrowItems = InfoborrowItemsFromData(infoborrowData, true);

                InfoborrowItem infoborrowItem = infoborrowItems.Find(item => string.Compare(item.FeatureName, featureName, true) == 0);
                if (infoborrowItem == null)
                {
                    return;
                }

                // The Borrower check comes after the line lookup, so a user with no matching line
                // returns before the FTA key is read.
                string borrower = this.ReadBorrowerOfSharedFeatureFromUser(userKey, infoborrowItem.FeatureName);
                if (borrower == null)
                {
                    return;
                }

                // Only the first matching line is removed, then the value is rebuilt from the
                // remaining lines.
                infoborrowItems.Remove(infoborrowItem);

                RemoveFeatureValueFromRegistry(userBorrowKey, infoborrowItem.FeatureName);
                RemoveSharedFeatureForUser(userKey, infoborrowItem.FeatureName);
                tracer.Trace("BorrowSync.RemoveSharedBorrowFromUser removing {0} from user {1}", infoborrowItem.FeatureName, userKey);

                infoborrowData = AppendInfoborrowItemsToInfoborrowData(null, infoborrowItems);
                WriteInfoborrowToRegistry(userBorrowKey, infoborrowData);
            }
        }

        private void RemoveSharedBorrowFromAllUsers(string featureName)
        {
            // Iterates userList.All() rather than AllExcept, so whatever keys All() returns are
            // processed, each subject to the Borrower check in RemoveSharedBorrowFromUser.
            foreach (string userKey in userList.All())
            {
                RemoveSharedBorrowFromUser(userKey, featureName);
            }
        }

        /// <summary>
        /// Arms the one-shot timer for the earliest expiry of any non-system user's own borrow, or
        /// stops it when there is none. The caller must hold borrowSyncLock.
        /// </summary>
        private void StartExpirationTimerIfNeeded()
        {
            DateTime now = DateTime.UtcNow;
            DateTime? nextExpiration = NextExpirationOfLonelyBorrow();

            // If the next expiration exists, set the timer to fire in that much time
            if (nextExpiration != null)
            {
                // The candidate expiry came from a borrow that was not yet expired, so the
                // interval is the time left until it ends.
                TimeSpan tickInterval = (TimeSpan)(nextExpiration.Value - now);
                // Intervals beyond Int32.MaxValue - 3 milliseconds, about 24.8 days, are clamped.
                // When a clamped timer fires early, the callback simply rescans and re-arms.
                if (tickInterval.TotalMilliseconds > Int32.MaxValue - 3)
                {
                    tickInterval = new TimeSpan(0, 0, 0, 0, Int32.MaxValue - 3);
                }

                tracer.Trace("BorrowSync.StartExpirationTimerIfNeeded setting lonely borrow expiration timer to fire at {0}, {1}", (now + tickInterval).ToShortDateString(), (now + tickInterval).ToLongTimeString());

                // A period of -1 millisecond makes the timer fire once; OnLonelyBorrowExpiration
                // re-arms it after every run.
                TimeSpan period = new TimeSpan(0, 0, 0, 0, -1);
                // The existing timer is reused through Change rather than recreated;
                // StopExpirationTimer resets the field to null so that a later call creates a new
                // one.
                if (expirationTimer == null)
                {
                    TimerCallback cb = new TimerCallback(OnLonelyBorrowExpiration);
                    expirationTimer = new System.Threading.Timer(cb, null, tickInterval, period);
                }
                else
                {
                    expirationTimer.Change(tickInterval, period);
                }
            }
            else
            {
                StopExpirationTimer();
            }
        }

        private void StopExpirationTimer()
        {
            if (expirationTimer != null)
            {
                tracer.Trace("BorrowSync.StopExpirationTimer stopping and disposing expiration timer");
                // The timer is disabled before Dispose, and the field is cleared so
                // StartExpirationTimerIfNeeded knows to build a new one.
                expirationTimer.Change(Timeout.Infinite, Timeout.Infinite);
                expirationTimer.Dispose();
                expirationTimer = null;
            }
        }

        /// <summary>
        /// Returns the earliest expiry among one user's own unexpired "flexsvr+++" borrows,
        /// skipping copies that carry a Borrower marker. Lines whose expiration could not be parsed
        /// are also skipped. For example, lines ending 10 hours and 3 hours from now give the
        /// 3-hour one. Returns null when the key, the value or any qualifying line is missing.
        /// </summary>
        private DateTime? NextExpirationOfLonelyBorrowForUser(string userKey)
        {
            DateTime? expiration = null;

            using (RegistryKey userBorrowKey = OpenBorrowSubKeyForUser(userKey, false))
            {
                if (userBorrowKey == null)
                {
                    return null;
                }

                // Find all items that aren't expired
                byte[] infoborrowData = ReadInfoborrowFromRegistry(userBorrowKey);
                if (infoborrowData == null)
                {
                    return null;
                }

                List<InfoborrowItem> infoborrowItems = InfoborrowItemsFromData(infoborrowData, false);
                if (infoborrowItems == null)
                {
                    return null;
                }

                foreach (InfoborrowItem item in infoborrowItems)
                {
                    // A non-empty Borrower marks a copy whose expiry follows the system borrow, so
                    // only unmarked lines, the user's own borrows, drive the timer.
                    if (!item.IsExpired && string.IsNullOrEmpty(this.ReadBorrowerOfSharedFeatureFromUser(userKey, item.FeatureName)))
                    {
                        DateTime? itemExpiration = item.Expiration;
                        if (itemExpiration != null)
                        {
                            // The first qualifying expiry seeds the minimum; later ones replace it
                            // only when earlier.
                            if (!expiration.HasValue)
                            {
                                expiration = item.Expiration;
                            }
                            else if (itemExpiration < expiration)
                            {
                                expiration = item.Expiration;
                            }
                        }
                    }
                }
            }

            return expiration;
        }

        /// <summary>
        /// Takes the minimum of the per-user minimums across every non-system user; the system hive
        /// is not scanned.
        /// </summary>
        private DateTime? NextExpirationOfLonelyBorrow()
        {
            DateTime? expiration = null;

            foreach (string userKey in userList.AllExcept(SystemUserKey))
            {
                DateTime? userExpiration = NextExpirationOfLonelyBorrowForUser(userKey);
                if (userExpiration != null)
                {
                    if (!expiration.HasValue)
                    {
                        expiration = userExpiration;
                    }
                    else if (userExpiration < expiration)
                    {
                        expiration = userExpiration;
                    }
                }
            }

            return expiration;
        }

        // After the expiration timer fires, call PropagateSharedBorrows (which expires and removes old
        // borrows) and resets the timer.
        private void OnLonelyBorrowExpiration(object state)
        {
            // Runs on a thread-pool thread, so it takes the same lock as the public entry points
            // before touching the registry or the timer.
            lock (borrowSyncLock)
            {
                List<string> userKeys = userList.AllExcept(SystemUserKey);
                PropagateSharedBorrows(userKeys);
                StartExpirationTimerIfNeeded();
            }
        }

        // Like the name says, convert the "infoborrow" binary value into lines of strings that name
        // features with their expirations.
        public List<string> InfoborrowLinesFromData(byte[] binaryValue, bool returnAll)
        {
            // Decodes as UTF-8 and splits on '\n', dropping empty pieces. An empty array yields an
            // empty list, and a single zero placeholder byte decodes to a one-character line that
            // the length check drops.
            string[] infoborrowItems = Encoding.UTF8.GetString(binaryValue).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> infoborrowLines = new List<string>();
            foreach (var infoborrowItem in infoborrowItems)
            {
                // Skip lines too short to be feature entries
                if (infoborrowItem.Length >= 16)
                {
                    // With returnAll false, only lines beginning "flexsvr+++" are kept; callers
                    // that write the list back pass true so other lines are preserved.
                    if (returnAll || infoborrowItem.StartsWith("flexsvr+++"))
                    {
                        infoborrowLines.Add(infoborrowItem);
                    }
                }
            }

            return infoborrowLines;
        }

        // Convert an "infoborrow" serialized binary value into a list of InfoborrowItem instances
        private List<InfoborrowItem> InfoborrowItemsFromData(byte[] binaryValue, bool returnAll)
        {
            // Never returns null: an empty or filtered-out value produces an empty list.
            List<string> infoborrowItems = InfoborrowLinesFromData(binaryValue, returnAll);
            List<InfoborrowItem> items = new List<InfoborrowItem>();

            foreach (var infoborrowItem in infoborrowItems)
            {
                items.Add(new InfoborrowItem(infoborrowItem));
            }

            return items;
        }

        // Convert a list of InfoborrowItems objects into an infoborrow binary value, appending to an
        // existing value if passed, restoring syntax along the way
        byte[] AppendInfoborrowItemsToInfoborrowData(byte[] infoborrowData, IEnumerable<InfoborrowItem> infoborrowItems)
        {
            // A null input becomes a single zero byte, which is also the result when no items are
            // supplied.
            if (infoborrowData == null)
            {
                infoborrowData = new byte[1];
                infoborrowData[0] = (byte)0;
            }

            List<byte> modifiedData = new List<byte>(infoborrowData);
            foreach (InfoborrowItem infoborrowItem in infoborrowItems)
            {
                // Replace the placeholder data with the first item, otherwise append with a delimiter
                if (modifiedData.Count < 2)
                {
                    modifiedData = new List<byte>(Encoding.UTF8.GetBytes(infoborrowItem.Text));
                }
                else
                {
                    // A newline is added before an appended item only when the existing bytes do
                    // not already end with one, so lines are never separated by blank entries.
                    if (modifiedData[modifiedData.Count - 1] != '\n')
                    {
                        modifiedData.Add((byte)'\n');
                    }

                    modifiedData.AddRange(Encoding.UTF8.GetBytes(infoborrowItem.Text));
                }

                // Terminate each item
                modifiedData.Add((byte)'\n');
            }

            return modifiedData.ToArray();
        }

        // Given a registry key, a list of infoborrow items, and a particular FactoryTalk feature, remove
        // all expired borrows for that feature from the key's registry (as well as the list of infoborrow items),
        // returning the new list of infoborrow items.
        private List<InfoborrowItem> RemoveExpired(RegistryKey key, List<InfoborrowItem> infoborrowItems, Feature feature)
        {
            List<InfoborrowItem> nonExpiredInfoborrowItems = new List<InfoborrowItem>();
            foreach (InfoborrowItem infoborrowItem in infoborrowItems)
            {
                // A line is dropped only when all three conditions hold: it has the "flexsvr+++"
                // prefix, its parsed expiry has passed, and its name matches the feature ignoring
                // case. Any other line, including an expired one for a different feature, is kept.
                if (infoborrowItem.IsFenlevioFeature && infoborrowItem.IsExpired && feature.IsSameFeature(infoborrowItem))
                {
                    tracer.Trace("BorrowSync.RemoveExpired removing expired feature \"{0}\" from \"{1}\"", infoborrowItem.FeatureName, key.Name);
                    this.RemoveFeatureValueFromRegistry(key, infoborrowItem.FeatureName);
                }
                else
                {
                    nonExpiredInfoborrowItems.Add(infoborrowItem);
                }
            }

            return nonExpiredInfoborrowItems;
        }

        // Remove the binary borrow data value of the feature with the given name
        private void RemoveFeatureValueFromRegistry(RegistryKey key, string featureName)
        {
            // Failures, including a value that does not exist, are traced and swallowed, so
            // callers may call this unconditionally.
            try
            {
                key.DeleteValue(FeatureValueNameFromFeatureName(featureName));
            }
            catch (Exception e)
            {
                tracer.Trace("BorrowSync.RemoveFeatureValueFromRegistry exception removing value for \"{0}\": \"{1}\"", featureName, e.Message);
            }
        }

        /// <summary>
        /// A null Borrower never matches; otherwise the comparison with DiskVSN ignores case.
        /// </summary>
        private bool ThisComputerMatchesBorrower(string borrower)
        {
            if (borrower == null)
            {
                return false;
            }

            // DiskVSN is queried on every call rather than cached.
            return string.Compare(borrower, crutch.DiskVSN(), true) == 0;
        }

        /// <summary>
        /// Both modes address HKEY_USERS\{userKey}\Software\FLEXlm License Manager\Borrow. Read
        /// mode returns null when the key is missing; write mode creates it.
        /// </summary>
        private RegistryKey OpenBorrowSubKeyForUser(string userKey, bool writable)
        {
            string subKey = string.Format(@"{0}\Software\FLEXlm License Manager\Borrow", userKey);
            if (writable)
            {
                return Registry.Users.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            else
            {
                return Registry.Users.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadSubTree);
            }
        }

        /// <summary>
        /// Addresses the per-feature key under the user's FactoryTalk Activation Borrow key, where
        /// the Borrower marker lives. Write mode creates the key and any missing parents.
        /// </summary>
        private RegistryKey OpenFTABorrowSubkeyForUser(string userKey, string featureName, bool writable)
        {
            string subKey = string.Format("{0}\\Software\\Fenlevio Software\\FactoryTalk Activation\\Borrow\\{1}", userKey, featureName);

            if (writable)
            {
                return Registry.Users.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            else
            {
                return Registry.Users.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadSubTree);
            }
        }

        /// <summary>
        /// Returns true only when the feature's subtree was deleted. If the parent key is absent or
        /// the delete throws, the exception is swallowed and false is returned.
        /// </summary>
        private bool RemoveSharedFeatureForUser(string userKey, string featureName)
        {
            bool unhealthy = false;

            try
            {
                string subKey = string.Format(@"{0}\Software\Fenlevio Software\FactoryTalk Activation\Borrow", userKey);
                using (RegistryKey borrowKey = Registry.Users.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    // Deleting the whole subtree removes the Borrower marker together with
                    // anything else stored for the feature.
                    borrowKey.DeleteSubKeyTree(featureName);
                    unhealthy = true;
                }
            }
            catch
            {
            }

            return unhealthy;
        }

        /// <summary>
        /// Returns null when the feature key or its Borrower value is missing, when the value is
        /// not a string, or when any registry error occurs.
        /// </summary>
        private string ReadBorrowerOfSharedFeatureFromUser(string userKey, string featureName)
        {
            try
            {
                using (RegistryKey featureKey = OpenFTABorrowSubkeyForUser(userKey, featureName, false))
                {
                    if (featureKey == null)
                    {
                        return null;
                    }

                    return featureKey.GetValue(BorrowerValueName) as string;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true only after the Borrower value has been set. An empty DiskVSN returns false
        /// after the feature key has already been created; any exception also yields false.
        /// </summary>
        private bool WriteBorrowerOfSharedFeatureToUser(string userKey, string featureName)
        {
            bool unhealthy = false;

            try
            {
                using (RegistryKey featureKey = OpenFTABorrowSubkeyForUser(userKey, featureName, true))
                {
                    string diskVSN = crutch.DiskVSN();
                    // Writing an empty VSN would make the marker useless for the matching in
                    // ThisComputerMatchesBorrower, so nothing is written.
                    if (string.IsNullOrEmpty(diskVSN))
                    {
                        return false;
                    }

                    featureKey.SetValue(BorrowerValueName, diskVSN);
                    unhealthy = true;
                }
            }
            catch
            {
            }

            return unhealthy;
        }

        // Read the raw binary keyname "infoborrow" value from the given registry key
        private byte[] ReadInfoborrowFromRegistry(RegistryKey key)
        {
            try
            {
                byte[] data = key.GetValue(ValueNameInfoborrow) as byte[];
                if (data == null)
                {
                    // A missing value, or one that is not binary, becomes an empty array. Callers
                    // can then tell "no borrows" from a read failure, which alone returns null.
                    data = new byte[0];
                }

                return data;
            }
            catch (Exception e)
            {
                // Read failures are reported as null, which callers treat as a reason to skip the
                // hive.
                tracer.Trace("BorrowSync.ReadInfoborrowFromRegistry exception retrieving infoborrow data for \"{0}\": \"{1}\"", key.Name, e.Message);
                return null;
            }
        }

        // Write the raw binary keyname "infoborrow" value to the given registry key
        private void WriteInfoborrowToRegistry(RegistryKey key, byte[] data)
        {
            try
            {
                // Always written as REG_BINARY, matching the byte[] form that
                // ReadInfoborrowFromRegistry accepts.
                key.SetValue(BorrowSync.ValueNameInfoborrow, data, RegistryValueKind.Binary);
            }
            catch (Exception e)
            {
                tracer.Trace("BorrowSync.WriteInfoborrowToRegistry exception writing infoborrow data for \"{0}\": \"{1}\"", key.Name, e.Message);
                // Write failures are rethrown with the key name and the original exception as
                // inner, so callers abort rather than continue with a half-updated hive.
                throw new Exception(string.Format("Failure writing infoborrow data for \"{0}\"", key.Name), e);
            }
        }

        // Return the value name of the binary license borrow data associated with a particular feature
        private string FeatureValueNameFromFeatureName(string featureName)
        {
            // The value name is the fixed prefix followed by the feature name, so feature PMA7000
            // maps to "borrow-d9d7d17a-PMA7000".
            return string.Format("borrow-d9d7d17a-{0}", featureName);
        }

        // Read the binary license borrow data associated with a particular feature
        private byte[] ReadFeatureValueFromRegistry(RegistryKey key, string featureName)
        {
            try
            {
                // Returns null when the value is missing or not binary, and also after a traced
                // read error.
                return key.GetValue(FeatureValueNameFromFeatureName(featureName)) as byte[];
            }
            catch (Exception e)
            {
                tracer.Trace("BorrowSync.ReadFeatureValueFromRegistry exception retrieving data for \"{0}\": \"{1}\"", key.Name, e.Message);
                return null;
            }
        }

        // Write the binary license borrow data associated with a particular feature
        private void WriteFeatureValueToRegistry(RegistryKey key, string featureName, byte[] featureData)
        {
            try
            {
                // Stored as REG_BINARY so that ReadFeatureValueFromRegistry, which expects byte[],
                // can read it back.
                key.SetValue(FeatureValueNameFromFeatureName(featureName), featureData, RegistryValueKind.Binary);
            }
            catch (Exception e)
            {
                tracer.Trace("BorrowSync.WriteFeatureValueToRegistry exception writing infoborrow data for \"{0}\": \"{1}\"", key.Name, e.Message);
                throw new Exception(string.Format("Failure writing feature value data for \"{0}\"", key.Name), e);
            }
        }

        /// <summary>
        /// Addresses the FactoryTalk Activation Borrow key under HKEY_LOCAL_MACHINE rather than a
        /// user hive; write mode creates it when missing.
        /// </summary>
        private RegistryKey OpenSharedBorrowsSubKey(bool writable)
        {
            string subKey = @"Software\Fenlevio Software\FactoryTalk Activation\Borrow";

            if (writable)
            {
                return Registry.LocalMachine.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            else
            {
                return Registry.LocalMachine.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadSubTree);
            }
        }
    }
}
