/*
 * Defines the data shapes exchanged with a SOAP-encoded service whose types sit in the
 * urn:server.issqn namespace, for use with XmlSerializer's SOAP mapping. paramsGravaNota and
 * paramsListarNotas are parameter records, and nota is a larger record. nota reuses servico for
 * its line items and contribuinte for both parties, as paramsGravaNota does for its servicos and
 * tomador. The classes hold no logic and no shared state. What goes on the wire depends only on
 * the property types and on the SOAP attributes, which set the schema type each value is written
 * as.
 */
using System.Xml.Serialization;
using System;

namespace Pelnerex.NFSe.Dominio.Entidades.Rlz
{
    /// <summary>
    /// Serves only as a container: the nested types are reached as NFSeRlzV100.paramsGravaNota and
    /// so on, and the outer class has no members of its own.
    /// </summary>
    public class NFSeRlzV100
    {
        [Serializable]
        [SoapTypeAttribute(Namespace = "urn:server.issqn")]
        public class paramsGravaNota
        {
            public string cpfcnpj { get; set; }
            public string inscricao { get; set; }
            public string chave { get; set; }
            public string cep { get; set; }

            /// <summary>
            /// DataType date makes the serializer write only the calendar date, so any time of day
            /// is dropped; an unset value is DateTime.MinValue and goes out as 0001-01-01.
            /// </summary>
            [SoapElement(DataType = "date")]
            public System.DateTime data { get; set; }

            public string modelo { get; set; }
            public string serie { get; set; }
            public string fatura { get; set; }
            public string orcamento { get; set; }

            [SoapElement(DataType = "date")]
            public System.DateTime vencimento { get; set; }

            /// <summary>
            /// Left unset this is Percentual, the enum's zero value, so callers wanting Valor must
            /// assign it explicitly.
            /// </summary>
            public tipoDeducao tipo { get; set; }
            public double pis { get; set; }
            public double csll { get; set; }
            public double cofins { get; set; }
            public double irff { get; set; }
            public string situacao { get; set; }
            public string optante { get; set; }
            public double aliquota { get; set; }
            public string texto { get; set; }
            /// <summary>
            /// Line items use the same servico type that nota carries, so a change to servico
            /// affects both requests and listed notes.
            /// </summary>
            public servico[] servicos { get; set; }
            public contribuinte tomador { get; set; }
        }

        [Serializable]
        [SoapType(Namespace = "urn:server.issqn")]
        public class servico
        {
            public double quantidade { get; set; }
            public string atividade { get; set; }
            public double valor { get; set; }
            public double deducao { get; set; }
            public string codigoservico { get; set; }
            public double aliquota { get; set; }
            public double inss { get; set; }
            public double total { get; set; }
        }

        [Serializable]
        [SoapType(Namespace = "urn:server.issqn")]
        public class paramsListarNotas
        {
            /// <summary>
            /// The integer schema type is declared on a string property, so the value is held as
            /// text and must be a whole number to match that type, for example "7" for mes.
            /// </summary>
            [SoapElement(DataType = "integer")]
            public string ano { get; set; }

            [SoapElement(DataType = "integer")]
            public string mes { get; set; }
            public string cpfcnpj { get; set; }
            public string inscricao { get; set; }
            public string chave { get; set; }
        }

        [Serializable]
        [SoapType(Namespace = "urn:server.issqn")]
        public class nota
        {
            public string guia { get; set; }

            [SoapElement(DataType = "integer")]
            public string numero { get; set; }

            [SoapElement(DataType = "integer")]
            public string mes { get; set; }
            public string cidade { get; set; }
            public string uf { get; set; }

            [SoapElement(DataType = "integer")]
            public string exercicio { get; set; }

            [SoapElement(DataType = "date")]
            public System.DateTime data { get; set; }
            public string modelo { get; set; }
            public string serie { get; set; }
            public string apuracao { get; set; }
            public double valor { get; set; }
            public double valorimposto { get; set; }
            public string situacao { get; set; }
            public double deducao { get; set; }
            public double basecalculo { get; set; }
            public servico[] servicos { get; set; }
            public contribuinte tomador { get; set; }
            /// <summary>
            /// Reuses contribuinte, so tomador and prestador share one field layout.
            /// </summary>
            public contribuinte prestador { get; set; }
            public string url { get; set; }

            [SoapElement(DataType = "integer")]
            public string codigo { get; set; }
            public string mensagem { get; set; }
            public string fatura { get; set; }
            public double valorissretidonafonte { get; set; }
        }

        [Serializable]
        [SoapType(Namespace = "urn:server.issqn")]
        public class contribuinte
        {
            public string endereco { get; set; }

            /// <summary>
            /// Marked integer like ddd and fone below, so only whole-number text fits these fields.
            /// </summary>
            [SoapElement(DataType = "integer")]
            public string numero { get; set; }
            public string complemento { get; set; }
            public string bairro { get; set; }
            public string cep { get; set; }
            public string cidade { get; set; }
            public string uf { get; set; }
            public string pais { get; set; }
            public string nome { get; set; }
            public string nomefantasia { get; set; }
            public string inscricao { get; set; }
            public string passaporte { get; set; }
            public string cpfcnpj { get; set; }
            public string rgie { get; set; }
            public string nascionalidade { get; set; }
            public string email { get; set; }

            [SoapElement(DataType = "integer")]
            public string ddd { get; set; }

            [SoapElement(DataType = "integer")]
            public string fone { get; set; }
        }

        /// <summary>
        /// Without a SoapEnum attribute, members are written by their names, Percentual or Valor,
        /// so renaming a member changes the text sent on the wire.
        /// </summary>
        [Serializable]
        [SoapType(Namespace = "urn:server.issqn")]
        public enum tipoDeducao
        {
            Percentual,

            Valor,
        }
    }
}
