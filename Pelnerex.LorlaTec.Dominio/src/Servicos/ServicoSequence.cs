/*
 * Takes values from named database sequences with PostgreSQL nextval through the inherited
 * ExecutaFunctionScalar and turns each into an identifier string. Guide, transaction and batch
 * numbers get the local date as a yyMMdd prefix. Kit codes get the four-digit year, and clinic
 * attendance ids get no prefix.
 */
using System;
using System.Linq.Expressions;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoSequence : ServicoConsulta<EntidadeBase>
    {

        public ServicoSequence(IRepositorioHelper repositorio) : base(repositorio)
        {
        }

        public string GetNextNumeroGuiaPrestador()
        {
            string next = ExecutaFunctionScalar("SELECT nextval('numeroguiaprestador_seq');").ToString();
            // The sequence value is not padded, so the length grows with it: value 7 gives the six
            // date digits plus "7", and value 1234 gives the six date digits plus "1234".
            return DateTime.Now.ToString("yyMMdd") + next;
        }

        public string GetNextSequencialTransacao()
        {
            string next = ExecutaFunctionScalar("SELECT nextval('sequencialtransacao_seq');").ToString();
            return DateTime.Now.ToString("yyMMdd") + next;
        }

        public string GetNextNumeroLote()
        {
            string next = ExecutaFunctionScalar("SELECT nextval('numerolote_seq');").ToString();
            return DateTime.Now.ToString("yyMMdd") + next;
        }

        public string GetNextCodigoKit()
        {
            string next = ExecutaFunctionScalar("SELECT nextval('kit_seq');").ToString();
            return DateTime.Now.Year.ToString()  + next;
        }

        public string GetNextIdAtendimentoClinica()
        {
            return ExecutaFunctionScalar("SELECT nextval('atendimentoClinica_seq');").ToString();
        }

    }
}
