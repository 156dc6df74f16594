/*
 * Records the XML exchanged for a GuiaConsulta by building an XmlGuiaConsulta and inserting it
 * through the inherited ServicoCrud Inclui with the caller's login. Both overloads return the
 * object they built.
 */
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Util;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Servicos;

using Pelnerex.LorlaTec.Dominio.Entidades;


namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoXmlGuiaConsulta : ServicoCrud<XmlGuiaConsulta>
    {
        public ServicoXmlGuiaConsulta(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        { }


        /// <summary>
        /// Stores only the sent XML, leaving XmlRetorno null. The new object is returned whether or
        /// not base.Inclui reports success.
        /// </summary>
        public XmlGuiaConsulta Inclui(GuiaConsulta guiaConsulta, string xmlEnvio, string usuarioLogin)
        {
            XmlGuiaConsulta xml = new XmlGuiaConsulta()
            {   GuiaConsulta = guiaConsulta,
                XmlEnvio = xmlEnvio,
                XmlRetorno = null
            };
            base.Inclui(xml, usuarioLogin);
            return xml;
        }

        /// <summary>
        /// Same as the three-argument overload but also stores the received XML.
        /// </summary>
        public XmlGuiaConsulta Inclui(GuiaConsulta guiaConsulta, string xmlEnvio, string xmlRetorno, string usuarioLogin)
        {
            XmlGuiaConsulta xml = new XmlGuiaConsulta()
            {
                GuiaConsulta = guiaConsulta,
                XmlEnvio = xmlEnvio,
                XmlRetorno = xmlRetorno
            };
            base.Inclui(xml, usuarioLogin);
            return xml;
        }
    }

    
}
