using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Core.DeviceTypes;

namespace GarreFen
{
    public unsafe partial class CofnigLoader
    {
        // Файл - образ NetStruct в памяти; упаковка и шифрование файла не известны
        public CofnigLoader(string fileName)
        {
            this.fileName = fileName;
            ByteArray = File.ReadAllBytes(fileName);
            itemBuilder = new StringBuilder();
            resBuilder = new StringBuilder();
            devicesCollection = new DevicesCollection();

            if (ByteArray.Length == sizeof(NetStruct))
            {
                PropsInMem = (NetStruct*)Marshal.AllocHGlobal(sizeof(NetStruct));
                Marshal.Copy(ByteArray, 0, (IntPtr)PropsInMem, ByteArray.Length);
                isCorrect = true;
            }
        }

        private void delete(void* pointer)
        {
            Marshal.FreeHGlobal((IntPtr)pointer);
        }

        private void delete(void* pointer, uint size)
        {
            delete(pointer);
        }
    }
}
