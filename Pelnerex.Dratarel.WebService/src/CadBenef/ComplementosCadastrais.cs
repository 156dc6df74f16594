/*
 * A person's contact details, grouped as enderecos/endereco, telefones/telefone and emails/email;
 * XmlSerializer writes nothing for a list left null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.WebService.CadBenef
{
    public class ComplementosCadastrais
    {
        [XmlArray("enderecos")]
        [XmlArrayItem("endereco")]
        public List<DadosPessoaEndereco> enderecos { get; set; }

        [XmlArray("telefones")]
        [XmlArrayItem("telefone")]
        public List<DadosPessoaTelefone> telefones { get; set; }

        [XmlArray("emails")]
        [XmlArrayItem("email")]
        public List<DadosPessoaEmail> emails { get; set; }
    }
}
