/*
 * Message shapes for package lookups. Consulta carries a request's filters and paging, and Retorno
 * carries the paged answer with a total, Pacote rows and an execution Status. Each Pacote nests
 * its providers, alternative items and composition details. Filter fields are nullable so a
 * criterion can be left unset, but some reply fields are not nullable and read as zero when
 * absent.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.WebService.Sispac
{
    [XmlRoot("retorno")]
    public class Retorno
    {
        public long? total { get; set; }

        /// <summary>
        /// The XML uses a rows element with one pacote element per item; the property name Rows
        /// itself does not appear.
        /// </summary>
        [XmlArray("rows")]
        [XmlArrayItem("pacote")]
        public List<Pacote> Rows { get; set; }

        [XmlElement("status")]
        public Status Status { get; set; }

        public int? offset { get; set; }

        public int? limit { get; set; }
    }

    /// <summary>
    /// The filters reuse Pacote field names such as cd_pacote and st_pacote, but tp_tabela is a
    /// string here and an int in Alternativo and Detalhe.
    /// </summary>
    [XmlRoot("consulta")]
    public class Consulta
    {
        public int? cd_uni_ori { get; set; }
        public long? cd_pacote { get; set; }
        public long? cd_item { get; set; }
        public string tp_tabela { get; set; }
        public string tp_acomodacao { get; set; }
        public int? st_pacote { get; set; }
        public int? cd_espec { get; set; }
        public int? et_pacote { get; set; }
        public int? tp_pacote { get; set; }
        public string dt_referencia { get; set; }
        public long? cd_prest { get; set; }
        public long? cd_cpf_cnpj { get; set; }
        public int? tp_internacao { get; set; }
        public int? ind_hm { get; set; }
        public int? ind_anestesista { get; set; }
        public int? ind_auxiliar { get; set; }
        public int? tp_rede { get; set; }
        public int? ind_opme { get; set; }
        public int? ind_diaria { get; set; }
        public int? offset { get; set; }
        public int? limit { get; set; }
    }

    /// <summary>
    /// One package: origin unit, item, quantities and money values as nullable decimals, status
    /// codes, and validity and publication dates as strings, plus three nested lists.
    /// </summary>
    public class Pacote
    {
        public int? cd_uni_ori { get; set; }
        public string nm_uni_ori { get; set; }

        [XmlArray("prestadores")]
        [XmlArrayItem("prestador")]
        public List<Prestador> Prestadores { get; set; }
        public long? cd_item { get; set; }
        public string ds_item { get; set; }
        public decimal? qt_servico { get; set; }
        public decimal? vl_total { get; set; }
        public long? cd_pacote { get; set; }
        public int? st_pacote { get; set; }
        public int? et_pacote { get; set; }
        public string tp_acomodacao { get; set; }
        public int? tp_pacote { get; set; }
        /// <summary>
        /// cd_espec is not nullable here, unlike in Consulta, so a missing value reads as 0.
        /// </summary>
        public long cd_espec { get; set; }
        public int? tp_internacao { get; set; }
        public int? ind_hm { get; set; }
        public int? ind_anestesista { get; set; }
        public int? ind_auxiliar { get; set; }
        public int? tp_rede { get; set; }
        public int? ind_opme { get; set; }
        public int? ind_diaria { get; set; }
        public string dt_inicio_vigencia { get; set; }
        public string dt_fim_vigencia { get; set; }
        public string dt_publicacao { get; set; }
        public string dt_aprovacao_reprovacao { get; set; }
        public decimal? vl_pacote { get; set; }
        public int? vr_pacote { get; set; }
        public decimal? vl_mat { get; set; }
        public decimal? vl_med { get; set; }
        public decimal? vl_opme { get; set; }
        public decimal? vl_diarias { get; set; }
        public decimal? vl_tax_gas { get; set; }
        public decimal? vl_proc { get; set; }

        /// <summary>
        /// Items are written as alternativo inside itens_alternativos, and as detalhe inside
        /// detalhes.
        /// </summary>
        [XmlArray("itens_alternativos")]
        [XmlArrayItem("alternativo")]
        public List<Alternativo> itens_alternativos { get; set; }

        [XmlArray("detalhes")]
        [XmlArrayItem("detalhe")]
        public List<Detalhe> Detalhes { get; set; }
    }

    /// <summary>
    /// Alternative item of a package: code, description, quantity, composition type, table and
    /// unit. XmlSerializer ignores the JsonProperty attribute, so in XML the composition element
    /// keeps the accented property name.
    /// </summary>
    public class Alternativo
    {
        public long? cd_item { get; set; }
        public string ds_item { get; set; }
        public decimal? qt_servico { get; set; }
        /// <summary>
        /// Binds to the tp_composicao key of the reply, spelled as in the detail items.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tp_composicao")]
        public int? tp_composicão { get; set; }
        public int? tp_tabela { get; set; }
        public int? unidade_medida { get; set; }
    }

    /// <summary>
    /// Composition line of a package and the item of detalhes; it has the same item fields as
    /// Alternativo plus vl_total.
    /// </summary>
    public class Detalhe
    {
        public int? tp_composicao { get; set; }
        public int? tp_tabela { get; set; }
        public long? cd_item { get; set; }
        public string ds_item { get; set; }
        public decimal? qt_servico { get; set; }
        public decimal? vl_total { get; set; }
        public int? unidade_medida { get; set; }
    }

    /// <summary>
    /// Execution result of a lookup; id_status_execucao is not nullable, so a missing id reads as
    /// 0.
    /// </summary>
    public class Status
    {
        public string ds_status_execucao { get; set; }
        public int id_status_execucao { get; set; }
    }

    /// <summary>
    /// Provider linked to a package; cd_prest and cd_cpf_cnpj are non-nullable longs, so missing
    /// values read as 0 and the document number keeps no leading zeros.
    /// </summary>
    public class Prestador
    {
        public string nm_prest { get; set; }
        public long cd_prest { get; set; }
        public long cd_cpf_cnpj { get; set; }
    }
}
