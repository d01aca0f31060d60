/*
 * Describes one device: its identifiers, network and server addressing, passwords, GMT and date
 * settings, NSR counters, template-sending state and Nuvem options, mostly as plain get/set
 * properties. The empty constructor keeps the field defaults. RepBase(byte[], int) decodes one
 * device response: either three 3-byte passwords rendered as hex text, or a 16-byte network block
 * giving repClient, server IP, port, mask, gateway and connection interval. Modelo is the only
 * computed property; it maps TerminalId through eTerminalTipo to a display string from
 * Properties.Resource1. ToString returns Desc.
 */
using System;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Ferramentas.Comandos;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class RepBase
    {
      #region -> Atributos
        /// <summary>
        /// The online status is an int, not a bool. It starts at 0 and only its setter changes it.
        /// </summary>
        private int online           = 0;
        private int _RepId           = 0;
        private int _repIdSenior     = 0;
        private int _repIdLeitoraSenior = 0;
        private int _configuracaoId  = 0;
        private int _terminalId      = 0;
        private int _formatoCartaoId = 0;
        private string _desc;
        private string _ip;
        private int _porta           = 0;
        /// <summary>
        /// Numero is a ushort, so it holds only 0 through 65535.
        /// </summary>
        private ushort _numero       = 0;
        private string _chaveComunicacao;
        private string _local;
        private string _senhaComunic;
        private string _senhaRelogio;
        private string _senhaBio;
        private int _empregadorId    = 0;
        private int _empregadorIdSenior = 0;
        private string _serial;
        private bool _sincronizado = false;
        private bool _repAtualizado = false;
        /// <summary>
        /// The network-block constructor also sets _repClient, from byte 0 of that block. Among
        /// these flags, only _portaVariavel starts true.
        /// </summary>
        private bool _repClient           = false;
        private bool _portaVariavel       = true;
        /// <summary>
        /// _nomeServidor, _host, _DNS and _posMem start as empty strings rather than null.
        /// _ipServidor, _mascaraRede and _gateway stay null unless the network-block constructor or
        /// a setter fills them.
        /// </summary>
        private string _nomeServidor      = string.Empty;
        private string _ipServidor;
        private string _mascaraRede;
        private string _gateway;
        private int _portaServidor        = 0;
        private int _tempoEspera; // Intervalo de espera de resposta da comunicação
        private int _intervaloConexao     = 0;
        private int _grupoId = 0;
        private DateTime dataInicioRep;
        private string _host = "";
        private bool _rederemota = false;
        private int _tipoConexao    = 0;
        private string _DNS         = "";
        private int _tipoConexaoDNS = 0;
        private int _ultimoNSR   = 0;
        private string _GMTRepA;
        private string _posMem   = string.Empty;

        #endregion

        #region -> Métodos
        /// <summary>
        /// These are plain fields backing NsrInicial, Ativo, MsgNumero, Gmt and the reader
        /// settings; no method here reads them. Every number starts at 0 and Ativo starts false.
        /// </summary>
        private int nsrInicial = 0;
        private bool ativo;
        private byte _msgNumero = 0;
        private int _gmt = 0;
        /// <summary>
        /// Starts null, unlike the empty-string defaults above.
        /// </summary>
        private string _ConfiguracaoLeitorCpf = null;
        private DateTime _ConfiguracaoLeitorDataHora;
        /// <summary>
        /// Public field that also backs FormatoCartaoProxId, so callers can write it directly
        /// without going through the property.
        /// </summary>
        public int _formatoCartaoProxId;

        public DateTime DataInicioRep
        {
            get { return dataInicioRep; }
            set { dataInicioRep = value; }
        }

        /// <summary>
        /// Auto-property that starts false; nothing in this class sets or reads it.
        /// </summary>
        public bool ProcessandoLista { get; set; }
        /// <summary>
        /// Public field backing TecnologiaBiometrica; a read or write through either name reaches
        /// the same value.
        /// </summary>
        public int _tecnologiaBiometrica;

        public int NsrInicial
        {
            get { return nsrInicial; }
            set { nsrInicial = value; }
        }

        public bool Ativo
        {
            get { return ativo; }
            set { ativo = value; }
        }

        // Gmt do rep - para eliminar dipendencia de computador externo
        public int Gmt
        {
            get { return _gmt; }
            set { _gmt = value; }
        }

        public byte MsgNumero
        {
            get { return _msgNumero; }
            set { _msgNumero = value; }
        }

        public string ConfiguracaoLeitorCpf
        {
            get { return _ConfiguracaoLeitorCpf; }
            set { _ConfiguracaoLeitorCpf = value; }
        }

        public DateTime ConfiguracaoLeitorDataHora
        {
            get { return _ConfiguracaoLeitorDataHora; }
            set { _ConfiguracaoLeitorDataHora = value; }
        }

        #endregion

        public RepBase()
        {

        }

        /// <summary>
        /// tipo 0 decodes the three passwords, and any other value decodes the network block. Each
        /// branch fills only its own fields, so every other field keeps the default declared above.
        /// </summary>
        public RepBase(byte[] dados, int tipo)
        {
            if (tipo == 0)
            {
                // The passwords sit at offsets 12 to 20 of dados, so dados needs at least 21
                // bytes. The 9 bytes split in order into the communication, biometric and clock
                // passwords, 3 bytes each.
                byte[] bufSenhas = new byte[9];
                System.Array.Copy(dados, 12, bufSenhas, 0, bufSenhas.Length);
                byte[] bufSenhaComunic = new byte[3];
                System.Array.Copy(bufSenhas, 0, bufSenhaComunic, 0, bufSenhaComunic.Length);
                byte[] bufSenhaBio = new byte[3];
                System.Array.Copy(bufSenhas, 3, bufSenhaBio, 0, bufSenhaBio.Length);
                byte[] bufSenhaRelogio = new byte[3];
                System.Array.Copy(bufSenhas, 6, bufSenhaRelogio, 0, bufSenhaRelogio.Length);

                string str = "";
                foreach (byte _bufSenhaComunic in bufSenhaComunic)
                {
                    // Each byte becomes uppercase hex padded to two digits, so bytes 0x0A, 0x1B
                    // and 0x02 give "0A1B02". Each password is therefore six characters long.
                    str += _bufSenhaComunic.ToString("X").PadLeft(2, '0');
                }
                this._senhaComunic = str;

                str = "";
                foreach (byte _bufSenhaBio in bufSenhaBio)
                {
                    str += _bufSenhaBio.ToString("X").PadLeft(2, '0');
                }
                this._senhaBio = str;

                str = "";
                foreach (byte _bufSenhaRelogio in bufSenhaRelogio)
                {
                    str += _bufSenhaRelogio.ToString("X").PadLeft(2, '0');
                }
                this._senhaRelogio = str;
            }
            else
            {
                // The network block is bytes 2 to 17 of dados, so dados needs at least 18 bytes.
                // The offsets below count from the start of this block.
                byte[] bufRedeRemota = new byte[16];
                System.Array.Copy(dados, 2, bufRedeRemota, 0, bufRedeRemota.Length);

                // Any nonzero byte 0 sets repClient to true.
                this._repClient = bufRedeRemota[0] == 0 ? false : true;

                byte[] _bufIp = new byte[4];
                System.Array.Copy(bufRedeRemota, 1, _bufIp, 0, _bufIp.Length);

                string str = "";
                foreach (byte _itemIp in _bufIp)
                {
                    str += _itemIp + ".";
                }
                this._ipServidor = str.Substring(0, str.Length - 1);

                byte[] _bufPorta = new byte[2];
                System.Array.Copy(bufRedeRemota, 5, _bufPorta, 0, _bufPorta.Length);
                str = "";
                // The port is stored low byte first. Reversing the two bytes puts the high byte
                // first before the hex text is built, so bytes 0x90 and 0x1F become "1F90", which
                // parses to 8080.
                System.Array.Reverse(_bufPorta);
                foreach (byte _itemPorta in _bufPorta)
                {
                    str += _itemPorta.ToString("X").PadLeft(2,'0');
                }

                this._portaServidor = (int)long.Parse(str, System.Globalization.NumberStyles.HexNumber);



                byte[] _bufMascara = new byte[4];
                System.Array.Copy(bufRedeRemota, 7, _bufMascara, 0, _bufMascara.Length);
                str = "";
                foreach (byte _itemMascara in _bufMascara)
                {
                    str += _itemMascara + ".";
                }
                this._mascaraRede = str.Substring(0, str.Length - 1);

                byte[] _bufGateway = new byte[4];
                System.Array.Copy(bufRedeRemota, 11, _bufGateway, 0, _bufGateway.Length);
                str = "";
                foreach (byte _itemGateway in _bufGateway)
                {
                    str += _itemGateway + ".";
                }
                this._gateway = str.Substring(0, str.Length - 1);

                // Byte 15 is written as hex and read back as decimal, so 0x15 gives 15. A byte
                // with a hex letter, such as 0x1A, gives "1A"; int.Parse rejects it and the catch
                // sets the interval to 1.
                try
                {
                    this._intervaloConexao = int.Parse(bufRedeRemota[15].ToString("X"));
                }
                catch
                {
                    this._intervaloConexao = 1;
                }
            }
        }

        public int RepId
        {
            get { return _RepId; }
            set { _RepId = value; }
        }

        public int Online
        {
            get { return online; }
            set { online = value; }
        }

        public bool repClient
        {
            get { return _repClient; }
            set { _repClient = value; }
        }

        public bool portaVariavel
        {
            get { return _portaVariavel; }
            set { _portaVariavel = value; }
        }

        public string ipServidor
        {
            get { return _ipServidor; }
            set { _ipServidor = value; }
        }

        public string mascaraRede
        {
            get { return _mascaraRede; }
            set { _mascaraRede = value; }
        }

        public string Gateway
        {
            get { return _gateway; }
            set { _gateway = value; }
        }

        public int portaServidor
        {
            get { return _portaServidor; }
            set { _portaServidor = value; }
        }

        public int tempoEspera
        {
            get { return _tempoEspera; }
            set { _tempoEspera = value; }
        }

        public int intervaloConexao
        {
            get { return _intervaloConexao; }
            set { _intervaloConexao = value; }
        }

        public string nomeServidor
        {
            get { return _nomeServidor; }
            set { _nomeServidor = value; }
        }

        /// <summary>
        /// Auto-property separate from the three device passwords that the byte constructor
        /// decodes. It stays null unless set.
        /// </summary>
        public string SenhaEmpregado { get; set; }

        public string DNS
        {
            get { return _DNS; }
            set { _DNS = value; }
        }

        public int TipoConexaoDNS
        {
            get { return _tipoConexaoDNS; }
            set { _tipoConexaoDNS = value; }
        }

        public string Serial
        {
            get { return _serial; }
            set { _serial = value; }
        }

        public int RepIdSenior
        {
            get { return _repIdSenior; }
            set { _repIdSenior = value; }
        }

        public int RepIdLeitoraSenior
        {
            get { return _repIdLeitoraSenior; }
            set { _repIdLeitoraSenior = value; }
        }

        public int ConfiguracaoId
        {
            get { return _configuracaoId; }
            set { _configuracaoId = value; }
        }

        public int TerminalId
        {
            get { return _terminalId; }
            set { _terminalId = value; }
        }

        public int FormatoCartaoId
        {
            get { return _formatoCartaoId; }
            set { _formatoCartaoId = value; }
        }

        /// <summary>
        /// Reads and writes the public _formatoCartaoProxId field.
        /// </summary>
        public int FormatoCartaoProxId
        {
            get { return _formatoCartaoProxId; }
            set { _formatoCartaoProxId = value; }
        }

        public int EmpregadorId
        {
            get { return _empregadorId; }
            set { _empregadorId = value; }
        }

        public int EmpregadorIdSenior
        {
            get { return _empregadorIdSenior; }
            set { _empregadorIdSenior = value; }
        }

        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }



        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public string ChaveComunicacao
        {
            get { return _chaveComunicacao; }
            set { _chaveComunicacao = value; }
        }

        public string Local
        {
            get { return _local; }
            set { _local = value; }
        }

        public string SenhaComunic
        {
            get { return _senhaComunic; }
            set { _senhaComunic = value; }
        }

        public string SenhaRelogio
        {
            get { return _senhaRelogio; }
            set { _senhaRelogio = value; }
        }

        public string SenhaBio
        {
            get { return _senhaBio; }
            set { _senhaBio = value; }
        }

        public int Porta
        {
            get { return _porta; }
            set { _porta = value; }
        }

        public ushort Numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        public bool Sincronizado
        {
            get { return _sincronizado; }
            set { _sincronizado = value; }
        }

        public bool RepAtualizado
        {
            get { return _repAtualizado; }
            set { _repAtualizado = value; }
        }


        public int grupoId
        {
            get { return _grupoId; }
            set { _grupoId = value; }
        }

        public bool redeRemota
        {
            get { return _rederemota; }
            set { _rederemota = value; }
        }

        public string PosMem
        {
            get { return _posMem; }
            set { _posMem = value; }
        }

        public int UltimoNSR
        {
            get { return _ultimoNSR; }
            set { _ultimoNSR = value; }
        }

        public string GMTRepA
        {
            get
            {
                return _GMTRepA;
            }
            set
            {
                _GMTRepA = value;
            }
        }

        public int ModeloFim { get; set; }

        /// <summary>
        /// Computed on every read from _terminalId alone, so ModeloFim and the other fields have no
        /// effect on it.
        /// </summary>
        public string Modelo
        {
            get
            {
                string modelo = "";

                // Each case casts an eTerminalTipo member to int so it can match TerminalId. C#
                // rejects duplicate case labels, so each ID maps to at most one label.
                switch (this._terminalId)
                {
                    case ((int)eTerminalTipo.InnerBioPonto):
                        modelo = Properties.Resource1.msgMODELO_BIO;
                        break;
                    case ((int)eTerminalTipo.InnerBarPonto):
                        modelo = Properties.Resource1.msgMODELO_BARRA;
                        break;
                    case ((int)eTerminalTipo.InnerProxPonto):
                        modelo = Properties.Resource1.msgMODELO_PROX;
                        break;
                    // InnerPlus gets no label and returns an empty string, the same result as any
                    // unlisted TerminalId.
                    case ((int)eTerminalTipo.InnerPlus):
                        modelo = "";
                        break;
                    case ((int)eTerminalTipo.InnerBioBarPonto):
                        modelo = Properties.Resource1.msgMODELO_BIO_BARRAS;
                        break;
                    case ((int)eTerminalTipo.InnerBioProxPonto):
                        modelo = Properties.Resource1.msgMODELO_BIO_PROX;
                        break;
                    case ((int)eTerminalTipo.InnerBlackBioPonto):
                        modelo = Properties.Resource1.msgMODELO_INNER_PONTO_BIO;
                        break;
                    case ((int)eTerminalTipo.InnerBlackBarPonto):
                        modelo = Properties.Resource1.msgMODELO_INNER_PONTO_BARRAS;
                        break;
                    case ((int)eTerminalTipo.InnerBlackProxPonto):
                        modelo = Properties.Resource1.msgMODELO_INNER_PONTO_PROX;
                        break;
                    case ((int)eTerminalTipo.InnerBlackBioBarPonto):
                        modelo = Properties.Resource1.msgMODELO_INNER_PONTO_BIO_BARRAS;
                        break;
                    case ((int)eTerminalTipo.InnerBlackBioProxPonto):
                        modelo = Properties.Resource1.msgMODELO_INNER_PONTO_BIO_PROX;
                        break;
                    case ((int)eTerminalTipo.InnerPlusLinux):
                        modelo = Properties.Resource1.msgMODELO_INNER_REP_PLUS_LFD;
                        break;
                    case ((int)eTerminalTipo.InnerPlusBioProx):
                        modelo = Properties.Resource1.msgMODELO_INNER_REP_PLUS_BIO_PROX;
                        break;
                    case ((int)eTerminalTipo.InnerPlusBioBar):
                        modelo = Properties.Resource1.msgMODELO_INNER_REP_PLUS_BIO_BARRAS;
                        break;
                    case ((int)eTerminalTipo.InnerPlusDemoLinux):
                        modelo = Properties.Resource1.msgMODELO_INNER_REP_PLUS_DEMO_LFD;
                        break;
                    case ((int)eTerminalTipo.InnerPlusLinuxHid):
                        modelo = Properties.Resource1.msgMODELO_INNER_REP_PLUS_LC;
                        break;
                    case ((int)eTerminalTipo.InnerPlusDemoLinuxHid):
                        modelo = Properties.Resource1.msgMODELO_INNER_REP_PLUS_DEMO_LC;
                        break;
                    case ((int)eTerminalTipo.InnerPlusWindows):
                        modelo = Properties.Resource1.msgMODELO_INNER_REP_PLUS;
                        break;
                    case ((int)eTerminalTipo.InnerPlusDemoWindows):
                        modelo = Properties.Resource1.msgMODELO_INNER_REP_PLUS_DEMO;
                        break;
                    case ((int)eTerminalTipo.TaskInova3):
                        modelo = Properties.Resource1.msgMODELO_TASK_INOVA3;
                        break;
                    case ((int)eTerminalTipo.InnerBlack373Linux):
                        modelo = Properties.Resource1.msgMODELO_INNER_373_LFD;
                        break;
                    case ((int)eTerminalTipo.InnerBlack373HID):
                        modelo = Properties.Resource1.msgMODELO_INNER_373_LC;
                        break;
                    case ((int)eTerminalTipo.InnerPlusWindowsLM):
                        modelo = Properties.Resource1.msgMODELO_INNER_REP_PLUS_LM;
                        break;
                    case ((int)eTerminalTipo.InnerPlusDemoWindowsLM):
                        modelo = Properties.Resource1.msgMODELO_INNER_REP_PLUS_DEMO_LM;
                        break;
                    case ((int)eTerminalTipo.TaskInova4LM):
                        modelo = Properties.Resource1.msgMODELO_TASK_INOVA4_LM;
                        break;
                    case ((int)eTerminalTipo.TaskInova4Linux):
                        modelo = Properties.Resource1.msgMODELO_TASK_INOVA4_LFD;
                        break;
                    case ((int)eTerminalTipo.TaskInova4373LM):
                        modelo = Properties.Resource1.msgMODELO_TASK_INOVA4_373_LM;
                        break;
                    case ((int)eTerminalTipo.TaskInova4373Linux):
                        modelo = Properties.Resource1.msgMODELO_TASK_INOVA4_373_LFD;
                        break;
                    case ((int)eTerminalTipo.InnerBlack373LM):
                        modelo = Properties.Resource1.msgMODELO_INNER_373_LM;
                        break;
                    case ((int)eTerminalTipo.Inner4PontoLinux):
                        modelo = Properties.Resource1.msgMODELO_INNER_PONTO4_LFD;
                        break;
                    case ((int)eTerminalTipo.Inner4PontoHID):
                        modelo = Properties.Resource1.msgMODELO_INNER_PONTO4_LC;
                        break;
                    case ((int)eTerminalTipo.Inner4PontoLM):
                        modelo = Properties.Resource1.msgMODELO_INNER_PONTO4_LM;
                        break;
                    default:
                        modelo = "";
                        break;
                }
                return modelo;
            }
        }

        /// <summary>
        /// Returns Desc. Neither constructor fills Desc, so it is null unless its setter has
        /// assigned a value.
        /// </summary>
        public override string ToString()
        {
            return this._desc;
        }


        public int TipoConexao
        {
            get { return _tipoConexao; }
            set { _tipoConexao = value; }
        }

        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }
        public bool DuplaVerificacao { get; set; }

        public int TecnologiaCartaoProx { get; set; }
        /// <summary>
        /// TecnologiaBiometrica goes through the public _tecnologiaBiometrica field, while
        /// TecnologiaCartaoProx and DuplaVerificacao are auto-properties with default 0 and false.
        /// </summary>
        public int TecnologiaBiometrica { get { return _tecnologiaBiometrica; } set { _tecnologiaBiometrica = value; } }

        private bool statusEnviado = false;
        public bool StatusEnviado { get { return statusEnviado; } set { statusEnviado = value; } }

        /// <summary>
        /// Plain int that starts at 0; this class defines and checks no states for it.
        /// </summary>
        private int estadoEnvioTemplate = 0;
        public int EstadoEnvioTemplate { get { return estadoEnvioTemplate; } set { estadoEnvioTemplate = value; } }

        /// <summary>
        /// Like DataInicioRep and ConfiguracaoLeitorDataHora, these DateTime values stay
        /// DateTime.MinValue until set. Nothing here checks that the start comes before the end.
        /// </summary>
        private DateTime inicioHorarioVerao;
        public DateTime InicioHorarioVerao { get { return inicioHorarioVerao; } set { inicioHorarioVerao = value; } }

        private DateTime fimHorarioVerao;
        public DateTime FimHorarioVerao { get { return fimHorarioVerao; } set { fimHorarioVerao = value; } }

        private string nomeRep;
        public string NomeRep { get { return nomeRep; } set { nomeRep = value; } }


        /// <summary>
        /// Plain int that starts at 0. It is separate from UltimoNSR and NsrInicial, and nothing in
        /// this class links the three.
        /// </summary>
        private int _envioNSR = 0;
        public int envioNSR
        {
            get
            {
                return _envioNSR;
            }
            set
            {
                _envioNSR = value;
            }
        }

        /// <summary>
        /// habilitaNuvem starts false, and portaNuvem and intervaloNuvem start at 0. Nothing in
        /// this class reads them or ties them to portaServidor or intervaloConexao.
        /// </summary>
        private bool _habilitaNuvem = false;
        public bool habilitaNuvem
        {
            get
            {
                return _habilitaNuvem;
            }
            set
            {
                _habilitaNuvem = value;
            }
        }

        private int _portaNuvem;
        public int portaNuvem
        {
            get
            {
                return _portaNuvem;
            }
            set
            {
                _portaNuvem = value;
            }
        }

        private int _intervaloNuvem;
        public int intervaloNuvem
        {
            get
            {
                return _intervaloNuvem;
            }
            set
            {
                _intervaloNuvem = value;
            }
        }

        private string _versaoFWCompleto;

        public string VersaoFWCompleto
        {
            get { return _versaoFWCompleto; }
            set { _versaoFWCompleto = value; }
        }


        /// <summary>
        /// Auto-properties that start null or 0. versao is separate from VersaoFWCompleto, and no
        /// constructor fills any of them.
        /// </summary>
        public string versao { get; set; }
        public string numeroSerieFacial { get; set; }

        public int idLeitorFacialSenior { get; set; }

        public string CAEPF { get; set; }
    }
}
