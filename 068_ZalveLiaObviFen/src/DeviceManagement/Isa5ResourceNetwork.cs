/*
 * Wraps a ResIXDNetRow and hands out the project DataSet that owns it. SetRow stores the row under
 * SyncRoot, and GetDatabase casts the DataSet of the row's table to ProjectStructure, so SetRow
 * must run first or GetDatabase throws on the null row.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.Acf.Vsc;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.ObviFen.DeviceManagement
{
    [Obsolete("No wrapper necessary for this row. The resource wrapper is used instead.")]
    public class Isa5ResourceNetwork : Acf.AcfElement, IIsa5DatabaseWrapper
    {
        private ZalveLia.ObviFen.ProjectStructure.ResIXDNetRow _row = null;

        internal void SetRow(ZalveLia.ObviFen.ProjectStructure.ResIXDNetRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        internal ZalveLia.ObviFen.ProjectStructure.ResIXDNetRow GetRow()
        {
            return _row;
        }

        #region IAcfSortable Members

        /// <summary>
        /// Reports 0 and discards assignments, so all instances tie when ordered.
        /// </summary>
        public int Order
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        #endregion

        #region IIsa5DatabaseWrapper Members

        ZalveLia.ObviFen.ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                return (ZalveLia.ObviFen.ProjectStructure)_row.Table.DataSet;
            }
        }

        #endregion
    }
}
