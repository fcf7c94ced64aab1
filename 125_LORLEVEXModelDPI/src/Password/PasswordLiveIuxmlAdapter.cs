using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System;
using System.Linq;
using System.Xml;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// An implementation of the Basic Password Live Data adapter for the 
   /// iux files. 
   /// </summary>
   internal class PasswordLiveIuxmlAdapter : IBaseIuxmlAdapter
   {
      private const string s_XmlPasswords = "Passwords";

      /// <include file='IncludeComments.xml' path='Comments/MaximumVersion/*' />
      public Version MaxSupportedVersion
      {
         get { return DpiModuleData.Version1; }
      }

      /// <summary>
      /// Saves the definition. 
      /// </summary>
      /// <param name="databaseData">The database data to save.</param>
      /// <param name="writer">The writer to write the pieces to.</param>
      public void SaveData(RecordInfo databaseData, XmlWriter writer)
      {
         PasswordLiveData data = (PasswordLiveData)databaseData;
         if (data.Passwords.Count > 0)
         {
            // Missing passwords are written as 0. After a reload they come back as the value 0,
            // not null.
            writer.WriteElementString(s_XmlPasswords, data.Passwords.Select(vp => vp.Password ?? (ushort)0).ToHexList());
         }
      }

      /// <summary>
      /// Loads the definition. 
      /// </summary>
      /// <param name="reader">The reader to load the data.</param>
      /// <returns>The record data read.</returns>
      public RecordInfo LoadData(XmlReaderEx reader)
      {
         PasswordLiveData data = new PasswordLiveData();

         foreach (string node in reader.ChildNodes)
         {
            if (reader.Name == s_XmlPasswords)
            {
               // Each hex value becomes one item in file order. The element holds every password
               // in a single list.
               foreach (ushort passwordPiece in reader.ReadElementContentAsString().ParseHexListUShort())
               {
                  var item = new PasswordLiveItemData();
                  item.Password = passwordPiece;
                  data.Passwords.Add(item);
               }
            }
         }

         return data;
      }
   }
}
