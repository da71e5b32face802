/*
 * Declares a date-time structure of eight 16-bit fields, together with enums that label the leap
 * indicator, mode and stratum of a network time reply.
 */
using System;

namespace X.AliFaFa.Funcs.Miscellaneous
{
    /// <summary>
    /// 系统时间
    /// </summary>
    public struct SystemTime
    {
        public UInt16 wYear;

        public UInt16 wMonth;

        /// <summary>
        /// The day of the week sits between month and day, so the field order follows the Win32
        /// SYSTEMTIME structure. The default sequential layout of a C# struct keeps that order for
        /// native calls.
        /// </summary>
        public UInt16 wDayOfWeek;

        public UInt16 wDay;

        public UInt16 wHour;

        public UInt16 wMinute;

        public UInt16 wSecond;

        public UInt16 wMiliseconds;
    }

    /// <summary>
    /// The value order gives each name its number, from NoWarning at 0 up to Alarm at 3, so casting
    /// a raw two-bit field yields the matching name.
    /// </summary>
    public enum _LeapIndicator
    {
        /// <summary>
        /// no warning
        /// </summary> 
        NoWarning = 0,

        /// <summary>
        /// last minute has 61 seconds
        /// </summary> 
        LastMinute61 = 1,

        /// <summary>
        /// last minute has 59 seconds
        /// </summary> 
        LastMinute59 = 2,

        /// <summary>
        /// Alarm Conduction; Clock not synchronized
        /// </summary> 
        Alarm = 3
    }

    public enum _Mode
    {
        SymmetricActive = 0,

        SymmetricPassive = 1,

        /// <summary>
        /// Designated as client
        /// </summary>
        Client = 2,

        /// <summary>
        /// Designated as server
        /// </summary>
        Server = 3,

        /// <summary>
        /// Designated as broadcast 
        /// </summary>
        Broadcast = 4,

        /// <summary>
        /// Designated as unknown
        /// </summary>
        Unknown = 5,

    }

    public enum _Stratum
    {
        /// <summary>
        /// unspecified or unavailable
        /// </summary> 
        Unspecified = 0,

        /// <summary>
        /// primary reference(e.g., radio clock)
        /// </summary> 
        PrimaryReference = 1,

        /// <summary>
        /// secondary reference(via NTP or SNTP)
        /// </summary> 
        SecondaryReference = 2,

        /// <summary>
        /// reserved
        /// </summary>
        Reserved = 3
    }
}
