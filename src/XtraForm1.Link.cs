/*
 * Owns the serial link and routes traffic through it. btnConnect_Click opens or closes the port;
 * opening starts a background ReceiveLoop and a protocol handshake through StartConnect. Received
 * bytes go through OnReceived to the UI thread, where ParseReceived appends them to the shared
 * receiveBuffer under a lock and splits complete frames according to ProtocolInUse. For 376.2 and
 * the southern grid protocol, TakeFrames runs the protocol's splitter and trims the buffer;
 * tooling frames are scanned by hand in ParseToolingFrames. SendData is the single output path,
 * used by these parsers and by the other pages.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using MeterReading.ToolingTools;
using MeterReading.帧格式;

namespace MeterReading
{
    /// <summary>
    /// 串口链路：打开/关闭、发送、接收线程与按规约分帧解析
    /// </summary>
    public partial class XtraForm1
    {
        /// <summary>
        /// A single SerialPort object is reused for every open and close.
        /// </summary>
        public SerialPort serialPort = new SerialPort();

        /// <summary>
        /// 已收到、尚未成帧的字节
        /// </summary>
        private List<byte> receiveBuffer = new List<byte>();

        private FramingAndParse framingAndParse;
        private ProtocolDll protocol376;
        private ClassProtocolInSouthSC protocolCsg;

        /// <summary>
        /// 376.2 的分帧与解析（窗体构造完成后才创建，整个程序一个）
        /// </summary>
        public ProtocolDll Protocol376
        {
            // Created on first access and reused afterwards, so the same object keeps parsing
            // state across frames.
            get { return protocol376 ?? (protocol376 = new ProtocolDll()); }
        }

        /// <summary>
        /// 南网的分帧
        /// </summary>
        public ClassProtocolInSouthSC ProtocolCsg
        {
            get { return protocolCsg ?? (protocolCsg = new ClassProtocolInSouthSC()); }
        }

        /// <summary>
        /// 打开串口时所选的规约
        /// </summary>
        public string ProtocolInUse;

        /// <summary>
        /// 工装帧的组帧与解析（窗体构造完成后才创建）
        /// </summary>
        public FramingAndParse FramingAndParseObj
        {
            get { return framingAndParse ?? (framingAndParse = new FramingAndParse()); }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                if (serialPort.IsOpen)
                {
                    // Once the port is closed, ReceiveLoop's IsOpen check ends the receive thread.
                    serialPort.Close();
                    btnConnect.Text = "打开串口";
                    xtraTabControl1.Enabled = false;
                    ShowOrHideTab(false);
                    DoDisplayToRichBox("串口已关闭");
                    return;
                }
                serialPort.PortName = comboPort.Text.Trim();
                serialPort.BaudRate = Convert.ToInt32(comboBaudrate.Text);
                // Parity is always Even, and only the port name and baud rate come from the UI.
                serialPort.Parity = Parity.Even;
                // The short timeout lets Read return often, so ReceiveLoop rechecks IsOpen about
                // every 50 ms.
                serialPort.ReadTimeout = 50;
                serialPort.Open();
                // The protocol is fixed when the port opens; changing the combo box later has no
                // effect until the port is reopened.
                ProtocolInUse = comboProtocol.Text;
                // Clears bytes left from a previous session, under the same lock that
                // ParseReceived uses.
                lock (receiveBuffer)
                {
                    receiveBuffer.Clear();
                }
                btnConnect.Text = "关闭串口";
                DoDisplayToRichBox("串口已打开: " + serialPort.PortName);
                // A new receive thread is started on each open; the previous one has ended with
                // the earlier close.
                new Thread(ReceiveLoop) { IsBackground = true }.Start();
                StartConnect();
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DoDisplayToRichBox("打开串口异常: " + ex.Message);
            }
        }

        /// <summary>
        /// 打开串口后按规约握手（读主节点地址，应答使能各页）；工装无握手，打开即可用
        /// </summary>
        private void StartConnect()
        {
            // Tooling needs no handshake, so the tabs are enabled at once. The other protocols set
            // Connect and wait for the master address reply.
            if (ProtocolInUse == "工装")
            {
                xtraTabControl1.Enabled = true;
                ShowOrHideTab(true);
                return;
            }
            Connect = true;
            if (ProtocolInUse == "376.2")
            {
                SendData(ProtocolSDK.P3762_AFN03F4_down.Create().GetData(), "查询主节点地址");
            }
            else
            {
                SendData(ProtocolSDK.PcsgGetMainAddressDown.Create().GetData(), "查询主节点地址");
            }
        }

        /// <summary>
        /// 发送一帧并显示标签与报文
        /// </summary>
        public void SendData(byte[] frame, string label)
        {
            try
            {
                // Thrown here so that it goes through the same log-and-display path as a write
                // failure.
                if (!serialPort.IsOpen)
                {
                    throw new InvalidOperationException("串口未打开");
                }
                serialPort.Write(frame, 0, frame.Length);
                string hex = SdkCommon.ByteArrayToString(frame, 16, " ");
                DoDisplayToRichBox("发送" + label + ": " + hex);
                LogManage.WriteToDCULogAsLog4Net("发送" + label + ": " + hex);
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
                DoDisplayToRichBox("发送" + label + "异常: " + ex.Message);
            }
        }

        private void ReceiveLoop()
        {
            byte[] buf = new byte[4096];
            // The loop ends when the port closes.
            while (serialPort.IsOpen)
            {
                try
                {
                    // Read returns at most 4096 bytes; only the n bytes actually read are copied
                    // before being passed on.
                    int n = serialPort.Read(buf, 0, buf.Length);
                    byte[] data = new byte[n];
                    Array.Copy(buf, data, n);
                    OnReceived(data);
                }
                catch (TimeoutException)
                {
                }
                catch (Exception ex)
                {
                    // Errors raised after the port has closed are expected during shutdown and are
                    // ignored. Other errors are logged, with a short pause so that a failing port
                    // does not spin.
                    if (serialPort.IsOpen)
                    {
                        LogManage.WriteToErrorLogAsLog4Net(ex, "");
                        DoDisplayToRichBox("接收异常: " + ex.Message);
                        Thread.Sleep(100);
                    }
                }
            }
        }

        /// <summary>
        /// 收到的字节（任意线程）：解析会改动界面控件，故交界面线程按收到的顺序处理
        /// </summary>
        public void OnReceived(byte[] data) => RunOnUi(() => ParseReceived(data));

        /// <summary>
        /// 收到的字节：显示、记日志，按所用规约分帧，未完的帧留待下次
        /// </summary>
        private void ParseReceived(byte[] data)
        {
            string hex = SdkCommon.ByteArrayToString(data, 16, " ");
            DoDisplayToRichBox("接收: " + hex);
            LogManage.WriteToDCULogAsLog4Net("接收: " + hex);
            // The buffer is shared with btnConnect_Click, which clears it on open.
            lock (receiveBuffer)
            {
                receiveBuffer.AddRange(data);
                try
                {
                    if (ProtocolInUse == "工装")
                    {
                        ParseToolingFrames();
                    }
                    else if (ProtocolInUse == "376.2")
                    {
                        foreach (byte[] frame in TakeFrames(Protocol376.Check376_2FrameOnMultiplePacket))
                        {
                            Protocol376.Analysis376_2(frame, Protocol376);
                        }
                    }
                    else
                    {
                        foreach (byte[] frame in TakeFrames(ProtocolCsg.CheckCsgFrameOnMultiplePacket))
                        {
                            ParseCsgFrame(frame);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any parse failure empties the whole buffer, so the same bad bytes are not
                    // parsed again on the next arrival.
                    receiveBuffer.Clear();
                    LogManage.WriteToErrorLogAsLog4Net(ex, "");
                    DoDisplayToRichBox("解析异常: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Signature of the protocol splitters: they take the byte array and return the complete
        /// frames in the frames list.
        /// </summary>
        private delegate int SplitFrames(ref byte[] all, ref List<byte[]> frames, ref int pos, ref string error);

        /// <summary>
        /// 按规约的分帧函数取出完整的帧，并从缓冲中去掉它们及其前面的字节；其后未完的字节留待下次
        /// </summary>
        private List<byte[]> TakeFrames(SplitFrames split)
        {
            // The splitter works on a copy; the buffer itself is trimmed below.
            byte[] all = receiveBuffer.ToArray();
            List<byte[]> frames = new List<byte[]>();
            int pos = 0;
            string error = string.Empty;
            split(ref all, ref frames, ref pos, ref error);
            int end = 0;
            foreach (byte[] frame in frames)
            {
                // Each frame is searched for from the end of the previous match. Example: 30 bytes
                // with 12-byte frames at offsets 3 and 15 give end = 27; the 3 leading bytes are
                // dropped and the 3 trailing bytes are kept.
                for (int i = end; i + frame.Length <= receiveBuffer.Count; i++)
                {
                    if (receiveBuffer.GetRange(i, frame.Length).SequenceEqual(frame))
                    {
                        end = i + frame.Length;
                        break;
                    }
                }
            }
            receiveBuffer.RemoveRange(0, end);
            // A buffer over 4096 bytes after trimming is discarded, so bytes that never form a
            // frame cannot grow it without limit.
            if (receiveBuffer.Count > 4096)
            {
                receiveBuffer.Clear();
            }
            return frames;
        }

        /// <summary>
        /// 南网一帧：解析；CCO 启动的帧（上报、查询集中器时间）用收到的 SEQ 应答
        /// </summary>
        private void ParseCsgFrame(byte[] frame)
        {
            // A new parser instance is used for each frame, so received state from one frame does
            // not carry into the next.
            ClassProtocolInSouthSC csg = new ClassProtocolInSouthSC();
            csg.ParseData(new List<byte>(frame));
            ClassBaseFrameInSouthSC received = csg.ClassReceiveFrameInSC;
            // Only frames whose PRM is FromBootStation are answered; all other frames return
            // without a reply.
            if (received.ClassCtrlCode.EnumPRM != EnumPRM.FromBootStation)
            {
                return;
            }
            byte seq = received.ClassAppDataArea.Seq;
            // Identifier E8060601 gets the concentrator time reply; any other frame of this kind
            // gets a confirmation. Both reuse the received SEQ.
            if (received.ClassAppDataArea.DiStr == "E8060601")
            {
                SendData(ProtocolSDK.PcsgQueryConcentratorTimeDown.Create(DateTime.Now, seq).GetData(), "集中器时间");
            }
            else
            {
                SendData(ProtocolSDK.PcsgConfirmDown.Create(0, seq).GetData(), "确认");
            }
        }

        /// <summary>
        /// 工装帧：FE.. 68 A0..A5 68 C L 数据 CS 16
        /// </summary>
        private void ParseToolingFrames()
        {
            while (true)
            {
                // With no 0x68 byte anywhere, nothing in the buffer can start a frame, so it is
                // emptied.
                int start = receiveBuffer.IndexOf(0x68);
                if (start < 0)
                {
                    receiveBuffer.Clear();
                    return;
                }
                int head = start;
                // Up to four 0xFE bytes directly before the 0x68 are kept as preamble; everything
                // before them is removed.
                while (head > 0 && start - head < 4 && receiveBuffer[head - 1] == 0xFE)
                {
                    head--;
                }
                receiveBuffer.RemoveRange(0, head);
                start -= head;
                // Ten bytes from the first 0x68 are needed to reach the length byte at start + 9.
                if (receiveBuffer.Count < start + 10)
                {
                    return;
                }
                // If the second 0x68 is not at start + 7, the first 0x68 is discarded and the scan
                // repeats from the next byte.
                if (receiveBuffer[start + 7] != 0x68)
                {
                    receiveBuffer.RemoveRange(0, start + 1);
                    continue;
                }
                int len = receiveBuffer[start + 9];
                // The frame ends after the data, checksum and 0x16. Example: two preamble bytes
                // (start 2) and len 3 give total = 2 + 12 + 3 = 17 bytes.
                int total = start + 12 + len;
                if (receiveBuffer.Count < total)
                {
                    return;
                }
                byte[] frame = receiveBuffer.GetRange(0, total).ToArray();
                receiveBuffer.RemoveRange(0, total);
                FrameFormat frameFormat = null;
                // Data is dispatched only when Analysis accepts the frame and it carries a
                // DATA_ID, which is passed on as a hex string.
                if (FramingAndParseObj.Analysis(frame, len, ref frameFormat) && frameFormat.DATA_ID != null)
                {
                    FramingAndParseObj.AnalysisDataByDataId(SdkCommon.byteToHexStr(frameFormat.DATA_ID), frameFormat.Data);
                }
            }
        }
    }
}
