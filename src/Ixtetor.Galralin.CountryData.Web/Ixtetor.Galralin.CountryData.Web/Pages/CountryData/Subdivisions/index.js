galralin.page('Subdivisions', row => [row.subdivision.id, row.subdivision.numericCode, row.subdivision.code, row.subdivision.name, row.country.name]);
