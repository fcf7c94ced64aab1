using System;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The basic implementation of the <see cref="IAcfLocation"/> interface.
    /// </summary>
    [Serializable]
    public class AcfLocation : AcfPart, IAcfLocation
    {
        /// <summary>
        /// Both values are readonly, so a location is immutable once built; derived classes can
        /// only change what the getters report.
        /// </summary>
        private readonly UInt32 _line;
        private readonly UInt32 _column;

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfLocation"/> class.
        /// </summary>
        /// <param name="line">
        /// The line number indicating the location.
        /// </param>
        /// <param name="column">
        /// The column number indicating the location.
        /// </param>
        public AcfLocation(UInt32 line, UInt32 column)
        {
            // No range check is done; zero is accepted even though Line and Column are documented
            // as positive.
            _line = line;
            _column = column;
        }

        #region Protected Methods

        /// <summary>
        /// Gets the line number indicating the location.
        /// </summary>
        /// <returns>
        /// The line number.
        /// </returns>
        protected virtual UInt32 GetLine()
        {
            // The Line property always reads through this virtual.
            return _line;
        }

        /// <summary>
        /// Gets the column number indicating the location.
        /// </summary>
        /// <returns>
        /// The column number.
        /// </returns>
        protected virtual UInt32 GetColumn()
        {
            // The Column property always reads through this virtual.
            return _column;
        }
        #endregion


        #region IAcfLocation Members

        /// <summary>
        /// Gets the line number indicating the location.
        /// </summary>
        /// <value>
        /// The positive number.
        /// </value>
        public UInt32 Line
        {
            get
            {
                return GetLine();
            }
        }

        /// <summary>
        /// Gets the column number indicating the location.
        /// </summary>
        /// <value>
        /// The positive number.
        /// </value>
        public UInt32 Column
        {
            get
            {
                return GetColumn();
            }
        }

        #endregion IAcfLocation

    }
}
