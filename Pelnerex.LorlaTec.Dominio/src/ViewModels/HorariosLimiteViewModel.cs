/*
 * Holds the outer time bounds of a schedule: the earliest start and latest end of the day, the
 * same pair for working days, the first and last working weekday numbers, and an interval. The
 * full constructor copies each argument into the field with the matching role. The empty
 * constructor leaves the TimeSpan fields at zero and the ints at 0.
 */
using System;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class HorariosLimiteViewModel
    {
        public HorariosLimiteViewModel() 
        {
            
        }

        public HorariosLimiteViewModel(TimeSpan menorHoraInicialDia, TimeSpan maiorHoraFinalDia, TimeSpan menorHoraInicialDiaTrabalho, TimeSpan maiorHoraFinalDiaTrabalho, int menorInicioSemanaTrabalho, int maiorFimSemanaTrabalho, int intervalo)
        {
            MenorHoraInicialDia = menorHoraInicialDia;
            MaiorHoraFinalDia = maiorHoraFinalDia;
            MenorHoraInicialDiaTrabalho = menorHoraInicialDiaTrabalho;
            MaiorHoraFinalDiaTrabalho = maiorHoraFinalDiaTrabalho;
            MenorInicioSemanaTrabalho = menorInicioSemanaTrabalho;
            MaiorFimSemanaTrabalho = maiorFimSemanaTrabalho;
            Intervalo = intervalo;
        }

        public TimeSpan MenorHoraInicialDia;
        public TimeSpan MaiorHoraFinalDia;
        public TimeSpan MenorHoraInicialDiaTrabalho;
        public TimeSpan MaiorHoraFinalDiaTrabalho;
        public int MenorInicioSemanaTrabalho;
        public int MaiorFimSemanaTrabalho;
        public int Intervalo;
    }
}
