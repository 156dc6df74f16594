/*
 * Builds and stores each user's configuration of medical-record sections and their questions.
 * ConsultaProntuarioUsuarioMed loads the sections tied to a UsuarioMed. When there are none, it
 * has GerarProntuarioConfiguracaoDefault create and save four default sections, and it then sorts
 * the sections and their questions by Ordenacao. SalvarProntuarioConfiguracao replaces a user's
 * sections with a list from the caller and persists the whole user through the Prestador or
 * Profissional service, chosen by the user's runtime type. A failed lookup adds text to Mensagens
 * and returns an empty list or false, so callers must read Mensagens after a failure.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Auth.Dominio.ViewModels;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    /// <summary>
    /// Mensagens is created only in the constructor and is replaced only after a failed merge. One
    /// instance therefore keeps collecting messages across calls until a merge fails.
    /// </summary>
    public class ServicoProntuario
    {

        /// <summary>
        /// Resolves the contracted user by id for both public methods.
        /// </summary>
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        /// <summary>
        /// Queries a user's sections by predicate and saves a list of sections under a login name.
        /// </summary>
        private readonly ServicoUsuarioMedSecaoProntuario _servicoUsuarioMedSecaoProntuario;

        /// <summary>
        /// These two services are used only by SalvarProntuarioConfiguracao, which picks one by the
        /// runtime type of the user.
        /// </summary>
        private readonly ServicoPrestador _servicoPrestador;
        private readonly ServicoProfissional _servicoProfissional;


        /// <summary>
        /// User-facing failure texts are added here, and callers read them after an empty or false
        /// result.
        /// </summary>
        public List<Fenbetec.Dominio.ViewModels.Retorno> Mensagens { get; set; }

        public ServicoProntuario(ServicoUsuarioMed servicoUsuarioMed, ServicoUsuarioMedSecaoProntuario servicoUsuarioMedSecaoProntuario, ServicoPrestador servicoPrestador, ServicoProfissional servicoProfissional)
        {
            // Mensagens starts empty so that MensagemTools.Add has a list to append to on the
            // first failure.
            Mensagens = new List<Fenbetec.Dominio.ViewModels.Retorno>();
            this._servicoUsuarioMed = servicoUsuarioMed;
            this._servicoUsuarioMedSecaoProntuario = servicoUsuarioMedSecaoProntuario;
            this._servicoPrestador = servicoPrestador;
            this._servicoProfissional = servicoProfissional;
        }


        /// <summary>
        /// Returns the user's sections sorted for display, creating and saving the default set the
        /// first time a user has none.
        /// </summary>
        public List<UsuarioMedSecaoProntuario> ConsultaProntuarioUsuarioMed(long contratadoId, string usuarioLogin)
        {
            var retorno = new List<UsuarioMedSecaoProntuario>();

            // contratadoId is passed to Retorna as the UsuarioMed id. A missing user ends the call
            // with a message and an empty list, never with null.
            UsuarioMed usuarioMed = _servicoUsuarioMed.Retorna(contratadoId);
            if (usuarioMed == null)
            {
                Fenbetec.Dominio.Extensoes.MensagemTools.Add(Mensagens, "Usuário não encontrado!");
                return retorno;
            }

            // Sections are matched on the Id of their related UsuarioMed, so sections the user
            // does not own are never returned.
            retorno = _servicoUsuarioMedSecaoProntuario.Consulta(x => x.UsuarioMed.Id == usuarioMed.Id);
            // Both null and empty mean that no configuration exists yet. A null result is replaced
            // by a new list first, because GerarProntuarioConfiguracaoDefault appends into the
            // list it is given.
            if (retorno == null || retorno.Any() == false)
            {
                retorno = retorno ?? new List<UsuarioMedSecaoProntuario>();
                // The defaults are appended to retorno itself, so they are returned to the caller.
                // The boolean from the save is not examined here.
                GerarProntuarioConfiguracaoDefault(usuarioMed, usuarioLogin, retorno);
            }

            if (retorno == null)
            {
                retorno = new List<UsuarioMedSecaoProntuario>();
            }

            // LINQ OrderBy is a stable sort, so sections with equal Ordenacao keep their stored
            // order. The default set comes out as Anamnese, Exame físico, Resultados de exames,
            // Condutas, with Ordenacao 1 to 4.
            retorno = retorno.OrderBy(x => x.Ordenacao).ToList();

            foreach (var secao in retorno)
            {
                // Each section's Perguntas is replaced by a new list sorted by Ordenacao. For the
                // default Anamnese this gives questions 1 through 37.
                secao.Perguntas = secao.Perguntas.OrderBy(x => x.Ordenacao).ToList();
            }

            return retorno;
        }

        /// <summary>
        /// Appends four fixed sections, each pointing at usuarioMed, to secoes and saves the whole
        /// list. Entries already in secoes are kept and saved together with the new ones.
        /// </summary>
        public bool GerarProntuarioConfiguracaoDefault(UsuarioMed usuarioMed, string usuarioLogin, List<UsuarioMedSecaoProntuario> secoes)
        {

            // Anamnese holds 37 questions numbered 1 to 37 with no gaps. For the MultiCheck and
            // Radio questions, TipoRespostaProntuarioConfiguracao lists the choices separated by
            // semicolons. For example, "Etilismo;Tabagismo" gives two choices, and the two disease
            // questions share the same six-choice list. ImcSc and Numerico mark questions that
            // take other answer types.
            secoes.Add(new UsuarioMedSecaoProntuario()
            {
                Ordenacao = 1,
                UsuarioMed = usuarioMed,
                Descricao = "Anamnese",

                Perguntas = new List<UsuarioMedSecaoProntuarioPergunta>() {
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 1, Descricao = "Evolução", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo },
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 2, Descricao = "Queixa principal", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 3, Descricao = "História da moléstia atual", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},

                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 4, Descricao = "Pele", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 5, Descricao = "Cabeça", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 6, Descricao = "Olhos", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 7, Descricao = "Nariz", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 8, Descricao = "Ouvidos", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 9, Descricao = "Garganta", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},

                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 10, Descricao = "Sistema respiratório", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 11, Descricao = "Sistema Cardiovascular", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 12, Descricao = "Sistema Digestório", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 13, Descricao = "Sistema genito-urinário", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 14, Descricao = "Sistema linfo-hematopoiético", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 15, Descricao = "Sistema endócrino-metabólico", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 16, Descricao = "Neuro-psíquico", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 17, Descricao = "Sistema locomotor", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},

                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 18, Descricao = "Estado geral de saúde", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},

                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 19, Descricao = "Doenças Adulto", TipoRespostaProntuario = TipoRespostaProntuario.MultiCheck, TipoRespostaProntuarioConfiguracao = "HAS;DM;Trombose;Dislipidemia;Câncer;Auto-imune"},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 20, Descricao = "Outras Doenças", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},

                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 21, Descricao = "Medicações em uso", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 22, Descricao = "Hospitalizações, acidentes, traumatismos e cirurgias", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 23, Descricao = "Doenças mentais", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 24, Descricao = "Antecedentes reprodutivos", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 25, Descricao = "Alergias", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 26, Descricao = "Imunizações", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},

                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 27, Descricao = "Doença familiar", TipoRespostaProntuario = TipoRespostaProntuario.MultiCheck, TipoRespostaProntuarioConfiguracao = "HAS;DM;Trombose;Dislipidemia;Câncer;Auto-imune"},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 28, Descricao = "Outras doenças na família", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto},

                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 29, Descricao = "Fatores de risco para doenças endêmicas e epidêmicas", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 30, Descricao = "História Ocupacional", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},

                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 31, Descricao = "Hábitos", TipoRespostaProntuario = TipoRespostaProntuario.MultiCheck, TipoRespostaProntuarioConfiguracao = "Etilismo;Tabagismo"},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 32, Descricao = "Outras drogas", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto },

                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 33, Descricao = "Estilo de vida", TipoRespostaProntuario = TipoRespostaProntuario.Radio, TipoRespostaProntuarioConfiguracao = "Sedentarismo;Atividade física regular"},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 34, Descricao = "Queixas da vida sexual", TipoRespostaProntuario = TipoRespostaProntuario.TextoCurto },
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 35, Descricao = "IMC/SC", TipoRespostaProntuario = TipoRespostaProntuario.ImcSc },
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 36, Descricao = "PAS", TipoRespostaProntuario = TipoRespostaProntuario.Numerico },
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 37, Descricao = "PAD", TipoRespostaProntuario = TipoRespostaProntuario.Numerico }
                    }
            });



            // Exame físico has eight long-text questions, ordered 1 to 8.
            secoes.Add(new UsuarioMedSecaoProntuario()
            {
                Ordenacao = 2,
                UsuarioMed = usuarioMed,
                Descricao = "Exame físico",
                Perguntas = new List<UsuarioMedSecaoProntuarioPergunta>() {
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 1, Descricao = "Exame físico geral", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo },
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 2, Descricao = "Exame cabeça e pescoço", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 3, Descricao = "Exame do aparelho respitatorio", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 4, Descricao = "Exame do aparelho cardiovascular", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 5, Descricao = "Exame do abdômen", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 6, Descricao = "Exame do aparelho locomotor", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 7, Descricao = "Exame do sistema nervoso", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 8, Descricao = "Exame do aparelho reprodutor", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            }
            });


            // Resultados de exames has two long-text questions, Laboratoriais and Imagem.
            secoes.Add(new UsuarioMedSecaoProntuario()
            {
                Ordenacao = 3,
                UsuarioMed = usuarioMed,
                Descricao = "Resultados de exames",
                Perguntas = new List<UsuarioMedSecaoProntuarioPergunta>() {
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 1, Descricao = "Laboratoriais", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo },
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 2, Descricao = "Imagem", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo},
                            }
            });


            // Condutas has a single long-text question with the same text as the section.
            secoes.Add(new UsuarioMedSecaoProntuario()
            {
                Ordenacao = 4,
                UsuarioMed = usuarioMed,
                Descricao = "Condutas",
                Perguntas = new List<UsuarioMedSecaoProntuarioPergunta>() {
                            new UsuarioMedSecaoProntuarioPergunta() { Ordenacao = 1, Descricao = "Condutas", TipoRespostaProntuario = TipoRespostaProntuario.TextoLongo }
                            }
            });

            // usuarioLogin goes to Salva with the full list, and the boolean Salva returns becomes
            // this method's result.
            return _servicoUsuarioMedSecaoProntuario.Salva(usuarioLogin, secoes);
        }


        /// <summary>
        /// Replaces the whole section configuration of the user found by contratadoId with secoes
        /// and persists it by merging the user entity with token. Returns false, with messages set,
        /// when the lookup or the merge fails.
        /// </summary>
        public bool SalvarProntuarioConfiguracao(List<UsuarioMedSecaoProntuario> secoes, long contratadoId, Token token)
        {

            // A missing user stops the call before anything is changed or saved.
            UsuarioMed usuarioMed = _servicoUsuarioMed.Retorna(contratadoId);
            if (usuarioMed == null)
            {
                Fenbetec.Dominio.Extensoes.MensagemTools.Add(Mensagens, "Contratado não encontrado");
                return false;
            }

            // Back-references are set in both directions before the merge: each section gets the
            // user and each question gets its section. Any owner values the caller sent are
            // overwritten.
            foreach (var secao in secoes)
            {
                secao.UsuarioMed = usuarioMed;
                foreach (var pergunta in secao.Perguntas)
                {
                    pergunta.UsuarioMedSecaoProntuario = secao;
                }
            }

            // The list is assigned as a whole, so a section left out of secoes is no longer in the
            // user's collection. What happens to the stored rows then depends on the merge.
            usuarioMed.SecoesProntuario = secoes;


            // Prestador users go to _servicoPrestador, and every other user is cast to
            // Profissional. An object that is neither makes that cast throw InvalidCastException.
            if (usuarioMed is Prestador)
            {
                // A null merge result means failure. Mensagens is then pointed at that service's
                // list rather than appended to, so messages gathered earlier on this instance are
                // no longer visible through it.
                if (_servicoPrestador.Merge((Prestador)usuarioMed, token) == null)
                {
                    Mensagens = _servicoPrestador.Mensagens;
                    return false;
                }
            }
            else
            if (_servicoProfissional.Merge((Profissional)usuarioMed, token) == null)
            {
                Mensagens = _servicoProfissional.Mensagens;
                return false;
            }

            return true;
        }


    }

}
