/*
 * Keeps a per-provider count of requested procedures and serves each provider's most requested
 * ones. AtualizaProcedimentosRecorrentes creates or increments a count for each procedure
 * requested in a GuiaSpSadt. ConsultaPorContratado reads the top twenty by count as view models,
 * and Valida allows only one row per provider and procedure.
 */
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Pelnerex.LorlaTec.Dominio.ViewModels;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoProcedimentoRecorrente : ServicoCrud<ProcedimentoRecorrente>
    {
        public ServicoProcedimentoRecorrente(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        { }

        /// <summary>
        /// A second row for the same provider and procedure is refused. The entity's own Id is left
        /// out, so an Altera of an existing row passes.
        /// </summary>
        public override bool Valida(ProcedimentoRecorrente entidade)
        {
            var valido = true;

            //Consiste se já existe algum registro do mesmo procedimento para o contratado informado
            if (Consulta(x => x.Contratado.Id == entidade.Contratado.Id && x.Procedimento.Id == entidade.Procedimento.Id && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Procedimento).FromPascalToCamelCase(), "Procedimento já cadastrado!!");

                valido = false;
            }

            return valido;
        }
        /// <summary>
        /// Queries a repository session directly and projects each row to a view model with
        /// StatusIntegracao.Nenhum, highest Quantidade first, limited to 20. ToList runs inside the
        /// using block, so the query completes before the session is disposed.
        /// </summary>
        public System.Collections.Generic.IList<ProcedimentoAtendimentoViewModel> ConsultaPorContratado(long contratadoId)
        {
            using (var sessao = Repositorio.AbrirSessao())
            {
                return sessao.GetRepositorioConsulta<ProcedimentoRecorrente>()
                    .Consulta().Where(x => x.Contratado.Id == contratadoId).OrderByDescending(x => x.Quantidade)
                    .Select(x => new ProcedimentoAtendimentoViewModel { Procedimento = x.Procedimento, StatusIntegracao = StatusIntegracao.Nenhum })
                    .Take(20)
                    .ToList();
            }
        }


        /// <summary>
        /// For each requested procedure, the row for the requesting provider is looked up. A
        /// missing row is created with Quantidade 1 through Inclui; an existing row goes, for
        /// example, from 3 to 4 and is saved with Altera.
        /// </summary>
        public void AtualizaProcedimentosRecorrentes(GuiaSpSadt entidade, string loginUsuario)
        {
            foreach (var procedimentoSolicitado in entidade.ProcedimentosSolicitados)
            {   
                var procedimentoRecorrente = Consulta(x => x.Procedimento.Id == procedimentoSolicitado.Procedimento.Id && x.Contratado.Id == entidade.ContratadoConvenioSolicitante.Contratado.Id)
                    .FirstOrDefault();

                if (procedimentoRecorrente == null)
                {
                    procedimentoRecorrente = new ProcedimentoRecorrente()
                    {
                        Contratado = entidade.ContratadoConvenioSolicitante.Contratado,
                        Procedimento = procedimentoSolicitado.Procedimento,
                        Quantidade = 1
                    };

                    Inclui(procedimentoRecorrente, loginUsuario);
                }
                else
                {
                    procedimentoRecorrente.Quantidade++;

                    Altera(procedimentoRecorrente, loginUsuario);
                }
            }

        }
    }

}
