/*
 * Wraps an Imager barcode reader. ScanInit hooks the data event, detects the device type, opens
 * the reader, registers a trigger hot key and enables all symbologies. After that, each non-empty
 * read is passed on as a string through ScanEvent. TermReader releases the hot key and closes the
 * reader, so it pairs with ScanInit at shutdown.
 */
using System;
using System.Web;
using ImagerNet;
using System.Windows.Forms;
using System.Threading;

namespace CALLAVIO.Class
{
    class clsScan
    {
        public Imager m_Imager;
        public DECODER_PARAMS m_DecoderParams;
        public string m_strVerInfo;
        public SCAN_DEVICE_TYPE m_DeviceType;

        public delegate void ScanEventHandler(string sData);
        public event ScanEventHandler ScanEvent;

        public bool m_bResult = false;
        public bool m_bSyncMode = false;
        public const int m_nHotKeyCE = 0x85;
        public const int m_nHotKeyWM = 0x7D;
        public bool m_bWinCE = false;

        public clsScan()
        {
            m_Imager = new Imager();
        }

        public void ScanInit()
        {
            // Removing before adding leaves exactly one OnScanRead subscription even if ScanInit
            // runs more than once, because removing a handler that is not attached does nothing.
            m_Imager.ImagerDataEvent -= new ImagerDataDelegate(OnScanRead);
            m_Imager.ImagerDataEvent += new ImagerDataDelegate(OnScanRead);

            m_DeviceType = m_Imager.GetDeviceType();
            // Only the device types listed here set m_bWinCE, which selects hot key 0x85 below
            // instead of 0x7D.
            if (m_DeviceType == SCAN_DEVICE_TYPE.DEV_DT50 || m_DeviceType == SCAN_DEVICE_TYPE.DEV_XT50 ||
                m_DeviceType == SCAN_DEVICE_TYPE.DEV_DT75 || m_DeviceType == SCAN_DEVICE_TYPE.DEV_XT75 ||
                m_DeviceType == SCAN_DEVICE_TYPE.DEV_DT30 || m_DeviceType == SCAN_DEVICE_TYPE.DEV_XT30 ||
                m_DeviceType == SCAN_DEVICE_TYPE.DEV_LK52 || m_DeviceType == SCAN_DEVICE_TYPE.DEV_ET50) m_bWinCE = true;

            // When opening fails, the method returns before the hot key and symbologies are set
            // up.
            if (!m_Imager.Open())
            {
                MessageBox.Show("OPEN FAIL !!!");
                return;
            }
            else
            {
                // Hot key id 0x1 must match the id passed to UnRegHotKey in TermReader.
                if (m_bWinCE) m_Imager.RegHotKey(0x1, m_nHotKeyCE, m_bSyncMode);
                else m_Imager.RegHotKey(0x1, m_nHotKeyWM, m_bSyncMode);

                m_Imager.SetSymbologyAll();

                if (m_DeviceType == SCAN_DEVICE_TYPE.DEV_TC70)
                {
                }
            }

        }

        public void OnScanRead(Object sender, ImagerDataArgs e)
        {
            // Empty reads are dropped, so subscribers only ever receive non-empty data.
            if (e.ScanData != "")
            {
                if (ScanEvent != null)
                {
                    ScanEvent(e.ScanData);
                }
            }
        }

        public void TermReader()
        {
            m_Imager.UnRegHotKey(0x1);
            // Tries Close up to three times with a 300 ms pause after each try, stopping at the
            // first success; m_bResult holds the outcome of the last try.
            for (int i = 0; i < 3; i++)
            {
                m_bResult = m_Imager.Close();

                Thread.Sleep(300);

                if (m_bResult) return;
            }

        }
    }
}
