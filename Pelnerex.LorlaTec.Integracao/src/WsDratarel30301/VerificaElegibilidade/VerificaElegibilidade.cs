using System;
using System.CodeDom.Compiler;
using System.Web.Services;
using System.Xml.Serialization;

namespace Pelnerex.LorlaTec.Integracao.WsDratarel30301.VerificaElegibilidade
{
    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public enum dm_versao
    {

        /// <remarks/>
        [XmlEnumAttribute("3.03.01")]
        Item30301,
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://www.ans.gov.br/padroes/tiss/schemas")]
    public enum dm_tipoTransacao
    {

        /// <remarks/>
        ENVIO_LOTE_GUIAS,

        /// <remarks/>
        ENVIO_ANEXO,

        /// <remarks/>
        SOLIC_DEMONSTRATIVO_RETORNO,

        /// <remarks/>
        SOLIC_STATUS_PROTOCOLO,

        /// <remarks/>
        SOLICITACAO_PROCEDIMENTOS,

        /// <remarks/>
        SOLICITA_STATUS_AUTORIZACAO,

        /// <remarks/>
        VERIFICA_ELEGIBILIDADE,

        /// <remarks/>
        CANCELA_GUIA,

        /// <remarks/>
        COMUNICACAO_BENEFICIARIO,

        /// <remarks/>
        RECURSO_GLOSA,

        /// <remarks/>
        SOLIC_STATUS_RECURSO_GLOSA,

        /// <remarks/>
        PROTOCOLO_RECEBIMENTO,

        /// <remarks/>
        PROTOCOLO_RECEBIMENTO_ANEXO,

        /// <remarks/>
        RECEBIMENTO_RECURSO_GLOSA,

        /// <remarks/>
        DEMONSTRATIVO_ANALISE_CONTA,

        /// <remarks/>
        DEMONSTRATIVO_PAGAMENTO,

        /// <remarks/>
        DEMONSTRATIVO_ODONTOLOGIA,

        /// <remarks/>
        SITUACAO_PROTOCOLO,

        /// <remarks/>
        RESPOSTA_SOLICITACAO,

        /// <remarks/>
        AUTORIZACAO_ODONTOLOGIA,

        /// <remarks/>
        STATUS_AUTORIZACAO,

        /// <remarks/>
        SITUACAO_ELEGIBILIDADE,

        /// <remarks/>
        CANCELAMENTO_GUIA_RECIBO,

        /// <remarks/>
        RECIBO_COMUNICACAO,

        /// <remarks/>
        RESPOSTA_RECURSO_GLOSA,
    }

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void tissVerificaElegibilidade_OperationCompletedEventHandler(object sender, tissVerificaElegibilidade_OperationCompletedEventArgs e);
}
