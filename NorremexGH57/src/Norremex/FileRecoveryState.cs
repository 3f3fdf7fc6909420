using System;

namespace Norremex
{
    /// <summary>
    /// Result of restoring a backup file. A file from another device or of the other data type
    /// carries the FileFormatFailed bit, so it is shown as a wrong format.
    /// </summary>
    [Flags]
    public enum FileRecoveryState
    {
        RecoverySuccess = 0,
        FileFormatFailed = 1,
        UnSupportedVersion = 2,
        UnSupportedDevice = 4 | FileFormatFailed,
        DataTypeFailed = 8 | FileFormatFailed
    }
}
