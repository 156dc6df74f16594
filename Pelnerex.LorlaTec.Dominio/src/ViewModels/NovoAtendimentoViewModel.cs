/*
 * Bundles a new clinic visit with its expenses, labels, exams, reports and prontuário sections.
 * The constructor stores the five lists it receives without copying them, so later changes to
 * those lists show up here. AtendimentoClinica is not a constructor argument and stays null until
 * set.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class NovoAtendimentoViewModel
    {
        public NovoAtendimentoViewModel(List<AtendimentoClinicaDespesa> despesas, List<AtendimentoClinicaEtiqueta> etiquetas, List<AtendimentoClinicaExame> exames, List<LaudoViewModel> laudos, List<AtendimentoSecaoProntuario> prontuarios)
        {
            Despesas = despesas;
            Etiquetas = etiquetas;
            Exames = exames;
            Laudos = laudos;
            Prontuarios = prontuarios;
        }

        public AtendimentoClinica AtendimentoClinica { get; set; }

        public List<AtendimentoClinicaDespesa> Despesas  { get; set; }
        public List<AtendimentoClinicaEtiqueta> Etiquetas { get; set; }
        public List<AtendimentoClinicaExame> Exames { get; set; }
        public List<LaudoViewModel> Laudos { get; set; }
        public List<AtendimentoSecaoProntuario> Prontuarios { get; set; }
    }
}
