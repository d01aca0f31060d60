/*
 * Writes a time-zone message as three bytes: group 0x0A, command 0x0E, then the utc value.
 */
using System.Collections.Generic;
using System.Collections;

namespace BrimeNo.Framework.Comunicacao.MsgTcp.MsgTcpRep
{
    public class MsgTcpAplicacaoFusoHorario : MsgTcpAplicacaoBase
    {
        private const byte GRP = 0x0A;
        private const byte CMD = 0x0E;
        
       
        private byte _utc;       

       public MsgTcpAplicacaoFusoHorario(byte utc) : base()
        {
            _grp = 0x0A;
            _cmd = 0x0e;
            _tamanhoMsg = 0x03;
            _utc = utc;
        }
      
        public override IEnumerator GetEnumerator()
        { 
                yield return _grp;
                yield return _cmd;
                // The decimal digits of utc are read as hex, so 3 sends 0x03 and 10 sends 0x10;
                // 100 or more overflows a byte and throws.
                yield return byte.Parse(this._utc.ToString(), System.Globalization.NumberStyles.HexNumber);               
        }      
    }
}
