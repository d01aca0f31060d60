/*
 * Connects to the clock and, once connected, sends either the general settings message or, with
 * _somenteTlm, only the CFG buffer taken from the TLM file. Replies arrive through TratarEnvelope,
 * which chains the steps: an accepted general-settings reply triggers the CFG buffer when TemTlm
 * holds, and the last accepted step ends the task with success. A nonzero status byte in any reply
 * ends it with failure. The fields set in the constructor are read by both the connection handler
 * and the reply handler.
 */
using System;
using BrimeNo.Framework.Comunicacao;
using BrimeNo.Framework.Comunicacao.MsgTcpRep;
using BrimeNo.GerenciadorRep.Bi.Entidade;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Sends the general settings (daylight saving, the three passwords, card format) and, when a
    /// TLM file was given, its CFG buffer. With somenteTlm only the CFG buffer is sent.
    /// </summary>
    public class GerenciadorConfigGeraisREP : TarefaAbstrata
    {
        private RepBase _rep;
        private Relogio _relogio;
        private FormatoCartao _formatoCartao;
        private ArquivoCFGEntity _arquivoCFG;
        private bool _somenteTlm;

        public static GerenciadorConfigGeraisREP getInstance(RepBase rep, Relogio relogio, FormatoCartao formatoCartao,
            ArquivoCFGEntity arquivoCFG)
        {
            // This overload sets somenteTlm to false, so the general settings always go first.
            return new GerenciadorConfigGeraisREP(rep, relogio, formatoCartao, arquivoCFG, false);
        }

        public static GerenciadorConfigGeraisREP getInstance(RepBase rep, Relogio relogio, FormatoCartao formatoCartao,
            ArquivoCFGEntity arquivoCFG, bool somenteTlm)
        {
            return new GerenciadorConfigGeraisREP(rep, relogio, formatoCartao, arquivoCFG, somenteTlm);
        }

        public GerenciadorConfigGeraisREP(RepBase rep, Relogio relogio, FormatoCartao formatoCartao,
            ArquivoCFGEntity arquivoCFG, bool somenteTlm)
        {
            _rep = rep;
            _relogio = relogio;
            _formatoCartao = formatoCartao;
            _arquivoCFG = arquivoCFG;
            _somenteTlm = somenteTlm;
        }

        public override void IniciarProcesso()
        {
            this.Conectar(_rep);
        }

        private bool TemTlm
        {
            // A CFG object whose CFG string is null or empty counts as having no TLM.
            get { return _arquivoCFG != null && !string.IsNullOrEmpty(_arquivoCFG.CFG); }
        }

        public override void TarefaAbstrata_OnNotificarConexao(NotificarConexaoEventArgs e)
        {
            if (e.EstadoNotificacao != EnumEstadoNotificacaoParaConexao.comSucesso)
            {
                // If the connection failed, nothing is sent from here.
                return;
            }
            if (_somenteTlm)
            {
                EnviarTlm();
            }
            else
            {
                EnviarMensagem(new MsgTCPAplicacaoConfigGeralREP(_relogio.InicioHorVerao, _relogio.FimHorVerao,
                    _rep.SenhaRelogio, _rep.SenhaBio, _rep.SenhaComunic, _formatoCartao.formatoCartao));
            }
        }

        private void EnviarTlm()
        {
            if (!TemTlm)
            {
                // In TLM-only mode, a missing or empty CFG string fails the task before anything
                // is sent.
                FinalizarComFalha("Nenhum arquivo TLM definido.");
                return;
            }
            string hex = _arquivoCFG.CFG;
            // Each pair of hex characters becomes one byte, so "0A1F" gives {0x0A, 0x1F}. Integer
            // division drops a lone trailing character: length 5 gives 2 bytes.
            byte[] dados = new byte[hex.Length / 2];
            for (int i = 0; i < dados.Length; i++)
            {
                // A pair that isn't valid hex makes Convert.ToByte throw.
                dados[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            EnviarMensagem(new MsgTcpAplicacaoBufferCFGTlm(dados));
        }

        /// <summary>
        /// Each step is answered with group 3 command 0: the command applied in byte 2 and 0 (done)
        /// in byte 3.
        /// </summary>
        public override void TratarEnvelope(Envelope envelope)
        {
            byte[] dados = envelope.MsgAplicacaoEmBytes;
            if (envelope.Grp != GrupoCMDConst.GRP_CONFIGURACAO || envelope.Cmd != CMDConst.CMD_RESP_ENVIO_CONFIG)
            {
                return;
            }
            // The status is checked before the command, so a refusal of either step ends the task.
            if (dados[3] != 0)
            {
                FinalizarComFalha("O relógio recusou as configurações.");
            }
            else if (dados[2] == CMDConst.CMD_CONFIG_GERAL && TemTlm)
            {
                EnviarTlm();
            }
            else if (dados[2] == CMDConst.CMD_CONFIG_GERAL || dados[2] == CMDConst.CMD_BUFFER_CFG_TLM)
            {
                // Replies for any other command fall through, and the task keeps waiting.
                FinalizarComSucesso("Configurações atualizadas.");
            }
        }
    }
}
