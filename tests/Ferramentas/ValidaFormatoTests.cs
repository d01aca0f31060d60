/*
 * Checks the date and hour validators and formatters of ValidaFormato. It then checks that
 * SortableBindingList sorts by a property descriptor when called through the IBindingList
 * interface.
 */
using System.ComponentModel;
using BrimeNo.GerenciadorRep.Ferramentas;
using Xunit;

namespace Brimeno.Tests.Ferramentas
{
    public class ValidaFormatoTests
    {
        [Fact]
        public void AceitaERecusaDataEHora()
        {
            // 29/02 passes only in a leap year and ISO order is refused, so IsDate expects day,
            // month and year separated by slashes.
            Assert.True(ValidaFormato.IsDate("29/02/2024"));
            Assert.False(ValidaFormato.IsDate("29/02/2023"));
            Assert.False(ValidaFormato.IsDate("2024-02-29"));
            Assert.True(ValidaFormato.IsHour("09:05"));
            // 24:00 is rejected, so valid hours run from 00 to 23.
            Assert.False(ValidaFormato.IsHour("24:00"));
            Assert.Equal("05/03/2024", ValidaFormato.ConvertDateTimeToDate(new System.DateTime(2024, 3, 5, 9, 7, 0)));
            // Both formatters zero-pad: 5 March gives 05/03 and 9:07 gives 09:07.
            Assert.Equal("09:07", ValidaFormato.ConvertDateTimeToHour(new System.DateTime(2024, 3, 5, 9, 7, 0)));
        }

        /// <summary>
        /// A nested type gives TypeDescriptor one string property to sort by.
        /// </summary>
        private class Item
        {
            public string Nome { get; set; }
        }

        [Fact]
        public void SortableBindingListOrdenaPorPropriedade()
        {
            var lista = new SortableBindingList<Item>();
            lista.Add(new Item { Nome = "Carlos" });
            lista.Add(new Item { Nome = "Ana" });
            lista.Add(new Item { Nome = "Bruno" });
            IBindingList bl = lista;
            // ApplySort is reached through the IBindingList cast; a descending sort of the three
            // names must reverse their alphabetical order.
            bl.ApplySort(TypeDescriptor.GetProperties(typeof(Item))["Nome"], ListSortDirection.Descending);
            Assert.Equal(new[] { "Carlos", "Bruno", "Ana" }, new[] { lista[0].Nome, lista[1].Nome, lista[2].Nome });
        }
    }
}
