using System;

namespace BrimeNo.Framework.Core.EventArgsCustomizados
{
    /// <summary>
    /// Progress of a long list operation; -5 means "busy", with no count.
    /// </summary>
    public class NotificarProgressBarEventArgs : EventArgs
    {
        public int Progresso { get; private set; }

        public NotificarProgressBarEventArgs(int progresso)
        {
            Progresso = progresso;
        }
    }
}
