using System;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads the public key of a REP Plus. The key, as hexadecimal text, comes in the message of
    /// OnNotificarChavePublica before the final notification.
    /// </summary>
    public class GerenciadorChavePublica : TarefaConsultaRepPlus
    {
        public event EventHandler<NotificarParaUsuarioEventArgs> OnNotificarChavePublica;

        public static GerenciadorChavePublica getInstance(RepBase rep)
        {
            return new GerenciadorChavePublica(rep);
        }

        public GerenciadorChavePublica(RepBase rep) : base(rep)
        {
        }

        protected override MsgTcpAplicacaoBase CriarConsulta()
        {
            return new MsgTcpAplicacaoSolicitaChavePublica();
        }

        /// <summary>
        /// Reply 15/108: the key's bytes from byte 2.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            if (envelope.Grp != GrupoCMDConstRepPlus.GRP_CMDS_TESTE_REP_PLUS || envelope.Cmd != CMDConstRepPlus.CMD_RESP_SOLICITA_CHAVE_PUBLICA)
            {
                return;
            }
            byte[] d = envelope.MsgAplicacaoEmBytes;
            string chave = BitConverter.ToString(d, 2, d.Length - 2).Replace("-", "");
            EventHandler<NotificarParaUsuarioEventArgs> handler = OnNotificarChavePublica;
            if (handler != null)
            {
                handler(this, new NotificarParaUsuarioEventArgs(chave, EnumEstadoNotificacaoParaUsuario.MENSAGEM,
                    EnumEstadoResultadoFinalProcesso.SUCESSO, _rep.RepId, _rep.Local));
            }
            FinalizarComSucesso("Chave pública recebida.");
        }
    }
}
