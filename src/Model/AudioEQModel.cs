/*
 * Named equalizer preset with a data key and its list of integer EQ values.
 */
using System.Collections.Generic;

namespace IXVEVO.Omen.Core.Model.DataStructure.Modules.AudioDevice.Structs
{
    public class AudioEQModel
    {
        public string EQName { get; set; }
        public string EQDataKey { get; set; }
        public List<int> EQValues { get; set; }
    }
}
