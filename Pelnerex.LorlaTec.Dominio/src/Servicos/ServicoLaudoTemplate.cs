/*
 * Manages LaudoTemplate records on the ServicoCrud base and finds the templates linked to given
 * exams. Valida fills the Sinonimo field and never rejects an entity. Both lookups open one
 * session per exam from the LaudoTemplateExame service's repository. They collect the linked
 * templates with Exames and Html cleared, then drop duplicates by Id. One lookup takes explicit
 * exam ids; the other takes the non-cancelled exams of a clinic attendance.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoLaudoTemplate : ServicoCrud<LaudoTemplate>
    {
        /// <summary>
        /// Used only to load the attendance whose exams drive RetornaTemplatesAtendimento.
        /// </summary>
        private readonly ServicoAtendimentoClinica _servicoAtendimentoClinica;
        /// <summary>
        /// Used only for its Repositorio, which opens the sessions that query LaudoTemplateExame
        /// links.
        /// </summary>
        private readonly ServicoLaudoTemplateExame _servicoLaudoTemplateExame;
             

        public ServicoLaudoTemplate(IRepositorioHelper repositorioHelper,
            ServicoAtendimentoClinica servicoAtendimentoClinica, ServicoLaudoTemplateExame servicoLaudoTemplateExame) : 
            base(repositorioHelper)
        {
            _servicoAtendimentoClinica = servicoAtendimentoClinica;
            _servicoLaudoTemplateExame = servicoLaudoTemplateExame;
        }

        public override bool Valida(LaudoTemplate entidade)
        {
            // Builds Sinonimo from code and description, e.g. Codigo "US01" and Descricao "Abdome"
            // give "US01 - Abdome", passed through Truncate(100); returning true means nothing is
            // rejected here.
            entidade.Sinonimo = (entidade.Codigo + " - " + entidade.Descricao).Truncate(100);
            return true;
        }

        public List<LaudoTemplate> RetornaTemplatesPorExames(List<long> examesId)
        {
            List<LaudoTemplate> lst = new List<LaudoTemplate>();
            foreach (long exameId in examesId)
            {
                // A session is opened and disposed for each exam id, so N ids cost N sessions and
                // N queries; an empty list yields an empty result.
                using (var sessao = _servicoLaudoTemplateExame.Repositorio.AbrirSessao())
                {
                    foreach (var templateExame in sessao.GetRepositorioConsulta<LaudoTemplateExame>().Consulta().Where(x => x.Exame.Id == exameId).ToList())
                    {
                        // Exames and Html are cleared on each template, so the caller gets
                        // templates without their exam list or HTML body.
                        templateExame.LaudoTemplate.Exames = null;
                        templateExame.LaudoTemplate.Html = null;
                        lst.Add(templateExame.LaudoTemplate);
                    }      
                }
            }
            // A template linked to several requested exams is added once per exam, so DistinctPor
            // keeps a single entry per Id.
            return lst.DistinctPor(x => x.Id).ToList();
        }

        public List<LaudoTemplate> RetornaTemplatesAtendimento(long atendimentoClinicaId)
        {
            List<LaudoTemplate> lst = new List<LaudoTemplate>();
            // Cancelled exams are skipped, so their templates appear only if an active exam of the
            // same attendance also links them.
            foreach (var atendimentoExame in _servicoAtendimentoClinica.Retorna(atendimentoClinicaId).Exames.Where(x=> !x.Cancelado))
            {
                using (var sessao = _servicoLaudoTemplateExame.Repositorio.AbrirSessao())
                {            
                    foreach (var templateExame in sessao.GetRepositorioConsulta<LaudoTemplateExame>().Consulta().Where(x => x.Exame.Id == atendimentoExame.Exame.Id).ToList())
                    {
                        templateExame.LaudoTemplate.Exames = null;
                        templateExame.LaudoTemplate.Html = null;
                        lst.Add(templateExame.LaudoTemplate);
                    }
                }      
            }

            return lst.DistinctPor(x => x.Id).ToList();
        }
    }
}
