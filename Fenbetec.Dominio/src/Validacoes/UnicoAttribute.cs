using System.ComponentModel.DataAnnotations;

namespace Fenbetec.Dominio.Validacoes
{
    /// <summary>
    /// Marks a field whose value may be held by one record only. The check needs the database, so
    /// it runs in ServicoConsulta.ValidaUnicidadeRecursivamente; here it always passes.
    /// </summary>
    public class UnicoAttribute : ValidationAttribute
    {
        public UnicoAttribute(bool ignorarNull = false)
        {
            IgnorarNull = ignorarNull;
            ErrorMessage = "menu.validacoes.unique";
            ErrorMessageColecao = "menu.validacoes.unique.colecao";
        }

        public bool IgnorarNull { get; set; }

        public string ErrorMessageColecao { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            return ValidationResult.Success;
        }
    }
}
