/*
 * Stores payment API credentials and caches an access token with its expiry time. SetToken records
 * both values, and CurrentTokenIsValid checks the expiry against local time.
 */
using System;

namespace Pelnerex.SharedKernel.Domain.Model.Settings;

public class PaymentSettings
{
    public string ClientId { get; set; }
    public string ClientSecret { get; set; }
    public string TokenPrivado { get; set; }
    public string Url { get; set; }
    public string CurrentToken { get; private set; }
    public DateTime? DataExpiracaoToken { get; private set; }

    public bool CurrentTokenIsValid()
    {
        // A null expiry makes the lifted comparison false, so a token stored without an expiry
        // always counts as invalid.
        return this.DataExpiracaoToken > DateTime.Now;
    }

    public void SetToken(string token, DateTime? dataExpiracao)
    {
        this.CurrentToken = token;
        this.DataExpiracaoToken = dataExpiracao;
    }
}
