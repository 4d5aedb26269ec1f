namespace Apps.LicensedApp
{
    /// <summary>
    /// An application that a licence is issued for.
    /// </summary>
    public interface IAppInfo
    {
        string Company { get; }
        string Product { get; }
        string Version { get; }
    }
}
