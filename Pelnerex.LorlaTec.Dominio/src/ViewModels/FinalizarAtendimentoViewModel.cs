/*
 * Payload for closing a visit: its id, the prontuário answers, prescriptions and certificates.
 * Only RespostasProntuario starts as an empty list. Prescricoes and Atestados stay null until
 * assigned.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class FinalizarAtendimentoViewModel
    {
        public FinalizarAtendimentoViewModel()
        {
            RespostasProntuario = new List<RespostaProntuario>();

        }

        public long AtendimentoId { get; set; }

        public List<RespostaProntuario> RespostasProntuario { get; set; }

        public List<AtendimentoPrescricao> Prescricoes { get; set; }

        public List<AtendimentoAtestado> Atestados { get; set; }
    }

    /// <summary>
    /// One prontuário answer by id and type. It holds free text, multi-check selections and
    /// optional Altura, Peso, Imc and Sc values, and nothing here computes Imc from Altura and
    /// Peso.
    /// </summary>
    public class RespostaProntuario
    {
        public long Id { get; set; }
        public TipoRespostaProntuario TipoRespostaProntuario { get; set; }
        public List<MultiCheckViewModel> TipoRespostaProntuarioConfiguracaoMultiCheck { get; set; }
        public string Resposta { get; set; }
        public decimal? Altura { get; set; }
        public decimal? Peso { get; set; }
        public decimal? Imc { get; set; }
        public decimal? Sc { get; set; }

    }
}
