/*
 * Entity for a user's named record section, holding its owner, an ordering number and a list of
 * questions.
 */
namespace Pelnerex.LorlaTec.Dominio.Entidades;

using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;
using System.Collections.Generic;

public class UsuarioMedSecaoProntuario : EntidadeBase, IAggregateRoot
{
    /// <summary>
    /// Perguntas is not created here and stays null until it is assigned.
    /// </summary>
    public UsuarioMedSecaoProntuario()
    { }

    [Obrigatorio, TamanhoString(100), ExibirAuditoria]
    public string Descricao { get; set; }

    [Obrigatorio, NaoSerializarOData]
    public UsuarioMed UsuarioMed { get; set; }

    [NaoSerializarOData]
    public IList<UsuarioMedSecaoProntuarioPergunta> Perguntas { get; set; }

    [Obrigatorio]
    public int Ordenacao { get; set; }
}
