/*
 * Models the contract that links a customer to an application, holding its period, status, due
 * day, plan, profiles and usage counters. The constructor starts the period now with an open end
 * and adds each requested profile through AddPerfil. GetFaixaValor prices a plan for a user count
 * and is reused by ContratoHistoricoAuth when billing. The Esta methods compare this contract with
 * a previous state of the same contract to detect a plan being added or changed, or an end date
 * being set.
 */
using Pelnerex.SharedKernel.Auth.Domain.Model.Enums;
using Pelnerex.SharedKernel.Domain.Model.Dtos;
using Pelnerex.SharedKernel.Domain.Model.Entities;
using Pelnerex.SharedKernel.Domain.Model.Validation;
using Pelnerex.SharedKernel.Domain.Model.ValueObjects;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Pelnerex.SharedKernel.Domain.Model.Extensions;

namespace Pelnerex.SharedKernel.Auth.Domain.Model.Entities
{
    public class ContratoAuth : EntityBase, IAggregateRoot
    {
        public ContratoAuth()
        {
        }

        public ContratoAuth(AppAuth appAuth, ClienteAuth cliente, IEnumerable<string> perfis, PlanoAuth planoAuth)
        {
            AppAuth = appAuth;
            ClienteAuth = cliente;
            PlanoAuth = planoAuth;
            Periodo = new Periodo(DateTime.Now, null);
            SmsHabilitado = true;
            
            // A null profile list leaves Perfis as its empty initial list; each given name becomes
            // a profile with initial permission that is subject to plan limits.
            if (perfis == null) return; 

            foreach (var perfil in perfis)
            {
                AddPerfil(perfil, true, true);
            }
        }

        [Obrigatorio]
        public  ClienteAuth ClienteAuth { get; set; }

        [Obrigatorio]
        public  AppAuth AppAuth { get; set; }

        [TamanhoString(36)]
        public  string TokenUrl { get; set; }

        [Obrigatorio]
        public  Periodo Periodo { get; set; } = new();

        [TamanhoString(100)]
        public  string DataBase { get; set; }

        [Obrigatorio]
        public  StatusContratoAuth StatusContrato { get; set; } = StatusContratoAuth.Ativo;

        /// <summary>
        /// The Range attribute limits the due day to 10 through 25; it defaults to 15.
        /// </summary>
        [Obrigatorio]
        [Range(10, 25)]
        public  int DiaVencimento { get; set; } = 15;

        public  bool SmsHabilitado { get; set; }

        public  IList<PerfilAuth> Perfis { get; set; } = new List<PerfilAuth>();

        public  PlanoAuth PlanoAuth { get; set; }

        public  DateTime? DataUltimaAlteracaoPlano { get; set; }

        public  DateTime? DataUltimoReajuste { get; set; }

        public  decimal ReajusteAcumulado { get; set; }

        public  int QuantidadeUsuarios { get; set; }

        public  DateTime? DataProcessamento { get; set; }

        public  int? QuantidadeUsuariosProcessamento { get; set; }

        public  int StorageUso { get; set; }

        public  bool ContratoDefaultApp{ get; set; }

        public PerfilAuth AddPerfil(string nome, bool permissaoInicial, bool incideLimitesPlano = false)
        {
            // The list is recreated if it was set to null, so adding does not fail on a missing
            // collection; the new profile points back to this contract.
            Perfis ??= new List<PerfilAuth>();

            var perfil = new PerfilAuth()
            {
                ContratoAuth = this,
                Nome = nome,
                PermissaoInicial = permissaoInicial,
                IncideLimitesPlano = incideLimitesPlano
            };

            Perfis.Add(perfil);

            return perfil;
        }
                
        public static decimal GetFaixaValor(PlanoAuth plano, int quantidadeUsuarios)
        {
            // With no plan or no bands the price is zero. If exactly one band contains the count,
            // its value is used; otherwise the highest band value is used. Example: bands 1-10 at
            // 100 and 11-20 at 180 give 180 for 15 users, and also 180 for 25 users, since no band
            // contains 25.
            if (plano == null || !plano.Faixas.Any())
                return decimal.Zero;

            var faixas = plano.Faixas.Where(x => x.QuantidadeMinimaUsuario <= quantidadeUsuarios && x.QuantidadeMaximaUsuario >= quantidadeUsuarios).ToList();

            if(faixas.Count == 1)
            {
                var faixa = faixas.FirstOrDefault();

                if (faixa != null) return faixa.ValorFaixa;
            }

            return plano.Faixas.Max(x => x.ValorFaixa);
        }

        /// <summary>
        /// True only when this contract has a plan and the previous state, or its plan, is null.
        /// </summary>
        public bool EstaIncluindoPlano(ContratoAuth entityoOld)
        {
            if (PlanoAuth != null)
            {
                if (entityoOld?.PlanoAuth == null) return true;
            }

            return false;
        }

        public bool EstaAlterandoPlano(ContratoAuth entityoOld)
        {
            // A previous state with no plan never counts as a change; otherwise differing plan ids
            // count, including this contract's plan having been removed.
            if (entityoOld?.PlanoAuth == null)
                return false;
            
            if (PlanoAuth?.Id != entityoOld.PlanoAuth?.Id)            
                return true;   
            
            return false;
        }

        public bool EstaEncerrandoContrato(ContratoAuth entityOld)
        {
            // Requires a plan and an end date on this contract, and an end date different from
            // entityOld's; a null entityOld throws once both checks pass.
            if (PlanoAuth == null)
                return false;

            if (!Periodo.Fim.HasValue)
                return false;

            if (Periodo.Fim != entityOld.Periodo.Fim)
                return true;

            return false;
        }


        public bool TemReajuste()
        {
            if (DataUltimoReajuste == null) return false;

            // The next adjustment is due from the start of the month twelve months after the last
            // one, so an adjustment made mid-month becomes due on day 1 of that month a year
            // later; with no recorded adjustment, none is due.
            var dataReajuste = DataUltimoReajuste.Value.AddMonths(12).StartOfMonth();

            return DateTime.Now >= dataReajuste;
        }

        public bool EstaVigente(DateTime data)
        {
            // An open-ended period is always in force; otherwise the end must be strictly after
            // data.
            if (Periodo.Fim == null) return true;

            return Periodo.Fim > data;
        }

        public Token GetNewToken(int tokenDurationSeconds = 60)
        {
            // AppAuth must be set; the token carries the app id, this contract's id, its database
            // name and the app's assembly name.
            return new Token(AppAuth.Id, 0, 0, Id, null, DataBase, AppAuth.AppDomainAssembly, tokenDurationSeconds);
        }
    }
}
