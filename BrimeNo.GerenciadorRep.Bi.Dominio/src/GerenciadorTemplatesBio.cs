/*
 * Runs biometric user jobs on a clock's reader one request at a time. IniciarProcesso resets the
 * state and connects, and a successful connection notice calls EnviarProximo. Each reply accepted
 * by TratarEnvelope records the result and calls EnviarProximo again, so a request is sent only
 * after the previous one has been answered. _indice marks the user in _listaParaProcessar whose
 * reply is awaited, and _pacote marks the next list packet to ask for. Both are shared by the two
 * methods. The job ends when every user has been answered or a list packet comes back empty, and
 * it ends with a failure if the reader refuses the list.
 */
using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using UsuarioBio = BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Biometric users of a clock, one request per user: send (templates), read templates,
    /// delete; or read the list of users in packets. Model 1 is the 100-user reader (group 6, the
    /// number as 9 characters, 400-byte templates); any other model is the 1K/4K reader (group 7,
    /// the number as 16 BCD digits, 404-byte templates). Each reply is the request command + 100
    /// with the reader's result code (InnerRepSdk.RespostaBio) in byte 2.
    /// </summary>
    public class GerenciadorTemplatesBio : TarefasBioAbstract
    {
        /// <summary>
        /// The reader's success code in byte 2 of a reply. Any other value is stored in
        /// IdResultado, or ends a list read with a failure.
        /// </summary>
        private const byte RESULTADO_SUCESSO = 1;
        /// <summary>
        /// The second template follows the first at 29 + TamanhoTemplate, which is byte 429 for
        /// model 1 and byte 433 otherwise.
        /// </summary>
        private const int POS_TEMPLATES = 29;
        /// <summary>
        /// Each number in a list packet takes 8 bytes from byte 4 on, so user i starts at 4 + 8 *
        /// i. For example, the third user (i = 2) starts at byte 20.
        /// </summary>
        private const int TAMANHO_ID_PACOTE = 8;

        private RepBase _rep;
        private int _modeloBio;
        /// <summary>
        /// Advanced only in TratarEnvelope after a reply, so it always points at the single request
        /// still outstanding.
        /// </summary>
        private int _indice;
        private byte _pacote;

        public GerenciadorTemplatesBio(RepBase rep, int modeloBio)
        {
            _rep = rep;
            _modeloBio = modeloBio;
        }

        /// <summary>
        /// Only model 1 selects the small-reader messages and sizes. Every other value, including
        /// 0, uses the 1K/4K ones.
        /// </summary>
        private bool Leve
        {
            get { return _modeloBio == 1; }
        }

        /// <summary>
        /// As hexadecimal text this is twice as long: 800 characters or 808 characters.
        /// </summary>
        private int TamanhoTemplate
        {
            get { return Leve ? 400 : 404; }
        }

        /// <summary>
        /// Resets the result list and both counters so the instance can run again. No request goes
        /// out here; the first one waits for the connection notice.
        /// </summary>
        public override void IniciarProcesso()
        {
            _listaProcessada = new List<UsuarioBio>();
            _indice = 0;
            _pacote = 0;
            this.Conectar(_rep);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            // Any connection state other than success sends nothing, so the job does not start.
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                EnviarProximo();
            }
        }

        private void EnviarProximo()
        {
            // List mode ignores _indice and the input list and only asks for packet _pacote,
            // starting at 0.
            if (_processo == ProcessoTemplates.RECEBE_LISTA_USUARIOS_BIO)
            {
                EnviarMensagem(Leve ? new MsgTcpAplicacaoSolicitaPacoteUsuarioBio_Pequeno { NumPac = _pacote }
                    : new MsgTcpAplicacaoSolicitaPacoteUsuarioBio1_4K_Grande { NumPac = _pacote });
                return;
            }
            // An empty input list finishes with success at once, before any request is sent.
            if (_indice >= _listaParaProcessar.Count || _processo == ProcessoTemplates.NENHUM_PROCESSO)
            {
                FinalizarComSucesso("Processo biométrico concluído.");
                return;
            }
            UsuarioBio usuario = _listaParaProcessar[_indice];
            // The reader identifies the user by zero-padded digits. For example, IdBiometria 1234
            // becomes "000001234" for model 1 and "0000000000001234" otherwise.
            string numero = Leve ? usuario.IdBiometria.ToString().PadLeft(9, '0') : usuario.IdBiometria.ToString().PadLeft(16, '0');
            switch (_processo)
            {
                case ProcessoTemplates.ENVIA_USUARIO_BIO:
                    byte[] template1 = Template(usuario, usuario.Template1);
                    byte[] template2 = Template(usuario, usuario.Template2);
                    if (Leve)
                    {
                        EnviarMensagem(new MsgTcpAplicacaoSolicitaInclusaoUsuarioBio { NumUsuario = numero, Template1 = template1, Template2 = template2 });
                    }
                    else
                    {
                        // The 1K/4K inclusion carries this computer's local time, with the year
                        // split into its hundreds and the remainder after dividing by 100.
                        DateTime agora = DateTime.Now;
                        EnviarMensagem(new MsgTcpAplicacaoSolicitaInclusaoUsuarioBio1_4K
                        {
                            NumUsuario = numero, Template1 = template1, Template2 = template2,
                            CentenaAno = (byte)(agora.Year / 100), RestoAno = (byte)(agora.Year % 100), Mes = (byte)agora.Month,
                            Dia = (byte)agora.Day, Hora = (byte)agora.Hour, Minuto = (byte)agora.Minute, Segundo = (byte)agora.Second
                        });
                    }
                    break;
                case ProcessoTemplates.RECEBE_TEMPLATES_USUARIO_BIO:
                    EnviarMensagem(Leve ? new MsgTcpAplicacaoSolicitaUsuarioBio { NumUsuario = numero }
                        : new MsgTcpAplicacaoSolicitaUsuarioBio1_4K { NumUsuario = numero });
                    break;
                case ProcessoTemplates.EXCLUI_USUARIO_BIO:
                    EnviarMensagem(Leve ? new MsgTcpAplicacaoSolicitaExclusaoUsuarioBio { NumUsuario = numero }
                        : new MsgTcpAplicacaoSolicitaExclusaoUsuarioBio1_4K { NumUsuario = numero });
                    break;
            }
        }

        /// <summary>
        /// A template of the wrong size is sent as zeros, which the reader refuses.
        /// </summary>
        private byte[] Template(UsuarioBio usuario, string texto)
        {
            // The array starts as zeros and is replaced only when the text has exactly two
            // characters per byte: 800 for model 1, 808 otherwise.
            byte[] template = new byte[TamanhoTemplate];
            if (!string.IsNullOrEmpty(texto) && texto.Length == TamanhoTemplate * 2)
            {
                template = usuario.ConverterTemplateStringParaByteArray(texto);
            }
            return template;
        }

        /// <summary>
        /// A template reply holds, after the result, reader, user type, the number (8 bytes) and
        /// the password (16 bytes), both templates from byte 29. A list packet holds the count in
        /// byte 3 and then the numbers, 8 BCD bytes each; a packet with no users ends the list.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            byte[] d = envelope.MsgAplicacaoEmBytes;
            // Replies from another group, and commands below 100 (which are not responses), are
            // dropped, so the job keeps waiting for the right reply.
            if (envelope.Grp != (Leve ? GrupoCMDConst.GRP_BIO_LIGHT : GrupoCMDConst.GRP_BIO_1K_4K) || envelope.Cmd < 100)
            {
                return;
            }
            if (_processo == ProcessoTemplates.RECEBE_LISTA_USUARIOS_BIO)
            {
                if (d[2] != RESULTADO_SUCESSO)
                {
                    FinalizarComFalha("O leitor biométrico recusou a leitura da lista.");
                    return;
                }
                // The count is one byte, so a packet lists at most 255 users.
                int quantidade = d[3];
                for (int i = 0; i < quantidade; i++)
                {
                    UsuarioBio usuario = new UsuarioBio();
                    // The bytes are BCD, so their hex text is the decimal number. For example,
                    // bytes 00 00 00 00 00 00 12 34 give "0000000000001234", which parses to 1234.
                    usuario.IdBiometria = UInt64.Parse(BitConverter.ToString(d, 4 + i * TAMANHO_ID_PACOTE, TAMANHO_ID_PACOTE).Replace("-", ""));
                    usuario.IdResultado = d[2];
                    _listaProcessada.Add(usuario);
                }
                // The users of a non-empty packet are kept and the next packet is requested. Only
                // a packet with zero users stops the loop.
                if (quantidade == 0)
                {
                    FinalizarComSucesso("Lista de usuários biométricos recebida.");
                    return;
                }
                _pacote++;
                EnviarProximo();
                return;
            }
            // A non-list reply always belongs to the user at _indice, because only one request is
            // outstanding.
            UsuarioBio processado = _listaParaProcessar[_indice];
            processado.IdResultado = d[2];
            // Templates are replaced only on success. A refused user keeps its old templates but
            // is still added with its result code.
            if (_processo == ProcessoTemplates.RECEBE_TEMPLATES_USUARIO_BIO && d[2] == RESULTADO_SUCESSO)
            {
                // Stored as lowercase hex, the same length that Template accepts when sending.
                processado.Template1 = BitConverter.ToString(d, POS_TEMPLATES, TamanhoTemplate).Replace("-", "").ToLower();
                processado.Template2 = BitConverter.ToString(d, POS_TEMPLATES + TamanhoTemplate, TamanhoTemplate).Replace("-", "").ToLower();
            }
            _listaProcessada.Add(processado);
            // Advancing before calling EnviarProximo moves the job to the next user. Without this
            // step, the same user would be sent again.
            _indice++;
            EnviarProximo();
        }
    }
}
