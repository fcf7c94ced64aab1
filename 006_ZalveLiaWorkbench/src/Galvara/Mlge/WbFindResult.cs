/*
 * Outcomes a find-and-replace pass can return, from no match to cancel or error.
 */
namespace ZalveLia.Workbench.Galvara.Mlge
{
  public enum WbFindResult
  {
    NotFound,
    EndOfDocument,
    Found,
    Cancel,
    Error
  }
}
