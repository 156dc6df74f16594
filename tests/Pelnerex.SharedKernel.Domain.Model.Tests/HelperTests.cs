/*
 * Unit tests for shared domain-model helpers: MD5 hashing, database-name building, filling in
 * parent back-references, splitting an address and joining a string list. A final test covers an
 * API URL setting. Pai, Filho and Neto form a three-level tree whose children point back to their
 * parents, and AddInverseReferences is expected to fill those pointers in.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Helpers;
using Pelnerex.SharedKernel.Domain.Model.Settings;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Xunit;

namespace Pelnerex.SharedKernel.Domain.Model.Tests
{
    public class Pai : EntityBase
    {
        public IList<Filho> Filhos { get; set; } = new List<Filho>();
    }

    public class Filho : EntityBase
    {
        /// <summary>
        /// Left null when the tree is built; AddInverseReferences is what sets it.
        /// </summary>
        public Pai Pai { get; set; }
        public IList<Neto> Netos { get; set; } = new List<Neto>();
    }

    public class Neto : EntityBase
    {
        public Filho Filho { get; set; }
        public string Nome { get; set; }
    }

    public class HelperTests
    {
        [Fact]
        public void ComputeHashMd5_IsLowercaseHexOfUtf8()
        {
            // The MD5 digest of "123456", written as 32 lowercase hex digits.
            Assert.Equal("e10adc3949ba59abbe56e057f20f883e", CryptoHelper.ComputeHashMd5("123456"));
        }

        [Fact]
        public void GetDataBaseName_GivesOneValidPostgresNamePerClient()
        {
            var primeiro = StringHelper.GetDataBaseName("Clínica São João", "12.345.678/0001-95");
            // The same client name with a different document must give a different name, so the
            // document takes part in building it.
            var segundo = StringHelper.GetDataBaseName("Clínica São João", "529.982.247-25");

            // The name must start with a lowercase letter or underscore, followed by at most 62
            // lowercase letters, digits or underscores, for 63 characters in all.
            Assert.Matches(new Regex("^[a-z_][a-z0-9_]{0,62}$"), primeiro);
            // A name that starts with a digit must still come out starting with a letter or
            // underscore.
            Assert.Matches(new Regex("^[a-z_][a-z0-9_]{0,62}$"), StringHelper.GetDataBaseName("123 App", "1"));
            Assert.NotEqual(primeiro, segundo);
        }

        [Fact]
        public void AddInverseReferences_SetsParentOnChildrenAndGrandchildren()
        {
            var neto = new Neto();
            var filho = new Filho { Netos = { neto } };
            var pai = new Pai { Filhos = { filho } };

            pai.AddInverseReferences();

            Assert.Same(pai, filho.Pai);
            Assert.Same(filho, neto.Filho);
        }

        [Theory]
        [InlineData("Rua A, 10, Apto 2", "Rua A", "10", "Apto 2")]
        [InlineData("Rua A,,Apto 2", "Rua A", "0", "Apto 2")]
        public void GetLogradouroParts_SplitsOnCommas(string endereco, string logradouro, string numero, string complemento)
        {
            Assert.Equal((logradouro, numero, complemento), Endereco.GetLogradouroParts(endereco));
        }

        [Fact]
        public void StringListToString_PutsTheSeparatorBetweenTheItemsOnly()
        {
            var lista = new List<string> { " Ana", "Bia", "Caio " };

            // The leading space of the first item and the trailing space of the last are kept, so
            // items are not trimmed.
            Assert.Equal(" Ana, Bia, Caio ", lista.ToString(", "));
            Assert.Equal(" Ana, Bia, Caio ", Legacy.Extensions.StringListExtensions.ToString(lista, ", "));
        }

        [Fact]
        public void UrlApi_KeepsAHostThatStartsLikeThePath()
        {
            // Only the trailing "api" path segment is removed. The host, which also begins with
            // "api", stays as it is.
            Assert.Equal("https://api.exemplo.com/", new AppSettings { UrlApi = "https://api.exemplo.com/api" }.UrlApi);
        }
    }
}
