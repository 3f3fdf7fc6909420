namespace Norremex.GH57.Struct
{
    /// <summary>
    /// Parameter items, in the order the backup files hold them. Page controls are named after
    /// these members.
    /// </summary>
    public enum Param
    {
        Swash_Agility,
        Swash_Style,
        Swash_Gain,
        F3C_Flag,
        F3C_Gain,
        Ele_Pre_Comp,
        Swash_Expo,
        Swash_DeadBand,
        Runup_Speed_Enabled,
        Runup_Speed_Limit,
        Rud_Expo,
        Rud_Deadband,
        Yaw_Rate,
        Rud_Gain,
        Rud_Stop_Gain_A,
        Rud_Stop_Gain_B,
        Tail_Pit_Compensation,
        Tail_Cyclic_Compensation,
        Heli_Size,
        Governor_Gain
    }
}
