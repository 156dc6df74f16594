/*
 * A person or company record with names, a CpfCnpj document, phones, registrations, address fields
 * and a list of PessoaContato entries. AddContato builds a contact that already points back to
 * this Pessoa and appends it, creating the list on first use.
 */
using System.Collections.Generic;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Pessoa : EntidadeBase, IAggregateRoot
    {
        public Pessoa(){}

        /// <summary>
        /// Returns the new contact so the caller can adjust it further. It does not check for an
        /// existing contact with the same type and description, so repeated calls add duplicates.
        /// </summary>
        public PessoaContato AddContato(TipoContato tipoContato, string descricao)
        {
            // The constructor does not set Contatos, so the first call creates the list. Later
            // calls append to whatever list is present, including one assigned from outside.
            if (Contatos == null)
            {
                Contatos = new List<PessoaContato>();
            }

            // Setting Pessoa here links both sides without the caller having to assign the
            // back-reference separately.
            var contato = new PessoaContato() { Pessoa = this, TipoContato = tipoContato, Descricao = descricao };
            Contatos.Add(contato);
            return contato;
        }

        [Obrigatorio,TamanhoString(100), ExibirAuditoria]
        public string RazaoSocial { get; set; }

        [Obrigatorio, TamanhoString(100)]
        public string NomeFantasia { get; set; }

        [Obrigatorio,Unico(false), TamanhoString(20)]
        public string CpfCnpj { get; set; }

        /// <summary>
        /// Unlike TelefoneComercial and TelefoneCelular, Telefone carries no TamanhoString tag.
        /// </summary>
        public string Telefone { get; set; }

        [TamanhoString(20)]
        public string TelefoneComercial { get; set; }

        [TamanhoString(20)]
        public string TelefoneCelular { get; set; }

        [NaoSerializarOData]
        public IList<PessoaContato> Contatos { get; set; }

        [Obrigatorio]
        public TipoPessoa TipoPessoa { get; set; }
        [TamanhoString(20)]
        public string InscricaoEstadual { get; set; }
        [TamanhoString(20)]
        public string InscricaoMunicipal { get; set; }
        [TamanhoString(10)]
        public string Cep { get; set; }
        [TamanhoString(100)]
        public string Municipio { get; set; }
        [TamanhoString(2)]
        public string UfMunicipio { get; set; }
        [TamanhoString(100)]
        public string Bairro { get; set; }
        [TamanhoString(100)]
        public string Logradouro { get; set; }
        [TamanhoString(20)]
        public string NumeroLogradouro { get; set; }
        [TamanhoString(255)]
        public string ComplementoEndereco { get; set; }
        [TamanhoString(20)]
        public string CodigoCidadeIbge { get; set; }
    }
}
