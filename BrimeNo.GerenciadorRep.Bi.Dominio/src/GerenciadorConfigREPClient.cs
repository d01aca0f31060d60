/*
 * Connects to the clock through a new RepBase that copies the address, port, number, key and wait
 * time of the stored one. On a successful connection it sends the REP client settings read from
 * the stored RepBase. The reply handler ignores everything but the configuration acknowledgement
 * for the REP client buffer, then ends the task by its status byte.
 */
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends the settings with which the clock opens the connection itself (REP client).
    /// </summary>
    public class GerenciadorConfigREPClient : TarefaAbstrata
    {
        private RepBase _rep;

        public static GerenciadorConfigREPClient getInstance(RepBase rep)
        {
            return new GerenciadorConfigREPClient(rep);
        }

        public GerenciadorConfigREPClient(RepBase rep)
        {
            _rep = rep;
        }

        /// <summary>
        /// The settings go over a plain connection to the clock, whatever mode they set.
        /// </summary>
        public override void IniciarProcesso()
        {
            // Only these five values are carried over to the connection object. The REP client
            // fields stay on _rep and are read only when the message is built.
            RepBase conexao = new RepBase(_rep.Ip, _rep.Porta, _rep.Numero);
            conexao.ChaveComunicacao = _rep.ChaveComunicacao;
            conexao.TempoEsperaConexao = _rep.TempoEsperaConexao;
            this.Conectar(conexao);
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao == EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                // portaServidor is cast to short, so a port above 32767 goes negative: 40000
                // becomes -25536, with the same 16 bits. intervaloConexao keeps only its low byte.
                EnviarMensagem(new MsgTCPAplicacaoConfigRepClient(_rep.repClient, _rep.portaVariavel, _rep.ipServidor,
                    (short)_rep.portaServidor, _rep.mascaraRede, _rep.Gateway, (byte)_rep.intervaloConexao));
            }
        }

        public override void TratarEnvelope(Envelope envelope)
        {
            byte[] dados = envelope.MsgAplicacaoEmBytes;
            // Thanks to short-circuit evaluation, dados[2] is read only after group and command
            // match.
            if (envelope.Grp != GrupoCMDConst.GRP_CONFIGURACAO || envelope.Cmd != CMDConst.CMD_RESP_ENVIO_CONFIG
                || dados[2] != CMDConst.CMD_BUFFER_CFG_REP_CLIENT)
            {
                return;
            }
            // Status 0 in byte 3 means the clock accepted the settings. Any other value is a
            // refusal.
            if (dados[3] == 0)
            {
                FinalizarComSucesso("Configuração REP client atualizada.");
            }
            else
            {
                FinalizarComFalha("O relógio recusou a configuração REP client.");
            }
        }
    }
}
