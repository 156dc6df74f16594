/*
 * User derived from UsuarioMed and linked to EmpresaContratante records through
 * UsuarioEmpresaContratante join objects, which are created by AddEmpresaContratante.
 */
using Fenbetec.Dominio.Agregacoes;
using Fenbetec.Dominio.Validacoes;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class UsuarioEmpresa : UsuarioMed, IAggregateRoot
    {
        public UsuarioEmpresa()
        {
            Empresas = new List<UsuarioEmpresaContratante>();
        }

        public UsuarioEmpresaContratante AddEmpresaContratante(EmpresaContratante empresaContratante)
        {
            // A null company is ignored and yields null instead of a link. Duplicates are not
            // filtered, so adding the same company twice creates two links.
            if (empresaContratante == null)
            {
                return null;
            }

            if (Empresas == null)
            {
                Empresas = new List<UsuarioEmpresaContratante>();
            }
           
            var empresa = new UsuarioEmpresaContratante
            {
                UsuarioEmpresa = this,
                EmpresaContratante = empresaContratante
            };
            
            Empresas.Add(empresa);
            return empresa;
        }

        [NaoSerializarOData]
        public IList<UsuarioEmpresaContratante> Empresas { get; set; }
    }
}
