/*
 * A provider in the accredited network with type, icon, specialties, address, coordinates held as
 * strings, and a contact list that starts empty.
 */
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using System.Collections.Generic;

namespace Pelnerex.LorlaTec.Dominio.ViewModels
{
    public class RedeCredenciadaViewModel
    {
        public RedeCredenciadaViewModel()
        {
            Contatos = new List<ContatoViewModel>();
        }

        public long Id { get; set; }
        public string Nome { get; set; }
        public string Tipo { get; set; }
        public string Icon { get; set; }
        public string Especialidades { get; set; }
        public string Endereco { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        /// <summary>
        /// Built on each read as Nome, a space, then Especialidades; for example "A" and "B" give
        /// "A B", one string to search against. A null part becomes empty text.
        /// </summary>
        public string Filtro
        {
            get
            {
                return Nome + " " + Especialidades;
            }
        }

        public List<ContatoViewModel> Contatos { get; set; }
    }

    /// <summary>
    /// One contact entry: its TipoContato kind and its text.
    /// </summary>
    public class ContatoViewModel
    {
        public TipoContato TipoContato { get; set; }
        public string Descricao { get; set; }
    }
}
