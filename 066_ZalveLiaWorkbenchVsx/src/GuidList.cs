namespace ZalveLia.Workbench.Vsx
{
  using System;

  /// <summary>
  /// List of Guids for options and the configuration dialog
  /// </summary>
  internal static class GuidList
  {
    /// <summary>
    /// Page Online option Guid
    /// </summary>
    public const string GuidOptionPageOnlineString = "CD94F524-9801-4661-AB85-8A067BFF63C8";
    /// <summary>
    /// The Guid and its string form must hold the same value. Attribute arguments need a constant,
    /// hence the string.
    /// </summary>
    public static readonly Guid GuidOptionPageOnlineColor = new Guid("5A8665AA-9CD3-4bf5-A1CA-9BCD2DEB3A4E");
    public const string GuidOptionPageOnlineColorString = "5A8665AA-9CD3-4bf5-A1CA-9BCD2DEB3A4E";

    public const string GuidOptionInternationalPageString = "969A16E1-C384-4aa9-9723-C63AAD579E70";

    public const string GuidOnlineColorServiceString = "84DB2435-9881-4233-967E-55F046FE0632";

  }
}
