/*
 * Holds a Procedimento aggregate whose Sinonimo is derived rather than kept as given. Every setter
 * writes its field and then calls SetSinonimo, which rebuilds Sinonimo from TabelaProcedimento's
 * Codigo, Codigo and Descricao. A new instance reads Sinonimo as null until some setter runs.
 */
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Procedimento : EntityBase, IAggregateRoot
    {
        private TabelaProcedimento _tabelaProcedimento;
        private string _codigo;
        private string _descricao;
        private string _sinonimo;

        [Obrigatorio]
        public TabelaProcedimento TabelaProcedimento
        {
            get
            {
                return _tabelaProcedimento;
            }
            set
            {
                _tabelaProcedimento = value;
                SetSinonimo();
            }
        }

        [Obrigatorio]
        [TamanhoString(10)]
        public string Codigo
        {
            get
            {
                return _codigo;
            }
            set
            {
                _codigo = value;
                SetSinonimo();
            }
        }

        [Obrigatorio]
        [TamanhoString(500)]
        public string Descricao
        {
            get
            {
                return _descricao;
            }
            set
            {
                _descricao = value;
                SetSinonimo();
            }
        }

        [Obrigatorio]
        [TamanhoString(500)]
        public string Sinonimo
        {
            get
            {
                return _sinonimo;
            }
            set
            {
                // SetSinonimo overwrites the assigned value at once, so the getter returns the
                // composite text instead of what was set.
                _sinonimo = value;
                SetSinonimo();
            }
        }

        /// <summary>
        /// Joins the table code, Codigo and Descricao with single spaces, then applies
        /// Truncate(500). Table "22", code "10101012" and description "Consulta" give "22 10101012
        /// Consulta". A null TabelaProcedimento formats as empty, which leaves a leading space.
        /// </summary>
        private void SetSinonimo()
        {
            _sinonimo = string.Format("{0} {1} {2}", TabelaProcedimento?.Codigo, Codigo, Descricao).Truncate(500);
        }

        public Procedimento()
        {

        }
    }
}
