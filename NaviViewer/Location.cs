/*
 * Holds one position as latitude, longitude and altitude in public double fields.
 */
using System.IO.Ports;
using System.Media;

namespace NaviViewer
{
    //GPS经纬度数据结构
    public class Location
    {
        public double Latitude;
        public double Longitude;
        public double Altitude;
        public Location()
        {
        }
    }
}
