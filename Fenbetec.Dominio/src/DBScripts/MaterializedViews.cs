using System.Text;
using Fenbetec.Dominio.Entidades;

namespace Fenbetec.Dominio.DBScripts
{
    /// <summary>
    /// Builds PostgreSQL scripts that rebuild local materialized views over tables read through
    /// dblink.
    /// </summary>
    public static class MaterializedViews
    {
        /// <summary>
        /// Both scripts are joined into one text. ConfiguracaoCache and SchemaApp must be set, or
        /// the output is broken or a null reference is thrown.
        /// </summary>
        public static string Definicao(Parametro parametro)
        {
            return ContratoMaterialized(parametro) + PermissionamentoMaterialized(parametro);
        }

        public static string ContratoMaterialized(Parametro parametro)
        {
            var sb = new StringBuilder();

            // The drop before the create lets the script run again on a schema where the view
            // already exists.
            sb.AppendFormat("DROP MATERIALIZED VIEW IF EXISTS {0}.CONTRATOMATERIALIZED;", parametro.SchemaApp);
            sb.AppendFormat("CREATE MATERIALIZED VIEW {0}.CONTRATOMATERIALIZED(ID,EMPRESAID,APPDEPLOYID,INICIO,FIM,URLBASE) ", parametro.SchemaApp);
            sb.Append("AS SELECT F.ID,F.EMPRESAID,F.APPDEPLOYID,F.INICIO,F.FIM,F.URLBASE FROM ");
            // Connection settings and the password are written into the view definition as plain
            // literal text inside the SQL.
            sb.AppendFormat("DBLINK('dbname={0} hostaddr={1} user={2} password={3} port={4}',", parametro.ConfiguracaoCache.BaseDados, parametro.ConfiguracaoCache.Servidor, parametro.ConfiguracaoCache.Usuario, parametro.ConfiguracaoCache.Senha, parametro.ConfiguracaoCache.Porta);
            sb.Append("'SELECT C.ID,C.EMPRESAID,C.APPDEPLOYID,C.INICIO,C.FIM,C.URLBASE FROM PUBLIC.CONTRATO C') ");
            // dblink needs a column definition list. Names, order and types must match the remote
            // SELECT just above.
            sb.Append("F(ID BIGINT,EMPRESAID BIGINT,APPDEPLOYID BIGINT,INICIO TIMESTAMP WITHOUT TIME ZONE,FIM TIMESTAMP WITHOUT TIME ZONE,URLBASE CHARACTER VARYING(200)); ");

            return sb.ToString();
        }

        public static string PermissionamentoMaterialized(Parametro parametro)
        {
            var sb = new StringBuilder();

            sb.AppendFormat("DROP MATERIALIZED VIEW IF EXISTS {0}.PERMISSIONAMENTOMATERIALIZED;", parametro.SchemaApp);
            sb.AppendFormat("CREATE MATERIALIZED VIEW {0}.PERMISSIONAMENTOMATERIALIZED(ID,PERFILID,RECURSONOME,RECURSOACAO,ACESSO,PERMISSAOID) ", parametro.SchemaApp);
            sb.Append("AS SELECT F.ID, F.PERFILID, F.RECURSONOME,F.RECURSOACAO,F.ACESSO, F.PERMISSAOID FROM ");
            sb.AppendFormat("DBLINK('dbname={0} hostaddr={1} user={2} password={3} port={4}',", parametro.ConfiguracaoCache.BaseDados, parametro.ConfiguracaoCache.Servidor, parametro.ConfiguracaoCache.Usuario, parametro.ConfiguracaoCache.Senha, parametro.ConfiguracaoCache.Porta);
            sb.Append("'SELECT P.ID, P.PERFILID, R.NOME AS RECURSONOME, R.ACAO AS RECURSOACAO, P.ACESSO, P.ID AS PERMISSAOID FROM ");
            sb.Append("PUBLIC.PERMISSAO P JOIN PUBLIC.RECURSO R ON(R.ID = P.RECURSOID)') ");
            // The column types here must stay in step with the remote PERMISSAO and RECURSO
            // columns, or the view fails when it is refreshed.
            sb.Append("F(ID BIGINT, PERFILID BIGINT, RECURSONOME CHARACTER VARYING (250), RECURSOACAO CHARACTER VARYING(250), ACESSO BOOLEAN, PERMISSAOID BIGINT); ");

            return sb.ToString();
        }
    }
}
