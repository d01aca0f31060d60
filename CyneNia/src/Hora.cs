using System;

namespace CyneNia
{
    public class Hora
    {
        #region Métodos Estáticos
        /// <summary>
        /// Metodo que formata uma hora do tipo double (real/10) em hora
        /// </summary>
        /// <param name="hora">Hora do tipo double (real/10) que será convertida</param>
        /// <param name="digitosHora">Número de dígitos da hora (inteiros formatados)</param>
        /// <returns>String da hora (digitos) convertida ( h:mm ) - formato 24 horas</returns>
        public static string FormatarHora(double hora, int digitosHora)
        {
            double _valorArredondado = Math.Round(hora * 100) / 100;
            string _valorConvertido = Convert.ToString(_valorArredondado);

            _valorConvertido = _valorConvertido.Replace(",", ".");

            if (_valorArredondado == Math.Floor(_valorArredondado))
            {
                _valorConvertido += ".00";
            }
            else
            {
                if (_valorArredondado * 10 == Math.Floor(_valorArredondado * 10))
                {
                    _valorConvertido += "0";
                }
            }

            string _zeros = null;  // Zeros predecessores

            string[] _strTemp = _valorConvertido.Split('.');

            int _hrsLength = _strTemp[0].ToString().Length;

            if (digitosHora > _hrsLength)
            {
                int _quantZeros = digitosHora - _hrsLength;

                for (int i = 0; i < _quantZeros; i++)
                {
                    _zeros += "0";
                }

                _strTemp[0] = _zeros + _strTemp[0];
            }

            return _strTemp[0] + ':' + _strTemp[1];
        }

        /// <summary>
        /// Metodo que converte uma hora formatada (h:mm) em um double
        /// </summary>
        /// <param name="hora"></param>
        /// <returns></returns>
        public static double HoraFormatadaParaDouble(string hora)
        {
            return double.Parse(hora.Replace(":", ","));
        }

        /// <summary>
        /// Metodo que retorna a hora formatada (h:mm) dependendo do intervalo baseado no minuto da hora do sistema
        /// </summary>
        /// <param name="fracao">Minutos do intervalo</param>
        /// <returns>DateTime Formatado (dd/MM/yyyy h:mm)</returns>
        public static DateTime HoraAtualFracionada(int fracao)
        {
            int _horaAtual = System.DateTime.Now.Hour;
            int _minutoAtual = System.DateTime.Now.Minute;

            int _intervalo = _minutoAtual / fracao;
            int _novoMinuto = (_intervalo + 1) * fracao;

            System.DateTime _dataAtual = System.DateTime.Now;

            if (_novoMinuto > 59)
            {
                _novoMinuto = 0;
                _horaAtual++;

                if (_horaAtual > 23)
                {
                    _horaAtual = 0;
                    _dataAtual = _dataAtual.AddDays(1);
                }
            }

            string _hora = _horaAtual.ToString() + ":" + _novoMinuto.ToString();
            
            return Data.ConverterDataHoraParaDateTime(_dataAtual.ToString("dd/MM/yyyy"), _hora);
        }
        #endregion
    }
}
