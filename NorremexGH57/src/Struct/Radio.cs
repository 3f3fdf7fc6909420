namespace Norremex.GH57.Struct
{
    /// <summary>
    /// Live radio channels, in the order the unit reports them.
    /// </summary>
    public enum Radio
    {
        Ail,
        Ele,
        Pit,
        Rud,
        Thr,
        Gear,
        Aux1,
        Aux2,
        Magnet_Detect
    }
}
