/*
 * Exposes a parameter-class value holding a read-only list of 16-bit entries, registered with its
 * owner under the path "DatalinksFromNet". Each value is wrapped in a Datum with an empty display
 * string, and the default is an empty list stamped DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Parameters
{
    class DpiDatalinksFromNetValue : BasicChangingData<ReadOnlyCollection<UInt16>, IDpiParametersClass>, IDpiDatalinksFromNetValue
    {
        public const string PathName = "DatalinksFromNet";
        
        public DpiDatalinksFromNetValue(IDpiParametersClass owner)
            : base(owner, PathName)
        { }

        /// <summary>
        /// An empty string is passed as the text form, so a Datum built here carries no display
        /// text for the list.
        /// </summary>
        public override Datum<ReadOnlyCollection<UInt16>> GetData(ReadOnlyCollection<UInt16> value, DateTime utcTimeStamp)
        {
            return new Datum<ReadOnlyCollection<UInt16>>(value, string.Empty, utcTimeStamp);
        }

        public override string Description
        {
            get { return Properties.Resources.DatalinksFromNet_Desc; }
        }

        public override Datum<ReadOnlyCollection<UInt16>> Default
        {
            get 
            {
                // A new empty list is built on each read, so no default instance is shared between
                // callers.
                ReadOnlyCollection<UInt16> value = new ReadOnlyCollection<UInt16>(new List<UInt16>());
                return GetData(value, DateTime.MinValue);
            }
        }
    }
}
