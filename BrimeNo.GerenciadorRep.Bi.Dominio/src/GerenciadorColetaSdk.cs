/*
 * Answers requests for single records by NSR from a clock's record memory, using one connection
 * and a small state machine. SolicitaRegistroDoNsr either opens a connection, which runs through
 * the serial-number and last-NSR replies into the search, or searches at once with the values
 * already read on that connection. ProcurarRegistro walks the records using sizes set by their
 * marker bytes. Whenever the next record is not wholly inside the block it holds, it asks for a
 * new memory block, and TratarEnvelope resumes the walk when that block arrives. Each outcome is
 * raised through OnNotificarColetaParaSdk, followed by a success notification to the user.
 * Subclasses swap in their own messages, reply checks and past-the-end result.
 */
using System;
using System.Text;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads single records by NSR from the clock's record memory (MRP) and turns each into an AFD
    /// line. The connection stays open between requests until EncerrarConexao. On a new connection
    /// the serial number and the last NSR are read first; the memory is then read in 2048-byte
    /// blocks, walking the records from the start of memory or from the record after the last one
    /// found or passed.
    /// </summary>
    public class GerenciadorColetaSdk : TarefaAbstrata
    {
        /// <summary>
        /// Each state names the reply now awaited. TratarEnvelope ignores any envelope that does
        /// not match the current state.
        /// </summary>
        private enum Estados
        {
            estSerial,
            estUltimoNsr,
            estMemoria
        }

        private const int POS_SERIAL = 2;
        private const int TAMANHO_SERIAL = 17;

        private RepBase _rep;
        private Estados _estado;
        private int _nsrSolicitado;
        private string _serial;
        private int _ultimoNsr;
        private bool _conectado;

        /// <summary>
        /// The last block read and the byte position of its first byte.
        /// </summary>
        private byte[] _bloco;
        /// <summary>
        /// Set only by SolicitarBloco. It is kept even (word-aligned), so the record being sought
        /// may start at offset 1 of the block.
        /// </summary>
        private int _posicaoBloco;

        /// <summary>
        /// Byte position and NSR of the record after the last one found or passed.
        /// </summary>
        private int _posicaoProximo;
        /// <summary>
        /// Starting at int.MaxValue makes every first search begin at byte 0, since any requested
        /// NSR is smaller.
        /// </summary>
        private int _nsrProximo = int.MaxValue;

        public event EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs> OnNotificarColetaParaSdk;

        public static GerenciadorColetaSdk getInstance(RepBase rep)
        {
            return new GerenciadorColetaSdk(rep);
        }

        public GerenciadorColetaSdk(RepBase rep)
        {
            _rep = rep;
        }

        public override void IniciarProcesso()
        {
            _conectado = false;
            // If the connection fails, TarefaAbstrata_OnNotificarConexao does nothing, so no
            // record event is raised for the request.
            this.Conectar(_rep);
        }

        public void SolicitaRegistroDoNsr(int nsr)
        {
            _nsrSolicitado = nsr;
            // When the connection is still up, the serial and the last NSR read when it opened are
            // reused. An NSR written after that point counts as past the last record until the
            // next reconnection.
            if (!_conectado || ClienteSocket == null || !ClienteSocket.Conectado)
            {
                IniciarProcesso();
            }
            else
            {
                ProcurarRegistro();
            }
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                _conectado = true;
                // Dropping the block forces a fresh memory read on the new connection. The resume
                // point in _posicaoProximo and _nsrProximo is not cleared, so a search can still
                // start from it.
                _bloco = null;
                _estado = Estados.estSerial;
                EnviarMensagem(CriarMsgSerial());
            }
        }

        protected virtual MsgTcpAplicacaoBase CriarMsgSerial()
        {
            return new MsgTcpAplicacaoSolicitaConfigInfo();
        }

        protected virtual MsgTcpAplicacaoBase CriarMsgUltimoNsr()
        {
            return new MsgTCPAplicacaoSolicUltimoNSR();
        }

        protected virtual MsgTcpAplicacaoBase CriarMsgBloco(RepAFD posicao)
        {
            return new MsgTCPAplicacaoSolicDadosAFDGrande(posicao.GetPosicaoParaPesquisa());
        }

        protected virtual bool RespostaUltimoNsr(Envelope envelope)
        {
            return envelope.Grp == GrupoCMDConst.GRP_CMDS_TESTE && envelope.Cmd == CMDConst.CMD_RESP_SOLICITA_ULTIMO_NSR;
        }

        protected virtual bool RespostaBloco(Envelope envelope)
        {
            return envelope.Grp == GrupoCMDConst.GRP_CMDS_TESTE && envelope.Cmd == CMDConst.CMD_RESP_SOLICITA_DADOS_AFD_GRANDE;
        }

        /// <summary>
        /// Result for an NSR past the last record.
        /// </summary>
        protected virtual REPAFD.ResultadoBuscaRegistroNsr AlemDoUltimo
        {
            get { return REPAFD.ResultadoBuscaRegistroNsr.NSR_FINAL_NAO_ENCONTRADO_REP_SEM_REGISTRO; }
        }

        /// <summary>
        /// Replies: 2/1 with the 17-character serial from byte 2; 0xFA/105 with the last NSR as 4
        /// BCD bytes; 0xFA/102 with the 2048 bytes of memory from byte 2 (a REP Plus answers its own
        /// requests, see GerenciadorColetaRepPlusSdk).
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            byte[] d = envelope.MsgAplicacaoEmBytes;
            switch (_estado)
            {
                case Estados.estSerial:
                    if (envelope.Grp == GrupoCMDConst.GPR_GERENCIAMENTO && envelope.Cmd == CMDConst.CMD_RESP_IDENTIFICACAO)
                    {
                        _serial = Encoding.ASCII.GetString(d, POS_SERIAL, TAMANHO_SERIAL).Trim('\0', ' ');
                        _estado = Estados.estUltimoNsr;
                        EnviarMensagem(CriarMsgUltimoNsr());
                    }
                    break;
                case Estados.estUltimoNsr:
                    if (RespostaUltimoNsr(envelope))
                    {
                        // The four BCD bytes print as their decimal digits. For example, 00 00 12
                        // 34 gives "00001234", which parses to 1234. A byte that is not valid BCD,
                        // such as 0xAB, makes int.Parse throw.
                        _ultimoNsr = int.Parse(Bcd(d, 2, REPAFD.NSRSize));
                        ProcurarRegistro();
                    }
                    break;
                case Estados.estMemoria:
                    if (RespostaBloco(envelope))
                    {
                        // The block's length comes from the reply, not from a fixed size. Its
                        // first byte is at memory position _posicaoBloco.
                        _bloco = new byte[d.Length - 2];
                        Array.Copy(d, 2, _bloco, 0, _bloco.Length);
                        // Re-entering picks the walk up at _posicaoProximo. The record that needed
                        // the block is now inside it.
                        ProcurarRegistro();
                    }
                    break;
            }
        }

        private void ProcurarRegistro()
        {
            // A last NSR of zero means the memory holds no records. That is reported before the
            // range check.
            if (_ultimoNsr == 0)
            {
                Notificar(REPAFD.ResultadoBuscaRegistroNsr.NSR_INICIAL_NAO_ENCONTRADO_REP_SEM_REGISTRO, null, 0);
                return;
            }
            if (_nsrSolicitado > _ultimoNsr || _nsrSolicitado < 1)
            {
                Notificar(AlemDoUltimo, null, 0);
                return;
            }
            // The walk resumes only for a forward request. For example, after NSR 10 is found at
            // byte 300 with size 16, the resume point is 316 with NSR 11. A request for 12 starts
            // at 316, while a request for 8 starts again at 0.
            int posicao = _nsrSolicitado >= _nsrProximo ? _posicaoProximo : 0;
            while (true)
            {
                int tamanho = TamanhoRegistro(posicao);
                if (tamanho == 0)
                {
                    // A byte that is none of the five markers ends the records, even if the NSR is
                    // within range.
                    Notificar(AlemDoUltimo, null, 0);
                    return;
                }
                if (tamanho < 0)
                {
                    // The walk stops here and continues in TratarEnvelope once the block arrives.
                    // The state switches to estMemoria.
                    SolicitarBloco(posicao);
                    return;
                }
                int inicio = posicao - _posicaoBloco;
                int nsr = int.Parse(Bcd(_bloco, inicio + REPAFD.posNSRIni, REPAFD.NSRSize));
                if (nsr == _nsrSolicitado)
                {
                    _posicaoProximo = posicao + tamanho;
                    _nsrProximo = nsr + 1;
                    Notificar(nsr == _ultimoNsr ? REPAFD.ResultadoBuscaRegistroNsr.NSR_ENCONTRADO_ULTIMO_REGISTRO
                        : REPAFD.ResultadoBuscaRegistroNsr.NSR_ENCONTRADO, _bloco, inicio);
                    return;
                }
                // NSRs rise along memory, so passing the requested one means it is absent. For
                // example, with records 4 and then 6, a request for 5 stops at 6 with
                // REGISTRO_INEXISTENTE.
                if (nsr > _nsrSolicitado)
                {
                    Notificar(REPAFD.ResultadoBuscaRegistroNsr.NSR_INICIAL_NAO_ENCONTRADO_REP_SEM_REGISTRO, null, 0);
                    return;
                }
                posicao += tamanho;
                // Recording each passed record lets a search interrupted by a block request resume
                // here instead of at byte 0.
                _posicaoProximo = posicao;
                _nsrProximo = nsr + 1;
            }
        }

        /// <summary>
        /// Size of the record at the byte position: -1 when it is not wholly inside the block read,
        /// 0 when there is no record there (end of the records).
        /// </summary>
        private int TamanhoRegistro(int posicao)
        {
            if (_bloco == null || posicao < _posicaoBloco || posicao >= _posicaoBloco + _bloco.Length)
            {
                return -1;
            }
            int tamanho;
            switch (_bloco[posicao - _posicaoBloco])
            {
                case REPAFD.MRP_REGISTRO_TIPO_EMPRESA:
                    tamanho = REPAFD.MRP_REGISTRO_TIPO_EMPRESA_SIZE;
                    break;
                case REPAFD.MRP_REGISTRO_TIPO_MARCACAO:
                    tamanho = REPAFD.MRP_REGISTRO_TIPO_MARCACAO_SIZE;
                    break;
                case REPAFD.MRP_REGISTRO_TIPO_AJUSTE_RTC:
                    tamanho = REPAFD.MRP_REGISTRO_TIPO_AJUSTE_RTC_SIZE;
                    break;
                case REPAFD.MRP_REGISTRO_TIPO_EMPREGADO:
                    tamanho = REPAFD.MRP_REGISTRO_TIPO_EMPREGADO_SIZE;
                    break;
                case REPAFD.MRP_REGISTRO_TIPO_EVENTOS_SENSIVEIS:
                    tamanho = REPAFD.MRP_REGISTRO_TIPO_EVENTOS_SENSIVEIS_SIZE;
                    break;
                default:
                    return 0;
            }
            // For example, with a block from 2048 to 4096, a 16-byte punch record at 4090 would
            // end at 4106. This returns -1, so a new block is requested starting at 4090.
            return posicao + tamanho <= _posicaoBloco + _bloco.Length ? tamanho : -1;
        }

        /// <summary>
        /// The clock addresses its memory in 2-byte words, so the block starts at the even byte at
        /// or before the position.
        /// </summary>
        private void SolicitarBloco(int posicao)
        {
            // For example, a position of 4095 gives a block at 4094. The record then starts at
            // offset 1 of the block.
            _posicaoBloco = posicao - posicao % 2;
            RepAFD repAfd = new RepAFD();
            repAfd.AtualizaPosicao(_posicaoBloco);
            // Clearing the block makes TamanhoRegistro return -1 until the reply arrives, so a
            // stale block is never read.
            _bloco = null;
            _estado = Estados.estMemoria;
            EnviarMensagem(CriarMsgBloco(repAfd));
        }

        private void Notificar(REPAFD.ResultadoBuscaRegistroNsr resultado, byte[] dados, int inicio)
        {
            NotificarRegistroDoNsrSolicitadoEventArgs args = new NotificarRegistroDoNsrSolicitadoEventArgs();
            args.ResultadoBuscaRegistroNsr = resultado;
            args.NumeroSerialRep = _serial;
            args.UltimoNsrRep = _ultimoNsr.ToString();
            // Without record data, RegistroNsrSolicitado and DataRegistro stay null and
            // TipoRegistro stays 0.
            if (dados != null)
            {
                args.DataRegistro = Data(dados, inicio + REPAFD.posDataIni, "yyMMddHHmm");
                args.RegistroNsrSolicitado = LinhaAfd(dados, inicio, out int tipo);
                args.TipoRegistro = tipo;
            }
            EventHandler<NotificarRegistroDoNsrSolicitadoEventArgs> handler = OnNotificarColetaParaSdk;
            if (handler != null)
            {
                handler(this, args);
            }
            // This runs for every result, found or not, so the user notification always reports
            // success.
            NotificarParaUsuario("Registro " + _nsrSolicitado + " lido.", EnumEstadoNotificacaoParaUsuario.SUCESSO,
                EnumEstadoResultadoFinalProcesso.SUCESSO, _rep.RepId, _rep.Local);
        }

        /// <summary>
        /// The AFD line of a record (Portaria 1510 layout): NSR, type, date and time, then the
        /// fields of the type.
        /// </summary>
        private static string LinhaAfd(byte[] d, int i, out int tipo)
        {
            StringBuilder linha = new StringBuilder();
            // Four BCD bytes give 8 digits, so this pads to the AFD's 9. For example, 00 00 01 23
            // becomes "000000123".
            linha.Append(Bcd(d, i + REPAFD.posNSRIni, REPAFD.NSRSize).PadLeft(9, '0'));
            switch (d[i])
            {
                case REPAFD.MRP_REGISTRO_TIPO_EMPRESA:
                    tipo = REPAFD.AFD_TIPO_REGISTRO_EMPRESA;
                    linha.Append(tipo).Append(Data(d, i + REPAFD.posDataIni, "ddMMyyyyHHmm"));
                    linha.Append((char)d[i + REPAFD.identificadorEmpresa]);
                    linha.Append(Bcd(d, i + REPAFD.CPF_CNPJIni, REPAFD.CPF_CNPJSize));
                    // A first CEI byte of 0xB0 is the fill value, so the CEI becomes 12 spaces.
                    // Otherwise its 6 BCD bytes give 12 digits.
                    linha.Append(d[i + REPAFD.CEIIni] == 0xB0 ? new string(' ', 12) : Bcd(d, i + REPAFD.CEIIni, REPAFD.CEISize));
                    linha.Append(Texto(d, i + REPAFD.RazaoSocialIni, REPAFD.RazaoSocialSize));
                    linha.Append(Texto(d, i + REPAFD.LocalTrabalhoIni, REPAFD.LocalTrabalhoSize));
                    break;
                case REPAFD.MRP_REGISTRO_TIPO_MARCACAO:
                    tipo = REPAFD.AFD_TIPO_REGISTRO_MARCACAO;
                    linha.Append(tipo).Append(Data(d, i + REPAFD.posDataIni, "ddMMyyyyHHmm"));
                    linha.Append(Bcd(d, i + REPAFD.PISMarcacaoIni, REPAFD.PISSize));
                    break;
                case REPAFD.MRP_REGISTRO_TIPO_AJUSTE_RTC:
                    tipo = REPAFD.AFD_TIPO_REGISTRO_RTC;
                    linha.Append(tipo).Append(Data(d, i + REPAFD.posDataIni, "ddMMyyyyHHmm"));
                    linha.Append(Data(d, i + REPAFD.posDataFim, "ddMMyyyyHHmm"));
                    break;
                case REPAFD.MRP_REGISTRO_TIPO_EMPREGADO:
                    tipo = REPAFD.AFD_TIPO_REGISTRO_EMPREGADO;
                    linha.Append(tipo).Append(Data(d, i + REPAFD.posDataIni, "ddMMyyyyHHmm"));
                    linha.Append((char)d[i + REPAFD.TpOperacaoEmpregao]);
                    linha.Append(Bcd(d, i + REPAFD.PISIni, REPAFD.PISSize));
                    linha.Append(Texto(d, i + REPAFD.NomeEmpregadoIni, REPAFD.NomeEmpregadoSize));
                    break;
                // Only the sensitive-event marker reaches here from Notificar, because
                // TamanhoRegistro rejects every other byte first.
                default:
                    tipo = REPAFD.AFD_TIPO_REGISTRO_EVENTOS_SENSIVEIS;
                    linha.Append(tipo).Append(Data(d, i + REPAFD.posDataIni, "ddMMyyyyHHmm"));
                    // The event type is printed in decimal, not BCD. For example, a byte value of
                    // 7 becomes "07".
                    linha.Append(d[i + REPAFD.EventoSensivelIni].ToString("00"));
                    break;
            }
            return linha.ToString();
        }

        private static string Bcd(byte[] d, int inicio, int tamanho)
        {
            StringBuilder texto = new StringBuilder();
            for (int i = 0; i < tamanho; i++)
            {
                // "X2" prints each nibble as a hex digit, which for BCD bytes are the decimal
                // digits.
                texto.Append(d[inicio + i].ToString("X2"));
            }
            return texto.ToString();
        }

        /// <summary>
        /// Dates are 5 BCD bytes: day, month, two-digit year, hour, minute.
        /// </summary>
        private static string Data(byte[] d, int inicio, string formato)
        {
            string bcd = Bcd(d, inicio, REPAFD.DataSize);
            // For example, bytes 15 03 24 08 30 give "1503240830", which is 15/03/2024 08:30. The
            // year is always taken as 2000 to 2099. A zero or invalid day, month or time makes the
            // DateTime constructor throw.
            DateTime data = new DateTime(2000 + int.Parse(bcd.Substring(4, 2)), int.Parse(bcd.Substring(2, 2)),
                int.Parse(bcd.Substring(0, 2)), int.Parse(bcd.Substring(6, 2)), int.Parse(bcd.Substring(8, 2)), 0);
            return data.ToString(formato);
        }

        /// <summary>
        /// Text fields are filled with 0xB0, which becomes a space.
        /// </summary>
        private static string Texto(byte[] d, int inicio, int tamanho)
        {
            // The replacement matches only if Encoding.Default decodes byte 0xB0 to the character
            // U+00B0.
            return Encoding.Default.GetString(d, inicio, tamanho).Replace(Convert.ToChar(0xB0), ' ');
        }
    }
}
