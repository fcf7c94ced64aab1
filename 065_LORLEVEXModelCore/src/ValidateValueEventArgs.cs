/*
 * Event data that pairs a changing element with the responses to validate; the constructor copies
 * the sequence into a read-only list, so later changes to the source do not show through.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
  public class ValidateValueEventArgs : EventArgs
  {
    public ValidateValueEventArgs(IChangingData element, IEnumerable<IValidateResponse> values)
    {
      Element   = element;
      ToValidate = new List<IValidateResponse>(values).AsReadOnly();
    }

    public IChangingData Element { get; private set; }

    public IReadOnlyList<IValidateResponse> ToValidate { get; private set; }
  }
}
