/*
 * Describes an insurance plan with a required name, type and integration system. Its optional
 * fields are the ANS registry, company name, TISS version and web service address. The CNPJ setter
 * stores a normalised form of the input.
 */
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Extensions;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class Convenio : EntityBase, IAggregateRoot
    {
        [Obrigatorio]
        [TamanhoString(100)]
        public string Nome { get; set; }

        [TamanhoString(10)]
        public string RegistroAns { get; set; }

        [TamanhoString(70)]
        public string RazaoSocial { get; set; }

        [TamanhoString(18)]
        public string Cnpj
        {
            get { return _cnpj; }
            set 
            { 
                _cnpj = value;
                SetCnpj(value);
            }
        }

        [TamanhoString(100)]
        public string LoginResponsavelPadraoProtocolo { get; set; }

        [Obrigatorio]
        public TipoConvenio TipoConvenio { get; set; }

        [Obrigatorio]
        public SistemaIntegracao SistemaIntegracao { get; set; }

        public VersaoTiss? VersaoTiss { get; set; }

        [TamanhoString(200)]
        public string UrlWebServiceTiss { get; set; }


        void SetCnpj(string value)
        {
            // As with the beneficiary's documents, the stored CNPJ is the RemoveMask result, not
            // the value as assigned.
            _cnpj = value.RemoveMask();
        }

        private string _cnpj;
    }
}
