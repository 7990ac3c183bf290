using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using Xunit;

// Windows, the shared server address and the one stand-in server process are used by one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Weldatia.SaleCommon.Tests
{
    internal static class TestHelp
    {
        /// <summary>Runs action while a timer on this thread answers every open form (a message box or a dialog).</summary>
        internal static void Answer(Action<Form> answer, Action action)
        {
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (s, e) => { foreach (Form f in new ArrayList(Application.OpenForms)) answer(f); };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
        }
    }

    /// <summary>The stand-in sale server, started as its README command starts it, on the port of its own config.</summary>
    public class SaleServerFixture : IDisposable
    {
        private readonly Process _server = Process.Start(new ProcessStartInfo("mono", "Core.Weldatia.SaleServer.exe")
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false,
            RedirectStandardOutput = true
        });

        public SaleServerFixture()
        {
            Assert.StartsWith("listening", _server.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            _server.Kill();
        }
    }
}
