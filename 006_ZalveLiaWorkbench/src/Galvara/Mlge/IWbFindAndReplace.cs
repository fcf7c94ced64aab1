/*
 * Lets an editor report search support, give an initial pattern and run one pass through a
 * context.
 */
namespace ZalveLia.Workbench.Galvara.Mlge
{
  public interface IWbFindAndReplace
  {
    bool IsSupported();
    string GetInitialPattern();
    WbFindResult FindAndReplace(IWbFindAndReplaceContext context, bool startFromBeginning);
  }
}
