namespace GarreFen
{
    public class ConfigInfo
    {
        public int SystemCode { get; set; }
        public string ChanelNumber { get; set; }
        public string FrequencyRange { get; set; }
    }
}
