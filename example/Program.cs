/*
 * Runs the headset plug-in from the console. It loads a registry file and starts an Entry once. It
 * then turns each typed line into a plug, unplug, wireless, battery or button report from a
 * simulated headset, a profile switch, or a session lock or unlock. A failing line is printed and
 * skipped, and reading goes on.
 */
using System;
using System.Linq;
using System.Threading;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK;
using Hp.Bridge.Client.SDKs.McuHeadSetSDK.Enums;
using Hp.Bridge.Client.SDKs.McuSDK2.Common;
using Hp.Bridge.Client.SDKs.McuSDK2.Common.DataStructure;
using Hp.Bridge.Client.SDKs.McuSDK2.General.DataStructure;
using Hp.Bridge.Client.SDKs.McuSDK2.General.Enums;
using Hp.Bridge.Client.SDKs.McuSDK2.General.Enums.Lighting;
using IXVEVO.Omen.Background.AccessoryHeadSetBg;
using IXVEVO.Omen.Features.Services.Profiles.Common.ProfileService;

namespace Example
{
    // The host's part and the headsets' buttons, typed as lines.
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The first argument names the registry file. Without one, registry.json is read
            // relative to the working directory.
            Stubs.Registry.Load(args.Length > 0 ? args[0] : "registry.json");
            var entry = new Entry();
            entry.Initial();
            string line;
            // Input ends at the end of the stream or at a line that reads quit once trimmed, so a
            // padded quit also ends it.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Run(entry, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception ex)
                {
                    // A missing argument (index out of range), an unknown headset or effect name,
                    // or a non-numeric battery level all throw and end up here.
                    Console.WriteLine($"cannot do '{line}': {ex.Message}");
                }
            }

            // Let the Transceiver's background lighting and pipe messages end.
            Thread.Sleep(1000);
        }

        private static void Run(Entry entry, string[] words)
        {
            switch (words.FirstOrDefault())
            {
                // A blank line splits into no words, so FirstOrDefault gives null and nothing
                // runs. Command words match case-sensitively.
                case null:
                    break;
                case "plug":
                    Headset(words[1]).Plug();
                    break;
                case "unplug":
                    Headset(words[1]).Unplug();
                    break;
                case "wireless":
                    // Any word other than exactly on reports a disconnect.
                    Headset(words[1]).SendReport(ReportType.WIRELESS_STATUS, new WirelessInfo { IsConnected = words[2] == "on" });
                    break;
                case "battery":
                    Headset(words[1]).SendReport(ReportType.BATTERY_INFO, new BatteryInfo { BatteryLevel = int.Parse(words[2]) });
                    break;
                case "button":
                    // The effect name is parsed ignoring case, and its enum number is sent as the
                    // status: button louie colorshift sends 2.
                    Headset(words[1]).SendReport(ReportType.BUTTON_PRESSED_INFO, new ButtonPressedInfoReport
                    {
                        ButtonNumber = ButtonPressedType.BTN_NUMBER_SMART_COMMAND,
                        ButtonStatus = (byte)Enum.Parse<LightingEffectType>(words[2], true)
                    });
                    break;
                case "profile":
                    ProfileManager.Instance.SwitchProfile(words[1]);
                    break;
                case "lock":
                    entry.UserLock();
                    break;
                case "unlock":
                    entry.UserUnlock();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        private static SimulatedHeadset Headset(string name)
        {
            // Headset names ignore case, so cosmo finds the Cosmo device.
            return SimulatedHeadset.Of(Enum.Parse<OMENHeadsets>(name, true));
        }
    }
}
