using System;
using System.Globalization;
using System.Text.RegularExpressions;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.FeatureMatrix.Features;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5ConnectionParameter : AcfElement, IIsa5ConnectionParameter, IIsa5DatabaseWrapper
    {
        #region Fields

        private ProjectStructure.ConnectParaRow _row;

        /// <summary>
        /// These match "true" and "false" in any mix of letter case, with trailing whitespace
        /// allowed but no leading whitespace; for example "True  " matches and " true" does not.
        /// </summary>
        private static Regex REG_TRUE = new Regex("^(T|t)(R|r)(U|u)(E|e)\\s*$");
        private static Regex REG_FALSE = new Regex("^(F|f)(A|a)(L|l)(S|s)(E|e)\\s*$");
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Isa5ConnectionParameter">Isa5ConnectionParameter</see>
        /// class.
        /// </summary>
        /// 
        public Isa5ConnectionParameter()
        {
            _editFeature = Isa5DeviceManagementFeatures.EditConnectionParameter;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the row wrapper this object is a wrapper for.
        /// </summary>
        /// 
        /// <param name="row">
        /// The row this wrapper should be a wrapper for.
        /// </param>
        /// 
        internal void SetRow(ProjectStructure.ConnectParaRow row)
        {
            lock (SyncRoot)
            {
                _row = row;
            }
        }

        /// <summary>
        /// Gets the row this wrapper is a log of.
        /// </summary>
        /// 
        /// <returns>
        /// The row this wrapper is a log of.
        /// </returns>
        /// 
        internal ProjectStructure.ConnectParaRow GetRow()
        {
            return _row;
        }

        #endregion

        #region Isa5Element Implementation

        /// <summary>
        /// Releases the unmanaged resources used by the <b>AcfNamedElement</b> and optionally
        /// releases the managed resources.
        /// </summary>
        /// 
        /// <param name="disposing">
        /// <b>true</b> to release both managed and unmanaged resources; <b>false</b>
        /// to release only unmanaged resources.
        /// </param>
        /// 
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _row = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Demands the specified feature.
        /// </summary>
        /// 
        /// <param name="featureId">
        /// The feature to request access to.
        /// </param>
        /// 
        /// <param name="args">
        /// The relevant arguments as required by the feature to process.
        /// </param>
        /// 
        /// <returns>
        /// <b>True</b> if demanding the feature succeeded;
        /// otherwise <b>false</b>.
        /// </returns>
        /// 
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            return Isa5Element.ProcessDemandFeature(featureId,
                AcfFeatureArgs.IsNullOrEmpty(args)
                    ? new AcfElementFeatureArg(this)
                    : args);
        }

        /// <summary>
        /// This status is cached and is updated by GetStatusCore and by SetParentCore when the
        /// parent is removed.
        /// </summary>
        private AcfElementStatus _status = Isa5Element.DefaultStatus;

        /// <summary>
        /// Gets the state of this <see cref="IAcfElement">element</see>.
        /// </summary>
        /// 
        /// <returns>
        /// Returns the state of this
        /// <see cref="IAcfElement">element</see>.
        /// </returns>
        /// 
        protected override AcfElementStatus GetStatusCore()
        {
            _status = Isa5Element.FollowParentDenyAccesses(this, ref _status);
            return Isa5RowWrapper.UpdateStatus(_row, ref _status);
        }

        /// <summary>
        /// Any non-null parent is cast to Isa5NetworkInfo, so attaching under any other parent type
        /// throws InvalidCastException.
        /// </summary>
        protected override void SetParentCore(IAcfElement newParent)
        {
            if (newParent == null)
            {
                DetachFromNetworkInfo();
            }
            else
            {
                AttachToNetworkInfo((Isa5NetworkInfo)newParent);
            }

            if ((Parent != null) && (newParent == null))
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }

        private void AttachToNetworkInfo(Isa5NetworkInfo networkInfo)
        {
            // A deleted row is restored; a row already in a table only takes a differing RefNet and
            // is not added again.
            if (_row.RowState == System.Data.DataRowState.Deleted) _row.RejectChanges();
            if (_row.RowState != System.Data.DataRowState.Detached)
            {
                if (_row.IsNull("RefNet") || _row.RefNet != networkInfo.GetRow().RefNet) _row.RefNet = networkInfo.GetRow().RefNet;
                return;
            }
            var database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            // RefNet is copied from the network before the row is added, so the row goes into the
            // table already linked to its network.
            _row.RefNet = networkInfo.GetRow().RefNet;
            database.ConnectPara.AddConnectParaRow(_row);
        }

        private  void DetachFromNetworkInfo()
        {
            _row.SetRefNetNull();
            _row.Delete();
        }

        #endregion

        #region IIsa5ConnectionParameter Implementation

        /// <summary>
        /// Gets the default value for the connection config parameter.
        /// </summary>
        /// 
        public IAcfValue DefaultValue
        {
            get
            {
                // A null default is shown as an empty value, not as null.
                if (_row.IsDefaultNull())
                {
                    return new AcfValue(String.Empty);
                }
                else
                {
                    return new AcfValue(_row.Default);
                }
            }
            // The default comes from the target definition; like Format, it is not set here.
            set { ; }
        }

        /// <summary>
        /// Gets or sets the format for the connection config parameter.
        /// </summary>
        /// 
        public string Format
        {
            get { return String.Empty; }
            set { ; }
        }

        /// <summary>
        /// For formats 1 to 4 and 8 a successful parse returns the input text unchanged, and an
        /// input that does not parse throws the parse exception. For example "12" under format 1
        /// returns "12", and "70000" throws OverflowException.
        /// </summary>
        public IAcfValue ParseValue(string value)
        {
            if (_row.RefFormat == 1)
            {
                // Decimal text must fit Int16, which is -32768 to 32767.
                Int16.Parse(value);
                // INT
            }
            else if (_row.RefFormat == 2)
            {
                // WORD
                Int16.Parse(value, NumberStyles.HexNumber);
            }
            else if (_row.RefFormat == 3)
            {
                // LongInt
                Int32.Parse(value);
            }
            else if (_row.RefFormat == 4)
            {
                // DWORD
                Int32.Parse(value, NumberStyles.HexNumber);
            }
            else if (_row.RefFormat == 5)
            {
                // BOOL
                if (REG_TRUE.IsMatch(value))
                {
                    // Any matching spelling is turned into upper case, so "true" is stored as
                    // "TRUE".
                    return new AcfValue("TRUE");
                }
                else if (REG_FALSE.IsMatch(value))
                {
                    return new AcfValue("FALSE");
                }
                else
                {
                    throw new FormatException();
                }
            }
            else if (_row.RefFormat == 6)
            { 
                // CHAR
                if (value.Length >= 1)
                {
                    // Only the first character is kept, so "AB" becomes 'A'.
                    return new AcfValue(value[0]);
                }
                else
                {
                    // An empty input becomes a single space.
                    return new AcfValue(" ");
                }
            }
            else if (_row.RefFormat == 7)
            { 
                // STRING
                return new AcfValue(value);
            }
            else if (_row.RefFormat == 8)
            {
                // _REAL
                Single.Parse(value);
            }

            // Any other format value, and the integer and real formats after they parse, return
            // the text exactly as it was given.
            return new AcfValue(value);
        }

        /// <summary>
        /// Gets or sets a boolean value telling whether
        /// the resource parameter is a local network referenc nor not.
        /// </summary>
        /// 
        public bool LocalNet
        {
            get
            {
                if (_row.IsLocalNetNull())
                {
                    return false;
                }
                else
                {
                    return _row.LocalNet;
                }
            }
            set
            {
                // When the feature demand is denied, the value is left unchanged and no error is
                // raised.
                if (!base.DemandFeature(
                    "SetLocalNet",
                    Isa5DeviceManagementFeatures.EditConnectionParameter, 
                    AcfFeatureArgs.Empty))
                {
                    return;
                }
                _row.LocalNet = value;
            }
        }

        /// <summary>
        /// Gets or sets a boolean value telling whether the
        /// resource parameter is a distributed network reference or not.
        /// </summary>
        /// 
        public bool DistributedNet
        {
            get
            {
                if (_row.IsDistributedNetNull())
                {
                    return false;
                }
                else
                {
                    return _row.DistributedNet;
                }
            }
            set
            {
                if (!base.DemandFeature("SetDistributedNet", Isa5DeviceManagementFeatures.EditConnectionParameter, AcfFeatureArgs.Empty))
                {
                    return;
                }
                _row.DistributedNet = value;
            }
        }

        /// <summary>
        /// Gets or sets this connection parameter name.
        /// </summary>
        /// 
        public string Name
        {
            get
            {
                return _row.Name;
            }
            set
            {
                // The name setter demands the same edit feature as the DistributedNet setter and
                // passes the same "SetDistributedNet" operation label.
                if (!base.DemandFeature("SetDistributedNet", Isa5DeviceManagementFeatures.EditConnectionParameter, AcfFeatureArgs.Empty))
                {
                    return;
                }
                _row.Name = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="IAcfVerifiablePart">named part</see>'s
        /// fully qualified name in the format acceptable to
        /// <see cref="IAcfPartFactory.Parse">IAcfPartFactory.Parse</see>.
        /// </summary>
        /// 
        public string FullName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets or sets the order of the resource element.
        /// </summary>
        /// 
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

        #region IIsa5DatabaseWrapper Implementation

        /// <summary>
        /// Returns the reference to the database being wrapped
        /// by this wrapper.
        /// </summary>
        /// 
        /// <returns>
        /// The database being warpped
        /// by this wrapepr.
        /// </returns>
        /// 
        ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                // The row has to be in a ProjectStructure table; a detached row has no Table, so
                // the call fails.
                return (ProjectStructure) _row.Table.DataSet;
            }
        }

        #endregion

        #region Isa5NamedElement Overrides

        /// <summary>
        /// Gets the comment of this <see cref="IAcfCommentedPart">commented part</see>.
        /// </summary>
        /// 
        /// <returns>
        /// Returns the comment of this
        /// named part.
        /// </returns>
        /// 
        protected override string GetCommentCore()
        {
            // A null comment is read as an empty string.
            if (GetRow().IsSingleTextLineNull())
            {
                return String.Empty;
            }
            return GetRow().SingleTextLine;
        }

        /// <summary>
        /// Sets the comment of this <see cref="IAcfCommentedPart">commented part</see>
        /// to the specified value.
        /// </summary>
        /// 
        /// <param name="comment">
        /// The new comment of this <see cref="IAcfCommentedPart">commented part</see>.
        /// </param>
        /// 
        protected override void SetCommentCore(string comment)
        {
            _row.SingleTextLine = comment;
        }

        #endregion
    }
}
