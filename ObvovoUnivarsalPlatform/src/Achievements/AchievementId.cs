namespace Obvovo.UnivarsalPlatform.Achievements
{
    /// <summary>
    /// An achievement by its API name, which ToString gives back.
    /// </summary>
    public sealed class AchievementId
    {
        private readonly string _id;

        public AchievementId(string parId)
        {
            _id = parId;
        }

        public override string ToString()
        {
            return _id;
        }
    }
}
