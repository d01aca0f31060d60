using System;
using System.IO;
using System.Text;

namespace BrimeNo.GerenciadorRep.Bi.Dominio
{
    /// <summary>
    /// Reads a telemetry (TLM) configuration file for the clock.
    /// </summary>
    public static class PadraoTLM
    {
        private const int TAMANHO_MINIMO_CFG = 109;

        /// <summary>
        /// The file's bytes as hexadecimal text, two digits per byte. A file shorter than the
        /// 109-byte CFG buffer is refused.
        /// </summary>
        public static string GetCFGHex(string caminhoArquivo)
        {
            byte[] dados = File.ReadAllBytes(caminhoArquivo);
            if (dados.Length < TAMANHO_MINIMO_CFG)
            {
                throw new InvalidDataException("Arquivo TLM incompleto: " + caminhoArquivo);
            }
            StringBuilder hex = new StringBuilder(dados.Length * 2);
            foreach (byte b in dados)
            {
                hex.Append(b.ToString("X2"));
            }
            return hex.ToString();
        }
    }
}
