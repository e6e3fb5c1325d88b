/*
 * Accessory kinds; DeviceModel maps each to its USB product ID.
 */
namespace IXVEVO.Omen.Core.Model.Device.Models.AccessoryEnums
{
    public enum AccessoryType
    {
        Louie,
        Zazu,
        Pharah,
        OMEN_BEAM_PRO_X,
        Cosmo
    }
}
