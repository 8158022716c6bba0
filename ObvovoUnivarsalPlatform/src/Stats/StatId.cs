namespace Obvovo.UnivarsalPlatform.Stats
{
    /// <summary>
    /// A stat by its API name, which ToString gives back.
    /// </summary>
    public sealed class StatId
    {
        private readonly string _id;

        public StatId(string parId)
        {
            _id = parId;
        }

        public override string ToString()
        {
            return _id;
        }
    }
}
