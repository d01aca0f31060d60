/*
 * Describes a Rep+ request for one packet of users with large biometric templates. It is
 * serialized as group, command, reader and packet number, followed by any DummyBytes. The declared
 * length is 4, so only an empty DummyBytes keeps the enumerated bytes within the space Envelope
 * reserves.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Classe que define a solicitação do pacote de usuários que possuem a digital
    /// grande
    /// </summary>
    public class MsgTcpAplicacaoSolicitaPacoteUsuarioBio1_4K_GrandeRepPlus : MsgTcpAplicacaoBase
    {
        private const byte CMD = 0x0A;

        private byte _grupo;

        private byte _leitor;

        private byte _numPac;

        private byte[] dummyBytes;

        public byte Grupo
        {
            get { return _grupo; }
            set { _grupo = value; }
        }     

        public byte NumPac
        {
            get { return _numPac; }
            set { _numPac = value; }
        }

        public byte Leitor
        {
            get { return _leitor; }
            set { _leitor = value; }
        }

        public byte[] DummyBytes
        {
            get { return dummyBytes; }
            set { dummyBytes = value; }
        }

        public MsgTcpAplicacaoSolicitaPacoteUsuarioBio1_4K_GrandeRepPlus()
        {
            // _grupo is still 0 here, so _grp is 0; the enumerator emits _grupo, so the group
            // actually sent is whatever Grupo holds when the message is enumerated.
            _grp = _grupo;
            _cmd = CMD;
            dummyBytes = new byte[0];
            _tamanhoMsg = 4;
        }
        
        public override System.Collections.IEnumerator GetEnumerator()
        {
            yield return _grupo;
            yield return _cmd;
            yield return _leitor;
            yield return _numPac;

            byte _temp;
            for (int i = 0; i < dummyBytes.Length; i++)
            {
                _temp = dummyBytes[i];  
                yield return _temp; 
            }
        }
    }
}
