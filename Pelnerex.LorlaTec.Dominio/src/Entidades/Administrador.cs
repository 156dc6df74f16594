/*
 * Adds nothing to UsuarioMed; its empty constructor leaves the base defaults in place.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Validacoes;

namespace Pelnerex.LorlaTec.Dominio.Entidades
{
    public class Administrador : UsuarioMed
    {
        public Administrador()
        {
        }

    }
}
