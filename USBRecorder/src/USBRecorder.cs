/*
 * Drives a USB audio box that records from a room or a phone line and plays files back through it.
 * Switches, LEDs and settings are set with CyUSB vendor control requests, and audio moves in
 * 64-byte packets over bulk endpoints. GetDevices builds the device list, and InitDevice binds one
 * address from it, finds the endpoints the transfer helpers use and starts a UI-thread timer.
 * Recording and playback each run on a background thread that streams between a file and a bulk
 * endpoint, while the timer turns a polled 16-bit word into OnBtnClick events. Switch bytes pass
 * through a cached USBRecorderState so that unchanged bytes are not resent.
 */
using System;
using System.Threading;
using System.IO;
using CyUSB;
using Alvas.Audio;
using System.Collections.Generic;

namespace USBRecorder
{
    public class USBRecorder
    {
        /// <summary>
        /// Vendor request codes for the four switch bytes; these four are the only codes
        /// SendToControlEndPoint checks against its cache.
        /// </summary>
        const byte RELAY = 179;
        const byte TRANSFORMER = 180;
        const byte MIC = 181;
        const byte HEADSET_AUDIO = 182;

        /// <summary>
        /// The 58-byte header written before recorded audio and skipped before playback;
        /// RecordThread patches its size fields at offsets 4, 46 and 54 once the data length is
        /// known.
        /// </summary>
        public static byte[] WavULawHeader = { 0x52, 0x49, 0x46, 0x46, 0x32, 0x8A, 0x01, 0x00, 0x57, 0x41, 0x56, 0x45, 0x66, 0x6D, 0x74, 0x20, 0x12, 0x00, 0x00, 0x00, 0x07, 0x00, 0x01, 0x00, 0x40, 0x1F, 0x00, 0x00, 0x40, 0x1F, 0x00, 0x00, 0x01, 0x00, 0x08, 0x00, 0x00, 0x00, 0x66, 0x61, 0x63, 0x74, 0x04, 0x00, 0x00, 0x00, 0x00, 0x58, 0x01, 0x00, 0x64, 0x61, 0x74, 0x61, 0x00, 0x58, 0x01, 0x00 };

        /// <summary>
        /// Bit flags in the word PollWord reads; CheckButtons can pass several at once, for example
        /// 0x0A arrives as RecRoom | NavRight.
        /// </summary>
        public enum Buttons : int
        {
            None = 0x00,
            RecPhone = 0x01,
            RecRoom = 0x02,
            PlayStop = 0x04,
            NavRight = 0x08,
            NavLeft = 0x10,
            EnergyOff = 0x200,
            EnergyOn = 0x400
        }

        public enum LEDStatus : int
        {
            Off = 0,
            On = 1,
            Blink = 2
        }

        /// <summary>
        /// SetLED sends each value as the vendor request code, with the LEDStatus value as the
        /// single data byte.
        /// </summary>
        public enum LEDs : int
        {
            RecRoom = 0xB1,
            RecPhone = 0xB0,
            PlayStop = 0xBB,
            Nav = 0xB2
        }

        /// <summary>
        /// State ids for SetState(int): Idle (1) sets every switch byte to 0, the box at rest.
        /// </summary>
        public enum DeviceStates : int
        {
            Idle = 1
        }

        /// <summary>
        /// Raised from the UI timer's tick through CheckButtons.
        /// </summary>
        public delegate void BtnClick(Buttons BtnClicked);
        public event BtnClick OnBtnClick;

        /// <summary>
        /// Raised on the playback thread, after the file is closed and before the switches are
        /// reset.
        /// </summary>
        public delegate void PlaybackStopped();
        public event PlaybackStopped OnPlaybackStop;

        /// <summary>
        /// Raised from the CyUSB plug-and-play callback; it does not bind the device, so InitDevice
        /// still has to be called.
        /// </summary>
        public delegate void DeviceConnected();
        public event DeviceConnected OnDeviceConnected;

        public delegate void DeviceDisconnected();
        public event DeviceDisconnected OnDeviceDisconnected;

        /// <summary>
        /// Raised by every SetLED call, including the calls from RecordThread, so handlers can run
        /// on a worker thread.
        /// </summary>
        public delegate void LEDSet(LEDs LED, LEDStatus Status);
        public event LEDSet OnLEDSet;

        public delegate void StateChanged(int StateCode);
        public event StateChanged OnStateChanged;

        USBDeviceList usbDevices;
        CyUSBDevice myDev = null;
        CyControlEndPoint epControl = null;
        CyBulkEndPoint epBulkIn = null;
        CyBulkEndPoint epBulkOut = null;
        /// <summary>
        /// RecordThread reads this only when it starts, so changing it while that thread is alive
        /// does not redirect the recording.
        /// </summary>
        string m_sRecordingFileName = "";
        string m_sPlayingFileName = "";
        BinaryWriter m_bwRecording;
        /// <summary>
        /// Bytes written so far, header included; RecordThread adds each packet's length.
        /// </summary>
        long m_nRecordingLength = WavULawHeader.Length;
        bool m_bRecording = false;
        bool m_bPlaying = false;
        bool m_bPlaybackPaused = false;
        bool m_bRecordPaused = false;
        bool m_bRecordFromRoom = false;
        /// <summary>
        /// A new thread is created only when the previous one has ended; a start call while one is
        /// alive only changes the flags it reads.
        /// </summary>
        Thread RecordingThread = null;
        Thread PlayingThread = null;
        bool m_bDeviceInitialized = false;
        BinaryReader m_brPlayingFile;
        /// <summary>
        /// File byte offset where the next playback begins; PlaybackPosition converts seconds to
        /// and from it.
        /// </summary>
        int m_nPlayingStartingPosition = 0;
        /// <summary>
        /// Percentage passed to ChangeVolume; 100 leaves samples untouched.
        /// </summary>
        int m_nVolume = 100;
        int m_nUSBAddress = -1;
        /// <summary>
        /// Set by PlayThread to read the file's wave format; it stays null until the first
        /// playback.
        /// </summary>
        IAudioReader ar = null;
        bool m_bHeadset = false;
        bool m_bAutoRecording = false;
        bool m_bAutoRecordingRoom = false;
        System.Windows.Forms.Timer m_tPollingTimer = null;
        /// <summary>
        /// Hand-off between the pollers and CheckButtons: -1 means consumed and a new read is
        /// wanted, and any other value is a word waiting. The start value 0 is consumed on the
        /// first tick without an event, which then lets polling begin.
        /// </summary>
        int m_nLastPolledWord = 0;
        /// <summary>
        /// Last switch bytes sent; null means the next SetState sends all four unconditionally and
        /// becomes the cache.
        /// </summary>
        USBRecorderState m_stLastState = null;


        public USBRecorder()
        {
        }

        /// <summary>
        /// Binds the first device GetDevices finds; with none found, nothing is bound.
        /// </summary>
        private void Init()
        {
            //find first device
            USBRecorderDevice[] aDevices = GetDevices();
            if (aDevices.Length > 0)
                InitDevice(aDevices[0].USBAddress);

        }

        /// <summary>
        /// Rebuilds the device list on every call, disposing the earlier one, and registers the
        /// plug-and-play callback, so arrival and removal events follow this list. It accepts
        /// product 0x1005 under either vendor ID. Counting first sizes the result array exactly.
        /// </summary>
        public USBRecorderDevice[] GetDevices()
        {
            CyUSB.App_PnP_Callback PnPDelegate = new App_PnP_Callback(PnP_Event_Handler);
            if (usbDevices != null)
                usbDevices.Dispose();
            usbDevices = new USBDeviceList(CyConst.DEVICES_CYUSB, PnPDelegate);

            int nCount = 0;
            for (int iLoop = 0; iLoop < usbDevices.Count; iLoop++)
                if ((usbDevices[iLoop].VendorID == 0x04B4 && usbDevices[iLoop].ProductID == 0x1005) || (usbDevices[iLoop].VendorID == 0x2811 && usbDevices[iLoop].ProductID == 0x1005)) //AN2131QC-SC
                    nCount++;

            USBRecorderDevice[] aDevices = new USBRecorderDevice[nCount];

            int nIterator = 0;
            for (int iLoop = 0; iLoop < usbDevices.Count; iLoop++)
                if ((usbDevices[iLoop].VendorID == 0x04B4 && usbDevices[iLoop].ProductID == 0x1005) || (usbDevices[iLoop].VendorID == 0x2811 && usbDevices[iLoop].ProductID == 0x1005)) //AN2131QC-SC
                {
                    aDevices[nIterator] = new USBRecorderDevice(usbDevices[iLoop].FriendlyName, usbDevices[iLoop].USBAddress);
                    nIterator++;
                }

            return aDevices;
        }

        /// <summary>
        /// Searches the usbDevices list built by GetDevices, so that must run first. Clearing the
        /// cache makes the next SetState send all four switch bytes.
        /// </summary>
        public void InitDevice(int USBAddress)
        {
            m_nUSBAddress = USBAddress;
            m_stLastState = null;

            // The loop does not stop at a match, so the last matching entry wins.
            for (int iLoop = 0; iLoop < usbDevices.Count; iLoop++)
            {
                if ((usbDevices[iLoop].VendorID == 0x04B4 && usbDevices[iLoop].ProductID == 0x1005 && usbDevices[iLoop].USBAddress == USBAddress) || (usbDevices[iLoop].VendorID == 0x2811 && usbDevices[iLoop].ProductID == 0x1005 && usbDevices[iLoop].USBAddress == USBAddress)) //AN2131QC-SC
                {
                    myDev = usbDevices[iLoop] as CyUSBDevice;
                }
            }
            if (myDev != null)
            {
                m_bDeviceInitialized = true;

                // Per the USB transfer-type field, attribute 0x00 marks the control endpoint and
                // 0x02 a bulk one, split by bIn into in and out; if several match, the last wins.
                for (int iLoop = 0; iLoop < myDev.EndPoints.Length; iLoop++)
                {
                    if (myDev.EndPoints[iLoop].Attributes == 0x00)
                        epControl = myDev.EndPoints[iLoop] as CyControlEndPoint;

                    if (myDev.EndPoints[iLoop].Attributes == 0x02)
                    {
                        if (myDev.EndPoints[iLoop].bIn == true)
                            epBulkIn = myDev.EndPoints[iLoop] as CyBulkEndPoint;
                        else
                            epBulkOut = myDev.EndPoints[iLoop] as CyBulkEndPoint;
                    }

                }

                // Each call also raises OnLEDSet, so listeners start with all four LEDs off.
                SetLED(LEDs.RecRoom, LEDStatus.Off);
                SetLED(LEDs.RecPhone, LEDStatus.Off);
                SetLED(LEDs.PlayStop, LEDStatus.Off);
                SetLED(LEDs.Nav, LEDStatus.Off);

                // A Windows Forms timer ticks on the thread that owns the message loop, so
                // InitDevice must run on the UI thread for button polling to work. The 8 ms
                // interval is only a request, since these timers are coarser in practice. The
                // timer of an earlier InitDevice is let go first.
                if (m_tPollingTimer != null)
                    m_tPollingTimer.Dispose();
                m_tPollingTimer = new System.Windows.Forms.Timer();
                m_tPollingTimer.Interval = 8;
                m_tPollingTimer.Tick += new EventHandler(tPollingTimer_Tick);
                m_tPollingTimer.Enabled = true;

            }
        }

        /// <summary>
        /// Sends the four switch bytes in a fixed order: relay, transformer, mic, headset audio.
        /// The first state passed after InitDevice is kept by reference as the cache that
        /// SendToControlEndPoint compares against and overwrites. Later calls therefore change
        /// that object's fields, not the object itself.
        /// </summary>
        public void SetState(USBRecorderState State)
        {
            byte[] bBuffer;

            bBuffer = new byte[1];
            bBuffer[0] = State.Relay;
            SendToControlEndPoint(RELAY, bBuffer);

            bBuffer = new byte[1];
            bBuffer[0] = State.Transformer;
            SendToControlEndPoint(TRANSFORMER, bBuffer);

            bBuffer = new byte[1];
            bBuffer[0] = State.Mic;
            SendToControlEndPoint(MIC, bBuffer);

            bBuffer = new byte[1];
            bBuffer[0] = State.HeadsetAudio;
            SendToControlEndPoint(HEADSET_AUDIO, bBuffer);

            if (m_stLastState == null)
                m_stLastState = State;
        }

        /// <summary>
        /// An id with no case, such as 6, sends nothing but still raises OnStateChanged with that
        /// id.
        /// </summary>
        public void SetState(int StateId)
        {
            switch (StateId)
            {
                case 1: //Room not using headset
                    SetState(new USBRecorderState(0x00, 0x00, 0x00, 0x00));
                    break;

                case 2: //Phone not using headset
                    SetState(new USBRecorderState(0x00, 0x01, 0x00, 0x00));
                    break;

                case 3: //Phone using headset
                    SetState(new USBRecorderState(0x02, 0x03, 0x02, 0x03));
                    break;

                case 4: //Recording room not using headset
                    SetState(new USBRecorderState(0x01, 0x00, 0x00, 0x00));
                    break;

                case 5: //Play room
                    SetState(new USBRecorderState(0x00, 0x00, 0x00, 0x01));
                    break;

                case 7: //Record phone using headset
                    SetState(new USBRecorderState(0x00, 0x02, 0x02, 0x00));
                    break;

                case 8: //Play phone not using headset
                    SetState(new USBRecorderState(0x03, 0x00, 0x00, 0x00));
                    break;

                case 9: //Play phone using headset
                    SetState(new USBRecorderState(0x02, 0x00, 0x02, 0x03));
                    break;

                case 10: //Record room not using headset
                    SetState(new USBRecorderState(0x00, 0x00, 0x01, 0x00));
                    break;

                case 11: //Play phone using headset
                    SetState(new USBRecorderState(0x02, 0x00, 0x02, 0x03));
                    break;

                 case 12: //Play room using headset
                    SetState(new USBRecorderState(0x00, 0x02, 0x00, 0x00));
                    break;
            }

            if (OnStateChanged != null)
                OnStateChanged(StateId);
        }

        public void SetLED(LEDs LED,LEDStatus Status)
        {
            // The LED byte goes out only with a bound device, but OnLEDSet is raised either way.
            // LED codes are not cached, so each call costs a control transfer.
            if (DeviceInitialized == true)
            {
                byte[] bBuffer;
                bBuffer = new byte[1];
                bBuffer[0] = (byte)Status;
                SendToControlEndPoint((byte)LED, bBuffer);
            }

            if (OnLEDSet != null)
                OnLEDSet(LED, Status);
        }

        public void DisposeDevices()
        {
            // Does nothing if GetDevices never ran. StopPlay only clears the playing flag;
            // PlayThread notices it at its next loop test.
            if (usbDevices != null)
            {
                if (m_tPollingTimer != null)
                    m_tPollingTimer.Dispose();
                usbDevices.Dispose();
                // A paused playback is stopped too.
                if (m_bPlaying == true)
                    StopPlay();

                // ar is null until a playback has started, and the catch absorbs the exception
                // Close then throws.
                try
                {
                    ar.Close(); //This shuts down Alvas driver
                }
                catch(Exception){}

            }
        }

        public bool DeviceInitialized
        {
            get { return m_bDeviceInitialized; }
        }

        public bool Recording
        {
            get { return m_bRecording; }
        }

        public bool RecordingFromRoom
        {
            get { return m_bRecordFromRoom; }
        }

        public int Volume
        {
            get { return m_nVolume; }
            set { m_nVolume = value; }
        }

        /// <summary>
        /// Never less than 58, the size of WavULawHeader. It counts bytes, not seconds: those
        /// RecordThread has written, so reading it leaves the writer's stream to that thread.
        /// </summary>
        public long RecordingLength
        {
            get 
            { 
                if(m_bwRecording!=null)
                    return Math.Max( m_nRecordingLength,WavULawHeader.Length);
                else
                    return WavULawHeader.Length;
            }
        }

        public bool RecordingPaused
        {
            get { return m_bRecordPaused; }
        }

        /// <summary>
        /// Reads only when the previous word was consumed (-1), so an unhandled word is not
        /// overwritten. Bytes 0 and 1 of the 64-byte reply form a little-endian word: [0x04, 0x02]
        /// gives 4 + 2 * 256 = 516, which is PlayStop | EnergyOff.
        /// </summary>
        private void PollWord()
        {
            if (m_nLastPolledWord > -1)
                return;

            byte[] bControlBuffer = GetFromDevice(183);

            int nWord = bControlBuffer[0] + bControlBuffer[1] * 256;
            m_nLastPolledWord = nWord;
        }

        /// <summary>
        /// Called on the UI thread, so OnBtnClick handlers can touch forms directly.
        /// </summary>
        void tPollingTimer_Tick(object sender, EventArgs e)
        {
            // While recording or playing, RecordThread or PlayThread does the polling, so the timer
            // does not also use the control endpoint.
            if (!m_bRecording && !m_bPlaying)
                PollWord();

            CheckButtons();
        }

        /// <summary>
        /// Taking the word sets -1, so the next PollWord reads again. A word with none of the seven
        /// listed bits, such as 0, is consumed with no event; otherwise the whole word is cast,
        /// other bits included.
        /// </summary>
        private void CheckButtons()
        {
            if (m_nLastPolledWord < 0)
                return;

            int nReceiveRegister = m_nLastPolledWord;
            m_nLastPolledWord = -1;

            if ((nReceiveRegister & (int)Buttons.RecRoom) > 0 || (nReceiveRegister & (int)Buttons.RecPhone) > 0 || (nReceiveRegister & (int)Buttons.PlayStop) > 0 || (nReceiveRegister & (int)Buttons.NavRight) > 0 || (nReceiveRegister & (int)Buttons.NavLeft) > 0 || (nReceiveRegister & (int)Buttons.EnergyOn) > 0 || (nReceiveRegister & (int)Buttons.EnergyOff) > 0)
                if (OnBtnClick != null)
                    OnBtnClick((Buttons)nReceiveRegister);

        }

        /// <summary>
        /// Returns false with no control endpoint. For a switch code with a cache present, an equal
        /// byte returns true with no transfer, and a different byte updates the cache before
        /// sending; other codes always go out.
        /// </summary>
        private bool SendToControlEndPoint(byte Target, byte[] Buffer)
        {
            if (epControl == null)
                return false;

            if (m_stLastState != null)
            {
                switch (Target)
                {
                    case RELAY:
                        if (Buffer[0] == m_stLastState.Relay)
                            return true;
                        else
                            m_stLastState.Relay = Buffer[0];
                        break;

                    case TRANSFORMER:
                        if (Buffer[0] == m_stLastState.Transformer)
                            return true;
                        else
                            m_stLastState.Transformer = Buffer[0];
                        break;

                    case MIC:
                        if (Buffer[0] == m_stLastState.Mic)
                            return true;
                        else
                            m_stLastState.Mic = Buffer[0];
                        break;

                    case HEADSET_AUDIO:
                        if (Buffer[0] == m_stLastState.HeadsetAudio)
                            return true;
                        else
                            m_stLastState.HeadsetAudio = Buffer[0];
                        break;

                }
            }

            // Every setup field is set on each call because GetFromDevice shares epControl and
            // switches its direction. The request is a vendor OUT to the device with code Target,
            // value and index 0, and a 2-second timeout.
            epControl.Direction = CyConst.DIR_TO_DEVICE;
            epControl.TimeOut = 2000;
            epControl.Target = CyConst.TGT_DEVICE;
            epControl.ReqType = CyConst.REQ_VENDOR;
            epControl.ReqCode = Target;
            epControl.Value = 0x0000;
            epControl.Index = 0x0000;
            int nBytes = Buffer.Length;

            return epControl.XferData(ref Buffer, ref nBytes);


        }

        private bool SendToBulkOutEndPoint(byte[] Buffer)
        {
            int nBytes = Buffer.Length;

            return SendToBulkOutEndPoint(Buffer, nBytes);
        }

        /// <summary>
        /// Length lets a caller send only the front of a buffer; the one-argument overload sends it
        /// whole.
        /// </summary>
        private bool SendToBulkOutEndPoint(byte[] Buffer, int Length)
        {
            if (epBulkOut == null)
                return false;


            // Buffered mode is set before each send.
            epBulkOut.XferMode = XMODE.BUFFERED;

            return epBulkOut.XferData(ref Buffer, ref Length);

        }

        /// <summary>
        /// Vendor IN request with code Target into a 64-byte buffer. The whole buffer is returned
        /// whatever count came back, with unfilled bytes left zero; null only means no control
        /// endpoint.
        /// </summary>
        private byte[] GetFromDevice(byte Target)
        {
            if (epControl == null)
                return null;

            epControl.Direction = CyConst.DIR_FROM_DEVICE;
            epControl.TimeOut = 2000;
            epControl.Target = CyConst.TGT_DEVICE;
            epControl.ReqType = CyConst.REQ_VENDOR;
            epControl.ReqCode = Target;
            epControl.Value = 0x0000;
            epControl.Index = 0x0000;
            byte[] bBuffer = new byte[64];
            int nBytes = bBuffer.Length;


            epControl.XferData(ref bBuffer, ref nBytes);

            return bBuffer;
        }

        /// <summary>
        /// Reads one bulk packet and returns the full 64-byte array, so RecordThread writes 64
        /// bytes per call; null only means no bulk-in endpoint.
        /// </summary>
        private byte[] GetFromBulkEndPoint()
        {
            if (epBulkIn == null)
                return null;

            byte[] bBuffer = new byte[64];
            int nBytes = bBuffer.Length;
            epBulkIn.XferData(ref bBuffer, ref nBytes);

            return bBuffer;
        }

        /// <summary>
        /// On removal the handle leaves the list, and an index below 0xFF for the bound device
        /// means it is still present, so nothing changes. Otherwise, or with no bound device, the
        /// box is marked unbound and OnDeviceDisconnected fires. Arrival is ignored while bound;
        /// otherwise the device is added and OnDeviceConnected fires.
        /// </summary>
        void PnP_Event_Handler(IntPtr pnpEvent, IntPtr hRemovedDevice)
        {
            if (pnpEvent.Equals(CyConst.DBT_DEVICEREMOVECOMPLETE))
            {
                this.usbDevices.Remove(hRemovedDevice);
                if ((this.myDev != null) && (this.usbDevices.DeviceIndex(myDev) < 0xFF))
                {
                    return;
                }
                else
                {
                    m_bDeviceInitialized = false;
                    if (OnDeviceDisconnected != null)
                        OnDeviceDisconnected();
                }

            }

            if (pnpEvent.Equals(CyConst.DBT_DEVICEARRIVAL))
            {
                if (m_bDeviceInitialized == true)
                {
                    return;
                }

                this.usbDevices.Add();

                if (OnDeviceConnected != null)
                    OnDeviceConnected();
            }

        }

        /// <summary>
        /// FileMode.Create overwrites an existing file. The thread sends 0x02 under 0xB9, reads one
        /// bulk packet per pass until m_bRecording is false, sends 0 under 0xB9, resets the
        /// switches and patches the header sizes.
        /// </summary>
        private void RecordThread()
        {
            m_bwRecording = new BinaryWriter(new FileStream(m_sRecordingFileName, FileMode.Create));
            m_bwRecording.Write(WavULawHeader);
            m_nRecordingLength = WavULawHeader.Length;

            byte[] bBuffer;

            bBuffer = new byte[1];
            bBuffer[0] = 0x02;
            SendToControlEndPoint(0xB9, bBuffer);

            while (m_bRecording)
            {
                if (!m_bRecordPaused)
                {

                    // Polled here because the UI timer skips polling while recording.
                    PollWord();

                    byte[] bytBuffer = GetFromBulkEndPoint();



                    if (bytBuffer != null)
                    {
                        m_bwRecording.Write(bytBuffer);
                        m_nRecordingLength += bytBuffer.Length;
                    }

                    // The LED is sent again on every pass, since LED codes bypass the cache.
                    if (m_bRecordFromRoom)
                        SetLED(LEDs.RecRoom, LEDStatus.On);
                    else
                        SetLED(LEDs.RecPhone, LEDStatus.On);
                }
                else
                {
                    // While paused the packet is still read but dropped, so the file gets no data
                    // for the pause.
                    PollWord();
                    GetFromBulkEndPoint();

                    if (m_bRecordFromRoom)
                        SetLED(LEDs.RecRoom, DateTime.Now.Second % 2 == 0 ? LEDStatus.On : LEDStatus.Off);
                    else
                        SetLED(LEDs.RecPhone, DateTime.Now.Second % 2 == 0 ? LEDStatus.On : LEDStatus.Off);
                } // m_bRecordPaused

            } // m_bRecording

            SetLED(LEDs.RecRoom, LEDStatus.Off);
            SetLED(LEDs.RecPhone, LEDStatus.Off);


            // A fresh one-byte array holds 0, so 0 is what goes out under 0xB9.
            bBuffer = new byte[1];
            SendToControlEndPoint(0xB9, bBuffer);

            // Re-running the setter sends state 3 or 2 for the stored headset flag and, with auto
            // recording on, re-applies that state.
            UseHeadset = UseHeadset; //This guarantees that we close any recording/playback relay

            // Each Write(int) puts 4 little-endian bytes at the seek point. With 6400 bytes after
            // the header the file is 6458 long, so offset 4 gets 6450 and offsets 46 and 54 get
            // 6400. The int cast limits these fields to about 2 GB.
            m_bwRecording.Seek(4, SeekOrigin.Begin);
            m_bwRecording.Write((int)(m_bwRecording.BaseStream.Length - 8)); //Overall Length

            m_bwRecording.Seek(46, SeekOrigin.Begin);
            m_bwRecording.Write((int)(m_bwRecording.BaseStream.Length - WavULawHeader.Length)); //fact

            m_bwRecording.Seek(54, SeekOrigin.Begin);
            m_bwRecording.Write((int)(m_bwRecording.BaseStream.Length - WavULawHeader.Length)); //datalength
            m_bwRecording.Close();
            // With the writer null, RecordingLength falls back to 58.
            m_bwRecording = null;
        }

        /// <summary>
        /// Chooses state 7 or 10 from the stored headset flag. The flags are set before the thread
        /// starts so its loop sees m_bRecording true; if a recording thread is still alive, only
        /// the flags change and it keeps its open file.
        /// </summary>
        public void RecordFromRoom(string FileName)
        {

            if (!UseHeadset)
                SetState(10);
            else
                SetState(7);

            m_sRecordingFileName = FileName;

            m_bRecordFromRoom = true;
            m_bRecording = true;
            m_bRecordPaused = false;

            SetLED(LEDs.RecRoom, LEDStatus.On);

            if (RecordingThread == null || RecordingThread.IsAlive == false)
            {
                RecordingThread = new Thread(RecordThread);
                RecordingThread.IsBackground = true;
                RecordingThread.Priority = ThreadPriority.AboveNormal;
                RecordingThread.Start();
            }
        }

        /// <summary>
        /// The UseHeadset parameter hides the property, so state 3 or 2 comes from the argument and
        /// the stored headset flag is neither read nor changed.
        /// </summary>
        public void RecordFromPhone(string FileName, bool UseHeadset)
        {
            if (!UseHeadset)
                SetState(2);
            else
                SetState(3);

            m_sRecordingFileName = FileName;

            m_bRecordFromRoom = false;
            m_bRecording = true;
            m_bRecordPaused = false;

            SetLED(LEDs.RecPhone, LEDStatus.On);

            if (RecordingThread == null || RecordingThread.IsAlive == false)
            {
                RecordingThread = new Thread(RecordThread);
                RecordingThread.IsBackground = true;
                RecordingThread.Priority = ThreadPriority.AboveNormal;
                RecordingThread.Start();
            }
        }

        /// <summary>
        /// Clears the flag and waits for RecordThread to finish the file (its header sizes
        /// patched) and turn off the relays after its current read.
        /// </summary>
        public void StopRecord()
        {
            m_bRecording = false;
            // Waits at most 5 seconds; after that StopRecord returns even if the thread is still
            // in its final steps.
            if (RecordingThread != null)
                RecordingThread.Join(5000);

            SetLED(LEDs.RecRoom, LEDStatus.Off);
            SetLED(LEDs.RecPhone, LEDStatus.Off);
        }

        /// <summary>
        /// The thread and file stay open; RecordThread keeps reading and discarding packets and
        /// blinks the LED.
        /// </summary>
        public void PauseRecord()
        {
            m_bRecordPaused = true;
        }

        public void ResumeRecord()
        {
            m_bRecordPaused = false;
        }

        /// <summary>
        /// Sends 0 under 0xB9, then Sensitivity under 0xBA; neither code is cached, so both always
        /// go out.
        /// </summary>
        public void SetEnergySensitivity(byte Sensitivity)
        {

            byte[] bBuffer;

            bBuffer = new byte[1];
            SendToControlEndPoint(0xB9, bBuffer);

            bBuffer = new byte[1];
            bBuffer[0] = Sensitivity;
            SendToControlEndPoint(0xBA, bBuffer);

        }

        /// <summary>
        /// Sends 0 under 0xB9, then reads the 183 word and discards it without touching
        /// m_nLastPolledWord.
        /// </summary>
        public void ResetRegisters()
        {

            byte[] bBuffer;

            bBuffer = new byte[1];
            SendToControlEndPoint(0xB9, bBuffer);

            GetFromDevice(183);

        }

        /// <summary>
        /// The flags are kept so the UseHeadset setter can re-apply them. On with room gives state
        /// 7 with headset or 10 without; on with phone gives 3 or 2. Off gives 3 or 2 as well, the
        /// same as phone.
        /// </summary>
        public void SwitchAutoRecording(bool Room, bool OnOff)
        {
            m_bAutoRecording = OnOff;
            m_bAutoRecordingRoom = Room;

            if (OnOff == true)
                if (Room == true)
                    if (UseHeadset == true)
                    {
                        SetState(7);
                    }
                    else
                    {
                        SetState(10);
                    }
                else
                    if (UseHeadset == true)
                    {
                        SetState(3);
                    }
                    else
                    {
                        SetState(2);
                    }
            else
                if (UseHeadset == true)
                {
                    SetState(3);
                }
                else
                {
                    SetState(2);
                }
        }

        /// <summary>
        /// Opens the file once through WaveReader to read the format for ChangeVolume, then reopens
        /// it with a BinaryReader for raw bytes. It streams them to the bulk-out endpoint in chunks
        /// of up to 64.
        /// </summary>
        private void PlayThread()
        {
            // A missing file ends playback at once, the way the end of a file does below.
            if (File.Exists(m_sPlayingFileName) == false)
            {
                m_bPlaying = false;
                m_bPlaybackPaused = false;
                PlaybackPosition = 0;
                if (OnPlaybackStop != null)
                    OnPlaybackStop();
                UseHeadset = UseHeadset;
                return;
            }

            FileStream fs = File.OpenRead(m_sPlayingFileName);

            ar = new WaveReader(fs);
            IntPtr iFormat = ar.ReadFormat();
            fs.Close();

            m_brPlayingFile = new BinaryReader(new FileStream(m_sPlayingFileName, FileMode.Open, FileAccess.Read));
            // A start point past the end falls back to the file start. Math.Max below keeps it
            // from landing before byte 58.
            if (m_nPlayingStartingPosition > m_brPlayingFile.BaseStream.Length)
                m_nPlayingStartingPosition = WavULawHeader.Length;

            // A start of 20058 seeks to 20058; any start below 58, such as 0, seeks to 58.
            m_brPlayingFile.BaseStream.Seek(Math.Max(m_nPlayingStartingPosition,WavULawHeader.Length), SeekOrigin.Begin);

            // The loop ends on StopPlay or at the end of the file.
            while (m_bPlaying && m_brPlayingFile.BaseStream.Position < m_brPlayingFile.BaseStream.Length)
            {
                PollWord();

                // Each chunk is 64 bytes or the rest: with 100 bytes left, 64 are sent, then 36.
                byte[] bytWord = m_brPlayingFile.ReadBytes((int)Math.Min(64, m_brPlayingFile.BaseStream.Length - m_brPlayingFile.BaseStream.Position));

                if (m_nVolume != 100)
                    bytWord = AudioCompressionManager.ChangeVolume(iFormat, bytWord, m_nVolume);


                SendToBulkOutEndPoint(bytWord);


                // While paused, this loop keeps calling PollWord so the buttons still work, and no
                // audio is sent.
                while (m_bPlaybackPaused == true && m_bPlaying == true)
                {
                    PollWord();
                }
            }
            m_bPlaying = false;
            m_bPlaybackPaused = false;
            m_brPlayingFile.Close();

            ar.Close(); //This shuts down Alvas driver


            // With m_bPlaying already false, the setter stores 58 as the start, so the next
            // playback starts from the beginning.
            PlaybackPosition = 0;

            if (OnPlaybackStop != null)
                OnPlaybackStop();

            UseHeadset = UseHeadset; //This guarantees that we close any recording/playback relay
        }

        /// <summary>
        /// Position in seconds at 8000 bytes per second after a 58-byte offset. For example,
        /// setting 2.5 targets byte 58 + 20000 = 20058.
        /// </summary>
        public double PlaybackPosition
        {
            // When stopped, the stored start is converted: 20058 gives 2.5, and any start below 58
            // gives 0. While playing, the reader's position is used, and any exception gives 0.
            get
            {
                if (m_bPlaying == false)
                    return Math.Max(m_nPlayingStartingPosition - WavULawHeader.Length, 0) / 8000d;
                else
                    try
                    {
                        return (double)(m_brPlayingFile.BaseStream.Position - WavULawHeader.Length) / 8000;
                    }
                    catch (Exception) { return 0; }
            }
            // Convert.ToInt32 rounds to the nearest byte: 0.0001 s is 0.8 bytes, rounded to 1, so
            // the target is byte 59. An exception, such as a negative position while playing, is
            // swallowed; when stopped, PlayThread's Math.Max lifts a start below 58 to 58.
            set
            {
                try
                {
                    if (m_bPlaying)
                        m_brPlayingFile.BaseStream.Position = WavULawHeader.Length + Convert.ToInt32(value * 8000);
                    else
                        m_nPlayingStartingPosition = WavULawHeader.Length + Convert.ToInt32(value * 8000);

                }
                catch (Exception) { }
            }
        }

        public bool Playing
        {
            // False while paused, so Playing and PlaybackPaused are never both true.
            get
            {
                if (m_bPlaying == false)
                    return false;
                else
                    return !m_bPlaybackPaused;
            }
        }

        public bool PlaybackPaused
        {
            get
            {
                if (m_bPlaying == false)
                    return false;
                else
                    return m_bPlaybackPaused;
            }
        }

        /// <summary>
        /// Only clears the flag, with no wait. PlayThread then closes the file, raises
        /// OnPlaybackStop and resets the switches.
        /// </summary>
        public void StopPlay()
        {
            m_bPlaying = false;
        }

        /// <summary>
        /// PlayPhone and PlayHeadset clear this flag, so a pause set before playback starts is
        /// lost.
        /// </summary>
        public void PausePlayback()
        {
            m_bPlaybackPaused = true;
        }

        public void ResumePlayback()
        {
            m_bPlaybackPaused = false;
        }

        /// <summary>
        /// Sets state 8 and sends 0x01 under 0xB9; the flags are set before the thread starts. If a
        /// playback thread is still alive, it keeps its already open file and the new name is not
        /// used.
        /// </summary>
        public void PlayPhone(string FileName)
        {
            m_sPlayingFileName = FileName;

            m_bPlaying = true;
            m_bPlaybackPaused = false;

            SetState(8);

            byte[] bBuffer;

            bBuffer = new byte[1];
            bBuffer[0] = 0x01;
            SendToControlEndPoint(0xB9, bBuffer);


            if (PlayingThread == null || PlayingThread.IsAlive == false)
            {
                PlayingThread = new Thread(PlayThread);
                PlayingThread.IsBackground = true;
                PlayingThread.Priority = ThreadPriority.BelowNormal;
                PlayingThread.Start();
            }
        }

        /// <summary>
        /// Same as PlayPhone, but with state 11.
        /// </summary>
        public void PlayHeadset(string FileName)
        {
            m_sPlayingFileName = FileName;

            m_bPlaying = true;
            m_bPlaybackPaused = false;

            SetState(11);

            byte[] bBuffer;

            bBuffer = new byte[1];
            bBuffer[0] = 0x01;
            SendToControlEndPoint(0xB9, bBuffer);

            if (PlayingThread == null || PlayingThread.IsAlive == false)
            {
                PlayingThread = new Thread(PlayThread);
                PlayingThread.IsBackground = true;
                PlayingThread.Priority = ThreadPriority.BelowNormal;
                PlayingThread.Start();
            }
        }

        public Boolean UseHeadset
        {
            get
            {
                return m_bHeadset;
            }
            // Sends state 3 or 2 on every assignment, even to the same value and during recording
            // or playback. With auto recording on, the auto-recording state then replaces it.
            set
            {
                m_bHeadset = value;

                if (value)
                    SetState(3);
                else
                    SetState(2);

                if (m_bAutoRecording == true)
                    SwitchAutoRecording(m_bAutoRecordingRoom, true);
            }
        }

        public int USBAddress
        {
            get { return m_nUSBAddress; }
        }

        /// <summary>
        /// One byte under 0xA7; the code is not cached, so it always goes out.
        /// </summary>
        public void SetGainValue(byte Value)
        {
            byte[] bBuffer = new byte[1];
            bBuffer[0] = Value;

            SendToControlEndPoint(0xA7, bBuffer);
        }
    }

    /// <summary>
    /// Name and address pair built by GetDevices; the address is what InitDevice takes.
    /// </summary>
    public class USBRecorderDevice
    {
        private string m_sName = "";
        private int m_nUSBAddress = -1;

        public USBRecorderDevice(string Name, int USBAddress)
        {
            m_sName = Name;
            m_nUSBAddress = USBAddress;
        }

        public String Name
        {
            get { return m_sName; }
        }

        public int USBAddress
        {
            get { return m_nUSBAddress; }
        }

    }

    /// <summary>
    /// The fields are settable because SendToControlEndPoint overwrites the cached instance, so an
    /// object passed to SetState can change later if it became the cache.
    /// </summary>
    public class USBRecorderState
    {
        private Byte m_bRelay = 0;
        private Byte m_bTransformer = 0;
        private Byte m_bMic = 0;
        private Byte m_bHeadsetAudio = 0;

        public USBRecorderState(Byte Relay, Byte Transformer, Byte Mic, Byte HeadsetAudio)
        {
            m_bRelay = Relay;
            m_bTransformer = Transformer;
            m_bMic = Mic;
            m_bHeadsetAudio = HeadsetAudio;
        }

        public Byte Relay
        {
            get { return m_bRelay; }
            set { m_bRelay = value; }
        }

       public Byte Transformer
        {
            get { return m_bTransformer; }
            set { m_bTransformer = value; }
        }
 
       public Byte Mic
        {
            get { return m_bMic; }
            set { m_bMic = value; }
        }

        public Byte HeadsetAudio
        {
            get { return m_bHeadsetAudio; }
            set { m_bHeadsetAudio = value; }
        }
    }
}
