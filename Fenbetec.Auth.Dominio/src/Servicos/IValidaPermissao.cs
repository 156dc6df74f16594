namespace Fenbetec.Auth.Dominio.Servicos
{
    /// <summary>Interface IValidaPermissao</summary>
    public interface IValidaPermissao
    {
        /// <summary>Valida a permissao.</summary>
        /// <param name="perfilId">The perfil id.</param>
        /// <param name="recursoNome">Name of the recurso.</param>
        /// <param name="recursoAcao">The recurso acao.</param>
        /// <param name="token">The token.</param>
        /// <returns>Um bool.</returns>
        bool ValidaPermissao(long perfilId, string recursoNome, string recursoAcao, string token);
        /// <summary>Valida contrato.</summary>
        /// <param name="contratoId">The contrato id.</param>
        /// <returns>Um bool.</returns>
        bool ValidaContrato(long contratoId);
    }
}
