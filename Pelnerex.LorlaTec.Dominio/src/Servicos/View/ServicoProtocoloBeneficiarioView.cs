/*
 * Limits reads of ProtocoloBeneficiarioView rows according to who is asking. Both overrides turn
 * the token into a Token and look up the UsuarioMed for its UsuarioId. A caller with no UsuarioMed
 * is treated as an Administrador without restriction. For a UsuarioBeneficiario, Retorna hides
 * rows whose card number differs from the user's card. ConsultaOData adds a card-number condition
 * to the OData $filter before handing off to the base query, and ParentesesBalanceados decides
 * whether an existing filter is wrapped and combined or replaced.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Entidades.View;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Auth.Dominio.ViewModels;
using Fenbetec.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Dominio.Servicos.View
{
    public class ServicoProtocoloBeneficiarioView : ServicoConsulta<ProtocoloBeneficiarioView>
    {
        private readonly ServicoUsuarioMed _servicoUsuarioMed;

        public ServicoProtocoloBeneficiarioView(IRepositorioHelper repositorioHelper, ServicoUsuarioMed servicoUsuarioMed)
            : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
        }

        /// <summary>
        /// Loads the row by id in its own repository session, which is closed before the ownership
        /// check. A missing row and a row for another card both return null, so callers cannot tell
        /// them apart.
        /// </summary>
        public override ProtocoloBeneficiarioView Retorna(long id, object token = null)
        {
            Token authToken;
            token.TryParseTo<Token>(out authToken);

            ProtocoloBeneficiarioView retorno = null;

            using (var sessao = Repositorio.AbrirSessao())
            {
                retorno = sessao.GetRepositorioConsulta<ProtocoloBeneficiarioView>()
                                .Consulta().Where(x => x.Id == id).FirstOrDefault();
            }

            if (retorno == null)
            {
                return null;
            }
            
            // With no linked user, a temporary UsuarioMed with Tipo Administrador is used, so the
            // card check is skipped.
            UsuarioMed usuarioMed = _servicoUsuarioMed.RetornaPorAuthUsuarioId(authToken.UsuarioId)
                                        ?? new UsuarioMed { Tipo = "Administrador" };

            // The check uses the Tipo string, not the runtime type. The cast below assumes that
            // any object with this Tipo is a UsuarioBeneficiario.
            if (usuarioMed.Tipo == "UsuarioBeneficiario")
            {
                UsuarioBeneficiario usuarioBeneficiario = (UsuarioBeneficiario)usuarioMed;

                if (retorno.NumeroCartaoBeneficiario != usuarioBeneficiario.NumeroCartao)
                {
                    return null;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Changes the caller's queryStringParts list in place before passing it to the base query.
        /// </summary>
        public override ResultOData<ProtocoloBeneficiarioView> ConsultaOData(List<KeyValuePair<string, string>> queryStringParts, object token)
        {
            Token authToken;
            token.TryParseTo<Token>(out authToken);

            UsuarioMed usuarioMed = _servicoUsuarioMed.RetornaPorAuthUsuarioId(authToken.UsuarioId)
                                        ?? new UsuarioMed { Tipo = "Administrador" };

            if (usuarioMed.Tipo == "UsuarioBeneficiario")
            {
                UsuarioBeneficiario usuarioBeneficiario = (UsuarioBeneficiario)usuarioMed;

                // Single quotes are doubled as OData string literals require, so O'Neil becomes
                // O''Neil. A null card number becomes an empty literal.
                string numeroCartao = (usuarioBeneficiario.NumeroCartao ?? string.Empty).Replace("'", "''");
                string filtroCartao = $"(NumeroCartaoBeneficiario eq '{numeroCartao}')";

                // Only the first $filter entry is looked up and changed.
                int i = queryStringParts.FindIndex(x => x.Key == "$filter");
                if (i == -1)
                {
                    queryStringParts.Add(new KeyValuePair<string, string>(
                            "$filter",
                            filtroCartao
                    ));
                }
                else if (ParentesesBalanceados(queryStringParts[i].Value))
                {
                    // A balanced filter is wrapped so that its own or-clauses stay inside the
                    // parentheses. For example, Status eq 'A' or Tipo eq 'B' becomes (Status eq
                    // 'A' or Tipo eq 'B') and the card condition.
                    queryStringParts[i] = new KeyValuePair<string, string>(
                        "$filter",
                        $"({queryStringParts[i].Value}) and {filtroCartao}"
                    );
                }
                else
                {
                    // An unbalanced filter is dropped and only the card condition remains, since a
                    // stray ')' inside the wrapped filter could close the added parenthesis early.
                    queryStringParts[i] = new KeyValuePair<string, string>(
                        "$filter",
                        filtroCartao
                    );
                }
            }

            return base.ConsultaOData(queryStringParts, token);
        }

        /// <summary>
        /// Scans the filter once, counting parentheses outside quoted literals. A quote flips the
        /// in-literal state, so a doubled quote flips it twice and leaves it as it was. Returns
        /// false as soon as a ')' has no matching '(', and at the end requires depth zero and no
        /// open literal. For example, a eq ')(' is true, x) or (y is false, and (a eq 'b is false.
        /// Null counts as empty, which is balanced.
        /// </summary>
        private static bool ParentesesBalanceados(string filtro)
        {
            int nivel = 0;
            bool emTexto = false;
            foreach (char c in filtro ?? string.Empty)
            {
                if (c == '\'')
                {
                    emTexto = !emTexto;
                    continue;
                }
                if (emTexto)
                {
                    continue;
                }
                if (c == '(')
                {
                    nivel++;
                }
                else if (c == ')' && --nivel < 0)
                {
                    return false;
                }
            }
            return nivel == 0 && !emTexto;
        }
    }
}
