/*
 * Models the IR statement response, where Item holds a DemonstrativoIR or an Erro. The statement
 * carries a total, a contract code, per-beneficiary values and the titles with their IR amounts.
 * Most members are public fields, which XmlSerializer reads and writes the same way as properties.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pelnerex.Dratarel.Integracao.ViewModels.Integracao.Ir
{
    [XmlRoot(ElementName = "RespostaIR", Namespace = "http://operadora.example/integracao/schemas")]
    public class RespostaIR
    {
        public Cabecalho Cabecalho;
        [XmlElement("DemonstrativoIR", typeof(DemonstrativoIR))]
        [XmlElement("Erro", typeof(Erro))]
        public object Item;
    }

    public class DemonstrativoIR
    {
        public decimal ValorTotal;
        public string CodigoContrato;

        [XmlElement("Beneficiarios")]
        public Beneficiarios[] Beneficiarios;
        /// <summary>
        /// Nested here, this element is named TitulosIR after the field, not Titulos, because the
        /// type's XmlRoot applies only at top level.
        /// </summary>
        public TitulosIR TitulosIR;

    }

    public class Beneficiarios
    {
        public string Nome;
        public string Parentesco;
        public string CPF;
        public decimal Valor;
        public string DataNascimento;
    }

    public class TituloIR
    {
        public string NumeroDocumento { get; set; }
        public string DataVencimento { get; set; }
        public string ValorTitulo { get; set; }
        public string DataPagamento { get; set; }
        public string ValorPago { get; set; }
        public string ValorIR { get; set; }
    }

    [XmlRoot(ElementName = "Titulos")]
    public class TitulosIR
    {
        /// <summary>
        /// Flattened into repeated Titulo elements directly inside the element that holds this
        /// object.
        /// </summary>
        [XmlElement(ElementName = "Titulo")]
        public List<TituloIR> Titulo { get; set; }
    }
}
