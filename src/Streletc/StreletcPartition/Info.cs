using Core;

namespace Streletc.StreletcPartition
{
    public class Info : BaseCustomInfo
    {
        public int DeviceNumber { get; set; }
        public byte OffDelay { get; set; }
        public byte OnDelay { get; set; }
        public byte AutoOn { get; set; }
        public byte AutoReset { get; set; }
        public bool AutoArmEnable { get; set; }
        public bool AutomaticCheck { get; set; }
    }
}
