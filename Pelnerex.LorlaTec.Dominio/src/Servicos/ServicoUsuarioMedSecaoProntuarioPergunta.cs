/*
 * Validates an answer definition for a record question: when its TipoRespostaProntuario is
 * DropList, MultiCheck or Radio, a null TipoRespostaProntuarioConfiguracao adds a message and
 * fails. Every other type, and any of those three with a configuration set, passes. Because
 * base.Valida is not called, no inherited rules are applied here.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using Fenbetec.Dominio.Extensoes;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoUsuarioMedSecaoProntuarioPergunta : ServicoCrud<UsuarioMedSecaoProntuarioPergunta>
    {
        public ServicoUsuarioMedSecaoProntuarioPergunta(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }

        public override bool Valida(UsuarioMedSecaoProntuarioPergunta entidade)
        {
            if (entidade.TipoRespostaProntuario == TipoRespostaProntuario.DropList ||
                entidade.TipoRespostaProntuario == TipoRespostaProntuario.MultiCheck ||
                entidade.TipoRespostaProntuario == TipoRespostaProntuario.Radio)
            {
                if (entidade.TipoRespostaProntuarioConfiguracao == null)
                {
                    Mensagens.Add("É necessário informar pelo menos uma opção para esse tipo de pergunta");
                    return false;
                }
            }
            return true;
        }
    }
}
