namespace Obvovo.UnivarsalPlatform
{
    /// <summary>
    /// A user signed in on this device, in the platform's own form.
    /// </summary>
    public interface ILocalUserId
    {
    }
}
