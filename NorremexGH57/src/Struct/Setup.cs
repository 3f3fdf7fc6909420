namespace Norremex.GH57.Struct
{
    /// <summary>
    /// Setup items, in the order the backup files hold them. Page controls are named after these
    /// members.
    /// </summary>
    public enum Setup
    {
        Receiver_Type,
        ReceiverType2,
        Fail_Safe_Mode,
        Swash_Type,
        Pit_Dir,
        Servo_Rev_Ale,
        Servo_Rev_Ele,
        Servo_Rev_Pit,
        Subtrim_Ale,
        Subtrim_Ele,
        Subtrim_Pit,
        Swash_Trim_Pit,
        Swash_Trim_Ale,
        Swash_Trim_Ele,
        Collect_High_Scale,
        Ale_High_Trim,
        Ele_High_Trim,
        Collect_Low_Scale,
        Ale_Low_Trim,
        Ele_Low_Trim,
        Cyclic_Scale,
        Half_Pwm_Serov,
        Servo_Rev_Rud,
        Rud_Llimit,
        Rud_Zero_Col,
        Rud_Rlimit,
        Blade_Dir,
        Mount_Type,
        Governor_Mode,
        Gear_Ratio,
        Min_Thr,
        Max_Thr
    }
}
