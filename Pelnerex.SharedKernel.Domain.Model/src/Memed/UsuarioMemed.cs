namespace Pelnerex.SharedKernel.Domain.Model.Memed
{
    /// <summary>
    /// A prescriber as the prescription service takes it (its attribute names, lowercase); the
    /// login is the external id. token is filled once the service knows the prescriber.
    /// </summary>
    public class UsuarioMemed
    {
        public UsuarioMemed()
        {
        }

        public UsuarioMemed(string login, string nome, string sobrenome, string nascimento, string uf, string crm)
        {
            external_id = login;
            this.nome = nome;
            this.sobrenome = sobrenome;
            data_nascimento = nascimento;
            this.uf = uf;
            this.crm = crm;
        }

        public string external_id { get; set; }
        public string nome { get; set; }
        public string sobrenome { get; set; }
        public string data_nascimento { get; set; }
        public string uf { get; set; }
        public string crm { get; set; }
        public string token { get; set; }
    }
}
