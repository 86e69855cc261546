/*
 * Carries one socket communication report to handlers: the status type, the kind of work and a
 * message text, each set by the constructor.
 */
using System;

namespace ELVIVEX.SmartDevice.WCFClient
{
	/// <summary>
	/// 소켓통신 상태 이벤트 인자
	/// </summary>
	public class CommunicationStatusEventArgs : EventArgs
	{
		public CommunicationStatusTypeEnum StatusType;
		public CommunicationWorkTypeEnum WorkType;
		public string Message;

		public CommunicationStatusEventArgs(CommunicationStatusTypeEnum statusType, CommunicationWorkTypeEnum workType, string message)
		{
			StatusType = statusType;
			WorkType = workType;
			Message = message;
		}
	}
}
