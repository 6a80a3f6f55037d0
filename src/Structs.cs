using System.Runtime.InteropServices;

namespace GarreFen
{
    // Образ памяти конфигурации РРОП-И: читается только по смещениям в байтах
    [StructLayout(LayoutKind.Sequential, Size = 0x78258)]
    public struct NetStruct
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 0x4C)]
    public struct TRanrotBGenerator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 0x560)]
    public struct SettingsStruct
    {
    }

    // Девять полей short, см. NewGlobPart
    [StructLayout(LayoutKind.Sequential, Size = 0x12)]
    public struct GlobPartStruct
    {
    }

    // Девять полей short и флаги int по смещению 20, см. NewExpState
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    public struct ExpStateStruct
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DMRouterStruct
    {
        public int PolarSettings;
        public byte NominalGain1;
        public byte HighRSSI1;
        public byte NominalGain2;
        public byte HighRSSI2;
        public byte NominalDistribution1;
        public byte NominalDistribution2;
        public byte AntiSaturationThreshold1;
        public byte AntiSaturationThreshold2;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PartsStruct
    {
        public int ArmDelay;
        public int PartitionsLink;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RelayStruct
    {
        public int Delay;
        public int EventMask;
    }
}
