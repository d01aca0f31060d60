/*
 * Builds a message of group 0x04, command 0x07 that carries a batch of up to 400 two-byte PIS
 * position entries. Callers add entries with AddPosPis, which also counts them into RegMsg, and
 * fill the total and batch index with setRegTotal and setIndex. GetEnumerator then yields an
 * 8-byte header followed by each entry's bytes in list order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTCPAplicacaoPosPISEmpregados : MsgTcpAplicacaoBase
    {
        #region Constants

        private const Byte GRP = 0x04;
        private const Byte CMD = 0x07;
        
        #endregion


        #region Fields
            private Byte[] _reg_total;
            private Byte[] _reg_msg;
            private Byte[] _index;
            private List<PosPis> _lstPosPis;

        #endregion

        #region Properties

        public byte[] RegTotal { get { return _reg_total; } }
        public byte[] RegMsg { get { return _reg_msg; } }
        public byte[] Index { get { return _index; } }

        public List<PosPis> lstPosPis
        {
            get { return _lstPosPis; }
            set { _lstPosPis = value; }
        }
       
        #endregion

        #region Constructors

        public MsgTCPAplicacaoPosPISEmpregados()
        {
            InitPosPISEmpregados();
        }

        // Formação da mensagem para envio de Posição Pis 
        public void InitPosPISEmpregados()
        {
            // Public, so calling it again discards all entries and zeroes the counter, total and
            // index.
            _lstPosPis = new List<PosPis>();
            _reg_msg = new byte[2];
            _reg_total = new byte[2];
            _index = new byte[2];

            _grp = GRP;
            _cmd = CMD;
            // 808 is the 8 header bytes plus 400 entries of 2 bytes, the most AddPosPis accepts;
            // fewer entries yield fewer bytes.
            _tamanhoMsg = 808;
        }

        #endregion

        public override IEnumerator GetEnumerator()
        {
            yield return _grp;
            yield return _cmd;
            // Index 1 goes first, so on a little-endian machine each counter is sent high byte
            // first: a total of 300 (0x012C) goes out as 0x01, 0x2C.
            yield return _reg_total[1];
            yield return _reg_total[0];
            yield return _reg_msg[1];
            yield return _reg_msg[0];
            yield return _index[1];
            yield return _index[0];
            foreach (PosPis posPis in _lstPosPis)
            {
                foreach (byte posicaoRegistro in posPis.POSPIS)
                {
                    yield return posicaoRegistro;
                }
            }
        }




        #region Metodos

        public bool AddPosPis(PosPis posPis)
        {
            bool rtn = false;

            // A 401st entry is refused with false, leaving the list and counter untouched.
            if (_lstPosPis.Count < 400)
            {
                _lstPosPis.Add(posPis);
                // The count is kept only as bytes, so it is decoded, incremented and re-encoded;
                // assigning a new list through lstPosPis does not change it.
                UInt16 total_reg_msg = BitConverter.ToUInt16(_reg_msg, 0);
                total_reg_msg++;
                _reg_msg = BitConverter.GetBytes(total_reg_msg);

                rtn = true;

            }

            return rtn;
        }

        public void setRegTotal(int totalRegistros)
        {
            // The cast keeps only the low 16 bits, so 70000 becomes 4464.
            _reg_total = BitConverter.GetBytes((UInt16)totalRegistros);
        }

        public void setIndex(Int32 indice)
        {
            _index = BitConverter.GetBytes((UInt16)indice);
        }

        public Int32 getRegMsg()
        {
            try
            {
                return BitConverter.ToInt16(_reg_msg, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        #endregion

        public class PosPis
        {
            #region Fields

            private Byte[] _posPis;

            #endregion

            #region Properties

            public Byte[] POSPIS
            {
                get { return _posPis; }
                set { _posPis = value; }
            }
            #endregion

            #region Constructors

            public PosPis()
            {
                InitPosPis();
            }

            public PosPis(Int16 posPis)
            {
                InitPosPis();
                _posPis = BitConverter.GetBytes(posPis);
                // Reversed so the entry is high byte first on a little-endian machine, like the
                // header: 258 becomes 0x01, 0x02.
                Array.Reverse(_posPis);
            }

            // Forma o array de bytes na posição pis
            private void InitPosPis() 
            {
                _posPis = new byte[2];
            }
            #endregion

        }
    }
}
