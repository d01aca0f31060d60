using System.Collections;
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
	//-------------------------------------------------------------
	//
	// Retornos para requisições de Servidor de aplicação para cliente 
	// Grupo = 1 login de cliente
	//
	//-------------------------------------------------------------
	//

	//910 - Envia a chave pública para o cliente
	//ITEM | TAMAN| NOME | INICIO | DESCRIÇÃO                                 | VALOR              
	// (1) |  1   | GRP  |   0    | (IN) Grupo de comando do pacote           | 0x01 - Retorno para requisições de Servidor de aplicação para cliente 
	// (2) |  1   | CMD  |   1    | (IN) Comando do pacote                    | 0x01 - Envia a chave pública para o cliente
	// (3) |  128 | KEY  |   2    | (IN) Codigo para verificação da criptografia| Chave RSA pública
	public class MsgTcpAplicacaoRSAChavePublica : MsgTcpAplicacaoBase
	{
		private const byte GRP = 1;
		private const byte CMD = 1;

		private byte[] _chavePublica;
		public byte[] ChavePublica { get { return _chavePublica; } set { _chavePublica = value; } }

		/// <summary>
		/// The declared length of 133 is larger than GRP + CMD + a 128-byte key (130); ChavePublica
		/// must be set before enumerating, or the foreach throws on null.
		/// </summary>
		public MsgTcpAplicacaoRSAChavePublica()
		{
			_grp = GRP;
			_cmd = CMD;

			_tamanhoMsg = 133;
		}

		public override IEnumerator GetEnumerator()
		{
			yield return _grp;
			yield return _cmd;
			// The key is written byte for byte with no length check, so its length decides the
			// real payload size, not _tamanhoMsg.
			foreach (byte b in _chavePublica)
				yield return b;
		}
	}
}
