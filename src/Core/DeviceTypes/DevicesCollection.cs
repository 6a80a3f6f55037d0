using System.Collections.Generic;

namespace Core.DeviceTypes
{
    public class DevicesCollection
    {
        private readonly List<DeviceDescription> descriptions = new List<DeviceDescription>
        {
            new DeviceDescription
            {
                Type = 0x40,
                SubType = 0x00,
                Name = "Радиорасширитель",
                DefaultIcon = "StreletcExpander"
            },
            new DeviceDescription
            {
                Type = 0x00,
                SubType = 0x01,
                Name = "Ретранслятор",
                DefaultIcon = "StreletcRouter"
            }
        };

        public DeviceDescription GetDeviceDescription(int type, int subType)
        {
            foreach (DeviceDescription description in descriptions)
            {
                if (description.Type == type && description.SubType == subType)
                {
                    return description;
                }
            }

            return GetErrorDeviceDescription(type, subType);
        }

        public DeviceDescription GetErrorDeviceDescription(int type, int subType)
        {
            DeviceDescription description = new DeviceDescription();
            description.Type = type;
            description.SubType = subType;
            description.Name = string.Format("Неизвестное устройство (тип {0}, подтип {1})", type, subType);
            description.DefaultIcon = "Error";
            return description;
        }
    }
}
