namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// Access types of the DPI password object, as read into <see cref="PasswordDefinitionData.AccessType"/>.
   /// Written from the callers: the wire numbers are not in the tree (read = bit 0, write = bit 1 is assumed).
   /// </summary>
   internal static class PasswordAccessTypes
   {
      public const byte Read = 0x01;
      public const byte Write = 0x02;
      public const byte ReadWrite = Read | Write;
   }
}
