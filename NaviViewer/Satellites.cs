/*
 * Holds GPS satellite data: one record per satellite, collected in a dictionary keyed by Id.
 */
using System.Collections.Generic;

namespace NaviViewer
{
    //GPS卫星数据结构
    public class Satellite {
        public int Id;
        public int Elevation;
        public int Azimuth;
        public int SignalQuality;
        public int PRN;
        public bool Used;
    }

    public class Satellites : Dictionary<int, Satellite> {
        // Dictionary<key, value> where 'key' = sat.Id

        #region Public
        public void Add(Satellite sat) {
            // An existing entry is updated in place, so references held elsewhere see the new
            // values; the passed object is not stored.
            if (ContainsKey(sat.Id)) {
                Satellite s = this[sat.Id];
                s.Azimuth = sat.Azimuth;
                s.Elevation = sat.Elevation;
                s.PRN = sat.PRN;
                s.SignalQuality = sat.SignalQuality;
                s.Used= sat.Used;
            } else {
                Add(sat.Id, sat);
            }
        }
        #endregion

    }
}
