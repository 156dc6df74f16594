/*
 * Validates an Empresa before the base CRUD service saves it. On top of the base checks, it adds a
 * message when another stored Empresa already has the same NomeFantasia or the same RazaoSocial.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;
using System.Linq;
using Fenbetec.Dominio.Extensoes;

namespace Fenbetec.Auth.Dominio.Servicos
{
    /// <summary>
    /// Serviço da entidade Empresa
    /// </summary>
    public class ServicoEmpresa : ServicoCrud<Empresa>
    {
        public ServicoEmpresa(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }

        public override bool Valida(Empresa entidade)
        {
            if (base.Valida(entidade))
            {
                // Excluding the entity's own Id keeps an existing record from clashing with itself
                // when it is saved again unchanged.
                if (Consulta(x => x.NomeFantasia == entidade.NomeFantasia && x.Id != entidade.Id).Any())
                    Mensagens.Add(entidade.GetPropertyName(x => x.NomeFantasia).FromPascalToCamelCase(), "Nome fantasia da empresa já cadastrado!");

                if (Consulta(x => x.RazaoSocial == entidade.RazaoSocial && x.Id != entidade.Id).Any())
                    Mensagens.Add(entidade.GetPropertyName(x => x.RazaoSocial).FromPascalToCamelCase(), "Razão social da empresa já cadastrada!");

                return base.Valida(entidade);
            }

            // Reached only when the first base check fails, so the name lookups are skipped and
            // the result comes from the messages already recorded.
            return !Mensagens.HasErro();
        }
    }
}
