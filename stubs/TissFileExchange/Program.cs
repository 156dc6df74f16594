// Stand-in for the outside program that answers the TISS 3.05.00 web services (019, Pelnerex.Ans.Tiss.WebService.30500)
// through text files: it watches the request folder, reads each request record, deletes it and writes the reply line
// under the same file name into the reply folder (019 may send the next guide of a batch under that name). Layout of both records: README, "TISS 3.05.00 file
// exchange". Usage: TissFileExchange <ReqTxt folder> <RetTxt folder> [separator, default ;]
using System;
using System.IO;
using System.Linq;
using System.Threading;

var pastaRequisicao = args[0];
var pastaRetorno = args[1];
var separador = args.Length > 2 ? args[2] : ";";
Directory.CreateDirectory(pastaRequisicao);
Directory.CreateDirectory(pastaRetorno);
Console.WriteLine($"TissFileExchange: {pastaRequisicao} -> {pastaRetorno}");
while (true)
{
    foreach (var arquivo in Directory.GetFiles(pastaRequisicao, "*.txt"))
    {
        var linha = File.ReadAllText(arquivo).Split('\n')[0].TrimEnd('\r');
        if (linha.Length == 0)
        {
            continue; // still being written
        }
        var retorno = Path.Combine(pastaRetorno, Path.GetFileName(arquivo));
        File.WriteAllText(retorno + ".part", Responder(linha.Split(separador)));
        File.Delete(arquivo);
        File.Move(retorno + ".part", retorno, true);
        Console.WriteLine($"{Path.GetFileName(arquivo)}: {linha}");
    }
    Thread.Sleep(200);
}

// Request: TipoRegistro, CodigoPrestador, NumeroGuiaPrestador, NumeroGuiaOperadora, NumeroCarteira, CodigoTabela,
// CodigoProcedimento, Quantidade. Reply: Status, CodigoGlosa, DescricaoGlosa, NumeroGuiaOperadora,
// NumeroGuiaPrestador, QuantidadeAutorizada.
string Responder(string[] campos)
{
    string Campo(int i) => i < campos.Length ? campos[i].Trim() : "";
    string Glosa(string codigo, string descricao) => string.Join(separador, "1", codigo, descricao, "", Campo(2), "");
    if (Campo(2).Length == 0 && Campo(3).Length == 0)
    {
        return Glosa("1307", "NUMERO DA GUIA INVALIDO");
    }
    if (Campo(0) != "CANCELAMENTO")
    {
        if (Campo(4).Length == 0 || !Campo(4).All(char.IsDigit))
        {
            return Glosa("1001", "NUMERO DA CARTEIRA INVALIDO");
        }
        if (Campo(6).Length == 0)
        {
            return Glosa("1801", "PROCEDIMENTO INVALIDO");
        }
    }
    var guiaOperadora = Campo(3).Length > 0 ? Campo(3) : ("OP" + Campo(2)).Substring(0, Math.Min(20, 2 + Campo(2).Length));
    return string.Join(separador, "0", "", "", guiaOperadora, Campo(2), Campo(7));
}
