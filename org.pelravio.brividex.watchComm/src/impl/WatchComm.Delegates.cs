using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
	public partial class WatchComm : IWatchComm    {
		// Delegates para os eventos de recebimento de mensagens
		public delegate void DelOnCaptureFace(int watchID, TemplateF300AC template);
		public delegate void DelOnCaptureCard(int watchID, CardF300AC card);
		public delegate void DelOnCollectorRecords(int watchID, int LogTo, int LogFrom, String IdPerson, String CardNumber, DateTime RecordDateTime, FaceLogRecordF300AC.VerificationStatus status);

		public delegate void DelOnProccessSystemLogs(int watchID, int LogTo, int LogFrom, PersonAllDataF300AC PersonData, SystemLogF300AC.SystemLogType LogType);

		// Delegate para os eventos de erro genérico de transporte
		public delegate void DelOnTransportDisconnect(int watchID);
		public delegate void DelOnTransportError(int watchID, FaceF300AC.FaceF300ACException error);

        //Delegate para os eventos de firmware update
		public delegate void DelWriteFirmwareDataProgressEvent(int watchID, int dataTotal, int dataForwarded);
		public delegate void DelUpdateFirmwareCompleted(int watchID);
		public delegate void DelTranferFirmwareDataProgressEvent(int watchID, int dataTotal, int dataForwarded);

		// Delegate para os eventos de transimissao de lista de pessoas
		public delegate void DelPersonListTransmissionErrorEvent(int watchID, int personForwarded, FaceF300AC.FaceF300ACException error);
		public delegate void DelPersonListTransmissionProgressEvent(int watchID, int personsTotal, int personForwarded);

        public delegate void DelPersonListExcludeProgressEvent(int watchID, int personsTotal, int personForwarded);
        public delegate void DelPersonListExcludeErrorEvent(int watchID, int personForwarded, FaceF300AC.FaceF300ACException error);

		// Delegate o evento de captura de Pin no teclando do Watch
		public delegate void DelDeviceOnCapturePin(int watchID, string pin);

		public delegate void DelOnPowerKeyEvent(int watchID);
		public delegate void DelOnPinCancelEvent(int watchID);

		// Registro de log de acesso para o serviço do watch interno
		public delegate void DelOnSystemLogEvent(int watchID, int log_id);
		public delegate void DelOnVerificationLogEvent(int watchID, int log_id);

		/// <summary>
		/// Unlike the device delegates above, these two list progress delegates carry no watchID
		/// parameter.
		/// </summary>
		public delegate void CredentialsListTransmissionProgress(int CredentialTotal, int CredentialForwarded, CredentialListActionType listActionType, String[] currentBlockData);
		public delegate void EmployeesListTransmissionProgress(int employeesTotal, int employeeForwarded, EmployeeListActionType employeeListActionType, String[] currentBlockData);

		//Delegate para envio e recebimento de mensagens de monitoração do watch
		public delegate void MonitoringSendReceiveMessage(MonitoringSendReceiveType monitoringSendReceiveType, String monitoring);

		//Delegate para envio de mensagens de debug
		public delegate void SendDebugMessage(String method_call, String line, Exception ex);

		//Delegate para RT Log de watch
		public delegate void DelRtLog(Transaction rtLog, bool error);

		//Delegate para notificar de um novo dispositivo conectado
		public delegate void DelOnDeviceConected(TCPComm tcpCommFace);

        /// <summary>
        /// This private function needs the matching access key as well as a protocol and a comm
        /// interface. Both are checked before the try, so a rejected call never opens or closes a
        /// disconnected-mode connection.
        /// </summary>
        public RandomNumberResponse InquiryRandomNumberV2()
		{
			//Verificando se protocolo ou comunicação não possuem valor
			if (protocol == null || protocol.Comm == null)
				throw new InvalidOperationException("Protocol or comunication interface is null.");

			//Verificando se a chave de agregação está em branco ou não corresponde
			if (privateFunctionsAccessKey != PRIVATE_FUNCTIONS_ACCESS_KEY)
				throw new InvalidOperationException("Unable to access this functionality without the access key to private functions");

			// Everything inside the try is paired with the finally. In disconnected mode the
			// connection is closed again whether the request returns or throws.
			try
			{
				//Verificando se o tipo de conexão é do tipo modo Disconnected e, caso seja, faça conexão em modo desconectado
				if (connectionType == WatchConnectionType.DisconnectedMode)
					OpenConnectionDisconnectedMode();

				//Configurando timeout no protocolo
				protocol.Comm.SetTimeOut(generalTimeout);

				// The result is taken before the finally closes a disconnected-mode connection.
				return protocol.InquiryRandomNumberV2();
			}
			finally
			{
				//Verificando se o tipo de conexão é do tipo modo Disconnected e, caso seja, feche conexão em modo desconectado
				if (connectionType == WatchConnectionType.DisconnectedMode)
					CloseConnectionDisconnectedMode();
			}
		}

		/// <summary>
		/// This uses the same open, set timeout, call and close sequence as InquiryRandomNumberV2,
		/// without its access-key and null checks. A failure anywhere inside the try still reaches
		/// the closing finally.
		/// </summary>
		public OperationLogRecord[] InquiryOperationLogRecords()
		{
			try
			{
				//Verificando se o tipo de conexão é do tipo modo Disconnected e, caso seja, faça conexão em modo desconectado
				if (connectionType == WatchConnectionType.DisconnectedMode)
					OpenConnectionDisconnectedMode();

				//Configurando timeout no protocolo
				protocol.Comm.SetTimeOut(generalTimeout);

				return protocol.InquiryOperationLogRecords();
			}
			finally
			{
				//Verificando se o tipo de conexão é do tipo modo Disconnected e, caso seja, feche conexão em modo desconectado
				if (connectionType == WatchConnectionType.DisconnectedMode)
					CloseConnectionDisconnectedMode();
			}
		}

		/// <summary>
		/// This follows the same connection sequence; nothing is returned, so failures surface only
		/// as exceptions.
		/// </summary>
		public void DeleteOperationLogRecords()
		{
			try
			{
				//Verificando se o tipo de conexão é do tipo modo Disconnected e, caso seja, faça conexão em modo desconectado
				if (connectionType == WatchConnectionType.DisconnectedMode)
					OpenConnectionDisconnectedMode();

				//Configurando timeout no protocolo
				protocol.Comm.SetTimeOut(generalTimeout);

				protocol.DeleteOperationLogRecords();
			}
			finally
			{
				//Verificando se o tipo de conexão é do tipo modo Disconnected e, caso seja, feche conexão em modo desconectado
				if (connectionType == WatchConnectionType.DisconnectedMode)
					CloseConnectionDisconnectedMode();
			}
		}

		/// <summary>
		/// This follows the same connection sequence as InquiryOperationLogRecords and returns
		/// nothing to the caller.
		/// </summary>
		public void GetRTLog()
		{
			try
			{
				//Verificando se o tipo de conexão é do tipo modo Disconnected e, caso seja, faça conexão em modo desconectado
				if (connectionType == WatchConnectionType.DisconnectedMode)
					OpenConnectionDisconnectedMode();

				//Configurando timeout no protocolo
				protocol.Comm.SetTimeOut(generalTimeout);

				protocol.GetRTLog();
			}
			finally
			{
				//Verificando se o tipo de conexão é do tipo modo Disconnected e, caso seja, feche conexão em modo desconectado
				if (connectionType == WatchConnectionType.DisconnectedMode)
					CloseConnectionDisconnectedMode();
			}
		}
	}
}
