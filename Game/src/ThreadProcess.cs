/*
 * Runs a delegate on its own thread inside a started task, then, after awaiting the task, invokes
 * the optional callback; the delegate's bool result is ignored.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

public class ThreadProcess
{
    public static async void SetProcess(Func<bool> method, Action onFinish = null)
    {
        Task _task = Processing(method);
        await _task;

        if (_task.IsCompleted) { onFinish?.Invoke(); }
        if (_task.IsFaulted) { Debug.Log("Task Fail"); }
        if (_task.IsCanceled) { Debug.Log("Task Canceled"); }

        _task.Dispose();
    }

    static Task Processing(Func<bool> method)
    {
        Task _task = new Task(() =>
        {
            Thread _thread = new Thread(() =>
            {
                method();
            });
            _thread.Start();
            // Join holds the task until the delegate returns, so awaiting the task waits for the
            // delegate itself.
            _thread.Join();
        });
        _task.Start();

        return _task;
    }
}
