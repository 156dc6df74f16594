/*
 * Manages LeitorBiometrico records on the ServicoCrud base; Valida rejects a reader whose
 * description or SignalR port is already used by another record.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoLeitorBiometrico : ServicoCrud<LeitorBiometrico>
    {
        public ServicoLeitorBiometrico(IRepositorioHelper repositorioHelper) : base(repositorioHelper) { }

        public override bool Valida(LeitorBiometrico entidade)
        {
            var ok = true;

            // Excluding the entity's own Id lets an existing reader be saved again unchanged; both
            // checks always run, so each duplicated field gets its own message.
            if (this.Consulta(x => x.Descricao == entidade.Descricao && x.Id != entidade.Id).Count > 0)
            {
                this.Mensagens.Add(entidade.GetPropertyName(x => x.Descricao).FromPascalToCamelCase(), $"Descrição do Leitor Biometrico já cadastrada!");
                ok = false;
            }

            // Same rule for PortaSignalr: no two readers may share a port.
            if (this.Consulta(x => x.PortaSignalr == entidade.PortaSignalr && x.Id != entidade.Id).Count > 0)
            {
                this.Mensagens.Add(entidade.GetPropertyName(x => x.PortaSignalr).FromPascalToCamelCase(), $"Porta do Leitor Biometrico já cadastrada!");
                ok = false;
            }

            return ok;
        }
    }
}
