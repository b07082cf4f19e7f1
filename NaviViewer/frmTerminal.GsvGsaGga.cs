/*
 * Turns comma-separated NMEA sentence bodies into the form's per-system objects, such as GPGSV,
 * GLGSA and GNGGA. Each Process method splits the text on commas and reads fields by fixed index,
 * with field 0 being the first value after the sentence identifier. Any parse or index exception
 * is caught and its message passed to Debug, and values stored before the failure are kept. The
 * GSA methods fill SatsInSolution arrays, and IsSatelliteUsed searches those arrays when the GSV
 * methods build Satellite entries, so a satellite's Used flag reflects whatever GSA data was
 * processed before its GSV sentence. The GSV methods also raise ToDisplay and ToDisplaySNR, and
 * the GGA methods write a "DR" marker to label1.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace NaviViewer
{
    public partial class frmTerminal : Form
    {
        /// <summary>
        /// Reads one GPGSV body. Fields 0 to 2 are the message count, the message number and the
        /// satellites in view. From field 3 come up to four blocks of four fields each: Id,
        /// elevation, azimuth and signal quality. The last field is compared under usersetlevel to
        /// decide whether the blocks are stored. Satellites are only appended to GPGSV.Satellites;
        /// nothing in this method clears the list.
        /// </summary>
        public void ProcessGPGSV(string data)
        {
            try
            {
                // Regex.Split on a plain comma behaves like a comma split and keeps empty fields
                // as "", so a missing value is tested with != "" rather than by a shorter array.
                // Example: "3,1,11,01,45,120,38" gives seven fields, with "01" at index 3.
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                uint totalMessages;
                if (stringArray[0] != "")
                {
                    // Convert.ToUInt32 throws on non-numeric or negative text such as "-1", and
                    // the catch then ends the call before anything is stored.
                    totalMessages = System.Convert.ToUInt32(stringArray[0]);
                }
                else
                {
                    totalMessages = 0;
                }
                // totalMessages is unsigned, so <= 0 means exactly 0. A count of 0 or above 8 drops the
                // sentence before anything is stored.
                if (totalMessages > 8 ||totalMessages <= 0)
                {
                    return;
                }
                // The count is stored before the message number is checked, so a sentence that the
                // range check rejects still updates it.
                GPGSV.TotalNumberOfMessages = totalMessages;
                int messageNumber;
                if (stringArray[1] != "")
                {
                    messageNumber = System.Convert.ToInt32(stringArray[1]);
                }
                else
                {
                    messageNumber = 0;
                }
                // Reaching the last message of a group raises both display flags, for example
                // message 3 of 3. This happens before the range and level checks below, so the
                // flags are set even when this sentence's blocks are not stored.
                if (totalMessages != 0 && (messageNumber == totalMessages))
                {
                    ToDisplay = true;
                    ToDisplaySNR = true;
                }
                // A message number outside 0 to 9 ends the call and leaves SatellitesInView
                // unchanged.
                if (messageNumber > 9
                ||messageNumber < 0)
                {
                    return;
                }
                if (stringArray[2] != "")
                {
                    // SatellitesInView is updated for every sentence that gets this far, whether
                    // or not the signal filter below accepts its blocks.
                    GPGSV.SatellitesInView = System.Convert.ToInt32(stringArray[2]);
                }
                else
                {
                    GPGSV.SatellitesInView = 0;
                }
                
                string strMatch = "";
                Boolean IsReceived = false;
                // usersetlevel selects which sentences add satellites by comparing the last field.
                // At level 1 the three tests together accept any last field except "6", including
                // a plain satellite field when no extra field is present. Level 2 accepts only
                // "6". Any other level stores no satellites.
                if (usersetlevel == 1)
                {
                    strMatch = "1";
                    if ((stringArray[stringArray.Count() - 1] == strMatch )||(stringArray[stringArray.Count() - 1] == "" )
                        ||(stringArray[stringArray.Count()-1] != "6"))
                    {
                        IsReceived = true;
                    }
                }
                else if (usersetlevel == 2)
                {
                    strMatch = "6";
                    if (stringArray[stringArray.Count() - 1] == strMatch)
                    {
                        IsReceived = true;
                    }
                }
                else
                {
                    strMatch = "";
                }
                if (IsReceived == true)
                {
                    // Block i uses fields 3+4i to 6+4i. For example, i = 2 reads fields 11, 12, 13
                    // and 14.
                    for (int i = 0; i < 4; i++)
                    {
                        // A new Satellite is made for each block, so no value carries over from
                        // the previous block.
                        Satellite satellite = new Satellite();
                        // Only the Id index is bounds-checked. If the other fields of a block are
                        // absent, the indexing throws and the catch ends the call, and satellites
                        // from earlier blocks stay in the list.
                        if ((3 + i * 4) < stringArray.Count())
                        {
                            if (stringArray[3 + i * 4] != "")
                            {
                                // Convert.ToInt32 accepts only whole-number text; a value such as
                                // "12.5" throws FormatException and ends the call through the
                                // catch.
                                satellite.Id = System.Convert.ToInt32(stringArray[3 + i * 4]);
                            }
                            else
                            {
                                satellite.Id = 0;
                            }
                            if (stringArray[4 + i * 4] != "")
                            {
                                satellite.Elevation = System.Convert.ToInt32(stringArray[4 + i * 4]);
                            }
                            else
                            {
                                satellite.Elevation = 0;
                            }
                            if (stringArray[5 + i * 4] != "")
                            {
                                satellite.Azimuth = System.Convert.ToInt32(stringArray[5 + i * 4]);
                            }
                            else
                            {
                                satellite.Azimuth = 0;
                            }
                            // When signal quality is empty, both remaining branches set Id to 0,
                            // so satellites reported without this field are never added and
                            // SignalQuality keeps its default.
                            if (stringArray[6 + i * 4] != "")
                            {
                                satellite.SignalQuality = System.Convert.ToInt32(stringArray[6 + i * 4]);
                            }
                            else if ((stringArray[6 + i * 4] == "") && (stringArray[3 + i * 4] != ""))
                            {
                                satellite.Id = 0;
                            }
                            else
                            {
                                satellite.Id = 0;
                            }
                            // Id 0 marks an empty or signal-less block. Dropping these entries
                            // also keeps 0 from matching the zero-filled unused slots that
                            // IsSatelliteUsed searches.
                            if (satellite.Id != 0)
                            {
                                // Used reflects the GPGSA and GNGSA solution lists as they stand
                                // at this call; a GSA sentence processed later does not update
                                // satellites that were already added.
                                satellite.Used = IsSatelliteUsed("GPGSV", satellite.Id);
                                GPGSV.Satellites.Add(satellite);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A short sentence or a bad number ends up here. Its message is prefixed with the
                // method name, and fields and satellites stored before the failure remain.
                Debug("ProcessGPGSV:" + ex.Message);
            }
        }

        /// <summary>
        /// Follows the same flow as ProcessGPGSV, writing to GLGSV, with two differences: the level
        /// filter uses "3" as its value, and satellite fields equal to "0.0" are treated like empty
        /// ones.
        /// </summary>
        public void ProcessGLGSV(string data)
        {
            try
            {
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                uint totalMessages;
                if (stringArray[0] != "")
                {
                    totalMessages = System.Convert.ToUInt32(stringArray[0]);
                }
                else
                {
                    totalMessages = 0;
                }
                // Applies the same 1 to 8 window as ProcessGPGSV; an empty field 0 maps to 0 and
                // is rejected here.
                if (totalMessages > 8 || totalMessages <= 0)
                {
                    return;
                }
                GLGSV.TotalNumberOfMessages = totalMessages;
                int messageNumber;
                if (stringArray[1] != "")
                {
                    messageNumber = System.Convert.ToInt32(stringArray[1]);
                }
                else
                {
                    messageNumber = 0;
                }
                // The last message of a group raises the display flags even when the checks below
                // reject this sentence.
                if (totalMessages != 0 && (messageNumber == totalMessages))
                {
                    ToDisplay = true;
                    ToDisplaySNR = true;
                }
                if (messageNumber > 9
                || messageNumber < 0)
                {
                    return;
                }
                if (stringArray[2] != "")
                {
                    GLGSV.SatellitesInView = System.Convert.ToInt32(stringArray[2]);
                }
                else
                {
                    GLGSV.SatellitesInView = 0;
                }
                string strMatch = "";
                Boolean IsReceived = false;
                // Level 1 accepts a sentence unless its last field is exactly "3". Level 2 accepts
                // it only when the last field is "3". Other levels store no satellites.
                if (usersetlevel == 1)
                {
                    strMatch = "1";
                    if ((stringArray[stringArray.Count() - 1] == strMatch) || (stringArray[stringArray.Count() - 1] == "")
                        || (stringArray[stringArray.Count() - 1] != "3"))
                    {
                        IsReceived = true;
                    }
                }
                else if (usersetlevel == 2)
                {
                    strMatch = "3";
                    if (stringArray[stringArray.Count() - 1] == strMatch)
                    {
                        IsReceived = true;
                    }
                }
                else
                {
                    strMatch = "";
                }
                if (IsReceived == true)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        Satellite satellite = new Satellite();
                        if ((3 + i * 4) < stringArray.Count())
                        {
                            // "0.0" is filtered here because Convert.ToInt32 would throw on it;
                            // instead it becomes Id 0 and the block is dropped.
                            if ((stringArray[3 + i * 4] != "") && (stringArray[3 + i * 4] != "0.0"))
                            {
                                satellite.Id = System.Convert.ToInt32(stringArray[3 + i * 4]);
                            }
                            else
                            {
                                satellite.Id = 0;
                            }
                            if ((stringArray[4 + i * 4] != "") && (stringArray[4 + i * 4] != "0.0"))
                            {
                                satellite.Elevation = System.Convert.ToInt32(stringArray[4 + i * 4]);
                            }
                            else
                            {
                                satellite.Elevation = 0;
                            }
                            if ((stringArray[5 + i * 4] != "") && (stringArray[5 + i * 4] != "0.0"))
                            {
                                satellite.Azimuth = System.Convert.ToInt32(stringArray[5 + i * 4]);
                            }
                            else
                            {
                                satellite.Azimuth = 0;
                            }
                            // If signal quality is "0.0", the final else clears Id; if it is
                            // empty, the middle branch or the final else does. Either way the
                            // satellite is not added.
                            if ((stringArray[6 + i * 4] != "") && (stringArray[6 + i * 4] != "0.0"))
                            {
                                satellite.SignalQuality = System.Convert.ToInt32(stringArray[6 + i * 4]);
                            }
                            else if ((stringArray[6 + i * 4] == "") && (stringArray[3 + i * 4] != ""))
                            {
                                satellite.Id = 0;
                            }
                            else
                            {
                                satellite.Id = 0;
                            }
                            if (satellite.Id != 0)
                            {
                                // GLONASS Ids are looked up in GLGSA first and then in GNGSA, as
                                // those lists stand when this runs.
                                satellite.Used = IsSatelliteUsed("GLGSV", satellite.Id);
                                GLGSV.Satellites.Add(satellite);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGLGSV:" + ex.Message);
            }
        }

        /// <summary>
        /// Follows the same flow as ProcessGPGSV, writing to GBGSV, except that the level filter
        /// works with two last-field values, "B" and "3".
        /// </summary>
        public void ProcessGBGSV(string data)
        {
            try
            {
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                uint totalMessages;
                if (stringArray[0] != "")
                {
                    totalMessages = System.Convert.ToUInt32(stringArray[0]);
                }
                else
                {
                    totalMessages = 0;
                }
                if (totalMessages > 8 || totalMessages <= 0)
                {
                    return;
                }
                GBGSV.TotalNumberOfMessages = totalMessages;
                int messageNumber;
                if (stringArray[1] != "")
                {
                    messageNumber = System.Convert.ToInt32(stringArray[1]);
                }
                else
                {
                    messageNumber = 0;
                }
                if (totalMessages != 0 && (messageNumber == totalMessages))
                {
                    ToDisplay = true;
                    ToDisplaySNR = true;
                }
                if (messageNumber > 9
                || messageNumber < 0)
                {
                    return;
                }
                if (stringArray[2] != "")
                {
                    GBGSV.SatellitesInView = System.Convert.ToInt32(stringArray[2]);
                }
                else
                {
                    GBGSV.SatellitesInView = 0;
                }
                string strMatch = "";
                Boolean IsReceived = false;
                if (usersetlevel == 1)
                {
                    strMatch = "1";
                    // && binds tighter than ||, so this reads: the last field is "1", or it is
                    // empty, or it is neither "B" nor "3". In effect every sentence is accepted
                    // unless its last field is "B" or "3".
                    if ((stringArray[stringArray.Count() - 1] == strMatch) || (stringArray[stringArray.Count() - 1] == "")
                        || (stringArray[stringArray.Count() - 1] != "B") && (stringArray[stringArray.Count() - 1] != "3"))
                    {
                        IsReceived = true;
                    }
                }
                else if (usersetlevel == 2)
                {
                    // Level 2 accepts either "B" or "3". strMatch is reused for the second
                    // comparison, and IsReceived stays true if the first comparison matched.
                    strMatch = "B";
                    if (stringArray[stringArray.Count() - 1] == strMatch)
                    {
                        IsReceived = true;
                    }
                    strMatch = "3";
                    if (stringArray[stringArray.Count() - 1] == strMatch)
                    {
                        IsReceived = true;
                    }
                }
                else
                {
                    strMatch = "";
                }
                if (IsReceived == true)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        Satellite satellite = new Satellite();
                        // Uses the same block layout and the same Id-only bounds check as
                        // ProcessGPGSV.
                        if ((3 + i * 4) < stringArray.Count())
                        {
                            if (stringArray[3 + i * 4] != "")
                            {
                                satellite.Id = System.Convert.ToInt32(stringArray[3 + i * 4]);
                            }
                            else
                            {
                                satellite.Id = 0;
                            }
                            if (stringArray[4 + i * 4] != "")
                            {
                                satellite.Elevation = System.Convert.ToInt32(stringArray[4 + i * 4]);
                            }
                            else
                            {
                                satellite.Elevation = 0;
                            }
                            if (stringArray[5 + i * 4] != "")
                            {
                                satellite.Azimuth = System.Convert.ToInt32(stringArray[5 + i * 4]);
                            }
                            else
                            {
                                satellite.Azimuth = 0;
                            }
                            // A block without signal quality ends with Id 0 and is skipped below.
                            if (stringArray[6 + i * 4] != "")
                            {
                                satellite.SignalQuality = System.Convert.ToInt32(stringArray[6 + i * 4]);
                            }
                            else if ((stringArray[6 + i * 4] == "") && (stringArray[3 + i * 4] != ""))
                            {
                                satellite.Id = 0;
                            }
                            else
                            {
                                satellite.Id = 0;
                            }
                            if (satellite.Id != 0)
                            {
                                // Used is looked up in GBGSA first and then in GNGSA.
                                satellite.Used = IsSatelliteUsed("GBGSV", satellite.Id);
                                GBGSV.Satellites.Add(satellite);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGBGSV:" + ex.Message);
            }
        }

        /// <summary>
        /// Follows the same flow as ProcessGPGSV, writing to GAGSV. The level filter uses "7" as
        /// the level-1 match value and "1" and "2" as the values that level 2 accepts.
        /// </summary>
        public void ProcessGAGSV(string data)
        {
            try
            {
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                uint totalMessages;
                if (stringArray[0] != "")
                {
                    totalMessages = System.Convert.ToUInt32(stringArray[0]);
                }
                else
                {
                    totalMessages = 0;
                }
                if (totalMessages > 8 || totalMessages <= 0)
                {
                    return;
                }
                GAGSV.TotalNumberOfMessages = totalMessages;
                int messageNumber;
                if (stringArray[1] != "")
                {
                    messageNumber = System.Convert.ToInt32(stringArray[1]);
                }
                else
                {
                    messageNumber = 0;
                }
                if (totalMessages != 0 && (messageNumber == totalMessages))
                {
                    ToDisplay = true;
                    ToDisplaySNR = true;
                }
                if (messageNumber > 9
                || messageNumber < 0)
                {
                    return;
                }
                if (stringArray[2] != "")
                {
                    GAGSV.SatellitesInView = System.Convert.ToInt32(stringArray[2]);
                }
                else
                {
                    GAGSV.SatellitesInView = 0;
                }
                string strMatch = "";
                Boolean IsReceived = false;
                if (usersetlevel == 1)
                {
                    strMatch = "7";
                    // With && evaluated before ||, level 1 accepts every sentence except those
                    // whose last field is "1" or "2"; a last field of "7" or an empty one falls
                    // inside that case too.
                    if ((stringArray[stringArray.Count() - 1] == strMatch) || (stringArray[stringArray.Count() - 1] == "")
                        || (stringArray[stringArray.Count() - 1] != "1") && (stringArray[stringArray.Count() - 1] != "2"))
                    {
                        IsReceived = true;
                    }
                }
                else if (usersetlevel == 2)
                {
                    // Level 2 accepts only a last field of "1" or "2".
                    strMatch = "1";
                    if (stringArray[stringArray.Count() - 1] == strMatch)
                    {
                        IsReceived = true;
                    }
                    strMatch = "2";
                    if (stringArray[stringArray.Count() - 1] == strMatch)
                    {
                        IsReceived = true;
                    }
                }
                else
                {
                    strMatch = "";
                }
                if (IsReceived == true)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        Satellite satellite = new Satellite();
                        if ((3 + i * 4) < stringArray.Count())
                        {
                            if (stringArray[3 + i * 4] != "")
                            {
                                satellite.Id = System.Convert.ToInt32(stringArray[3 + i * 4]);
                            }
                            else
                            {
                                satellite.Id = 0;
                            }
                            if (stringArray[4 + i * 4] != "")
                            {
                                satellite.Elevation = System.Convert.ToInt32(stringArray[4 + i * 4]);
                            }
                            else
                            {
                                satellite.Elevation = 0;
                            }
                            if (stringArray[5 + i * 4] != "")
                            {
                                satellite.Azimuth = System.Convert.ToInt32(stringArray[5 + i * 4]);
                            }
                            else
                            {
                                satellite.Azimuth = 0;
                            }
                            // As in the other GSV parsers, a block with empty signal quality ends
                            // with Id 0 and is not added.
                            if (stringArray[6 + i * 4] != "")
                            {
                                satellite.SignalQuality = System.Convert.ToInt32(stringArray[6 + i * 4]);
                            }
                            else if ((stringArray[6 + i * 4] == "") && (stringArray[3 + i * 4] != ""))
                            {
                                satellite.Id = 0;
                            }
                            else
                            {
                                satellite.Id = 0;
                            }
                            if (satellite.Id != 0)
                            {
                                // Used is looked up in GAGSA first and then in GNGSA.
                                satellite.Used = IsSatelliteUsed("GAGSV", satellite.Id);
                                GAGSV.Satellites.Add(satellite);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGAGSV:" + ex.Message);
            }
        }

        /// <summary>
        /// Returns true when satelliteId appears in the GSA solution list for the given sentence
        /// type, or otherwise in GNGSA.SatsInSolution. Null lists are skipped, and a type string
        /// matching none of the four cases gives false. Unfilled slots hold 0, and the GSV parsers
        /// call this only for nonzero Ids, so an empty slot never counts as a match.
        /// </summary>
        private bool IsSatelliteUsed(string type, int satelliteId)
        {
            switch (type)
            {
                case "GPGSV":
                    // Each list is searched linearly, and the first match returns at once.
                    if (GPGSA.SatsInSolution != null)
                    {
                        int[] satsInSolution = GPGSA.SatsInSolution;
                        int i = 0;
                        while (i < satsInSolution.Length)
                        {
                            if (satsInSolution[i] == satelliteId)
                            {
                                return true;
                            }
                            i++;
                        }
                    }
                    // The whole GNGSA array is searched without regard to the offsets ProcessGNGSA
                    // uses, so a matching number in any system's block counts.
                    if (GNGSA.SatsInSolution != null)
                    {
                        int[] satsInSolution = GNGSA.SatsInSolution;
                        for (int i = 0; i < satsInSolution.Length; i++)
                        {
                            if (satsInSolution[i] == satelliteId)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                // GLONASS IDs are looked up in GLGSA and then in the multi-system GNGSA list.
                case "GLGSV":
                    // Here Contains is the LINQ extension on the int array, which gives the same
                    // result as the explicit loops in the other cases.
                    if (GLGSA.SatsInSolution != null && GLGSA.SatsInSolution.Contains(satelliteId))
                    {
                        return true;
                    }
                    if (GNGSA.SatsInSolution != null)
                    {
                        int[] satsInSolution = GNGSA.SatsInSolution;
                        int i = 0;
                        while (i < satsInSolution.Length)
                        {
                            if (satsInSolution[i] == satelliteId)
                            {
                                return true;
                            }
                            i++;
                        }
                    }
                    return false;
                // GBGSV Ids are looked up in GBGSA first and then in GNGSA.
                case "GBGSV":
                    if (GBGSA.SatsInSolution != null)
                    {
                        int[] satsInSolution = GBGSA.SatsInSolution;
                        int i = 0;
                        while (i < satsInSolution.Length)
                        {
                            if (satsInSolution[i] == satelliteId)
                            {
                                return true;
                            }
                            i++;
                        }
                    }
                    if (GNGSA.SatsInSolution != null)
                    {
                        int[] satsInSolution = GNGSA.SatsInSolution;
                        for (int i = 0; i < satsInSolution.Length; i++)
                        {
                            if (satsInSolution[i] == satelliteId)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                // GAGSV Ids are looked up in GAGSA first and then in GNGSA.
                case "GAGSV":
                    if (GAGSA.SatsInSolution != null)
                    {
                        int[] satsInSolution = GAGSA.SatsInSolution;
                        int i = 0;
                        while (i < satsInSolution.Length)
                        {
                            if (satsInSolution[i] == satelliteId)
                            {
                                return true;
                            }
                            i++;
                        }
                    }
                    if (GNGSA.SatsInSolution != null)
                    {
                        int[] satsInSolution = GNGSA.SatsInSolution;
                        for (int i = 0; i < satsInSolution.Length; i++)
                        {
                            if (satsInSolution[i] == satelliteId)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
            }
            // Reached only for a type string that matches no case.
            return false;
        }

        /// <summary>
        /// Reads a GPGSA body: field 0 is a mode character, field 1 the fix mode, fields 2 to 13 up
        /// to twelve satellite Ids, and fields 14 to 16 PDOP, HDOP and VDOP. The body needs at
        /// least 17 fields. A shorter one throws in the Id loop or at a DOP read, and the catch
        /// leaves the later values unchanged.
        /// </summary>
        public void ProcessGPGSA(string data)
        {
            try
            {
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                if (stringArray[0] != "")
                {
                    // Convert.ToChar needs text of exactly one character; anything longer throws
                    // and the rest of the method is skipped. A non-empty GPGSA mode also sets
                    // GNGSA.Mode to 'M'.
                    GPGSA.Mode = System.Convert.ToChar(stringArray[0]);
                    GNGSA.Mode = 'M';
                }
                else
                {
                    // An empty mode field defaults to 'M', and GNGSA.Mode is left alone in this
                    // case.
                    GPGSA.Mode = 'M';
                }
                if (stringArray[1] != "")
                {
                    // ClearGPGSAGarbageFlg acts once: while it is set, the first sentence with a
                    // fix field stores 1 instead of that field and clears the flag. An empty fix
                    // field leaves the flag set.
                    if (!ClearGPGSAGarbageFlg)
                    {
                        // Convert.ToByte throws on text outside 0 to 255, and the catch then skips
                        // the Id and DOP fields.
                        GPGSA.mFixMode = System.Convert.ToByte(stringArray[1]);
                    }
                    else
                    {
                        GPGSA.mFixMode = 1;
                        ClearGPGSAGarbageFlg = false;
                    }
                }
                else
                {
                    GPGSA.mFixMode = 1;
                }
                // A new zero-filled array is made for every sentence, so Ids from an earlier GPGSA
                // never linger. It is assigned before the loop, so a body that throws mid-loop
                // leaves a partly filled list for IsSatelliteUsed. Example: Id fields "04", "",
                // "17" give slots 4, 0, 17.
                GPGSA.SatsInSolution = new int[12];
                for (int i = 2; i <= 13; i++)
                {
                    int result = -1;
                    // TryParse rejects empty or non-numeric text without throwing. An explicit -1
                    // is also skipped, so its slot keeps 0.
                    if (int.TryParse(stringArray[i], out result) && (result != -1))
                    {
                        GPGSA.SatsInSolution[i - 2] = result;
                    }
                }
                if (stringArray[14] != "")
                {
                    // InvariantCulture makes '.' the decimal separator whatever the system locale,
                    // so "1.8" reads as 1.8 on any machine; an empty field gives 0.0.
                    GPGSA.PDOP = System.Convert.ToDouble(stringArray[14], CultureInfo.InvariantCulture);
                }
                else
                {
                    GPGSA.PDOP = 0.0;
                }
                if (stringArray[15] != "")
                {
                    GPGSA.HDOP = System.Convert.ToDouble(stringArray[15], CultureInfo.InvariantCulture);
                }
                else
                {
                    GPGSA.HDOP = 0.0;
                }
                if (stringArray[16] != "")
                {
                    GPGSA.VDOP = System.Convert.ToDouble(stringArray[16], CultureInfo.InvariantCulture);
                }
                else
                {
                    GPGSA.VDOP = 0.0;
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGPGSA:" + ex.Message);
            }
        }
        
        /// <summary>
        /// Reads a GNGSA body into GNGSA, which gathers Ids from several systems in one
        /// SatsInSolution array at fixed offsets and tallies them in Count[0] and Count[1]. Unlike
        /// the other GSA parsers, this method does not allocate the array, and when it is null only
        /// the mode, fix mode and DOP values are stored. Slots are overwritten but never cleared,
        /// so an Id from an earlier sentence stays until another Id lands in the same slot.
        /// </summary>
        public void ProcessGNGSA(string data)
        {
            try
            {
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                // Unlike ProcessGPGSA, this writes only GNGSA.Mode.
                if (stringArray[0] != "")
                {
                    GNGSA.Mode = System.Convert.ToChar(stringArray[0]);
                }
                else
                {
                    GNGSA.Mode = 'M';
                }
                if (stringArray[1] != "")
                {
                    // Applies the same one-time fix-mode override as ProcessGPGSA, using
                    // ClearGNGSAGarbageFlg.
                    if (!ClearGNGSAGarbageFlg)
                    {
                        GNGSA.mFixMode = System.Convert.ToByte(stringArray[1]);
                    }
                    else
                    {
                        GNGSA.mFixMode = 1;
                        ClearGNGSAGarbageFlg = false;
                    }
                }
                else
                {
                    GNGSA.mFixMode = 1;
                }
                // Writes reach index 11 + 24 and 11 + NP_MAX_CHAN, so the array must be at least
                // that long. Otherwise the write throws and the catch skips the DOP fields.
                if (GNGSA.SatsInSolution != null)
                {
                    for (int i = 2; i <= 13; i++)
                    {
                        int result = -1;
                        if (int.TryParse(stringArray[i], out result) && (result != -1))
                        {
                            // With 18 fields, the trailing system field at index 17 chooses the
                            // block offset: "2" gives 12, "3" gives NP_MAX_CHAN, "4" gives 24, and
                            // anything else gives 0. Example: system "2" with an Id in field 5
                            // writes slot 5 - 2 + 12 = 15. A body with a field count other than 17
                            // or 18 stores no Ids.
                            if(stringArray.Length == 18)
                            {
                                if (stringArray[17] == "2")
                                {
                                    GNGSA.SatsInSolution[i - 2 + 12] = result;
                                    // Count[1] tallies Ids placed at a nonzero offset and Count[0]
                                    // those at offset 0. In this 18-field path neither counter is
                                    // reset, so both grow from one sentence to the next.
                                    GNGSA.Count[1]++;

                                }
                                else if (stringArray[17] == "3")
                                {
                                    GNGSA.SatsInSolution[i - 2 + NP_MAX_CHAN] = result;
                                    GNGSA.Count[1]++;

                                }
                                else if (stringArray[17] == "4")
                                {
                                    GNGSA.SatsInSolution[i - 2 + 24] = result;
                                    GNGSA.Count[1]++;

                                }
                                else
                                {
                                    GNGSA.SatsInSolution[i - 2] = result;
                                    GNGSA.Count[0]++;
                                }
                            }
                            else if(stringArray.Length == 17)
                            {
                                // Without a system field, the Id range decides the block. 65 to 96
                                // goes to offset 12. 401 to 432 goes to offset 24, stored minus
                                // 400, so 405 is written as 5 at slot i - 2 + 24. 301 to 350 goes
                                // to offset NP_MAX_CHAN. Any other value goes to offset 0.
                                if (result >= 65 && result <= 96)//G2
                                {
                                    GNGSA.SatsInSolution[i - 2 + 12] = result;
                                    GNGSA.Count[1]++;
                                }
                                else if (result > 400 && result <= 432)//R2  -400してIndexに格納する。
                                {
                                    GNGSA.SatsInSolution[i - 2 + 24] = result - 400;
                                    GNGSA.Count[1]++;
                                }
                                else if (result > 300 && result <= 350)//J2
                                {
                                    GNGSA.SatsInSolution[i - 2 + NP_MAX_CHAN] = result;
                                    GNGSA.Count[1]++;
                                }
                                else//通常が不明
                                {
                                    // Both counters are reset only in this branch and only when
                                    // field 2 lands here, so a sentence whose first Id falls in
                                    // another range keeps adding to the previous totals.
                                    GNGSA.SatsInSolution[i - 2] = result;
                                    if (i == 2)
                                    {
                                        GNGSA.Count[0] = 0;
                                        GNGSA.Count[1] = 0;
                                    }
                                    GNGSA.Count[0]++;
                                }
                            }

                        }
                    }
                }
                // The DOP values are read from the same indices whether the body has 17 or 18
                // fields; index 17 is used only for the offset choice above.
                if (stringArray[14] != "")
                {
                    GNGSA.PDOP = System.Convert.ToDouble(stringArray[14], CultureInfo.InvariantCulture);
                }
                else
                {
                    GNGSA.PDOP = 0.0;
                }
                if (stringArray[15] != "")
                {
                    GNGSA.HDOP = System.Convert.ToDouble(stringArray[15], CultureInfo.InvariantCulture);
                }
                else
                {
                    GNGSA.HDOP = 0.0;
                }
                if (stringArray[16] != "")
                {
                    GNGSA.VDOP = System.Convert.ToDouble(stringArray[16], CultureInfo.InvariantCulture);
                }
                else
                {
                    GNGSA.VDOP = 0.0;
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGNGSA:" + ex.Message);
            }
        }
        /// <summary>
        /// Uses the same layout and defaults as ProcessGPGSA but writes to GBGSA and uses
        /// ClearBDGSAGarbageFlg for its one-time fix-mode override; GNGSA.Mode is not touched.
        /// </summary>
        public void ProcessGBGSA(string data)
        {
            try
            {
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                if (stringArray[0] != "")
                {
                    GBGSA.Mode = System.Convert.ToChar(stringArray[0]);
                }
                else
                {
                    GBGSA.Mode = 'M';
                }
                if (stringArray[1] != "")
                {
                    if (!ClearBDGSAGarbageFlg)
                    {
                        GBGSA.mFixMode = System.Convert.ToByte(stringArray[1]);
                    }
                    else
                    {
                        GBGSA.mFixMode = 1;
                        ClearBDGSAGarbageFlg = false;
                    }
                }
                else
                {
                    GBGSA.mFixMode = 1;
                }
                // A new twelve-slot array is made for each sentence; IsSatelliteUsed reads it for
                // GBGSV satellites.
                GBGSA.SatsInSolution = new int[12];
                for (int i = 2; i <= 13; i++)
                {
                    int result = -1;
                    if (int.TryParse(stringArray[i], out result) && (result != -1))
                    {
                        GBGSA.SatsInSolution[i - 2] = result;
                    }
                }
                if (stringArray[14] != "")
                {
                    GBGSA.PDOP = System.Convert.ToDouble(stringArray[14], CultureInfo.InvariantCulture);
                }
                else
                {
                    GBGSA.PDOP = 0.0;
                }
                if (stringArray[15] != "")
                {
                    GBGSA.HDOP = System.Convert.ToDouble(stringArray[15], CultureInfo.InvariantCulture);
                }
                else
                {
                    GBGSA.HDOP = 0.0;
                }
                if (stringArray[16] != "")
                {
                    GBGSA.VDOP = System.Convert.ToDouble(stringArray[16], CultureInfo.InvariantCulture);
                }
                else
                {
                    GBGSA.VDOP = 0.0;
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGBGSA:" + ex.Message);
            }
        }

        /// <summary>
        /// Works like ProcessGBGSA but writes to GAGSA. It shares ClearBDGSAGarbageFlg with
        /// ProcessGBGSA, so whichever of the two first sees a non-empty fix field while the flag is
        /// set clears it for both.
        /// </summary>
        public void ProcessGAGSA(string data)
        {
            try
            {
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                if (stringArray[0] != "")
                {
                    GAGSA.Mode = System.Convert.ToChar(stringArray[0]);
                }
                else
                {
                    GAGSA.Mode = 'M';
                }
                if (stringArray[1] != "")
                {
                    // This reads the same flag that ProcessGBGSA reads and clears.
                    if (!ClearBDGSAGarbageFlg)
                    {
                        GAGSA.mFixMode = System.Convert.ToByte(stringArray[1]);
                    }
                    else
                    {
                        GAGSA.mFixMode = 1;
                        ClearBDGSAGarbageFlg = false;
                    }
                }
                else
                {
                    GAGSA.mFixMode = 1;
                }
                // A new twelve-slot array is made for each sentence; IsSatelliteUsed reads it for
                // GAGSV satellites.
                GAGSA.SatsInSolution = new int[12];
                for (int i = 2; i <= 13; i++)
                {
                    int result = -1;
                    if (int.TryParse(stringArray[i], out result) && (result != -1))
                    {
                        GAGSA.SatsInSolution[i - 2] = result;
                    }
                }
                if (stringArray[14] != "")
                {
                    GAGSA.PDOP = System.Convert.ToDouble(stringArray[14], CultureInfo.InvariantCulture);
                }
                else
                {
                    GAGSA.PDOP = 0.0;
                }
                if (stringArray[15] != "")
                {
                    GAGSA.HDOP = System.Convert.ToDouble(stringArray[15], CultureInfo.InvariantCulture);
                }
                else
                {
                    GAGSA.HDOP = 0.0;
                }
                if (stringArray[16] != "")
                {
                    GAGSA.VDOP = System.Convert.ToDouble(stringArray[16], CultureInfo.InvariantCulture);
                }
                else
                {
                    GAGSA.VDOP = 0.0;
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGAGSA:" + ex.Message);
            }
        }

        /// <summary>
        /// Works like ProcessGPGSA but writes to GLGSA and uses ClearGLGSAGarbageFlg; its array is
        /// the one the GLGSV case of IsSatelliteUsed searches with Contains.
        /// </summary>
        public void ProcessGLGSA(string data)
        {
            try
            {
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                if (stringArray[0] != "")
                {
                    GLGSA.Mode = System.Convert.ToChar(stringArray[0]);
                }
                else
                {
                    GLGSA.Mode = 'M';
                }
                if (stringArray[1] != "")
                {
                    if (!ClearGLGSAGarbageFlg)
                    {
                        GLGSA.mFixMode = System.Convert.ToByte(stringArray[1]);
                    }
                    else
                    {
                        GLGSA.mFixMode = 1;
                        ClearGLGSAGarbageFlg = false;
                    }
                }
                else
                {
                    GLGSA.mFixMode = 1;
                }
                // Replaced on every sentence, so a GLONASS satellite counts as used only if this
                // latest GLGSA or GNGSA lists it.
                GLGSA.SatsInSolution = new int[12];
                for (int i = 2; i <= 13; i++)
                {
                    int result = -1;
                    if (int.TryParse(stringArray[i], out result) && (result != -1))
                    {
                        GLGSA.SatsInSolution[i - 2] = result;
                    }
                }
                if (stringArray[14] != "")
                {
                    GLGSA.PDOP = System.Convert.ToDouble(stringArray[14], CultureInfo.InvariantCulture);
                }
                else
                {
                    GLGSA.PDOP = 0.0;
                }
                if (stringArray[15] != "")
                {
                    GLGSA.HDOP = System.Convert.ToDouble(stringArray[15], CultureInfo.InvariantCulture);
                }
                else
                {
                    GLGSA.HDOP = 0.0;
                }
                if (stringArray[16] != "")
                {
                    GLGSA.VDOP = System.Convert.ToDouble(stringArray[16], CultureInfo.InvariantCulture);
                }
                else
                {
                    GLGSA.VDOP = 0.0;
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGLGSA:" + ex.Message);
            }
        }

        /// <summary>
        /// Reads a GPGGA body. Field 0 is the time as hhmmss, fields 1 to 4 are latitude and
        /// longitude with their hemisphere letters, field 5 is quality, field 6 is satellites in
        /// use, field 7 is HDOP and field 8 is altitude. A quality of 6 also puts "DR" on label1.
        /// </summary>
        public void ProcessGPGGA(string data)
        {
            try
            {
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                if (stringArray[0] != "")
                {
                    // The time text is cut by position: "123519.00" gives 12, 35 and 19, and
                    // anything after the sixth character is ignored. Text shorter than six
                    // characters throws, and the catch ends the call with every later field
                    // unchanged.
                    GPGGA.Hour = System.Convert.ToInt32(stringArray[0].Substring(0, 2));
                    GPGGA.Minute = System.Convert.ToInt32(stringArray[0].Substring(2, 2));
                    GPGGA.Second = System.Convert.ToInt32(stringArray[0].Substring(4, 2));
                }
                else
                {
                    // An empty time field sets 99 in hour, minute and second, values a real hhmmss
                    // reading cannot produce.
                    GPGGA.Hour = 99;
                    GPGGA.Minute = 99;
                    GPGGA.Second = 99;
                }
                if (stringArray[1] != "")
                {
             
                    // Dividing by 100 moves the degrees into the integer part without converting
                    // the minutes, so "4807.038" becomes 48.07038, whose fraction still holds the
                    // minutes 07.038 shifted down.
                    GPGGA.Latitude = System.Convert.ToDouble(stringArray[1], CultureInfo.InvariantCulture)/ 100;
                    // Any hemisphere text other than "S", including empty text, is taken as North.
                    // When the latitude field is empty the hemisphere keeps its previous value.
                    if (stringArray[2] == "S")
                    {
                        GPGGA.LatitudeHemisphere = Cardinal.South;
                    }
                    else
                    {
                        GPGGA.LatitudeHemisphere = Cardinal.North;
                    }
                }
                else
                {
                    GPGGA.Latitude = 0.0;
                }
                if (stringArray[3] != "")
                {
                    // Uses the same /100 scaling as latitude, so "01131.000" becomes 11.31.
                    GPGGA.Longitude = System.Convert.ToDouble(stringArray[3], CultureInfo.InvariantCulture) / 100;
                    // Anything other than "E" is taken as West, including an empty field.
                    if (stringArray[4] == "E")
                    {
                        GPGGA.LongitudeHemisphere = Cardinal.East;
                    }
                    else
                    {
                        GPGGA.LongitudeHemisphere = Cardinal.West;
                    }
                }
                else
                {
                    GPGGA.Longitude = 0.0;
                }
                if (stringArray[5] != "")
                {
                    GPGGA.GPSQuality = System.Convert.ToInt32(stringArray[5]);
                    // Quality 6 writes "DR" in white to label1, and any other present value clears
                    // the label text. An empty quality field leaves label1 as it was. The colour
                    // is set only for 6, so a cleared label keeps its last colour.
                    if (GPGGA.GPSQuality == 6)
                    {
                        myTextColorUI(System.Drawing.Color.White, label1);
                        myTextUI("DR", label1);
                    }
                    else
                    {
                        myTextUI("", label1);
                    }
                }
                else
                {
                    GPGGA.GPSQuality = 0;
                }
                if (stringArray[6] != "")
                {
                    // ClearGPGGAGarbageFlg makes one sentence with a non-empty satellite count
                    // report zero satellites in use and then clears itself.
                    if (!ClearGPGGAGarbageFlg)
                    {
                        GPGGA.NumberOfSatellitesInUse = System.Convert.ToInt32(stringArray[6]);
                    }
                    else
                    {
                        GPGGA.NumberOfSatellitesInUse = 0;
                        ClearGPGGAGarbageFlg = false;
                    }
                }
                else
                {
                    GPGGA.NumberOfSatellitesInUse = 0;
                }
                if (stringArray[7] != "")
                {
                    // Like the GSA DOP fields, this is parsed with InvariantCulture so that '.' is
                    // the decimal separator on any locale.
                    GPGGA.HDOP = System.Convert.ToDouble(stringArray[7], CultureInfo.InvariantCulture);
                }
                else
                {
                    GPGGA.HDOP = 0.0;
                }
                if (stringArray[8] != "")
                {
                    // Only field 8 is read for altitude; any fields after it are ignored.
                    GPGGA.Altitude = System.Convert.ToDouble(stringArray[8], CultureInfo.InvariantCulture);
                }
                else
                {
                    GPGGA.Altitude = 0.0;
                }
            }
            catch (Exception ex)
            {
                // If the time, a number or the label update throws, the fields after the failing
                // one keep their previous values.
                Debug("ProcessGPGGA:" + ex.Message);
            }
        }

        /// <summary>
        /// Mirrors ProcessGPGGA field for field, writing to GNGGA and using ClearGNGGAGarbageFlg.
        /// Both methods write the same label1, so whichever runs last decides whether "DR" is
        /// shown.
        /// </summary>
        public void ProcessGNGGA(string data)
        {
            try
            {
                string[] stringArray = System.Text.RegularExpressions.Regex.Split(data, ",");
                if (stringArray[0] != "")
                {
                    GNGGA.Hour = System.Convert.ToInt32(stringArray[0].Substring(0, 2));
                    GNGGA.Minute = System.Convert.ToInt32(stringArray[0].Substring(2, 2));
                    GNGGA.Second = System.Convert.ToInt32(stringArray[0].Substring(4, 2));
                }
                else
                {
                    GNGGA.Hour = 99;
                    GNGGA.Minute = 99;
                    GNGGA.Second = 99;
                }
                if (stringArray[1] != "")
                {

                    // Uses the same /100 scaling: the integer part holds the degrees and the
                    // fraction holds the minutes divided by 100.
                    GNGGA.Latitude = System.Convert.ToDouble(stringArray[1], CultureInfo.InvariantCulture)/100;
                    if (stringArray[2] == "S")
                    {
                        GNGGA.LatitudeHemisphere = Cardinal.South;
                    }
                    else
                    {
                        GNGGA.LatitudeHemisphere = Cardinal.North;
                    }
                }
                else
                {
                    GNGGA.Latitude = 0.0;
                }
                if (stringArray[3] != "")
                {
                    GNGGA.Longitude = System.Convert.ToDouble(stringArray[3], CultureInfo.InvariantCulture)/100;
                    if (stringArray[4] == "E")
                    {
                        GNGGA.LongitudeHemisphere = Cardinal.East;
                    }
                    else
                    {
                        GNGGA.LongitudeHemisphere = Cardinal.West;
                    }
                }
                else
                {
                    GNGGA.Longitude = 0.0;
                }
                if (stringArray[5] != "")
                {
                    GNGGA.GPSQuality = System.Convert.ToInt32(stringArray[5]);
                    // Quality 6 from this sentence also marks label1 with "DR", and any other
                    // quality clears it.
                    if (GNGGA.GPSQuality == 6)
                    {
                        myTextColorUI(System.Drawing.Color.White, label1);
                        myTextUI("DR", label1);
                    }
                    else
                    {
                        myTextUI("", label1);
                    }
                }
                else
                {
                    GNGGA.GPSQuality = 0;
                }
                if (stringArray[6] != "")
                {
                    // ClearGNGGAGarbageFlg acts once in the same way as the GPGGA flag, zeroing
                    // one reported satellite count.
                    if (!ClearGNGGAGarbageFlg)
                    {
                        GNGGA.NumberOfSatellitesInUse = System.Convert.ToInt32(stringArray[6]);
                    }
                    else
                    {
                        GNGGA.NumberOfSatellitesInUse = 0;
                        ClearGNGGAGarbageFlg = false;
                    }
                }
                else
                {
                    GNGGA.NumberOfSatellitesInUse = 0;
                }
                if (stringArray[7] != "")
                {
                    GNGGA.HDOP = System.Convert.ToDouble(stringArray[7], CultureInfo.InvariantCulture);
                }
                else
                {
                    GNGGA.HDOP = 0.0;
                }
                if (stringArray[8] != "")
                {
                    GNGGA.Altitude = System.Convert.ToDouble(stringArray[8], CultureInfo.InvariantCulture);
                }
                else
                {
                    GNGGA.Altitude = 0.0;
                }
            }
            catch (Exception ex)
            {
                Debug("ProcessGNGGA:" + ex.Message);
            }
        }
    }
}
