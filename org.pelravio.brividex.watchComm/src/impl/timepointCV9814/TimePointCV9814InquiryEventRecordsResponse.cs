/*
 * Parses a CV9814 reply listing event records. The first byte is skipped, and a BCD count says how
 * many records follow. Each record is decoded into an NSR, a marking date and time, a PIS and an
 * event type, then appended to EventRecords in arrival order.
 */
using System;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.timepointCV9814
{
    class TimePointCV9814InquiryEventRecordsResponse : AbstractMessage
    {

        private List<TimePointCV9814EventRecords> _eventRecords = new List<TimePointCV9814EventRecords>();

        public List<TimePointCV9814EventRecords> EventRecords
        {
            get { return _eventRecords; }
        }

        internal TimePointCV9814InquiryEventRecordsResponse(byte[] data, WatchProtocolType protocolType)
        {
            byte[] arrayByte = new byte[5];
            int daySemana;
            int mes;
            int ano;
            int hora;
            int minuto;
            String nsr;
            byte[] pis;
            int index = 0;
            // Byte 1 holds the record count as a single BCD byte.
            int i = 1; // descartando o byte de defeitos

            uint big = Util.BCDtoInt32(new byte[]{data[i++]});

            Int32 quantEventRecords = Int32.Parse(big.ToString());
            // Each record takes 18 bytes: 5 for the NSR, 6 for the date and time, 6 for the PIS
            // and 1 for the type. A reply with n records therefore needs at least 2 + 18n bytes.
            for (; index < quantEventRecords; index++)
            {
                #region NSR
                // The NSR comes in five bytes, stored reversed into arrayByte, and is kept as 10
                // zero-padded digits.
                arrayByte[4] = data[i++];
                arrayByte[3] = data[i++];
                arrayByte[2] = data[i++];
                arrayByte[1] = data[i++];
                arrayByte[0] = data[i++];

                ulong high = Util.BCDtoInt64(arrayByte);
                nsr = high.ToString().PadLeft(10, char.Parse("0"));
                #endregion

                TimePointCV9814EventRecords eventRecord = new TimePointCV9814EventRecords();
                eventRecord.NSR = nsr;

                #region DateTimeMarkingPoint
                big = Util.BCDtoInt32(new byte[]{data[i++]});

                daySemana = Int32.Parse(big.ToString());
                big = Util.BCDtoInt32(new byte[]{data[i++]});

                mes = Int32.Parse(big.ToString());
                // The year takes two bytes that are swapped. With i at p, the array becomes
                // {data[p+1], data[p]}, and the increment after it leaves i at p+2.
                i++;
                big = Util.BCDtoInt32(new byte[]{data[i--], data[i++]});

                ano = Int32.Parse(big.ToString());
                i++;
                big = Util.BCDtoInt32(new byte[]{data[i++]});

                hora = Int32.Parse(big.ToString());
                minuto = Int32.Parse(Util.BCDtoInt32(new byte[]{data[i++]}).ToString());

                // Seconds are fixed at 0. An out-of-range day, month, hour or minute makes the
                // DateTime constructor throw.
                eventRecord.DateTimeMarkingPoint = new DateTime(ano, mes, daySemana, hora, minuto, 0);
                #endregion

                #region Pis
                pis = new byte[6];

                pis[5] = data[i++];
                pis[4] = data[i++];
                pis[3] = data[i++];
                pis[2] = data[i++];
                pis[1] = data[i++];
                pis[0] = data[i++];

                // The six PIS bytes are reversed, converted and zero-padded to 12 digits.
                eventRecord.Pis = (Util.BCDtoInt64(pis).ToString()).PadLeft(12, char.Parse("0"));
                #endregion

                // The last byte of each record is cast straight to the event type enum.
                eventRecord.EventRecordType = (TipoPointCV9814EventRecordType)data[i++];
                _eventRecords.Add(eventRecord);
            }
        }

        public override byte[] GetData()
        {
            throw new NotImplementedException();
        }

        public override int GetSize()
        {
            throw new NotImplementedException();
        }
    }

}
