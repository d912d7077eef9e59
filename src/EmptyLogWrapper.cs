namespace RaldaNo.Logger
{
    /// <summary>Empty logger that logs nothing.</summary>
    /// <seealso cref="ILogWrapper" />
    public class EmptyLogWrapper : ILogWrapper
    {
    }
}
