/*
 * Four classes of identical shape each hold a total message count, a satellites-in-view count and
 * a Satellites object. They have no behaviour beyond field initialisers, so the code that fills
 * them decides what the values mean.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NaviViewer
{
    //GPS卫星状态数据结构类
    public class GPGSVData
    {
        public UInt32 TotalNumberOfMessages;
        public Int32 SatellitesInView;
        /// <summary>
        /// Each instance creates its own Satellites object, so this field starts non-null and is
        /// not shared between instances.
        /// </summary>
        public Satellites Satellites = new Satellites();
        public GPGSVData()
        {
        }

    }

    public class GLGSVData
    {
        public UInt32 TotalNumberOfMessages;
        public Int32 SatellitesInView;
        public Satellites Satellites = new Satellites();
        public GLGSVData()
        {
        }

    }

    public class GBGSVData
    {
        public UInt32 TotalNumberOfMessages;
        public Int32 SatellitesInView;
        public Satellites Satellites = new Satellites();
        public GBGSVData()
        {
        }

    }

    public class GAGSVData
    {
        public UInt32 TotalNumberOfMessages;
        public Int32 SatellitesInView;
        public Satellites Satellites = new Satellites();
        public GAGSVData()
        {
        }

    }
}
