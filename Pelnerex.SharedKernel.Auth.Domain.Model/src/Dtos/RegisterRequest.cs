/*
 * Sign-up payload describing a person or company (documents, names, address) and its first user
 * (name, login, mobile number), with optional profile names and a plan id. Several fields carry
 * the Obrigatorio attribute, and Login is trimmed on assignment.
 */
using System.Collections.Generic;
using Pelnerex.SharedKernel.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

public class RegisterRequest
{
    public TipoPessoa TipoPessoa { get; set; }

    public string Rg { get; set; }

    [Obrigatorio]
    public string CnpjCpf { get; set; }

    public string Ie { get; set; }


    [Obrigatorio]
    public string RazaoSocial { get; set; }

    public string NomeFantasia { get; set; }

    [Obrigatorio]
    public Endereco Endereco { get; set; }

    [Obrigatorio]
    public string Usuario { get; set; }

    private string _login;

    [Obrigatorio]
    public string Login
    {
        get => _login;
        set => _login = value.Trim();
    }

    [Obrigatorio]
    public string CelularNumero { get; set; }

    public string CaptchaResponse { get; set; }

    public List<string> Perfis { get; set; }

    /// <summary>
    /// Nullable, so a request may leave out the plan.
    /// </summary>
    public int? PlanoAuthId { get; set; }

        
    public RegisterRequest()
    {
        // Perfis starts empty rather than null, so it can be enumerated or added to without a null
        // check.
        Perfis = new List<string>();
    }    
}
