namespace Obvovo.UnivarsalPlatform
{
    /// <summary>
    /// A user's account on the platform, in the platform's own form.
    /// </summary>
    public interface IAccountId
    {
    }
}
