using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;

namespace ELVIVEX.SmartDevice.WCFClient
{
	/// <summary>
	/// TCP client that sends one text request and treats the reply as complete once EndOfTag
	/// appears in the accumulated text. It wraps the Begin/End calls in blocking waits.
	/// </summary>
	public class AsyncSocketClient
	{
		private Socket mSocket = null;				// 클라이언트 소켓
		private int mPort = 0;						// 포트번호
		private IPAddress mIpAddress = null;		// IP 주소
		/// <summary>
		/// The reply ends only when this tag is found, so the tag must not occur inside a message
		/// body.
		/// </summary>
		private string mEndOfTag = "<EOF>";		// 시리얼 통신중 전문 검증 Tag

		//동기실행 Waiting 핸들러
		private ManualResetEvent connectDone = new ManualResetEvent(false);
		/// <summary>
		/// These events and mResponse are shared by every call on one instance, so calls on the
		/// same instance must not overlap.
		/// </summary>
		private ManualResetEvent sendDone = new ManualResetEvent(false);
		private ManualResetEvent receiveDone = new ManualResetEvent(false);
		private ManualResetEvent disconnectDone = new ManualResetEvent(false);

		/// <summary>
		/// 수신 응답값2
		/// </summary>
		private string mResponse = "";

		/// <summary>
		/// 소켓통신 상태 이벤트 델리게이트
		/// </summary>
		public delegate void CommunicationStatusEventHandler(object sender, CommunicationStatusEventArgs e);

		/// <summary>
		/// 소켓통신 상태 발생시 이벤트 핸들러
		/// </summary>
		public event CommunicationStatusEventHandler CommunicationStatusChange;

		/// <summary>
		/// 클라이언트 소켓
		/// </summary>
		public Socket ClientSocket 
		{ 
			get{ return this.mSocket; } 
			set
			{
				if(this.mSocket == value) return;
				this.mSocket = value; 
			} 
		}

		/// <summary>
		/// 포트번호
		/// </summary>
		public int Port
		{ 
			get{ return this.mPort; } 
			set
			{
				if(this.mPort == value) return;
				this.mPort = value; 
			} 
		}

		/// <summary>
		/// IP 주소
		/// </summary>
		public IPAddress IpAddress 
		{ 
			get{ return this.mIpAddress; } 
			set
			{
				if(this.mIpAddress == value) return;
				this.mIpAddress = value; 
			} 
		}

		/// <summary>
		/// 시리얼 통신 전문 검증 Tag
		/// </summary>
		public string EndOfTag 
		{ 
			get{ return this.mEndOfTag; } 
			set
			{
				if(this.mEndOfTag == value) return;
				this.mEndOfTag = value; 
			} 
		}

		#region 생성자

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public AsyncSocketClient()
		{
		}
		/// <summary>
		/// Event 처리
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCommunicationStatusChange(CommunicationStatusEventArgs e)
		{
			CommunicationStatusEventHandler handler = CommunicationStatusChange;
			if(handler != null)
			{
				handler(this, e);
			}
		}
		#endregion

		#region Class 내부에서 Private용으로 사용하는 Method
		/// <summary>
		/// 서버에 연결한다.
		/// </summary>
		/// <param name="remoteEP"></param>
		/// <param name="client"></param>
		private void Connect(EndPoint remoteEP, Socket client)
		{
			IAsyncResult iar = client.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), client);
			// Waits at most 5 seconds and then returns even if the connect is still pending.
			// Callers check Connected afterwards.
			iar.AsyncWaitHandle.WaitOne(5000, false); // 최대 5초를 기다린다
		}
		/// <summary>
		/// Connect Callback
		/// </summary>
		/// <param name="ar"></param>
		private void ConnectCallback(IAsyncResult ar) 
		{
			try 
			{
				// Retrieve the socket from the state object.
				Socket client = (Socket) ar.AsyncState;

				// Complete the connection.
				client.EndConnect(ar);
				CommunicationStatusEventArgs e = new CommunicationStatusEventArgs(CommunicationStatusTypeEnum.Success, CommunicationWorkTypeEnum.Connect, string.Format("Socket connected to {0}", client.RemoteEndPoint.ToString()));
				OnCommunicationStatusChange(e);
				// Set on both paths so a failed connect never leaves a waiter blocked.
				connectDone.Set();
			} 
			catch(Exception ex) 
			{
				CommunicationStatusEventArgs e = new CommunicationStatusEventArgs(CommunicationStatusTypeEnum.Error, CommunicationWorkTypeEnum.Connect, ex.ToString());
				OnCommunicationStatusChange(e);
				connectDone.Set();
			}
		}
		/// <summary>
		/// 서버연결 끊기
		/// </summary>
		/// <param name="client"></param>
		private void Disconnect(Socket client)
		{
			client.Shutdown(SocketShutdown.Both);
			client.Close();
		}
		/// <summary>
		/// 데이터 전송
		/// </summary>
		/// <param name="client"></param>
		/// <param name="data"></param>
		private void Send(Socket client, string data)
		{
			// Encoding.Default is the system code page. ReceiveCallback decodes with the same
			// encoding, and the server must do the same.
			byte[] byteData = Encoding.Default.GetBytes(data);

			IAsyncResult iar = client.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendCallback), client);
			// Blocks until the send completes, with no timeout.
			iar.AsyncWaitHandle.WaitOne();
		}
		/// <summary>
		/// 전송 이후 콜백함수
		/// </summary>
		/// <param name="ar"></param>
		private void SendCallback(IAsyncResult ar) 
		{
			try 
			{
				// Retrieve the socket from the state object.
				Socket client = (Socket) ar.AsyncState;

				// Complete sending the data to the remote device.
				int bytesSent = client.EndSend(ar);

				CommunicationStatusEventArgs e = new CommunicationStatusEventArgs(CommunicationStatusTypeEnum.Success, CommunicationWorkTypeEnum.Send, string.Format("Sent {0} bytes to server.", bytesSent));
				OnCommunicationStatusChange(e);
				sendDone.Set();
			} 
			catch(Exception ex) 
			{
				CommunicationStatusEventArgs e = new CommunicationStatusEventArgs(CommunicationStatusTypeEnum.Error, CommunicationWorkTypeEnum.Send, ex.ToString());
				OnCommunicationStatusChange(e);
				sendDone.Set();
			}	
		}
		/// <summary>
		/// 서버로부터 Data 수신
		/// </summary>
		/// <param name="client"></param>
		private void Receive(Socket client) 
		{
			try 
			{
				// Create the state object.
				StateObject state = new StateObject();
				state.workSocket = client;

				// Begin receiving the data from the remote device.
				receiveDone.Reset();
				IAsyncResult iar = client.BeginReceive( state.buffer, 0, 1024, 0, new AsyncCallback(ReceiveCallback), state);
				// Waits up to 10 seconds. On timeout mResponse keeps its previous value, which
				// SendToReceive has set to "".
				receiveDone.WaitOne(10000, false);
			} 
			catch(Exception ex) 
			{
				CommunicationStatusEventArgs e = new CommunicationStatusEventArgs(CommunicationStatusTypeEnum.Error, CommunicationWorkTypeEnum.Receive, ex.ToString());
				OnCommunicationStatusChange(e);
			}
		}	
		/// <summary>
		/// Receive Callback
		/// </summary>
		/// <param name="ar"></param>
		private void ReceiveCallback( IAsyncResult ar ) 
		{
			try 
			{
				// Retrieve the state object and the client socket 
				// from the asynchronous state object.
				StateObject state = (StateObject) ar.AsyncState;
				Socket client = state.workSocket;
				// Once the socket is closed, for example by Disconnect after a timeout, the
				// callback returns without calling EndReceive.
				if(!client.Connected)
				{
					return;
				}

				// Read data from the remote device.
				int bytesRead = client.EndReceive(ar);

				if (bytesRead > 0) 
				{

					// There might be more data, so store the data received so far.
					state.sb.Append(Encoding.Default.GetString(state.buffer, 0, bytesRead));
					string strData = state.sb.ToString();
					// Searches the whole accumulated text, so a tag split across two 1024-byte
					// chunks is still found.
					if(strData.IndexOf(mEndOfTag) > -1)
					{
						CommunicationStatusEventArgs e = new CommunicationStatusEventArgs(CommunicationStatusTypeEnum.Success, CommunicationWorkTypeEnum.Receive, "Receive complete.");
						OnCommunicationStatusChange(e);
						mResponse = state.sb.ToString();
						receiveDone.Set();
					}
					else //Request(데이터 수신)
						client.BeginReceive(state.buffer, 0, 1024, 0, new AsyncCallback(ReceiveCallback), state);
									
				} 
				else 
				{
					string strData = state.sb.ToString();
					if(strData.IndexOf(mEndOfTag) > -1)
					{
						CommunicationStatusEventArgs e = new CommunicationStatusEventArgs(CommunicationStatusTypeEnum.Success, CommunicationWorkTypeEnum.Receive, "Receive complete.");
						OnCommunicationStatusChange(e);
						mResponse = state.sb.ToString();
						receiveDone.Set();
					}
					else //Request(데이터 수신)
						client.BeginReceive(state.buffer, 0, 1024, 0, new AsyncCallback(ReceiveCallback), state);
									
				}
			} 
			catch(Exception ex) 
			{
				CommunicationStatusEventArgs e = new CommunicationStatusEventArgs(CommunicationStatusTypeEnum.Error, CommunicationWorkTypeEnum.Receive, ex.ToString());
				OnCommunicationStatusChange(e);
				// Set on error so Receive stops waiting early.
				receiveDone.Set();
			}
		}
		#endregion

		#region CallService Method
		#region 보내고 받기 Method
		/// <summary>
		/// 사용자의 Request를 소켓에 보내고 그 결과를 응답으로 받아 처리한다.
		/// </summary>
		/// <param name="_Send"></param>
		/// <param name="_Receive"></param>
		/// <returns></returns>
		public bool SendToReceive(string _Send, out string _Receive)
		{
			// Returns true when _Receive holds a usable "code;text" string: either a reply
			// containing the tag or the "-9;..." connection failure. Returns false only when
			// connected but the reply lacked the tag.
			bool flag = false;
			// 서버에 연결한다.
			IPEndPoint remoteEP = new IPEndPoint(mIpAddress, mPort);
			Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			_Receive = "";
			mResponse = "";
			//최대 10초간 서버에 연결을 시도한다. 10초가 지나도 연결되지 않으면, 연결 오류를 반환한다.
			int connectTry = 0;
			// At most 2 attempts of up to 5 seconds each, so about 10 seconds in all.
			while(!client.Connected && connectTry < 2) 
			{
				Connect(remoteEP, client);
				connectTry++;
			}
			if(client != null)
			{
				if(client.Connected)
				{
					// 서버에 데이터를 전송한다.
					Send(client, _Send);

					// 서버로부터 데이터를 수신한다.
					Receive(client);

					// Disconnects whether or not a complete reply arrived.
					Disconnect(client);
					if(mResponse.IndexOf(mEndOfTag) > -1) flag = true;
					_Receive = mResponse;
				}
				else
				{
					client.Close();
					flag = true;
					// Uses the same "code;text" shape as a server reply, so parsing it gives
					// ReturnInt -9.
					_Receive = "-9;Server connection error";
				}
			}
			else
			{
				flag = true;
				_Receive = "-9;Server connection error";
			}

			return flag;

		}
		/// <summary>
		/// 보냄과 동시에 Recv(Recv중에 Return된 업무 처리(Commit He 문제때문에 추가)), Work Queue처리건
		/// </summary>
		/// <param name="_Send"></param>
		/// <param name="_Receive"></param>
		/// <returns></returns>
		public bool SendToReturnToReceive(string _Send, out string _Receive)
		{
			// Reads two replies on one connection. The second overwrites the first in _Receive,
			// and flag is true if either reply was non-empty.
			bool flag = false;

			// 서버에 연결한다.
			IPEndPoint remoteEP = new IPEndPoint(mIpAddress, mPort);
			Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			// Also exposed through ClientSocket.
			mSocket = client;
			Connect(remoteEP, client);
			connectDone.WaitOne();

			// 서버에 데이터를 전송한다.
			Send(client, _Send);
			sendDone.WaitOne();

			// 서버로부터 데이터를 수신한다.
			Receive(client);
			receiveDone.WaitOne();
			if(mResponse != "") flag = true;
			_Receive = mResponse;

			//실행 업무완료 Signal에 대한 반송 > 즉시 회수형 구조
			receiveDone.Reset();
			Receive(client);			
			receiveDone.WaitOne();
			if(mResponse != "") flag = true;
			_Receive = mResponse;

			client.Close();
			return flag;
		}

		#endregion
		#endregion
	}
}
