/*
 * Represents an exam with a code, description and derived synonym, plus per-plan links to
 * procedures. Assigning Codigo, Descricao or Sinonimo calls SetSinonimo, which rebuilds the
 * synonym from the current code and description. After any assignment the synonym therefore
 * matches those two values, and a value assigned to Sinonimo itself is discarded.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Exame : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(20)]
        public string Codigo
        {
            get { return _codigo; }
            set 
            {
                _codigo = value;
                SetSinonimo();
            }
        }

        [TamanhoString(100)]
        public string Descricao 
        { 
            get { return _descricao; } 
            set 
            {
                _descricao = value;
                SetSinonimo();
            }
        }

		[TamanhoString(100)]
		public string Sinonimo
		{
			get { return _sinonimo; }
			set 
			{
                _sinonimo = value;
                SetSinonimo();
			}
		}

		[Obrigatorio]
        public IList<ExameProcedimento> Procedimentos { get; set; } = new List<ExameProcedimento>();

        public bool Consulta { get; set; }

        public ExameProcedimento AddProcedimento(Procedimento procedimento, Convenio convenio)
        {
            if (Procedimentos == null)
            {
                // Re-creates the list if it was set to null after construction.
                var exameProcedimento = new List<ExameProcedimento>();
                Procedimentos = exameProcedimento;
            }

            // The new link gets Exame set to this, so it points back to its exam.
            var procedimentoExecutado = new ExameProcedimento
            {
               
                Exame = this,
                Convenio = convenio,
                Procedimento = procedimento,
            };

            Procedimentos.Add(procedimentoExecutado);

            return procedimentoExecutado;
        }

        void SetSinonimo()
        {
            // Starts from the code alone; with a blank description the synonym is just the code.
            _sinonimo = Codigo;
            int tamanhoCodigo = 0;

            if (!string.IsNullOrWhiteSpace(Codigo))
            {
                // The extra 3 accounts for the " - " separator appended below.
                tamanhoCodigo = Codigo.Length + 3;
            }

            if (!string.IsNullOrWhiteSpace(Descricao))
            {
                int quantidadeCaracteres = 100;

                if ((tamanhoCodigo + Descricao.Length) > 100)
                {
                    // When code plus description exceed 100, the description allowance shrinks by
                    // the excess. A 10-character code gives 13 and a 95-character description
                    // brings the total to 108, so the allowance is 95 - 8 = 87 and 13 + 87 = 100.
                    quantidadeCaracteres = Descricao.Length - ((Descricao.Length + tamanhoCodigo) - 100);
                }

                _sinonimo += $" - {Descricao.Truncate(quantidadeCaracteres)}";
            }
        }

        public ExameProcedimento GetExameProcedimento(long convenioId)
        {
            // Returns the first link whose plan Id matches, or null when there is none.
            return this.Procedimentos.FirstOrDefault(x => x.Convenio.Id == convenioId);
        }

        private string _codigo;
        private string _descricao;
        private string _sinonimo;
    }
}
