/*
 * Read-model entity for a question tied to an AtendimentoSecaoProntuarioView, holding its
 * TipoRespostaProntuario with configuration text, a Descricao, an optional Resposta, the optional
 * decimals Altura, Peso, Imc and Sc, and an integer Ordenacao.
 */
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Entities;

namespace Pelnerex.Clinic.Domain.Model.View
{
    public class AtendimentoSecaoPerguntaView : EntityBase
    {
        public AtendimentoSecaoProntuarioView AtendimentoSecaoProntuario { get; set; }
        public ValueObjects.TipoRespostaProntuario TipoRespostaProntuario { get; set; }
        public string TipoRespostaProntuarioConfiguracao { get; set; }

        public string Descricao { get; set; }
        public string? Resposta { get; set; }

        public decimal? Altura { get; set; }
        public decimal? Peso { get; set; }
        public decimal? Imc { get; set; }
        public decimal? Sc { get; set; }

        public int Ordenacao { get; set; }
    }
}
