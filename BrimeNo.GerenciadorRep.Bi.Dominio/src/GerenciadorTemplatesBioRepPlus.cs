using System;
using System.Collections.Generic;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.GerenciadorRep.Bi.Entidade;
using UsuarioBio = BrimeNo.GerenciadorRep.Bi.Entidade.UsuarioBio;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Biometric users of a REP Plus with a Nitgen reader (group 19), one request per user: send
    /// (one or two 404-byte templates), read templates, delete; or read the list of users in
    /// packets. Users are numbered by their PIS (CPF on a V5) as 16 packed digits. Each reply is
    /// the command + 100 with the reader's result (1 done) in byte 2.
    /// </summary>
    public class GerenciadorTemplatesBioRepPlus : TarefasBioAbstract
    {
        protected const byte RESULTADO_SUCESSO = 1;
        private const byte CMD_INCLUSAO_DUAS_DIGITAIS = 0x20;
        private const int POS_TEMPLATES = 29;
        private const int POS_LISTA = 10;
        private const int TAMANHO_ID = 8;

        protected RepBase _rep;
        protected int _modeloBio;
        private int _indice;
        private byte _pacote;

        public GerenciadorTemplatesBioRepPlus(RepBase rep, int modeloBio)
        {
            _rep = rep;
            _modeloBio = modeloBio;
        }

        protected override byte Produto
        {
            get { return (byte)EnumProdutos_EnvelopeTCP.RepPlus; }
        }

        protected virtual byte Grupo
        {
            get { return GrupoCMDConstRepPlus.GRP_BIO_TEMPLATES; }
        }

        protected virtual int TamanhoTemplate
        {
            get { return 404; }
        }

        public override void IniciarProcesso()
        {
            _listaProcessada = new List<UsuarioBio>();
            _indice = 0;
            _pacote = 0;
            this.Conectar(_rep);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                EnviarProximo();
            }
        }

        /// <summary>
        /// The user's number: the PIS, or the CPF when no PIS is set, as 16 digits.
        /// </summary>
        protected static string Numero(UsuarioBio usuario)
        {
            return (string.IsNullOrEmpty(usuario.Pis) ? usuario.Cpf : usuario.Pis).Trim().PadLeft(16, '0');
        }

        private void EnviarProximo()
        {
            if (_processo == ProcessoTemplates.RECEBE_LISTA_USUARIOS_BIO)
            {
                EnviarMensagem(new MsgTcpAplicacaoSolicitaPacoteUsuarioBio1_4K_GrandeRepPlus { Grupo = Grupo, NumPac = _pacote });
                return;
            }
            if (_indice >= _listaParaProcessar.Count || _processo == ProcessoTemplates.NENHUM_PROCESSO)
            {
                FinalizarComSucesso("Processo biométrico concluído.");
                return;
            }
            UsuarioBio usuario = _listaParaProcessar[_indice];
            switch (_processo)
            {
                case ProcessoTemplates.ENVIA_USUARIO_BIO:
                    EnviarMensagem(CriarInclusao(usuario));
                    break;
                case ProcessoTemplates.RECEBE_TEMPLATES_USUARIO_BIO:
                    EnviarMensagem(new MsgTcpAplicacaoSolicitaUsuarioBio1_4KRepPlus { Grupo = Grupo, NumUsuario = Numero(usuario) });
                    break;
                case ProcessoTemplates.EXCLUI_USUARIO_BIO:
                    EnviarMensagem(new MsgTcpAplicacaoSolicitaExclusaoUsuarioBio1_4KRepPlus { Grupo = Grupo, NumUsuario = Numero(usuario) });
                    break;
            }
        }

        /// <summary>
        /// Command 22 carries one template, command 0x20 both.
        /// </summary>
        protected virtual MsgTcpAplicacaoBase CriarInclusao(UsuarioBio usuario)
        {
            bool duas = !string.IsNullOrEmpty(usuario.Template2);
            MsgTcpAplicacaoSolicitaInclusaoUsuarioBio1_4KRepPlus msg = new MsgTcpAplicacaoSolicitaInclusaoUsuarioBio1_4KRepPlus(Grupo,
                duas ? CMD_INCLUSAO_DUAS_DIGITAIS : CMDConstRepPlus.CMD_SOLICITA_INCLUSAO_TEMPLATE_BIO);
            DateTime agora = DateTime.Now;
            msg.NumUsuario = Numero(usuario);
            msg.Template1 = Template(usuario, usuario.Template1);
            msg.Template2 = Template(usuario, usuario.Template2);
            msg.CentenaAno = (byte)(agora.Year / 100);
            msg.RestoAno = (byte)(agora.Year % 100);
            msg.Mes = (byte)agora.Month;
            msg.Dia = (byte)agora.Day;
            msg.Hora = (byte)agora.Hour;
            msg.Minuto = (byte)agora.Minute;
            msg.Segundo = (byte)agora.Second;
            return msg;
        }

        /// <summary>
        /// The template's bytes in the reader's fixed size, zero-filled at the end.
        /// </summary>
        protected byte[] Template(UsuarioBio usuario, string texto)
        {
            byte[] template = new byte[TamanhoTemplate];
            if (!string.IsNullOrEmpty(texto))
            {
                byte[] dados = usuario.ConverterTemplateStringParaByteArray(texto.Trim());
                Array.Copy(dados, template, Math.Min(dados.Length, template.Length));
            }
            return template;
        }

        /// <summary>
        /// A template reply holds, after the result, reader, user type, number (8 bytes) and
        /// password (16 bytes), both templates from byte 29.
        /// </summary>
        protected virtual void LerTemplates(byte[] d, UsuarioBio usuario)
        {
            byte[] template1 = new byte[TamanhoTemplate];
            byte[] template2 = new byte[TamanhoTemplate];
            Array.Copy(d, POS_TEMPLATES, template1, 0, TamanhoTemplate);
            Array.Copy(d, POS_TEMPLATES + TamanhoTemplate, template2, 0, TamanhoTemplate);
            usuario.Template1 = Texto(template1);
            usuario.Template2 = Texto(template2);
        }

        /// <summary>
        /// A template as lowercase hexadecimal text; an empty (all-zero) one as "".
        /// </summary>
        protected static string Texto(byte[] template)
        {
            if (Array.TrueForAll(template, b => b == 0))
            {
                return string.Empty;
            }
            return BitConverter.ToString(template).Replace("-", "").ToLower();
        }

        /// <summary>
        /// A list packet holds, after the result and reader, the packet number and count of
        /// packets, the users in this packet (2 bytes) and the number size (2 bytes), then the
        /// numbers from byte 10; the last packet ends the list.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            byte[] d = envelope.MsgAplicacaoEmBytes;
            if (envelope.Grp != Grupo || envelope.Cmd < 100)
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
                int quantidade = (d[6] << 8) | d[7];
                for (int i = 0; i < quantidade; i++)
                {
                    string numero = BitConverter.ToString(d, POS_LISTA + i * TAMANHO_ID, TAMANHO_ID).Replace("-", "");
                    UsuarioBio usuario = new UsuarioBio();
                    usuario.Pis = numero.Substring(4);
                    usuario.Cpf = usuario.Pis;
                    usuario.IdBiometria = UInt64.Parse(numero);
                    usuario.IdResultado = d[2];
                    _listaProcessada.Add(usuario);
                }
                if (d[4] + 1 >= d[5])
                {
                    FinalizarComSucesso("Lista de usuários biométricos recebida.");
                    return;
                }
                _pacote++;
                EnviarProximo();
                return;
            }
            UsuarioBio processado = _listaParaProcessar[_indice];
            processado.IdResultado = d[2];
            if (_processo == ProcessoTemplates.RECEBE_TEMPLATES_USUARIO_BIO && d[2] == RESULTADO_SUCESSO)
            {
                LerTemplates(d, processado);
            }
            // Templates read back list only the users the reader holds.
            if (_processo != ProcessoTemplates.RECEBE_TEMPLATES_USUARIO_BIO || d[2] == RESULTADO_SUCESSO)
            {
                _listaProcessada.Add(processado);
            }
            _indice++;
            EnviarProximo();
        }
    }
}
