using Core;

namespace Streletc
{
    public class BaseStreletcInfo : BaseCustomInfo
    {
        public string TypeName { get; set; }
        public string Param { get; set; }
        public byte Type { get; set; }
        public byte SubType { get; set; }
        public byte Id { get; set; }
        public byte FirmwareVersion { get; set; }
        public int LogickType { get; set; }
        public int ExpNum { get; set; }
        public int SensNum { get; set; }
        public int SensAddr { get; set; }
        public int NeedRadioProgramming { get; set; }
        public int LocalPartition { get; set; }
        public byte[] RropParams { get; set; }
        public byte[] SensorParams { get; set; }
        public byte[] AdditionalStreletcParams { get; set; }

        // Номер блока дополнительных параметров - младшие пять бит RropParams[3], 0 - блока нет
        public bool IsContainsAdditionalParams()
        {
            return (RropParams[3] & 0x1f) != 0;
        }
    }
}
