/*
 * Decodes a device byte buffer into a pair of start and end dates for the HorVerao period,
 * alongside two plain configuration ids. The byte constructor reads ten bytes, five per date (day,
 * month, two-digit year, hour, minute), and parses each as day/month/year text. The parameterless
 * constructor leaves every field at its default.
 */
using System;
using System.Globalization;

namespace BrimeNo.GerenciadorRep.Bi.Entidade
{
    public class Relogio
    {
        private int _configuracaoId;
        private int _configuracaoHorarioVeraoId;
        private DateTime _inicioHorVerao;
        private DateTime _fimHorVerao;

        public Relogio()
        {

        }

        public Relogio(byte[] dados)
        {

            // Takes exactly ten bytes starting at offset 2, so Array.Copy throws if dados holds
            // fewer than twelve bytes.
            byte[] i = new byte[10];

            Array.Copy(dados, 2, i, 0, i.Length);

            // A zero first byte skips decoding and leaves both dates at DateTime.MinValue.
            if (i[0] != 0)
            {
                // Each byte's hex digits are used as decimal text, so bytes 0x15, 0x10, 0x23
                // produce "15/10/2023".
                string data1 = i[0].ToString("X").PadLeft(2, '0') + "/";
                data1 += i[1].ToString("X").PadLeft(2, '0') + "/";
                data1 += "20" + i[2].ToString("X").PadLeft(2, '0');
                data1 += " ";
                data1 += i[3].ToString("X").PadLeft(2, '0') + ":";
                data1 += i[4].ToString("X").PadLeft(2, '0');

                string data2 = i[5].ToString("X").PadLeft(2, '0') + "/";
                data2 += i[6].ToString("X").PadLeft(2, '0') + "/";
                data2 += "20" + i[7].ToString("X").PadLeft(2, '0');
                data2 += " ";
                data2 += i[8].ToString("X").PadLeft(2, '0') + ":";
                // An end-minute byte of 0xFF is read as minute "00".
                data2 += i[9].ToString("X").PadLeft(2, '0').Equals("FF") ? "00" : i[9].ToString("X").PadLeft(2, '0');

                // The pt-BR culture reads the day before the month, and a failed parse sets the
                // field to DateTime.MinValue.
                DateTime.TryParse(data1, new CultureInfo("pt-BR", false), DateTimeStyles.None, out _inicioHorVerao);
                DateTime.TryParse(data2, new CultureInfo("pt-BR", false), DateTimeStyles.None, out _fimHorVerao);
            }

        }

        public DateTime InicioHorVerao
        {
            get
            {
                return _inicioHorVerao;
            }
            set
            {
                _inicioHorVerao = value;
            }
        }

        public DateTime FimHorVerao
        {
            get
            {
                return _fimHorVerao;
            }
            set
            {
                _fimHorVerao = value;
            }
        }

        public int ConfiguracaoId
        {
            get
            {
                return _configuracaoId;
            }
            set
            {
                _configuracaoId = value;
            }
        }


        public int ConfiguracaoHorarioVeraoId
        {
            get
            {
                return _configuracaoHorarioVeraoId;
            }
            set
            {
                _configuracaoHorarioVeraoId = value;
            }
        }
    }
}
