/*
 * Decides whether a tag may be picked, in two stages. The tag's dimension count is first checked
 * against four flags for 0 to 3 dimensions. Its Type is then checked against one flag per data
 * type. The constructor starts with every flag true, and the Enable and Disable helpers flip fixed
 * groups of flags. The browser calls MatchesFilter when it formats each cell and when a cell is
 * clicked, so flag changes show up at the next format or click.
 */
using System;

namespace ixmeRex.ZalveLia
{
    public class ZalveLiaTagFilter
    {
        /// <summary>
        /// These thirteen flags, BOOL through LREAL, form the group that EnableAtomics and
        /// DisableAtomics set together.
        /// </summary>
        bool allowBOOL;
        bool allowSINT;
        bool allowUSINT;
        bool allowINT;
        bool allowUINT;
        bool allowDINT;
        bool allowUDINT;
        bool allowREAL;
        bool allowTIME;
        bool allowDATE;
        bool allowLINT;
        bool allowULINT;
        bool allowLREAL;
        /// <summary>
        /// STRING, STRUCT and BLOCK fall outside the atomic group. Only the constructor and
        /// DisableAll set all three, and DisableArrays also clears BLOCK.
        /// </summary>
        bool allowSTRING;
        bool allowSTRUCT;
        bool allowBLOCK;
        /// <summary>
        /// Keyed by tag.Dimensions.Count, with values 0 to 3. A tag with four or more dimensions
        /// matches none of these flags, so the dimension stage lets it through.
        /// </summary>
        bool allowDim0;
        bool allowDim1;
        bool allowDim2;
        bool allowDim3;

        /// <summary>
        /// Each Allow property is a plain get and set over its field, with no side effects. A
        /// change takes effect at the next MatchesFilter call.
        /// </summary>
        public bool AllowBOOL
        {
            get
            {
                return allowBOOL;
            }
            set
            {
                allowBOOL = value;
            }
        }

        public bool AllowSINT
        {
            get
            {
                return allowSINT;
            }
            set
            {
                allowSINT = value;
            }
        }

        public bool AllowUSINT
        {
            get
            {
                return allowUSINT;
            }
            set
            {
                allowUSINT = value;
            }
        }

        public bool AllowINT
        {
            get
            {
                return allowINT;
            }
            set
            {
                allowINT = value;
            }
        }

        public bool AllowUINT
        {
            get
            {
                return allowUINT;
            }
            set
            {
                allowUINT = value;
            }
        }

        public bool AllowDINT
        {
            get
            {
                return allowDINT;
            }
            set
            {
                allowDINT = value;
            }
        }

        public bool AllowUDINT
        {
            get
            {
                return allowUDINT;
            }
            set
            {
                allowUDINT = value;
            }
        }

        public bool AllowREAL
        {
            get
            {
                return allowREAL;
            }
            set
            {
                allowREAL = value;
            }
        }

        public bool AllowTIME
        {
            get
            {
                return allowTIME;
            }
            set
            {
                allowTIME = value;
            }
        }

        public bool AllowDATE
        {
            get
            {
                return allowDATE;
            }
            set
            {
                allowDATE = value;
            }
        }

        public bool AllowLINT
        {
            get
            {
                return allowLINT;
            }
            set
            {
                allowLINT = value;
            }
        }

        public bool AllowULINT
        {
            get
            {
                return allowULINT;
            }
            set
            {
                allowULINT = value;
            }
        }

        public bool AllowLREAL
        {
            get
            {
                return allowLREAL;
            }
            set
            {
                allowLREAL = value;
            }
        }

        /// <summary>
        /// Not touched by EnableAtomics or DisableAtomics, so it keeps its value across those
        /// calls.
        /// </summary>
        public bool AllowSTRING
        {
            get
            {
                return allowSTRING;
            }
            set
            {
                allowSTRING = value;
            }
        }

        public bool AllowSTRUCT
        {
            get
            {
                return allowSTRUCT;
            }
            set
            {
                allowSTRUCT = value;
            }
        }

        /// <summary>
        /// Cleared by DisableArrays as well as DisableAll. Neither atomic helper touches it.
        /// </summary>
        public bool AllowBLOCK
        {
            get
            {
                return allowBLOCK;
            }
            set
            {
                allowBLOCK = value;
            }
        }

        /// <summary>
        /// Governs tags whose Dimensions.Count is zero. When false, such tags are rejected before
        /// their type is looked at.
        /// </summary>
        public bool AllowDim0
        {
            get
            {
                return allowDim0;
            }
            set
            {
                allowDim0 = value;
            }
        }

        /// <summary>
        /// Governs tags with exactly one dimension.
        /// </summary>
        public bool AllowDim1
        {
            get
            {
                return allowDim1;
            }
            set
            {
                allowDim1 = value;
            }
        }

        /// <summary>
        /// Governs tags with exactly two dimensions.
        /// </summary>
        public bool AllowDim2
        {
            get
            {
                return allowDim2;
            }
            set
            {
                allowDim2 = value;
            }
        }

        /// <summary>
        /// Governs tags with exactly three dimensions. No flag covers higher counts.
        /// </summary>
        public bool AllowDim3
        {
            get
            {
                return allowDim3;
            }
            set
            {
                allowDim3 = value;
            }
        }

        /// <summary>
        /// Sets all twenty flags to true, so every tag passes until a caller narrows the filter.
        /// The browser relies on this when it is given a null filter.
        /// </summary>
        public ZalveLiaTagFilter()
        {
            this.allowBOOL = true;			// ZalveLiaTagDataType.BOOL;
            this.allowSINT = true;			// ZalveLiaTagDataType.SINT;
            this.allowUSINT = true;			// ZalveLiaTagDataType.USINT;
            this.allowINT = true;			// ZalveLiaTagDataType.INT;
            this.allowUINT = true;			// ZalveLiaTagDataType.UINT;
            this.allowDINT = true;			// ZalveLiaTagDataType.DINT;
            this.allowUDINT = true;			// ZalveLiaTagDataType.UDINT;
            this.allowREAL = true;			// ZalveLiaTagDataType.REAL;
            this.allowTIME = true;			// ZalveLiaTagDataType.TIME;
            this.allowDATE = true;			// ZalveLiaTagDataType.DATE;
            this.allowLINT = true;			// ZalveLiaTagDataType.LINT;
            this.allowULINT = true;			// ZalveLiaTagDataType.ULINT;
            this.allowLREAL = true;			// ZalveLiaTagDataType.LREAL;
            this.allowSTRING = true;		// ZalveLiaTagDataType.STRING;
            this.allowSTRUCT = true;		// ZalveLiaTagDataType.STRUCT;
            this.allowBLOCK = true;         // ZalveLiaTagDataType.BLOCK;
            this.allowDim0 = true;          // ZalveLiaTagDimension
            this.allowDim1 = true;          // ZalveLiaTagDimension
            this.allowDim2 = true;          // ZalveLiaTagDimension
            this.allowDim3 = true;          // ZalveLiaTagDimension
        }

        /// <summary>
        /// Sets the thirteen atomic flags to true and leaves STRING, STRUCT, BLOCK and the four
        /// dimension flags as they were.
        /// </summary>
        public void EnableAtomics()
        {
            this.allowBOOL = true;			// ZalveLiaTagDataType.BOOL;
            this.allowSINT = true;			// ZalveLiaTagDataType.SINT;
            this.allowUSINT = true;			// ZalveLiaTagDataType.USINT;
            this.allowINT = true;			// ZalveLiaTagDataType.INT;
            this.allowUINT = true;			// ZalveLiaTagDataType.UINT;
            this.allowDINT = true;			// ZalveLiaTagDataType.DINT;
            this.allowUDINT = true;			// ZalveLiaTagDataType.UDINT;
            this.allowREAL = true;			// ZalveLiaTagDataType.REAL;
            this.allowTIME = true;			// ZalveLiaTagDataType.TIME;
            this.allowDATE = true;			// ZalveLiaTagDataType.DATE;
            this.allowLINT = true;			// ZalveLiaTagDataType.LINT;
            this.allowULINT = true;			// ZalveLiaTagDataType.ULINT;
            this.allowLREAL = true;			// ZalveLiaTagDataType.LREAL;
        }

        /// <summary>
        /// Sets the thirteen atomic flags to false and leaves the rest as they were. Called on a
        /// fresh filter, it lets only STRING, STRUCT, BLOCK and types outside the sixteen listed
        /// pass. For example, a DINT tag with zero dimensions passes the Dim0 check, reaches the
        /// DINT branch and returns false, while a STRUCT tag with zero dimensions returns true.
        /// </summary>
        public void DisableAtomics()
        {
            this.allowBOOL = false;			// ZalveLiaTagDataType.BOOL;
            this.allowSINT = false;			// ZalveLiaTagDataType.SINT;
            this.allowUSINT = false;		// ZalveLiaTagDataType.USINT;
            this.allowINT = false;			// ZalveLiaTagDataType.INT;
            this.allowUINT = false;			// ZalveLiaTagDataType.UINT;
            this.allowDINT = false;			// ZalveLiaTagDataType.DINT;
            this.allowUDINT = false;		// ZalveLiaTagDataType.UDINT;
            this.allowREAL = false;			// ZalveLiaTagDataType.REAL;
            this.allowTIME = false;			// ZalveLiaTagDataType.TIME;
            this.allowDATE = false;			// ZalveLiaTagDataType.DATE;
            this.allowLINT = false;			// ZalveLiaTagDataType.LINT;
            this.allowULINT = false;        // ZalveLiaTagDataType.ULINT;
            this.allowLREAL = false;        // ZalveLiaTagDataType.LREAL;
        }

        /// <summary>
        /// Sets all twenty flags to false. Being private, it can be called only from inside this
        /// class.
        /// </summary>
        void DisableAll()
        {
            this.allowBOOL = false;			// ZalveLiaTagDataType.BOOL;
            this.allowSINT = false;			// ZalveLiaTagDataType.SINT;
            this.allowUSINT = false;		// ZalveLiaTagDataType.USINT;
            this.allowINT = false;			// ZalveLiaTagDataType.INT;
            this.allowUINT = false;			// ZalveLiaTagDataType.UINT;
            this.allowDINT = false;			// ZalveLiaTagDataType.DINT;
            this.allowUDINT = false;		// ZalveLiaTagDataType.UDINT;
            this.allowREAL = false;			// ZalveLiaTagDataType.REAL;
            this.allowTIME = false;			// ZalveLiaTagDataType.TIME;
            this.allowDATE = false;			// ZalveLiaTagDataType.DATE;
            this.allowLINT = false;			// ZalveLiaTagDataType.LINT;
            this.allowULINT = false;        // ZalveLiaTagDataType.ULINT;
            this.allowLREAL = false;        // ZalveLiaTagDataType.LREAL;
            this.allowSTRING = false;       // ZalveLiaTagDataType.STRING;
            this.allowSTRUCT = false;       // ZalveLiaTagDataType.STRUCT;
            this.allowBLOCK = false;        // ZalveLiaTagDataType.BLOCK;
            this.allowDim0 = false;         // ZalveLiaTagDimension
            this.allowDim1 = false;         // ZalveLiaTagDimension
            this.allowDim2 = false;         // ZalveLiaTagDimension
            this.allowDim3 = false;         // ZalveLiaTagDimension
        }

        /// <summary>
        /// Sets BLOCK and all four dimension flags to false. The thirteen atomic flags and STRING
        /// and STRUCT are left as they are.
        /// </summary>
        public void DisableArrays()
        {
            this.allowBLOCK = false;        // ZalveLiaTagDataType.BLOCK;
            this.allowDim0 = false;         // ZalveLiaTagDimension
            this.allowDim1 = false;         // ZalveLiaTagDimension
            this.allowDim2 = false;         // ZalveLiaTagDimension
            this.allowDim3 = false;         // ZalveLiaTagDimension
        }

        /// <summary>
        /// Expects a non-null tag whose Dimensions is non-null, because both are read with no
        /// check. The dimension stage can only reject. The type stage returns the flag of the first
        /// matching type. For example, a REAL tag with two dimensions, with AllowDim2 true and
        /// AllowREAL false, passes the first stage and returns false.
        /// </summary>
        public bool MatchesFilter(ZalveLiaTag tag)
        {
            // These are separate ifs, but Count has a single value, so at most one of the four
            // checks applies to a given tag.
            if (tag.Dimensions.Count == 0)
            {
                if (!this.allowDim0)
                {
                    return false;
                }
            }

            if (tag.Dimensions.Count == 1)
            {
                if (!this.allowDim1)
                {
                    return false;
                }
            }

            if (tag.Dimensions.Count == 2)
            {
                if (!this.allowDim2)
                {
                    return false;
                }
            }

            if (tag.Dimensions.Count == 3)
            {
                if (!this.allowDim3)
                {
                    return false;
                }
            }

            // A chain of equality tests on Type. At most one can match, and the matching flag is
            // returned as the result, so no later check runs.
            if (tag.Type == ZalveLiaTagDataType.BOOL)		// ZalveLiaTagDataType.BOOL;
            {
                return this.allowBOOL;
            }

            if (tag.Type == ZalveLiaTagDataType.SINT)		// ZalveLiaTagDataType.SINT;
            {
                return this.allowSINT;
            }

            if (tag.Type == ZalveLiaTagDataType.USINT)		// ZalveLiaTagDataType.USINT;
            {
                return this.allowUSINT;
            }

            if (tag.Type == ZalveLiaTagDataType.INT)		// ZalveLiaTagDataType.INT;
            {
                return this.allowINT;
            }

            if (tag.Type == ZalveLiaTagDataType.UINT)		// ZalveLiaTagDataType.UINT;
            {
                return this.allowUINT;
            }

            if (tag.Type == ZalveLiaTagDataType.DINT)		// ZalveLiaTagDataType.DINT;
            {
                return this.allowDINT;
            }

            if (tag.Type == ZalveLiaTagDataType.UDINT)		// ZalveLiaTagDataType.UDINT;
            {
                return this.allowUDINT;
            }

            if (tag.Type == ZalveLiaTagDataType.REAL)		// ZalveLiaTagDataType.REAL;
            {
                return this.allowREAL;
            }

            if (tag.Type == ZalveLiaTagDataType.TIME)		// ZalveLiaTagDataType.TIME;
            {
                return this.allowTIME;
            }

            if (tag.Type == ZalveLiaTagDataType.DATE)		// ZalveLiaTagDataType.DATE;
            {
                return this.allowDATE;
            }

            if (tag.Type == ZalveLiaTagDataType.LINT)		// ZalveLiaTagDataType.LINT;
            {
                return this.allowLINT;
            }

            if (tag.Type == ZalveLiaTagDataType.ULINT)		// ZalveLiaTagDataType.ULINT;
            {
                return this.allowULINT;
            }

            if (tag.Type == ZalveLiaTagDataType.LREAL)		// ZalveLiaTagDataType.LREAL;
            {
                return this.allowLREAL;
            }

            if (tag.Type == ZalveLiaTagDataType.STRING)		// ZalveLiaTagDataType.STRING;
            {
                return this.allowSTRING;
            }

            if (tag.Type == ZalveLiaTagDataType.STRUCT)		// ZalveLiaTagDataType.STRUCT;
            {
                return this.allowSTRUCT;
            }

            if (tag.Type == ZalveLiaTagDataType.BLOCK)		// ZalveLiaTagDataType.BLOCK;
            {
                return this.allowBLOCK;
            }
            // Reached only when Type equals none of the sixteen listed values. Such tags pass
            // whenever the dimension stage allowed them.
            return true;
        }
    }
}
