using System;
using System.Windows.Forms;
using Core.tree;
using GarreFen;
using Streletc;

namespace Example
{
    class Program
    {
        static int Main(string[] args)
        {
            using (CofnigLoader loader = new CofnigLoader(args[0]))
            {
                if (!loader.IsCorrect())
                {
                    Console.WriteLine(string.Format("Файл {0} не является верной конфигурацией", args[0]));
                    return 1;
                }

                ConfigInfo info = loader.GetInfo();
                Console.WriteLine(string.Format("Код системы: {0}, канал: {1}, диапазон: {2}",
                    info.SystemCode, info.ChanelNumber, info.FrequencyRange));

                Console.WriteLine("Разделы:");
                foreach (Streletc.StreletcPartition.Info part in loader.GetPartitions())
                {
                    if (part.Name.Length > 0)
                    {
                        Console.WriteLine(string.Format("  {0}.{1} {2}", part.DeviceNumber, part.Number, part.Name));
                    }
                }

                Console.WriteLine("Радиорасширители:");
                foreach (BaseStreletcInfo expander in loader.GetExpanders())
                {
                    Console.WriteLine(string.Format("  {0} {1} ({2})", expander.Number, expander.Name, expander.TypeName));
                    foreach (BaseStreletcInfo sensor in loader.GetSensors(expander.Id))
                    {
                        Console.WriteLine(string.Format("    {0} {1} (тип {2}, подтип {3})",
                            sensor.Number, sensor.Name, sensor.Type, sensor.SubType));
                    }
                }

                Console.WriteLine("Ретрансляторы:");
                foreach (BaseStreletcInfo router in loader.GetRouters())
                {
                    Console.WriteLine(string.Format("  {0} {1}", router.Number, router.Name));
                }

                Console.WriteLine("Дерево:");
                PrintNode(loader.GetNode(), "  ");

                Console.WriteLine("Проект:");
                Console.WriteLine(loader.Save());
            }

            return 0;
        }

        static void PrintNode(TreeNode node, string indent)
        {
            Console.WriteLine(string.Format("{0}{1} {2}", indent, node.Text, ((CustomTreeNode)node).LoadedData));
            foreach (TreeNode child in node.Nodes)
            {
                PrintNode(child, indent + "  ");
            }
        }
    }
}
