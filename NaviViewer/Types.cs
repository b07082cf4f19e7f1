/*
 * Declares value types that group fields for GSA, GGA and RMC data, one struct per talker prefix,
 * along with enums for log message kinds, parser states, fix quality, display mode and compass
 * direction. The structs have no methods. Structs with the same sentence type share the same field
 * layout. Any link between these types lies in the enum-typed fields, such as the Cardinal
 * hemisphere fields.
 */
using System;

namespace NaviViewer {

    #region [Structure] GSA 定義
    /// <summary>
    /// The four GSA variants share the same fields; only this one also carries Count.
    /// </summary>
    public struct GNGSAData
    {
        public char Mode;
        public byte mFixMode;
        /// <summary>
        /// In a default struct this array is null until something assigns it. Copying the struct
        /// copies only the array reference, so the copy and the original share and mutate the same
        /// SatsInSolution elements.
        /// </summary>
        public int[] SatsInSolution;
        public double PDOP;
        public double HDOP;
        public double VDOP;
        /// <summary>
        /// Count behaves like SatsInSolution: it is null by default, and its reference is shared
        /// between struct copies.
        /// </summary>
        public int[] Count;
    }

    /// <summary>
    /// GAGSAData, GBGSAData, GLGSAData and GPGSAData have identical fields but are distinct types.
    /// Moving data between them means copying field by field, since no conversion between them is
    /// declared.
    /// </summary>
    public struct GAGSAData
    {
        public char Mode;
        public byte mFixMode;
        public int[] SatsInSolution;
        public double PDOP;
        public double HDOP;
        public double VDOP;
    }

    public struct GBGSAData
    {
        public char Mode;
        public byte mFixMode;
        public int[] SatsInSolution;
        public double PDOP;
        public double HDOP;
        public double VDOP;
    }

    public struct GLGSAData
    {
        public char Mode;
        public byte mFixMode;
        public int[] SatsInSolution;
        public double PDOP;
        public double HDOP;
        public double VDOP;
    }

    public struct GPGSAData
    {
        public char Mode;
        public byte mFixMode;
        public int[] SatsInSolution;
        public double PDOP;
        public double HDOP;
        public double VDOP;
    }
    #endregion

    #region [Structure] GGA 定義
    public struct GPGGAData
    {
        public int Hour;
        public int Minute;
        public int Second;
        /// <summary>
        /// A default struct pairs Latitude 0 with LatitudeHemisphere North, because North is the
        /// Cardinal value 0. The same holds for Longitude.
        /// </summary>
        public double Latitude;
        public Cardinal LatitudeHemisphere;
        public double Longitude;
        public Cardinal LongitudeHemisphere;
        /// <summary>
        /// This field is an int, while the GPSQuality enum is backed by uint, so an explicit cast
        /// is needed in either direction.
        /// </summary>
        public int GPSQuality;
        public int NumberOfSatellitesInUse;
        public double HDOP;
        public double Altitude;
    }

    public struct GNGGAData
    {
        public int Hour;
        public int Minute;
        public int Second;
        public double Latitude;
        public Cardinal LatitudeHemisphere;
        public double Longitude;
        public Cardinal LongitudeHemisphere;
        public int GPSQuality;
        public int NumberOfSatellitesInUse;
        public double HDOP;
        public double Altitude;
    }

    public struct GBGGAData
    {
        public int Hour;
        public int Minute;
        public int Second;
        public double Latitude;
        public Cardinal LatitudeHemisphere;
        public double Longitude;
        public Cardinal LongitudeHemisphere;
        public int GPSQuality;
        public int NumberOfSatellitesInUse;
        public double HDOP;
        public double Altitude;
    }

    public struct GLGGAData
    {
        public int Hour;
        public int Minute;
        public int Second;
        public double Latitude;
        public Cardinal LatitudeHemisphere;
        public double Longitude;
        public Cardinal LongitudeHemisphere;
        public int GPSQuality;
        public int NumberOfSatellitesInUse;
        public double HDOP;
        public double Altitude;
    }
    #endregion

    #region [Structure] RMC, RMB, ZDA 定義
    public struct GPRMCData
    {
        public int Hour;
        public int Minute;
        public int Second;
        /// <summary>
        /// DataValid is a char whose default is '\0'.
        /// </summary>
        public char DataValid;
        public double Latitude;
        public Cardinal LatitudeHemisphere;
        public double Longitude;
        public Cardinal LongitudeHemisphere;
        public double GroundSpeed;
        public double Course;
        public int Day;
        public int Month;
        public int Year;
    }

    /// <summary>
    /// Same layout as GPRMCData. Only the type name distinguishes which prefix a value came from.
    /// </summary>
    public struct GNRMCData
    {
        public int Hour;
        public int Minute;
        public int Second;
        public char DataValid;
        public double Latitude;
        public Cardinal LatitudeHemisphere;
        public double Longitude;
        public Cardinal LongitudeHemisphere;
        public double GroundSpeed;
        public double Course;
        public int Day;
        public int Month;
        public int Year;
    }

    public struct GBRMCData
    {
        public int Hour;
        public int Minute;
        public int Second;
        public char DataValid;
        public double Latitude;
        public Cardinal LatitudeHemisphere;
        public double Longitude;
        public Cardinal LongitudeHemisphere;
        public double GroundSpeed;
        public double Course;
        public int Day;
        public int Month;
        public int Year;
    }

    public struct GLRMCData
    {
        public int Hour;
        public int Minute;
        public int Second;
        public char DataValid;
        public double Latitude;
        public Cardinal LatitudeHemisphere;
        public double Longitude;
        public Cardinal LongitudeHemisphere;
        public double GroundSpeed;
        public double Course;
        public int Day;
        public int Month;
        public int Year;
    }

    /// <summary>
    /// GPRMBData and GPZDAData declare no fields, so every instance of them carries no data.
    /// </summary>
    public struct GPRMBData
    {
    }

    public struct GPZDAData
    {
    }
    #endregion

    #region [Enumulation] Logging Message Type
    /// <summary>
    /// Incoming through Error take the implicit values 0–4 in declared order, so a default
    /// LogMsgType is Incoming.
    /// </summary>
    public enum LogMsgType
    {
        Incoming,
        Outgoing,
        Normal,
        Warning,
        Error
    }
    #endregion

    #region [Enumulation] NMEA State
    /// <summary>
    /// Parser states run in declared order and end with two checksum states, one per checksum
    /// character.
    /// </summary>
    public enum NMEAState
    {
        /// <summary>
        /// NP_STATE_SOM is 0, so a default NMEAState starts at the first state.
        /// </summary>
        NP_STATE_SOM,
        NP_STATE_CMD,
        NP_STATE_DATA,
        NP_STATE_CHECKSUM_1,
        NP_STATE_CHECKSUM_2
    };
    #endregion

    #region [Enumulation] GPS Quality Indicator
    /// <summary>
    /// Values 0–3 follow the NMEA fix quality numbers, so a parsed field can be cast directly. A
    /// higher number casts to an unnamed value.
    /// </summary>
    public enum GPSQuality : uint
    {
        /// <summary>
        /// A default GPSQuality is FixNotAvailable because it is the zero value.
        /// </summary>
        FixNotAvailable = 0,
        GPS_SPSMode = 1,
        Differential_GPS_SPSMode_FixValid = 2,
        GPS_PPSMode_FixValid = 3
    };
    #endregion

    #region [Enumulation] Data Display Mode
    /// <summary>
    /// Text is the implicit value 0, so an unset DataMode reads as Text.
    /// </summary>
    public enum DataMode
    {
        Text,
        Hex
    };
    #endregion

    #region [Enumulation] Cardinal Directions
    /// <summary>
    /// The explicit values 0–3 fix each direction's stored number.
    /// </summary>
    public enum Cardinal : uint
    {
        North = 0,
        South = 1,
        East = 2,
        /// <summary>
        /// Because the enum is uint-backed, casting any value above 3 yields an unnamed Cardinal
        /// rather than an error.
        /// </summary>
        West = 3
    };
    #endregion
}
