/*
 * Adds a lookup by code to the generic CRUD service for TabelaProcedimento, plus a Valida that
 * rejects duplicate codes or descriptions. Each clash adds a message to the inherited Mensagens,
 * keyed by the camel-cased property name. Both checks always run, so one call reports every clash.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.ViewModels;
using Fenbetec.Dominio.Servicos;
using System;
using System.Linq;
using Fenbetec.Dominio;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoTabelaProcedimento : ServicoCrud<TabelaProcedimento>
    {

        #region SERVICOS


        public ServicoTabelaProcedimento(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }

        #region VALIDACOES
        
        
        public override bool Valida(TabelaProcedimento entidade)
        {
            bool valido = true;

            // Excluding the entity's own Id lets an update keep its code: record 5 saving code 10
            // fails only if another record has code 10.
            if (Consulta(x => x.Codigo == entidade.Codigo && x.Id != entidade.Id).Count() > 0)
            {
                this.Mensagens.Add(entidade.GetPropertyName(x => x.Codigo).FromPascalToCamelCase(), "Código da Tabela já cadastrado!");
                valido = false;
            }

            if (Consulta(x => x.Descricao == entidade.Descricao && x.Id != entidade.Id).Count() > 0)
            {
                this.Mensagens.Add(entidade.GetPropertyName(x => x.Descricao).FromPascalToCamelCase(), "Descrição da Tabela já cadastrado!");
                valido = false;
            }

            return valido;
        }


        #endregion

        #endregion        

        public TabelaProcedimento RetornaPorCodigo(int codigo)
        {
            // Yields null when no table has this code.
            return Consulta(x => x.Codigo == codigo).FirstOrDefault();
        }
    }
}
