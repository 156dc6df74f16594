/*
 * Works out a procedure's effective integration status and its display color from the guide id,
 * the guide's status and the authorized quantity. Both methods take the same three branches in the
 * same order, so a status and its color always match. A change to one method needs the same change
 * in the other. A small helper reads the glosa flag and treats null as no glosa.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Extensoes;
using System;

namespace Pelnerex.LorlaTec.Dominio
{
    public class AnmedUtil
    {
        /// <summary>
        /// With no guide id the result is Nenhum. Autorizado or AutorizadoParcialmente with a
        /// quantity of 0 or less becomes Negado. AutorizadoParcialmente with a quantity above 0,
        /// for example 2, is raised to Autorizado. Any other case returns the guide's own status.
        /// statusGuia is read only after the id check, so it may be null only when the id is null.
        /// </summary>
        public static StatusIntegracao GetStatusIntegracao(long? guiaSpSadtId, StatusGuia statusGuia, decimal quantidadeAutorizada)
        {
            if (!guiaSpSadtId.HasValue)
                return StatusIntegracao.Nenhum;

            if (statusGuia.StatusIntegracao == StatusIntegracao.Autorizado || statusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente)
            {
                if (quantidadeAutorizada <= 0)
                    return StatusIntegracao.Negado;
            }

            if (statusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente && quantidadeAutorizada > 0)
                return StatusIntegracao.Autorizado;

                return statusGuia.StatusIntegracao;
        }


        /// <summary>
        /// Same branches as GetStatusIntegracao. Only the red and green descriptions are
        /// lowercased; the fallback returns the guide's Color unchanged.
        /// </summary>
        public static string GetColor(long? guiaSpSadtId, StatusGuia statusGuia, decimal quantidadeAutorizada)
        {
            if (!guiaSpSadtId.HasValue)
                return StatusColor.Nenhum.GetDescription();

            if (statusGuia.StatusIntegracao == StatusIntegracao.Autorizado || statusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente)
            {
                if (quantidadeAutorizada <= 0)
                    return StatusColor.Vermelho.GetDescription().ToLower();
            }

            if (statusGuia.StatusIntegracao == StatusIntegracao.AutorizadoParcialmente && quantidadeAutorizada > 0)
                return StatusColor.Verde.GetDescription().ToLower();
            
            return statusGuia.Color;
        }

        /// <summary>
        /// A null statusGlosa counts as no glosa, the same rule as
        /// ProcedimentoAtendimentoViewModel.TemGlosa.
        /// </summary>
        public static bool TemGlosa(StatusGlosa statusGlosa)
        {
            return statusGlosa != null && statusGlosa.TemGlosa;
        }

    }
}
