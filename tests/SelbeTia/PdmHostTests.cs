using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace SelbeTia.Tests
{
    /// <summary>
    /// The start as README gives it: example/PdmHost with a copy of its sample state.
    /// </summary>
    public class PdmHostTests
    {
        [Fact]
        public void Start_LoadsTheAddInAndARefusedStateChangeCancels()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pdmhost-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string state = Path.Combine(dir, "state.json");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-state.json"), state);
            MethodInfo main = Assembly.Load("PdmHost").GetType("PdmHost.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, main.Invoke(null, new object[] { new[] { state, "poststate", "Projects/bracket.sldasm", "Approve" } }));
            }
            finally
            {
                Console.SetOut(console);
                Directory.Delete(dir, true);
            }
            Assert.StartsWith("Add-in: SelbeTia 2500", output.ToString());
            Assert.Contains("Menus: 1 About, 2 Debug log, 3 BOM export", output.ToString());
            Assert.EndsWith("mbCancel: -1" + Environment.NewLine, output.ToString());
        }
    }
}
