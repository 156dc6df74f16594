/*
 * Service protocol entity holding requester, beneficiary, address and message data. The name and
 * e-mail setters normalise case on every assignment. TemEnderecoCompleto reports whether the
 * required address parts are filled, and ValidaProtocoloSigiloso hides the text fields of a
 * confidential protocol from users outside the allowed cases. The constructor sets both service
 * flags and Sigiloso to false and the requester type to Beneficiario.
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades;

using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System;

public class Protocolo : EntidadeBase, IAggregateRoot
{
    public Protocolo()
    {
        AtendimentoPreferencial = false;
        PortadorNecessidadeEspecial = false;
        Sigiloso = false;
        // The full namespace names the enum type, since inside the class the bare name also refers
        // to this property.
        TipoSolicitanteProtocolo = Pelnerex.LorlaTec.Dominio.ObjetosValor.TipoSolicitanteProtocolo.Beneficiario;
    }

    /// <summary>
    /// Only Cep, Logradouro, Bairro, Municipio and UfMunicipio are checked. A blank
    /// NumeroLogradouro or ComplementoEndereco still counts as complete, while a Bairro of only
    /// spaces returns false.
    /// </summary>
    public bool TemEnderecoCompleto()
    {
        return (!string.IsNullOrWhiteSpace(this.Cep)
            && !string.IsNullOrWhiteSpace(this.Logradouro)
            && !string.IsNullOrWhiteSpace(this.Bairro)
            && !string.IsNullOrWhiteSpace(this.Municipio)
            && !string.IsNullOrWhiteSpace(this.UfMunicipio));
    }

    private void SetNomeBeneficiario(string value)
    {
        // ToUpper uses the current culture; a null value stays null.
        _nomeBeneficiario = value?.ToUpper();
    }

    private void SetEmail(string value)
    {
        _email = value?.ToLower();
    }

    /// <summary>
    /// Works on the entidade argument, not on this, and changes it in place before returning the
    /// same instance. Masking happens only when the protocol is confidential, the user's Tipo is
    /// not exactly "Administrador" (case-sensitive), and the user's Login differs from Responsavel.
    /// For example, a confidential protocol read by a non-admin who is not its responsible user
    /// gets Assunto, Mensagem, Resposta and ObservacaoInterna all replaced by msg. A null entidade
    /// throws NullReferenceException, and so does a null usuarioMed when the protocol is
    /// confidential.
    /// </summary>
    public Protocolo ValidaProtocoloSigiloso(Protocolo entidade, UsuarioMed usuarioMed, string msg)
    {
        if ((entidade.Sigiloso && usuarioMed.Tipo != "Administrador") && entidade.Responsavel != usuarioMed.Login)
        {
            entidade.Assunto = msg;
            entidade.Mensagem = msg;
            entidade.Resposta = msg;
            entidade.ObservacaoInterna = msg;
        }
        return entidade;
    }

    [Obrigatorio]
    public UnidadeAtendimento UnidadeAtendimento { get; set; }

    [Obrigatorio, Unico(false), TamanhoString(50), ExibirAuditoria]
    public string NumeroProtocolo { get; set; }

    [Obrigatorio, NaoSerializarOData]
    public FormaAtendimento FormaAtendimento { get; set; }

    [TamanhoString(70), NaoSerializarOData]
    public string OutraFormaAtendimento { get; set; }

    [NaoSerializarOData]
    public bool AtendimentoPreferencial { get; set; }

    [NaoSerializarOData]
    public bool PortadorNecessidadeEspecial { get; set; }

    [TamanhoString(50)]
    public string NumeroCartaoBeneficiario { get; set; }

    [TamanhoString(20)]
    public string CpfCnpj { get; set; }

    private string _nomeBeneficiario;

    [TamanhoString(100)]
    public string NomeBeneficiario
    {
        get { return _nomeBeneficiario; }
        set
        {
            // The raw value is stored first and then replaced by its upper-case form, so an input
            // of "abc" is read back as "ABC".
            _nomeBeneficiario = value;
            SetNomeBeneficiario(value);
        }
    }

    public DateTime? DataNascimentoBeneficiario { get; set; }

    public TipoSolicitanteProtocolo? TipoSolicitanteProtocolo { get; set; }

    [NaoSerializarOData]
    public TipoBeneficiario? TipoBeneficiario { get; set; }

    [TamanhoString(50), NaoSerializarOData]
    public string NumeroProtocoloOrigem { get; set; }

    [TamanhoString(10), NaoSerializarOData]
    public string RegistroAnsOrigem { get; set; }

    [NaoSerializarOData]
    public SolicitanteProtocolo? SolicitanteProtocolo { get; set; }

    [TamanhoString(70), NaoSerializarOData]
    public string GrauRelacionamento { get; set; }

    [Obrigatorio, TamanhoString(100)]
    public string NomeSolicitante { get; set; }

    private string _email;

    [TamanhoString(70), ContaEmail]
    public string Email
    {
        get { return _email; }
        set
        {
            // Same pattern as NomeBeneficiario: the raw value is overwritten by its lower-case
            // form.
            _email = value;
            SetEmail(value);
        }
    }

    [TamanhoString(20)]
    public string NumeroTelefoneFixo { get; set; }

    [TamanhoString(20)]
    public string NumeroTelefoneCelular { get; set; }

    [TamanhoString(10), NaoSerializarOData]
    public string Cep { get; set; }

    [TamanhoString(100), NaoSerializarOData]
    public string Logradouro { get; set; }

    [TamanhoString(20), NaoSerializarOData]
    public string NumeroLogradouro { get; set; }

    [TamanhoString(255), NaoSerializarOData]
    public string ComplementoEndereco { get; set; }

    [TamanhoString(100), NaoSerializarOData]
    public string Bairro { get; set; }

    [TamanhoString(100), NaoSerializarOData]
    public string Municipio { get; set; }

    [TamanhoString(2), NaoSerializarOData]
    public string UfMunicipio { get; set; }

    public TipoProtocolo? TipoProtocolo { get; set; }

    public CategoriaProtocolo? CategoriaProtocolo { get; set; }

    [NaoSerializarOData]
    public SentimentoCliente? SentimentoCliente { get; set; }

    [Obrigatorio, TamanhoString(130)]
    public string Assunto { get; set; }

    [Obrigatorio, TamanhoString(70)]
    public string Responsavel { get; set; }

    [Obrigatorio, TamanhoString(1500)]
    public string Mensagem { get; set; }

    [Obrigatorio]
    public StatusProtocolo StatusProtocolo { get; set; }

    [TamanhoString(1500)]
    public string Resposta { get; set; }

    [TamanhoString(5000), NaoSerializarOData]
    public string ObservacaoInterna { get; set; }

    [Obrigatorio, TamanhoString(70)]
    public string LoginInclusao { get; set; }

    [Obrigatorio]
    public DateTime DataInclusao { get; set; }

    [TamanhoString(70), NaoSerializarOData]
    public string LoginAlteracao { get; set; }

    public bool Sigiloso { get; set; }

    public int? QuantidadeEnvioEmail { get; set; }

    public FinalizacaoProtocolo? FinalizacaoProtocolo { get; set; }

    public ClassificacaoProtocolo? ClassificacaoProtocolo { get; set; }

    [TamanhoString(100)]
    public string Departamento { get; set; }
}
