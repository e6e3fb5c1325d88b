/*
 * Message carrying one string parameter, serialized to JSON by PipeClientV2 for sending.
 */
namespace IXVEVO.Omen.Core.Common.PipeUtility
{
    public class PerseusRevMsg
    {
        public string SendParameter { get; set; }
    }
}
