namespace RaldaNo.Logger
{
    /// <summary>Wraps a logger of a specific logger framework.</summary>
    public interface ILogWrapper
    {
    }
}
