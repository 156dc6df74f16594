/*
 * Encrypts or decrypts the connectionStrings section of the application's configuration file,
 * depending on whether a debugger is attached. Executar chooses the direction. Each helper opens
 * the configuration, checks IsProtected so it does nothing when the section is already in the
 * target state, and saves the file only after changing it.
 */
using Fenbetec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Util;
using System.Configuration;
using System.Diagnostics;
using System.Web.Configuration;

namespace Fenbetec.Util.Cripto
{
    /// <summary>
    /// Classe que efetua o processo de criptografia
    /// das strings de conexão definidas na aplicação
    /// </summary>
    public class Criptografia : ICriptografia
    {
        private void EncryptConnString(TipoAplicacao tipoAplicacao)
        {
            // Web opens the site-root web.config through "~/"; any other application type opens
            // the running executable's configuration.
            Configuration configuration = tipoAplicacao == TipoAplicacao.Web ? WebConfigurationManager.OpenWebConfiguration("~/") : ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var section = configuration.GetSection("connectionStrings");
            // Returning early skips Save, so repeated calls leave an already encrypted file
            // untouched.
            if (section.SectionInformation.IsProtected) return;
            // This provider uses Windows DPAPI, so the protected section is tied to the machine
            // that encrypted it.
            section.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
            configuration.Save();
        }

        private void DecryptConnString(TipoAplicacao tipoAplicacao)
        {
            Configuration configuration = tipoAplicacao == TipoAplicacao.Web ? WebConfigurationManager.OpenWebConfiguration("~/") : ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var section = configuration.GetSection("connectionStrings");
            if (section.SectionInformation.IsProtected == false) return;
            section.SectionInformation.UnprotectSection();
            configuration.Save();
        }

        public void Executar(TipoAplicacao tipoAplicacao = TipoAplicacao.Web)
        {
            // Without a debugger the section is encrypted; with one attached it is turned back to
            // plain text.
            if (!Debugger.IsAttached)
            {
                EncryptConnString(tipoAplicacao);
            }
            else
            {
                DecryptConnString(tipoAplicacao);
            }
        }
    }
}
