/*
 * Records the XML sent and the XML received for a clinical attendance as a log entry through the
 * inherited CRUD service.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoXmlAtendimentoClinica : ServicoCrud<XmlAtendimentoClinica>
    {
        public ServicoXmlAtendimentoClinica(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        {
        }

        public XmlAtendimentoClinica Inclui(AtendimentoClinica atendimentoClinica, string xmlEnvio, string xmlRetorno, string usuarioLogin)
        {
            var xmlLog = new XmlAtendimentoClinica
            {
                AtendimentoClinica = atendimentoClinica,
                XmlEnvio = xmlEnvio,
                XmlRetorno = xmlRetorno
            };
            // The outcome of the base Inclui is not passed back, and the caller receives the entry
            // built here either way.
            base.Inclui(xmlLog, usuarioLogin);
            return xmlLog;
        }
    }
}
