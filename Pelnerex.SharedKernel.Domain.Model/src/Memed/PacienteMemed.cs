/*
 * Builds the prescription service's patient payload, flattening an Endereco into its long-form
 * text and its municipality; the other arguments are copied as given.
 */
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;

namespace Pelnerex.SharedKernel.Domain.Model.Memed
{
    /// <summary>
    /// A patient as the prescription service takes it (its attribute names, lowercase).
    /// </summary>
    public class PacienteMemed
    {
        public PacienteMemed()
        {
        }

        public PacienteMemed(string cpf, string nome, string nomeMae, string telefone, Endereco endereco, double? peso, double? altura)
        {
            this.cpf = cpf;
            this.nome = nome;
            // nomeMae lands in nome_mae, the only field whose name differs from its parameter.
            nome_mae = nomeMae;
            this.telefone = telefone;
            // A null endereco leaves both endereco and cidade null rather than throwing.
            this.endereco = endereco?.GetEnderecoExtenso();
            cidade = endereco?.Municipio;
            this.peso = peso;
            this.altura = altura;
        }

        public string cpf { get; set; }
        public string nome { get; set; }
        public string nome_mae { get; set; }
        public string telefone { get; set; }
        public string endereco { get; set; }
        public string cidade { get; set; }
        public double? peso { get; set; }
        public double? altura { get; set; }
    }
}
