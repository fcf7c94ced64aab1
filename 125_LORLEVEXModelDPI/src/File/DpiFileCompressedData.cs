/*
 * Holds a file item's compressed content as a read-only stream value in the changing-data model.
 * It keeps the owning file item and a description, passes the manager and path ID to
 * BasicChangingData, and builds datums that carry a stream and a timestamp but no display text.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using System.IO;

namespace LORLEVEX.Model.DPI.File
{
    /// <summary>
    /// Access to the compressed data of a file.
    /// </summary>
    public class DpiFileCompressedData : BasicChangingData<ReadOnlyStream, IDpiFileClass>, IDpiFileCompressedData
    {
        //====================================================================
        private IDpiFileItem m_owner;
        private string m_description;

        //====================================================================
        public DpiFileCompressedData(IDpiFileItem owner, String pathID, string description)
            : base(owner.Manager, pathID)
        {
            m_owner = owner;
            m_description = description;
        }

        //====================================================================
        /// <summary>
        /// Default datum for this data item type.
        /// </summary>
        /// <value>The data.</value>
        public override Datum<ReadOnlyStream> Default
        {
            // The default is an empty stream, Stream.Null wrapped read-only, stamped with
            // DateTime.MinValue so it carries no real read time.
            get { return this.GetData(Stream.Null.AsReadOnly(), DateTime.MinValue); }
        }

        //====================================================================
        /// <summary>
        /// Description of this data item.
        /// </summary>
        /// <value>The description.</value>
        public override string Description
        {
            get { return m_description; }
        }

        //====================================================================
        public IDpiFileItem Owner
        {
            get { return m_owner; }
        }

        //====================================================================
        public override Datum<ReadOnlyStream> GetData(ReadOnlyStream value, DateTime utcTimeStamp)
        {
            // Stream content has no text form, so every datum gets an empty string as its text.
            return new Datum<ReadOnlyStream>(value, String.Empty, utcTimeStamp);
        }
    }
}
