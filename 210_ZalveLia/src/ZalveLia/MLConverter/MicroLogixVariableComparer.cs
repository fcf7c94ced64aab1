/*
 * Orders MicroLogixVariable objects. Nulls sort before any variable. Otherwise the split name
 * parts are compared one by one in a fixed order, and the first part that differs decides the
 * result.
 */
using System;
using System.Collections.Generic;

namespace ZalveLia.MLConverter
{
  class MicroLogixVariableComparer : IComparer<MicroLogixVariable>
  {
    public int Compare(MicroLogixVariable var1Variable, MicroLogixVariable var2Variable)
    {
      if (var1Variable == null)
      {
        if (var2Variable == null)
        {
          // both variables are null
          return 0;
        }
        else
        {
          // second variable is greater
          return -1;
        }
      }
      else
      {
        if (var2Variable == null)
        {
          // first variable is greater
          return 1;
        }
      }

      // Order of significance, from FileIndicator down to BitNumber; a later part matters only
      // when all earlier parts are equal.
      List<VariableNamePart> order = new List<VariableNamePart>();
      order.Add(VariableNamePart.FileIndicator);
      order.Add(VariableNamePart.FileType);
      order.Add(VariableNamePart.FileNumber);
      order.Add(VariableNamePart.SlotNumber);
      order.Add(VariableNamePart.WordNumber);
      order.Add(VariableNamePart.StructMember);
      order.Add(VariableNamePart.BitNumber);
      
      foreach (VariableNamePart item in order)
      {
        string firstValue = var1Variable.SplittedParts[item];
        string secondValue = var2Variable.SplittedParts[item];

        int firstNumber;
        int secondNumber;
        // The single & makes both TryParse calls run, so both numbers are set whenever both values
        // parse.
        bool bothAreNumber = int.TryParse(firstValue, out firstNumber) & int.TryParse(secondValue, out secondNumber);
        
        // Numeric parts compare by value, so "9" sorts before "10"; ordinal string order would put
        // "10" first.
        if (bothAreNumber)
        {
          if (firstNumber == secondNumber)
          {
            // equal, compare next parameter
            continue;
          }
          else if (firstNumber < secondNumber)
          {
            return -1;
          }
          else if (firstNumber > secondNumber)
          {
            // first variable is greater
            return 1;
          }
        }
        else
        {
          // Used when either part is not an integer. The ordinal result is returned as is, so it
          // can be any negative or positive number, not only -1 or 1.
          int result = string.Compare(firstValue, secondValue, StringComparison.Ordinal);
          if ( result != 0)
          {
            return result;
          }
          // equal, compare next parameter
        }
      }
      return 0;
    }
  }
}
