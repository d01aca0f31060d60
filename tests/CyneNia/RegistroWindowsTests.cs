/*
 * Writes and removes values in the current user's registry through RegistroWindows, then reads
 * them back directly through Microsoft.Win32. One check covers a program entry under the Run key;
 * the other covers a named parameter in a per-application section.
 */
using System;
using CyneNia;
using Microsoft.Win32;
using Xunit;

namespace Brimeno.Tests.CyneNia
{
    // Mono keeps the registry in files under $HOME/.mono/registry; names are unique per run and removed after.
    public class RegistroWindowsTests
    {
        [Fact]
        public void GravaEExcluiProgramaNaInicializacao()
        {
            string local = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            // A GUID suffix makes the value name unique, so a leftover from another run cannot
            // satisfy the assertions.
            string aplicacao = "CyneNiaTeste" + Guid.NewGuid().ToString("N");

            Assert.Equal("", RegistroWindows.IniciarPrograma(aplicacao, @"C:\Ponto\Ponto.exe", true));
            using (RegistryKey chave = Registry.CurrentUser.OpenSubKey(local))
                Assert.Equal(@"C:\Ponto\Ponto.exe", chave.GetValue(aplicacao));

            // Passing false removes the value, so the path argument can be empty here.
            Assert.Equal("", RegistroWindows.IniciarPrograma(aplicacao, "", false));
            using (RegistryKey chave = Registry.CurrentUser.OpenSubKey(local))
                Assert.Null(chave.GetValue(aplicacao));
        }

        [Fact]
        public void GravaLeEExcluiParametro()
        {
            string aplicacao = "CyneNiaTeste" + Guid.NewGuid().ToString("N");
            try
            {
                // The parameter name is given with spaces but read back as "Porta", so the name is
                // trimmed when stored.
                RegistroWindows.RegistrarParametro(aplicacao, "Coletor", " Porta ", "3000");
                Assert.Equal("3000", RegistroWindows.RetornarParametro(aplicacao, "Coletor", "Porta"));

                RegistroWindows.ExcluirParametro(aplicacao, "Coletor");
                // A missing parameter comes back as an empty string, not null.
                Assert.Equal("", RegistroWindows.RetornarParametro(aplicacao, "Coletor", "Porta"));
            }
            finally
            {
                // The false argument keeps the delete from throwing if the key was never created.
                Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\DALRIRIO\" + aplicacao, false);
            }
        }
    }
}
