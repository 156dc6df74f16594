/*
 * Queues refresh requests per app deploy and rebuilds the contract and permission materialized
 * views that the local permission check reads.
 */
using Fenbetec.Auth.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Linq;

namespace Fenbetec.Auth.Dominio.Servicos
{
    public class ServicoRefresh : ServicoCrud<Refresh>
    {
        ServicoConsulta<AppDeploy> _servicoAppDeploy;
        public ServicoRefresh(IRepositorioHelper repositorioHelper, ServicoConsulta<AppDeploy> servicoAppDeploy) : base(repositorioHelper)
        {
            this._servicoAppDeploy = servicoAppDeploy;
        }
        public void AtualizarApp(AppDeploy appDeploy)
        {

            // A pending request is one with AtualizadoEm still null, so repeated calls for the
            // same deploy add at most one pending Refresh.
            if (!this.Consulta(x => x.AppDeploy.Id == appDeploy.Id && x.AtualizadoEm == null).Any())
            {
                this.Inclui(new Refresh() { AppDeploy = appDeploy }, "Sistema");
            }
        }
        public bool RefreshPermissoesLocais()
        {
            try
            {
                 // Both views are rebuilt in a single command, in the schema given by the current
                 // parameters.
                 this.ExecutaFunctionScalar($"REFRESH MATERIALIZED VIEW {ServicoParametro.ParametrosAtuais.SchemaApp}.CONTRATOMATERIALIZED;REFRESH MATERIALIZED VIEW {ServicoParametro.ParametrosAtuais.SchemaApp}.PERMISSIONAMENTOMATERIALIZED; ");
                return true;
            }
            catch (Exception e)
            {
                // A failure is kept in Mensagens and reported as false instead of being rethrown.
                Mensagens.Add(e);
                return false;
            }
        }
    }
}
