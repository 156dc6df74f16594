/*
 * Keeps glosa codes and descriptions unique, and maps a numeric code held in a StatusGlosa to a
 * stored glosa, falling back to the glosa whose code is 9999.
 */
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoGlosa : ServicoCrud<Glosa>
    {
        public ServicoGlosa(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }

        /// <summary>
        /// Both checks run so that both clashes can be reported at once. The entity's own Id is
        /// left out, so saving it again does not count as a duplicate.
        /// </summary>
        public override bool Valida(Glosa entidade)
        {
            var valido = true;

            //Consiste se já existe algum registro de glosa com o código informado para outras glosas
            if (Consulta(x => x.Codigo == entidade.Codigo && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Codigo).FromPascalToCamelCase(), "Código de Glosa já cadastrado!");

                valido = false;
            }
            //Consiste se já existe algum registro de glosa com a descrição informada para outras glosas
            if (Consulta(x => x.Descricao == entidade.Descricao && x.Id != entidade.Id).Count > 0)
            {
                Mensagens.Add(entidade.GetPropertyName(x => x.Descricao).FromPascalToCamelCase(), "Descrição da Glosa já cadastrada!");

                valido = false;
            }

            return valido;
        }

        /// <summary>
        /// Wraps the raw code and optional text in a new StatusGlosa and resolves it through the
        /// other overload.
        /// </summary>
        public StatusGlosa RetornaStatusGlosa(int? glosaCodigoWs, string glosaDescricaoWs = null)
        {
            var statusGlosa = new StatusGlosa()
            {
                GlosaCodigoWs = glosaCodigoWs,
                GlosaDescricaoWs = glosaDescricaoWs
            };

            return RetornaStatusGlosa(statusGlosa);
        }

        public StatusGlosa RetornaStatusGlosa(StatusGlosa statusGlosa)
        {
            // The passed object is filled in and returned. For example, code 1234 with no matching
            // row resolves to the glosa with Codigo 9999; if that row is also missing, Glosa stays
            // null.
            statusGlosa.Glosa = Consulta(x => x.Codigo == statusGlosa.GlosaCodigoWs)
                .FirstOrDefault();

            if (statusGlosa.Glosa == null)
            {
                statusGlosa.Glosa = Consulta(x => x.Codigo == 9999)
                     .FirstOrDefault();
            }

            return statusGlosa;
        }
    }
}
