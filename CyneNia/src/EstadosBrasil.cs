/*
 * Supplies a fixed list of Brazil's federative units, each an anonymous object pairing a
 * two-letter abbreviation with a name.
 */
using System.Collections.Generic;

namespace CyneNia
{
    public class EstadosBrasil
    {
        #region Metodos Estaticos
        /// <summary>
        /// Método que lista os dados dos Estados brasileiros (sigla estado, nome estado)
        /// </summary>
        /// <returns></returns>
        public static IList<object> RetornarEstados()
        {
            // The elements are anonymous types, so the list is declared as IList<object>, and
            // callers outside this method reach Sigla and Estado only through reflection, data
            // binding or dynamic.
            IList<object> _lista;

            // A new list is built on every call, so a caller that adds or removes items does not
            // change what later calls return.
            List<object> _lsEstados = new List<object>();
            // Entries are ordered by state name, not by abbreviation, so PR comes before PE. Names
            // are written without accents, e.g. Amapa, Ceara.
            _lsEstados.Add(new { Sigla = "AC", Estado = "Acre" });
            _lsEstados.Add(new { Sigla = "AL", Estado = "Alagoas" });
            _lsEstados.Add(new { Sigla = "AP", Estado = "Amapa" });
            _lsEstados.Add(new { Sigla = "AM", Estado = "Amazonas" });
            _lsEstados.Add(new { Sigla = "BA", Estado = "Bahia" });
            _lsEstados.Add(new { Sigla = "CE", Estado = "Ceara" });
            // Distrito Federal is listed with the 26 states, which gives 27 entries.
            _lsEstados.Add(new { Sigla = "DF", Estado = "Distrito Federal" });
            _lsEstados.Add(new { Sigla = "ES", Estado = "Espirito Santo" });
            _lsEstados.Add(new { Sigla = "GO", Estado = "Goias" });
            _lsEstados.Add(new { Sigla = "MA", Estado = "Maranhao" });
            _lsEstados.Add(new { Sigla = "MT", Estado = "Mato Grosso" });
            _lsEstados.Add(new { Sigla = "MS", Estado = "Mato Grosso do Sul" });
            _lsEstados.Add(new { Sigla = "MG", Estado = "Minas Gerais" });
            _lsEstados.Add(new { Sigla = "PA", Estado = "Para" });
            _lsEstados.Add(new { Sigla = "PB", Estado = "Paraiba" });
            _lsEstados.Add(new { Sigla = "PR", Estado = "Parana" });
            _lsEstados.Add(new { Sigla = "PE", Estado = "Pernambuco" });
            _lsEstados.Add(new { Sigla = "PI", Estado = "Piaui" });
            _lsEstados.Add(new { Sigla = "RJ", Estado = "Rio de Janeiro" });
            _lsEstados.Add(new { Sigla = "RN", Estado = "Rio Grande do Norte" });
            _lsEstados.Add(new { Sigla = "RS", Estado = "Rio Grande do Sul" });
            _lsEstados.Add(new { Sigla = "RO", Estado = "Rondonia" });
            _lsEstados.Add(new { Sigla = "RR", Estado = "Roraima" });
            _lsEstados.Add(new { Sigla = "SC", Estado = "Santa Catarina" });
            _lsEstados.Add(new { Sigla = "SP", Estado = "Sao Paulo" });
            _lsEstados.Add(new { Sigla = "SE", Estado = "Sergipe" });
            _lsEstados.Add(new { Sigla = "TO", Estado = "Tocantins" });

            _lista = _lsEstados;

            return _lista;
        }
        #endregion
    }
}
