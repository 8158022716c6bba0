using System;
/// <summary>
/// Interface for all sub-managers
/// </summary>
public interface IManagers
{
    /// <summary>
    /// onFinish is optional and receives a success flag.
    /// </summary>
    void Initialize(Action<bool> onFinish = null);
    void StartUp(bool fullReset = false, Action<bool> onFinish = null);
    void Reset(Action<bool> onFinish = null);
}
