/*
 * Exercises the headset plug-in end to end against the simulated headsets and registry. Each test
 * writes settings, replugs a headset or sends it reports, then checks the resulting driver, HID,
 * lighting, equalizer, toast or pipe state. All tests share one Entry and the five simulated
 * devices, and test parallelization is off for the assembly. As a result, one test's plugs,
 * registry values and toasts stay visible to the next.
 */
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using Hp.Bridge.Client.SDKs.McuSDK2.Common;
using Hp.Bridge.Client.SDKs.McuSDK2.Common.DataStructure;
using Hp.Bridge.Client.SDKs.McuSDK2.General.DataStructure;
using Hp.Bridge.Client.SDKs.McuSDK2.General.Enums;
using Hp.Bridge.Client.SDKs.McuSDK2.General.Enums.Lighting;
using IXVEVO.Omen.Background.AccessoryHeadSetBg;
using IXVEVO.Omen.Core.Common.Utilities;
using IXVEVO.Omen.Features.Services.Profiles.Common.ProfileService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // One plug-in for the whole run, started as the host starts it, with the Foghorn already plugged.
    public class HeadsetTests
    {
        private const string AudioLabPipe = "IXVEVO.Omen.Background.HeadsetAudioLab";
        private static readonly Entry Entry = new Entry();
        private static readonly SimulatedHeadset Transceiver = SimulatedHeadset.Of(OMENHeadsets.Transceiver);
        private static readonly SimulatedHeadset Cosmo = SimulatedHeadset.Of(OMENHeadsets.Cosmo);
        private static readonly SimulatedHeadset Louie = SimulatedHeadset.Of(OMENHeadsets.Louie);
        private static readonly string FoghornAtStart;

        static HeadsetTests()
        {
            // The settings are stored before the Foghorn is plugged and before Initial, so
            // start-up finds a plugged headset with a profile to apply.
            Set("Foghorn", "LEDColors", "#00FF00");
            Set(@"Foghorn\AudioLab", "Selected", "Voice");
            Set(@"Foghorn\AudioLab", "SurroundOnOff", 1);
            SimulatedHeadset foghorn = SimulatedHeadset.Of(OMENHeadsets.Foghorn);
            foghorn.Plug();
            Entry.Initial();
            FoghornAtStart = $"{foghorn.DriverOpen} {foghorn.HidOpen} {string.Join(",", foghorn.Bands)} {string.Join(",", foghorn.Features)} {foghorn.Lighting}";
        }

        [Fact]
        public void StartAppliesStoredSettingsToAPluggedHeadset()
        {
            // Voice gives these ten bands, SurroundOnOff 1 turns surround on while the equalizer
            // stays off, and the stored #00FF00 is sent as #007B00.
            Assert.Equal("True True -2,-1,0,2,4,4,3,1,0,-1 [SurroundSound, True],[Equalizer, False] static #007B00", FoghornAtStart);
        }

        [Fact]
        public void UnplugClosesAndPlugOpensAndApplies()
        {
            Set("Transceiver", "LEDColors", "#0000FF");
            Replug(Transceiver);
            // The Transceiver's lighting arrives asynchronously, so the test polls for up to 3
            // seconds.
            Assert.True(SpinWait.SpinUntil(() => Transceiver.Lighting == "lighting Static #0000FF brightness 100 interval 1000 show 0", 3000));
            foreach (var headset in new[] { Transceiver, Cosmo })
            {
                // With the HID failing, the replug leaves the headset unconnected. The second Plug
                // raises another device change, which must retry and open both sessions.
                headset.HidFails = true;
                Replug(headset).HidFails = false;
                headset.Plug();
                Assert.True(headset.DriverOpen && headset.HidOpen);
            }
        }

        [Fact]
        public void LockClosesTheTransceiverAndUnlockReopensIt()
        {
            Replug(Transceiver);
            Entry.UserLock();
            Assert.False(Transceiver.DriverOpen || Transceiver.HidOpen);
            // A device change for another headset while locked must not reopen the Transceiver.
            Replug(Louie);
            Assert.False(Transceiver.DriverOpen || Transceiver.HidOpen);
            Entry.UserUnlock();
            Assert.True(Transceiver.DriverOpen && Transceiver.HidOpen);
        }

        [Fact]
        public void SmartCommandButtonStoresTheMappedLightingMode()
        {
            // ColorShift goes out as status 2, and the same number is stored as Louie's
            // LightingMode in the Default profile.
            Louie.SendReport(ReportType.BUTTON_PRESSED_INFO, new ButtonPressedInfoReport
            {
                ButtonNumber = ButtonPressedType.BTN_NUMBER_SMART_COMMAND,
                ButtonStatus = (byte)LightingEffectType.ColorShift
            });

            Assert.Equal(2, Stubs.Registry.GetValue(@"Profiles\Default\Louie", "LightingMode"));
        }

        [Fact]
        public void WirelessOffClosesAndOnReopens()
        {
            Replug(Cosmo);
            Cosmo.SendReport(ReportType.WIRELESS_STATUS, new WirelessInfo { IsConnected = false });
            Assert.False(Cosmo.DriverOpen || Cosmo.HidOpen);
            Cosmo.SendReport(ReportType.WIRELESS_STATUS, new WirelessInfo { IsConnected = true });
            Assert.True(Cosmo.DriverOpen && Cosmo.HidOpen);
        }

        [Fact]
        public void LowBatteryToastsOnceUntilTheLevelWasAbove30()
        {
            int before = Utility.Toasts.Count;
            // Cosmo toasts at 8, stays silent at 20 and at the second 8, is rearmed by 31 and
            // toasts again at 9. Louie's 5 adds a third toast that lacks the Cosmo toasts' word.
            foreach (int level in new[] { 8, 20, 8, 31, 9 })
            {
                Cosmo.SendReport(ReportType.BATTERY_INFO, new BatteryInfo { BatteryLevel = level });
            }

            Louie.SendReport(ReportType.BATTERY_INFO, new BatteryInfo { BatteryLevel = 5 });
            var toasts = Utility.Toasts.Skip(before).Select(t => t.Contains("Pharah"));
            Assert.Equal(new[] { true, true, false }, toasts);
        }

        [Fact]
        public async Task ProfileSwitchAppliesTheNewProfile()
        {
            Replug(Cosmo);
            Replug(Transceiver);
            Stubs.Registry.SetValue(@"Profiles\Gaming\Cosmo", "LightingMode", 3);
            Stubs.Registry.SetValue(@"Profiles\Gaming\Transceiver\AudioLab", "Selected", "Voice");
            // The two server instances take the client connections in turn. Each read lasts until
            // its client closes, so the first yields the start message and the second the end
            // message.
            var pipes = new[] { new NamedPipeServerStream(AudioLabPipe, PipeDirection.In, 2), new NamedPipeServerStream(AudioLabPipe, PipeDirection.In, 2) };
            Task<string> messages = Task.Run(async () => await Receive(pipes[0]) + await Receive(pipes[1]));
            try
            {
                ProfileManager.Instance.SwitchProfile("Gaming");

                Assert.Equal("LED off", Cosmo.Lighting);
                // WhenAny against a 3-second delay fails the test instead of hanging when a
                // message never comes.
                Assert.Same(messages, await Task.WhenAny(messages, Task.Delay(3000)));
                Assert.Equal("{\"SendParameter\":\"OnProfileChangedStart\"}{\"SendParameter\":\"OnProfileChangedEnd\"}", await messages);
                Assert.Equal(new[] { -2, -1, 0, 2, 4, 4, 3, 1, 0, -1 }, Transceiver.Bands);
            }
            finally
            {
                // Switching back to Default keeps later tests on the profile that Set writes to.
                ProfileManager.Instance.SwitchProfile("Default");
            }
        }

        [Fact]
        public void EqualizerIsTheUserEQOfTheSelectedKeyElseDefault()
        {
            Set(@"Zazu\AudioLab\Mine", "Name", "Mine");
            Set(@"Zazu\AudioLab\Mine", "Value", "1,2,3,4,5,6,7,8,9,10");
            // A selected key with a Value gives those bands, and a name with no such key gives all
            // zeros. Because Mine runs first, the zeros also show that the replug overwrote its
            // bands.
            foreach (var (selected, bands) in new[] { ("Mine", new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }), ("None", new int[10]) })
            {
                Set(@"Zazu\AudioLab", "Selected", selected);
                Assert.Equal(bands, Replug(SimulatedHeadset.Of(OMENHeadsets.Zazu)).Bands);
            }
        }

        [Fact]
        public void LouieLightingShiftsGreenAndBlueAndCanBeOff()
        {
            Set("Louie", "LEDColors", "#FFFFFF");
            Set("Louie", "LightingMode", 0);
            // #FFFFFF goes out with red kept at FF and green and blue lowered to 7B and 4B.
            // LightingMode 3 then turns the LEDs off.
            Assert.Equal("static #FF7B4B", Replug(Louie).Lighting);
            Set("Louie", "LightingMode", 3);
            Assert.Equal("LED off", Replug(Louie).Lighting);
        }

        [Fact]
        public void TransceiverLeavesItsLightingToLightStudio()
        {
            Transceiver.Unplug();
            // A non-zero LightStudio entry is set while the Transceiver plugs. The pause lets any
            // asynchronous lighting arrive, and the reset lets later tests see Light Studio off.
            Stubs.Registry.SetValue("LightStudio", "Viper", 1);
            Set("Transceiver", "LEDColors", "#123456");
            Transceiver.Plug();
            Thread.Sleep(300);
            Stubs.Registry.SetValue("LightStudio", "Viper", 0);

            Assert.True(Transceiver.HidOpen);
            Assert.DoesNotContain("#123456", Transceiver.Lighting ?? string.Empty);
        }

        /// <summary>
        /// The unplug closes the headset's sessions, and the plug raises the device change that
        /// reopens them. Returning the headset allows chaining.
        /// </summary>
        private static SimulatedHeadset Replug(SimulatedHeadset headset)
        {
            headset.Unplug();
            headset.Plug();
            return headset;
        }

        private static void Set(string key, string name, object value)
        {
            Stubs.Registry.SetValue(@"Profiles\Default\" + key, name, value);
        }

        /// <summary>
        /// Waits for one client, reads until that client closes its end, then disposes this pipe
        /// instance.
        /// </summary>
        private static async Task<string> Receive(NamedPipeServerStream pipe)
        {
            using (pipe)
            {
                await pipe.WaitForConnectionAsync();
                return await new StreamReader(pipe).ReadToEndAsync();
            }
        }
    }
}
