/*
 * Sorts parameters by direction, then by their Order value: CompareByDirection ranks each
 * direction by its position in a fixed list, so Input, Hidden, EventInput and Init come before
 * Output, EventOutput, Init0 and Local. Its signature matches Comparison<IIsa5Parameter>, so it
 * can be passed directly to List<IIsa5Parameter>.Sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen
{
   public class Isa5ParameterDirectionOrdering
   {
      /// <summary>
      /// One shared, mutable list; OrderedParameterDirections hands out this same instance, so a
      /// change made through it alters every later comparison.
      /// </summary>
      private static IList<Isa5ParameterDirection> _orderedParametersDirection = new List<Isa5ParameterDirection>
                                                                                     {
                                                                                        Isa5ParameterDirection.Input,
                                                                                        Isa5ParameterDirection.Hidden,
                                                                                        Isa5ParameterDirection.EventInput,
                                                                                        Isa5ParameterDirection.Init,
                                                                                        Isa5ParameterDirection.Output,
                                                                                        Isa5ParameterDirection.EventOutput,
                                                                                        Isa5ParameterDirection.Init0,
                                                                                        Isa5ParameterDirection.Local
                                                                                     };

      public static IList<Isa5ParameterDirection> OrderedParameterDirections
      {
         get { return _orderedParametersDirection; }
      }

      public static int CompareByDirection(IIsa5Parameter x, IIsa5Parameter y)
      {
         if (x == null)
         {
            if (y == null)
            {
               return 0;
            }
            // Nulls sort first: two nulls are equal, and a null comes before any parameter.
            return -1;
         }
         if (y == null)
         {
            return 1;
         }

         // None and Retain are not in the list, so IndexOf gives -1 and such parameters sort
         // before Input; for example, Retain (-1) against Output (4) returns a negative result.
         int xIndex = OrderedParameterDirections.IndexOf(x.Direction);
         int yIndex = OrderedParameterDirections.IndexOf(y.Direction);

         int xCompareToy = xIndex.CompareTo(yIndex);

         if (xCompareToy != 0)
         {
            return xCompareToy;
         }
         
         // For the same direction, the parameters are compared by Order; this cast throws
         // InvalidCastException if a parameter does not implement IIsa5OrderedElement.
         return ((IIsa5OrderedElement)x).Order.CompareTo(((IIsa5OrderedElement)y).Order);

      }
   }
}
