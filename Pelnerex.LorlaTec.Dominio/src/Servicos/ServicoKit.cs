/*
 * Manages Kit records and their lists of procedures and exams. Inclui replaces the base insert: it
 * links the child collections, assigns the next kit code from ServicoSequence, validates, stamps
 * dates and saves the kit with an audit log in one transaction. Valida rebuilds the synonym and
 * rejects a kit that lists the same procedure or exam code twice. The readers return a kit's exams
 * or procedures, or the kits a contracted user can see.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoKit : ServicoCrud<Kit>
    {        
        private readonly ServicoSequence _servicoSequence;

        public ServicoKit(IRepositorioHelper repositorioHelper, ServicoSequence servicoSequence) : base(repositorioHelper)
        {            
            _servicoSequence = servicoSequence;
        }

        /// <summary>
        /// Returns false with the reason placed in Mensagens whenever it stops; true means the kit,
        /// and the log when GeraLog produced one, were committed.
        /// </summary>
        public override bool Inclui(Kit entidade, string loginUsuario)
        {
            // The result is cast with as, so a null result or one that is not a Kit becomes null
            // and is reported as an empty request with status NoContent.
            entidade = entidade.VincularColecoes() as Kit;

            if (entidade == null)
            {
                Mensagens.Add(new Exception("menu.mensagem.requisicao.vazia"), HttpStatusCode.NoContent);
                return false;
            }
            
            
            // The code is assigned before validation because Valida builds the synonym from it;
            // any code the caller supplied is overwritten.
            entidade.Codigo = _servicoSequence.GetNextCodigoKit();
            if (!Validacoes(entidade))
                return false;       
                      

            // CriadoEm keeps an existing value and is filled only when null, while UltimaAlteracao
            // is always reset to the current local time.
            entidade.CriadoEm ??= DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;

            // Kit and log share one session and transaction, so on an exception neither row is
            // kept.
            using (var ctx = Repositorio.AbrirSessao())
            {
                var repKit = ctx.GetRepositorio<Kit>();
                var repLog = ctx.GetRepositorio<Fenbetec.Dominio.Entidades.LogEntidade>();
                try
                {
                    ctx.IniciaTransacao();
                    repKit.Inclui(entidade);
                    var log = GeraLog(entidade, loginUsuario, TipoLog.Inclusao);
                    if (log != null)
                        repLog.Inclui(log);

                    ctx.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    // After the rollback the exception goes to TryTranslateErrorDataBase with the
                    // entity, and the method reports failure instead of rethrowing.
                    ctx.RollBackTransacao();                    
                    TryTranslateErrorDataBase(entidade, ex);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stops at the first kind of duplicate: procedures are checked before exams, so a kit with
        /// both kinds reports only the procedures.
        /// </summary>
        public override bool Valida(Kit entidade)
        {
            // The synonym is always recomputed and truncated to 100, even when one already exists.
            entidade.Sinonimo = (entidade.Codigo + " " + entidade.Descricao).Truncate(100);

            if(entidade.Procedimentos?.Count > 0)
            {
                // Entries are grouped by the linked procedure's code, so codes "101", "202", "101"
                // yield the duplicate list ["101"].
                var duplicados = entidade.Procedimentos
                .GroupBy(x => x.Procedimento.Codigo)
                .Where(g => g.Count() > 1)
                .Select(g => g.Key)
                .ToList();
                
                if (duplicados.Count > 0)
                {
                    // Joins the duplicate codes with comma and space, so "101" and "303" appear in
                    // the message as "101, 303".
                    string procs = null;
                    foreach (var item in duplicados)
                    {
                        if (procs == null)
                            procs = item;
                        else
                            procs += ", " + item;
                    }
                    
                    Mensagens.Add(entidade.GetPropertyName(x => x.Procedimentos).FromPascalToCamelCase(), $"Procedimentos {procs} duplicados!");
                    return false;
                }
            }


            // Same duplicate check for exams, keyed by exam code and reported under the Exames
            // property name.
            if(entidade.Exames?.Count > 0)
            {
                var duplicados = entidade.Exames
                .GroupBy(x => x.Exame.Codigo)
                .Where(g => g.Count() > 1)
                .Select(g => g.Key)
                .ToList();


                if (duplicados.Count > 0)
                {
                    string exams = null;
                    foreach (var item in duplicados)
                    {
                        if (exams == null)
                            exams = item;
                        else
                            exams += ", " + item;
                    }

                    Mensagens.Add(entidade.GetPropertyName(x => x.Exames).FromPascalToCamelCase(), $"Exames {exams} duplicados!");
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Loads the whole kit through Retorna and projects each link entry to its Exame, keeping
        /// the kit's order and any repeats.
        /// </summary>
        public List<Exame> RetornaExames(long kitId)
        {
            return Retorna(kitId).Exames.Select(x=> x.Exame).ToList();
        }

        public List<Procedimento> RetornaProcedimentos(long kitId)
        {
            return Retorna(kitId).Procedimentos.Select(x => x.Procedimento).ToList();
        }

        /// <summary>
        /// Kits with no UsuarioMed are returned along with the user's own, so they appear for every
        /// user.
        /// </summary>
        public List<Kit> RetornaKits(long usuarioMedId)
        {
            return Consulta(x => x.UsuarioMed.Id == usuarioMedId || x.UsuarioMed == null);
        }
        
    }
}
