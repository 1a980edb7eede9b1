/*
 * Tests start the PdmHost example program through reflection on a throwaway copy of the sample
 * state file and check its exit code and console text. Run gives each call its own folder, puts
 * the state path ahead of the test's arguments, sends both standard output and standard error into
 * one writer, and undoes all of that in its finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace SelbeTia.Tests
{
    /// <summary>
    /// The start as README gives it: example/PdmHost with a copy of its sample state.
    /// </summary>
    public class PdmHostTests
    {
        /// <summary>Runs the host's Main on a copy of the sample state; its output and errors go to output.</summary>
        static object Run(StringWriter output, params string[] args)
        {
            // A new GUID-named folder per call keeps runs apart, so whatever the host writes to
            // state.json never reaches the shared sample file or another test's copy.
            string dir = Path.Combine(Path.GetTempPath(), "pdmhost-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string state = Path.Combine(dir, "state.json");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-state.json"), state);
            // Main is static and non-public, so it is found with these binding flags; Invoke hands
            // back its return value boxed, which the tests compare with 0 and 2.
            MethodInfo main = Assembly.Load("PdmHost").GetType("PdmHost.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // The current writers are kept so the finally block can put them back even when Main
            // throws.
            TextWriter console = Console.Out, error = Console.Error;
            Console.SetOut(output);
            Console.SetError(output);
            try
            {
                // For example, Run(o, "menu", "BOM export", "x") calls Main with {state, "menu",
                // "BOM export", "x"}.
                return main.Invoke(null, new object[] { new[] { state }.Concat(args).ToArray() });
            }
            finally
            {
                Console.SetOut(console);
                Console.SetError(error);
                // The recursive delete removes the state copy together with anything else the host
                // left in the folder.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Start_LoadsTheAddInAndARefusedStateChangeCancels()
        {
            var output = new StringWriter();
            Assert.Equal(0, Run(output, "poststate", "Projects/bracket.sldasm", "Approve"));
            Assert.StartsWith("Add-in: SelbeTia 2500", output.ToString());
            Assert.Contains("Menus: 1 About, 2 Debug log, 3 BOM export", output.ToString());
            Assert.EndsWith("mbCancel: -1" + Environment.NewLine, output.ToString());
        }

        [Fact]
        public void Start_TellsAFileNotInTheVaultInOneLine()
        {
            var output = new StringWriter();
            Assert.Equal(2, Run(output, "menu", "BOM export", "Projects/missing.sldasm"));
            Assert.EndsWith("Variable mapping" + Environment.NewLine + "Not in the vault: Projects/missing.sldasm" + Environment.NewLine, output.ToString());
        }
    }
}
