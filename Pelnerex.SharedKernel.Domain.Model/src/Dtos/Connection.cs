namespace Pelnerex.SharedKernel.Domain.Model.Dtos
{
    /// <summary>
    /// Where a session connects: the tenant (or auth) database and the assembly that maps it.
    /// </summary>
    public class Connection
    {
        public string Server { get; set; }
        public string Port { get; set; }
        public string Database { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string DomainAssembly { get; set; }
    }
}
