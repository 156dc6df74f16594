/*
 * Declares the classes whose attributes the domain tests validate and export. Pessoa holds an
 * Endereco value object and a list of Dependente whose Pessoa property can point back at it.
 * Regras puts one rule attribute on each property, with defaults the tests expect to pass. Entrega
 * and Cadastro are plain classes that the rule, grid and sort export reads.
 */
using System.Collections.Generic;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Dominio.Tests
{
    // Test entities carrying 040's attributes.
    public class Pessoa : EntidadeBase
    {
        [Obrigatorio]
        public string Nome { get; set; }

        [TamanhoString(5)]
        public string Apelido { get; set; }

        public Endereco Endereco { get; set; }

        /// <summary>
        /// Starts as an empty list so tests can add dependants right after construction.
        /// </summary>
        public IList<Dependente> Dependentes { get; set; } = new List<Dependente>();
    }

    public class Endereco : ObjetoValor<Endereco>
    {
        [TamanhoString(8)]
        public string Cep { get; set; }
    }

    public class Dependente : EntidadeBase
    {
        [Obrigatorio]
        public string Nome { get; set; }

        public Pessoa Pessoa { get; set; }
    }

    public class Regras : EntidadeBase
    {
        [Telefone]
        public string Telefone { get; set; } = "(11) 3333-4444";

        [ContaEmail]
        public string Email { get; set; } = "fulano@exemplo.com";

        [Uri]
        public string Site { get; set; } = "http://exemplo.com/app";

        [SenhaForte]
        public string Senha { get; set; } = "abc123";

        /// <summary>
        /// Compares against Senha; the tests expect its error under the name confirmaSenha.
        /// </summary>
        [Identico("Senha")]
        public string ConfirmaSenha { get; set; } = "abc123";

        [TamanhoLista(1)]
        public IList<string> Itens { get; set; } = new List<string> { "a" };

        [Periodo]
        public Periodo Vigencia { get; set; } = new Periodo(new System.DateTime(2024, 1, 1), new System.DateTime(2024, 2, 1));
    }

    public class Entrega
    {
        [Obrigatorio]
        public Endereco Origem { get; set; }

        /// <summary>
        /// A second property of the same Endereco type, so exported rules must be prefixed per
        /// property and not per type.
        /// </summary>
        [Obrigatorio]
        public Endereco Destino { get; set; }
    }

    public class Cadastro
    {
        [Obrigatorio]
        [TamanhoString(50, MinimumLength = 3)]
        public string Nome { get; set; }

        [Identico("Nome")]
        public string Confirmacao { get; set; }

        /// <summary>
        /// Ordem makes Numero the first sort key, ascending when no direction is given, and Codigo
        /// the second, descending.
        /// </summary>
        [GridOrder(TipoOrdenacao = TipoOrdenacao.Descendente, Ordem = 2)]
        public string Codigo { get; set; }

        [GridOrder(Ordem = 1)]
        public int Numero { get; set; }
    }
}
