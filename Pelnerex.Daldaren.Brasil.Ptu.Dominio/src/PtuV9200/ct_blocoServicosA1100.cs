using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Pelnerex.Daldaren.Brasil.Ptu.Dominio.Entidades.PtuV9200 {
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://ptu.daldaren.coop.br/schemas/V92_00")]
    public class ct_blocoServicosA1100 {
        private ct_servico servicoField;
        
        private decimal quantidadeServicoField;
        
        private st_IdRespWsd idRespostaWsdField;
        
        private st_cdMensEspec codigoMensagemEspecificaField;
        
        private bool codigoMensagemEspecificaFieldSpecified;
        
        public ct_servico servico {
            get {
                return this.servicoField;
            }
            set {
                this.servicoField = value;
            }
        }
        
        public decimal quantidadeServico {
            get {
                return this.quantidadeServicoField;
            }
            set {
                this.quantidadeServicoField = value;
            }
        }
        
        public st_IdRespWsd idRespostaWsd {
            get {
                return this.idRespostaWsdField;
            }
            set {
                this.idRespostaWsdField = value;
            }
        }
        
        public st_cdMensEspec codigoMensagemEspecifica {
            get {
                return this.codigoMensagemEspecificaField;
            }
            set {
                this.codigoMensagemEspecificaField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool codigoMensagemEspecificaSpecified {
            get {
                return this.codigoMensagemEspecificaFieldSpecified;
            }
            set {
                this.codigoMensagemEspecificaFieldSpecified = value;
            }
        }
    }
}
#pragma warning restore 1591
