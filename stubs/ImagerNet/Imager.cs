// Plain stand-in for the barcode scanner SDK ImagerNet (a device), with only the members clsScan calls.
// Open() starts the "reader": each line read on standard input is one scan, raised as ImagerDataEvent
// on a background thread as the device does. Close() stops it.
using System;
using System.Threading;

namespace ImagerNet
{
    public enum SCAN_DEVICE_TYPE
    {
        DEV_TC70, DEV_DT50, DEV_XT50, DEV_DT75, DEV_XT75, DEV_DT30, DEV_XT30, DEV_LK52, DEV_ET50,
    }

    public struct DECODER_PARAMS
    {
    }

    public class ImagerDataArgs : EventArgs
    {
        public string ScanData;

        public ImagerDataArgs(string scanData)
        {
            ScanData = scanData;
        }
    }

    public delegate void ImagerDataDelegate(object sender, ImagerDataArgs e);

    public class Imager
    {
        public event ImagerDataDelegate ImagerDataEvent;

        private Thread mReader;
        private volatile bool mOpen;

        public SCAN_DEVICE_TYPE GetDeviceType()
        {
            return SCAN_DEVICE_TYPE.DEV_TC70;
        }

        public bool Open()
        {
            mOpen = true;
            if (mReader == null)
            {
                mReader = new Thread(Read) { IsBackground = true, Name = "ImagerNet reader" };
                mReader.Start();
            }
            return true;
        }

        public bool Close()
        {
            mOpen = false;
            return true;
        }

        public void RegHotKey(int id, int key, bool syncMode)
        {
        }

        public void UnRegHotKey(int id)
        {
        }

        public void SetSymbologyAll()
        {
        }

        private void Read()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                ImagerDataDelegate handler = ImagerDataEvent;
                if (mOpen && handler != null && line.Trim() != "")
                    handler(this, new ImagerDataArgs(line.Trim()));
            }
        }
    }
}
