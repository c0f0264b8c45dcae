/*
 * A MelonLoader mod that, when F8 is pressed, runs a coroutine that forces managed garbage
 * collection, asks Unity to unload unused assets, and waits frame by frame for that to finish. It
 * then logs managed heap size before and after. The cleanupRunning flag blocks a second run until
 * the coroutine reaches its end.
 */
using System;
using System.Collections;
using MelonLoader;
using UnityEngine;
using Resources = UnityEngine.Resources;

namespace BonelabMemoryCleanup
{
    public class MemoryCleanupMod : MelonMod
    {
        private bool cleanupRunning;

        public override void OnInitializeMelon()
        {
            LoggerInstance.Msg("Loaded! Press F8 to request unused asset cleanup.");
        }

        public override void OnUpdate()
        {
            if (Input.GetKeyDown(KeyCode.F8) && !cleanupRunning)
            {
                cleanupRunning = true;
                LoggerInstance.Msg("Starting memory cleanup request...");
                MelonCoroutines.Start(CleanupRoutine());
            }
        }

        private IEnumerator CleanupRoutine()
        {
            long before = GC.GetTotalMemory(false);

            // Collecting, running finalizers, then collecting again also frees objects that
            // finalizers released after the first pass.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            AsyncOperation operation = null;

            try
            {
                // Only this call is guarded; on an exception, operation stays null and the wait
                // below is skipped.
                operation = Resources.UnloadUnusedAssets();
            }
            catch (Exception ex)
            {
                LoggerInstance.Error(ex.ToString());
            }

            if (operation != null)
            {
                // Yielding null resumes the loop next frame, so the game keeps running while the
                // unload proceeds.
                while (!operation.isDone)
                    yield return null;
            }

            GC.Collect();

            long after = GC.GetTotalMemory(false);

            // Dividing by 1048576 (1024 squared) turns bytes into MiB; for example, 52428800 bytes
            // prints 50.0 MiB.
            LoggerInstance.Msg($"Managed memory before: {before / 1048576.0:F1} MiB");
            LoggerInstance.Msg($"Managed memory after: {after / 1048576.0:F1} MiB");
            LoggerInstance.Msg("Cleanup request finished. Active assets may remain loaded.");

            cleanupRunning = false;
        }
    }
}
