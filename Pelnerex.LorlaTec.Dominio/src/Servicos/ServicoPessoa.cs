/*
 * Manages Pessoa records and overrides Valida. Valida first unmasks the document and phone fields
 * in place and then checks the document. It rejects a document that fails both the CNPJ and CPF
 * checks, or one already stored on another person.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoPessoa : ServicoCrud<Pessoa>
    {
        public ServicoPessoa(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
        public override bool Valida(Pessoa entidade)
        {
            // The unmasking mutates the entity passed in, so the caller sees and saves the
            // unmasked values even when validation fails.
            entidade.CpfCnpj = entidade.CpfCnpj.RemoveMascara();
            entidade.TelefoneCelular = entidade.TelefoneCelular.RemoveMascara();
            entidade.TelefoneComercial = entidade.TelefoneComercial.RemoveMascara();
            if (!entidade.CpfCnpj.ValidaCnpj() && !entidade.CpfCnpj.ValidaCpf())
            {
                Mensagens.Add("O CPF/CNPJ informado não é válido");
                return false;
            }
            // The person's own Id is excluded, so re-saving an existing person with an unchanged
            // document passes.
            if (this.Consulta(x => x.CpfCnpj == entidade.CpfCnpj && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add("O CPF/CNPJ informado já está cadastrado");
                return false;
            }
            return true;
        }
    }
}
