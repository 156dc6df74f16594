using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Pelnerex.WebService.Dominio.Servicos
{
    public class ServicoCertificado
    {
        public IList<string> Mensagens;
        private X509Certificate2 _certificado;

        public ServicoCertificado()
        {
            Mensagens = new List<string>();
            _certificado = null;
        }

        public bool ValidaCertificado(string identificadorCertificado, StoreLocation storeLocation = StoreLocation.LocalMachine, X509FindType findType = X509FindType.FindBySerialNumber)
        {
            //StoreLocation.LocalMachine - Equipamentos que efetuam a assinatura automatica XMLs, pois nao precisa fazer login no Windows, ex. Faturamento Eletronico.
            //StoreLocation.CurrentUser - Para e-cpf, e-cnpj que devem ser instalados para o usuario do Windows que ira realizar a assinatura (necessita saber a senha do usuario)
            try
            {
                //Abrir repositório de certificados
                var store = new X509Store("MY", storeLocation);
                store.Open(OpenFlags.OpenExistingOnly);

                X509Certificate2Collection collection = store.Certificates.Find(findType, identificadorCertificado, false);

                if (collection.Count > 0)
                    _certificado = collection[0];
                else
                    _certificado = null;

                store.Close();

                if (_certificado == null)
                {
                    Mensagens.Add("Nenhum certificado válido foi encontrado com o nome informado: " + identificadorCertificado);
                    return false;
                }

                try
                {
                    if (string.IsNullOrWhiteSpace(_certificado.PrivateKey.SignatureAlgorithm))
                    {
                        Mensagens.Add("Sem permissão de acesso no certificado: " + identificadorCertificado);
                        return false;
                    }

                    return true; //OK
                }
                catch (Exception)
                {
                    Mensagens.Add("Sem permissão de acesso no certificado: " + identificadorCertificado);
                    return false;
                }

            }
            catch (Exception e)
            {
                Mensagens.Add(e.Message);
                return false;
            }
        }

        public X509Certificate2 GetCertificado()
        {
            return _certificado;
        }
    }
}
