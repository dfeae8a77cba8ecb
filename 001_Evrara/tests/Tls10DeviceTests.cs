/*
 * Drives Tls10Device and a bare Tls10 over serial ports served by Tls10Sim processes. Most tests
 * act through the device, disconnect it, then reopen the port with Tls10 to read what the light
 * source actually holds. Dispose disconnects the shared device first and then stops every process
 * still listed, so processes are cleaned up even after a failed assertion. StartSim returns only
 * once SetupDiWrap lists the port under the given adapter name, so search and connect can see it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using JalviRel.DsscDevices;
using Xunit;

namespace JalviRel.DeviceInterface.Evrara.Tests
{
    // Tls10Device against the light source's stand-in (stubs/Tls10Sim), run by socat on a pty
    // linked as COM<n> in the working folder, where SetupDiWrap's stand-in finds its registration.
    public class Tls10DeviceTests : IDisposable
    {
        /// <summary>
        /// Signal number passed to libc kill to stop the socat processes.
        /// </summary>
        const int SIGTERM = 15;
        static readonly string Sim = Path.Combine(AppContext.BaseDirectory, "Tls10Sim.dll");

        [DllImport("libc", EntryPoint = "kill")]
        static extern int Signal(int pid, int sig);

        readonly Tls10Device m_Device = new Tls10Device();
        readonly List<Process> m_Processes = new List<Process>();

        /// <summary>
        /// With onPty false, Tls10Sim runs directly under dotnet with stdin redirected and no pty;
        /// Stop then ends it by closing stdin instead of signalling.
        /// </summary>
        Process StartSim(string port, string adapter, bool onPty = true)
        {
            string sim = $"{Sim} {port} {adapter}";
            Process p = onPty ? Process.Start("socat", $"pty,link={port},raw,echo=0 \"exec:dotnet {sim}\"")
                              : Process.Start(new ProcessStartInfo("dotnet", sim) { RedirectStandardInput = true });
            m_Processes.Add(p);
            // Fails the test if the port is not registered under this adapter name within 10 s.
            Assert.True(SpinWait.SpinUntil(() => SetupDiWrap.GetComPorts(adapter).ContainsKey(port), 10000));
            return p;
        }

        void Stop(Process p)
        {
            if (p.StartInfo.RedirectStandardInput)
                p.StandardInput.Close();
            else
                Signal(p.Id, SIGTERM);
            p.WaitForExit();
            m_Processes.Remove(p);
        }

        public void Dispose()
        {
            m_Device.Disconnect();
            // Iterates over a copy because Stop removes each process from the list.
            foreach (Process p in m_Processes.ToArray())
                Stop(p);
        }

        static Tls10 Open(string port)
        {
            Tls10 tls = new Tls10 { ComPort = port };
            tls.Connect();
            return tls;
        }

        [Fact]
        public void SetsTheWavelengthThroughTheParameter()
        {
            StartSim("COM11", "USB Serial Port");
            m_Device.SetAddress("COM11");
            m_Device.Connect();
            using ManualResetEventSlim reached = new ManualResetEventSlim();
            m_Device.SetPointReached += (s, e) => reached.Set();

            m_Device.Parameters[0].SetPoint = 500;

            // Waits at most 10 s for SetPointReached; the device must then let go of the port so a
            // separate Tls10 can open it and read the wavelength back.
            Assert.True(reached.Wait(10000));
            m_Device.Disconnect();
            Tls10 tls = Open("COM11");
            Assert.Equal(500, tls.GetWavelength());
            tls.Disconnect();
        }

        [Fact]
        public void ConnectWithNoDeviceRaisesUserMsgAndStaysDisconnected()
        {
            m_Device.SetAddress("COM10");
            Assert.Throws<DeviceUserMsgException>(() => m_Device.Connect());
            Assert.False(m_Device.IsConnected);
        }

        [Fact]
        public void ConnectToALightSourceThatDoesNotAnswerClosesThePort()
        {
            // With -u data flows only one way, so Connect's first query hits Tls10's 1000 ms read
            // timeout and takes the TimeoutException path that disconnects.
            m_Processes.Add(Process.Start("socat", "-u pty,link=COM15,raw,echo=0 /dev/null"));   // takes the commands, never answers
            Assert.True(SpinWait.SpinUntil(() => File.Exists("COM15"), 10000));
            string pty = File.ResolveLinkTarget("COM15", false).FullName;

            Tls10 tls = Open("COM15");

            Assert.False(tls.IsConnected);
            // No file descriptor of this process may still point at the pty, which shows the port
            // was disposed, not just marked disconnected.
            Assert.DoesNotContain(pty, Directory.GetFiles("/proc/self/fd").Select(fd => new FileInfo(fd).LinkTarget));
        }

        [Fact]
        public void SearchMergesBothAdapterNamesWithoutDuplicates()
        {
            // COM21 is registered under two adapter names; the merged result must hold one entry
            // for it, with the description from the first name.
            StartSim("COM21", "Prolific USB-to-Serial Comm Port", false);
            StartSim("COM21", "USB Serial Port", false);
            StartSim("COM22", "USB Serial Port", false);

            IDictionary<string, string> ports = m_Device.Search();

            Assert.Equal("Prolific USB-to-Serial Comm Port (COM21)", ports["COM21"]);
            Assert.Equal("USB Serial Port (COM22)", ports["COM22"]);
        }

        [Fact]
        public void SetAddressTakesTheComNumberOnly()
        {
            Tls10Settings settings = (Tls10Settings)m_Device.Settings;
            // The COM number is taken regardless of case ("com12" gives 12); text without one,
            // such as LPT1, must leave CommPort unchanged.
            m_Device.SetAddress("USB Serial Port (com12)");
            Assert.Equal(12, settings.CommPort);
            m_Device.SetAddress("LPT1");
            Assert.Equal(12, settings.CommPort);
        }

        [Fact]
        public void LowLimitSwitchChangeWhileConnectedIsSentAsHome()
        {
            StartSim("COM13", "USB Serial Port");
            m_Device.SetAddress("COM13");
            m_Device.Connect();

            ((Tls10Settings)m_Device.Settings).LowLimitSwitch = 200;

            // Initialise homes to the low limit switch, so reading 200 afterwards shows the
            // settings change reached the light source as HOME 200 while connected.
            m_Device.Disconnect();
            Tls10 tls = Open("COM13");
            tls.Initialise();
            Assert.Equal(200, tls.GetWavelength());
            tls.Disconnect();
        }

        [Fact]
        public void DeviceGoneRaisesDeviceErrorAndDisconnects()
        {
            Process sim = StartSim("COM14", "USB Serial Port");
            m_Device.SetAddress("COM14");
            m_Device.Connect();
            using ManualResetEventSlim failed = new ManualResetEventSlim();
            m_Device.DeviceErrorOccurred += (s, e) => failed.Set();

            // Stopping Tls10Sim takes the light source away under a connected device, which must
            // raise DeviceErrorOccurred and then report IsConnected false within 10 s.
            Stop(sim);

            Assert.True(failed.Wait(10000));
            Assert.True(SpinWait.SpinUntil(() => !m_Device.IsConnected, 10000));
        }
    }
}
