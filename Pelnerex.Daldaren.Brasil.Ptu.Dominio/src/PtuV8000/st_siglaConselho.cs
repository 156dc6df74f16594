/*
 * There are no XmlEnum attributes, so XmlSerializer writes and reads each member's own name, and
 * the XML text must match it exactly, case included.
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV8000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V80_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_siglaConselho {

        COREN,

        CRESS,

        CRBM,

        CREFITO,

        CRF,

        CREFONO,

        CRM,

        CRN,

        CRO,

        CRP,

        /// <summary>
        /// OUT has integer value 10, so the four members after it run from 11 to 14. Renaming any
        /// member changes its XML text.
        /// </summary>
        OUT,

        CRBIO,

        CREF,

        CRMV,

        CRTR,
    }
}
