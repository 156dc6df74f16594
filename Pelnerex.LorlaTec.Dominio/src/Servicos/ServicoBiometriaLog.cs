/*
 * Stores justification entries for biometric logs. IncluiJustificativa marks the entry as a
 * justification, attaches the user found by login, runs Valida, and calls the base Inclui only if
 * validation passes, adding a success message when it succeeds. Valida checks text length only for
 * justification entries and lets every other type through. Failure and success messages go into
 * the inherited Mensagens list.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoBiometriaLog : ServicoCrud<BiometriaLog>
    {
        private readonly ServicoUsuarioMed _servicoUsuarioMed;

        public ServicoBiometriaLog(IRepositorioHelper repositorioHelper
            ,ServicoUsuarioMed servicoUsuarioMed) : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
        }

        public bool IncluiJustificativa(BiometriaLog entidade, string loginUsuario)
        {
            // The type must be set before Valida runs, because Valida checks the length only for
            // justification entries; set afterwards, an invalid text would skip the check.
            entidade.TipoLogBiometria = TipoLogBiometria.Justificativa;
            entidade.Usuario = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);
            var inclusao = Valida(entidade);

            if (!inclusao)
            {
                return inclusao;
            }

            inclusao = base.Inclui(entidade, loginUsuario);
            if (inclusao)
            {
                Mensagens.Add("Justificativa criada com sucesso");
            }
            return inclusao;
        }

        public override bool Valida(BiometriaLog entidade)
        {
            if (entidade.TipoLogBiometria == TipoLogBiometria.Justificativa)
            {
                int minimoCaracteres = 10;
                int maximoCaracters = 5000;

                // Null or empty text fails with the minimum-length message. A 9-character text
                // fails, while anything from 10 to 5000 characters inclusive passes.
                if (string.IsNullOrEmpty(entidade.Justificativa) || entidade.Justificativa.Length < minimoCaracteres)
                {
                    Mensagens.Add($"A justificativa precisa ter no mínimo {minimoCaracteres} caracteres");
                    return false;
                }

                if (entidade.Justificativa.Length > maximoCaracters)
                {
                    Mensagens.Add($"A justificativa precisa ter no máximo {maximoCaracters} caracteres");
                    return false;
                }
            }
            
            return true;

        }
    }
}
