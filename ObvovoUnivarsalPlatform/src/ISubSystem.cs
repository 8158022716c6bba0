namespace Obvovo.UnivarsalPlatform
{
    /// <summary>
    /// What each subsystem of a platform shares: it is started and stopped by its IMain.
    /// </summary>
    public interface ISubSystem
    {
        event InitializedEventHandler Initialized;
        event ShutdownedEventHandler Shutdowned;

        IMain ParentInterface { get; }

        bool IsInitialized { get; }

        bool Initialize();
        bool Shutdown();
    }
}
