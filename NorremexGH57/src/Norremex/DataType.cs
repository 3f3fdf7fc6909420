namespace Norremex
{
    public enum DataType : byte
    {
        ParamData,
        SetupData
    }
}
