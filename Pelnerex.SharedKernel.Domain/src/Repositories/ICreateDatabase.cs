using Pelnerex.SharedKernel.Domain.Model.Dtos;
using System.Threading.Tasks;

namespace Pelnerex.SharedKernel.Domain.Repositories
{
    /// <summary>
    /// Creates the database dataBase as a copy of templateDb, on the server of the connection.
    /// </summary>
    public interface ICreateDatabase
    {
        Task Create(string dataBase, string templateDb, Connection connection);
    }
}
