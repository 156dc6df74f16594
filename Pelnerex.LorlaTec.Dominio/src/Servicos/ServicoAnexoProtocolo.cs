/*
 * CRUD service for AnexoProtocolo attachments whose validation checks only the attachment's size
 * against the system parameter DatabaseMaxLengthFile; everything else comes from ServicoCrud.
 */
using System;
using System.Net;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoAnexoProtocolo : ServicoCrud<AnexoProtocolo>
    {
        #region Construtores...
        public ServicoAnexoProtocolo(IRepositorioHelper repositorioHelper) : base(repositorioHelper)
        { }
        #endregion

        public override bool Valida(AnexoProtocolo entidade)
        {
            var maxFileSize = ServicoParametro.ParametrosAtuais.RetornaValor<long>("DatabaseMaxLengthFile");

            // Only a strictly greater length fails, so a file exactly at the limit passes; the
            // error carries the limit formatted by SizeFileFromBytes and status 500.
            if (entidade.Arquivo.Length > maxFileSize)
            {
                Mensagens.Add(new Exception("O tamanho do arquivo excede o limite máximo permitido de " + maxFileSize.SizeFileFromBytes()), HttpStatusCode.InternalServerError);
                return false;
            }
            return true;
        }
    }
}
