/*
 * Each test gets a fresh temp folder, points the static GlobalValues at a test registry key and at
 * a host path with no file, then clears the test key; Dispose clears it again and deletes the
 * folder. Because GlobalValues is static, these redirections stay in force for the rest of the
 * test process. The tests cover the file log line format, how the registry logging mode treats a
 * stale host registration, unregistering one client, and the AmIAlive mutex probe.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

using Microsoft.Win32;
using Xunit;

namespace ApplicationLogger.Tests
{
    // No test here may reach a MessageBox or let the ApplicationLogger constructor start the logger host:
    // the host path is pointed where no host is, and no test logs through an ApplicationLogger that holds a host.
    public class ApplicationLoggerTests : IDisposable
    {
        private const String TestKeyPath = "Software\\ApplicationLoggerTests";
        /// <summary>
        /// Used as a host pid that no running process is expected to have, which makes the
        /// registration stale.
        /// </summary>
        private const int StaleHostPid = int.MaxValue;
        private String m_tempDir;
        private String m_ownPid;

        public ApplicationLoggerTests()
        {
            m_tempDir = Path.Combine(Path.GetTempPath(), "ApplicationLoggerTests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_tempDir);
            m_ownPid = Process.GetCurrentProcess().Id.ToString();
            GlobalValues.LoggerRegistryKeyPath = TestKeyPath + "\\Hosts";
            GlobalValues.ApplicationLoggerExePath = Path.Combine(m_tempDir, "NoHost.exe");
            // With throwOnMissingSubKey false, nothing fails on a clean run, and leftovers from an
            // earlier run are removed.
            Registry.CurrentUser.DeleteSubKeyTree(TestKeyPath, false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(TestKeyPath, false);
            Directory.Delete(m_tempDir, true);
        }

        [Fact]
        public void FileLogAppendsOneLinePerMessageAndNothingForANullArgument()
        {
            String fileName = Path.Combine(m_tempDir, "file.log");

            Logger.LogWarningMsg(fileName, "Cls", "Fnc", "first");
            // The null function name drops this message, so only two lines are expected in the
            // file.
            Logger.LogErrorMsg(fileName, "Cls", null, "dropped");
            Logger.LogExceptionBadMsg(fileName, "Cls", "Fnc", "second");

            String[] lines = File.ReadAllLines(fileName);
            Assert.Equal(2, lines.Length);
            // Each line holds two dot-separated number triplets, then the LogMessageTypes name,
            // class, function and message, each in angle brackets.
            Assert.Matches(@"^<\d+\.\d+\.\d+> <\d+\.\d+\.\d+> <WARNING> <Cls> <Fnc> <first>$", lines[0]);
            Assert.Matches(@"^<\d+\.\d+\.\d+> <\d+\.\d+\.\d+> <EXCEPTION_BAD> <Cls> <Fnc> <second>$", lines[1]);
        }

        // A stale registration (a host pid that no longer runs) is reset to 0 in LogToWindow mode only.
        [Theory]
        [InlineData(null, StaleHostPid)]
        [InlineData(0, StaleHostPid)]
        [InlineData(1, 0)]
        public void LoggingModeFromTheRegistryDecidesWhetherTheHostRegistrationIsTouched(int? mode, int expectedHostPid)
        {
            // The mode value's name is lower case: getLoggingMode lowercases the path, and Mono's value names are case-sensitive
            using (RegistryKey modeKey = Registry.CurrentUser.CreateSubKey(TestKeyPath + "\\Client"))
            {
                // In the null case the Client key exists but has no mode value.
                if (null != mode)
                {
                    modeKey.SetValue("loggingmode", mode.Value, RegistryValueKind.DWord);
                }
            }
            using (RegistryKey hostsKey = Registry.CurrentUser.CreateSubKey(GlobalValues.LoggerRegistryKeyPath))
            {
                hostsKey.SetValue(m_ownPid, StaleHostPid, RegistryValueKind.DWord);
            }

            // Only side effects are checked: the value path is given in mixed case, and the
            // constructor's effect on this pid's registration is read back below.
            new ApplicationLogger("HKEY_CURRENT_USER\\" + TestKeyPath + "\\Client\\LoggingMode", Path.Combine(m_tempDir, "out"));

            using (RegistryKey hostsKey = Registry.CurrentUser.OpenSubKey(GlobalValues.LoggerRegistryKeyPath))
            {
                // An absent mode and mode 0 leave the stale pid in place; mode 1 resets it to 0.
                Assert.Equal(expectedHostPid, hostsKey.GetValue(m_ownPid));
            }
        }

        [Fact]
        public void UnRegisterLoggerClientRemovesOnlyTheGivenProcessRegistration()
        {
            using (RegistryKey hostsKey = Registry.CurrentUser.CreateSubKey(GlobalValues.LoggerRegistryKeyPath))
            {
                hostsKey.SetValue(m_ownPid, 5, RegistryValueKind.DWord);
                hostsKey.SetValue("4000000", 7, RegistryValueKind.DWord);
            }

            Assert.True(ApplicationLogger.UnRegisterLoggerClient(4000000));
            // The second call finds nothing left under that name and returns false.
            Assert.False(ApplicationLogger.UnRegisterLoggerClient(4000000));

            using (RegistryKey hostsKey = Registry.CurrentUser.OpenSubKey(GlobalValues.LoggerRegistryKeyPath))
            {
                Assert.Equal(new String[] { m_ownPid }, hostsKey.GetValueNames());
            }
        }

        [Fact]
        public void AmIAliveRunningIsTrueOnlyForAHeldName()
        {
            String name = "ApplicationLoggerTests." + Guid.NewGuid().ToString("N");

            Assert.False(AmIAlive.Running(name, true));
            // The probe holds nothing: ApplicationLogger polls it until its host holds the name
            Assert.False(AmIAlive.Running(name, true));
            // With initiallyOwned true, the test thread holds the name until the using block ends.
            using (Mutex held = new Mutex(true, name))
            {
                Assert.True(AmIAlive.Running(name, true));
                AmIAlive.Close();
            }
        }
    }
}
