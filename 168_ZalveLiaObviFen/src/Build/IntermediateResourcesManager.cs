namespace ZalveLia.ObviFen.Build {
  using ZalveLia.Acf.Aam;
  using ZalveLia.ObviFen.Control.Iec61131;
  using System;

  /// <summary>
  /// Method to generate Zip file from embedded project.
  /// </summary>
  /// <param name="resource">Resource object.</param>
  /// <param name="zipPath">Where to generate the Zip file.</param>
  public delegate void EmbeddedSourceFileGenerateMethod(IIsa5Resource resource, String zipPath);

}
