using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9100
{
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00")]
    [XmlRootAttribute(Namespace = "http://ptu.daldaren.coop.br/schemas/V91_00", IsNullable = false)]
    public class requisicaoContagemBeneficiariosWS
    {
        public ct_cabecalhoTransacao cabecalhoTransacao
        {
            get;
            set;

        }

        public ct_requisicaoContagemBeneficiarios requisicaoContagemBeneficiarios
        {
            get;
            set;

        }

        public string hash
        {
            get;
            set;

        }
    }
}
#pragma warning restore 1591
