/// <summary>
/// In order to accommodate the differences between the different platforms, parts of our game have to be unique on each platform. This interface keeps platform specific functionality out of the generic code.
/// </summary>
public interface IPlatformUniqueFunctionality
{
    /** When the game is initialized.
     *
     */
    void Initialize();

    /// <summary>
    /// Called before a loading phase; must be paired with EndFastLoading.
    /// </summary>
    void BeginFastLoading();
    void EndFastLoading();
}
