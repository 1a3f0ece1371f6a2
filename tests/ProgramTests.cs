/*
 * Checks the built program end to end by starting the Launcher file in the test folder as child
 * processes and reading the log.txt beside them, and checks settings loading directly. Each
 * process test deletes the log, starts one or two copies, polls until a marker appears the
 * expected number of times, and kills any copy still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GlobalParams;
using Resources;
using Xunit;

namespace Launcher.Tests
{
    // Starts the built program the README's way; one class, so that no two tests' copies run at once.
    public class ProgramTests
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string Log = Path.Combine(Dir, "log.txt");

        static Process Start(bool display)
        {
            // UseShellExecute must be false for the EnvironmentVariables change below to reach the
            // child.
            var info = new ProcessStartInfo(Path.Combine(Dir, "Launcher"), "Launcher.exe") { WorkingDirectory = Dir, UseShellExecute = false };
            if (!display)
                info.EnvironmentVariables.Remove("DISPLAY");
            return Process.Start(info);
        }

        static bool LogShows(int id, int times)
        {
            // Counting works by splitting: a log holding the mark twice splits into three pieces,
            // so times 2 passes once a second occurrence is written.
            string mark = " " + StringLookup.PTLUGt6vO(id);
            // Up to 300 checks 100 ms apart, about 30 seconds, sleeping after each miss.
            for (int i = 0; i < 300; i++, Thread.Sleep(100))
                if (File.Exists(Log) && File.ReadAllText(Log).Split(new[] { mark }, StringSplitOptions.None).Length > times)
                    return true;
            return false;
        }

        static void End(params Process[] copies)
        {
            foreach (Process copy in copies)
                if (!copy.HasExited)
                    copy.Kill();
        }

        [Fact]
        public void StartOpensTheWindowAndLogsTheStart()
        {
            File.Delete(Log);
            Process program = Start(true);
            try
            {
                Assert.True(LogShows(154, 1));
                // Waits a second so that a copy that ends right after logging fails the next
                // check.
                Thread.Sleep(1000);
                Assert.False(program.HasExited);
            }
            finally { End(program); }
        }

        [Fact]
        public void NewCopyClosesTheOtherCopy()
        {
            File.Delete(Log);
            Process first = Start(true);
            Assert.True(LogShows(154, 1));
            Process second = Start(true);
            try
            {
                // Starting a second copy must make the first exit within 30 seconds, while the
                // second keeps running.
                Assert.True(first.WaitForExit(30000));
                Assert.True(LogShows(154, 2));
                Assert.False(second.HasExited);
            }
            finally { End(first, second); }
        }

        [Fact]
        public void StartWithoutDisplayLogsTheFailureAndEnds()
        {
            File.Delete(Log);
            Process program = Start(false);
            Assert.True(program.WaitForExit(30000));
            Assert.True(LogShows(216, 1));
            Assert.Contains("Exception:", File.ReadAllText(Log));
        }
    }

    public class ConfigInfoTests
    {
        [Fact]
        public void InitalParmLoadsKeyValueLinesAndPassesOverOthers()
        {
            GlobalStatic.AppData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The folder name comes from this without its extension, so the settings go under
            // AppData/Launcher.
            GlobalStatic.AppStartFile = "/opt/Launcher.exe";
            Directory.CreateDirectory(Path.Combine(GlobalStatic.AppData, "Launcher"));
            File.WriteAllLines(Path.Combine(GlobalStatic.AppData, "Launcher", "settings.ini"), new[] { "Language=zh", "not a setting" });
            ConfigInfo.InitalParm();
            Assert.Equal("zh", ConfigInfo.Parms["Language"]);
            Assert.Single(ConfigInfo.Parms);
        }
    }
}
