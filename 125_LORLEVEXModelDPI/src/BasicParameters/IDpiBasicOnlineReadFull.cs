namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// The value object that reads all data of a parameter item in one request.
    /// </summary>
    public interface IDpiBasicOnlineReadFull : IDpiBasicParameterItemValue
    {
    }
}
