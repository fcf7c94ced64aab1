/*
 * Holds parsed license data in plain in-memory objects: one LicenseItem per parsed line, a
 * LicensePile collecting them, and error records for the parse and mangler stages, each tagged
 * with a value from its enum. Nothing here reads or writes files. Callers fill the objects through
 * property setters, which trim every string on the way in. The copy constructors let a whole pile
 * or a single error be duplicated, so callers can change the copy without touching the original.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TorvaZa.FactoryTalk.FTAParseHelper
{
    public class LicenseItem
    {
        /// <summary>
        /// Tags the kind of line an item came from; Unknown is last, so it is not the default.
        /// </summary>
        public enum ParsedLineType
        {
            Feature,
            Increment,
            Upgrade,
            Package,
            Unknown
        };

        private string _feature;
        private string _serial;
        private string _hostid;
        private string _version;
        private string _expiryDate;
        private string _vendorDaemon;
        private string _productName;
        private string _options;
        private string _filePath;
        private string _upgradedVersion;
        private string _getRawLine;
        private string _server1;
        private string _server2;
        private string _server3;
        private string _hostid1;
        private string _hostid2;
        private string _hostid3;
        private string _port1;
        private string _port2;
        private string _port3;
        private int _quantity;
        private string _issuer;
        private string _components;
        private string _uniqueID;
        private string _startDate;
        private uint _borrowHours;
        private bool _borrowOk;
        private bool _terminalServerOk;
        /// <summary>
        /// Left unset, this field reads as Feature, the enum's first value (0), not Unknown.
        /// </summary>
        private ParsedLineType _lineType;

        /// <summary>
        /// Copies fields directly rather than through the setters, so null strings carry over
        /// without the NullReferenceException that Trim would raise, and values are not trimmed
        /// twice. The strings are immutable, so sharing them leaves the two items independent.
        /// </summary>
        public LicenseItem(LicenseItem item)
        {
            _feature = item._feature;
            _serial = item._serial;
            _hostid = item._hostid;
            _version = item._version;
            _expiryDate = item._expiryDate;
            _vendorDaemon = item._vendorDaemon;
            _productName = item._productName;
            _options = item._options;
            _filePath = item._filePath;
            _upgradedVersion = item._upgradedVersion;
            _getRawLine = item._getRawLine;
            _server1 = item._server1;
            _server2 = item._server2;
            _server3 = item._server3;
            _hostid1 = item._hostid1;
            _hostid2 = item._hostid2;
            _hostid3 = item._hostid3;
            _port1 = item._port1;
            _port2 = item._port2;
            _port3 = item._port3;
            _quantity = item._quantity;
            _lineType = item._lineType;
            _issuer = item._issuer;
            _components = item._components;
            _uniqueID = item._uniqueID;
            _startDate = item._startDate;
            _borrowHours = item._borrowHours;
            _borrowOk = item._borrowOk;
            _terminalServerOk = item._terminalServerOk;
        }

        /// <summary>
        /// Every string starts as null, Quantity and BorrowHours start at 0, and both flags start
        /// false until a setter runs.
        /// </summary>
        public LicenseItem()
        {
        }

        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        public string Feature
        {
            get { return _feature; }
            // Trim strips surrounding whitespace, such as a trailing space or CR from a file line;
            // assigning null throws NullReferenceException here and in every other trimming
            // setter.
            set { _feature = value.Trim(); }
        }

        public string Serial
        {
            get { return _serial; }
            set { _serial = value.Trim(); }
        }

        public string HostID
        {
            get { return _hostid; }
            set { _hostid = value.Trim(); }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value.Trim(); }
        }

        public string ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value.Trim(); }
        }

        public string VendorDaemon
        {
            get { return _vendorDaemon; }
            set { _vendorDaemon = value.Trim(); }
        }

        public string ProductName
        {
            get { return _productName; }
            set { _productName = value.Trim(); }
        }

        public string Options
        {
            get { return _options; }
            set { _options = value.Trim(); }
        }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value.Trim(); }
        }

        public string UpgradedVersion
        {
            get { return _upgradedVersion; }
            set { _upgradedVersion = value.Trim(); }
        }

        public string GetRawLine
        {
            get { return _getRawLine; }
            // The raw line is trimmed too, so it keeps no leading indentation or trailing
            // whitespace.
            set { _getRawLine = value.Trim(); }
        }

        public string Server1
        {
            get { return _server1; }
            set { _server1 = value.Trim(); }
        }

        public string Server2
        {
            get { return _server2; }
            set { _server2 = value.Trim(); }
        }

        public string Server3
        {
            get { return _server3; }
            set { _server3 = value.Trim(); }
        }

        public string HostID1
        {
            get { return _hostid1; }
            set { _hostid1 = value.Trim(); }
        }

        public string HostID2
        {
            get { return _hostid2; }
            set { _hostid2 = value.Trim(); }
        }

        public string HostID3
        {
            get { return _hostid3; }
            set { _hostid3 = value.Trim(); }
        }

        public string Port1
        {
            get { return _port1; }
            set { _port1 = value.Trim(); }
        }

        public string Port2
        {
            get { return _port2; }
            set { _port2 = value.Trim(); }
        }

        public string Port3
        {
            get { return _port3; }
            set { _port3 = value.Trim(); }
        }

        /// <summary>
        /// No trimming or validation; any enum value, including an undefined cast, is stored as
        /// given.
        /// </summary>
        public ParsedLineType LineType
        {
            get { return _lineType; }
            set { _lineType = value; }
        }

        public string Issuer
        {
            get { return _issuer; }
            set { _issuer = value.Trim(); }
        }

        public string Components
        {
            get { return _components; }
            set { _components = value.Trim(); }
        }

        public string UniqueID
        {
            get { return _uniqueID; }
            set { _uniqueID = value.Trim(); }
        }

        public string StartDate
        {
            get { return _startDate; }
            set { _startDate = value.Trim(); }
        }

        /// <summary>
        /// Unsigned, so negative borrow periods cannot be stored; callers must convert parsed text
        /// themselves.
        /// </summary>
        public uint BorrowHours
        {
            get { return _borrowHours; }
            set { _borrowHours = value; }
        }

        public bool IsBorrowOk
        {
            get { return _borrowOk; }
            set { _borrowOk = value; }
        }

        public bool IsTerminalServerOk
        {
            get { return _terminalServerOk; }
            set { _terminalServerOk = value; }
        }
    }

    /// <summary>
    /// Exposes only the non-generic IEnumerable, so foreach loops over a pile must cast each
    /// element to LicenseItem.
    /// </summary>
    public class LicensePile : IEnumerable
    {
        private List<LicenseItem> _items = new List<LicenseItem>();

        /// <summary>
        /// Builds a deep copy: each item is cloned through the LicenseItem copy constructor, so
        /// editing an item in the new pile leaves the source unchanged. A null entry in the source
        /// would throw when its fields are read.
        /// </summary>
        public LicensePile(LicensePile pile)
        {
            foreach (LicenseItem item in pile)
            {
                LicenseItem newitem = new LicenseItem(item);
                Add(newitem);
            }
        }

        public LicensePile()
        {
        }

        /// <summary>
        /// Accepts duplicates and null; the same instance added twice appears twice.
        /// </summary>
        public void Add(LicenseItem item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// LicenseItem does not override Equals, so this removes only the first entry that is the
        /// same instance; an equal-looking copy is not matched, and a missing item is silently
        /// ignored.
        /// </summary>
        public void Remove(LicenseItem item)
        {
            _items.Remove(item);
        }

        /// <summary>
        /// Returns the live backing list, not a copy, so adds or removes through it change the pile
        /// directly.
        /// </summary>
        public List<LicenseItem> Items
        {
            get { return _items; }
        }

        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>
        /// Enumerates the backing list, so adding or removing items during a foreach throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class LicenseParseError
    {
        /// <summary>
        /// Defaults to PARSEERROR_NONE (0) until set.
        /// </summary>
        private PARSEERROR _error;
        private string _filename;
        private string _line;
        private int _lineNum;

        public LicenseParseError()
        {
        }

        /// <summary>
        /// Filename and Line are copied straight from the fields so a source with null strings
        /// copies cleanly; going through the trimming setters would throw.
        /// </summary>
        public LicenseParseError(LicenseParseError ex)
        {
            Error = ex.Error;
            _filename = ex._filename;
            _line = ex._line;
            // LineNum is stored as given; zero or negative values are not rejected.
            LineNum = ex.LineNum;
        }

        public PARSEERROR Error
        {
            get { return _error; }
            set { _error = value; }
        }

        public string Filename
        {
            get { return _filename; }
            set { _filename = value.Trim(); }
        }

        public string Line
        {
            get { return _line; }
            set { _line = value.Trim(); }
        }

        public int LineNum
        {
            get { return _lineNum; }
            set { _lineNum = value; }
        }
    }

    /// <summary>
    /// Values run from 0 in declared order with NONE at 0, so an unset error reads as no error;
    /// inserting a member renumbers those after it.
    /// </summary>
    public enum MANGLERERROR
    {
        eMANGLERERROR_NONE,
        eMANGLERERROR_LICENSEOPEN,
        eMANGLERERROR_TEMPCREATE,
        eMANGLERERROR_NOITEMS,
        eMANGLERERROR_PREMATUREEOF,
        eMANGLERERROR_WRITEFILE,
        eMANGLERERROR_READFILE,
        eMANGLERERROR_RENAMEDISASTER,
        eMANGLERERROR_CLOSEFILE,
        eMANGLERERROR_PARSERABORT
    }

    /// <summary>
    /// The first nine failure values after NONE cover file access problems; the rest name faults
    /// found in a line's content. Numbering follows declaration order from 0.
    /// </summary>
    public enum PARSEERROR
    {
        PARSEERROR_NONE,
        PARSEERROR_FILENOTFOUND,
        PARSEERROR_BADPATH,
        PARSEERROR_TOOMANYOPENFILES,
        PARSEERROR_ACCESSDENIED,
        PARSEERROR_INVALIDFILE,
        PARSEERROR_BADSEEK,
        PARSEERROR_HARDIO,
        PARSEERROR_SHARINGVIOLATION,
        PARSEERROR_GENERICFILEERROR,
        PARSEERROR_NOCLOSINGQUOTE,
        PARSEERROR_NONAME,
        PARSEERROR_NOVENDORDAEMON,
        PARSEERROR_NOVERSION,
        PARSEERROR_NOEXPIRATIONDATE,
        PARSEERROR_NONUMBEROFLICENSES,
        PARSEERROR_NOHOSTID,
        PARSEERROR_NOSERIALNUMBER,
        PARSEERROR_LINEENDEDWITHEQUALS,
        PARSEERROR_DUPFIELD,
        PARSEERROR_TOOMANYSERVERS,
        PARSEERROR_NOSERVERNAME,
        PARSEERROR_NOSERVERHOSTID,
        PARSEERROR_VENDORINFOBADSUBKEY,
        PARSEERROR_MISSINGREQUIREDFIELD,
        PARSEERROR_BADVENDORLINE
    }

    /// <summary>
    /// Same pattern as LicenseParseError, without line details: it records only which failure
    /// occurred and for which file.
    /// </summary>
    public class LicenseManglerError
    {
        private MANGLERERROR _error;
        private string _filename;

        public LicenseManglerError()
        {
        }

        public LicenseManglerError(LicenseManglerError ex)
        {
            Error = ex.Error;
            // Copied from the field so a null filename carries over instead of throwing in the
            // trimming setter.
            _filename = ex._filename;
        }

        public MANGLERERROR Error
        {
            get { return _error; }
            set { _error = value; }
        }

        public string Filename
        {
            get { return _filename; }
            set { _filename = value.Trim(); }
        }
    }
}
