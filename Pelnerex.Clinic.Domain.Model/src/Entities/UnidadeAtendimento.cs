/*
 * Holds a UnidadeAtendimento's name, phone, email and Endereco, plus optional room-control times.
 * Turning ControleSala off clears Inicio, Fim and IntervaloTempo.
 */
using System;
using Pelnerex.Clinic.Domain.Model.ValueObjects;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;

namespace Pelnerex.Clinic.Domain.Model.Entities
{
    public class UnidadeAtendimento : EntityBase, IAggregateRoot
    {
        public UnidadeAtendimento()
        {
            // Endereco starts as an empty instance, so it is non-null until a caller assigns null.
            this.Endereco = new SharedKernel.Domain.Model.ValueObjects.Endereco();
        }

        [Obrigatorio]
        public string Nome { get; set; }
        [Obrigatorio]
        public string Telefone { get; set; }
        [Obrigatorio]
        public string Email { get; set; }
        private bool _controleSala;
        public bool ControleSala 
        { 
            get
            {
                return _controleSala;
            } 
            set
            {
                // Clearing happens only on false, and the other setters do not check ControleSala.
                // In an object initializer, setting Inicio before ControleSala = false therefore
                // loses the Inicio value.
                if (value == false)
                {
                    this.Inicio = null;
                    this.Fim = null;
                    this.IntervaloTempo = null;
                }

                _controleSala = value;
                
            }
        }
        public DateTime? Inicio { get; set; }
        public DateTime? Fim { get; set; }
        public IntervaloTempo? IntervaloTempo { get; set; }
        public SharedKernel.Domain.Model.ValueObjects.Endereco Endereco { get; set; }
    }
}
