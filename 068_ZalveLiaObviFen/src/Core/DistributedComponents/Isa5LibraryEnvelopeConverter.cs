/*
 * Brings an Isa5DataBox up to the current ProjectStructure schema. Convert reaches ConvertDataBox
 * only for data boxes. A box whose schema already matches is returned as is; any other box is
 * merged into a fresh envelope from PortFactory, and that envelope becomes the result.
 */
using System;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.DataImport;
using ZalveLia.ObviFen.DataImport;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Specifies an implementaion of the <see cref="Isa5EnvelopeConverter"/> class for conversion of
    /// <see cref="Isa5DataBox"/> objects.
    /// </summary>
    public class Isa5LibraryEnvelopeConverter : Isa5EnvelopeConverter
    {
        /// <summary>
        /// Gets and sets an <see cref="IAcfPortFactory"/> instance to be used for creating
        /// <see cref="Isa5DataBox"/> objects.
        /// </summary>
        protected IAcfPortFactory PortFactory { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5LibraryEnvelopeConverter"/> class.
        /// </summary>
        /// <param name="portFactory">
        /// The instance of the <see cref="IAcfPortFactory"/> interface to be used as a factory for
        /// new <see cref="Isa5DataBox"/> objects.
        /// </param>
        public Isa5LibraryEnvelopeConverter(IAcfPortFactory portFactory)
        {
            // Not checked for null; ConvertDataBox uses it only when a conversion is needed.
            PortFactory = portFactory;
        }

        /// <summary>
        /// Converts the specified <see cref="Isa5DataBox"/> data structure to the latest database schema.
        /// </summary>
        /// <param name="dataBox">
        /// The <see cref="Isa5DataBox"/> data structure to convert.
        /// </param>
        /// <returns>
        /// An <see cref="IAcfEnvelope"/> object containing the converted <see cref="Isa5DataBox"/> data
        /// structure.
        /// </returns>
        protected virtual IAcfEnvelope ConvertDataBox(Isa5DataBox dataBox)
        {
            if (!IsConvertionRequired(dataBox)) { return dataBox; }

            // Custom columns are added to the source before the merge, so the merge sees the
            // source with them.
            var projectStructure = dataBox.DataSet as ProjectStructure;

            if (projectStructure != null) { projectStructure.AddCustomColumns(); }

            // The factory must return an AcfDataBox, or the following cast throws
            // InvalidCastException; the source box is only the merge input and is not returned.
            var convertedEnvelope = PortFactory.CreateEnvelope();
            ((AcfDataBox) convertedEnvelope).Merge(dataBox);                        

            ApplyDifferentialChanges(dataBox);

            return convertedEnvelope;
        }

        private static bool IsConvertionRequired(Isa5DataBox databox)
        {
            // Any schema difference, older or newer, counts as needing conversion; equal schemas
            // mean no work.
            return ProjectStructure.Schema != databox.Schema;
        }
        private static void ApplyDifferentialChanges(Isa5DataBox databox)
        { }                

        #region Overrides
        /// <inheritdoc/>
        protected override IAcfEnvelope ConvertCore(IAcfEnvelope source)
        {
            if (source is Isa5DataBox)
            {
                return ConvertDataBox((Isa5DataBox) source);
            }
            // Any envelope that is not an Isa5DataBox, null included, is rejected with
            // InvalidCastException.
            throw new InvalidCastException();
        }
        #endregion
    }
}
