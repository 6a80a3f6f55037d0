namespace Core.DeviceTypes
{
    public class DeviceDescription
    {
        public int Type { get; set; }
        public int SubType { get; set; }
        public string Name { get; set; }
        public string DefaultIcon { get; set; }
    }
}
