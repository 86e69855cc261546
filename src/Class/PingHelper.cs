/*
 * Sends one ICMP echo request to an IPv4 address through the Windows IP Helper API and returns the
 * call's result, which is the number of replies received, or 0 when none arrived or the send
 * failed. Ping opens an ICMP handle, packs the address into an int, sends a one-character payload
 * with TTL 255 into a single reply struct, then closes the handle before returning.
 */
using System;
using System.Runtime.InteropServices;

namespace CALLAVIO.Class
{
    class PingHelper
    {
        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern IntPtr IcmpCreateFile();

        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern bool IcmpCloseHandle(IntPtr handle);

        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern int IcmpSendEcho(IntPtr icmpHandle, int  dest, string requestData, int requestSize, ref ICMP_OPTIONS options, ref ICMP_ECHO_REPLY replyBuf, int replySize, int timeout);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct ICMP_OPTIONS
        {
            public Byte Ttl;
            public Byte Tos;
            public Byte Flags;
            public Byte OptionsSize;
            public IntPtr OptionsData;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct ICMP_ECHO_REPLY
        {
            public Int32 Address;
            public Int32 Status;
            public Int32 RoundTripTime;
            public Int16 DataSize;
            public Int16 Reserved;
            public IntPtr DataPtr;
            public ICMP_OPTIONS Options;

            /// <summary>
            /// The reply text is marshalled inline as 250 characters, so Marshal.SizeOf(echoReply)
            /// and therefore the reply size passed to the API include this space.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 250)]
            public String Data;
        }

        public int Ping(System.Net.IPAddress IP)
        {
            IntPtr hIcmp;

            int iAddress = -1;

            string data = "x";
            ICMP_OPTIONS op = new ICMP_OPTIONS();
            op.Ttl = 255;
            ICMP_ECHO_REPLY echoReply = new ICMP_ECHO_REPLY();

            // Create ICMP handle
            hIcmp = IcmpCreateFile();

            // Convert IPAddress to int
            byte[] bIP = IP.GetAddressBytes();
            iAddress = BitConverter.ToInt32(bIP, 0);
            
            // The last argument is the timeout in milliseconds, so a host that takes longer than
            // 30 ms to answer counts as no reply.
            int ret = IcmpSendEcho(hIcmp, iAddress, data, data.Length, ref op, ref echoReply,
                Marshal.SizeOf(echoReply), 30);

            IcmpCloseHandle(hIcmp);
            return ret;
        }


    }
}
