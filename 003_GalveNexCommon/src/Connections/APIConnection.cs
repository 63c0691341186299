namespace GalveNex.Common.Connections
{
    /// <summary>
    /// The HTTP connection callers hold; API is its implementation.
    /// </summary>
    public interface APIConnection
    {
        string APIPost(Models.ViewModels.APIRequestVM vm);
    }
}
