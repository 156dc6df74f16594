/*
 * Flattens a Contrato into its Id plus nested view models for its Empresa and AppDeploy, which are
 * built by those classes' own constructors.
 */
using Fenbetec.Auth.Dominio.Entidades;

namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class ContratoViewModel
    {
        public ContratoViewModel() { }
        public ContratoViewModel(Contrato contrato)
        {
            Id = contrato.Id;
            // Both nested constructors read members of their argument, so a Contrato whose Empresa
            // or AppDeploy is null throws here.
            Empresa = new EmpresaViewModel(contrato.Empresa);
            AppDeploy = new AppDeployViewModel(contrato.AppDeploy);
        }
        

        public long Id { get; set; }
        public EmpresaViewModel Empresa { get; set; }
        public AppDeployViewModel AppDeploy { get; set; }
    }
}
