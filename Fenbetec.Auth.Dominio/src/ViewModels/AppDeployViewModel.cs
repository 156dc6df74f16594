/*
 * Copies only the Nome of an AppDeploy entity. The parameterless constructor leaves Nome null.
 */
using Fenbetec.Auth.Dominio.Entidades;

namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class AppDeployViewModel
    {
        public AppDeployViewModel()
        {
        }

        public AppDeployViewModel(AppDeploy appDeploy)
        {
            Nome = appDeploy.Nome;
        }

        public string Nome { get; set; }
    }
}
