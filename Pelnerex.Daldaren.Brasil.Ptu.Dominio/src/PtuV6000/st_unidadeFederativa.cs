/*
 * Lists the state codes accepted for this V60_00 type; with no XmlEnum attributes, XmlSerializer
 * reads and writes each member's own name, such as "SP".
 */
namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV6000
{
    using System.Xml.Serialization;

    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V60_00")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [global::System.SerializableAttribute()]
    public enum st_unidadeFederativa {

        /// <summary>
        /// AC is value 0, so an unset field serializes as "AC".
        /// </summary>
        AC,

        AL,

        AM,

        AP,

        BA,

        CE,

        DF,

        ES,

        GO,

        MA,

        MG,

        MS,

        MT,

        PA,

        PB,

        PE,

        PI,

        PR,

        RJ,

        RN,

        RO,

        RR,

        RS,

        SC,

        SE,

        SP,

        TO,

        XX,
    }
}
