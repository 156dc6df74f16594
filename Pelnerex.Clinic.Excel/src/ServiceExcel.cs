/*
 * Implements IServiceExcel by passing the date range and appointments to
 * ProducaoAtendimentoExcel.GerarExcel and returning its bytes.
 */
using Pelnerex.Clinic.Domain.Excel;
using Pelnerex.Clinic.Domain.Model.View;
using System;
using System.Collections.Generic;

namespace Pelnerex.Clinic.Excel
{
    public class ServiceExcel : IServiceExcel
    {
        public byte[] GerarProducaoAtendimentoExcel(DateTime inicio, DateTime fim, IList<ProducaoAtendimentoView> atendimentos)
        {
            return Excels.ProducaoAtendimentoExcel.GerarExcel(inicio, fim, atendimentos);
        }
    }   
}
