-- dblink (the materialized views of DBScripts/MaterializedViews read the IAS database through it) and the value
-- mapper of ServicoConsulta.GetValueMapper: the 0-based position of the row with id = valor in esquema.entidade
-- ordered by the column ordem.
CREATE EXTENSION IF NOT EXISTS dblink;

CREATE OR REPLACE FUNCTION public.getvaluemapper(ordem text, esquema text, entidade text, valor bigint)
RETURNS bigint AS $$
DECLARE
    posicao bigint;
BEGIN
    EXECUTE format('SELECT p.posicao FROM (SELECT id, row_number() OVER (ORDER BY %I, id) - 1 AS posicao FROM %I.%I) p WHERE p.id = $1',
        ordem, esquema, entidade)
    INTO posicao USING valor;
    RETURN posicao;
END
$$ LANGUAGE plpgsql;
