// Stand-in for the CyUSB device library and the USB recorder box behind it (a device, so a plain
// stand-in): only what USBRecorder.cs calls. It presents boxes with VID 0x04B4 / PID 0x1005.
// Settings (environment variables):
//   CYUSB_DEVICES  how many boxes are plugged in (default 1); their addresses are 1, 2, ...
//   CYUSB_INPUT    file of 8 kHz mu-law bytes that bulk-IN reads return (mu-law silence, 0xFF,
//                  without one or after its end)
//   CYUSB_OUTPUT   file that bulk-OUT bytes (playback) are appended to
//   CYUSB_BUTTONS  text file of button words (decimal or 0x.. hex, "word*count" repeats it), one
//                  reported per poll (request 183); lines appended while running are read too
//   CYUSB_CONTROL  text file that every control write is appended to as "address reqcode value"
//   CYUSB_PNP      text file of plug events, read while running: "remove <address>" or "arrive"
// Bulk transfers take the time the 8000-byte/s line takes (64 bytes, about 8 ms).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;

namespace CyUSB
{
    public delegate void App_PnP_Callback(IntPtr pnpEvent, IntPtr hRemovedDevice);

    public enum XMODE
    {
        DIRECT,
        BUFFERED
    }

    public static class CyConst
    {
        public const byte DEVICES_CYUSB = 0x01;
        public const byte DIR_TO_DEVICE = 0x00;
        public const byte DIR_FROM_DEVICE = 0x80;
        public const byte TGT_DEVICE = 0x00;
        public const byte REQ_VENDOR = 0x40;
        public static readonly IntPtr DBT_DEVICEARRIVAL = new IntPtr(0x8000);
        public static readonly IntPtr DBT_DEVICEREMOVECOMPLETE = new IntPtr(0x8004);
    }

    public class USBDevice
    {
        public ushort VendorID { get; protected set; }
        public ushort ProductID { get; protected set; }
        public string FriendlyName { get; protected set; }
        public byte USBAddress { get; protected set; }
    }

    /// <summary>
    /// One recorder box: its registers (what the host sent on the control endpoint), its button
    /// word, its audio input and output.
    /// </summary>
    public class CyUSBDevice : USBDevice
    {
        private readonly Dictionary<byte, byte> m_dRegisters = new Dictionary<byte, byte>();
        private readonly Queue<int> m_qButtons = new Queue<int>();
        private long m_nButtonsRead = 0;
        private Stream m_sInput = null;
        private bool m_bInputOpened = false;
        private string m_sInputName = null;
        internal int m_nButtonWord = 0;

        public CyUSBEndPoint[] EndPoints { get; private set; }

        internal CyUSBDevice(byte Address)
        {
            VendorID = 0x04B4;
            ProductID = 0x1005;
            USBAddress = Address;
            FriendlyName = "USB Recorder (" + Address + ")";
            EndPoints = new CyUSBEndPoint[] { new CyControlEndPoint(this), new CyBulkEndPoint(this, true), new CyBulkEndPoint(this, false) };
        }

        /// <summary>The last value the host wrote to a register (LEDs 0xB0-0xBB, switches 179-182,
        /// mode 0xB9, sensitivity 0xBA, gain 0xA7), or -1.</summary>
        public int Register(byte ReqCode)
        {
            lock (m_dRegisters)
            {
                byte b;
                return m_dRegisters.TryGetValue(ReqCode, out b) ? b : -1;
            }
        }

        internal void Write(byte ReqCode, byte Value)
        {
            lock (m_dRegisters)
            {
                m_dRegisters[ReqCode] = Value;
            }
            string sLog = Environment.GetEnvironmentVariable("CYUSB_CONTROL");
            if (!string.IsNullOrEmpty(sLog))
            {
                lock (typeof(CyUSBDevice))
                {
                    File.AppendAllText(sLog, USBAddress + " " + ReqCode + " " + Value + "\n");
                }
            }
        }

        /// <summary>The button word (request 183), cleared once read.</summary>
        internal int ReadButtonWord()
        {
            lock (m_qButtons)
            {
                if (m_nButtonWord == 0)
                {
                    if (m_qButtons.Count == 0)
                        ReadButtonLines();
                    if (m_qButtons.Count > 0)
                        m_nButtonWord = m_qButtons.Dequeue();
                }
                int nWord = m_nButtonWord;
                m_nButtonWord = 0;
                return nWord;
            }
        }

        private void ReadButtonLines()
        {
            string sFile = Environment.GetEnvironmentVariable("CYUSB_BUTTONS");
            if (string.IsNullOrEmpty(sFile) || !File.Exists(sFile))
                return;
            using (FileStream fs = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                if (fs.Length <= m_nButtonsRead)
                    return;
                fs.Seek(m_nButtonsRead, SeekOrigin.Begin);
                string sText = new StreamReader(fs).ReadToEnd();
                int nEnd = sText.LastIndexOf('\n');
                if (nEnd < 0)
                    return;
                m_nButtonsRead += System.Text.Encoding.UTF8.GetByteCount(sText.Substring(0, nEnd + 1));
                foreach (string sLine in sText.Substring(0, nEnd).Split('\n'))
                {
                    string[] aParts = sLine.Trim().Split('*');
                    if (aParts[0] == "")
                        continue;
                    int nWord = aParts[0].StartsWith("0x") ? int.Parse(aParts[0].Substring(2), NumberStyles.HexNumber) : int.Parse(aParts[0]);
                    int nCount = aParts.Length > 1 ? int.Parse(aParts[1]) : 1;
                    for (int i = 0; i < nCount; i++)
                        m_qButtons.Enqueue(nWord);
                }
            }
        }

        /// <summary>Fills a bulk-IN read from the input file, mu-law silence past its end.</summary>
        internal void ReadAudio(byte[] Buffer, int Length)
        {
            lock (m_qButtons)
            {
                // The input is opened again when CYUSB_INPUT names another file, since the box
                // lives as long as the process.
                string sFile = Environment.GetEnvironmentVariable("CYUSB_INPUT");
                if (!m_bInputOpened || sFile != m_sInputName)
                {
                    m_bInputOpened = true;
                    m_sInputName = sFile;
                    m_sInput?.Dispose();
                    m_sInput = null;
                    if (!string.IsNullOrEmpty(sFile) && File.Exists(sFile))
                        m_sInput = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                int nRead = m_sInput != null ? m_sInput.Read(Buffer, 0, Length) : 0;
                for (int i = Math.Max(nRead, 0); i < Length; i++)
                    Buffer[i] = 0xFF;
            }
        }

        internal void WriteAudio(byte[] Buffer, int Length)
        {
            string sFile = Environment.GetEnvironmentVariable("CYUSB_OUTPUT");
            if (string.IsNullOrEmpty(sFile))
                return;
            lock (typeof(CyUSBDevice))
            {
                using (FileStream fs = new FileStream(sFile, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    fs.Write(Buffer, 0, Length);
            }
        }
    }

    public class CyUSBEndPoint
    {
        protected readonly CyUSBDevice m_dDevice;
        private readonly Stopwatch m_swLine = Stopwatch.StartNew();
        private double m_fLineBusyUntil = 0;

        public byte Attributes { get; protected set; }
        public bool bIn { get; protected set; }
        public uint TimeOut { get; set; }

        internal CyUSBEndPoint(CyUSBDevice Device)
        {
            m_dDevice = Device;
        }

        public virtual bool XferData(ref byte[] buf, ref int len)
        {
            return false;
        }

        /// <summary>Waits the time the 8000-byte/s line takes for Length bytes.</summary>
        protected void WaitForLine(int Length)
        {
            double fNow = m_swLine.Elapsed.TotalMilliseconds;
            m_fLineBusyUntil = Math.Max(m_fLineBusyUntil, fNow - 50) + Length / 8.0;
            int nWait = (int)(m_fLineBusyUntil - fNow);
            if (nWait > 0)
                Thread.Sleep(nWait);
        }
    }

    public class CyControlEndPoint : CyUSBEndPoint
    {
        public byte Direction { get; set; }
        public byte Target { get; set; }
        public byte ReqType { get; set; }
        public byte ReqCode { get; set; }
        public ushort Value { get; set; }
        public ushort Index { get; set; }

        internal CyControlEndPoint(CyUSBDevice Device) : base(Device)
        {
            Attributes = 0x00;
        }

        public override bool XferData(ref byte[] buf, ref int len)
        {
            if (Direction == CyConst.DIR_TO_DEVICE)
            {
                if (len > 0)
                    m_dDevice.Write(ReqCode, buf[0]);
                return true;
            }
            Array.Clear(buf, 0, len);
            if (ReqCode == 183 && len >= 2)
            {
                int nWord = m_dDevice.ReadButtonWord();
                buf[0] = (byte)(nWord & 0xFF);
                buf[1] = (byte)(nWord >> 8);
            }
            return true;
        }
    }

    public class CyBulkEndPoint : CyUSBEndPoint
    {
        public XMODE XferMode { get; set; }

        internal CyBulkEndPoint(CyUSBDevice Device, bool In) : base(Device)
        {
            Attributes = 0x02;
            bIn = In;
        }

        public override bool XferData(ref byte[] buf, ref int len)
        {
            WaitForLine(len);
            if (bIn)
                m_dDevice.ReadAudio(buf, len);
            else
                m_dDevice.WriteAudio(buf, len);
            return true;
        }
    }

    /// <summary>
    /// The boxes plugged in. Plug events (CYUSB_PNP, or Unplug/PlugIn) reach the callback of
    /// every open list.
    /// </summary>
    public class USBDeviceList : IDisposable
    {
        private static readonly List<CyUSBDevice> m_lPlugged = new List<CyUSBDevice>();
        private static readonly List<USBDeviceList> m_lOpenLists = new List<USBDeviceList>();
        private static Timer m_tPnPWatch = null;
        private static long m_nPnPRead = 0;
        private readonly List<USBDevice> m_lDevices = new List<USBDevice>();
        private readonly App_PnP_Callback m_cCallback;

        static USBDeviceList()
        {
            int nCount;
            if (!int.TryParse(Environment.GetEnvironmentVariable("CYUSB_DEVICES"), out nCount))
                nCount = 1;
            for (int i = 1; i <= nCount; i++)
                m_lPlugged.Add(new CyUSBDevice((byte)i));
        }

        public USBDeviceList(byte DeviceMask, App_PnP_Callback fnCallBack)
        {
            m_cCallback = fnCallBack;
            lock (m_lPlugged)
            {
                m_lDevices.AddRange(m_lPlugged);
                m_lOpenLists.Add(this);
                if (m_tPnPWatch == null && !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("CYUSB_PNP")))
                    m_tPnPWatch = new Timer(WatchPnPFile, null, 200, 200);
            }
        }

        public int Count
        {
            get { return m_lDevices.Count; }
        }

        public USBDevice this[int index]
        {
            get { return m_lDevices[index]; }
        }

        /// <summary>Takes the device whose handle (its address) was removed out of the list.</summary>
        public void Remove(IntPtr hDevice)
        {
            m_lDevices.RemoveAll(d => d.USBAddress == hDevice.ToInt32());
        }

        /// <summary>Adds the plugged-in devices that the list lacks.</summary>
        public void Add()
        {
            lock (m_lPlugged)
            {
                foreach (CyUSBDevice d in m_lPlugged)
                    if (!m_lDevices.Contains(d))
                        m_lDevices.Add(d);
            }
        }

        public byte DeviceIndex(USBDevice dev)
        {
            int n = m_lDevices.IndexOf(dev);
            return n < 0 ? (byte)0xFF : (byte)n;
        }

        public void Dispose()
        {
            lock (m_lPlugged)
            {
                m_lOpenLists.Remove(this);
            }
        }

        /// <summary>Unplugs the box at that address and tells every open list.</summary>
        public static void Unplug(int Address)
        {
            List<USBDeviceList> lLists;
            lock (m_lPlugged)
            {
                m_lPlugged.RemoveAll(d => d.USBAddress == Address);
                lLists = new List<USBDeviceList>(m_lOpenLists);
            }
            foreach (USBDeviceList l in lLists)
                if (l.m_cCallback != null)
                    l.m_cCallback(CyConst.DBT_DEVICEREMOVECOMPLETE, new IntPtr(Address));
        }

        /// <summary>Plugs in a new box at the lowest free address and tells every open list.</summary>
        public static void PlugIn()
        {
            List<USBDeviceList> lLists;
            lock (m_lPlugged)
            {
                byte nAddress = 1;
                while (m_lPlugged.Exists(d => d.USBAddress == nAddress))
                    nAddress++;
                m_lPlugged.Add(new CyUSBDevice(nAddress));
                lLists = new List<USBDeviceList>(m_lOpenLists);
            }
            foreach (USBDeviceList l in lLists)
                if (l.m_cCallback != null)
                    l.m_cCallback(CyConst.DBT_DEVICEARRIVAL, IntPtr.Zero);
        }

        private static void WatchPnPFile(object State)
        {
            string sFile = Environment.GetEnvironmentVariable("CYUSB_PNP");
            if (!File.Exists(sFile))
                return;
            string[] aLines = File.ReadAllLines(sFile);
            for (long i = m_nPnPRead; i < aLines.Length; i++)
            {
                string[] aParts = aLines[i].Trim().Split(' ');
                if (aParts[0] == "remove" && aParts.Length > 1)
                    Unplug(int.Parse(aParts[1]));
                else if (aParts[0] == "arrive")
                    PlugIn();
            }
            m_nPnPRead = aLines.Length;
        }
    }
}
