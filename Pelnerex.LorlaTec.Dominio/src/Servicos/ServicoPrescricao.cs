/*
 * Handles prescription templates (Prescricao) on top of the generic ServicoCrud: it validates them
 * and lists those visible to a contracted professional or to a user. Templates with no Contratado
 * are shared and appear in every list. Templates that have a Contratado appear only for that
 * contractor, or for administrators, who see all. The lists return lightweight copies that carry
 * only Id and Descricao, plus a reduced Contratado in the per-user lists.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System.Collections.Generic;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoPrescricao : ServicoCrud<Prescricao>
    {

        private readonly ServicoUsuarioMed _servicoUsuarioMed;

        public ServicoPrescricao(IRepositorioHelper repositorioHelper, ServicoUsuarioMed servicoUsuarioMed)
            : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
        }

        /// <summary>
        /// Rejects an empty Html, and rejects a Descricao already used by another template in the
        /// same scope; the first failing check adds its message and returns false.
        /// </summary>
        public override bool Valida(Prescricao entidade)
        {
            if (string.IsNullOrEmpty(entidade.Html))
            {
                Mensagens.Add("O template da prescrição não pode estar vazio");
                return false;
            }

            // Names are compared case-insensitively within the same Contratado, or among templates
            // without one when entidade has none. x.Id != entidade.Id leaves the record itself
            // out, so re-validating a saved template under its own name passes.
            if (Consulta(x => x.Descricao.ToUpper() == entidade.Descricao.ToUpper()
                               && (entidade.Contratado != null ? x.Contratado.Id == entidade.Contratado.Id : x.Contratado == null)
                               && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add("Já existe um template cadastrado com esse nome");
                return false;
            }

            return true;
        }

        public List<Prescricao> RetornaPrescricoesPorContratado(long contratadoId)
        {
            // Shared templates (Contratado null) are included alongside the contractor's own; the
            // projection keeps only Id and Descricao.
            var prescricoes = Consulta(x => x.Contratado.Id == contratadoId || x.Contratado == null)
               .Select(y => new Prescricao
               {
                   Id = y.Id,
                   Descricao = y.Descricao,                  
               }).ToList();

            return prescricoes;
        }

        public List<Prescricao> RetornaPrescricoesPorUsuario(long usuarioId)
        {
            var prescricoes = new List<Prescricao>();

            // A user with no UsuarioMed record is treated as an Administrador and sees every
            // template.
            var usuarioMed = _servicoUsuarioMed.RetornaPorAuthUsuarioId(usuarioId) ?? new UsuarioMed { Tipo = "Administrador" };

            // Any other Tipo matches no case, and the empty list created above is returned.
            switch (usuarioMed.Tipo)
            {
                case "Administrador":

                    // The session is disposed at the end of the block; ToList runs inside it, so
                    // the results are loaded before that happens.
                    using (var session = Repositorio.AbrirSessao())
                    {
                        prescricoes = session.GetRepositorioConsulta<Prescricao>()
                       .Consulta().OrderByDescending(x => x.Id)
                       .Select(y => new Prescricao
                       {
                           Id = y.Id,
                           Descricao = y.Descricao,
                           Contratado = y.Contratado != null ? new UsuarioMed { Id = y.Contratado.Id, Nome = y.Contratado.Nome } : null
                       }).ToList();

                    }
                    break;
                case "Prestador":
                case "Profissional":

                    using (var session = Repositorio.AbrirSessao())
                    {
                        // Prestador and Profissional users see the templates owned by their
                        // UsuarioMed Id plus the shared ones, highest Id first.
                        prescricoes = session.GetRepositorioConsulta<Prescricao>()
                        .Consulta(x => x.Contratado.Id == usuarioMed.Id || x.Contratado == null)
                        .OrderByDescending(x => x.Id)
                        .Select(y => new Prescricao
                        {
                            Id = y.Id,
                            Descricao = y.Descricao,
                            Contratado = y.Contratado != null ? new UsuarioMed { Id = y.Contratado.Id, Nome = y.Contratado.Nome } : null
                        }).ToList();
                    }

                    break;
            }

            return prescricoes;
        }
    }

}
