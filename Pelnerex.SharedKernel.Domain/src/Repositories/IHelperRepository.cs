using Pelnerex.SharedKernel.Domain.Model.Dtos;

namespace Pelnerex.SharedKernel.Domain.Repositories
{
    /// <summary>
    /// Opens a session on the database the connection names; the data layer implements it.
    /// </summary>
    public interface IHelperRepository
    {
        ISessionRepository OpenSession(Connection connection);
    }
}
