/*
 * Builds two user-enrollment request messages. Each one's GetEnumerator yields the message bytes
 * one by one in wire order. The declared message length equals the number of bytes yielded as long
 * as the array fields keep their initial sizes. Each message writes group and command first, then
 * the reader, then the user number taken from a hex string two characters per byte, then two zero
 * bytes, then its fixed-size blocks. The enumeration is lazy, so a missing or malformed user
 * number throws only when the bytes are read, not when properties are set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;

namespace BrimeNo.Framework.Comunicacao
{
    #region Mensagens de Solicitação

    /// <summary>
    /// Group and command come from the constructor arguments, which override the 0x15 and 0x16
    /// field defaults.
    /// </summary>
    public class MsgTcpAplicacaoSolicitaInclusaoUsuarioBioRepPlusSagem : MsgTcpAplicacaoBase
    {
        private byte leitor;
        private string numUsuario;
        private byte quantidadeTemplates;
        private byte sobrescrever_digitais;

        private byte _grupo = 0x15;
        private byte comando = 0x16;
        /// <summary>
        /// Reserved bytes are sent as they stand, so these three bytes are zero unless Reservado is
        /// replaced.
        /// </summary>
        private byte[] reservado = new byte[3];
        private byte[] template1 = new byte[256];
        private byte[] template2 = new byte[256];

        public MsgTcpAplicacaoSolicitaInclusaoUsuarioBioRepPlusSagem(byte grupo, byte comando)  {
            Grupo = grupo;
            Comando = comando;
            // 530 = 3 header bytes + 8 user bytes + 2 zero bytes + quantity + overwrite flag + 3
            // reserved + 2 × 256 template bytes. Replacing Reservado, Template1 or Template2 with
            // an array of another length makes the yielded count differ from this value.
            TamanhoMsg = 530;
        }

        public byte Grupo
        {
            get { return _grupo; }
            set { _grupo = value; }
        }

        public byte Comando
        {
            get { return comando; }
            set { comando = value; }
        }

        public byte Leitor
        {
            get { return leitor; }
            set { leitor = value; }
        }

        public string NumUsuario
        {
            get { return numUsuario; }
            set { numUsuario = value; }
        }

        public byte QuantidadeTemplates
        {
            get { return quantidadeTemplates; }
            set { quantidadeTemplates = value; }
        }

        public byte Sobrescrever_digitais
        {
            get { return sobrescrever_digitais; }
            set { sobrescrever_digitais = value; }
        }

        public byte[] Reservado
        {
            get { return reservado; }
            set { reservado = value; }
        }

        public byte[] Template1
        {
            get { return template1; }
            set { template1 = value; }
        }

        public byte[] Template2
        {
            get { return template2; }
            set { template2 = value; }
        }

        public override IEnumerator GetEnumerator() {
            yield return Grupo;
            yield return comando;
            yield return leitor;

            // NumUsuario must hold at least 16 hex characters, and only the first 16 are used.
            // Each pair is parsed as one byte, so "0A1B..." yields 0x0A then 0x1B. Null or non-hex
            // text throws while enumerating.
            for (int i = 0; i < 8; i++) {
                string bte = numUsuario.Substring((i * 2), 2);
                yield return Byte.Parse(bte, System.Globalization.NumberStyles.HexNumber);
            }

            yield return (byte)0;
            yield return (byte)0;
            yield return quantidadeTemplates;
            yield return Sobrescrever_digitais;

            foreach (byte bte in Reservado) {
                yield return bte;
            }

            foreach (byte bt1 in template1)
            {
                yield return bt1;
            }

            foreach (byte bt2 in template2)
            {
                yield return bt2;
            }
        }
    }
    #endregion


   
    #region Mensagens de inclusão Usuario
    /// <summary>
    /// Follows the same layout idea as the Sagem request, but with fixed group 0x0C and command
    /// 0x16 set in the constructor, a user-type byte after the reader, a 16-byte password and two
    /// 400-byte templates.
    /// </summary>
    public class MsgTcpAplicacaoSolicitaInclusaoUsuarioBioRepPlus : MsgTcpAplicacaoBase
    {
        //Variaveis privadas constantes
        private const byte GRP = 0x0C;
        private const byte CMD = 0x16;

        //Variaveis privadas
        private byte _leitor;
        private byte _tipoUsuario;
        private string _numUsuario;
        private byte[] _senhaUsuario = new byte[16];
        private byte[] _template1 = new byte[400];
        private byte[] _template2 = new byte[400];

        /// <summary>
        /// Construtor default da classe
        /// </summary>
        public MsgTcpAplicacaoSolicitaInclusaoUsuarioBioRepPlus()
        {
            _grp = GRP;
            _cmd = CMD;
            // 830 = 4 header bytes + 8 user bytes + 2 zero bytes + 16 password bytes + 2 × 400
            // template bytes, which holds only while the three arrays keep these sizes.
            _tamanhoMsg = 830;
        }

        #region métodos publicos

        #region getters && setters

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public byte TipoUsuario
        {
            get { return _tipoUsuario; }
            set { _tipoUsuario = value; }
        }

        public string NumUsuario
        {
            get { return _numUsuario; }
            set { _numUsuario = value; }
        }

        public byte[] SenhaUsuario
        {
            get { return _senhaUsuario; }
            set { _senhaUsuario = value; }
        }


        public byte[] Template1
        {
            get { return _template1; }
            set { _template1 = value; }
        }

        public byte[] Template2
        {
            get { return _template2; }
            set { _template2 = value; }
        }

        #endregion

        /// <summary>
        /// Coloca os bytes na stream num ordem definida pela aplicação.
        /// </summary>
        /// <returns></returns>
        public override IEnumerator GetEnumerator()
        {
            //Grupo
            yield return _grp;

            //Comando
            yield return _cmd;

            //Leitor
            yield return _leitor;

            //Tipo Usuario
            yield return _tipoUsuario;

            //Numero Usuario (alfa numerico com 8 digitos)
            for (int a = 0; a < 8; a++)
            {
                // Uses the same hex-pair parsing as the Sagem request: the first 16 characters of
                // NumUsuario become 8 bytes.
                string bte = _numUsuario.Substring((a * 2), 2);
                yield return Byte.Parse(bte, System.Globalization.NumberStyles.HexNumber);
            }

            yield return (byte)0x00;
            yield return (byte)0x00;

            //Senha do usuário
            foreach (byte bt in _senhaUsuario)
            {
                yield return bt;
            }

            //Conteudo do Template1 do usuario
            foreach (byte bt in _template1)
            {
                yield return bt;
            }

            //Conteudo do Template2 do usuario
            foreach (byte bt in _template2)
            {
                yield return bt;
            }

        }

        #endregion
    } 
    #endregion
}
