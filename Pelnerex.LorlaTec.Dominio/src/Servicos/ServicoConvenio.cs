/*
 * Validates and manages Convenio records. Valida runs every check and keeps going after a failure,
 * adding one message per problem, so the caller sees all errors at once. Along the way it strips
 * the masks from Cnpj and Cep on the entity itself. When all checks pass and the facial biometrics
 * group is not yet registered, it configures the face service from the current parameters and
 * creates the remote group. The remaining methods block deletion of id 1 and look records up by
 * operator code or by the particular type.
 */
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Cognitive;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoConvenio : ServicoCrud<Convenio>
    {
        /// <summary>
        /// Configured anew inside each Valida call that needs to create a facial group.
        /// </summary>
        private readonly IServicoCognitiveFace _servicoCognitiveFace;
        /// <summary>
        /// Used only to confirm that LoginResponsavelPadraoProtocolo matches an existing user.
        /// </summary>
        private readonly ServicoUsuarioMed _servicoUsuarioMed;

        public ServicoConvenio(IRepositorioHelper repositorioHelper
            , IServicoCognitiveFace servicoCognitiveFace
            , ServicoUsuarioMed usuarioMed)
            : base(repositorioHelper)
        {
            _servicoCognitiveFace = servicoCognitiveFace;
            _servicoUsuarioMed = usuarioMed;
        }

        public override bool Valida(Convenio entidade)
        {
            var retorno = true;
            // For ids 1 and 2 the incoming name is overwritten with the stored one, so renaming
            // these two records has no effect.
            if (entidade.Id == 1 || entidade.Id == 2)
            {
                var convenio = Retorna(entidade.Id);
                entidade.Nome = convenio.Nome;
            }
            if (string.IsNullOrWhiteSpace(entidade.Nome))
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Nome).FromPascalToCamelCase(), $"Nome é obrigatório!");
                retorno = false;
            }

            // The comparison ignores case, since both sides are upper-cased, and skips the
            // record's own Id. For example, saving "abc" when another record holds "ABC" fails,
            // but re-saving the same record does not.
            if (!string.IsNullOrWhiteSpace(entidade.Nome) && Consulta(x => x.Nome.ToUpper() == entidade.Nome.ToUpper() && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Nome).FromPascalToCamelCase(), $"Nome do Convênio já cadastrado!");
                retorno = false;
            }

            // The uniqueness check runs only when RegistroAns is set, so several records can leave
            // it null.
            if (entidade.RegistroAns != null)
            {
                if (Consulta(x => x.RegistroAns == entidade.RegistroAns && x.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.RegistroAns).FromPascalToCamelCase(), $"Número do Registro ANS já cadastrado!");
                    retorno = false;
                }
            }

            if (entidade.TipoBiometria == TipoBiometria.ReconhecimentoFacial)
            {
                if (string.IsNullOrWhiteSpace(entidade.BiometriaGrupoFacial))
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.BiometriaGrupoFacial).FromPascalToCamelCase(), $"Grupo de Biometria Facial é obrigatório!");
                    retorno = false;
                }
            }

            // The unmasked CNPJ is written back to the entity before it is validated, so the
            // entity keeps the unmasked form whether or not the check passes.
            entidade.Cnpj = entidade.Cnpj.RemoveMascara();
            if (!entidade.Cnpj.ValidaCnpj())
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Cnpj).FromCamelToPascalCase(), "O CNPJ informado não é válido");
                retorno = false;
            }

            // Only one Convenio may be of the Particular type. Leaving out its own Id lets the
            // existing one be saved again.
            if (entidade.TipoConvenio == TipoConvenio.Particular)
            {
                if (Consulta(c => c.TipoConvenio == TipoConvenio.Particular && c.Id != entidade.Id).Count > 0)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.TipoConvenio).FromCamelToPascalCase(), "Já existe um convênio cadastrado como tipo particular");
                    retorno = false;
                }
            }

            // IsNullOrEmpty lets a whitespace-only login through to the lookup, where it fails as
            // not found.
            if (!string.IsNullOrEmpty(entidade.LoginResponsavelPadraoProtocolo))
            {
                var usuario = _servicoUsuarioMed.RetornaPorLogin(entidade.LoginResponsavelPadraoProtocolo);
                if (usuario == null)
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.LoginResponsavelPadraoProtocolo).FromCamelToPascalCase(), "Responsável pelo protocolo não encontrado");
                    retorno = false;
                }
            }

            // Cep is only unmasked and is not validated.
            entidade.Cep = entidade.Cep.RemoveMascara();

            // The remote facial group is created only after every other check has passed.
            if (retorno && entidade.TipoBiometria == TipoBiometria.ReconhecimentoFacial && !entidade.BiometriaGrupoFacialCadastrado)
            {
                // The keys and the API root are read from the current parameters on every call, so
                // a parameter change takes effect on the next save.
                var apiKey1 = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceSubscriptionKey1");
                var apiKey2 = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceSubscriptionKey2");
                var apiUrl = ServicoParametro.ParametrosAtuais.RetornaValor<string>("CognitiveFaceApiRoot");
                _servicoCognitiveFace.Config(apiKey1, apiKey2, apiUrl);

                // The group's id and name both come from BiometriaGrupoFacial. Success sets the
                // flag so later saves skip creation. Failure attaches the face service's messages
                // to that field and fails validation.
                if (_servicoCognitiveFace.CreateLargePersonGroup(entidade.BiometriaGrupoFacial, entidade.BiometriaGrupoFacial, null))
                {
                    entidade.BiometriaGrupoFacialCadastrado = true;
                }
                else
                {
                    Mensagens.Add(entidade.GetPropertyName(x => x.BiometriaGrupoFacial).FromPascalToCamelCase(), _servicoCognitiveFace.Mensagens.ToStringList());
                    retorno = false;
                }
            }

            return retorno;
        }

        /// <summary>
        /// Only id 1 is refused here; id 2, which Valida also protects by name, can still be
        /// deleted through the base.
        /// </summary>
        public override Convenio Exclui(long id, string loginUsuario)
        {
            if (id == 1)
            {
                Mensagens.Add("Id", $"Não é possível excluir este convênio!");
                return null;
            }
            return base.Exclui(id, loginUsuario);
        }

        /// <summary>
        /// Uses the same query as RetornaPorCodigoOperadora and returns the first match or null.
        /// </summary>
        public Convenio Retorna(string codigoDaOperadora)
        {
            return Consulta(x => x.CodigoDaOperadora == codigoDaOperadora).FirstOrDefault();
        }

        public Convenio RetornaConvenioDaldaren()
        {
            return Retorna(Convenio.RetornaIdConvenioDaldaren());
        }

        public Convenio RetornaPorCodigoOperadora(string codigooperadora)
        {
            return Consulta(x => x.CodigoDaOperadora == codigooperadora).FirstOrDefault();
        }

        /// <summary>
        /// Valida allows at most one Particular record, so the first match is the only one unless
        /// records were stored without that check.
        /// </summary>
        public Convenio RetornaConvenioParticular()
        {
            return Consulta(x => x.TipoConvenio == TipoConvenio.Particular).FirstOrDefault();
        }
    }
}
