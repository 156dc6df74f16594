using System;

namespace Fenbetec.Dominio.NFSe
{
    /// <summary>
    /// Lote de RPS
    /// </summary>
    public class LoteNfsRpsViewModel
    {
        public long Id { get; set; }
        public LoteNfsViewModel LoteNfsViewModel { get; set; }
        /// <summary>
        /// Combined with Serie to identify the RPS.
        /// </summary>
        public long NumeroRps { get; set; }
        public string Serie { get; set; }

        /// <summary>
        /// Deve ser o código TipoDocumentoNfsType
        /// </summary>
        public int Tipo { get; set; }

        public DateTime DataEmissao { get; set; }

        /// <summary>
        /// Deve ser o código StatusNfsType
        /// </summary>
        public int Status { get; set; }

        public decimal ValorServicos { get; set; }
        public decimal ValorDeducoes { get; set; }
        public decimal ValorPis { get; set; }
        public decimal ValorCofins { get; set; }
        public decimal ValorInss { get; set; }
        public decimal ValorIr { get; set; }
        public decimal ValorCsll { get; set; }

        /// <summary>
        /// Apenas informativo. Utilizado pela prefeitura de bh
        /// </summary>
        public bool IssRetido { get; set; }

        public decimal ValorIss { get; set; }

        /// <summary>
        /// Apenas informativo. Utilizado pela prefeitura de bh
        /// </summary>
        public decimal OutrasRetencoes { get; set; }

        public decimal BaseCalculo { get; set; }
        /// <summary>
        /// Rate applied to BaseCalculo.
        /// </summary>
        public decimal Aliquota { get; set; }
        public decimal ValorLiquido { get; set; }

        /// <summary>
        /// Apenas informativo. Utilizado pela prefeitura de bh
        /// </summary>
        public decimal ValorIssRetido { get; set; }

        public decimal DescontoCondicionado { get; set; }
        public decimal DescontoIncondicionado { get; set; }

        /// <summary>
        /// O item de lista de serviço é normalmente informado pelo medico durante o cadastro
        /// do serviço no sistema.
        /// Exemplo do valor desse campo: 04.05
        /// </summary>
        public string ItemListaServico { get; set; }

        public long CodigoCnae { get; set; }

        /// <summary>
        /// Algumas tributações seguem uma regra interna do munícipio, sendo necessário informar
        /// esse campo da NFS-e.
        /// O campo pode ser consultado dentro do XML A do RPS, depois que ele é gerado.
        /// </summary>
        public string CodigoTributacaoMunicipio { get; set; }

        public string Discriminacao { get; set; }

        public string TomadorCnpjCpf { get; set; }
        public string TomadorRazaoSocial { get; set; }
        public string TomadorEndereco { get; set; }
        public string TomadorEnderecoNumero { get; set; }
        public string TomadorEnderecoBairro { get; set; }
        public long TomadorEnderecoCodigoMunicipioIbge { get; set; }
        public string TomadorEnderecoUf { get; set; }
        /// <summary>
        /// Numeric, so leading zeros are not kept.
        /// </summary>
        public long TomadorEnderecoCep { get; set; }
        public string TomadorContatoTelefone { get; set; }
        public string TomadorContatoEmail { get; set; }
        public string TomadorInscricaoMunicipal { get; set; }

        /// <summary>
        /// Doc. Prefeitura de BH - 1: optante pelo simples nacional - 2 não 
        /// optante pelo simples - 3 MEI
        /// </summary>
        public bool OptanteSimplesNacional { get; set; }

        /// <summary>
        /// Conforme tabela da Prefeitura de BH: 1: Tributação no município - 
        /// 2 Tributação fora do Município - 3 Isenção ISS - 4 imune - 5 Suspensa 
        /// por decisão judicial - 6 suspensa por procedimento administrativo
        /// </summary>
        public int NaturezaOperacao { get; set; }

        /// <summary>
        /// Somente informativo pela legislação de BH
        /// </summary>
        public bool IncentivadorCultural { get; set; }

        /// <summary>
        /// Apenas retorno. Quando o RPS for convertido para NFS-e esse campo deve ser 
        /// preenchido com o número da mesma
        /// </summary>
        public string NumeroNfs { get; set; }

        /// <summary>
        /// Código de verificação da NFS-e
        /// </summary>
        public string CodigoVerificacao { get; set; }

        /// <summary>
        /// Apenas retorno. Campo preenchido quando o serviço retorna a nota com o link para 
        /// impressão
        /// </summary>
        public string LinkImpressao { get; set; }

        /// <summary>
        /// 0 - Não informado
        /// 1 - Micro Empresa Municipal
        /// 2 - Estimativa
        /// 3 - Sociedade de Profissionais
        /// 4 - Cooperativa
        /// 5 - Microempresaria Individual - MEI
        /// 6 - Microempresa ou Empresa de Pequeno Porte - ME EPP
        /// </summary>
        public int RegimeEspecialTributacao { get; set; }
    }
}
