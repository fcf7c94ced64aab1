/*
 * Attribute that carries a settable PlatformSupported value for whatever it is applied to.
 */
using System.ComponentModel;
using System;
using JALROTIX.CommonLibrary;

namespace JALROTIX.PanelDeviceLibrary
{
   public class VersionSupportAttribute : Attribute
   {
      /// <summary>
      /// DefaultValue only declares this default for tools and does not assign the property.
      /// </summary>
      [DefaultValue(PlatformSupported.PVcOnly)]
      public PlatformSupported Platform { get; set; }
   }
}
