// Stand-in for the activation core library (TorvaZa.FactoryTalk.FTACore), the client of the licence
// runtimes (FlexNet, CodeMeter) and of the activation web service, which is not in this tree. Its
// types hold only the members that the activation tools call, written from those callers. No
// licence runtime is behind it: it finds no activation, binding, feature or server, and every
// licence operation is refused; web-service calls go to the web service stand-in, which refuses
// every serial number.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TorvaZa.FactoryTalk.FTACommon;

namespace TorvaZa.FactoryTalk.FTACore
{
    /// <summary>
    /// Who a FlexNet feature was borrowed for.
    /// </summary>
    public enum BorrowContext
    {
        None,
        User,
        Machine,
    }

    /// <summary>
    /// State of a licence server.
    /// </summary>
    public enum ServerStatus
    {
        Unknown,
        NotInstalled,
        Stopped,
        Running,
    }

    /// <summary>
    /// How a found licence file is taken into the activation folder.
    /// </summary>
    public enum MoveStrategy
    {
        Move,
        Copy,
        Import,
    }

    /// <summary>
    /// A licensed feature that a licence server or this computer offers.
    /// </summary>
    public class FeatureInfo : ICustomSort<FeatureInfo, FeatureInfo.SortOrder>
    {
        public enum SortOrder
        {
            Name,
            Version,
            Expiry,
            Server,
        }

        public enum Technology
        {
            FlexNet,
            CodeMeter,
        }

        public string FeatureName { get; set; }
        public string Version { get; set; }
        public string Server { get; set; }
        public int AvailableCount { get; set; }
        public int MaxBorrowHours { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public bool IsBorrowable { get; set; }
        public bool IsBorrowed { get; set; }
        public bool IsNodeLocked { get; set; }
        public bool IsServedRemotely { get; set; }
        public BorrowContext BorrowContext { get; set; }
        /// <summary>
        /// Name of the feature this one is part of; empty for a feature of its own.
        /// </summary>
        public string ParentFeatureName { get; set; }

        public virtual Technology UnderlyingTechnology { get { return Technology.FlexNet; } }

        public double VersionAsDouble
        {
            get
            {
                double value;
                return double.TryParse(this.Version, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0.0;
            }
        }

        public bool IsExpired
        {
            get { return this.ExpiryDate.HasValue && this.ExpiryDate.Value.Date < DateTime.Today; }
        }

        public bool IsSubFeature()
        {
            return !string.IsNullOrEmpty(this.ParentFeatureName);
        }

        /// <summary>
        /// Key that tells the borrows of one run apart: technology, name and server.
        /// </summary>
        public virtual string KeyForBorrow
        {
            get { return string.Format("{0}|{1}|{2}", this.UnderlyingTechnology, (this.FeatureName ?? string.Empty).ToLowerInvariant(), this.Server); }
        }

        /// <summary>
        /// Two entries stand for the same borrowable feature when their borrow keys match.
        /// </summary>
        public bool EqualForBorrow(FeatureInfo other)
        {
            return other != null && other.KeyForBorrow == this.KeyForBorrow;
        }

        public bool ComesBefore(FeatureInfo item, SortOrder sortOrder)
        {
            switch (sortOrder)
            {
                case SortOrder.Version:
                    return this.VersionAsDouble < item.VersionAsDouble;
                case SortOrder.Expiry:
                    return (this.ExpiryDate ?? DateTime.MaxValue) < (item.ExpiryDate ?? DateTime.MaxValue);
                case SortOrder.Server:
                    return string.Compare(this.Server, item.Server, StringComparison.OrdinalIgnoreCase) < 0;
                default:
                    return string.Compare(this.FeatureName, item.FeatureName, StringComparison.OrdinalIgnoreCase) < 0;
            }
        }
    }

    /// <summary>
    /// A CodeMeter feature: it is borrowed from a source container to a destination.
    /// </summary>
    public class FeatureInfoCm : FeatureInfo
    {
        public BindingInfo Source { get; set; }
        public BindingInfo SelectedDestination { get; set; }
        public DateTime? BorrowEndTime { get; set; }

        public override Technology UnderlyingTechnology { get { return Technology.CodeMeter; } }

        public override string KeyForBorrow
        {
            get { return base.KeyForBorrow + "|" + (this.Source == null ? string.Empty : this.Source.HostID); }
        }
    }

    /// <summary>
    /// One user or host holding a concurrent feature.
    /// </summary>
    public class ConcurrentFeatureDetail
    {
        public string User { get; set; }
        public string Host { get; set; }
        public DateTime? Since { get; set; }
    }

    public class BorrowParameters
    {
        public BorrowParameters(TimeSpan duration)
        {
            this.Duration = duration;
        }

        public TimeSpan Duration { get; private set; }
    }

    public class BorrowEventArgs : EventArgs
    {
        public BorrowEventArgs(string featureName, string keyForBorrow, Exception error, bool cancelled)
        {
            this.FeatureName = featureName;
            this.KeyForBorrow = keyForBorrow;
            this.Error = error;
            this.Cancelled = cancelled;
        }

        public string FeatureName { get; private set; }
        public string KeyForBorrow { get; private set; }
        public Exception Error { get; private set; }
        public bool Cancelled { get; private set; }
    }

    public class ReturnEventArgs : EventArgs
    {
        public ReturnEventArgs(FeatureInfo feature, Exception error, bool cancelled)
        {
            this.FeatureName = feature == null ? string.Empty : feature.FeatureName;
            this.Error = error;
            this.Cancelled = cancelled;
            if (feature != null)
            {
                this.UnderlyingTechnology = feature.UnderlyingTechnology;
                this.IsUserContext = feature.BorrowContext == BorrowContext.User;
                FeatureInfoCm asCm = feature as FeatureInfoCm;
                if (asCm != null)
                {
                    this.Source = asCm.Source;
                    this.Destination = asCm.SelectedDestination;
                    this.BorrowExpiration = asCm.BorrowEndTime;
                }
            }
        }

        public string FeatureName { get; private set; }
        public Exception Error { get; private set; }
        public bool Cancelled { get; private set; }
        public FeatureInfo.Technology UnderlyingTechnology { get; private set; }
        public bool IsUserContext { get; private set; }
        public BindingInfo Source { get; private set; }
        public BindingInfo Destination { get; private set; }
        public DateTime? BorrowExpiration { get; private set; }
    }

    /// <summary>
    /// A batch of features found while the feature list is refreshed.
    /// </summary>
    public class FeatureEventArgs : ProgressChangedEventArgs
    {
        public FeatureEventArgs(List<FeatureInfo> features, int progressPercentage)
            : base(progressPercentage, null)
        {
            this.Features = features;
        }

        public List<FeatureInfo> Features { get; private set; }
    }

    public class RefreshFeatureListCompletedEventArgs : AsyncCompletedEventArgs
    {
        public RefreshFeatureListCompletedEventArgs(Exception error, bool cancelled)
            : base(error, cancelled, null)
        {
        }
    }

    public class ServerStatusEventArgs : EventArgs
    {
        public ServerStatusEventArgs(string serverName, ServerStatus status)
        {
            this.ServerName = serverName;
            this.Status = status;
        }

        public string ServerName { get; private set; }
        public ServerStatus Status { get; private set; }
    }
}
