namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    /// <summary>
    /// A ViaCEP answer; an unknown code comes back as { "erro": true }.
    /// </summary>
    public class CepDto
    {
        public string Cep { get; set; }
        public string Logradouro { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Localidade { get; set; }
        public string Uf { get; set; }
        public string Ibge { get; set; }
        public string Gia { get; set; }
        public string Ddd { get; set; }
        public string Siafi { get; set; }
        public bool Erro { get; set; }
    }
}
