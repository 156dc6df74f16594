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
        /// The server and both view scripts are joined into one text. ConfiguracaoCache and
        /// SchemaApp must be set, or the output is broken or a null reference is thrown.
        /// </summary>
        public static string Definicao(Parametro parametro)
        {
            return ServidorCache(parametro) + ContratoMaterialized(parametro) + PermissionamentoMaterialized(parametro);
        }

        /// <summary>
        /// The foreign server that the views' dblink calls name, with a user mapping for the
        /// current user that holds the user and password, so the view definitions hold neither.
        /// </summary>
        private static string ServidorCache(Parametro parametro)
        {
            var sb = new StringBuilder();

            // Dropped with its user mapping and made again, so changed settings are picked up.
            sb.AppendFormat("DROP SERVER IF EXISTS {0}_CACHE CASCADE;", parametro.SchemaApp);
            sb.AppendFormat("CREATE SERVER {0}_CACHE FOREIGN DATA WRAPPER DBLINK_FDW OPTIONS (dbname '{1}', hostaddr '{2}', port '{3}');", parametro.SchemaApp, parametro.ConfiguracaoCache.BaseDados, parametro.ConfiguracaoCache.Servidor, parametro.ConfiguracaoCache.Porta);
            sb.AppendFormat("CREATE USER MAPPING FOR CURRENT_USER SERVER {0}_CACHE OPTIONS (user '{1}', password '{2}');", parametro.SchemaApp, parametro.ConfiguracaoCache.Usuario, parametro.ConfiguracaoCache.Senha);

            return sb.ToString();
        }

        public static string ContratoMaterialized(Parametro parametro)
        {
            var sb = new StringBuilder();

            // The drop before the create lets the script run again on a schema where the view
            // already exists.
            sb.AppendFormat("DROP MATERIALIZED VIEW IF EXISTS {0}.CONTRATOMATERIALIZED;", parametro.SchemaApp);
            sb.AppendFormat("CREATE MATERIALIZED VIEW {0}.CONTRATOMATERIALIZED(ID,EMPRESAID,APPDEPLOYID,INICIO,FIM,URLBASE) ", parametro.SchemaApp);
            sb.Append("AS SELECT F.ID,F.EMPRESAID,F.APPDEPLOYID,F.INICIO,F.FIM,F.URLBASE FROM ");
            // The view names the foreign server only; its name is matched as written, and the
            // unquoted name above was folded to lower case.
            sb.AppendFormat("DBLINK('{0}_cache',", parametro.SchemaApp.ToLowerInvariant());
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
            sb.AppendFormat("DBLINK('{0}_cache',", parametro.SchemaApp.ToLowerInvariant());
            sb.Append("'SELECT P.ID, P.PERFILID, R.NOME AS RECURSONOME, R.ACAO AS RECURSOACAO, P.ACESSO, P.ID AS PERMISSAOID FROM ");
            sb.Append("PUBLIC.PERMISSAO P JOIN PUBLIC.RECURSO R ON(R.ID = P.RECURSOID)') ");
            // The column types here must stay in step with the remote PERMISSAO and RECURSO
            // columns, or the view fails when it is refreshed.
            sb.Append("F(ID BIGINT, PERFILID BIGINT, RECURSONOME CHARACTER VARYING (250), RECURSOACAO CHARACTER VARYING(250), ACESSO BOOLEAN, PERMISSAOID BIGINT); ");

            return sb.ToString();
        }
    }
}
