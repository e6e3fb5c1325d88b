/*
 * Fixed English UI strings; the low-battery text carries a {0} placeholder for string.Format.
 */
namespace IXVEVO.Omen.Core.UI.Common.Properties
{
    public static class Resources
    {
        public static string Text_OmenCommandCenterTitle { get; } = "OMEN Command Center";

        public static string Text_HeadsetLowBatteryInform { get; } = "Low battery: please charge your headset {0}";

        public static string Text_Headset_Pharah { get; } = "OMEN Pharah";
    }
}
