/*
 * Builds the fixed 8-byte message of group 0x03, command 0x02 that carries a date and time:
 * callers set the six properties, then enumerate the message to get group, command, day, month,
 * year, hour, minute and second in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    public class MsgTcpAplicacaoRelogio : MsgTcpAplicacaoBase
    {
            private const Byte GRP = 0x03;
            private const Byte CMD = 0x02;            
            
            /// <summary>
            /// Each part is one byte defaulting to 0, so the year only ranges over 0 to 255; no
            /// setter checks ranges, so a value such as month 13 is sent as given.
            /// </summary>
            private Byte _dia;
            private Byte _mes;
            private Byte _ano;
            private Byte _hora;
            private Byte _minuto;
            private Byte _segundo;

            public MsgTcpAplicacaoRelogio()
            {
                _grp = GRP;
                _cmd = CMD;
                // 8 is the group and command bytes plus the six date-time bytes that GetEnumerator
                // yields.
                _tamanhoMsg = 8;
            }

            public byte Dia
            {
                get
                {
                    return _dia;
                }
                set
                {
                    _dia = value;
                }
            }

            public byte Mes
            {
                get
                {
                    return _mes;
                }
                set
                {
                    _mes = value;
                }
            }

            public byte Ano
            {
                get
                {
                    return _ano;
                }
                set
                {
                    _ano = value;
                }
            }

            public byte Hora
            {
                get
                {
                    return _hora;
                }
                set
                {
                    _hora = value;
                }
            }

            public byte Minuto
            {
                get
                {
                    return _minuto;
                }
                set
                {
                    _minuto = value;
                }
            }

            public byte Segundo
            {
                get
                {
                    return _segundo;
                }
                set
                {
                    _segundo = value;
                }
            }

            public override IEnumerator GetEnumerator()
            {
                // Each property byte is yielded exactly as assigned, with no conversion.
                yield return _grp;
                yield return _cmd;
                yield return _dia;
                yield return _mes;
                yield return _ano;
                yield return _hora;
                yield return _minuto;
                yield return _segundo;
            }
    }
}
