using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.DataAccess;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Presents all connection connect parameters designed in the ZalveLia (Prototype) Vision.
    /// </summary>
    public class Isa5ConnectionConnectParameter : AcfElement, IIsa5ConnectionConnectParameter, IIsa5OrderedElement, IIsa5DatabaseWrapper
    {
        #region - private data -

        /// <summary>
        /// Holds the connection connect parameter instance row.
        /// </summary>
        private ProjectStructure.Instance_of_ConnectParaRow _row;

        #endregion

        #region - internal methods -

        /// <summary>
        /// Sets the specified row to the internal field.
        /// </summary>
        /// <param name="row">The row to be set.</param>
        internal void SetRow(ProjectStructure.Instance_of_ConnectParaRow row)
        {
            lock (base.SyncRoot)
            {
                _row = row;
            }
        }

        /// <summary>
        /// Gets the connection connect database row.
        /// </summary>
        /// <returns></returns>
        internal ProjectStructure.Instance_of_ConnectParaRow GetRow()
        {
            return _row;
        }

        #endregion

        #region - Dispose -

        /// <summary>
        /// Disposes the managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        /// Indicates whether disposes the managed resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            _row = null;
            base.Dispose(disposing);
        }
        #endregion

        #region - IIsa5ConnectionConnectParameter implementation -

        /// <summary>
        /// Gets or sets the value of this connect parameter instance.
        /// </summary>
        public IAcfValue Value
        {
            get
            {
                // A missing row or a null value both read as an empty string.
                if (_row == null || _row.IsValueNull())
                {
                    return new AcfValue(string.Empty);
                }

                IAcfValue value = new AcfValue(_row.Value);
                return value;
            }
            set
            {
                string inputText = value.ToString();

                // Input is normalized by the parameter definition, so equal values in another
                // format cause no write.
                IAcfValue parsedValue = ConnectionParameter.ParseValue(inputText);

                // Writing the same parsed text again is skipped, which avoids a database write and
                // a change notification.
                if ((!_row.IsValueNull()) && string.Equals(parsedValue.ToString(), this._row.Value))
                {
                    return;
                }

                SetTextValue(parsedValue.ToString());
            }
        }

        /// <summary>
        /// Gets connection connect parameter designed in the ZalveLia (Prototype) Vision.
        /// </summary>
        public IIsa5ConnectionParameter ConnectionParameter
        {
            get
            {
                lock (base.SyncRoot)
                {
                    ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

                    // Single throws unless exactly one definition row matches RefConnectPara.
                    return
                        database.ConnectPara.Single(connectRef => connectRef.RefConnectPara == this._row.RefConnectPara)
                            .GetWrapper();
                }
            }
        }

        public void SetTextValue(string value)
        {
            // An unchanged value returns before any write or notification.
            if ((!_row.IsValueNull()) && (_row.Value == value))
            {
                return;
            }

            _row.Value = value;

            bool sendToCommDb = false;

            Isa5Connection connection = Parent as Isa5Connection;
            Isa5DPMNetwork dpmNetwork = connection != null ? connection.Network as Isa5DPMNetwork : null;
            if (dpmNetwork != null)
            {
                ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();
                ProjectStructure.ExportedBindingGroupsDataTable data = database.ExportedBindingGroups;

                var items =
                    from eb in data
                    where eb.RowState != DataRowState.Deleted && eb.RefNet == dpmNetwork.RefNet
                    select eb;

                // The value is saved at once only when the network has no exported binding groups.
                if (items.Count() == 0)
                {
                    sendToCommDb = true;
                }
            }

            // dump to database...
            if (sendToCommDb && ((_row.RowState & DataRowState.Added) != DataRowState.Added))
            {
                var library = this.SearchInParent<Control.Iec61131.Isa5Library>();
                if (library != null)
                {

                    using (var connectionDB = new ProjectDBConnection(library))
                    {
                        connectionDB.UpdateRowOnly(_row);
                        // AcceptChanges marks the row unchanged so the later project save does not
                        // write it a second time.
                        _row.AcceptChanges();
                    }
                }
            }

            // The notification is raised whether or not the row was written to the database.
            NotifyPropertyChanged("Value");
        }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        public int Order
        {
            get { return _row.Order; }
            set { _row.Order = value; }
        }

        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (base.SyncRoot)
            {
                return (ProjectStructure) _row.Table.DataSet;
            }
        }

        #endregion
    }
}
