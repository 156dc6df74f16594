/*
 * Names a resource and an action as a plain pair of strings.
 */
namespace Pelnerex.SharedKernel.Domain.Model.Settings;

public class RecursoSettings
{
    public string Nome { get; set; }
    public string Acao { get; set; }
}
