/*
 * Runs the mod on the stubs through two F8 rounds, draining the coroutine after each, and expects
 * the log to hold the load line and exactly two cleanup reports.
 */
#:package xunit.v3@4.0.3
#:project ../src/BonelabMemoryCleanup/BonelabMemoryCleanup.csproj
using BonelabMemoryCleanup;
using MelonLoader;
using UnityEngine;
using Xunit;

public class MemoryCleanupModTests
{
    [Fact]
    public void F8RunsOneCleanupAtATimeAndAnotherAfterIt()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        var mod = new MemoryCleanupMod();
        mod.OnInitializeMelon();
        for (int i = 0; i < 2; i++)
        {
            Input.KeyDown = KeyCode.F8;
            mod.OnUpdate();
            // F8 is still down here, yet no second cleanup may start while one runs.
            mod.OnUpdate();
            while (MelonCoroutines.Tick())
            {
            }
        }

        Assert.Matches(@"^Loaded! Press F8 to request unused asset cleanup\.\n(Starting memory cleanup request\.{3}\n.*before: [\d.]+ MiB\n.*after: [\d.]+ MiB\nCleanup request finished\..*\n){2}$", log.ToString());
    }
}
