/*
 * Saves purchase orders and, when an order is saved as delivered, posts its quantity into stock.
 * Inclui and Merge follow the same path. First they check the logged-in user and the optional
 * Pessoa document, then run Validacoes and compute the total. Inside one session transaction they
 * then upsert the Pessoa, apply the delivery stock entry, save the order and write an audit log.
 * Any exception rolls all of those writes back together. Merge also refuses orders whose stored
 * status is already Entregue, so a delivered order cannot be posted into stock a second time
 * through an edit.
 */
using Pelnerex.LorlaTec.Dominio.Entidades;
using Pelnerex.LorlaTec.Dominio.ObjetosValor;
using Fenbetec.Dominio.Entidades;
using Fenbetec.Dominio.Extensoes;
using Fenbetec.Dominio.Repositorios;
using Fenbetec.Dominio.Servicos;
using System;
using System.Linq;

namespace Pelnerex.LorlaTec.Dominio.Servicos
{
    public class ServicoPedidoCompra : ServicoCrud<PedidoCompra>
    {
        /// <summary>
        /// Resolves the login to a UsuarioMed, whose Nome is stamped as Funcionario on each stock
        /// movement.
        /// </summary>
        private readonly ServicoUsuarioMed _servicoUsuarioMed;
        /// <summary>
        /// Used in both save paths for the CPF/CNPJ uniqueness check, which runs before the
        /// transaction opens.
        /// </summary>
        private readonly ServicoPessoa _servicoPessoa;
        public ServicoPedidoCompra(IRepositorioHelper repositorioHelper, ServicoUsuarioMed servicoUsuarioMed, ServicoPessoa servicoPessoa) : base(repositorioHelper)
        {
            _servicoUsuarioMed = servicoUsuarioMed;
            _servicoPessoa = servicoPessoa;
        }
        /// <summary>
        /// Returns true only after the transaction commits; every other path returns false.
        /// </summary>
        public override bool Inclui(PedidoCompra entidade, string loginUsuario)
        {
            // The as-cast turns a null or non-PedidoCompra result into null, which is reported as
            // an empty request with NoContent.
            entidade = entidade.VincularColecoes() as PedidoCompra;
            if (entidade == null)
            {
                Mensagens.Add(new System.Exception("menu.mensagem.requisicao.vazia"), System.Net.HttpStatusCode.NoContent);
                return false;
            }
            entidade.StatusPedido = entidade.StatusPedido;
            // The user must exist before anything is written, because its Nome is needed for the
            // stock movement.
            UsuarioMed usuarioMed = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);
            if (usuarioMed is null)
            {
                Mensagens.Add("Usuário não encontrado");
                return false;
            }
            if (entidade.Pessoa != null)
            {
                // The document is unmasked in place, so the same unmasked value is validated,
                // checked for duplicates and later stored.
                entidade.Pessoa.CpfCnpj = entidade.Pessoa.CpfCnpj.RemoveMascara();
                // The document is accepted if it passes either the CNPJ check or the CPF check.
                if (!entidade.Pessoa.CpfCnpj.ValidaCnpj() && !entidade.Pessoa.CpfCnpj.ValidaCpf())
                {
                    Mensagens.Add("O CPF/CNPJ informado não é válido");
                    return false;
                }
                // Excluding the person's own Id lets an existing Pessoa keep its document, while a
                // new one with Id 0 conflicts with any stored match.
                if (_servicoPessoa.Consulta(x => x.CpfCnpj == entidade.Pessoa.CpfCnpj && x.Id != entidade.Pessoa.Id).Count > 0)
                {
                    Mensagens.Add("O CPF/CNPJ informado já está cadastrado");
                    return false;
                }
            }

            if (!Validacoes(entidade))
            {
                return false;
            }

            // The total is always recomputed and any value sent by the caller is discarded; for
            // example, 4 units at 12.50 give 50.00.
            entidade.ValorTotal = entidade.Quantidade * entidade.ValorUnitario;
            // A creation time supplied by the caller is kept; only a missing one becomes the
            // current time.
            entidade.CriadoEm = entidade.CriadoEm ?? DateTime.Now;
            entidade.UltimaAlteracao = DateTime.Now;
            // Every repository comes from this one session, so the person, stock, movement, order
            // and log writes share a single transaction.
            using (IRepositorioSessao sessao = base.Repositorio.AbrirSessao())
            {
                IRepositorio<PedidoCompra> repositorioEntidade = sessao.GetRepositorio<PedidoCompra>();
                IRepositorio<LogEntidade> repositorioLog = sessao.GetRepositorio<LogEntidade>();
                IRepositorio<MovimentacaoDespesa> repositorioMovimentacaoDespesa = sessao.GetRepositorio<MovimentacaoDespesa>();
                IRepositorio<EstoqueDespesa> repositorioEstoqueDespesa = sessao.GetRepositorio<EstoqueDespesa>();
                IRepositorio<Despesa> repositorioDespesa = sessao.GetRepositorio<Despesa>();
                IRepositorio<Pessoa> repositorioPessoa = sessao.GetRepositorio<Pessoa>();
                try
                {
                    sessao.IniciaTransacao();
                    if (entidade.Pessoa != null)
                    {
                        // Id 0 marks a new person, which is inserted as sent.
                        if (entidade.Pessoa.Id == 0)
                        {
                            repositorioPessoa.Inclui(entidade.Pessoa);
                        }
                        else
                        {
                            Pessoa pessoaEncontrado = repositorioPessoa.Retorna(entidade.Pessoa.Id);
                            if (pessoaEncontrado != null)
                            {
                                // Only the unmasked commercial phone and the document are copied
                                // onto the stored person; other fields from the request are not
                                // written. If the Id is not found, nothing is written for the
                                // person.
                                pessoaEncontrado.TelefoneComercial = StringTools.RemoveMascara(entidade.Pessoa.TelefoneComercial);
                                pessoaEncontrado.CpfCnpj = entidade.Pessoa.CpfCnpj;
                                repositorioPessoa.Merge(pessoaEncontrado);
                            }
                        }
                    }
                    // Stock is touched only when the order is saved as Entregue. This branch
                    // dereferences entidade.Despesa and entidade.Estoque, so both are expected to
                    // be set.
                    if (entidade.StatusPedido == StatusPedido.Entregue)
                    {

                        var despesa = repositorioDespesa.Consulta(x => x.Id == entidade.Despesa.Id).FirstOrDefault();
                        if (despesa != null)
                        {
                            // Records this order's unit price as the expense's latest purchase
                            // price.
                            despesa.ValorUnitarioUltimaCompra = entidade.ValorUnitario;
                            repositorioDespesa.Merge(despesa);
                        }
                        // Stock is kept per Estoque and Despesa pair. An existing row grows by the
                        // order quantity, so a stock of 10 plus an order of 4 gives 14. Otherwise
                        // a new row starts at the order quantity.
                        EstoqueDespesa estoqueDespesa = repositorioEstoqueDespesa.Consulta(x => x.Estoque.Id == entidade.Estoque.Id && x.Despesa.Id == entidade.Despesa.Id).FirstOrDefault();
                        if (estoqueDespesa != null)
                        {
                            estoqueDespesa.QuantidadeAtual += entidade.Quantidade;
                            repositorioEstoqueDespesa.Merge(estoqueDespesa);
                        }
                        else
                        {
                            estoqueDespesa = new EstoqueDespesa
                            {
                                Estoque = entidade.Estoque,
                                Despesa = entidade.Despesa,
                                QuantidadeAtual = entidade.Quantidade
                            };
                            repositorioEstoqueDespesa.Inclui(estoqueDespesa);
                        }

                        // The Entrada movement copies the order's quantity, prices and person. It
                        // points at both the stock row and the order, so the entry can be traced
                        // back to either one.
                        MovimentacaoDespesa movimentacaoDespesa = new MovimentacaoDespesa
                        {
                            Despesa = entidade.Despesa,
                            Estoque = entidade.Estoque,
                            TipoMovimentacao = TipoMovimentacao.Entrada,
                            DataMovimentacao = DateTime.Now,
                            Pessoa = entidade.Pessoa,
                            Quantidade = entidade.Quantidade,
                            ValorUnitario = entidade.ValorUnitario,
                            ValorTotal = entidade.ValorTotal,
                            Funcionario = usuarioMed.Nome,
                            EstoqueDespesa = estoqueDespesa,
                            PedidoCompra = entidade
                        };
                        repositorioMovimentacaoDespesa.Inclui(movimentacaoDespesa);
                        // Links the order back to its movement before the order itself is saved.
                        entidade.MovimentacaoDespesa = movimentacaoDespesa;
                    }
                    repositorioEntidade.Inclui(entidade);
                    // GeraLog may return null, and a log row is written only when it does not.
                    LogEntidade log = GeraLog(entidade, loginUsuario, Fenbetec.Dominio.ObjetosValor.TipoLog.Inclusao);
                    if (log != null)
                    {
                        repositorioLog.Inclui(log);
                    }
                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    // The rollback undoes the person, stock, movement and order writes together.
                    // The exception is passed to TryTranslateErrorDataBase before returning false.
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, ex);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the merged order, or null on any failure.
        /// </summary>
        public override PedidoCompra Merge(PedidoCompra entidade, string loginUsuario)
        {
            entidade = entidade.VincularColecoes() as PedidoCompra;
            if (entidade == null)
            {
                // Unlike Inclui, an unusable request here is reported as not found.
                Mensagens.Add(new System.Exception("menu.mensagem.registro.nao.encontrado"), System.Net.HttpStatusCode.NotFound);
                return null;
            }

            // The stored version is loaded so that the delivered check below uses the persisted
            // status, not the status in the request.
            PedidoCompra pedidoCompra = Retorna(entidade.Id);
            if (pedidoCompra is null)
            {
                Mensagens.Add(new Exception("menu.mensagem.registro.nao.encontrado"), System.Net.HttpStatusCode.NotFound);
                return null;
            }

            // Blocking edits to stored Entregue orders keeps the stock branch below from adding
            // the same order's quantity twice.
            if (pedidoCompra.StatusPedido == StatusPedido.Entregue)
            {
                Mensagens.Add("Não é possível editar dados de um pedido já entregue");
                return null;
            }

            entidade.StatusPedido = entidade.StatusPedido;
            UsuarioMed usuarioMed = _servicoUsuarioMed.RetornaPorLogin(loginUsuario);
            if (usuarioMed is null)
            {
                Mensagens.Add("Usuário não encontrado");
                return null;
            }
            // These are the same unmasking, CPF/CNPJ and uniqueness rules as in Inclui.
            if (entidade.Pessoa != null)
            {
                entidade.Pessoa.CpfCnpj = entidade.Pessoa.CpfCnpj.RemoveMascara();
                if (!entidade.Pessoa.CpfCnpj.ValidaCnpj() && !entidade.Pessoa.CpfCnpj.ValidaCpf())
                {
                    Mensagens.Add("O CPF/CNPJ informado não é válido");
                    return null;
                }
                if (_servicoPessoa.Consulta(x => x.CpfCnpj == entidade.Pessoa.CpfCnpj && x.Id != entidade.Pessoa.Id).Count > 0)
                {
                    Mensagens.Add("O CPF/CNPJ informado já está cadastrado");
                    return null;
                }
            }

            if (!Validacoes(entidade))
            {
                return null;
            }
            // CriadoEm is not set here, so whatever value the request carries is what gets merged.
            entidade.ValorTotal = entidade.Quantidade * entidade.ValorUnitario;
            entidade.UltimaAlteracao = DateTime.Now;
            using (IRepositorioSessao sessao = base.Repositorio.AbrirSessao())
            {
                IRepositorio<PedidoCompra> repositorioEntidade = sessao.GetRepositorio<PedidoCompra>();
                IRepositorio<LogEntidade> repositorioLog = sessao.GetRepositorio<LogEntidade>();
                IRepositorio<MovimentacaoDespesa> repositorioMovimentacaoDespesa = sessao.GetRepositorio<MovimentacaoDespesa>();
                IRepositorio<EstoqueDespesa> repositorioEstoqueDespesa = sessao.GetRepositorio<EstoqueDespesa>();
                IRepositorio<Despesa> repositorioDespesa = sessao.GetRepositorio<Despesa>();
                IRepositorio<Pessoa> repositorioPessoa = sessao.GetRepositorio<Pessoa>();
                try
                {
                    sessao.IniciaTransacao();
                    if (entidade.Pessoa != null)
                    {
                        if (entidade.Pessoa.Id == 0)
                        {
                            repositorioPessoa.Inclui(entidade.Pessoa);
                        }
                        else
                        {
                            Pessoa pessoaEncontrado = repositorioPessoa.Retorna(entidade.Pessoa.Id);
                            if (pessoaEncontrado != null)
                            {
                                pessoaEncontrado.TelefoneComercial = StringTools.RemoveMascara(entidade.Pessoa.TelefoneComercial);
                                pessoaEncontrado.CpfCnpj = entidade.Pessoa.CpfCnpj;
                                repositorioPessoa.Merge(pessoaEncontrado);
                            }
                        }
                    }
                    // Given the guard above, this branch runs only when an order moves to Entregue
                    // in this call, so its stock entry is posted at most once.
                    if (entidade.StatusPedido == StatusPedido.Entregue)
                    {
                        var despesa = repositorioDespesa.Consulta(x => x.Id == entidade.Despesa.Id).FirstOrDefault();
                        if (despesa != null)
                        {
                            despesa.ValorUnitarioUltimaCompra = entidade.ValorUnitario;
                            repositorioDespesa.Merge(despesa);
                        }
                        EstoqueDespesa estoqueDespesa = repositorioEstoqueDespesa.Consulta(x => x.Estoque.Id == entidade.Estoque.Id && x.Despesa.Id == entidade.Despesa.Id).FirstOrDefault();
                        if (estoqueDespesa != null)
                        {
                            estoqueDespesa.QuantidadeAtual += entidade.Quantidade;
                            repositorioEstoqueDespesa.Merge(estoqueDespesa);
                        }
                        else
                        {
                            estoqueDespesa = new EstoqueDespesa
                            {
                                Estoque = entidade.Estoque,
                                Despesa = entidade.Despesa,
                                QuantidadeAtual = entidade.Quantidade
                            };
                            repositorioEstoqueDespesa.Inclui(estoqueDespesa);
                        }

                        MovimentacaoDespesa movimentacaoDespesa = new MovimentacaoDespesa
                        {
                            Despesa = entidade.Despesa,
                            Estoque = entidade.Estoque,
                            TipoMovimentacao = TipoMovimentacao.Entrada,
                            DataMovimentacao = DateTime.Now,
                            Pessoa = entidade.Pessoa,
                            Quantidade = entidade.Quantidade,
                            ValorUnitario = entidade.ValorUnitario,
                            ValorTotal = entidade.ValorTotal,
                            Funcionario = usuarioMed.Nome,
                            EstoqueDespesa = estoqueDespesa,
                            PedidoCompra = entidade
                        };
                        repositorioMovimentacaoDespesa.Inclui(movimentacaoDespesa);
                        entidade.MovimentacaoDespesa = movimentacaoDespesa;
                    }
                    // The instance returned by the repository merge is the one that is logged and
                    // returned to the caller.
                    entidade = repositorioEntidade.Merge(entidade);
                    LogEntidade log = GeraLog(entidade, loginUsuario, Fenbetec.Dominio.ObjetosValor.TipoLog.Alteracao);
                    if (log != null)
                    {
                        repositorioLog.Inclui(log);
                    }
                    sessao.CommitaTransacao();
                }
                catch (Exception ex)
                {
                    // The rollback discards every write made in this call, and null signals the
                    // failure.
                    sessao.RollBackTransacao();
                    TryTranslateErrorDataBase(entidade, ex);
                    return null;
                }
            }
            return entidade;
        }

    }
}
