/*
 * The outcome of a platform call, as each UserResultArgs carries it.
 */
namespace Obvovo.UnivarsalPlatform
{
    public interface IResult
    {
        bool IsSuccess { get; }
    }
}
