namespace Obvovo.UnivarsalPlatform
{
    /// <summary>
    /// One platform as the game starts, runs and stops it. Its subsystems come from
    /// SubSustemProvider.
    /// </summary>
    public interface IMain
    {
        /// <summary>
        /// False when the platform could not be started.
        /// </summary>
        bool Initialize();

        /// <summary>
        /// Called once a frame, so the platform's answers reach their events.
        /// </summary>
        void Update();

        void Shutdown();
    }
}
