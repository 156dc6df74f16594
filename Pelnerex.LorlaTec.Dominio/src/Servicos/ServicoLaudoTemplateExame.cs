/*
 * Serves LaudoTemplateExame through ServicoConsulta rather than ServicoCrud and adds no members
 * beyond the constructor.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoLaudoTemplateExame : ServicoConsulta<LaudoTemplateExame>
    {
        public ServicoLaudoTemplateExame(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {

        }
    }
}
