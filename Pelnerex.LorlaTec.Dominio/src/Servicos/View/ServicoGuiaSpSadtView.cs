/*
 * Read-only query service for GuiaSpSadtView. All query behaviour comes from ServicoConsulta, and
 * the constructor only passes the repository helper to it.
 */
using System.Linq.Expressions;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos.View
{
    public class ServicoGuiaSpSadtView : ServicoConsulta<GuiaSpSadtView>
    {
        public ServicoGuiaSpSadtView(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }
    }
}
