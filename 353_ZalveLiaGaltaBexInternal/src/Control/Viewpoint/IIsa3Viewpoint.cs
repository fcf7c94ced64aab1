/*
 * Part carrying a settable Guid, which Browsable(false) hides from property browsers.
 */
namespace ZalveLia.GaltaBex.Internal.Control.Viewpoint
{
   using System;
   using System.ComponentModel;
   using ZalveLia.Acf;

   public interface IIsa3Viewpoint : IAcfPart
   {
      [Browsable(false)]
      Guid Guid { get; set; }
   }
}
