/*
 * Parses a device reply listing biometric user identifiers into header fields and a list of
 * UsuarioBio objects. The array constructor reads single-byte fields and two 16-bit counts from
 * fixed offsets, then splits the rest into one identifier per registered user. The parameterless
 * constructor starts an empty list that Add fills. LstUsuariosBio returns that same list object,
 * so entries added by either constructor or by Add all appear in it.
 */
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoRespostaPacoteUsuarioBio : AbstractMsgTcpResposta
    {
        private byte _grp;
        private byte _cmd;
        private byte _resultado;
        private byte _leitor;
        private byte _numPac;
        private byte _totPac;
        private ushort _numUsrCad;
        private ushort _idSize;
        private List<UsuarioBio> _lstUsuarioBio;

        public MsgTcpAplicacaoRespostaPacoteUsuarioBio()
        {
            _lstUsuarioBio = new List<UsuarioBio>();
        }
        public MsgTcpAplicacaoRespostaPacoteUsuarioBio(byte[] array)
        {
            _lstUsuarioBio = new List<UsuarioBio>();
            // Bytes 0 and 1 are not read here, so Grp and Cmd remain zero after this constructor
            // unless they are set later.
            Resultado = array[2];
            Leitor = array[3];
            NumPac = array[4];
            TotPac = array[5];
            NumUsrCad = retornaUShort(array, 6);            
            IdSize = retornaUShort(array, 8);
           
            // The header fields occupy bytes 0 to 9, and those ten bytes go to DeslocaArrayBytes
            // before any user identifier is read.
            DeslocaArrayBytes(ref array, 10);

            // One IdSize-byte slice is taken per user: with NumUsrCad 3 and IdSize 4 the loop
            // reads 12 bytes after the header, 22 bytes in all.
            for (int i = 0; i < NumUsrCad; i++)
            {
                UsuarioBio usuarioBio = new UsuarioBio();

                byte[] arrayIdUsuario = DeslocaArrayBytes(ref array, IdSize);
                usuarioBio.IdBiometria = ConverterHexaNumeroCartao(arrayIdUsuario).ToString();

                LstUsuariosBio.Add(usuarioBio);
            }
        }
        public byte Grp
        {
            get { return _grp; }
            set { _grp = value; }
        }

        public byte Cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        public byte Resultado
        {
            get { return _resultado; }
            set { _resultado = value; }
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

        public byte TotPac
        {
            get { return _totPac; }
            set { _totPac = value; }
        }

        public ushort NumUsrCad
        {
            get { return _numUsrCad; }
            set { _numUsrCad = value; }
        }

        public ushort IdSize
        {
            get { return _idSize; }
            set { _idSize = value; }
        }

        public List<UsuarioBio> LstUsuariosBio
        {
            get { return _lstUsuarioBio; }
        }

        public void Add(UsuarioBio usuarioBio)
        {
            _lstUsuarioBio.Add(usuarioBio);
        }


    }
}
