/*
 * Holds one general-configuration message as a flat set of byte fields plus one string, and turns
 * it into a byte sequence for sending. Callers create the object, whose constructor fixes the
 * group byte at 0x03, the command byte at 0x01 and _tamanhoMsg at 127, then fill the public
 * properties, which store values with no checks. GetEnumerator then walks the fields lazily in a
 * fixed order: group, command, the twelve MudAuto bytes, three single settings, ten HorVer bytes,
 * sixteen four-byte AlarmeCfg blocks, four more settings, and finally one byte per character of
 * StrRecibo. The only shared state is the private fields, each read at the moment its byte is
 * yielded.
 */
using System.Collections;
using System.Collections.Generic;

namespace BrimeNo.Framework.Comunicacao
{
    /// <summary>
    /// Each instance is a mutable value holder that nothing here fills from incoming bytes, so data
    /// flows only in through the properties and out through the enumerator; the inherited _grp and
    /// _cmd set in the constructor lead the output.
    /// </summary>
    public class MsgTcpAplicacaoConfigGeral : MsgTcpAplicacaoBase
    {
        private const byte GRP = 3;
        private const byte CMD = 1;

        #region membros

        /// <summary>
        /// Field declaration order matches the enumeration order exactly, so MudAutoEnt1 is yielded
        /// at positions 2 and 3 (counting the group byte as 0) and MudAutoSai1 at 4 and 5.
        /// </summary>
        private byte _mudAutoEnt1Hora;
        private byte _mudAutoEnt1Min;
        private byte _mudAutoSai1Hora;
        private byte _mudAutoSai1Min;
        private byte _mudAutoEnt2Hora;
        private byte _mudAutoEnt2Min;
        private byte _mudAutoSai2Hora;
        private byte _mudAutoSai2Min;
        private byte _mudAutoEntEHora;
        private byte _mudAutoEntEMin;
        private byte _mudAutoSaiEHora;
        private byte _mudAutoSaiEMin;
        /// <summary>
        /// _tecladoCfg, _sobrescreveBilhete and _codEmpresa are single raw bytes at positions 14,
        /// 15 and 16; no bit layout is applied to them here.
        /// </summary>
        private byte _tecladoCfg;
        private byte _sobrescreveBilhete;
        private byte _codEmpresa;
        /// <summary>
        /// The two HorVer groups take five bytes each in the order Dia, Mes, Ano, Hora, Min, at
        /// positions 17 to 21 for Ini and 22 to 26 for Fim. Ano is one byte, so it can only hold 0
        /// to 255, and this class does no conversion from a full year.
        /// </summary>
        private byte _horVerIniDia;
        private byte _horVerIniMes;
        private byte _horVerIniAno;
        private byte _horVerIniHora;
        private byte _horVerIniMin;
        private byte _horVerFimDia;
        private byte _horVerFimMes;
        private byte _horVerFimAno;
        private byte _horVerFimHora;
        private byte _horVerFimMin;
        /// <summary>
        /// Sixteen blocks of four bytes each (Dias, Hora, Min, TipoTempo); block n starts at
        /// position 27 + 4 × (n − 1), so block 1 covers 27 to 30 and block 16 covers 87 to 90.
        /// </summary>
        private byte _alarmeCfg1Dias;
        private byte _alarmeCfg1Hora;
        private byte _alarmeCfg1Min;
        private byte _alarmeCfg1TipoTempo;
        private byte _alarmeCfg2Dias;
        private byte _alarmeCfg2Hora;
        private byte _alarmeCfg2Min;
        private byte _alarmeCfg2TipoTempo;
        private byte _alarmeCfg3Dias;
        private byte _alarmeCfg3Hora;
        private byte _alarmeCfg3Min;
        private byte _alarmeCfg3TipoTempo;
        private byte _alarmeCfg4Dias;
        private byte _alarmeCfg4Hora;
        private byte _alarmeCfg4Min;
        private byte _alarmeCfg4TipoTempo;
        private byte _alarmeCfg5Dias;
        private byte _alarmeCfg5Hora;
        private byte _alarmeCfg5Min;
        private byte _alarmeCfg5TipoTempo;
        private byte _alarmeCfg6Dias;
        private byte _alarmeCfg6Hora;
        private byte _alarmeCfg6Min;
        private byte _alarmeCfg6TipoTempo;
        private byte _alarmeCfg7Dias;
        private byte _alarmeCfg7Hora;
        private byte _alarmeCfg7Min;
        private byte _alarmeCfg7TipoTempo;
        private byte _alarmeCfg8Dias;
        private byte _alarmeCfg8Hora;
        private byte _alarmeCfg8Min;
        private byte _alarmeCfg8TipoTempo;
        private byte _alarmeCfg9Dias;
        private byte _alarmeCfg9Hora;
        private byte _alarmeCfg9Min;
        private byte _alarmeCfg9TipoTempo;
        private byte _alarmeCfg10Dias;
        private byte _alarmeCfg10Hora;
        private byte _alarmeCfg10Min;
        private byte _alarmeCfg10TipoTempo;
        private byte _alarmeCfg11Dias;
        private byte _alarmeCfg11Hora;
        private byte _alarmeCfg11Min;
        private byte _alarmeCfg11TipoTempo;
        private byte _alarmeCfg12Dias;
        private byte _alarmeCfg12Hora;
        private byte _alarmeCfg12Min;
        private byte _alarmeCfg12TipoTempo;
        private byte _alarmeCfg13Dias;
        private byte _alarmeCfg13Hora;
        private byte _alarmeCfg13Min;
        private byte _alarmeCfg13TipoTempo;
        private byte _alarmeCfg14Dias;
        private byte _alarmeCfg14Hora;
        private byte _alarmeCfg14Min;
        private byte _alarmeCfg14TipoTempo;
        private byte _alarmeCfg15Dias;
        private byte _alarmeCfg15Hora;
        private byte _alarmeCfg15Min;
        private byte _alarmeCfg15TipoTempo;
        private byte _alarmeCfg16Dias;
        private byte _alarmeCfg16Hora;
        private byte _alarmeCfg16Min;
        private byte _alarmeCfg16TipoTempo;
        /// <summary>
        /// These four bytes follow the last alarm block at positions 91 to 94 and close the fixed
        /// part of the message: 95 bytes in all, including group and command.
        /// </summary>
        private byte _tempoRele;
        private byte _listaCfg;
        private byte _usuForaListaCfg;
        private byte _reciboCfg;
        /// <summary>
        /// The only variable-length part of the message; it is written last, one byte per char, and
        /// must be non-null by the time enumeration reaches it.
        /// </summary>
        private string _strRecibo;

        #endregion

        /// <summary>
        /// Group and command are fixed for this message type, so they are assigned once here and
        /// not exposed as properties; every configuration field starts at the byte default of 0.
        /// </summary>
        public MsgTcpAplicacaoConfigGeral()
        {
            _grp = 0x03;
            _cmd = 0x01;
            // 127 is set regardless of StrRecibo; since the enumerator's fixed part is 95 bytes,
            // the yielded count equals 127 only when StrRecibo has exactly 32 characters.
            _tamanhoMsg = 127;
        }

        #region propriedades

        /// <summary>
        /// Properties are plain pass-throughs with no range checks: any byte from 0 to 255 is
        /// stored and later sent unchanged, so 99 assigned to MudAutoEnt1Hora reaches the output as
        /// 0x63.
        /// </summary>
        public byte MudAutoEnt1Hora
        {
            get { return _mudAutoEnt1Hora; }
            set { _mudAutoEnt1Hora = value; }
        }

        public byte MudAutoEnt1Min
        {
            get { return _mudAutoEnt1Min; }
            set { _mudAutoEnt1Min = value; }
        }

        public byte MudAutoEnt2Hora
        {
            get { return _mudAutoEnt2Hora; }
            set { _mudAutoEnt2Hora = value; }
        }

        public byte MudAutoEnt2Min
        {
            get { return _mudAutoEnt2Min; }
            set { _mudAutoEnt2Min = value; }
        }

        /// <summary>
        /// The EntE pair is declared here after the 2 pair, but on the wire EntE and SaiE come
        /// third, at positions 10 to 13, after both the 1 and 2 Ent/Sai pairs.
        /// </summary>
        public byte MudAutoEntEHora
        {
            get { return _mudAutoEntEHora; }
            set { _mudAutoEntEHora = value; }
        }

        public byte MudAutoEntEMin
        {
            get { return _mudAutoEntEMin; }
            set { _mudAutoEntEMin = value; }
        }

        /// <summary>
        /// MudAutoSai properties are declared after all the Ent pairs, but on the wire each Sai
        /// pair directly follows its matching Ent pair, e.g. MudAutoSai1Hora is yielded right after
        /// MudAutoEnt1Min; property order has no effect on output.
        /// </summary>
        public byte MudAutoSai1Hora
        {
            get { return _mudAutoSai1Hora; }
            set { _mudAutoSai1Hora = value; }
        }

        public byte MudAutoSai1Min
        {
            get { return _mudAutoSai1Min; }
            set { _mudAutoSai1Min = value; }
        }

        public byte MudAutoSai2Hora
        {
            get { return _mudAutoSai2Hora; }
            set { _mudAutoSai2Hora = value; }
        }

        public byte MudAutoSai2Min
        {
            get { return _mudAutoSai2Min; }
            set { _mudAutoSai2Min = value; }
        }

        public byte MudAutoSaiEHora
        {
            get { return _mudAutoSaiEHora; }
            set { _mudAutoSaiEHora = value; }
        }

        public byte MudAutoSaiEMin
        {
            get { return _mudAutoSaiEMin; }
            set { _mudAutoSaiEMin = value; }
        }

        /// <summary>
        /// TecladoCfg, SobrescreveBilhete and CodEmpresa store whole bytes; any flags packed into
        /// them must be combined by the caller before assignment.
        /// </summary>
        public byte TecladoCfg
        {
            get { return _tecladoCfg; }
            set { _tecladoCfg = value; }
        }

        public byte SobrescreveBilhete
        {
            get { return _sobrescreveBilhete; }
            set { _sobrescreveBilhete = value; }
        }

        public byte CodEmpresa
        {
            get { return _codEmpresa; }
            set { _codEmpresa = value; }
        }

        /// <summary>
        /// HorVerIni and HorVerFim bytes are independent; nothing here checks that Fim comes after
        /// Ini or that the day fits the month, so whatever is assigned is sent as is.
        /// </summary>
        public byte HorVerIniDia
        {
            get { return _horVerIniDia; }
            set { _horVerIniDia = value; }
        }

        public byte HorVerIniMes
        {
            get { return _horVerIniMes; }
            set { _horVerIniMes = value; }
        }

        public byte HorVerIniAno
        {
            get { return _horVerIniAno; }
            set { _horVerIniAno = value; }
        }

        public byte HorVerIniHora
        {
            get { return _horVerIniHora; }
            set { _horVerIniHora = value; }
        }

        public byte HorVerIniMin
        {
            get { return _horVerIniMin; }
            set { _horVerIniMin = value; }
        }

        public byte HorVerFimDia
        {
            get { return _horVerFimDia; }
            set { _horVerFimDia = value; }
        }

        public byte HorVerFimMes
        {
            get { return _horVerFimMes; }
            set { _horVerFimMes = value; }
        }

        public byte HorVerFimAno
        {
            get { return _horVerFimAno; }
            set { _horVerFimAno = value; }
        }

        public byte HorVerFimHora
        {
            get { return _horVerFimHora; }
            set { _horVerFimHora = value; }
        }

        public byte HorVerFimMin
        {
            get { return _horVerFimMin; }
            set { _horVerFimMin = value; }
        }

        /// <summary>
        /// Each AlarmeCfgN group of four properties maps to one four-byte block; blocks left unset
        /// keep their default of 0 and those zeros are still sent.
        /// </summary>
        public byte AlarmeCfg1Dias
        {
            get { return _alarmeCfg1Dias; }
            set { _alarmeCfg1Dias = value; }
        }

        public byte AlarmeCfg1Hora
        {
            get { return _alarmeCfg1Hora; }
            set { _alarmeCfg1Hora = value; }
        }

        public byte AlarmeCfg1Min
        {
            get { return _alarmeCfg1Min; }
            set { _alarmeCfg1Min = value; }
        }

        public byte AlarmeCfg1TipoTempo
        {
            get { return _alarmeCfg1TipoTempo; }
            set { _alarmeCfg1TipoTempo = value; }
        }

        public byte AlarmeCfg2Dias
        {
            get { return _alarmeCfg2Dias; }
            set { _alarmeCfg2Dias = value; }
        }

        public byte AlarmeCfg2Hora
        {
            get { return _alarmeCfg2Hora; }
            set { _alarmeCfg2Hora = value; }
        }

        public byte AlarmeCfg2Min
        {
            get { return _alarmeCfg2Min; }
            set { _alarmeCfg2Min = value; }
        }

        public byte AlarmeCfg2TipoTempo
        {
            get { return _alarmeCfg2TipoTempo; }
            set { _alarmeCfg2TipoTempo = value; }
        }

        public byte AlarmeCfg3Dias
        {
            get { return _alarmeCfg3Dias; }
            set { _alarmeCfg3Dias = value; }
        }

        public byte AlarmeCfg3Hora
        {
            get { return _alarmeCfg3Hora; }
            set { _alarmeCfg3Hora = value; }
        }

        public byte AlarmeCfg3Min
        {
            get { return _alarmeCfg3Min; }
            set { _alarmeCfg3Min = value; }
        }

        public byte AlarmeCfg3TipoTempo
        {
            get { return _alarmeCfg3TipoTempo; }
            set { _alarmeCfg3TipoTempo = value; }
        }

        public byte AlarmeCfg4Dias
        {
            get { return _alarmeCfg4Dias; }
            set { _alarmeCfg4Dias = value; }
        }

        public byte AlarmeCfg4Hora
        {
            get { return _alarmeCfg4Hora; }
            set { _alarmeCfg4Hora = value; }
        }

        public byte AlarmeCfg4Min
        {
            get { return _alarmeCfg4Min; }
            set { _alarmeCfg4Min = value; }
        }

        public byte AlarmeCfg4TipoTempo
        {
            get { return _alarmeCfg4TipoTempo; }
            set { _alarmeCfg4TipoTempo = value; }
        }

        public byte AlarmeCfg5Dias
        {
            get { return _alarmeCfg5Dias; }
            set { _alarmeCfg5Dias = value; }
        }

        public byte AlarmeCfg5Hora
        {
            get { return _alarmeCfg5Hora; }
            set { _alarmeCfg5Hora = value; }
        }

        public byte AlarmeCfg5Min
        {
            get { return _alarmeCfg5Min; }
            set { _alarmeCfg5Min = value; }
        }

        public byte AlarmeCfg5TipoTempo
        {
            get { return _alarmeCfg5TipoTempo; }
            set { _alarmeCfg5TipoTempo = value; }
        }

        public byte AlarmeCfg6Dias
        {
            get { return _alarmeCfg6Dias; }
            set { _alarmeCfg6Dias = value; }
        }

        public byte AlarmeCfg6Hora
        {
            get { return _alarmeCfg6Hora; }
            set { _alarmeCfg6Hora = value; }
        }

        public byte AlarmeCfg6Min
        {
            get { return _alarmeCfg6Min; }
            set { _alarmeCfg6Min = value; }
        }

        public byte AlarmeCfg6TipoTempo
        {
            get { return _alarmeCfg6TipoTempo; }
            set { _alarmeCfg6TipoTempo = value; }
        }

        public byte AlarmeCfg7Dias
        {
            get { return _alarmeCfg7Dias; }
            set { _alarmeCfg7Dias = value; }
        }

        public byte AlarmeCfg7Hora
        {
            get { return _alarmeCfg7Hora; }
            set { _alarmeCfg7Hora = value; }
        }

        public byte AlarmeCfg7Min
        {
            get { return _alarmeCfg7Min; }
            set { _alarmeCfg7Min = value; }
        }

        public byte AlarmeCfg7TipoTempo
        {
            get { return _alarmeCfg7TipoTempo; }
            set { _alarmeCfg7TipoTempo = value; }
        }

        public byte AlarmeCfg8Dias
        {
            get { return _alarmeCfg8Dias; }
            set { _alarmeCfg8Dias = value; }
        }

        public byte AlarmeCfg8Hora
        {
            get { return _alarmeCfg8Hora; }
            set { _alarmeCfg8Hora = value; }
        }

        public byte AlarmeCfg8Min
        {
            get { return _alarmeCfg8Min; }
            set { _alarmeCfg8Min = value; }
        }

        public byte AlarmeCfg8TipoTempo
        {
            get { return _alarmeCfg8TipoTempo; }
            set { _alarmeCfg8TipoTempo = value; }
        }

        public byte AlarmeCfg9Dias
        {
            get { return _alarmeCfg9Dias; }
            set { _alarmeCfg9Dias = value; }
        }

        public byte AlarmeCfg9Hora
        {
            get { return _alarmeCfg9Hora; }
            set { _alarmeCfg9Hora = value; }
        }

        public byte AlarmeCfg9Min
        {
            get { return _alarmeCfg9Min; }
            set { _alarmeCfg9Min = value; }
        }

        public byte AlarmeCfg9TipoTempo
        {
            get { return _alarmeCfg9TipoTempo; }
            set { _alarmeCfg9TipoTempo = value; }
        }

        public byte AlarmeCfg10Dias
        {
            get { return _alarmeCfg10Dias; }
            set { _alarmeCfg10Dias = value; }
        }

        public byte AlarmeCfg10Hora
        {
            get { return _alarmeCfg10Hora; }
            set { _alarmeCfg10Hora = value; }
        }

        public byte AlarmeCfg10Min
        {
            get { return _alarmeCfg10Min; }
            set { _alarmeCfg10Min = value; }
        }

        public byte AlarmeCfg10TipoTempo
        {
            get { return _alarmeCfg10TipoTempo; }
            set { _alarmeCfg10TipoTempo = value; }
        }

        public byte AlarmeCfg11Dias
        {
            get { return _alarmeCfg11Dias; }
            set { _alarmeCfg11Dias = value; }
        }

        public byte AlarmeCfg11Hora
        {
            get { return _alarmeCfg11Hora; }
            set { _alarmeCfg11Hora = value; }
        }

        public byte AlarmeCfg11Min
        {
            get { return _alarmeCfg11Min; }
            set { _alarmeCfg11Min = value; }
        }

        public byte AlarmeCfg11TipoTempo
        {
            get { return _alarmeCfg11TipoTempo; }
            set { _alarmeCfg11TipoTempo = value; }
        }

        public byte AlarmeCfg12Dias
        {
            get { return _alarmeCfg12Dias; }
            set { _alarmeCfg12Dias = value; }
        }

        public byte AlarmeCfg12Hora
        {
            get { return _alarmeCfg12Hora; }
            set { _alarmeCfg12Hora = value; }
        }

        public byte AlarmeCfg12Min
        {
            get { return _alarmeCfg12Min; }
            set { _alarmeCfg12Min = value; }
        }

        public byte AlarmeCfg12TipoTempo
        {
            get { return _alarmeCfg12TipoTempo; }
            set { _alarmeCfg12TipoTempo = value; }
        }

        public byte AlarmeCfg13Dias
        {
            get { return _alarmeCfg13Dias; }
            set { _alarmeCfg13Dias = value; }
        }

        public byte AlarmeCfg13Hora
        {
            get { return _alarmeCfg13Hora; }
            set { _alarmeCfg13Hora = value; }
        }

        public byte AlarmeCfg13Min
        {
            get { return _alarmeCfg13Min; }
            set { _alarmeCfg13Min = value; }
        }

        public byte AlarmeCfg13TipoTempo
        {
            get { return _alarmeCfg13TipoTempo; }
            set { _alarmeCfg13TipoTempo = value; }
        }

        public byte AlarmeCfg14Dias
        {
            get { return _alarmeCfg14Dias; }
            set { _alarmeCfg14Dias = value; }
        }

        public byte AlarmeCfg14Hora
        {
            get { return _alarmeCfg14Hora; }
            set { _alarmeCfg14Hora = value; }
        }

        public byte AlarmeCfg14Min
        {
            get { return _alarmeCfg14Min; }
            set { _alarmeCfg14Min = value; }
        }

        public byte AlarmeCfg14TipoTempo
        {
            get { return _alarmeCfg14TipoTempo; }
            set { _alarmeCfg14TipoTempo = value; }
        }

        public byte AlarmeCfg15Dias
        {
            get { return _alarmeCfg15Dias; }
            set { _alarmeCfg15Dias = value; }
        }

        public byte AlarmeCfg15Hora
        {
            get { return _alarmeCfg15Hora; }
            set { _alarmeCfg15Hora = value; }
        }

        public byte AlarmeCfg15Min
        {
            get { return _alarmeCfg15Min; }
            set { _alarmeCfg15Min = value; }
        }

        public byte AlarmeCfg15TipoTempo
        {
            get { return _alarmeCfg15TipoTempo; }
            set { _alarmeCfg15TipoTempo = value; }
        }

        /// <summary>
        /// AlarmeCfg16 is the last block; blocks are separate fields, not an array, so adding one
        /// means adding four fields, four properties and four yields, which also shifts every later
        /// byte by four.
        /// </summary>
        public byte AlarmeCfg16Dias
        {
            get { return _alarmeCfg16Dias; }
            set { _alarmeCfg16Dias = value; }
        }

        public byte AlarmeCfg16Hora
        {
            get { return _alarmeCfg16Hora; }
            set { _alarmeCfg16Hora = value; }
        }

        public byte AlarmeCfg16Min
        {
            get { return _alarmeCfg16Min; }
            set { _alarmeCfg16Min = value; }
        }

        public byte AlarmeCfg16TipoTempo
        {
            get { return _alarmeCfg16TipoTempo; }
            set { _alarmeCfg16TipoTempo = value; }
        }

        /// <summary>
        /// TempoRele, ListaCfg, UsuForaListaCfg and ReciboCfg are the last fixed bytes, yielded at
        /// positions 91 to 94 just before the string.
        /// </summary>
        public byte TempoRele
        {
            get { return _tempoRele; }
            set { _tempoRele = value; }
        }
        
        public byte ListaCfg
        {
            get { return _listaCfg; }
            set { _listaCfg = value; }
        }

        public byte UsuForaListaCfg
        {
            get { return _usuForaListaCfg; }
            set { _usuForaListaCfg = value; }
        }

        public byte ReciboCfg
        {
            get { return _reciboCfg; }
            set { _reciboCfg = value; }
        }

        /// <summary>
        /// The backing field starts as null, so StrRecibo must be assigned before enumerating; an
        /// empty string is allowed and adds no bytes, leaving 95 in total.
        /// </summary>
        public string StrRecibo
        {
            get { return _strRecibo; }
            set { _strRecibo = value; }
        }

        #endregion

        #region overrides

        /// <summary>
        /// The iterator is lazy: nothing is read until MoveNext is called, and each field is read
        /// when its yield is reached, so assigning a property while a consumer is midway through
        /// changes only bytes not yet produced. Items come out as boxed objects through the
        /// non-generic IEnumerator, so consumers must unbox each one to its field type (byte for
        /// every field declared here). Each call to GetEnumerator starts a fresh pass from the
        /// group byte.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            // Group then command head the sequence at positions 0 and 1, ahead of any
            // configuration data.
            yield return this._grp;
            yield return this._cmd;
            
            // From here the order is the field declaration order; inserting, removing or
            // reordering a yield shifts every later byte, including the start of the string at
            // position 95.
            yield return this._mudAutoEnt1Hora;
            yield return this._mudAutoEnt1Min;
            yield return this._mudAutoSai1Hora;
            yield return this._mudAutoSai1Min;
            yield return this._mudAutoEnt2Hora;
            yield return this._mudAutoEnt2Min;
            yield return this._mudAutoSai2Hora;
            yield return this._mudAutoSai2Min;
            yield return this._mudAutoEntEHora;
            yield return this._mudAutoEntEMin;
            yield return this._mudAutoSaiEHora;
            yield return this._mudAutoSaiEMin;
            // Three single-byte settings at positions 14 to 16, between the MudAuto bytes and the
            // HorVer dates.
            yield return this._tecladoCfg;
            yield return this._sobrescreveBilhete;
            yield return this._codEmpresa;
            // Ini date then Fim date, each as Dia, Mes, Ano, Hora, Min.
            yield return this._horVerIniDia;
            yield return this._horVerIniMes;
            yield return this._horVerIniAno;
            yield return this._horVerIniHora;
            yield return this._horVerIniMin;
            yield return this._horVerFimDia;
            yield return this._horVerFimMes;
            yield return this._horVerFimAno;
            yield return this._horVerFimHora;
            yield return this._horVerFimMin;
            // Alarm blocks 1 to 16 in ascending order, four bytes each, covering positions 27 to
            // 90.
            yield return this._alarmeCfg1Dias;
            yield return this._alarmeCfg1Hora;
            yield return this._alarmeCfg1Min;
            yield return this._alarmeCfg1TipoTempo;
            yield return this._alarmeCfg2Dias;
            yield return this._alarmeCfg2Hora;
            yield return this._alarmeCfg2Min;
            yield return this._alarmeCfg2TipoTempo;
            yield return this._alarmeCfg3Dias;
            yield return this._alarmeCfg3Hora;
            yield return this._alarmeCfg3Min;
            yield return this._alarmeCfg3TipoTempo;
            yield return this._alarmeCfg4Dias;
            yield return this._alarmeCfg4Hora;
            yield return this._alarmeCfg4Min;
            yield return this._alarmeCfg4TipoTempo;
            yield return this._alarmeCfg5Dias;
            yield return this._alarmeCfg5Hora;
            yield return this._alarmeCfg5Min;
            yield return this._alarmeCfg5TipoTempo;
            yield return this._alarmeCfg6Dias;
            yield return this._alarmeCfg6Hora;
            yield return this._alarmeCfg6Min;
            yield return this._alarmeCfg6TipoTempo;
            yield return this._alarmeCfg7Dias;
            yield return this._alarmeCfg7Hora;
            yield return this._alarmeCfg7Min;
            yield return this._alarmeCfg7TipoTempo;
            yield return this._alarmeCfg8Dias;
            yield return this._alarmeCfg8Hora;
            yield return this._alarmeCfg8Min;
            yield return this._alarmeCfg8TipoTempo;
            yield return this._alarmeCfg9Dias;
            yield return this._alarmeCfg9Hora;
            yield return this._alarmeCfg9Min;
            yield return this._alarmeCfg9TipoTempo;
            yield return this._alarmeCfg10Dias;
            yield return this._alarmeCfg10Hora;
            yield return this._alarmeCfg10Min;
            yield return this._alarmeCfg10TipoTempo;
            yield return this._alarmeCfg11Dias;
            yield return this._alarmeCfg11Hora;
            yield return this._alarmeCfg11Min;
            yield return this._alarmeCfg11TipoTempo;
            yield return this._alarmeCfg12Dias;
            yield return this._alarmeCfg12Hora;
            yield return this._alarmeCfg12Min;
            yield return this._alarmeCfg12TipoTempo;
            yield return this._alarmeCfg13Dias;
            yield return this._alarmeCfg13Hora;
            yield return this._alarmeCfg13Min;
            yield return this._alarmeCfg13TipoTempo;
            yield return this._alarmeCfg14Dias;
            yield return this._alarmeCfg14Hora;
            yield return this._alarmeCfg14Min;
            yield return this._alarmeCfg14TipoTempo;
            yield return this._alarmeCfg15Dias;
            yield return this._alarmeCfg15Hora;
            yield return this._alarmeCfg15Min;
            yield return this._alarmeCfg15TipoTempo;
            yield return this._alarmeCfg16Dias;
            yield return this._alarmeCfg16Hora;
            yield return this._alarmeCfg16Min;
            yield return this._alarmeCfg16TipoTempo;
            // Last four fixed bytes, at positions 91 to 94.
            yield return this._tempoRele;
            yield return this._listaCfg;
            yield return this._usuForaListaCfg;
            yield return this._reciboCfg;
            // Each char is a UTF-16 code unit, and the explicit cast in an unchecked context (the
            // C# default) keeps only its low 8 bits: 'A' (U+0041) gives 0x41, 'é' (U+00E9) gives
            // 0xE9 and '€' (U+20AC) gives 0xAC. No length byte or terminator is added, so the
            // string simply runs to the end of the sequence; a 10-character string makes 105 bytes
            // and a 32-character one makes 127. If _strRecibo is null, the foreach throws
            // NullReferenceException after the 95 fixed bytes have already been yielded.
            foreach (char c in this._strRecibo) yield return (byte)c;
        }

        #endregion
    }
}
