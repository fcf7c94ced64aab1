/*
 * Record holding a rating option bit mask and the rating table XML as a stream, which
 * GetRatingTableXmlData parses into a RatingTableInfo. The stream starts as an empty
 * ChunkedMemoryStream for the caller to fill, and freezing swaps it for the result of AsReadOnly.
 * UnzipRatingTable copies the first entry of a zip archive into a target stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.RatingTable
{
   public class RatingTableDefinitionData : RecordInfo
   {
      private RatingOptionBitMask m_ratingOptionBitMask;

      public RatingOptionBitMask RatingOptionBitMask
      {
         get { return m_ratingOptionBitMask; }
         set
         {
            FailIfImmutable();
            m_ratingOptionBitMask = value;
         }
      }

      public Stream RatingTableXmlString { get; private set; }

      public RatingTableInfo GetRatingTableXmlData()
      {
         // Rewinding first lets every call parse from the start, even after an earlier read left
         // the position at the end, so the stream must be seekable.
         RatingTableXmlString.Position = 0;

         return RatingTableParser.Parse(new XmlReaderEx(XmlReader.Create(RatingTableXmlString)));
      }

      public RatingTableDefinitionData()
      {
         RatingTableXmlString = new ChunkedMemoryStream();
      }

      public override bool Equals(RecordInfo obj, RecordTypes recordType)
      {
         var castObj = obj as RatingTableDefinitionData;

         if (castObj.RefEquals(null))
         {
            return false;
         }

         bool result = true;

         // Both fields count only when the Database flag is set; for any other record type, two
         // definitions are equal.
         if (recordType.HasFlag(RecordTypes.Database))
         {
            result &= RatingOptionBitMask == castObj.RatingOptionBitMask;
            result &= RatingTableXmlString.Equals(castObj.RatingTableXmlString);
         }

         return result;
      }

      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(RatingOptionBitMask,
                                                  RatingTableXmlString.GetHashCode());
      }

      protected override RecordInfo CloneUnfrozenOverride()
      {
         return new RatingTableDefinitionData()
         {
            RatingOptionBitMask = this.RatingOptionBitMask,
            RatingTableXmlString = this.RatingTableXmlString
         };
      }

      protected override void OnFrozen()
      {
         base.OnFrozen();

         RatingTableXmlString = RatingTableXmlString.AsReadOnly();
      }

      public static void UnzipRatingTable(Stream compressedData, Stream outputUncompressedData)
      {
         // The archive must hold at least one entry, and only the first is read. Disposing the
         // archive also disposes compressedData, while the output stream stays open.
         using (var zipArchive = new ZipArchive(compressedData))
         {
            using (Stream zipStream = zipArchive.Entries[0].Open())
            {
               zipStream.CopyTo(outputUncompressedData);
            }
         }
      }
   }
}
