/*
 * Read-only service over Contato entities built on ServicoConsulta that, besides the inherited
 * queries, loads every Contato through one HQL query.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoContato : ServicoConsulta<Contato>
    {
        #region Construtores
        public ServicoContato(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }
        #endregion

        public IList<Contato> RetornaContatos()
        {
            // The HQL has no filter, so the list holds every stored Contato.
            return ConsultaHql("from Contato");
        }
    }
}
