namespace Obvovo.UnivarsalPlatform
{
    /// <summary>
    /// What a platform answered for one local user.
    /// </summary>
    public abstract class UserResultArgs
    {
        public ILocalUserId UserId { get; }
        public IResult Result { get; }

        protected UserResultArgs(ILocalUserId parUserId, IResult parResult)
        {
            UserId = parUserId;
            Result = parResult;
        }
    }
}
