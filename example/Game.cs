#:project ../src/BonelabMemoryCleanup/BonelabMemoryCleanup.csproj
// Stands in for BONELAB and MelonLoader: loads the mod, then runs a frame per line of input.
using BonelabMemoryCleanup;
using MelonLoader;
using UnityEngine;

var mod = new MemoryCleanupMod();
mod.OnInitializeMelon();
while (Console.ReadLine() is { } line)
{
    // Other lines clear the key, so each F8 counts for one frame.
    Input.KeyDown = line == "F8" ? KeyCode.F8 : null;
    mod.OnUpdate();
    MelonCoroutines.Tick();
}

while (MelonCoroutines.Tick())
{
}
