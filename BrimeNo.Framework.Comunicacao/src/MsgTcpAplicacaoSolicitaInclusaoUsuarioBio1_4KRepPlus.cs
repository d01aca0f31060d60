using System;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao
{
	// Grupo 19

    // 600 - Inclui usuario com fator biométrico e reconhecimento facial
    // ITEM |TAMAN | NOME | INICIO | DESCRIÇÃO                                 | VALOR
    // (1) | 1    | GRP    | 0      | (IN) Grupo de comando do pacote           | 19
    // (2) | 1    | CMD    | 1      | (IN) Comando do pacote                    |
    // (3) | 1    | LEITOR | 2      | (IN) Identificação do leitor              | 
    // (4) | 4    | CABEC  | 3      | (IN) Cabeçalho de informação              | Sempre 0xC3 0x00 0x00 0x00
    // (5) | 1    | TIPOT  | 7      | (IN) BIO - Tipo de usuário                |
    // (6) | 8    | USUAR  | 8      | (IN) BIO - Número do usuário              |
    // (7) | 2    | RESERV | 16     | (IN) BIO - Reservado                      | 0x00
    // (8) | 16   | SENHA  | 18     | (IN) BIO - Senha                          | Máx 16 bytes.
    // (9) | 1    | INFOS  | 34     | (IN) BIO - Indica a presença do nivel de segurança do usuario| Se 252 envia os dados de nivelseguranca
    //(10) | 1    | NIVSEG | 35     | (IN) BIO - Define o nivel de segurança solicitado | 1 byte para níveis de segurança de acesso - vai de 1 a 8
    //(11) | 1    | OVRDIG | 36     | (IN) BIO - Indica se deverá sobrescrever alguma cadastro ou se é um novo cadastro. | 0x00 -  Não sobrescreve           
    //(12) | 5    | RESERV | 37     | (IN) BIO - Reservado                      | 0x00
    //(13) | 1    | ANO_C  | 42     | (IN) BIO - Centena do ano de sobrescrição (2000 = 20) | BCD
    //(14) | 1    | ANO_R  | 43     | (IN) BIO - Resto do ano de sobrescrição (2000 = 10) | BCD
    //(15) | 1    | MES    | 44     | (IN) BIO - Mês de sobrescrição | BCD
    //(16) | 1    | DIA    | 45     | (IN) BIO - Dia de sobrescrição | BCD
    //(17) | 1    | HORA   | 46     | (IN) BIO - Hora de sobrescrição | BCD
    //(18) | 1    | MINUTO | 47     | (IN) BIO - Minuto de sobrescrição | BCD
    //(19) | 1    | SEGUNDO| 48     | (IN) BIO - Segundo de sobrescrição | BCD
    //(20) | 1    | RESERV | 49     | (IN) BIO - Reservado para futuras alteracoes | BCD
    //(21) | 20   | TEMLEN | 50     | (IN) BIO - Tamanho dos templates Primária e Secundária |
    //(22) | 404  | TEMP1  | 70     | (IN) BIO - Template Primária em padrão COMPROV ou ZKFP |
    //(23) | 404  | TEMP2  | 474    | (IN) BIO - Template Secundária (somente no comando 0x20) | o template secundário tem o mesmo tamanho do primário

	public class MsgTcpAplicacaoSolicitaInclusaoUsuarioBio1_4KRepPlus : MsgTcpAplicacaoBase
    {
        // Grupo
        private byte _grupo;
        public byte Grupo { get { return _grupo; } set { _grupo = value; } }

        // Comando
        private byte _CMD = 22;
        public byte CMD { get { return _CMD; } set { _CMD = value; } }

        // Leitor
        private byte _leitor;
        public byte Leitor { get { return _leitor; } set { _leitor = value; } }

        // Cabeçalho
        private byte[] _cabecalho = new byte[4];
        public byte[] Cabecalho { get { return _cabecalho; } set { _cabecalho = value; } }

        // Tipo de usuário
        private byte _tipoUsuario;
        public byte TipoUsuario { get { return _tipoUsuario; } set { _tipoUsuario = value; } }

        // Numero do usuario
        private string _numUsuario;
        public string NumUsuario { get { return _numUsuario; } set { _numUsuario = value; } }

        //Senha do usuario
        private byte[] _senhaUsuario = new byte[16];
        public byte[] SenhaUsuario { get { return _senhaUsuario; } set { _senhaUsuario = value; } }

        /// <summary>
        /// Template BIO template primária
        /// </summary>
        private byte[] _template1 = new byte[404];
		public byte[] Template1 { get { return _template1; } set { _template1 = value; } }

        /// <summary>
        /// Template BIO template secundária
        /// </summary>
        private byte[] _template2 = new byte[404];
		public byte[] Template2 { get { return _template2; } set { _template2 = value; } }

        /// <summary>
        /// Tamanho de todos os templates
        /// </summary>
		private byte[] _tamanhoTemplate = new byte[20];
		public byte[] TamanhoTemplate { get { return _tamanhoTemplate; } set { _tamanhoTemplate = value; } }

        // Indica a presença informações de segurança (sobrescrição e nível de segurança)
        private byte _infonivelseguranca;
        public byte Infonivelseguranca { get { return _infonivelseguranca; } set { _infonivelseguranca = value; } }

        // Nível de segurança solicitado
        private byte _nivelseguranca ;
        public byte Nivelseguranca { get { return _nivelseguranca; } set { _nivelseguranca = value; } }

        // Indica se deverá sobrescrever o registro ou se é uma nova inclusão.
        private bool _sobrescrever_digitais;
        public bool Sobrescrever_digitais { get { return _sobrescrever_digitais; } set { _sobrescrever_digitais = value; } }
        
        // Centena de data Ano
        private byte _centenaAno = 0;
        public byte CentenaAno { get { return _centenaAno; } set { _centenaAno = value; } }
        // Resto da data do Ano
        private byte _restoAno = 0;
        public byte RestoAno { get { return _restoAno; } set { _restoAno = value; } }
        // Data do Mes
        private byte _mes = 0;
        public byte Mes { get { return _mes; } set { _mes = value; } }
        // Data do dia.
        private byte _dia = 0;
        public byte Dia { get { return _dia; } set { _dia = value; } }
        // Data da Hora
        private byte _hora = 0;
        public byte Hora { get { return _hora; } set { _hora = value; } }
        // Data do Minuto.
        private byte _minuto = 0;
        public byte Minuto { get { return _minuto; } set { _minuto = value; } }
        // Data do Segundo
        private byte _segundo = 0;
        public byte Segundo { get { return _segundo; } set { _segundo = value; } }

        // Reservado
        private byte _reservado = 0;
        public byte Reservado { get { return _reservado; } set { _reservado = value; } }

		public MsgTcpAplicacaoSolicitaInclusaoUsuarioBio1_4KRepPlus(byte grupo, byte comando)
        {
            this._grupo = grupo;
            // _grp from the base and _grupo both hold the group; GetEnumerator writes _grupo, so
            // the Grupo setter changes the output without touching _grp.
            this._grp = _grupo;
            this._cmd = comando;

            if (_grupo == 19)
            {
                _cabecalho[0] = 0xC3;
                _cabecalho[1] = 0;
                _cabecalho[2] = 0; 
                _cabecalho[3] = 0; 

                // Bytes necessários para o tipo de usuário, senha e nível de segurança
                this._infonivelseguranca = 0xFC;
                this._nivelseguranca = 0x08;

                //Estou atribuindo o tamanho do template no formato big endian.
                _tamanhoTemplate[0] = BitConverter.GetBytes((ushort)_template1.Length)[1];
                _tamanhoTemplate[1] = BitConverter.GetBytes((ushort)_template1.Length)[0];

                if (_cmd == 0x20)
                {
                    // For 0x20: 3 + 4 + 27 + 8 + 8 + 828 + 1 = 879; the final 1 is not emitted by
                    // GetEnumerator, which yields 878 bytes here.
                    _tamanhoMsg = 1 + 1 + 1 + // grp, cmd e leitor
                                    4 + // cabecalho
                                    1 + 8 + 2 + 16 + // tipo, usuario e senha
                                    1 + 1 + 1 + 5 + // nivel de seguranca e sobrescrição
                                    8 + // data de sobrescrição
                                    20 + 404 + 404 + // templates
                                    1;
                }
                else
                {
                    // Single-template size: 3 + 4 + 27 + 8 + 8 + 424 + 1 = 475, while the
                    // enumerator yields 474 bytes.
                    _tamanhoMsg = 1 + 1 + 1 + // grp, cmd e leitor
                                    4 + // cabecalho
                                    1 + 8 + 2 + 16 + // tipo, usuario e senha
                                    1 + 1 + 1 + 5 + // nivel de seguranca e sobrescrição
                                    8 + // data de sobrescrição
                                    20 + 404 + // template 
                                    1;
            
                }
            }
            else
            { 
                // Fixed length for the non-19 layout; that branch yields 3 + 4 + 1 + 8 + 2 + 16 +
                // 3 + 13 + 20 + 4 + 404 = 478 bytes.
                _tamanhoMsg = 573;
            
                _cabecalho[0] = 0x55;
                _cabecalho[1] = 0x55;
                _cabecalho[2] = 0xAA;
                _cabecalho[3] = 0xAA;

                // Bytes necessários para o tipo de usuário, senha e nível de segurança
                this._infonivelseguranca = 0x00;
                this._nivelseguranca = 0x00;

                // Constant 0x01F6 (502) big-endian, independent of _template1.Length.
                _tamanhoTemplate[0] = 0x01;
                _tamanhoTemplate[1] = 0xf6;
            }
        }

		public override IEnumerator GetEnumerator()
		{
			yield return _grupo;
			yield return _cmd;
			yield return _leitor;
			foreach (byte b in _cabecalho)
				yield return b;
			yield return _tipoUsuario;
			for (int i = 0; i < 8; i++)
			{
				// NumUsuario must be at least 16 hex characters; each pair becomes one byte, e.g.
				// "0000000000001234" ends in 0x12, 0x34. Null, shorter or non-hex input throws
				// while enumerating.
				string valor = _numUsuario.Substring(i * 2, 2);
				yield return byte.Parse(valor, System.Globalization.NumberStyles.HexNumber);
			}
			// The two RESERV bytes at offset 16.
			yield return (byte)0;
            yield return (byte)0;
			// SenhaUsuario is copied at its current length; a replacement array not of 16 bytes
			// shifts every later field.
			foreach (byte b in _senhaUsuario)
				yield return b;

            yield return _infonivelseguranca;
            yield return _nivelseguranca;
            yield return (byte)(Sobrescrever_digitais ? 1 : 0);

            if (_grupo == 19)
            {
                yield return (byte)0; 
                yield return (byte)0;
                yield return (byte)0;
                yield return (byte)0;
                yield return (byte)0;

                // Turns a decimal byte into BCD by reading its decimal text as hex: 23 becomes
                // "23" then 0x23. Values whose decimal text exceeds two digits (100 and up)
                // overflow the byte cast.
                yield return (byte)(int.Parse(_centenaAno.ToString(), System.Globalization.NumberStyles.HexNumber));
                yield return (byte)(int.Parse(_restoAno.ToString(), System.Globalization.NumberStyles.HexNumber));
                yield return (byte)(int.Parse(_mes.ToString(), System.Globalization.NumberStyles.HexNumber));
                yield return (byte)(int.Parse(_dia.ToString(), System.Globalization.NumberStyles.HexNumber));
                yield return (byte)(int.Parse(_hora.ToString(), System.Globalization.NumberStyles.HexNumber));
                yield return (byte)(int.Parse(_minuto.ToString(), System.Globalization.NumberStyles.HexNumber));
                yield return (byte)(int.Parse(_segundo.ToString(), System.Globalization.NumberStyles.HexNumber));
                yield return (byte)(int.Parse(_reservado.ToString(), System.Globalization.NumberStyles.HexNumber));

                // TEMLEN bytes 2-3 are set inside enumeration, so enumerating mutates
                // _tamanhoTemplate; once a non-empty Template2 has been seen, those bytes stay set
                // even if Template2 is later cleared.
                if (_cmd == 0x20)
                {
                    // Informa o tamanho do template secundário somente quando ele estiver preenchido
                    bool templateVazio = true;
                    foreach (byte t in _template2)
                    {
                        if (t != 0)
                        {
                            templateVazio = false;
                            break;
                        }
                    }
                    if (!templateVazio)
                    {
                        // Same big-endian split as for the primary template: high byte first.
                        _tamanhoTemplate[2] = BitConverter.GetBytes((ushort)_template2.Length)[1];
                        _tamanhoTemplate[3] = BitConverter.GetBytes((ushort)_template2.Length)[0];
                    }
                }

                // All 20 TEMLEN bytes are sent; only bytes 0-3 are ever set here, the rest stay
                // zero.
                foreach (byte b in _tamanhoTemplate)
                    yield return b;
                foreach (byte b in _template1)
                    yield return b;
                // Template2 is sent whenever the command is 0x20, even if all zero; only its
                // length field depends on the content.
                if (_cmd == 0x20)
                {
                    foreach (byte b in _template2)
                        yield return b;
                }
            }
            else
            {
                // In the non-19 layout these 13 zeros take the place of the 5 reserved bytes and
                // the 8 date bytes, so the date properties are ignored.
                for (int i = 0; i < 13; i++)
                    yield return (byte)0;

                foreach (byte b in _tamanhoTemplate)
                    yield return b;

                // Four fixed bytes, ending in 1, between the template length and the template;
                // their meaning is not given here.
                yield return (byte)0;
                yield return (byte)0;
                yield return (byte)0;
                yield return (byte)1;

                foreach (byte b in _template1)
                    yield return b;
            }

            yield break;
		}

    }    
}
