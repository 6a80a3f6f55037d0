using System;
using Core;
using Core.tree;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Core.DeviceTypes;
using Streletc;
using Streletc.StreletcPartition;

namespace GarreFen
{
    public unsafe partial class CofnigLoader : IDisposable
    {
        #region Переменные
        string fileName;
        byte[] ByteArray;
        bool Compressed;
        NetStruct* PropsInMem;
        TRanrotBGenerator* RandGen;
        GlobPartStruct* Global_GlobPart;
        ExpStateStruct*[] Global_ExpState;
        byte** PowerLevels;
        byte** ChildExpanderPowerLevels;
        SettingsStruct* SettInMem;
        StringBuilder itemBuilder;
        StringBuilder resBuilder;
        DevicesCollection devicesCollection;
        bool isCorrect;
        #endregion

        #region Деструкторы
        private void Free()
        {
            if (ChildExpanderPowerLevels != null)
            {
                var size = (0x40 >> 2);
                for (int i = 0; i < size; i++)
                {
                    var power = ChildExpanderPowerLevels[i];

                    if (power != (byte*) 0)
                    {
                        delete(power);
                    }
                }

                delete(ChildExpanderPowerLevels);
            }

            if (PowerLevels != null)
            {
                for (int i = 0; i < 0x10; i++)
                {
                    delete(PowerLevels[i]);
                }

                delete(PowerLevels);
            }

            if (Global_GlobPart != null)
            {
                delete(Global_GlobPart, 0x12U);
            }

            if (SettInMem != null)
            {
                delete(SettInMem, 0x560U);
            }

            if (RandGen != null)
            {
                delete(RandGen, 0x4CU);
            }

            if (PropsInMem != null)
            {
                delete(PropsInMem, 0x78258U);
            }
        }
        #endregion

        #region Маштабирование
        private void NewDMRouter(DMRouterStruct* pDMRouter, int ExpNum)
        {
            int dmpolcode = pDMRouter->PolarSettings;
            dmpolcode &= -4128764;
            dmpolcode |= 0x10004;

            pDMRouter->PolarSettings = dmpolcode;
            pDMRouter->NominalGain1 = 0x11;
            pDMRouter->HighRSSI1 = 0x11;
            pDMRouter->NominalGain2 = 0x11;
            pDMRouter->HighRSSI2 = 0x11;
            pDMRouter->NominalDistribution1 = 0x22;
            pDMRouter->NominalDistribution2 = 0x22;
            pDMRouter->AntiSaturationThreshold1 = 0x22;
            pDMRouter->AntiSaturationThreshold2 = 0x22;

            *(double*)((byte*)PropsInMem + ExpNum * 8 + 359768) = 0.0;
            *(double*)((byte*)PropsInMem + ExpNum * 8 + 360024) = 0.0;
        }



        void NewGlobPart(GlobPartStruct* pPart)
        {
            short* pFields = (short*)pPart;
            pFields[0] = 0;
            pFields[1] = 0;
            pFields[2] = 0;
            pFields[3] = 0;
            pFields[4] = 0;
            pFields[5] = 0;
            pFields[6] = 0;
            pFields[7] = 0;
            pFields[8] = 0;
        }

        void NewExpState(ExpStateStruct* pExp)
        {
            short* pFields = (short*)pExp;
            pFields[0] = 0;
            pFields[1] = 0;
            pFields[2] = 0;
            pFields[3] = 0;
            pFields[4] = 0;
            pFields[5] = 0;
            pFields[6] = 0;
            pFields[7] = 0;
            pFields[8] = 0;

            int* pGeneralFlags = (int*)((byte*)pExp + 20);
            *pGeneralFlags = *pGeneralFlags & -12 | 0x04;
        }
        #endregion
        
        #region Конвертация в строку
        private string SensorToString(int ExpNum, int SensNum, string name)
        {
            StringBuilder builder = new StringBuilder();
            System.IO.TextWriter writer = new System.IO.StringWriter(builder);
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);

            xmlWriter.WriteStartElement("Info");
            xmlWriter.WriteAttributeString("Type", string.Format("{0}",name));
            xmlWriter.WriteAttributeString("ImportedFromStreletc", string.Format("{0}",1));

            xmlWriter.WriteStartElement("Fields");

            AddField(xmlWriter, "expNum", string.Format("{0}",ExpNum));
            AddField(xmlWriter, "sensNum", string.Format("{0}",SensNum));

            var sensOffset = (SensNum + 6) * 16;
            var expOffset = ExpNum * 2508;

            AddField(xmlWriter, "sensAddr", string.Format("{0}", *(uint*)((byte*)PropsInMem + expOffset + sensOffset) &
                0x3f));

            AddField(xmlWriter, "needRadioProgramming", string.Format("{0}", *(uint*)((byte*)PropsInMem + expOffset + sensOffset) >> 0x08 &
                                                                              0x01));

            AddField(xmlWriter, "streletcPartition", string.Format("{0}", (*(uint*)((byte*)PropsInMem + expOffset + sensOffset) >> 0x0e & 0x0f) + 0x01));
            AddField(xmlWriter, "checkupPeriod", string.Format("{0}",*(uint*)((byte*)PropsInMem + expOffset + sensOffset) >> 0x12 & 0x03));
            AddField(xmlWriter, "checkupExist", string.Format("{0}",*(uint*)((byte*)PropsInMem + expOffset + sensOffset) >> 0x14 & 0x01));

            AddField(xmlWriter, "number", string.Format("{0}",SensNum));

            AddField(xmlWriter, "type", string.Format("{0}",*(uint*)((byte*)PropsInMem + expOffset + sensOffset) >> 0x09 & 0x1f));

            AddField(xmlWriter, "subType", string.Format("{0}", *((byte*)PropsInMem + ExpNum * 64 + SensNum + 74336)));
            
            xmlWriter.WriteEndElement();//Fields

            xmlWriter.WriteEndElement();//Info

            xmlWriter.Close();
            writer.Close();

            return builder.ToString();
        }

        private string ExpanderToString(int ExpNum, string name)
        {
            StringBuilder builder = new StringBuilder();
            System.IO.TextWriter writer = new System.IO.StringWriter(builder);
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);

            xmlWriter.WriteStartElement("Info");
            xmlWriter.WriteAttributeString("Type", string.Format("{0}",name));
            xmlWriter.WriteAttributeString("ImportedFromStreletc", string.Format("{0}",1));

            xmlWriter.WriteStartElement("Fields");

            AddField(xmlWriter,"expNum",string.Format("{0}",ExpNum));

            int expOffset = ExpNum * 2508;

            AddField(xmlWriter, "checkupPeriod", string.Format("{0}", *(uint*)((byte*)PropsInMem + expOffset + 2584) >> 0x0d &
                0x03));

            AddField(xmlWriter, "checkupTime", string.Format("{0}",*(uint*)((byte*)PropsInMem + expOffset + 2584) >> 0x0b &
                0x03));

            AddField(xmlWriter, "armImpossibleOnFaults", string.Format("{0}", *(uint*)((byte*)PropsInMem + expOffset + 2584) >> 0x12 &
                                                                              0x01));

            AddField(xmlWriter, "armImpossibleOnTampers", string.Format("{0}", *(uint*)((byte*)PropsInMem + expOffset + 2584) >> 0x11 &
                                                                               0x01));


            AddField(xmlWriter,"changePassword", string.Format("{0}", *(uint*)((byte*)PropsInMem + expOffset + 92) &
                0x01));

            AddField(xmlWriter, "number", string.Format("{0}",ExpNum));

            xmlWriter.WriteEndElement();//Fields

            xmlWriter.WriteEndElement();//Info

            xmlWriter.Close();
            writer.Close();

            return builder.ToString();
        }

        private string PartsStructToString(PartsStruct* part)
        {
            StringBuilder builder = new StringBuilder();
            System.IO.TextWriter writer = new System.IO.StringWriter(builder);
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);

            xmlWriter.WriteStartElement("PartsStruct");

            xmlWriter.WriteAttributeString("ArmDelay", string.Format("{0}", part->ArmDelay & 0x0f));
            xmlWriter.WriteAttributeString("DisarmDelay", string.Format("{0}", part->ArmDelay >> 0x04 & 0x0f));
            xmlWriter.WriteAttributeString("FireWarning", string.Format("{0}", part->ArmDelay >> 0x08 & 0x01));
            xmlWriter.WriteAttributeString("GlobalNumber", string.Format("{0}", part->PartitionsLink >> 0x1a &
                                                                                0x1f));
            xmlWriter.WriteAttributeString("KPRelayLink", string.Format("{0}", part->PartitionsLink >> 0x05 & 0x1f));
            xmlWriter.WriteAttributeString("OwnRelayLink", string.Format("{0}", part->PartitionsLink & 0x1f));
            xmlWriter.WriteAttributeString("PartitionsLink", string.Format("{0}", part->PartitionsLink >> 0x0a &
                                                                                  0xffff));
            xmlWriter.WriteAttributeString("ResetFireOnDisarm", string.Format("{0}", part->ArmDelay >> 0x09 & 0x01));
            xmlWriter.WriteAttributeString("TechnologicalAlarm", string.Format("{0}", part->ArmDelay >> 0x0a &
                                                                                      0x01));

            xmlWriter.WriteEndElement();//PartsStruct

            xmlWriter.Close();
            writer.Close();

            return builder.ToString();
        }

        private string RelayStructToString(RelayStruct* relay)
        {
            StringBuilder builder = new StringBuilder();
            System.IO.TextWriter writer = new System.IO.StringWriter(builder);
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);

            xmlWriter.WriteStartElement("RelayStruct");

            xmlWriter.WriteStartElement("Delay");
            xmlWriter.WriteString(string.Format("{0}",relay->Delay));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("KpEventMask");
            xmlWriter.WriteString(string.Format("{0}",relay->EventMask >> 0x06 & 0x3f));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("OwnEventMask");
            xmlWriter.WriteString(string.Format("{0}",relay->EventMask & 0x3f));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("OwnOperationType");
            xmlWriter.WriteString(string.Format("{0}",relay->EventMask >> 0x0c & 0x07));
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();//RelayStruct

            xmlWriter.Close();
            writer.Close();

            return builder.ToString();
        }

        private string CompileTree()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");

            builder.Append("<Root>");

            builder.Append("<Items>");
            builder.Append(itemBuilder.ToString());
            builder.Append("</Items>");

            builder.Append("<Resources>");
            builder.Append(resBuilder.ToString());
            builder.Append("</Resources>");

            builder.Append("</Root>");

            return builder.ToString();
        }

        #endregion

        #region Вспомогательные методы
        private string CharToString(sbyte* pString)
        {
            int count = 0;
            var tmpptr = pString;

            while (*tmpptr != 0)
                tmpptr++;

            var len = (int)(tmpptr - pString);

            var newByteArray = new byte[len];
            while (count < len)
            {
                newByteArray[count] = (byte)pString[count];
                count++;
            }

            return Encoding.GetEncoding(1251).GetString(newByteArray);
        }

        private void AddField(XmlTextWriter writer,string name,string value)
        {
            writer.WriteStartElement("Field");
            writer.WriteAttributeString("Name", name);
            writer.WriteAttributeString("Value", value);
            writer.WriteEndElement();
        }

        private string ByteTimeToString(byte time)
        {
            int value = time << 0x02;

            if (value == 0)
            {
                return "нет";
            }
            else if (value < 60)
            {
                return string.Format("{0} сек", value);
            }

            //minutes
            int minutes = value/60;
            int seconds = value - minutes*60;

            if (seconds == 0)
            {
                return string.Format("{0} мин", minutes);
            }

            return string.Format("{0} мин {1} сек", minutes, seconds);
        }
        #endregion

        #region Методы
        public TreeNode GetNode()
        {
            List<BaseCustomInfo> listExpander = this.GetExpanders();
            int expness = 0;

            CustomTreeNode exparent = new CustomTreeNode();
            exparent.Text = "РРОП-И";

            if (0 < listExpander.Count)
            {
                do
                {
                    BaseStreletcInfo info = (BaseStreletcInfo)listExpander[expness];

                    CustomTreeNode node = new StreletcExpanderTreeNode();
                    node.Text = info.TypeName;
                    node.LoadedData = info.Param;

                    exparent.Nodes.Add(node);

                    if (info.LogickType == 0x00)
                    {
                        List<BaseCustomInfo> listSens = GetSensors(info.Id);
                        int sensness = 0;

                        if (0 < listSens.Count)
                        {
                            do
                            {
                                BaseStreletcInfo infoIn = (BaseStreletcInfo)listSens[sensness];

                                CustomTreeNode nodeIn = new StreletcSensorTreeNode();
                                nodeIn.Text = infoIn.TypeName;
                                nodeIn.LoadedData = infoIn.Param;

                                node.Nodes.Add(nodeIn);

                                sensness++;
                            }
                            while (sensness < listSens.Count);
                        }
                    }

                    expness++;
                }
                while (expness < listExpander.Count);
            }

            return exparent;
        }

        public string Save()
        {
             XmlDocument document = new XmlDocument();

             var expList = GetExpanders();
             int expness = 0;
             if (0 < expList.Count)
             {
                 do
                 {
                     //Exp save
                     BaseStreletcInfo info = (BaseStreletcInfo)expList[expness];

                     var item = document.CreateNode(XmlNodeType.Element,"Item","");

                     XmlNode name = document.CreateNode(XmlNodeType.Attribute,"name","");
                     name.Value = info.Name;
                     item.Attributes.SetNamedItem(name);

                     XmlNode addres = document.CreateNode(XmlNodeType.Attribute,"addres","");
                     addres.Value = info.Id.ToString();
                     item.Attributes.SetNamedItem(addres);

                     XmlNode key = document.CreateNode(XmlNodeType.Attribute,"key","");
                     key.Value = info.Key;
                     item.Attributes.SetNamedItem(key);

                     XmlNode id = document.CreateNode(XmlNodeType.Attribute,"id","");
                     id.Value = Guid.NewGuid().ToString();
                     item.Attributes.SetNamedItem(id);

                     XmlNode imageKey = document.CreateNode(XmlNodeType.Attribute, "imageKey", "");
                     imageKey.Value = devicesCollection.GetDeviceDescription(info.Type, info.SubType).DefaultIcon;
                     item.Attributes.SetNamedItem(imageKey);

                     XmlNode type = document.CreateNode(XmlNodeType.Attribute,"type","");
                     type.Value = "StreletcExpander";
                     item.Attributes.SetNamedItem(type);

                     resBuilder.AppendFormat(@"<Resource id=""{0}"">{1}</Resource>", id.Value, info.Param);

                     if (info.LogickType == 0x00)
                     {
                         var sensList = GetSensors(info.Id);
                         int sensness = 0;
                         
                         if (0 < sensList.Count)
                         {
                             do
                             {
                                 BaseStreletcInfo sensInfo = (BaseStreletcInfo)sensList[sensness];
                                 XmlNode childItem = document.CreateNode(XmlNodeType.Element,"Item","");
                                 item.AppendChild(childItem);

                                 XmlNode childName = document.CreateNode(XmlNodeType.Attribute, "name", "");
                                 childName.Value = sensInfo.Name;
                                 childItem.Attributes.SetNamedItem(childName);

                                 XmlNode childAddres = document.CreateNode(XmlNodeType.Attribute, "addres", "");
                                 childAddres.Value = sensInfo.Id.ToString();
                                 childItem.Attributes.SetNamedItem(childAddres);

                                 XmlNode childKey = document.CreateNode(XmlNodeType.Attribute, "key", "");
                                 childKey.Value = sensInfo.Key;
                                 childItem.Attributes.SetNamedItem(childKey);

                                 XmlNode childId = document.CreateNode(XmlNodeType.Attribute, "id", "");
                                 childId.Value = Guid.NewGuid().ToString();
                                 childItem.Attributes.SetNamedItem(childId);

                                 XmlNode childImageKey = document.CreateNode(XmlNodeType.Attribute, "imageKey", "");

                                 if (sensInfo.Type == 0x00)
                                 {
                                     childImageKey.Value = devicesCollection
                                     .GetErrorDeviceDescription(sensInfo.Type, sensInfo.SubType).DefaultIcon;
                                 }
                                 else
                                 {
                                     childImageKey.Value = devicesCollection
                                     .GetDeviceDescription(sensInfo.Type, sensInfo.SubType).DefaultIcon;    
                                 }

                                 childItem.Attributes.SetNamedItem(childImageKey);

                                 XmlNode childType = document.CreateNode(XmlNodeType.Attribute, "type", "");
                                 childType.Value = "StreletcSensor";
                                 childItem.Attributes.SetNamedItem(childType);

                                 resBuilder.AppendFormat(@"<Resource id=""{0}"">{1}</Resource>", childId.Value, sensInfo.Param);
                                 sensness++;
                             } while (sensness < sensList.Count);
                         }
                     }

                     itemBuilder.Append(item.OuterXml);

                     expness++;
                 } while (expness < expList.Count);
             }

             return this.CompileTree();
        }
        #endregion

        public bool IsCorrect()
        {
            return isCorrect;
        }

        public List<BaseCustomInfo> GetPartitions()
        {
            List<BaseCustomInfo> listParts = new List<BaseCustomInfo>();

            int count;
            int deviceNumber = 0;
            int partitionOffset = 0;
            int deviceOffset = 0;
            int autoArmOffset = 0x12126;
            int firstNameOffset = 0x12c10;
            while (true)
            {
                count = 0;
                int deviceMask = 0x01 << deviceNumber;
                int nameOffset = firstNameOffset;

                while (true)
                {
                    Streletc.StreletcPartition.Info partition = (Streletc.StreletcPartition.Info)DevFactory.Instance.GetCustomInfoByKey("Локальный раздел");
                    partition.Number = count + 1;
                    partition.DeviceNumber = deviceNumber;
                    partition.Name = CharToString((sbyte*)PropsInMem + nameOffset);

                    partition.OffDelay = (byte)(*(uint*)((byte*)PropsInMem + deviceOffset + count * 8 + 0x464) & 0x0f);
                    partition.OnDelay = (byte)(*(uint*)((byte*)PropsInMem + deviceOffset + count * 8 + 0x464) >> 0x04 & 0x0f);
                    partition.AutoOn = *((byte*)PropsInMem + partitionOffset + count + 0x12146);
                    partition.AutoArmEnable = false;

                    int autoArmMask = *(ushort*)((byte*)PropsInMem + autoArmOffset);
                    if ((autoArmMask & (0x01 << count)) > 0)
                    {
                        partition.AutoArmEnable = true;
                    }
                    partition.AutoReset = *((byte*)PropsInMem + partitionOffset + count + 0x57ed8);

                    int automaticCheckMask = *(ushort*)((byte*)PropsInMem + 0x12246);

                    if ((automaticCheckMask & deviceMask) > 0)
                    {
                        partition.AutomaticCheck = true;
                    }

                    listParts.Add(partition);

                    count++;
                    nameOffset = nameOffset + 0x10;
                    if (count >= 0x10)
                    {
                        deviceNumber++;
                        autoArmOffset = autoArmOffset + 2;
                        deviceOffset = deviceOffset + 0x9cc;
                        partitionOffset = partitionOffset + 0x10;
                        firstNameOffset = nameOffset;
                        break;
                    }
                }
                if (nameOffset >= 0x13c10)
                {
                    return listParts;
                }
            }
        }

        public List<BaseCustomInfo> GetExpanders()
        {
            var devs = new List<BaseCustomInfo>();

            int index = 0;
            int nameOffset = 0;
            int expOffset = 0;
            int typeOffset = 0x57fd8;
            while (true)
            {
                int flags = *(int*)((byte*)PropsInMem + expOffset + 0xa18);
                if ((flags & 0x00000400) != 0)
                {
                    int logick = flags >> 0x13 & 0x03;
                    if (logick <= 1)
                    {
                        int type = 0x40 + (logick);
                        int subType = (byte)(*(int*)((byte*)PropsInMem + typeOffset) >> 4);

                        sbyte* pNameStr = (sbyte*)PropsInMem + nameOffset + 0xa0e6;
                        string name = this.CharToString(pNameStr);

                        DeviceDescription deviceDescription =
                            this.devicesCollection.GetDeviceDescription(type, subType);
                        var inf = (BaseStreletcInfo) DevFactory.Instance.GetCustomInfoByTypeSubType((byte) type,
                            (byte) subType, false);

                        int firmwareVersion = *((byte*)PropsInMem + index + 0x12250) & 0x0f;
                        inf.FirmwareVersion = (byte) firmwareVersion;

                        inf.Number = index;
                        inf.Id = (byte) index;

                        inf.Param = ExpanderToString(index, deviceDescription.Name);

                        if (0 < name.Length)
                        {
                            inf.Name = name;
                        }

                        devs.Add(inf);
                    }
                }
                index++;
                typeOffset = typeOffset + 4;
                expOffset = expOffset + 0x9cc;
                nameOffset = nameOffset + 0x800;

                if (typeOffset >= 0x58018)
                {
                    return devs;
                }
            }
        }

        public List<BaseCustomInfo> GetRouters()
        {
            var devs = new List<BaseCustomInfo>();

            int index = 0;
            int routerOffset = 0;
            int nameOffset = 0;
            do
            {
                if ((*(int*)((byte*)PropsInMem + routerOffset + 0x57ba0) & 0x00002000) != 0)
                {
                    sbyte* pNameStr = (sbyte*)PropsInMem + nameOffset + 0x58058;
                    string name = this.CharToString(pNameStr);
                    DeviceDescription deviceDescription = this.devicesCollection.GetDeviceDescription(0x00, 0x01);

                    var inf = (BaseStreletcInfo)DevFactory.Instance.GetCustomInfoByTypeSubType(0x00, 0x01, false);
                    inf.Number = index;

                    inf.Param = ExpanderToString(index, deviceDescription.Name);
                    inf.LogickType = 0x01;

                    if (0 < name.Length)
                    {
                        inf.Name = name;
                    }

                    devs.Add(inf);
                }

                index++;
                routerOffset = routerOffset + 0x14;
                nameOffset = nameOffset + 0x20;
            }
            while (routerOffset < 0x140);

            return devs;
        }

        public List<BaseCustomInfo> GetSensors(int index)
        {
            List<BaseCustomInfo> devs = new List<BaseCustomInfo>();
            int count = 64;

            if (0 < index)
            {
                count = 48;
            }
            int index2 = 1;

            if (1 < count)
            {
                int tmp = index*0x9cc;
                int netstructIndex = 0x70;

                do
                {
                    var tmp1 = *(uint*)((byte*)PropsInMem + netstructIndex + tmp);

                    if ((tmp1 & 0x00000040) != 0)
                    {
                        byte type = (byte) ((tmp1 >> 9) & 0x1f);

                        int tmp2 = index*64;
                        byte subType = *((byte*)PropsInMem + tmp2 + index2 + 0x12260);

                        DeviceDescription deviceDescription;
                        if (type == 0x00)
                        {
                            deviceDescription = devicesCollection.GetErrorDeviceDescription(type, subType);
                        }
                        else
                        {
                            deviceDescription = devicesCollection.GetDeviceDescription(type, subType);
                        }

                        string name = this.CharToString((sbyte*) PropsInMem + (tmp2 + index2)*32 + 0xa0e6);

                        BaseStreletcInfo sensInfo =
                            (BaseStreletcInfo) DevFactory.Instance.GetCustomInfoByTypeSubType(type, subType, false);
                        sensInfo.Name = name;
                        sensInfo.Id = (byte) index2;
                        sensInfo.Number = index2;
                        sensInfo.ExpNum = index;
                        sensInfo.SensNum = index2;
                        sensInfo.Param = SensorToString(index, index2, deviceDescription.Name);

                        int tmp3 = *(int*)((byte*) PropsInMem + netstructIndex + tmp);

                        sensInfo.SensAddr = tmp3 & 0x3f;
                        sensInfo.NeedRadioProgramming = (tmp3 >> 8) & 0x01;
                        sensInfo.LocalPartition = ((tmp3 >> 14) & 0x0f) + 1;

                        byte[] rropParams = new byte[4];
                        rropParams[0] = sensInfo.Type;

                        uint val = (uint)sensInfo.SubType << 5;
                        rropParams[0] |= (byte) val;

                        rropParams[1] = (byte) ((tmp3 >> 14) & 0x0f);
                        rropParams[1] = (byte) (((tmp3 >> 13) & 0x60) | rropParams[1]);
                        rropParams[1] = (byte) ((tmp3 >> 13) & 0x80 | rropParams[1]);

                        rropParams[2] = *((byte*) PropsInMem + (netstructIndex - 0x60) + tmp + 0x64);

                        tmp3 = *(int*)((byte*) PropsInMem + (netstructIndex - 0x60) + tmp + 26*4);
                        rropParams[3] = (byte) tmp3;

                        sensInfo.RropParams = rropParams;

                        byte[] par = new byte[3];
                        int i = 0;
                        do
                        {
                            par[i] = *((byte*) PropsInMem + (netstructIndex - 0x60) + i + tmp + 27*4);
                            i++;
                        } while (i < 3);

                        sensInfo.SensorParams = par;

                        if (sensInfo.IsContainsAdditionalParams())
                        {
                            tmp3 = *(int*)((byte*) PropsInMem + (netstructIndex - 0x60) + tmp + 26*4) & 0x1f;
                            byte[] add = new byte[0x20];

                            int j = 0;
                            int addOffset = tmp3*0x20;
                            do
                            {
                                add[j] = *((byte*) PropsInMem + addOffset + tmp + j + 1528);
                                j++;
                            } while (j < 0x20);

                            sensInfo.AdditionalStreletcParams = add;
                        }
                        devs.Add(sensInfo);
                    }
                    index2++;
                    netstructIndex = netstructIndex + 16;
                }
                while (index2 < count);
            }
            return devs;
        }
        public ConfigInfo GetInfo()
        {
            ConfigInfo retval = new ConfigInfo();

            int systemCode = *((byte*)PropsInMem + 77) << 0x08 |
                    *((byte*)PropsInMem + 76);
            retval.SystemCode = systemCode;

            int retChannel = (int)(*(uint*)((byte*)PropsInMem + 4) >> 0x02 & 0x1f);
            if (retChannel > 0x07)
            {
                retval.ChanelNumber = string.Format("{0}", retChannel - 0x07);
                retval.FrequencyRange = "868 МГц";
            }
            else
            {
                retval.ChanelNumber = string.Format("{0}", retChannel);
                retval.FrequencyRange = "434 МГц";
            }

            return retval;
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Free();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
