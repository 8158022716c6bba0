/*
 * Checks three things. ChooseNewStoryline, drawn many times, must give exactly the listed
 * storylines for each set of completed ones. The finish callback given to ThreadProcess.SetProcess
 * must see what the work callback did. Program.RunRuntimeInitializeMethods must include
 * PlatformUniqueFunctionality.Init among the methods it reports.
 */
using System;
using System.Linq;
using System.Threading;
using Example;
using Xunit;

public sealed class GameTests
{
    [Theory]
    [InlineData("", "IFPW MDPM")]
    [InlineData("IFPW", "USNME DCAS TCAC")]
    [InlineData("IFPW MDPM", "USNME DCAS")]
    [InlineData("IFPW DCAS", "USNME TCAC")]
    [InlineData("IFPW USNME", "DCAS TCAC")]
    [InlineData("USNME DCAS", "TCAC")]
    [InlineData("IFPW USNME TCAC", "DCAS")]
    [InlineData("IFPW DCAS TCAC", "USNME")]
    [InlineData("MDPM USNME DCAS TCAC", "IFPW")]
    [InlineData("IFPW USNME DCAS TCAC", "MDPM")]
    [InlineData("IFPW MDPM USNME DCAS TCAC", "NULL")]
    public void ChoosesEachStorylineOfItsBranchAndNoOther(string completed, string choices)
    {
        // An empty string splits into no entries, so the first case passes an empty completed
        // list.
        var completedTypes = completed.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<StoryLineType>).ToList();

        // The rarest choice has 6 chances in 101, so 2000 draws all but surely see it.
        var chosen = Enumerable.Range(0, 2000).Select(_ => StorylineManager.ChooseNewStoryline(completedTypes)).Distinct().OrderBy(type => type);

        // Both sides are sorted, so the order of draws does not matter. A listed choice that is
        // never drawn fails the test, and so does a drawn value outside the list.
        Assert.Equal(choices.Split(' ').Select(Enum.Parse<StoryLineType>).OrderBy(type => type), chosen);
    }

    [Fact]
    public void OnFinishRunsAfterTheMethodHasDoneItsWork()
    {
        bool workDone = false, workDoneAtFinish = false;
        using var finished = new ManualResetEventSlim();

        ThreadProcess.SetProcess(() =>
        {
            Thread.Sleep(200);
            workDone = true;
            return true;
        }, () =>
        {
            workDoneAtFinish = workDone;
            finished.Set();
        });

        // The wait is bounded at five seconds, so a finish callback that never runs fails the test
        // instead of hanging it.
        Assert.True(finished.Wait(5000));
        Assert.True(workDoneAtFinish);
    }

    [Fact]
    public void TheEngineStartRunsThePlatformHooksThroughTheirAttribute()
    {
        var ran = Program.RunRuntimeInitializeMethods();

        Assert.Contains(ran, method => method.DeclaringType == typeof(PlatformUniqueFunctionality) && method.Name == "Init");
    }
}
