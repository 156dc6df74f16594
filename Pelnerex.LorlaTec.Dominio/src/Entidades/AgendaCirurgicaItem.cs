/*
 * Line item of an AgendaCirurgica with a required Descricao of up to 500 characters and a
 * TussCodigo of up to 20. The parent link is kept out of OData serialization.
 */
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class AgendaCirurgicaItem : EntidadeBase
    {
        public AgendaCirurgicaItem()
        {
        }

        [NaoSerializarOData]
        public AgendaCirurgica AgendaCirurgica { get; set; }

        [Obrigatorio, TamanhoString(500), ExibirAuditoria]
        public string Descricao { get; set; }

        [TamanhoString(20)]
        public string TussCodigo { get; set; }

    }
}
