/*
 * Pairs a diagnostic item's name with its units text in two public string fields.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.Diagnostics
{
  public struct InternationalDiagnosticText
  {
    public String Name;
    public String Units;
  }
}
