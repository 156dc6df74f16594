/*
 * Copies Id, RazaoSocial, NomeFantasia and CnpjCpf from an Empresa entity. The parameterless
 * constructor leaves all four at their defaults.
 */
using Fenbetec.Auth.Dominio.Entidades;

namespace Fenbetec.Auth.Dominio.ViewModels
{
    public class EmpresaViewModel
    {
        /// <summary>
        /// Reads empresa's members directly, so a null argument throws on the first access.
        /// </summary>
        public EmpresaViewModel(Empresa empresa)
        {
            Id = empresa.Id;
            RazaoSocial = empresa.RazaoSocial;
            NomeFantasia = empresa.NomeFantasia;
            CnpjCpf = empresa.CnpjCpf;
        }
        public EmpresaViewModel()
        {

        }


        public long Id { get; set; }
        public string RazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        public string CnpjCpf { get; set; }
    }
}
