using Core.DeviceTypes;
using Streletc;

namespace Core
{
    public class DevFactory
    {
        public static readonly DevFactory Instance = new DevFactory();

        private readonly DevicesCollection devicesCollection = new DevicesCollection();

        public BaseCustomInfo GetCustomInfoByKey(string key)
        {
            if (key == "Локальный раздел")
            {
                Streletc.StreletcPartition.Info info = new Streletc.StreletcPartition.Info();
                info.Key = key;
                return info;
            }

            return null;
        }

        public BaseCustomInfo GetCustomInfoByTypeSubType(byte type, byte subType, bool error)
        {
            DeviceDescription description = error
                ? devicesCollection.GetErrorDeviceDescription(type, subType)
                : devicesCollection.GetDeviceDescription(type, subType);

            BaseStreletcInfo info = new BaseStreletcInfo();
            info.Type = type;
            info.SubType = subType;
            info.Key = description.Name;
            info.TypeName = description.Name;
            info.Name = description.Name;
            return info;
        }
    }
}
