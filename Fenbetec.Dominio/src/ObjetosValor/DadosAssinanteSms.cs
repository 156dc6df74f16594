/*
 * Subscriber and document details carried by both ParamsSms and RetornoSms; every initializer
 * repeats the type's default value, DateTime.MinValue included.
 */
using System;

namespace Fenbetec.Dominio.ObjetosValor
{
    public class DadosAssinanteSms
    {
        public string ClienteCidade { get; set; } = null;
        public string ClienteNome { get; set; } = null;
        public string ClienteUf { get; set; } = null;
        public int ClienteCodigo { get; set; } = 0;
        public long DocumentoId { get; set; } = 0;
        public string DocumentoNumero { get; set; } = null;
        public decimal DocumentoValor { get; set; } = 0;
        public DateTime DocumentoVencimento { get; set; } = DateTime.MinValue;
    }
}
