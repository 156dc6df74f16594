/*
 * Holds a GuiaConsulta together with the XML text sent for it and the XML text returned, both
 * declared with TamanhoString(5000).
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    using Fenbetec.Dominio.Agregacoes;
    using Fenbetec.Dominio.Entidades;
    using Fenbetec.Dominio.Validacoes;

    public class XmlGuiaConsulta : EntidadeBase, IAggregateRoot, IRetorno
    {
        public XmlGuiaConsulta() { }


        [Obrigatorio]
        public GuiaConsulta GuiaConsulta { get; set; }

        [Obrigatorio()]
        [TamanhoString(5000)]
        [NaoSerializarOData]
        public string XmlEnvio { get; set; }

        /// <summary>
        /// Not marked Obrigatorio, unlike XmlEnvio, so it may stay unset.
        /// </summary>
        [TamanhoString(5000)]
        [NaoSerializarOData]
        public string XmlRetorno { get; set; }
    }
}
