using System.Collections.Generic;
using Pelnerex.SharedKernel.Auth.Domain.Model.Entities;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Dtos;

public class Permissionamento
{
    /// <summary>
    /// Each flag defaults to false, so a new instance grants nothing until set.
    /// </summary>
    public bool View { get; set; }      // pages/recursos do app
    public bool Update { get; set; }    // permite alterar o conteúdo
    public bool Create { get; set; }    // permite criar novo conteúdo
    public bool Delete { get; set; }    // permite excluir o conteúdo
    public bool Show { get; set; }      // permite ver na lista de navegação
    public bool Auditar { get; set; }   // permite auditar a página

    /// <summary>
    /// Starts empty, never null after construction, so callers can add without checks.
    /// </summary>
    public IList<RecursoAppAuth> Extra { get; set; }

    public Permissionamento()
    {
        Extra = new List<RecursoAppAuth>();
    }
}
