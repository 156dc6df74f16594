/*
 * Records an adjustment for an EmpresaContratante on a date under a contract of at most 20
 * characters. Two optional files are each stored as raw bytes next to a file name of at most 100
 * characters, and the byte arrays are tagged NaoSerializarOData.
 */
using System;
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class ReajusteEmpresa : Fenbetec.Dominio.Entidades.EntidadeBase, IAggregateRoot
    {
        public ReajusteEmpresa()
        {
        }
        
        [Obrigatorio]
        public EmpresaContratante EmpresaContratante { get; set; }

        [Obrigatorio]
        public DateTime DataReajuste { get; set; }

        [Obrigatorio]
        [TamanhoString(20)]
        [ExibirAuditoria]
        public string Contrato { get; set; }

        [TamanhoString(100)]
        public string NomeArquivoExtratoPormenorizado { get; set; }
        /// <summary>
        /// Nothing here links this array to its name, so each pair must be set together by callers.
        /// </summary>
        [NaoSerializarOData]
        public byte[] ArquivoExtratoPormenorizado { get; set; }

        [TamanhoString(100)]
        public string NomeArquivoCalculoDefinitivo { get; set; }
        [NaoSerializarOData]
        public byte[] ArquivoCalculoDefinitivo { get; set; }


    }
}
