/*
 * Validates ListaEspera entries so that a beneficiary is not queued twice for the same contracted
 * user.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;


namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoListaEspera : ServicoCrud<ListaEspera>
    {
        public ServicoListaEspera(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }

        public override bool Valida(ListaEspera entidade)
        {
            // Entries without a Beneficiario pass unchecked; otherwise another record with the
            // same beneficiary and UsuarioMed ids fails validation, while the entry's own Id is
            // excluded so updates succeed.
            if (entidade.Beneficiario != null)
            {
                if (Consulta(x => x.Id != entidade.Id && x.Beneficiario.Id == entidade.Beneficiario.Id && x.UsuarioMed.Id == entidade.UsuarioMed.Id).Count > 0)
                {
                    Mensagens.Add("O beneficiário já está na lista de espera para esse contratado");
                    return false;
                }
            }
            return true;
        }


    }
}
