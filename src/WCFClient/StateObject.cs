/*
 * Per-read state: the socket, a 1024-byte receive buffer and the text gathered so far.
 */
using System.Net.Sockets;
using System.Text;

namespace ELVIVEX.SmartDevice.WCFClient
{
	/// <summary>
	/// 비동기 수신 상태
	/// </summary>
	public class StateObject
	{
		public Socket workSocket = null;
		public byte[] buffer = new byte[1024];
		public StringBuilder sb = new StringBuilder();
	}
}
