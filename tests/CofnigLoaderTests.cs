using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Core.tree;
using GarreFen;
using Streletc;
using Xunit;

namespace Tests
{
    public class CofnigLoaderTests : IDisposable
    {
        readonly byte[] image = new byte[0x78258];
        readonly string fileName = Path.GetTempFileName();

        void SetInt(int offset, int value)
        {
            BitConverter.GetBytes(value).CopyTo(image, offset);
        }

        void SetName(int offset, string name)
        {
            Encoding.GetEncoding(1251).GetBytes(name).CopyTo(image, offset);
        }

        // Радиорасширитель: флаг присутствия 0x400 и логика в битах 19-20
        void SetExpander(int number, int logick, string name)
        {
            SetInt(number * 0x9cc + 0xa18, 0x400 | logick << 0x13);
            SetName(number * 0x800 + 0xa0e6, name);
        }

        // Датчик: флаг 0x40, адрес, тип в битах 9-13, раздел в битах 14-17; block - номер блока дополнительных параметров
        void SetSensor(int expander, int number, int type, byte subType, string name, int block)
        {
            int offset = expander * 0x9cc + 0x60 + number * 16;
            SetInt(offset, 0x40 | 0x07 | type << 9 | 2 << 14);
            SetInt(offset + 8, block);
            image[offset + 12] = 0x0c;
            image[expander * 64 + number + 0x12260] = subType;
            SetName((expander * 64 + number) * 32 + 0xa0e6, name);
            image[expander * 0x9cc + block * 0x20 + 1528] = 0x5a;
        }

        CofnigLoader Open()
        {
            File.WriteAllBytes(fileName, image);
            return new CofnigLoader(fileName);
        }

        public void Dispose()
        {
            File.Delete(fileName);
        }

        [Fact]
        public void OpensOnlyAFileOfTheConfigurationSize()
        {
            using (CofnigLoader loader = Open())
            {
                Assert.True(loader.IsCorrect());
            }

            File.WriteAllBytes(fileName, new byte[100]);
            using (CofnigLoader loader = new CofnigLoader(fileName))
            {
                Assert.False(loader.IsCorrect());
            }
        }

        [Fact]
        public void GetInfoReadsSystemCodeChannelAndBand()
        {
            image[76] = 0x34;
            image[77] = 0x12;
            SetInt(4, 5 << 2);
            using (CofnigLoader loader = Open())
            {
                ConfigInfo info = loader.GetInfo();
                Assert.Equal(0x1234, info.SystemCode);
                Assert.Equal("5", info.ChanelNumber);
                Assert.Equal("434 МГц", info.FrequencyRange);
            }

            SetInt(4, 10 << 2);
            using (CofnigLoader loader = Open())
            {
                ConfigInfo info = loader.GetInfo();
                Assert.Equal("3", info.ChanelNumber);
                Assert.Equal("868 МГц", info.FrequencyRange);
            }
        }

        [Fact]
        public void GetPartitionsReadsAllPartitionsWithTheirFlags()
        {
            SetName(0x12c10 + 17 * 0x10, "Гараж");
            SetInt(0x9cc + 8 + 0x464, 0x21);
            image[0x12126 + 2] = 0x02;
            image[0x12246] = 0x02;
            using (CofnigLoader loader = Open())
            {
                var parts = loader.GetPartitions().Cast<Streletc.StreletcPartition.Info>().ToList();
                Assert.Equal(256, parts.Count);

                var part = parts[17];
                Assert.Equal("Гараж", part.Name);
                Assert.Equal(1, part.DeviceNumber);
                Assert.Equal(2, part.Number);
                Assert.Equal(1, part.OffDelay);
                Assert.Equal(2, part.OnDelay);
                Assert.True(part.AutoArmEnable);
                Assert.True(part.AutomaticCheck);

                Assert.False(parts[16].AutoArmEnable);
                Assert.False(parts[0].AutomaticCheck);
            }
        }

        [Fact]
        public void GetExpandersKeepsPresentOnesWithLogickUpToOne()
        {
            SetExpander(0, 0, "Склад");
            SetExpander(1, 0, "");
            SetExpander(2, 2, "Лишний");
            SetExpander(3, 1, "Второй");
            SetName(5 * 0x800 + 0xa0e6, "Отсутствует");
            using (CofnigLoader loader = Open())
            {
                var expanders = loader.GetExpanders().Cast<BaseStreletcInfo>().ToList();
                Assert.Equal(new[] { 0, 1, 3 }, expanders.Select(e => e.Number));
                Assert.Equal("Склад", expanders[0].Name);
                Assert.Equal("Радиорасширитель", expanders[1].Name);
                Assert.Equal(0x41, expanders[2].Type);
                Assert.Contains("<Field Name=\"expNum\" Value=\"3\" />", expanders[2].Param);
            }
        }

        [Fact]
        public void GetRoutersReadsPresentRouters()
        {
            SetInt(0x57ba0 + 3 * 0x14, 0x2000);
            SetName(0x58058 + 3 * 0x20, "Крыша");
            using (CofnigLoader loader = Open())
            {
                var router = (BaseStreletcInfo)Assert.Single(loader.GetRouters());
                Assert.Equal(3, router.Number);
                Assert.Equal("Крыша", router.Name);
                Assert.Equal("Ретранслятор", router.TypeName);
                Assert.Equal(0x01, router.LogickType);
            }
        }

        [Fact]
        public void GetSensorsReadsAdditionalParametersOnlyWhenTheSensorHasThem()
        {
            SetSensor(1, 2, 3, 5, "Дверь", 1);
            SetSensor(1, 7, 4, 0, "Окно", 0);
            using (CofnigLoader loader = Open())
            {
                var sensors = loader.GetSensors(1).Cast<BaseStreletcInfo>().ToList();
                Assert.Equal(2, sensors.Count);

                var door = sensors[0];
                Assert.Equal("Дверь", door.Name);
                Assert.Equal(2, door.SensNum);
                Assert.Equal(1, door.ExpNum);
                Assert.Equal(3, door.Type);
                Assert.Equal(5, door.SubType);
                Assert.Equal(7, door.SensAddr);
                Assert.Equal(3, door.LocalPartition);
                Assert.Equal(0x0c, door.SensorParams[0]);
                Assert.Equal(0x5a, door.AdditionalStreletcParams[0]);

                Assert.Equal("Окно", sensors[1].Name);
                Assert.Null(sensors[1].AdditionalStreletcParams);
            }
        }

        [Fact]
        public void GetNodeShowsSensorsUnderTheirExpanders()
        {
            SetExpander(0, 0, "Склад");
            SetExpander(1, 0, "");
            SetSensor(1, 2, 3, 5, "Дверь", 0);
            using (CofnigLoader loader = Open())
            {
                TreeNode root = loader.GetNode();
                Assert.Equal("РРОП-И", root.Text);
                Assert.Equal(2, root.Nodes.Count);
                Assert.Empty(root.Nodes[0].Nodes);

                var sensor = (CustomTreeNode)Assert.Single(root.Nodes[1].Nodes.Cast<TreeNode>());
                Assert.Contains("<Field Name=\"expNum\" Value=\"1\" /><Field Name=\"sensNum\" Value=\"2\" />", sensor.LoadedData);
            }
        }

        [Fact]
        public void SaveWritesExpandersWithTheirSensorsAndResources()
        {
            SetExpander(0, 0, "Склад");
            SetExpander(1, 0, "");
            SetSensor(0, 1, 3, 5, "Дверь", 0);
            SetSensor(1, 2, 4, 0, "Окно", 0);
            using (CofnigLoader loader = Open())
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(loader.Save());

                XmlNodeList expanders = document.SelectNodes("/Root/Items/Item");
                Assert.Equal(new[] { "Склад", "Радиорасширитель" }, expanders.Cast<XmlElement>().Select(e => e.GetAttribute("name")));
                var sensor = (XmlElement)expanders[1].SelectSingleNode("Item");
                Assert.Equal("Окно", sensor.GetAttribute("name"));

                var resource = document.SelectSingleNode(string.Format("/Root/Resources/Resource[@id='{0}']/Info", sensor.GetAttribute("id")));
                Assert.Equal("2", resource.SelectSingleNode("Fields/Field[@Name='sensNum']/@Value").Value);
                foreach (XmlElement item in document.SelectNodes("/Root/Items//Item"))
                {
                    Assert.NotNull(document.SelectSingleNode(string.Format("/Root/Resources/Resource[@id='{0}']/Info", item.GetAttribute("id"))));
                }
            }
        }
    }
}
