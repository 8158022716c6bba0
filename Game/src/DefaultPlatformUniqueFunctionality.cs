/// <summary>
/// Implements every platform hook as an empty method, so calls do nothing.
/// </summary>
public class DefaultPlatformUniqueFunctionality : IPlatformUniqueFunctionality
{
    public void BeginFastLoading() { }

    public void EndFastLoading() { }

    public void Initialize() { }
}
