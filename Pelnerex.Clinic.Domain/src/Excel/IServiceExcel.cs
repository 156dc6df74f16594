/*
 * Declares a contract that turns a start date, an end date and a list of ProducaoAtendimentoView
 * rows into the bytes of an Excel file.
 */
#region using

using System;
using System.Collections.Generic;
using Pelnerex.Clinic.Domain.Model.Entities;
using Pelnerex.Clinic.Domain.Model.View;
using Pelnerex.Clinic.Domain.Model.ValueObjects;

#endregion

namespace Pelnerex.Clinic.Domain.Excel
{
    public interface IServiceExcel
    {
        byte[] GerarProducaoAtendimentoExcel(DateTime inicio, DateTime fim, IList<ProducaoAtendimentoView> atendimentos);
    }
}
