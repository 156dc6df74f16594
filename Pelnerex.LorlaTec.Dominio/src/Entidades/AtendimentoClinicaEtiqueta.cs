/*
 * Domain entity attaching a label description of up to 250 characters to a required
 * AtendimentoClinica, whose back reference is marked NaoSerializarOData.
 */
using Fenbetec.Dominio;
using Fenbetec.Dominio.Validacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Servicos;


namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AtendimentoClinicaEtiqueta : EntidadeBase
    {
        public AtendimentoClinicaEtiqueta() : base()
        {

        }

        [Obrigatorio]
        [NaoSerializarOData]
        public AtendimentoClinica AtendimentoClinica { get; set; }

        [Obrigatorio]
        [TamanhoString(250)]
        [ExibirAuditoria]
        public string Descricao { get; set; }
    }
}
