/*
 * Builds the configuration that a time clock receives (company code, daylight-saving window,
 * receipt settings, card and user lists, user types, time ranges and, for biometric clocks, a
 * biometric preset) and sends it over the socket one message at a time. CarregarDados must run
 * first: it fills the message fields from the data layer. IniciarProcesso then opens the
 * connection. Once it succeeds, each acknowledgement handled in TratarEnvelope triggers the next
 * send. _estadoRep is the state they share. It records which message is awaiting its reply, so
 * acknowledgements, timeouts and missing replies are read against the right step. The chain ends
 * with a success or failure notification to the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.GerenciadorRep.Ferramentas;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using BrimeNo.Framework.Core;
using System.Security.Principal;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System.Data;
using BrimeNo.GerenciadorRep.Bi.Dominio.Properties;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Expected use is to construct with a RepBase, call CarregarDados, then IniciarProcesso; the
    /// base class then calls the overrides below as connection events and envelopes arrive.
    /// </summary>
    public class GerenciadorConfigGerais : TarefaAbstrata
    {
        /// <summary>
        /// Each value names the message most recently sent and still awaiting its reply;
        /// TratarEnvelope, TratarTimeoutAck and TratarNenhumaResposta all branch on it.
        /// </summary>
        private enum Estados
        {
            estEnvioConfigGeral,
            estEnvioLstCartoes,
            estEnvioLstUsuarios,
            estEnvioLstTipoUsuarios,
            estEnvioLstFaixaHorario,
            estEnvioConfigBio
        }
        /// <summary>
        /// User packets hold 15 records each, so their starting indexes run 1, 16, 31, and so on.
        /// TratarEnvelope divides an acknowledged index by this value to pick the next packet.
        /// </summary>
        private const Int32 NUM_USUARIO_POR_LISTA = 15;
        /// <summary>
        /// Two packets of this size make up the whole time-range table, giving the 32 that
        /// TratarEnvelope compares against RegTotal.
        /// </summary>
        private const UInt16 NUM_FAIXA_POR_LISTA = 16;

        private MsgTcpAplicacaoConfigGeral _msgConfigGeral;
        private MsgTcpAplicacaoConfigBio _msgConfigBio;
        private List<MsgTcpAplicacaoLstFaixaHorarios> _lstMsgLstFaixaHorario;
        private List<MsgTcpAplicacaoLstCartoes> _lstMsgLstCartoes;
        private List<MsgTcpAplicacaoLstUsuarios> _lstMsgLstUsuarios;
        private List<MsgTcpAplicacaoLstTipoUsuarios> _lstMsgLstTipoUsuarios;
        private RepBase _rep;
        /// <summary>
        /// Set once in the constructor. It decides whether CarregarDadosConfigBio loads anything
        /// and whether the time-range step ends with the biometric message or with the success
        /// notice.
        /// </summary>
        private Boolean _isBio;
        /// <summary>
        /// Before any send, this holds its default zero value, estEnvioConfigGeral, so an early
        /// timeout reports the general-config message.
        /// </summary>
        Estados _estadoRep;
        /// <summary>
        /// Stays at Int32.MinValue until CarregarLstDadosUsuarios runs. With that value, the index
        /// check in TratarEnvelope fails for every acknowledged index, and the flow moves on to the
        /// user-type list.
        /// </summary>
        private Int32 _totRegUsuarios = Int32.MinValue;
        /// <summary>
        /// Shared instance read by getInstance; nothing shown here assigns it.
        /// </summary>
        public static GerenciadorConfigGerais _gerenciadorConfigGerais = null;

        /// <summary>
        /// Returns the shared instance when the static field is set. Otherwise it builds a new one
        /// without storing it, so repeated calls while the field is null give distinct objects.
        /// This overload leaves _rep and every message null.
        /// </summary>
        public static GerenciadorConfigGerais getInstance()
        {
            if (_gerenciadorConfigGerais != null)
            {
                return _gerenciadorConfigGerais;
            }
            else
            {
                return new GerenciadorConfigGerais();
            }
        }
        
        /// <summary>
        /// When the shared instance is set, rep is ignored and that instance is returned as-is.
        /// </summary>
        public static GerenciadorConfigGerais getInstance(RepBase rep)
        {
            if (_gerenciadorConfigGerais != null)
            {
                return _gerenciadorConfigGerais;
            }
            else
            {
                return new GerenciadorConfigGerais(rep);
            }
        }
        public GerenciadorConfigGerais()
        {
            
        }
        /// <summary>
        /// RepBio marks a biometric clock; any other RepBase, including RepBarras, is treated as
        /// non-biometric.
        /// </summary>
        public GerenciadorConfigGerais(RepBase rep)
        {
            
            _rep = rep;
            if (_rep is RepBio)
            {
                _isBio = true;
            }
            else
            {
                _isBio = false;
            }
            
            // Creates the message objects that every CarregarDados step writes into; without this
            // they would be null.
            InicializarClasses();
        }

        ~GerenciadorConfigGerais()
        {
        }
         
        private void InicializarClasses()
        {
            _msgConfigGeral = new MsgTcpAplicacaoConfigGeral();
            // The biometric message starts from these fixed constructor values.
            // CarregarDadosConfigBio overwrites only some fields, and only for the presets it
            // recognises.
            _msgConfigBio = new MsgTcpAplicacaoConfigBio(0, 0, 0, 0, 0, 0, 0, 2, 24, 0);
            _lstMsgLstCartoes = new List<MsgTcpAplicacaoLstCartoes>();
            _lstMsgLstUsuarios = new List<MsgTcpAplicacaoLstUsuarios>();
            _lstMsgLstTipoUsuarios = new List<MsgTcpAplicacaoLstTipoUsuarios>();
            _lstMsgLstFaixaHorario = new List<MsgTcpAplicacaoLstFaixaHorarios>(); 
        }

        #region Implementacao de TarefaAbstrata

        /// <summary>
        /// Only opens the connection. Sending starts in TarefaAbstrata_OnNotificarConexao once the
        /// connection succeeds, so the messages must already be loaded by then.
        /// </summary>
        public override void IniciarProcesso()
        {
            this.Conectar(_rep);
        }

        #endregion

        /// <summary>
        /// Every Enviar method follows one pattern: record the state, wrap the message in an
        /// Envelope with the socket's current sequence counters and terminal number, and send it.
        /// </summary>
        private void EnviarConfigGeral()
        {
            try
            {
                // The state is set before sending, so a reply that arrives at once is matched by
                // the right case in TratarEnvelope.
                _estadoRep = Estados.estEnvioConfigGeral;
                Byte nsuSw = ClienteSocket.NsuSw;
                Byte grp = 0;
                Byte nsuRx = ClienteSocket.NsuRx;
                Envelope envio = new Envelope(nsuSw, grp, nsuRx, ClienteSocket.NumTerminal, 0);
                envio.MsgAplicacao = _msgConfigGeral;
                ClienteSocket.Enviar(envio, true);
            }
            catch (Exception)
            {
                this.EncerrarConexao();
                throw;
            }
        }
        /// <summary>
        /// index selects a packet from the list. An index past the end makes the list indexer throw
        /// ArgumentOutOfRangeException, which reaches the catch below, closes the connection and
        /// propagates.
        /// </summary>
        private void EnviarLstCartoes(Int32 index)
        {
            try
            {
                _estadoRep = Estados.estEnvioLstCartoes;
                Byte nsuSw = ClienteSocket.NsuSw;
                Byte grp = 0;
                Byte nsuRx = ClienteSocket.NsuRx;
                Envelope envio = new Envelope(nsuSw, grp, nsuRx, ClienteSocket.NumTerminal, 0);
                envio.MsgAplicacao = _lstMsgLstCartoes[index];
                ClienteSocket.Enviar(envio, true);
            }
            catch (Exception)
            {
                this.EncerrarConexao();
                throw;
            }
        }

        /// <summary>
        /// Called with 0 first, then with the packet number derived from each acknowledgement in
        /// TratarEnvelope.
        /// </summary>
        private void EnviarLstUsuarios(Int32 index)
        {
            try
            {
                _estadoRep = Estados.estEnvioLstUsuarios;
                Byte nsuSw = ClienteSocket.NsuSw;
                Byte grp = 0;
                Byte nsuRx = ClienteSocket.NsuRx;
                Envelope envio = new Envelope(nsuSw, grp, nsuRx, ClienteSocket.NumTerminal, 0);
                envio.MsgAplicacao = _lstMsgLstUsuarios[index];
                ClienteSocket.Enviar(envio, true);
            }
            catch (Exception)
            {
                this.EncerrarConexao();
                throw;
            }
        }

        private void EnviarLstTipoUsuarios(Int32 index)
        {
            
            try
            {
                _estadoRep = Estados.estEnvioLstTipoUsuarios;
                Byte nsuSw = ClienteSocket.NsuSw;
                Byte grp = 0;
                Byte nsuRx = ClienteSocket.NsuRx;
                Envelope envio = new Envelope(nsuSw, grp, nsuRx, ClienteSocket.NumTerminal, 0);
                envio.MsgAplicacao = _lstMsgLstTipoUsuarios[index];
                ClienteSocket.Enviar(envio, true);
            }
            catch (Exception)
            {
                this.EncerrarConexao();
                throw;
            }
        }

        /// <summary>
        /// Only indexes 0 and 1 are used, matching the two packets built by
        /// CarregarLstFaixaHorarios.
        /// </summary>
        private void EnviarLstFaixaHorarios(Int32 index)
        {
            try
            {
                _estadoRep = Estados.estEnvioLstFaixaHorario;
                Byte nsuSw = ClienteSocket.NsuSw;
                Byte grp = 0;
                Byte nsuRx = ClienteSocket.NsuRx;
                Envelope envio = new Envelope(nsuSw, grp, nsuRx, ClienteSocket.NumTerminal, 0);
                envio.MsgAplicacao = _lstMsgLstFaixaHorario[index];
                ClienteSocket.Enviar(envio, true);
            }
            catch (Exception)
            {
                this.EncerrarConexao();
                throw;
            }
        }
        /// <summary>
        /// The final message in the chain, sent only for biometric clocks.
        /// </summary>
        private void EnviarConfigBio()
        {
            try
            {
                _estadoRep = Estados.estEnvioConfigBio;
                Byte nsuSw = ClienteSocket.NsuSw;
                Byte grp = 0;
                Byte nsuRx = ClienteSocket.NsuRx;
                Envelope envio = new Envelope(nsuSw, grp, nsuRx, ClienteSocket.NumTerminal, 0);
                envio.MsgAplicacao = _msgConfigBio;
                ClienteSocket.Enviar(envio, true);
            }
            catch (Exception)
            {
                this.EncerrarConexao();
                throw;
            }
        }
        /// <summary>
        /// Advances the send sequence. Each state accepts a reply only when its group, command and
        /// the acknowledgement code at payload byte 2 all match. Any other envelope is ignored and
        /// the state is unchanged, so the step waits for a matching reply or for the timeout
        /// handlers.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            switch (_estadoRep)
            {
                case Estados.estEnvioConfigGeral:
                    if (envelope.Grp == (Byte)EnumGrupos.grpAplicacao && envelope.Cmd == (Byte)EnumCmds.cmdACK && envelope.MsgAplicacaoEmBytes[2] == (Byte)EnumACK.ack1Com)
                    {
                        EnviarLstCartoes(0);
                    }
                    break;
                case Estados.estEnvioLstCartoes:
                    if (envelope.Grp == (Byte)EnumGrupos.grpCartao && envelope.Cmd == (Byte)EnumCmds.cmdACK && envelope.MsgAplicacaoEmBytes[2] == (Byte)EnumACK.ack1Com)
                    {
                        // The user list is empty only when there were more than 100 cards. For 100
                        // or fewer, CarregarLstDadosUsuarios always adds at least one packet.
                        if (_lstMsgLstUsuarios.Count > 0)
                        {
                            EnviarLstUsuarios(0);
                        }
                        else
                        {
                            EnviarLstTipoUsuarios(0);
                        }
                    }
                    break;
                case Estados.estEnvioLstUsuarios:
                    if (envelope.Grp == (Byte)EnumGrupos.grpCartao && envelope.Cmd == (Byte)EnumCmds.cmdACK && envelope.MsgAplicacaoEmBytes[2] == (Byte)EnumACK.ack2Usuario)
                    {
                        // Byte 5 goes to temp[1] and byte 6 to temp[0]. BitConverter follows host
                        // byte order, so on a little-endian host byte 5 is the high byte. For
                        // example, 0x00 then 0x10 gives 16.
                        Byte[] temp = new Byte[2];
                        UInt16 index = 0;
                        temp[1] = envelope.MsgAplicacaoEmBytes[5];
                        temp[0] = envelope.MsgAplicacaoEmBytes[6];
                        index = BitConverter.ToUInt16(temp, 0);
                        // Example with 40 users, packed from indexes 1, 16 and 31. An acknowledged
                        // index of 16 sends packet 16 / 15 = 1, and 31 sends packet 2. An index of
                        // 41 is above the total, and 0 fails the first test; both move on to the
                        // user types.
                        if (index > 0 && index <= _totRegUsuarios)
                        {
                            EnviarLstUsuarios(index / NUM_USUARIO_POR_LISTA);
                        }
                        else
                        {
                            EnviarLstTipoUsuarios(0);
                        }
                    }
                    break;
                case Estados.estEnvioLstTipoUsuarios:
                    if (envelope.Grp == (Byte)EnumGrupos.grpCartao && envelope.Cmd == (Byte)EnumCmds.cmdACK && envelope.MsgAplicacaoEmBytes[2] == (Byte)EnumACK.ack3Tipo)
                    {
                        EnviarLstFaixaHorarios(0);
                    }
                    break;
                case Estados.estEnvioLstFaixaHorario:
                    if (envelope.Grp == (Byte)EnumGrupos.grpCartao && envelope.Cmd == (Byte)EnumCmds.cmdACK && envelope.MsgAplicacaoEmBytes[2] == (Byte)EnumACK.ack4Hora)
                    {
                        Byte[] temp = new Byte[2];
                        UInt16 index = 0;
                        temp[1] = envelope.MsgAplicacaoEmBytes[5];
                        temp[0] = envelope.MsgAplicacaoEmBytes[6];
                        index = BitConverter.ToUInt16(temp, 0);
                        // RegTotal is 32. An acknowledged index of 17 sends the second packet; an
                        // index of 33 ends the time-range step.
                        if (index > _lstMsgLstFaixaHorario[0].RegTotal)
                        {
                            if (_isBio)
                            {
                                this.EnviarConfigBio();
                            }
                            else
                            {
                                this.NotificarParaUsuario(BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgCONFIGURACOES_ATUALIZADAS, EnumEstadoNotificacaoParaUsuario.comSucesso, EnumEstadoResultadoFinalProcesso.finalizadoComSucesso, _rep.RepId, _rep.Local);
                            }
                        }
                        else
                        {
                            EnviarLstFaixaHorarios(1);
                        }
                    }
                    break;
                case Estados.estEnvioConfigBio:
                    // The biometric reply is recognised by group plus the literal command value;
                    // its result code is at payload byte 2.
                    if(envelope.Grp == (Byte)EnumGrupos.grpBio && envelope.Cmd == 101)
                    {
                        if (envelope.MsgAplicacaoEmBytes[2] == (Byte)EnumRetornoBio.rbComSucesso)
                        {
                            this.NotificarParaUsuario(BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgCONFIGURACOES_ATUALIZADAS, EnumEstadoNotificacaoParaUsuario.comSucesso, EnumEstadoResultadoFinalProcesso.finalizadoComSucesso, _rep.RepId, _rep.Local);
                        }
                        else
                        {
                            // Any nonzero code ends the process as a failure, using the text
                            // chosen by ExtrairRespostaBio. An unmapped code yields an empty
                            // message.
                            String mensagem = this.ExtrairRespostaBio(envelope.MsgAplicacaoEmBytes[2]);
                            this.EncerrarConexao();
                            this.NotificarParaUsuario(mensagem, EnumEstadoNotificacaoParaUsuario.semSucesso, EnumEstadoResultadoFinalProcesso.finalizadoComFalha, _rep.RepId, _rep.Local);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Maps a biometric result code to its resource text. Unknown codes fall through and return
        /// the empty string.
        /// </summary>
        private String ExtrairRespostaBio(Byte respostaBio)
        {
            String msg = "";

            switch (respostaBio)
            {
                case (Byte)EnumRetornoBio.rbErroCmunicacao:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgBIO_ERRO_COMUNICACAO;
                    break;
                case (Byte)EnumRetornoBio.rbFalhaComando:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgBIO_FALHA_COMANDO;
                    break;
                case (Byte)EnumRetornoBio.rbNaoModoMaster:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgBIO_NAO_MODO_MASTER;
                    break;
                case (Byte)EnumRetornoBio.rbUsuarioJaCadastrado:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgBIO_USUARIO_JA_CADASTRADO;
                    break;
                case (Byte)EnumRetornoBio.rbUsuarioNaoCadastrado:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgBIO_USUARIO_NAO_CADASTRADO;
                    break;
                case (Byte)EnumRetornoBio.rbBaseCheia:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgBIO_BASE_CHEIA;
                    break;
                case (Byte)EnumRetornoBio.rbTimeOutCmmunicacao:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgBIO_TIME_OUT_COMUNICACAO;
                    break;
                case (Byte)EnumRetornoBio.rbParametroInvalido:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgBIO_PARAMETRO_INVALIDO;
                    break;
                case (Byte)EnumRetornoBio.rbTemplateInvalido:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgBIO_TEMPLATE_INVALIDO;
                    break;
                // Success and the already-executing code both return the empty string, as unmapped
                // codes do.
                case (Byte)EnumRetornoBio.rbComSucesso:
                case (Byte)EnumRetornoBio.rbJaExecutando:
                    break;
            }
            return msg;
        }
        /// <summary>
        /// The loaders run in this order, and an exception stops the ones after it. In that case
        /// the messages are only partly filled unless the exception policy asks for a rethrow.
        /// </summary>
        public void CarregarDados()
        {
            try
            {
                this.CarregarDadosCongiguracaoBarras();
                this.CarregarDadosHorarioVerao();
                this.CarregarDadosReciboImpressao();
                this.CarregarDadosCartoesUsuarios();
                this.CarregarLstFaixaHorarios();
                this.CarregarDadosConfigBio();
            }
            catch(AppBrimenoException exValidacao)
            {
                // Application exceptions go through the "Politica Erro Tratado" policy; the
                // policy's return value decides whether to rethrow.
                Boolean relancar = ExceptionPolicy.HandleException(exValidacao, "Politica Erro Tratado");
                if(relancar)
                {
                    throw;
                }
            }
            catch(Exception ex)
            {
                // Other exceptions get the generic unexpected-error text attached under the
                // "mensagem" key before going through the "Politica Dominio" policy.
                String msg = Resources.errACONTECEU_ERRO_INESPERADO;
                 ex.Data.Add("mensagem",msg);
                 Boolean relancar = ExceptionPolicy.HandleException(ex, "Politica Dominio");
                 if (relancar)
                 {
                    throw;
                 }
            }
        }

        /// <summary>
        /// Only RepBarras clocks have a company code. Both a lookup result of -1 and any other
        /// clock type send 0xFF.
        /// </summary>
        private void CarregarDadosCongiguracaoBarras()
        {
            if (_rep is RepBarras)
            {
                Int32 result;
                RepBarras rep = (RepBarras)_rep;
                result = rep.PesquisarCodigoEmpresa(CommandType.Text);
                if (result == -1)
                {
                    _msgConfigGeral.CodEmpresa = 0xFF;
                }
                else
                {
                    _msgConfigGeral.CodEmpresa = (Byte)result;
                }
            }
            else
            {
                _msgConfigGeral.CodEmpresa = 0xFF;
            }

        }

        /// <summary>
        /// Fills the start and end of the daylight-saving window. Each end is handled on its own,
        /// so one can be set while the other is all 0xFF.
        /// </summary>
        private void CarregarDadosHorarioVerao() 
        {
            DateTime data;

            Relogio relogio = _rep.Relogio.PesquisarHorVerao(CommandType.Text);

            data = relogio.InicioHorVerao;
            // Year 1900 marks a missing date, and every field of that end is then sent as 0xFF.
            if (data.Year == 1900)
            {
                _msgConfigGeral.HorVerIniAno = 0xFF;
                _msgConfigGeral.HorVerIniMes = 0xFF;
                _msgConfigGeral.HorVerIniDia = 0xFF;
                _msgConfigGeral.HorVerIniHora = 0xFF;
                _msgConfigGeral.HorVerIniMin = 0xFF;
            }
            else
            {
                // Only the last two digits of the year are sent; month, day, hour and minute go
                // as-is.
                _msgConfigGeral.HorVerIniAno = (Byte)(data.Year % 100);
                _msgConfigGeral.HorVerIniMes = (Byte)data.Month;
                _msgConfigGeral.HorVerIniDia = (Byte)data.Day;
                _msgConfigGeral.HorVerIniHora = (Byte)data.Hour;
                _msgConfigGeral.HorVerIniMin = (Byte)data.Minute;
            }

            data = relogio.FimHorVerao;
            if (data.Year == 1900)
            {
                _msgConfigGeral.HorVerFimAno = 0xFF;
                _msgConfigGeral.HorVerFimMes = 0xFF;
                _msgConfigGeral.HorVerFimDia = 0xFF;
                _msgConfigGeral.HorVerFimHora = 0xFF;
                _msgConfigGeral.HorVerFimMin = 0xFF;
            }
            else
            {
                _msgConfigGeral.HorVerFimAno = (Byte)(data.Year % 100);
                _msgConfigGeral.HorVerFimMes = (Byte)data.Month;
                _msgConfigGeral.HorVerFimDia = (Byte)data.Day;
                _msgConfigGeral.HorVerFimHora = (Byte)data.Hour;
                _msgConfigGeral.HorVerFimMin = (Byte)data.Minute;
            }
        }

        /// <summary>
        /// Fixed receipt settings, with no lookup involved.
        /// </summary>
        private void CarregarDadosReciboImpressao()
        {
            _msgConfigGeral.ReciboCfg = 0xFF;
            _msgConfigGeral.StrRecibo = "********************************";
        }

        /// <summary>
        /// Each InicializarFaixaHorario method sets one day's start and end hour and minute to
        /// 0xFF. It returns the value it received, and the caller reassigns it, so the chaining
        /// works whether Faixa is a class or a struct.
        /// </summary>
        private Faixa InicializarFaixaHorarioSabado(Faixa faixaHorarios)
        {
            faixaHorarios.HoraIniSabado = 0xFF;
            faixaHorarios.MinutoIniSabado = 0xFF;
            faixaHorarios.HoraFimSabado = 0xFF;
            faixaHorarios.MinutoFimSabado = 0xFF;

            return faixaHorarios;
        }

        private Faixa InicializarFaixaHorarioSexta(Faixa faixaHorarios)
        {
            faixaHorarios.HoraIniSexta = 0xFF;
            faixaHorarios.MinutoIniSexta = 0xFF;
            faixaHorarios.HoraFimSexta = 0xFF;
            faixaHorarios.MinutoFimSexta = 0xFF;
            
            
            return faixaHorarios;
        }
        private Faixa InicializarFaixaHorarioQuinta(Faixa faixaHorarios)
        {
            faixaHorarios.HoraIniQuinta = 0xFF;
            faixaHorarios.MinutoIniQuinta = 0xFF;
            faixaHorarios.HoraFimQuinta = 0xFF;
            faixaHorarios.MinutoFimQuinta = 0xFF;
            return faixaHorarios;
        }
        private Faixa InicializarFaixaHorarioQuarta(Faixa faixaHorarios)
        {
            faixaHorarios.HoraIniQuarta = 0xFF;
            faixaHorarios.MinutoIniQuarta = 0xFF;
            faixaHorarios.HoraFimQuarta = 0xFF;
            faixaHorarios.MinutoFimQuarta = 0xFF;
            
            return faixaHorarios;
        }
        private Faixa InicializarFaixaHorarioTerca(Faixa faixaHorarios)
        {
            faixaHorarios.HoraIniTerca = 0xFF;
            faixaHorarios.MinutoIniTerca = 0xFF;
            faixaHorarios.HoraFimTerca = 0xFF;
            faixaHorarios.MinutoFimTerca = 0xFF;
            
            return faixaHorarios;
        }
        private Faixa InicializarFaixaHorarioSegunda(Faixa faixaHorarios)
        {
            faixaHorarios.HoraIniSegunda = 0xFF;
            faixaHorarios.MinutoIniSegunda = 0xFF;
            faixaHorarios.HoraFimSegunda = 0xFF;
            faixaHorarios.MinutoFimSegunda = 0xFF;
            
            return faixaHorarios;
        }
        private Faixa InicializarFaixaHorarioDomingo(Faixa faixaHorarios)
        {
            faixaHorarios.HoraIniDomingo = 0xFF;
            faixaHorarios.MinutoIniDomingo = 0xFF;
            faixaHorarios.HoraFimDomingo = 0xFF;
            faixaHorarios.MinutoFimDomingo = 0xFF;
            
            return faixaHorarios;
        }
        /// <summary>
        /// Same as the weekday helpers, for the holiday slots; the order of assignment does not
        /// matter.
        /// </summary>
        private Faixa InicializarFaixaHorarioFeriado(Faixa faixaHorarios)
        {
            faixaHorarios.HoraFimFeriado = 0xFF;
            faixaHorarios.HoraIniFeriado = 0xFF;
            faixaHorarios.MinutoFimFeriado = 0xFF;
            faixaHorarios.MinutoIniFeriado = 0xFF;
            return faixaHorarios;
        }

        /// <summary>
        /// Two packets of 16 time ranges (indexes 1 and 17, RegTotal 32), every day of each range
        /// set to 0xFF (unset).
        /// </summary>
        private void CarregarLstFaixaHorarios()
        {
            // Replaces the list made in InicializarClasses. TratarEnvelope reads RegTotal from
            // element 0 and sends element 1, so both packets must exist.
            _lstMsgLstFaixaHorario = new List<MsgTcpAplicacaoLstFaixaHorarios>();
            for (Int32 pacote = 0; pacote < 2; pacote++)
            {
                MsgTcpAplicacaoLstFaixaHorarios pacoteFaixas = new MsgTcpAplicacaoLstFaixaHorarios();
                pacoteFaixas.RegTotal = 2 * NUM_FAIXA_POR_LISTA;
                pacoteFaixas.RegMsg = NUM_FAIXA_POR_LISTA;
                pacoteFaixas.Index = (UInt16)(pacote * NUM_FAIXA_POR_LISTA + 1);
                for (Int32 i = 0; i < NUM_FAIXA_POR_LISTA; i++)
                {
                    Faixa faixaHorarios = new Faixa();
                    faixaHorarios = this.InicializarFaixaHorarioDomingo(faixaHorarios);
                    faixaHorarios = this.InicializarFaixaHorarioSegunda(faixaHorarios);
                    faixaHorarios = this.InicializarFaixaHorarioTerca(faixaHorarios);
                    faixaHorarios = this.InicializarFaixaHorarioQuarta(faixaHorarios);
                    faixaHorarios = this.InicializarFaixaHorarioQuinta(faixaHorarios);
                    faixaHorarios = this.InicializarFaixaHorarioSexta(faixaHorarios);
                    faixaHorarios = this.InicializarFaixaHorarioSabado(faixaHorarios);
                    faixaHorarios = this.InicializarFaixaHorarioFeriado(faixaHorarios);
                    pacoteFaixas.Add(faixaHorarios);
                }
                _lstMsgLstFaixaHorario.Add(pacoteFaixas);
            }
        }

        /// <summary>
        /// Recreates the three lists on every call, so loading twice does not append duplicate
        /// packets.
        /// </summary>
        private void CarregarDadosCartoesUsuarios()
        {
            _lstMsgLstUsuarios = new List<MsgTcpAplicacaoLstUsuarios>();
            _lstMsgLstTipoUsuarios = new List<MsgTcpAplicacaoLstTipoUsuarios>();
            _lstMsgLstCartoes = new List<MsgTcpAplicacaoLstCartoes>();
            SortableBindingList<CartaoEmpregado> lstCartaoUsuario = new SortableBindingList<CartaoEmpregado>();
            
            // One query result feeds all three loaders. CarregarLstDadosUsuarios runs its own
            // query because building user packets removes entries from the list it works on.
            lstCartaoUsuario = _rep.CartaoEmpregado.PesquisarCartoesEmpregados(CommandType.Text);

            this.CarregarLstCartoes(lstCartaoUsuario);
            this.CarregarLstDadosUsuarios(lstCartaoUsuario);
            this.CarregarLstTiposUsuarios(lstCartaoUsuario);
        }

        /// <summary>
        /// Adds one packet only when there are at most 100 cards. With no cards, it still claims
        /// one record. Otherwise both counts equal the number of cards.
        /// </summary>
        private void CarregarLstTiposUsuarios(SortableBindingList<CartaoEmpregado> lstCartaoUsuario)
        {
            // The same zero-filled 13-byte array is sent, whatever the number of cards.
            Byte[] tiposUsuarios = new Byte[13];
           
            Int32 qtdLista = lstCartaoUsuario.Count;


            MsgTcpAplicacaoLstTipoUsuarios pacoteTipoUsuarios = null;
            if (qtdLista < 101)
            {
                pacoteTipoUsuarios = new MsgTcpAplicacaoLstTipoUsuarios();
                if (qtdLista == 0)
                {
                    pacoteTipoUsuarios.RegTotal = 1;
                    pacoteTipoUsuarios.RegMsg = 1;
                    pacoteTipoUsuarios.Index = 1;
                }
                else
                {
                    pacoteTipoUsuarios.RegTotal = (UInt16)qtdLista;
                    pacoteTipoUsuarios.RegMsg = (UInt16)qtdLista;
                    pacoteTipoUsuarios.Index = 1;
                }
                pacoteTipoUsuarios.TipoUser = tiposUsuarios;
                _lstMsgLstTipoUsuarios.Add(pacoteTipoUsuarios);
            }
            
        }

        /// <summary>
        /// Splits users into packets of 15 for the 1 to 100 case, or builds one placeholder packet
        /// when there are none. With more than 100, nothing is added.
        /// </summary>
        private void CarregarLstDadosUsuarios(SortableBindingList<CartaoEmpregado> lstCartaoUsuario)
        {
            Int32 qtdLista = 0;
            Int32 index = 1;
            Int32 indexUsr = 1;
            Int32 regTotal = lstCartaoUsuario.Count;
            // The total is taken from the caller's list; it later bounds acknowledged indexes in
            // TratarEnvelope.
            _totRegUsuarios = regTotal;
            MsgTcpAplicacaoLstUsuarios pacoteUsuarios = null;

            // A fresh copy, because PreenchePackUsuarios removes the users it consumes from the
            // head of this list.
            SortableBindingList<CartaoEmpregado> lstCartaoAux = _rep.CartaoEmpregado.PesquisarCartoesEmpregados(CommandType.Text);
            qtdLista = lstCartaoAux.Count;
            if (regTotal < 101)
            {
                // With no users, one packet claims zero records but still carries 15 placeholders.
                // Each has a name of 12 '°' characters, password bytes 0xFF 0xFF and TipoHorario
                // 0.
                if (regTotal == 0)
                {
                    pacoteUsuarios = new MsgTcpAplicacaoLstUsuarios();
                    pacoteUsuarios.RegMsg = 0;
                    pacoteUsuarios.RegTotal = 0;
                    pacoteUsuarios.Index = 1;
                    for (int cont = 0; cont < NUM_USUARIO_POR_LISTA; cont++)
                    {
                        ConfigUsuario cfgUsuario = new ConfigUsuario();
                        cfgUsuario.Nome = new String('°', 12);
                        Byte[] senha = new Byte[2];
                        senha[0] = 0xFF;
                        senha[1] = 0xFF;
                        cfgUsuario.Senha = new Byte[2];
                        Array.Copy(senha, cfgUsuario.Senha, 2);
                        cfgUsuario.TipoHorario = 0x00;
                        pacoteUsuarios.Add(cfgUsuario);

                    }
                    _lstMsgLstUsuarios.Add(pacoteUsuarios);
                }
                else
                {
                    // Trace for 40 users: the first packet takes 15 (25 left), the second takes 15
                    // (10 left), and the else branch takes the remaining 10 and reaches zero. That
                    // gives three packets at indexes 1, 16 and 31.
                    while (qtdLista > 0)
                    {
                        if (qtdLista > NUM_USUARIO_POR_LISTA)
                        {
                            pacoteUsuarios = this.PreenchePackUsuarios(lstCartaoAux, _totRegUsuarios, NUM_USUARIO_POR_LISTA, index, indexUsr);
                            qtdLista -= NUM_USUARIO_POR_LISTA;
                        }
                        else
                        {
                            // By this point the list holds exactly the remaining users, so
                            // subtracting its count brings qtdLista to zero and ends the loop.
                            qtdLista -= lstCartaoAux.Count;
                            pacoteUsuarios = this.PreenchePackUsuarios(lstCartaoAux, _totRegUsuarios, lstCartaoAux.Count, index, indexUsr);
                        }
                        // index counts packets but is not used by PreenchePackUsuarios; the
                        // packet's Index comes from indexUsr.
                        indexUsr += NUM_USUARIO_POR_LISTA;
                        index++;
                        _lstMsgLstUsuarios.Add(pacoteUsuarios);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one packet from the first regMsg entries of the list, then removes those entries,
        /// so the next call starts at the next user.
        /// </summary>
        private MsgTcpAplicacaoLstUsuarios PreenchePackUsuarios(SortableBindingList<CartaoEmpregado> lstCartaoUsuario, Int32 regTot, Int32 regMsg, Int32 index, Int32 indexUsu)
        {
            Byte[] senha = new Byte[2];
            MsgTcpAplicacaoLstUsuarios pacote = new MsgTcpAplicacaoLstUsuarios();
            pacote.RegTotal = (UInt16)regTot;
            pacote.RegMsg = (UInt16)regMsg;
            pacote.Index = (UInt16)indexUsu;
            for (Int32 i = 0; i < regMsg; i++)
            {
                ConfigUsuario cfgUsuario = new ConfigUsuario();
                CartaoEmpregado cartaoEmpregado = lstCartaoUsuario[i];
                cfgUsuario.Nome = this.Centralizado12(cartaoEmpregado.NomeExibicao);
                // An empty or zero password is sent as 0xFF 0xFF. A non-numeric value makes
                // Int32.Parse throw, and CarregarDados handles the exception.
                if (cartaoEmpregado.Senha == "" || Int32.Parse(cartaoEmpregado.Senha) == 0)
                {
                    senha[0] = 0xFF;
                    senha[1] = 0xFF;
                    cfgUsuario.Senha = new Byte[2];
                    Array.Copy(senha, cfgUsuario.Senha, 2);
                }
                else
                {
                    // Nonzero passwords go through UInt16.Parse, so values above 65535 throw; the
                    // bytes are copied so each user owns its array.
                    senha = TratarSenhaParaBcd(UInt16.Parse(cartaoEmpregado.Senha));
                    cfgUsuario.Senha = new Byte[2];
                    Array.Copy(senha, cfgUsuario.Senha, 2);
                }
                pacote.Add(cfgUsuario);
            }
            // Removing from index 0 repeatedly drops exactly the entries read above.
            for (Int32 i = 0; i < regMsg; i++)
            {
                lstCartaoUsuario.RemoveAt(0);
            }
            return pacote;
        }

        /// <summary>
        /// Pads the list with placeholder cards up to 100 entries; each has zero ids, a name of 16
        /// '°' characters and an empty password. A list of 100 or more is left as it is, because
        /// the count goes to zero or below.
        /// </summary>
        private void PreencherListaUsuariosComDadosVazios(SortableBindingList<CartaoEmpregado> listaCartaoAux)
        {
            CartaoEmpregado cartaoAux;
            Int32 qtdLista = listaCartaoAux.Count;
            Int32 nrUsrFalt = 100 - qtdLista;
            for (Int32 i = 0; i < nrUsrFalt; i++)
            {
                cartaoAux = new CartaoEmpregado();

                cartaoAux.CartaoId = 0x00;
                cartaoAux.CartaoNum = 0x00;
                cartaoAux.NomeExibicao = new String('°', 16);
                cartaoAux.Senha = "";
                cartaoAux.EmpregadoId = 0x00;

                listaCartaoAux.Add(cartaoAux);
            }
        }

        /// <summary>
        /// For at most 100 cards, builds one packet: the card numbers in list order, then zeros up
        /// to 100 entries. For example, 3 cards give 3 numbers and 97 zeros; no cards give 100
        /// zeros with RegTotal 0.
        /// </summary>
        private void CarregarLstCartoes(SortableBindingList<CartaoEmpregado> lstCartaoUsuario)
        {
            Int32 qtdLista = lstCartaoUsuario.Count;
            MsgTcpAplicacaoLstCartoes pacoteCartoes = null;
            if (qtdLista < 101)
            {
                pacoteCartoes = new MsgTcpAplicacaoLstCartoes();
                pacoteCartoes.RegTotal = (UInt16)qtdLista;
                pacoteCartoes.RegMsg = (UInt16)qtdLista;
                pacoteCartoes.Index = 1;
                foreach (CartaoEmpregado cartao in lstCartaoUsuario)
                {
                    pacoteCartoes.Add((UInt16)cartao.CartaoNum);
                }
                Int32 cont;
                for (cont = qtdLista; cont < 100; cont++)
                {
                    pacoteCartoes.Add((0x0000));
                }
                _lstMsgLstCartoes.Add(pacoteCartoes);
            }
        }
        
        /// <summary>
        /// Only biometric clocks load a preset. Results 0 to 4 set the capture, filter and two
        /// security levels. Any other result leaves those fields at their earlier values.
        /// </summary>
        private void CarregarDadosConfigBio()
         {
           if(_isBio)
           {
               Int32 result;
               RepBio rep = (RepBio)_rep;
               result = rep.PesquisarAjusteBiometrico(CommandType.Text);
               // The reader selector is forced to 0 for every known or unknown preset.
               _msgConfigBio.Leitor = 0;
               switch(result)
               {
                   case 0:
                       _msgConfigBio.Capt = 0;
                       _msgConfigBio.Filtro = 0;
                       _msgConfigBio.SegIden = 8;
                       _msgConfigBio.SegVerif = 5;
                       break;
                   case 1:
                       _msgConfigBio.Capt = 1;
                       _msgConfigBio.Filtro = 1;
                       _msgConfigBio.SegIden = 8;
                       _msgConfigBio.SegVerif = 5;
                       break;
                   case 2:
                       _msgConfigBio.Capt = 1;
                       _msgConfigBio.Filtro = 1;
                       _msgConfigBio.SegIden = 7;
                       _msgConfigBio.SegVerif = 4;
                       break;
                   case 3:
                       _msgConfigBio.Capt = 0;
                       _msgConfigBio.Filtro = 0;
                       _msgConfigBio.SegIden = 7;
                       _msgConfigBio.SegVerif = 4;
                       break;
                   case 4:
                       _msgConfigBio.Capt = 0;
                       _msgConfigBio.Filtro = 0;
                       _msgConfigBio.SegIden = 6;
                       _msgConfigBio.SegVerif = 3;
                       break;
               }
           }
        }
        /// <summary>
        /// The entry point of the send chain: a successful connection sends the general
        /// configuration, whose acknowledgement starts TratarEnvelope's sequence.
        /// </summary>
        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                this.EnviarConfigGeral();
            }
            else
            {
                this.EncerrarConexao();
            }
        }
        /// <summary>
        /// Chooses the timeout text for the step awaiting its acknowledgement, closes the
        /// connection and reports failure. The default branch leaves the message empty.
        /// </summary>
        public override void TratarTimeoutAck()
        {
            String msg = String.Empty;
            switch (_estadoRep)
            {
                case Estados.estEnvioConfigGeral:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgTIMEOUT_ENVIO_CONFIG_GERAL;
                    break;
                case Estados.estEnvioLstCartoes:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgTIMEOUT_ENVIO_LST_CARTOES;
                    break;
                case Estados.estEnvioLstUsuarios:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgTIMEOUT_ENVIO_LST_USUARIOS;
                    break;
                case Estados.estEnvioLstTipoUsuarios:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgTIMEOUT_ENVIO_LST_TIPO_USUARIOS;
                    break;
                case Estados.estEnvioLstFaixaHorario:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgTIMEOUT_ENVIO_LST_FAIXA_HORARIO;
                    break;
                case Estados.estEnvioConfigBio:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgTIMEOUT_ENVIO_CONFIG_BIO;
                    break;
                default:
                    break;
            }
            EncerrarConexao();
            this.NotificarParaUsuario(msg, EnumEstadoNotificacaoParaUsuario.semSucesso, EnumEstadoResultadoFinalProcesso.finalizadoComFalha, _rep.RepId, _rep.Local);
        }
        /// <summary>
        /// Same shape as TratarTimeoutAck, but with the no-reply texts; the connection is closed
        /// before the user is notified.
        /// </summary>
        public override void TratarNenhumaResposta()
        {
            String msg = String.Empty;
            switch (_estadoRep)
            {
                case Estados.estEnvioConfigGeral:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgNENHUMA_RESPOSTA_APOS_CONFIG_GERAL;
                    break;
                case Estados.estEnvioLstCartoes:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_CARTOES;
                    break;
                case Estados.estEnvioLstUsuarios:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_USUARIOS;
                    break;
                case Estados.estEnvioLstTipoUsuarios:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_TIPO_USUARIO;
                    break;
                case Estados.estEnvioLstFaixaHorario:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgNENHUMA_RESPOSTA_APOS_ENVIO_LST_FAIXA_HORARIO;
                    break;
                case Estados.estEnvioConfigBio:
                    msg = BrimeNo.GerenciadorRep.Bi.Dominio.Properties.Resources.msgNENHUMA_RESPOSTA_APOS_ENVIO_CONFIG_BIO;
                    break;
                default:
                    break;
            }

            EncerrarConexao();

            this.NotificarParaUsuario(msg, EnumEstadoNotificacaoParaUsuario.semSucesso, EnumEstadoResultadoFinalProcesso.finalizadoComFalha, _rep.RepId, _rep.Local);
        }

        
        /// <summary>
        /// Pads the display name to the 12 characters of a user record. An empty name becomes 12
        /// copies of char 0xFF. Otherwise spaces are added alternately on the right and left, so
        /// "ANA" ends with 4 spaces before it and 5 after. A name already 12 or more characters
        /// long is returned unchanged.
        /// </summary>
        private String Centralizado12(String nome)
        {
            StringBuilder builder = new StringBuilder(nome);
            if (nome == String.Empty)
            {
                while (builder.Length < 12)
                {
                    builder.Append(Convert.ToChar(0xFF));
                }
                return builder.ToString();
            }
            else
            {
                while (builder.Length < 12)
                {
                    builder.Append(" ");
                    // Appending first means the right side gets the extra space when the padding
                    // count is odd.
                    if (builder.Length != 12)
                    {
                        builder.Insert(0, " ");
                    }
                    else
                    {
                        // Reached when an append fills the twelfth slot, as with odd-length names.
                        return builder.ToString();
                    }
                }
                // Reached when an insert fills the last slot. For example, "JOAO" gets 4 spaces on
                // each side, and names of 12 or more characters skip the loop.
                return builder.ToString();
            }
           
        }
        /// <summary>
        /// Packs a 4-digit password into two BCD bytes, two digits per byte. Any other length
        /// returns two zero bytes. That includes a stored "0123", because parsing drops the leading
        /// zero and leaves 3 digits.
        /// </summary>
        private Byte[] TratarSenhaParaBcd(UInt16 senha)
        {
            Int32 conv, decimais;
            Byte[] bcd = new Byte[2];
            String Str = senha.ToString();
            if (Str.Length == 4)
            {
                conv = Byte.Parse(Str.Substring(0, 2));
                decimais = Byte.Parse(Str.Substring(2));

                // n + (tens digit) * 6 turns a decimal 0 to 99 into packed BCD. For 1234, 12
                // becomes 12 + 6 = 18 = 0x12, and 34 becomes 34 + 18 = 52 = 0x34.
                conv = (conv % 100 / 10) * 6 + (conv % 100);
                decimais = (decimais % 100 / 10) * 6 + (decimais % 100);
                bcd[0] = (Byte)conv; 
                bcd[1] = (Byte)decimais;

            }
            return bcd;
        }
    }
}
