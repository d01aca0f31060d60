using System;

namespace CyneNia
{
    public class Data
    {
        #region Métodos Estáticos
        /// <summary>
        /// Método que formata uma data numérica no padrao dd/mm/aaaa
        /// </summary>
        /// <param name="dta">Data  no formato numerico aaaammdd (ex: 20101229)</param>
        /// <returns></returns>
        public static string FormatarDataNumerico(int dta)
        {
            string _data = Convert.ToString(dta);
            string _dataFormatada = _data.Substring(6, 2) + '/' + _data.Substring(4, 2) + '/' + _data.Substring(0, 4);

            DateTime _dataT = Convert.ToDateTime(_dataFormatada);

            return _dataFormatada;
        }

        /// <summary>
        /// Método que converte uma data numérica em um DateTime
        /// </summary>
        /// <param name="dta">Data  no formato numerico aaaammdd (ex: 20101229)</param>
        /// <returns></returns>
        public static DateTime ConverterNumericoParaDate(int dta)
        {
            string _data = Convert.ToString(dta);
            string _dataFormatada = _data.Substring(6, 2) + '/' + _data.Substring(4, 2) + '/' + _data.Substring(0, 4);

            DateTime _dataT = Convert.ToDateTime(_dataFormatada);

            return _dataT;
        }

        /// <summary>
        /// Método que converte uma data DateTime em Numérico
        /// </summary>
        /// <param name="dta">Data formato DateTime</param>
        /// <returns></returns>
        public static int ConverterDateParaNumerico(DateTime dta)
        {
            string _data = Convert.ToString(dta);
            string _dataFormatada = _data.Substring(6, 4) + _data.Substring(3, 2) + _data.Substring(0, 2);

            int _dataN = Convert.ToInt32(_dataFormatada);

            return _dataN;
        }

        /// <summary>
        /// Método que retorna somente a data de um DateTime
        /// </summary>
        /// <param name="dta"></param>
        /// <returns></returns>
        public static string RetornarDataDoDateTime(DateTime dta)
        {
            string _dataOrigem = Convert.ToString(dta);
            string[] _dataDestino = _dataOrigem.Split(' ');

            return _dataDestino[0];
        }

        /// <summary>
        /// Método que retorna os de Hora Minuto e Segundo de DateTime
        /// </summary>
        /// <param name="dta"></param>
        /// <returns></returns>
        public static string RetornarHorMinSegDoDateTime(DateTime dta)
        {
            string _dataOrigem = Convert.ToString(dta);
            string[] _dataDestino = _dataOrigem.Split(' ');

            return _dataDestino[1];
        }

        /// <summary>
        /// Método que retorna os de Hora e Minuto de DateTime
        /// </summary>
        /// <param name="dta"></param>
        /// <returns></returns>
        public static string RetornarHorMinDoDateTime(DateTime dta)
        {
            string _dataOrigem = Convert.ToString(dta);
            string[] _dataDestino = _dataOrigem.Split(' ');
            string[] _hors = _dataDestino[1].Split(':');

            return _hors[0] + ':' + _hors[1];
        }

        /// <summary>
        /// COnverter uma data para o formado DateTime
        /// </summary>
        /// <param name="data"></param>
        /// <param name="hora"></param>
        /// <returns></returns>
        public static DateTime ConverterDataHoraParaDateTime(string data, string hora)
        {
            //convert data string para um formato DateTime
            string _dateTneString = data + " " + hora;
            DateTime _dateTime = Convert.ToDateTime(_dateTneString);

            return _dateTime;
        }

        /// <summary>
        /// Método que retorna a data correspondente ao primeiro dia de um mês
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DateTime RetornarPrimeiroDiaDateTime(DateTime data)
        {
            return new DateTime(data.Year, data.Month, 1);
        }

        /// <summary>
        /// Método que retorna o ultimo dia de um mês no formato DateTime
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DateTime RetornarUltimoDiaDateTime(DateTime data)
        {
            return data.AddDays(1 - data.Day).AddMonths(1).AddDays(-1);
        }

        /// <summary>
        /// Método que retornar a diferença em dias entre duas datas
        /// </summary>
        /// <param name="dataInicio">Data formato DateTime</param>
        /// <param name="dataFim">Data formato DateTime</param>
        /// <returns></returns>
        public static int RetornarDiferencaDias(DateTime dataInicio, DateTime dataFim)
        {
            return dataFim.Subtract(dataInicio).Days;
        }

        /// <summary>
        /// Método que retorna a diferença em horas entre duas datas
        /// </summary>
        /// <param name="dataInicio">Data formato DateTime</param>
        /// <param name="dataFim">Data formato DateTime</param>
        /// <returns></returns>
        public static double RetornarDiferencaHoras(DateTime dataInicio, DateTime dataFim)
        {
            TimeSpan _horas = (dataFim.Subtract(dataInicio));
            if (_horas.TotalHours > -1)
            {
                string _horasString = ((int)_horas.TotalHours).ToString() + "," + _horas.Minutes.ToString("00");
                return double.Parse(_horasString);
            }
            else
                return 0;
        }
        #endregion
    }

    class ValidarEmail
    {
    }
}
