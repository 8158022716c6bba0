/*
 * Handler, without arguments, for a subsystem's Shutdowned event.
 */
namespace Obvovo.UnivarsalPlatform
{
    public delegate void ShutdownedEventHandler();
}
