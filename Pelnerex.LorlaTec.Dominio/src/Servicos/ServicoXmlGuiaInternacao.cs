/*
 * Records the XML exchanged for a GuiaInternacao. Each Inclui overload builds a new
 * XmlGuiaInternacao holding the sent XML and, in one overload, the returned XML. It saves that
 * entity through the inherited Inclui with the user's login and returns it.
 */
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.Entidades;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoXmlGuiaInternacao : ServicoCrud<XmlGuiaInternacao>
    {
        public ServicoXmlGuiaInternacao(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        { }

        public XmlGuiaInternacao Inclui(GuiaInternacao guiaInternacao, string xmlEnvio, string usuarioLogin)
        {
            XmlGuiaInternacao newEntidade = new XmlGuiaInternacao
            {
                GuiaInternacao = guiaInternacao,
                XmlEnvio = xmlEnvio,
                XmlRetorno = null
            };

            // The boolean result of the inherited Inclui is discarded, so the new entity is
            // returned whether or not it was saved.
            Inclui(newEntidade, usuarioLogin);

            return newEntidade;
        }

        public XmlGuiaInternacao Inclui(GuiaInternacao guiaInternacao, string xmlEnvio, string xmlRetorno, string usuarioLogin)
        {
            XmlGuiaInternacao newEntidade = new XmlGuiaInternacao
            {
                GuiaInternacao = guiaInternacao,
                XmlEnvio = xmlEnvio,
                XmlRetorno = xmlRetorno
            };
            Inclui(newEntidade, usuarioLogin);

            return newEntidade;

        }

    }
}
