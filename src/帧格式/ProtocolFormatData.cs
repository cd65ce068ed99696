/*
 * Appends an address, given as hex text, to a frame byte list: the bytes are reversed and added
 * inside a callback passed to a six-byte space check, and exceptions are logged rather than
 * thrown.
 */
using System;
using System.Collections.Generic;

namespace MeterReading.帧格式
{
    class ProtocolFormatData
    {
        public static bool IsDebugStatus = true;

        public List<byte> FormatDataAddr(List<byte> frame, string strAddr)
        {

            try
            {

                // Spaces are removed so that text such as "12 34" is passed on as one run of hex
                // digits.
                var addr = strAddr.Trim().Replace(" ", string.Empty);

                byte[] tempData = SdkCommon.HexStringToBuffer(addr, 16);
                SdkCommon.Basic_check_enough_space(ref tempData, 6, SdkCommon.GetFileName(), SdkCommon.GetLineNumber(), () =>
                {
                    Array.Reverse(tempData);
                    frame.AddRange(tempData);
                });
            }
            catch (Exception ex)
            {
                LogManage.WriteToErrorLogAsLog4Net(ex, "");
            }

            // The list that was passed in is returned.
            return frame;
        }
    }
}
