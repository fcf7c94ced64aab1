using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace SELDALOR.CatalogService
{
  public class HelpAboutInformation : IHelpAboutInformation
  {
    public HelpAboutInformation(string name, string copyright, Version version, Uri url)
    {
      if (string.IsNullOrEmpty(name))
        throw new ArgumentException("name must have valid text");
      if (copyright == null)
        copyright = string.Empty;
      if (version == null)
        throw new ArgumentNullException("version");

      Name = name;
      Copyright = copyright;
      Version = version;
      Url = url;

      m_roHelpAboutInformation =
        new ReadOnlyCollection<IHelpAboutInformation>(m_helpAboutInformation);
    }

    #region IHelpAboutInformation Members

    public string Name { get; private set; }

    public string Copyright { get; private set; }

    public Version Version { get; private set; }

    public Uri Url { get; private set; }

    public IEnumerable<IHelpAboutInformation> SubcomponentHelpAboutInformation
    {
      get
      {
        return m_roHelpAboutInformation;
      }
    }

    #endregion IHelpAboutInformation Members

    #region Public Functions

    public void Add(IHelpAboutInformation subcomponentHelpAbout)
    {
      m_helpAboutInformation.Add(subcomponentHelpAbout);
    }
    public void AddRange(IEnumerable<IHelpAboutInformation> subcomponentHelpAbouts)
    {
      m_helpAboutInformation.AddRange(subcomponentHelpAbouts);
    }

    #endregion

    #region Private Variables

    private ReadOnlyCollection<IHelpAboutInformation> m_roHelpAboutInformation;
    /// <summary>
    /// Field initializers run before the constructor body, so the wrapper built there gets a
    /// non-null list.
    /// </summary>
    private List<IHelpAboutInformation> m_helpAboutInformation =
      new List<IHelpAboutInformation>();

    #endregion
  }
}
