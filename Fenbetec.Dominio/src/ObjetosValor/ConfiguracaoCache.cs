/*
 * Value object holding cache server connection settings; TamanhoString caps Servidor at 15
 * characters and BaseDados, Usuario and Senha at 50, while Porta carries no limit.
 */
using Fenbetec.Dominio.Validacoes;

namespace Fenbetec.Dominio.ObjetosValor
{
    public class ConfiguracaoCache : ObjetoValor<ConfiguracaoCache>
    {
        [TamanhoString(15)]
        public string Servidor { get; set; }
        public int Porta { get; set; }
        [TamanhoString(50)]
        public string BaseDados { get; set; }
        [TamanhoString(50)]
        public string Usuario { get; set; }
        [TamanhoString(50)]
        public string Senha { get; set; }
    }
}
