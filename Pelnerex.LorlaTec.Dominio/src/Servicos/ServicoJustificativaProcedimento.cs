/*
 * Loads a JustificativaProcedimento by id with the inherited Retorna and hands it to the injected
 * PDF service, returning the bytes of the generated guide.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.Pdf;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoJustificativaProcedimento : ServicoCrud<JustificativaProcedimento>
    {
        private readonly IServicoPdf _servicoPdf;

        public ServicoJustificativaProcedimento(IRepositorioHelper repositorioHelper, IServicoPdf servicoPdf) : base(repositorioHelper)
        {
            _servicoPdf = servicoPdf;
        }

        /// <summary>
        /// The loaded entity goes to the PDF service as Retorna gives it, with no check here for a
        /// missing record.
        /// </summary>
        public byte[] GerarJustificativaProcedimentoPdf(long justificativaprocedimentoId)
        {
            var justificativaprocedimento = Retorna(justificativaprocedimentoId);

            return _servicoPdf.GerarGuiaJustificativaProcedimentoPdf(justificativaprocedimento);
        }
    }
}
