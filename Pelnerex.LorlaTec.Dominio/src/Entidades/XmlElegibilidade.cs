/*
 * Record of one eligibility exchange, identified by a required SequencialTransacao. It keeps the
 * sent XML, the optional returned XML, card and beneficiary details and any MotivosNegativa text.
 * Each long field is capped at 5000 characters and kept out of OData serialization.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class XmlElegibilidade : EntidadeBase, IAggregateRoot
    {
        public XmlElegibilidade()
        {
        }

        [Obrigatorio, TamanhoString(20)]
        public string SequencialTransacao { get; set; }

        [TamanhoString(50)]
        public string NumeroCarteira { get; set; }

        public DateTime? ValidadeCarteira { get; set; }

        [TamanhoString(100)]
        public string NomeBeneficiario { get; set; }

        [TamanhoString(20)]
        public string NumeroCns { get; set; }

        [TamanhoString(5000), NaoSerializarOData]
        public string MotivosNegativa { get; set; }

        [Obrigatorio, TamanhoString(5000), NaoSerializarOData]
        public string XmlEnvio { get; set; }

        [TamanhoString(5000), NaoSerializarOData]
        public string XmlRetorno { get; set; }
    }
}
