/*
 * Describes one RPS inside a batch: its numbering, service amounts and taxes, the service taker's
 * identity, address and contact, and the invoice number, verification code and print link. It
 * keeps a reference to its LoteNfsDto, whose CheckStatus reads NumeroNfs from each entry of
 * ListaRps. One constructor sets only the invoice number and the batch and leaves every other
 * member at its default. The other assigns all members and turns a null NumeroNfs,
 * TomadorContatoTelefone or CodigoVerificacao into an empty string.
 */
using System;

namespace Pelnerex.SharedKernel.Domain.NFSe
{
    public class LoteNfsRpsDto
    {
        /// <summary>
        /// Reference to the owning batch, set by both constructors. Nothing here adds this entry to
        /// that batch's ListaRps, so the caller links the two sides.
        /// </summary>
        public LoteNfsDto LoteNfsViewModel { get; set; }

        public long Id { get; set; }

        public long NumeroRps { get; set; }

        public DateTime DataEmissao { get; set; }

        public string Serie { get; set; }

        public int Tipo { get; set; }

        public string ItemListaServico { get; set; }

        public string CodigoTributacaoMunicipio { get; set; }

        public string Discriminacao { get; set; }

        public decimal ValorServicos { get; set; }

        public decimal DescontoCondicionado { get; set; }

        public decimal DescontoIncondicionado { get; set; }

        public decimal BaseCalculo { get; set; }

        public decimal ValorDeducoes { get; set; }

        public decimal ValorLiquido { get; set; }

        public decimal ValorPis { get; set; }

        public decimal ValorCofins { get; set; }

        public decimal ValorCsll { get; set; }

        public decimal ValorIr { get; set; }

        public decimal ValorInss { get; set; }

        public decimal ValorIss { get; set; }

        public decimal ValorIssRetido { get; set; }

        public bool IssRetido { get; set; }

        public decimal OutrasRetencoes { get; set; }

        public decimal Aliquota { get; set; }

        public string TomadorCnpjCpf { get; set; }

        public string TomadorRazaoSocial { get; set; }

        public long TomadorEnderecoCodigoMunicipioIbge { get; set; }

        public long TomadorEnderecoCep { get; set; }

        public string TomadorEndereco { get; set; }

        public string TomadorEnderecoNumero { get; set; }

        public string TomadorEnderecoBairro { get; set; }

        public string TomadorEnderecoUf { get; set; }

        public string TomadorContatoEmail { get; set; }

        public string TomadorContatoTelefone { get; set; }

        public string TomadorInscricaoMunicipal { get; set; }

        public bool OptanteSimplesNacional { get; set; }

        public int NaturezaOperacao { get; set; }

        public int RegimeEspecialTributacao { get; set; }

        public int Status { get; set; }

        public long CodigoCnae { get; set; }

        public bool IncentivadorCultural { get; set; }

        public string CodigoVerificacao { get; set; }

        public string LinkImpressao { get; set; }

        /// <summary>
        /// Once every entry of a batch has a value here that is not blank, LoteNfsDto.CheckStatus
        /// moves the batch to NfseEmitidaComSucesso. A blank value keeps the batch at
        /// NfseFoiEnviada.
        /// </summary>
        public string NumeroNfs { get; set; }

        /// <summary>
        /// Minimal constructor. numeroNfs is stored as given, so null stays null here, which
        /// CheckStatus treats the same as empty. Amounts stay 0, other strings stay null and
        /// DataEmissao stays default(DateTime).
        /// </summary>
        public LoteNfsRpsDto(string numeroNfs, LoteNfsDto loteNfsDto)
        {
            NumeroNfs = numeroNfs;
            LoteNfsViewModel = loteNfsDto;
        }

        /// <summary>
        /// Assigns each parameter to the property of the same name. codigoVerificacao and
        /// linkImpressao are optional and default to null.
        /// </summary>
        public LoteNfsRpsDto(LoteNfsDto loteNfsViewModel, long id, long numeroRps, string numeroNfs, DateTime dataEmissao, string serie, int tipo, string itemListaServico, string codigoTributacaoMunicipio, string discriminacao, decimal valorServicos, decimal descontoCondicionado, decimal descontoIncondicionado, decimal baseCalculo, decimal valorDeducoes, decimal valorLiquido, decimal valorPis, decimal valorCofins, decimal valorCsll, decimal valorIr, decimal valorInss, decimal valorIss, decimal valorIssRetido, bool issRetido, decimal outrasRetencoes, decimal aliquota, string tomadorCnpjCpf, string tomadorRazaoSocial, long tomadorEnderecoCodigoMunicipioIbge, long tomadorEnderecoCep, string tomadorEndereco, string tomadorEnderecoNumero, string tomadorEnderecoBairro, string tomadorEnderecoUf, string tomadorContatoEmail, string tomadorContatoTelefone, string tomadorInscricaoMunicipal, bool optanteSimplesNacional, int naturezaOperacao, int regimeEspecialTributacao, int status, long codigoCnae, bool incentivadorCultural, string codigoVerificacao = null, string linkImpressao = null)
        {
            LoteNfsViewModel = loteNfsViewModel;

            Id = id;
            NumeroRps = numeroRps;
            // Null becomes empty, so after this constructor NumeroNfs is never null. CheckStatus
            // still counts the empty string as not issued.
            NumeroNfs = numeroNfs ?? string.Empty;
            DataEmissao = dataEmissao;
            Serie = serie;
            Tipo = tipo;
            ItemListaServico = itemListaServico;
            CodigoTributacaoMunicipio = codigoTributacaoMunicipio;
            Discriminacao = discriminacao;
            ValorServicos = valorServicos;
            DescontoCondicionado = descontoCondicionado;
            DescontoIncondicionado = descontoIncondicionado;
            BaseCalculo = baseCalculo;
            ValorDeducoes = valorDeducoes;
            ValorLiquido = valorLiquido;
            ValorPis = valorPis;
            ValorCofins = valorCofins;
            ValorCsll = valorCsll;
            ValorIr = valorIr;
            ValorInss = valorInss;
            ValorIss = valorIss;
            ValorIssRetido = valorIssRetido;
            IssRetido = issRetido;
            OutrasRetencoes = outrasRetencoes;
            Aliquota = aliquota;
            TomadorCnpjCpf = tomadorCnpjCpf;
            TomadorRazaoSocial = tomadorRazaoSocial;
            TomadorEnderecoCodigoMunicipioIbge = tomadorEnderecoCodigoMunicipioIbge;
            TomadorEnderecoCep = tomadorEnderecoCep;
            TomadorEndereco = tomadorEndereco;
            TomadorEnderecoNumero = tomadorEnderecoNumero;
            TomadorEnderecoBairro = tomadorEnderecoBairro;
            TomadorEnderecoUf = tomadorEnderecoUf;
            TomadorContatoEmail = tomadorContatoEmail;
            // The phone is the only taker field that is coalesced. A null email, address, name or
            // document stays null.
            TomadorContatoTelefone = tomadorContatoTelefone ?? string.Empty;
            TomadorInscricaoMunicipal = tomadorInscricaoMunicipal;
            OptanteSimplesNacional = optanteSimplesNacional;
            NaturezaOperacao = naturezaOperacao;
            RegimeEspecialTributacao = regimeEspecialTributacao;
            Status = status;
            CodigoCnae = codigoCnae;
            IncentivadorCultural = incentivadorCultural;
            // Null becomes empty here, while LinkImpressao just below keeps null, so readers must
            // test the two fields differently.
            CodigoVerificacao = codigoVerificacao ?? string.Empty;
            LinkImpressao = linkImpressao;
        }
    }
}
