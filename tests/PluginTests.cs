/*
 * Each test passes a space-separated argument string to the example's Main and checks the printed
 * lines. The console writer is swapped for the run and put back afterwards.
 */
using System;
using System.IO;
using HarmonyLib;
using Xunit;

namespace TameAnywhere
{
    // Each test runs the example, which loads the plug-in as the host does, and reads what it printed.
    public class PluginTests
    {
        private static string Run(string args)
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Program.Main(args.Split(' '));
            }
            finally
            {
                // Restored in finally, so a throwing Main does not leave later tests writing into
                // this capture.
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void AwakePatchesTamingUpdateAndOnDestroyRemovesThePatch()
        {
            Assert.Contains("20 s: 43 s left", Run("60 30 20"));
            // OnDestroy must have removed every patch owned by the plug-in's id.
            Assert.False(Harmony.HasAnyPatches(Plugin.Guid));
        }

        [Fact]
        public void ShortGapsOnlyMoveTheBaselineAndCatchUpStopsAtTheFeedingsEndOnce()
        {
            var output = Run("60 30 3 6 20 100 200");
            Assert.Contains("6 s: 60 s left", output);
            Assert.Contains("20 s: 49 s left", output);
            Assert.Contains("100 s: 39 s left", output);
            // Same value at 200 s as at 100 s: time left stops falling once catch-up has reached
            // the end of the feeding.
            Assert.Contains("200 s: 39 s left", output);
        }

        [Fact]
        public void CatchUpThatLeavesNoTimeTamesAndATamedCreatureIsLeftAlone()
        {
            var output = Run("10 30 25 40");
            Assert.Contains("25 s: -12 s left, tamed: True", output);
            Assert.Contains("40 s: -12 s left", output);
        }

        [Fact]
        public void FailedCatchUpIsLoggedOnceAndTheTickGoesOn()
        {
            var output = Run("60 1e30 10 20");
            // Splitting on the message yields one more piece than it occurs, so 2 means it was
            // logged once across both ticks.
            Assert.Equal(2, output.Split("[Error  :Tame Anywhere] Catch-up").Length);
            Assert.Contains("20 s: 60 s left", output);
        }
    }
}
