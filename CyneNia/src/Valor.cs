using System;

namespace CyneNia
{
    /// <summary>
    /// Classe que disponibiliza métodos para formatação e conversão do formato moeda
    /// </summary>
    public class Valor
    {
        #region Métodos Estáticos
        /// <summary>
        /// Método que formata um valor informado no formado de moeda: {9.999.999.999,99}
        /// </summary>
        /// <param name="val">Valor que será formatado</param>
        /// <returns></returns>
        public static string FormatarValor(decimal val)
        {
            return val.ToString("###,###,###,##0.00");
        }

        /// <summary>
        /// Método que eliminar a mascara de uma valor no formato moeda
        /// </summary>
        /// <param name="val">Valor formatado moeda {9.999.999.999,99}</param>
        /// <returns></returns>
        public static double EliminarMascaraValor(string val)
        {
            val = val.Replace(".", "");
            val = val.Trim();
            return double.Parse(val);
        }
        #endregion
    }
}
