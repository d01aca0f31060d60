/*
 * Builds a ten-byte configuration request for a biometric reader. The caller sets each setting
 * property, and GetEnumerator yields group, command, reader and the seven setting bytes in fixed
 * order, matching TamanhoMsg of 10. Group and command default to 0x15 and 0x01 but can be
 * overwritten through their setters.
 */
using System.Collections;
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    public  class MsgTcpAplicacaoConfigBioSagem : MsgTcpAplicacaoBase
    {
        
        
        private byte leitor;
        private byte segIdent;
        private byte segVerif;
        private byte filtro;
        private byte advancedMadchine;
        private byte timeOut;
        private byte dedoDuplicado;
        /// <summary>
        /// These defaults are used unless Grupo or Comando is set before enumeration, since the
        /// constructor does not change them.
        /// </summary>
        private byte grupo = 0x15;
        private byte comando = 0x01;

        public byte Grupo
        {
            get { return grupo; }
            set { grupo = value; }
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
       

        public byte SegIdent
        {
            get { return segIdent; }
            set { segIdent = value; }
        }
       

        public byte SegVerif
        {
            get { return segVerif; }
            set { segVerif = value; }
        }
       
       

        public byte Filtro
        {
            get { return filtro; }
            set { filtro = value; }
        }
       
       
        public byte AdvancedMadchine
        {
            get { return advancedMadchine; }
            set { advancedMadchine = value; }
        }
       
       

        public byte TimeOut
        {
            get { return timeOut; }
            set { timeOut = value; }
        }
       

        public byte DedoDuplicado
        {
            get { return dedoDuplicado; }
            set { dedoDuplicado = value; }
        }

        /// <summary>
        /// FFD is the last byte sent and is 0 unless assigned.
        /// </summary>
        public byte FFD { get; set; }
       

        public MsgTcpAplicacaoConfigBioSagem() {
            // Ten matches the bytes yielded below: group, command, reader and seven settings.
            TamanhoMsg = 10;
        }

        public override System.Collections.IEnumerator GetEnumerator() {
            yield return grupo;

            //Comando
            yield return comando;

            //Leitor
            yield return leitor;

            // Setting bytes are yielded raw with no range check, so any byte value is sent as
            // given.
            yield return segIdent;
            yield return segVerif;
            yield return filtro;
            yield return advancedMadchine;
            yield return timeOut;
            yield return dedoDuplicado;
            yield return FFD;
        }
         
    }

}
