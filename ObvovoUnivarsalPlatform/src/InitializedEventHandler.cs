/*
 * Handler, without arguments, for a subsystem's Initialized event.
 */
namespace Obvovo.UnivarsalPlatform
{
    public delegate void InitializedEventHandler();
}
