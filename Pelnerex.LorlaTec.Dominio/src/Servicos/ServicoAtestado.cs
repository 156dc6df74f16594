/*
 * Manages the certificate and letter templates (Atestado). It validates a template before it is
 * saved. Its lookups return lightweight copies limited to the templates a contracted party or user
 * may see. Templates with no Contratado are shared and appear in every filtered list. A user's
 * Tipo, fetched through ServicoUsuarioMed, decides whether the list is filtered at all.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAtestado : ServicoCrud<Atestado>
    {
        private readonly ServicoUsuarioMed _servicoUsuarioMed;

        public ServicoAtestado(IRepositorioHelper repositorioHelper, ServicoUsuarioMed servicoUsuarioMed) : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
        }

        /// <summary>
        /// Each failed check adds one message to Mensagens and stops at once, so callers see at
        /// most one reason per call.
        /// </summary>
        public override bool Valida(Atestado entidade)
        {            
            // A null or empty Html template is refused before the database is queried.
            if (string.IsNullOrEmpty(entidade.Html))
            {
                Mensagens.Add("O template do atestado/carta não pode estar vazio");
                return false;
            }
            
            // A Descricao is a duplicate when another record has the same name, ignoring case, and
            // the same Contratado, or when both records have no Contratado; the Id check lets a
            // record keep its own name on update.
            if (Consulta(x => x.Descricao.ToUpper() == entidade.Descricao.ToUpper() &&
                (entidade.Contratado != null ? x.Contratado.Id == entidade.Contratado.Id : x.Contratado == null) && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add("Já existe um template cadastrado com esse nome");
                return false;
            }
                

            return true;
        }

        public List<Atestado> RetornaAtestadosPorContratado(long contratadoId)
        {
            // Only Id and Descricao are copied into new objects, so callers get names for a
            // selection list without the Html; shared templates are included.
            return Consulta(x => x.Contratado.Id == contratadoId || x.Contratado == null).Select(y => new Atestado 
            { 
                Id = y.Id, Descricao = y.Descricao
            }).ToList();
        }

        public List<Atestado> RetornaAtestadosPorUsuario(long usuarioId)
        {
            var atestados = new List<Atestado>();
            // When no UsuarioMed matches the id, the user is treated as Administrador and sees all
            // templates.
            var usuarioMed = _servicoUsuarioMed.RetornaPorAuthUsuarioId(usuarioId) ?? new UsuarioMed { Tipo = "Administrador" };

            // Tipo values other than the three handled cases leave the list empty.
            switch (usuarioMed.Tipo)
            {
                case "Administrador":
                    // Results are newest first by Id, and Contratado is cut down to Id and Nome.
                    using (var sessao = Repositorio.AbrirSessao())                    
                        atestados = sessao.GetRepositorioConsulta<Atestado>().Consulta().OrderByDescending(x => x.Id)
                            .Select(x => new Atestado { Id = x.Id, Contratado = x.Contratado != null ? new UsuarioMed { Id = x.Contratado.Id, Nome = x.Contratado.Nome } : null, Descricao = x.Descricao }).ToList();

                    break;
                case "Prestador":
                case "Profissional":
                    using (var sessao = Repositorio.AbrirSessao())
                        atestados = sessao.GetRepositorioConsulta<Atestado>().Consulta(x => x.Contratado.Id == usuarioMed.Id || x.Contratado == null).OrderByDescending(x => x.Id)
                            .Select(x => new Atestado { Id = x.Id, Contratado = x.Contratado != null ? new UsuarioMed { Id = x.Contratado.Id, Nome = x.Contratado.Nome } : null, Descricao = x.Descricao }).ToList();

                    break;
            }

            return atestados;
        }
    }
}
