using System;
using System.Linq;
using System.Text;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Classe que realizar montagem e desmontagem do envelope.
    /// </summary>
    /// <example>
    /// Exemplo para montar o envelope e enviar a msg.
    /// <code>
    /// MsgTcpAplicacaoTipoCartaoREP msgTipoCartao = new MsgTcpAplicacaoTipoCartaoREP();
    ///           
    /// msgTipoCartao.TipoCartao = ComboBox_TipoCartao.SelectedIndex + 1;
    /// 
    /// clientManager.Env.MontaEnvelope(msgTipoCartao);
    /// clientManager.Env.CriaEnvelopePCI();
    /// clientManager.Env.TerminoTransmissao();
    /// </code>
    /// </example>
    /// <example>
    /// Exemplo para desmontar o envelope e recuperar os dados de aplicação..
    /// <code>
    /// private void HandleExpectedReceive(System.IAsyncResult result)
    /// {
    ///     if(clientManager != null) 
    ///     {   
    ///             // Tenta finalizar recebimento.
    ///             try  
    ///             {
    ///                 int iResult;
    ///                 
    ///               iResult = clientManager.Sccom.EndReceive(result);
    ///             
    ///                 // Copiar dados para envelope.   
    ///                 if(iResult > 0)
    ///                 {
    ///                     clientManager.Env.infoEnvelope = new byte[iResult]; 
    ///                     Array.Copy(clientManager.buffer, clientManager.Env.infoEnvelope, iResult);                       
    /// 
    ///                     //Chama a rotina que desmonta o envelope e retorna os bytes necessarios.
    ///                       IAsyncResult asyncResultado = clientManager.Env.BeginDesmontaEnvelopeRepPlus(new AsyncCallback(SolicitaResultadoDesmontagemEnvelope), clientManager);                   
    ///                 }
    ///                 else
    ///                 {            
    ///                     // Fecha o socket.
    ///                     clientManager.Sccom.DisposeTCPClient();
    ///                     clientManager.Sccom = null;
    ///                 }
    ///             }
    ///             catch(Exception Ex)
    ///             {                 
    ///                 throw new Exception(Ex.Message);
    ///             }
    ///     }
    /// }
    /// </code>
    /// </example>
    public class ServicoEnvelope
    {
        /// <summary>
        /// Produto, 1 para REP.
        /// </summary>
        public static byte Produto;
        #region Constantes.

        /// <summary>
        /// Consstante a ser usada no algoritimo de criptografia.
        /// </summary>
        private const double GeradorPREP = 29972;

        /// <summary>
        /// Consstante a ser usada no algoritimo de criptografia.
        /// </summary>
        private const double PREP = 63703;

        /// <summary>
        /// Consstante a ser usada no algoritimo de criptografia.
        /// </summary>
        private const double GeradorPT1000 = 24826;

        /// <summary>
        /// Consstante a ser usada no algoritimo de criptografia.
        /// </summary>
        private const double PT1000 = 43283;
        #endregion

        private static char[] _buffer;

        public static char[] Buffer
        {
            get { return _buffer; }
            set { _buffer = value; }
        }

        #region Método_VerificarEnvelope.

        /// <summary>
        /// Método que desmonta o envelope e retorna os atributos encontrados.
        /// </summary>
        /// <param name="dataEnvelope">Bytes recebidos no envelope.</param>
        /// <param name="envelope">Envelope completo</param>
        public static void VerificarEnvelope(
            byte[] dataEnvelope, 
            Envelope envelope)
        {

            // Variáveis.
            int iPT0 = 0;
            int iPT0a0f0 = 0;
            int iCont = 0;

            byte[] bTamanho = new byte[2]; // Tamanho vindo no envelope.

            UInt16 iTamanho = 0; // Resultado. 

            byte eEstado = 0;

            bool fimEncontrado = false;

            for (int iPC = 0; iPC < dataEnvelope.Length && !fimEncontrado; iPC++)
            {
                byte b = dataEnvelope[iPC];

                switch (eEstado)
                {
                    case 0:
                        iCont++;
                        iPT0++;
                        if (b == 0xF1)
                        {
                            iPT0a0f0 = iPT0a0f0 + b;
                            eEstado = 1;
                        }
                        break;
                    case 1:
                        iPT0a0f0 = iPT0a0f0 + b;
                        iPT0++;
                        if (b == 0xF2) fimEncontrado = true;
                        break;
                }
            }

            // Nao terminou de receber todos os dados a mensagem.
            if (iPT0 == iCont) 
            {
                envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.bufferTerminado;
                return;
            }
            else if (iPT0 + 1 >= dataEnvelope.Length)
            {
                envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.bufferTerminado;
                return;
            }

            bTamanho[0] = dataEnvelope[iPT0];
            bTamanho[1] = dataEnvelope[iPT0 + 1];
            Array.Reverse(bTamanho);
            iTamanho = BitConverter.ToUInt16(bTamanho, 0);

            if (iTamanho == (iPT0a0f0 % 65536))
            {
                envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.chksumOk;
            }
            else
            {
                envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.chksumNotOk;
            }

            // Da pra processar envelope
            byte[] abufbkp = new byte[iPT0 - iCont - 1];
            Array.Copy(dataEnvelope, iCont, abufbkp, 0, abufbkp.Length);

            int iResultado = DesfazEscape(ref abufbkp, abufbkp.Length);
            envelope.NsuSw = abufbkp[0];

            // Extrai terminal do servidor
            byte[] terminal = new byte[2];
            terminal[0] = abufbkp[1];
            terminal[1] = abufbkp[2];
            envelope.Term = terminal;

            if (envelope.ResultadoEstadoEnvelope == EnumEstadoEnvelope.chksumNotOk)
            {
                return;
            }

            // Extrai sequencia criptografica
            byte[] bufSeqCripto = new byte[2];
            bufSeqCripto[0] = abufbkp[3];
            bufSeqCripto[1] = abufbkp[4];
            envelope.SeqCripto = bufSeqCripto; // Sera utilizado ate o final da comunicacao

            envelope.Grp = abufbkp[5];
            envelope.Cmd = abufbkp[6];

            if (envelope.Grp == 0)
            {
                switch (envelope.Cmd)
                {
                    case 0:

                        envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.somenteAck;
                        return;

                    case 1:

                        envelope.ResultadoEstadoEnvelope = EnumEstadoEnvelope.somenteNack;
                        return;
                }
            }

            byte[] abufMsg = new byte[abufbkp.Length - 5 - iResultado];
            Array.Copy(abufbkp, 5, abufMsg, 0, abufMsg.Length);

            envelope.MsgAplicacaoEmBytes = abufMsg;
        }
        #endregion

        #region FazEscape e DesfazEscape dos bytes recebidos pelo rep.

        /// <summary>
        /// Rotina que faz o escape dos dados desnecessarios vindo no array de bytes 
        /// doo envelope recebido pelo socket.
        /// </summary>
        /// <param name="abufMsg">Bytes do envelope.</param>
        /// <param name="sizeEnvelopeOrig">Tamanho original.</param>
        /// <param name="somaBytesNaEnvelope">Tamanho da soma dos bytes.</param>
        /// <returns></returns>
        public static int FazEscape(
            byte[] abufMsg,
            int sizeEnvelopeOrig,
            ref int somaBytesNaEnvelope)
        {
            int escapeRetorno = -1;

            int sizeEnvelopNovo = 0; // Tamanho do Envelope.

            int contador = 0; // Contador.

            int iCount;

            int actual;

            int sizeNovoArray = abufMsg.Length;

            int newActual = 0;

            for (iCount = 1; iCount < sizeEnvelopeOrig; iCount++)
            {
                actual = iCount;

                if (abufMsg[iCount] == 0xF0 || abufMsg[iCount] == 0xF1 || abufMsg[iCount] == 0xF2)
                {
                    contador += 1;
                }
            }

            sizeEnvelopNovo = sizeEnvelopeOrig + contador;

            escapeRetorno = contador;

            if (sizeEnvelopNovo <= sizeNovoArray)
            {
                actual = sizeEnvelopeOrig - 1;
                newActual = sizeEnvelopNovo - 1;

                somaBytesNaEnvelope = 0xF1;
                while (actual > 0)
                {
                    if (abufMsg[actual] == 0xF0)
                    {
                        abufMsg[newActual] = 0x00;
                        newActual--;
                        abufMsg[newActual] = 0xF0;
                    }
                    else if (abufMsg[actual] == 0xF1)
                    {
                        abufMsg[newActual] = 0x01;
                        somaBytesNaEnvelope += abufMsg[newActual];
                        newActual--;
                        abufMsg[newActual] = 0xF0;
                    }
                    else if (abufMsg[actual] == 0xF2)
                    {
                        abufMsg[newActual] = 0x02;
                        somaBytesNaEnvelope += abufMsg[newActual];
                        newActual--;
                        abufMsg[newActual] = 0xF0;
                    }
                    else
                    {
                        abufMsg[newActual] = abufMsg[actual];
                    }

                    somaBytesNaEnvelope += abufMsg[newActual];
                    newActual--;

                    actual--;
                }
            }

            return escapeRetorno;
        }

        /// <summary>
        /// Rotina que desfaz o escape.
        /// </summary>
        /// <param name="abufMsg">Bytes do envelope.</param>
        /// <param name="aiSize">tamanho dos bytes recebidos.</param>
        /// <returns></returns>
        public static int DesfazEscape(
            ref byte[] abufMsg,
            int aiSize)
        {
            int iRetEscape = 0;

            int iPN;

            int iPC = 0;

            iPN = 0;
            while (iPC < aiSize)
            {
                if (abufMsg[iPC] == 0xF0 && abufMsg[iPC + 1] == 0x00)
                {
                    abufMsg[iPN] = 0xF0;
                    iPC++;
                    iRetEscape++;
                }
                else if (abufMsg[iPC] == 0xF0 && abufMsg[iPC + 1] == 0x01)
                {
                    abufMsg[iPN] = 0xF1;
                    iPC++;
                    iRetEscape++;
                }
                else if (abufMsg[iPC] == 0xF0 && abufMsg[iPC + 1] == 0x02)
                {
                    abufMsg[iPN] = 0xF2;
                    iPC++;
                    iRetEscape++;
                }
                else
                {
                    abufMsg[iPN] = abufMsg[iPC];
                }

                iPC++;
                iPN++;
            }

            return iRetEscape;
        }
        #endregion

        #region Metodos da Criptografia.

	    /// <summary>
        /// Retorna a sequência criptográfica para um produto
        /// </summary>
        /// <param name="semente"></param>
        /// <returns></returns>
        public static UInt16 busca_cri(UInt16 semente)
        {
            UInt16 sequenciaCriptografica = 0;

            sequenciaCriptografica = Convert.ToUInt16((semente * GeradorPREP) % PREP);

            return sequenciaCriptografica;
        }

        /// <summary>
        /// Retorna a sequência criptográfica para um produto
        /// </summary>
        /// <param name="semente"></param>
        /// <returns></returns>
        public static UInt16 busca_cri(UInt16 semente, byte produto)
        {
            UInt16 sequenciaCriptografica = 0;

            switch (produto)
            {
                case 1: // REP
                    sequenciaCriptografica = Convert.ToUInt16((semente * GeradorPREP) % PREP);
                    break;

                case 2: // PT1000
                    sequenciaCriptografica = Convert.ToUInt16((semente * GeradorPT1000) % PT1000);
                    break;

                default:
                    sequenciaCriptografica = Convert.ToUInt16((semente * GeradorPREP) % PREP);
                    break;
            }

            return sequenciaCriptografica;

        }

        /// <summary> 
        /// Faz a criptografia oou decriptografia
        /// </summary>
        /// <param name="bufferEnvelope">Bytes que serão criptografados</param>
        /// <param name="seqCripto">Primeiro índice da sequência criptográfica</param>
        /// <returns>Os bytes criptografados em um array</returns>
        public static byte[] embaralha_buffer(byte[] bufferEnvelope, byte[] seqCripto)

        {
            byte b;
            short idx;
            UInt16 semente;

            semente = BitConverter.ToUInt16(seqCripto, 0);

            byte[] bufferEnvelopeCriptografado = new byte[bufferEnvelope.Length];

            idx = 0;
            foreach (byte valor in bufferEnvelope)
            {
                b = (byte)(valor ^ BitConverter.GetBytes(semente)[1]);
                b = (byte)(b ^ BitConverter.GetBytes(semente)[0]);
                bufferEnvelopeCriptografado[idx] = b;
                semente = ServicoEnvelope.busca_cri(semente, Produto);

                idx++;
            }

            return bufferEnvelopeCriptografado;
        }

        #endregion
    }
}
