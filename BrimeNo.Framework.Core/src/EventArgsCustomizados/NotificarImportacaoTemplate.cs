/*
 * Event data for one biometric template during an import. It carries the biometric id, the
 * template type and whether the template was accepted, all set once by the constructor and
 * read-only afterwards.
 */
using System;

namespace BrimeNo.Framework.Core.EventArgsCustomizados
{
    /// <summary>
    /// One biometric template imported, or refused, during an import.
    /// </summary>
    public class NotificarImportacaoTemplate : EventArgs
    {
        public string IdBiometrico { get; private set; }
        public int TipoTemplate { get; private set; }
        public bool Sucesso { get; private set; }

        public NotificarImportacaoTemplate(string idBiometrico, int tipoTemplate, bool sucesso)
        {
            IdBiometrico = idBiometrico;
            TipoTemplate = tipoTemplate;
            Sucesso = sucesso;
        }
    }
}
