/*
 * Builds the equipment-type message. The constructor sets group 100 and command 1, and enumeration
 * yields those two bytes followed by the single type byte, which makes up the three bytes declared
 * as the message size.
 */
namespace BrimeNo.Framework.Comunicacao
{
    using System.Collections;

    public class MsgTcpAplicacaoEnviarTipoEquipamento : MsgTcpAplicacaoBase
    {
        private byte _tipo;
        private const byte GRP = 100;
        private const byte CMD = 1;

        public MsgTcpAplicacaoEnviarTipoEquipamento() : base()
        {
            base._grp = 100;
            base._cmd = 1;
            base._tamanhoMsg = 3;
        }

        public override IEnumerator GetEnumerator()
        {
            yield return base._grp;
            yield return base._cmd;
            // This is zero when Tipo is never set.
            yield return this._tipo;
        }

        public byte Tipo
        {
            get
            {
                return this._tipo;
            }
            set
            {
                this._tipo = value;
            }
        }
    }
}
