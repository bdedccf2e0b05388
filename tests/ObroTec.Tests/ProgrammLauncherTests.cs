/*
 * Checks the launcher's static Launch by setting up what it looks at and reading back what it
 * started. The constructor puts the stubs folder ahead of PATH, points LAUNCH_LOG at a file in a
 * fresh temp folder and makes that folder the working folder. Each test then creates one of the
 * launcher's registry keys, or none, calls Launch, and compares its result with the line that
 * StartedLine waits for. Failures that start nothing are checked through the captured trace text
 * instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.Win32;
using ObroTec.Code;
using Xunit;

namespace ObroTec.Tests
{
    /// <summary>
    /// The registry, PATH and the working folder are the whole process's, so every launch test
    /// stands in this one class, whose tests xunit runs one at a time.
    /// </summary>
    public class ProgrammLauncherTests : IDisposable
    {
        /// <summary>
        /// CallerFilePath gives this source file's compiled path, so the stubs folder is found two
        /// levels above the test project's folder whatever the working folder is.
        /// </summary>
        private static readonly string Stubs = Path.GetFullPath(Path.Combine(SourceFolder(), "..", "..", "stubs"));
        /// <summary>
        /// Kept from load time so each test puts its folder in front of the system PATH once,
        /// rather than stacking prefixes from earlier tests.
        /// </summary>
        private static readonly string SystemPath = Environment.GetEnvironmentVariable("PATH");
        /// <summary>
        /// The line the log should hold when the launcher opens the download page instead of the
        /// program.
        /// </summary>
        private const string SiteLine = "IExplore.exe " + ProgrammLauncher.ProgrammSiteUrl;

        private readonly string temp = NewFolder();
        private readonly StringWriter trace = new StringWriter();
        private readonly TraceListener listener;

        static ProgrammLauncherTests()
        {
            // Set once, before any test touches Registry, so that under Mono the keys are written
            // into a fresh temp folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewFolder());
        }

        public ProgrammLauncherTests()
        {
            Environment.SetEnvironmentVariable("PATH", Stubs + Path.PathSeparator + SystemPath);
            Environment.SetEnvironmentVariable("LAUNCH_LOG", Path.Combine(temp, "launch.log"));
            // OtherFailuresAreTracedAndReturnFalse relies on this for its empty program file.
            Environment.CurrentDirectory = temp;
            listener = new TextWriterTraceListener(trace);
            Trace.Listeners.Add(listener);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(listener);
            // The false argument means a missing key raises no error, as happens after tests that
            // create neither key.
            Registry.LocalMachine.DeleteSubKeyTree(ProgrammLauncher.ProgrammRegistryKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(ProgrammLauncher.ProgrammRegistryKeyWow64, false);
        }

        [Theory]
        [InlineData(LaunchMode.OpenMainScreen, "Evernote")]
        [InlineData(LaunchMode.NewTextNote, "Evernote /NewNote")]
        [InlineData(LaunchMode.NewInkNote, "Evernote /NewInkNote")]
        [InlineData(LaunchMode.NewWebCamNote, "Evernote /NewWebCamNote")]
        public void InstalledStartsTheProgramWithTheModesArgument(LaunchMode mode, string started)
        {
            // The key is created empty and closed at once; these tests need nothing in it, only
            // that it exists.
            Registry.LocalMachine.CreateSubKey(ProgrammLauncher.ProgrammRegistryKey).Close();

            Assert.True(ProgrammLauncher.Launch(mode));
            Assert.Equal(started, StartedLine());
        }

        [Fact]
        public void TheWow64KeyAloneCountsAsInstalled()
        {
            Registry.LocalMachine.CreateSubKey(ProgrammLauncher.ProgrammRegistryKeyWow64).Close();

            Assert.True(ProgrammLauncher.Launch(LaunchMode.NewInkNote));
            Assert.Equal("Evernote /NewInkNote", StartedLine());
        }

        [Fact]
        public void NotInstalledOpensTheDownloadPage()
        {
            Assert.True(ProgrammLauncher.Launch(LaunchMode.NewTextNote));
            Assert.Equal(SiteLine, StartedLine());
        }

        [Fact]
        public void InstalledButNotFoundOpensTheDownloadPage()
        {
            Registry.LocalMachine.CreateSubKey(ProgrammLauncher.ProgrammRegistryKey).Close();
            string browserOnly = NewFolder();
            // Only the browser stub is left on PATH, so the key says installed but the program
            // itself cannot be found.
            File.Copy(Path.Combine(Stubs, "IExplore.exe"), Path.Combine(browserOnly, "IExplore.exe"));
            Environment.SetEnvironmentVariable("PATH", browserOnly + Path.PathSeparator + SystemPath);

            Assert.True(ProgrammLauncher.Launch(LaunchMode.NewTextNote));
            Assert.Equal(SiteLine, StartedLine());
        }

        [Fact]
        public void OtherFailuresAreTracedAndReturnFalse()
        {
            Registry.LocalMachine.CreateSubKey(ProgrammLauncher.ProgrammRegistryKey).Close();
            // An empty file under the program's name cannot be started; the test expects that to
            // come back as a traced Win32Exception and false.
            File.WriteAllText(Path.Combine(temp, ProgrammLauncher.ExecFile), "");

            Assert.False(ProgrammLauncher.Launch(LaunchMode.NewTextNote));
            Assert.Contains("An error occured: System.ComponentModel.Win32Exception", trace.ToString());

            // 99 is not a defined LaunchMode. The trace text accumulates, so each check sees
            // everything written so far.
            Assert.False(ProgrammLauncher.Launch((LaunchMode)99));
            Assert.Contains("Unexpected Launch Mode: 99", trace.ToString());
        }

        private string StartedLine()
        {
            string log = Environment.GetEnvironmentVariable("LAUNCH_LOG");
            string text = "";
            // A started process runs on its own, so the log is polled every 100 ms, at most 100
            // times (about ten seconds), until it ends in a newline. A line written at 250 ms is
            // read on the third pass.
            for (int i = 0; i < 100 && !text.EndsWith("\n"); i++)
            {
                Thread.Sleep(100);
                text = File.Exists(log) ? File.ReadAllText(log) : "";
            }
            return text.Trim();
        }

        private static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        private static string SourceFolder([CallerFilePath] string file = "")
        {
            return Path.GetDirectoryName(file);
        }
    }
}
