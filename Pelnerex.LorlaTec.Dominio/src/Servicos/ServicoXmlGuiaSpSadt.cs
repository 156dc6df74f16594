/*
 * Stores the XML sent for a GuiaSpSadt, and in the second overload its reply, as a new
 * XmlGuiaSpSadt row. Both overloads build the entity, pass it to the base Inclui with the login
 * and return the built instance. The Inclui result is discarded.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;

using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Entidades;
using System.Linq.Expressions;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoXmlGuiaSpSadt : ServicoCrud<XmlGuiaSpSadt>
    {
        public ServicoXmlGuiaSpSadt(IRepositorioHelper repositorioHelper)
            : base(repositorioHelper)
        {
        }

        public XmlGuiaSpSadt Inclui(GuiaSpSadt guiaSpSadt, string xmlEnvio, string usuarioLogin)
        {
            // This overload is for a send with no reply yet, so XmlRetorno starts as null.
            var entidade = new XmlGuiaSpSadt() { GuiaSpSadt = guiaSpSadt, XmlEnvio = xmlEnvio, XmlRetorno = null };
            Inclui(entidade, usuarioLogin);
            return entidade;
        }

        public XmlGuiaSpSadt Inclui(GuiaSpSadt guiaSpSadt, string xmlEnvio, string xmlRetorno, string usuarioLogin)
        {
            var entidade = new XmlGuiaSpSadt() { GuiaSpSadt = guiaSpSadt, XmlEnvio = xmlEnvio, XmlRetorno = xmlRetorno };
            Inclui(entidade, usuarioLogin);
            return entidade;
        }
    }
}
