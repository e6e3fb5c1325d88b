// Stand-in for HP's headset SDK: one lighting colour.
namespace Hp.Bridge.Client.SDKs.McuHeadSetSDK.Structures
{
    public class HeadSetRGBColor
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public override string ToString()
        {
            return $"#{this.R:X2}{this.G:X2}{this.B:X2}";
        }
    }
}
